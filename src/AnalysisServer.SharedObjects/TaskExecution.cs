/*
 * Holds the state of one task execution: a JSON-ready snapshot of the processing arguments,
 * timestamps, statuses and three batch phases (init, run batches keyed by Guid, and de-init).
 * TaskExecutionJson copies selected fields from ProcessProcedureArguments, and TaskExecution reads
 * its execution mode from that snapshot. TaskExecutionRunBatchList rolls up its batches.
 * Processing counts as finished only when every batch is finished, and the outcome is Success only
 * when every batch ended in Success or Warning. Each WasSuccessful check treats Success and
 * Warning alike as success.
 */
using NationalInstruments.TDM.AnalysisServer.SharedObjects.Utils;
using NationalInstruments.TDM.Processing.MessageLibrary.InternalObjects;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.Utils;
using System;
using System.Collections.Generic;
using static NationalInstruments.TDM.AnalysisServer.SharedObjects.Constants;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects
{
    public class TaskExecutionJson
    {
        public TaskExecutionJson()
        {
        }
        /// <summary>
        /// Reads input.BatchRef.Id, so input and its BatchRef must be non-null or this throws.
        /// </summary>
        public TaskExecutionJson(ProcessProcedureArguments input)
        {
            this.TaskType = input.TaskType;
            this.CurrentDataSource = input.DataSource;
            this.TDQ = input.Tdq;
            this.CurrentArguments = input.Parameters;
            this.CurrentExecutionMode = input.ExecutionMode;
            this.DataItems = input.DataItems;
            this.InputType = input.InputType;
            this.QueryEnable = input.QueryEnable;
            this.BatchId = input.BatchRef.Id.AsGuid();
        }
        public Guid BatchId { get; set; }
        public ASTaskType TaskType { get; set; }
        public DataSource CurrentDataSource { get; set; }
        public string TDQ { get; set; }
        public ArgumentCollection CurrentArguments { get; set; }
        public ExecutionMode CurrentExecutionMode { get; set; }
        public List<DataItem> DataItems { get; set; }
        public DataInputType InputType { get; set; }

        /// <summary>
        /// Defines Query behavior only with the Analysis Procedure
        /// </summary>
        public bool QueryEnable { get; set; }
        public String ToJson()
        {
            return TdmJsonConverter.SerializeObject(this);
        }
        public static TaskExecutionJson NewFromJson(string json)
        {
            return TdmJsonConverter.DeserializeObject<TaskExecutionJson>(json);
        }
    }

    public class TaskExecution
    {
        /// <summary>
        /// Chains to the main constructor with new arguments, an empty correlation Guid and a
        /// timeout of 0.
        /// </summary>
        public TaskExecution() : this(new ProcessProcedureArguments(), Guid.Empty, 0)
        {
        }

        public TaskExecution(ProcessProcedureArguments input, Guid teGuid , int timeOut)
        {
            this.BatchRef = new BatchRef();
            this.DataToBeProcessed = new NIResultInfo();
            this.ProcessArguments = input;
            // ParallelMode reads this snapshot, not ProcessArguments, so replacing
            // ProcessArguments later does not change the mode it reports.
            this.TaskExecutionJson = new TaskExecutionJson(input);
            this.TaskExecutionCorrelationGuid = teGuid;
            // Starts empty; it maps Guids to event types.
            this.EventMap = new Dictionary<Guid, EventType>();
            this.InitBatch = new TaskExecutionInitBatch();
            this.RunBatches = new TaskExecutionRunBatchList();
            this.DeInitBatch = new TaskExecutionDeInitBatch();
            BatchCount = 0;
        }
        public BatchRef BatchRef { get; set; }
        public NIResultInfo DataToBeProcessed { get; set; }
        public ProcessProcedureArguments ProcessArguments { get; set; }
        public Guid TaskExecutionCorrelationGuid { get; set; }

        public TaskExecutionJson TaskExecutionJson { get; set; }
         public Dictionary<Guid, EventType> EventMap { get; set; }
        public TaskExecutionInitBatch InitBatch { get; set; }
        public TaskExecutionRunBatchList RunBatches { get; set; }
        public TaskExecutionDeInitBatch DeInitBatch { get; set; }
        /// <summary>
        /// Until assigned, these timestamps hold DateTime.MinValue, the default for DateTime.
        /// </summary>
        public DateTime QueueTimeStamp { get; set; }
        public DateTime StartTimeStamp { get; set; }
        public DateTime FinishTimeStamp { get; set; }
        public IAProcessingStatus ProcessingStatus { get; set; }
        public IAOutcomeStatus OutcomeStatus { get; set; }
        public int BatchCount { get; set; }

        /// <summary>
        /// True only for ExecutionMode.Parallel; every other mode counts as not parallel.
        /// </summary>
        public bool ParallelMode()
        {
            return TaskExecutionJson.CurrentExecutionMode == ExecutionMode.Parallel;
        }
    }

    public class TaskExecutionInitBatch
    {
        public Guid Id;
        public ProcessingStatus ProcessingStatus;
        public IAOutcomeStatus OutcomeStatus;

        public TaskExecutionInitBatch()
        {
            Id = Guid.Empty;
            // Id stays Guid.Empty until a real init batch is assigned.
            DynamicArguments = new ArgumentCollection();
        }
        public ArgumentCollection DynamicArguments { get; set; }

        /// <summary>
        /// Success and Warning both count as success; any other outcome does not.
        /// </summary>
        public bool WasSuccessful()
        {
            return (OutcomeStatus == IAOutcomeStatus.Warning || OutcomeStatus == IAOutcomeStatus.Success);
        }
    }


    public class TaskExecutionRunBatchList
    {
        public Dictionary<Guid, TaskExecutionRunBatch> Batches;
        public ProcessingStatus ProcessingStatus;
        public IAOutcomeStatus OutcomeStatus;
        public int BatchCount;

        public TaskExecutionRunBatchList()
        {
            // Reports Running and Canceled until UpdateProcessingAndOutcomeStatus first runs.
            ProcessingStatus = ProcessingStatus.Running;
            OutcomeStatus = IAOutcomeStatus.Canceled;
            Batches = new Dictionary<Guid, TaskExecutionRunBatch>();
            BatchCount = 0;
        }

        /// <summary>
        /// Scans all batches once and clears a flag on the first unfinished or unsuccessful one.
        /// Example: one batch Finished/Success and one Running/Warning give Running and Success.
        /// With no batches, both flags stay true, giving Finished and Success.
        /// </summary>
        public void UpdateProcessingAndOutcomeStatus()
        {
            bool processingFinished = true;
            bool outcomeSuccessful = true;
            foreach (TaskExecutionRunBatch runBatch in Batches.Values)
            {
                if (runBatch.ProcessingStatus != ProcessingStatus.Finished)
                {
                    processingFinished = false;
                }
                if (!WasSuccessful(runBatch))
                {
                    outcomeSuccessful = false;
                }
            }
            if (processingFinished)
            {
                ProcessingStatus = ProcessingStatus.Finished;
            }
            else
            {
                ProcessingStatus = ProcessingStatus.Running;
            }

            // The rollup only ever sets Success or Failure, so Warning and Canceled at list level
            // come only from elsewhere or from the constructor.
            if (outcomeSuccessful)
            {
                OutcomeStatus = IAOutcomeStatus.Success;
            }
            else
            {
                OutcomeStatus = IAOutcomeStatus.Failure;
            }
        }

        /// <summary>
        /// Applies the same Success-or-Warning rule to a single batch that the rollup uses.
        /// </summary>
        public bool WasSuccessful(TaskExecutionRunBatch runBatch)
        {
            return (runBatch.OutcomeStatus == IAOutcomeStatus.Warning || runBatch.OutcomeStatus == IAOutcomeStatus.Success);
        }

        public bool WasSuccessful()
        {
            return (OutcomeStatus == IAOutcomeStatus.Warning || OutcomeStatus == IAOutcomeStatus.Success);
        }
    }

    public class TaskExecutionDeInitBatch
    {
        public Guid Id;
        public ProcessingStatus ProcessingStatus;
        public IAOutcomeStatus OutcomeStatus;
        public TaskExecutionDeInitBatch()
        {
            // Stays Guid.Empty until a de-init batch is assigned.
            Id = Guid.Empty;
        }
    }

    public class TaskExecutionRunBatch
    {
        public ProcessingStatus ProcessingStatus;
        public IAOutcomeStatus OutcomeStatus;
        /// <summary>
        /// No constructor sets this, so Id holds the default Guid.Empty until assigned.
        /// </summary>
        public Guid Id;

        public TaskExecutionRunBatch()
        {
        }
    }
}
