/*
 * Checks how a task execution is built from procedure arguments and keeps its state in a JSON
 * object that survives a round trip through text. It also checks how a run batch list folds the
 * statuses of its batches into one status, which outcomes count as success for each batch type,
 * and how the dynamic argument handler treats a batch's arguments. Each test builds its own
 * objects, so the tests share no state and need no call order.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.TDM.Processing.MessageLibrary.InternalObjects;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.Utils.Exceptions;
using Xunit;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects.Tests
{
    public class TaskExecutionTests
    {
        [Fact]
        public void TaskExecutionTakesItsJsonFromTheProcedureArguments()
        {
            ArgumentCollection parameters = new ArgumentCollection();
            parameters.Add("Limit", true);
            ProcessProcedureArguments input = new ProcessProcedureArguments
            {
                DataSource = new DataSource { Name = "Source" },
                Tdq = "query",
                Parameters = parameters,
                ExecutionMode = ExecutionMode.Parallel,
                DataItems = new List<DataItem> { new DataItem { DataPath = "a.tdms" }, new DataItem { DataPath = "b.tdms" } },
                QueryEnable = true
            };
            Guid correlation = Guid.NewGuid();

            // The input never sets BatchRef, so the assertions below expect the procedure
            // arguments to supply a batch of their own, whose id becomes the JSON's BatchId.
            TaskExecution execution = new TaskExecution(input, correlation, 1000);
            TaskExecutionJson json = execution.TaskExecutionJson;

            Assert.Same(input, execution.ProcessArguments);
            Assert.Equal(correlation, execution.TaskExecutionCorrelationGuid);
            Assert.Equal(input.BatchRef.Id.AsGuid(), json.BatchId);
            Assert.Equal("Source", json.CurrentDataSource.Name);
            Assert.Equal("query", json.TDQ);
            // Same, not Equal: the JSON is expected to hold the very parameter collection of the
            // input, not a copy.
            Assert.Same(input.Parameters, json.CurrentArguments);
            Assert.Equal(new[] { "a.tdms", "b.tdms" }, json.DataItems.ConvertAll(item => item.DataPath));
            Assert.True(json.QueryEnable);

            // Serializes to text and parses it back; the execution mode and the argument key are
            // checked only after this trip, so they must survive serialization.
            TaskExecutionJson readBack = TaskExecutionJson.NewFromJson(json.ToJson());

            Assert.Equal(json.BatchId, readBack.BatchId);
            Assert.Equal("query", readBack.TDQ);
            Assert.Equal(new[] { "a.tdms", "b.tdms" }, readBack.DataItems.ConvertAll(item => item.DataPath));
            Assert.Equal(ExecutionMode.Parallel, readBack.CurrentExecutionMode);
            Assert.True(readBack.CurrentArguments.ContainsKey("Limit"));
            Assert.True(execution.ParallelMode());
            // A fresh execution's run batches are expected to start as Running with a Canceled
            // outcome, before any batch has reported.
            Assert.Equal(ProcessingStatus.Running, execution.RunBatches.ProcessingStatus);
            Assert.Equal(IAOutcomeStatus.Canceled, execution.RunBatches.OutcomeStatus);
        }

        [Fact]
        public void NewTaskExecutionHasABatchAndIsNotParallelOnlyInDesignTime()
        {
            TaskExecution execution = new TaskExecution();
            // The mode is set on the JSON after construction, so ParallelMode is expected to read
            // it from there at call time.
            execution.TaskExecutionJson.CurrentExecutionMode = ExecutionMode.eDesignTime;

            // With no arguments given, the constructor is still expected to create procedure
            // arguments with a batch, and a correlation guid of Guid.Empty.
            Assert.Equal(execution.ProcessArguments.BatchRef.Id.AsGuid(), execution.TaskExecutionJson.BatchId);
            Assert.Equal(Guid.Empty, execution.TaskExecutionCorrelationGuid);
            Assert.False(execution.ParallelMode());
        }

        /// <summary>
        /// The first batch is always Finished with Success and only the second varies. Finished
        /// with Warning folds to Finished with Success, a Running batch keeps the list Running, a
        /// Failure keeps Failure, and NotExecuted with Canceled gives Running with Failure.
        /// </summary>
        [Theory]
        [InlineData(ProcessingStatus.Finished, IAOutcomeStatus.Warning, ProcessingStatus.Finished, IAOutcomeStatus.Success)]
        [InlineData(ProcessingStatus.Running, IAOutcomeStatus.Success, ProcessingStatus.Running, IAOutcomeStatus.Success)]
        [InlineData(ProcessingStatus.Finished, IAOutcomeStatus.Failure, ProcessingStatus.Finished, IAOutcomeStatus.Failure)]
        [InlineData(ProcessingStatus.NotExecuted, IAOutcomeStatus.Canceled, ProcessingStatus.Running, IAOutcomeStatus.Failure)]
        public void RunBatchListTakesItsStatusFromAllItsBatches(ProcessingStatus secondProcessing, IAOutcomeStatus secondOutcome, ProcessingStatus processing, IAOutcomeStatus outcome)
        {
            TaskExecutionRunBatchList list = new TaskExecutionRunBatchList();
            list.Batches.Add(Guid.NewGuid(), new TaskExecutionRunBatch { ProcessingStatus = ProcessingStatus.Finished, OutcomeStatus = IAOutcomeStatus.Success });
            list.Batches.Add(Guid.NewGuid(), new TaskExecutionRunBatch { ProcessingStatus = secondProcessing, OutcomeStatus = secondOutcome });

            list.UpdateProcessingAndOutcomeStatus();

            Assert.Equal(processing, list.ProcessingStatus);
            Assert.Equal(outcome, list.OutcomeStatus);
            // None of these rows folds to Warning, so WasSuccessful matching Success alone does
            // not conflict with the next test, where Warning also counts as success.
            Assert.Equal(outcome == IAOutcomeStatus.Success, list.WasSuccessful());
        }

        [Theory]
        [InlineData(IAOutcomeStatus.Success, true)]
        [InlineData(IAOutcomeStatus.Warning, true)]
        [InlineData(IAOutcomeStatus.Failure, false)]
        [InlineData(IAOutcomeStatus.Canceled, false)]
        public void BatchWasSuccessfulOnSuccessOrWarning(IAOutcomeStatus outcome, bool successful)
        {
            // All three checks share one rule, Success or Warning: on an init batch, on a single
            // run batch passed to a list, and on the list's own outcome.
            Assert.Equal(successful, new TaskExecutionInitBatch { OutcomeStatus = outcome }.WasSuccessful());
            Assert.Equal(successful, new TaskExecutionRunBatchList().WasSuccessful(new TaskExecutionRunBatch { OutcomeStatus = outcome }));
            Assert.Equal(successful, new TaskExecutionRunBatchList { OutcomeStatus = outcome }.WasSuccessful());
        }

        [Fact]
        public void InitializeDynamicArgsResetsTheBatchArguments()
        {
            ArgumentCollection staticArguments = new ArgumentCollection();
            staticArguments.Add("Static", true);
            BatchRef batch = new BatchRef { Arguments = staticArguments };

            // The batch is expected to get a new, empty argument collection, so entries set before
            // this call are gone afterwards.
            new DynamicArgumentsHandler(batch).InitializeDynamicArgs();

            Assert.NotSame(staticArguments, batch.Arguments);
            Assert.False(batch.Arguments.ContainsKey("Static"));
        }

        [Fact]
        public void InitializeDynamicArgsWithoutABatchThrows()
        {
            // A handler built without a batch has nothing to reset and is expected to throw
            // ProcessingException instead of failing on null.
            Assert.Throws<ProcessingException>(() => new DynamicArgumentsHandler().InitializeDynamicArgs());
        }
    }
}
