/*
 * Tests the internal mirror objects of an analysis server configuration (an instance, its data
 * sources, its procedures and three task kinds, each with a list wrapper) as they round-trip
 * through ToJson and NewFromJson. The tests also pin the conversions to shared objects: instance
 * info and settings from ASInstanceInternal, event names and a DataSource from
 * ASDataSourceInternal, and a JobRef from ASProcedureInternal. ASInstanceInternal is given the
 * shared EnvironmentId as its second constructor argument, while the other types are given it as
 * their first.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.TDM.AnalysisServer.SharedObjects.InternalObjects;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using Xunit;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects.Tests
{
    public class InternalObjectsTests
    {
        /// <summary>
        /// One environment id shared by every object in the tests, as within a single
        /// configuration.
        /// </summary>
        private static readonly Guid EnvironmentId = Guid.NewGuid();

        [Fact]
        public void ConfigurationRoundTripsThroughJsonAndConvertsToTheSharedObjects()
        {
            ASInstanceInternal instance = new ASInstanceInternal(Guid.NewGuid(), EnvironmentId)
            {
                Name = "Instance A",
                Version = new TdmServerVersion { VersionMajor = 1, VersionMinor = 2, VersionUpdate = 3 },
                GlobalTimeout = 500,
                DefaultPaginationLimit = 20,
                NumberOfConcurrentRequests = 2,
                Status = AnalysisServerStatus.OK
            };
            ASDataSourceInternal dataSource = new ASDataSourceInternal(EnvironmentId, Guid.NewGuid()) { Name = "Source", Server = "host1", DisplayName = "Shown", Usable = true };
            ASProcedureInternal procedure = new ASProcedureInternal(EnvironmentId, Guid.NewGuid(), "ws.dpa") { Name = "Proc" };
            // Procedures are keyed by Id and data sources by DataSourceId; the lookups after the
            // round trip use the same keys.
            ASConfigurationInternal configuration = new ASConfigurationInternal
            {
                Instance = instance,
                Procedures = new Dictionary<Guid, ASProcedureInternal> { { procedure.Id, procedure } },
                DataSources = new Dictionary<Guid, ASDataSourceInternal> { { dataSource.DataSourceId, dataSource } }
            };

            ASConfigurationInternal readBack = ASConfigurationInternal.NewFromJson(configuration.ToJson());
            ASInstanceInternal readInstance = readBack.Instance;
            ASDataSourceInternal readSource = readBack.DataSources[dataSource.DataSourceId];

            Assert.Equal("Proc", readBack.Procedures[procedure.Id].Name);
            InstanceInfo info = readInstance.GetInstanceInfoJson();
            // The version parts 1, 2 and 3 are joined with dots into "1.2.3".
            Assert.Equal("1.2.3", info.AnalysisServerVersion);
            Assert.Equal("Instance A", info.AnalysisServerInstanceName);
            Assert.Equal(EnvironmentId, info.EnvironmentId);
            Assert.Equal(AnalysisServerStatus.OK, info.Status);
            InstanceSettings settings = readInstance.GetInstanceSettingsJson();
            // Settings given as 500, 20 and 2 read back as the unsigned values 500u, 20u and 2u.
            Assert.Equal(500u, settings.GlobalTimeout);
            Assert.Equal(20u, settings.DefaultPaginationLimit);
            Assert.Equal(2u, settings.NumberOfConcurrentRequests);
            // The event name is Name@Server, here Source@host1; the local form puts localhost in
            // place of the server.
            Assert.Equal("Source@host1", readSource.GetEventName());
            Assert.Equal("Source@localhost", readSource.GetLocalEventName());
            DataSource shared = readSource.ToDataSource();
            Assert.Equal(dataSource.DataSourceId, shared.Id.AsGuid());
            // The converted DataSource takes its Id from DataSourceId and has the type
            // eGroupedView, and keeps DisplayName and Usable.
            Assert.Equal(DataSourceType.eGroupedView, shared.Type);
            Assert.Equal("Shown", shared.DisplayName);
            Assert.True(shared.Usable);
        }

        [Fact]
        public void InstanceWithoutVersionGivesDotsOnly()
        {
            // With no Version set, the three parts come out empty, leaving only the two dots.
            Assert.Equal("..", new ASInstanceInternal(Guid.NewGuid(), EnvironmentId).GetInstanceInfoJson().AnalysisServerVersion);
        }

        [Fact]
        public void MirrorObjectsAndTheirListsRoundTripThroughJson()
        {
            ASTaskManualInternal manual = new ASTaskManualInternal(EnvironmentId, Guid.NewGuid(), "ws") { TaskName = "Manual" };
            ASTaskScheduleInternal schedule = new ASTaskScheduleInternal(EnvironmentId, Guid.NewGuid(), "ws") { TaskName = "Schedule", Recurrance = 3, RecurrenceTimeUnit = TimeUnit.eRecurringTimeUnitHour };
            ASTaskTriggerInternal trigger = new ASTaskTriggerInternal(EnvironmentId, Guid.NewGuid(), "ws") { TaskName = "Trigger", Active = false };
            // The schedule task gets one data item so that the round trip also checks list
            // contents, not only scalar fields.
            schedule.DataItems.Add(new DataItem { DataPath = "/data/a.tdms", DataPlugin = "TDMS" });

            Assert.Equal("Manual", ASTaskManualInternal.NewFromJson(manual.ToJson()).TaskName);
            ASTaskScheduleInternal readSchedule = ASTaskScheduleInternal.NewFromJson(schedule.ToJson());
            Assert.Equal(TimeUnit.eRecurringTimeUnitHour, readSchedule.RecurrenceTimeUnit);
            Assert.Equal("/data/a.tdms", Assert.Single(readSchedule.DataItems).DataPath);
            // Active is set to false so that the read-back shows the false value survives.
            Assert.False(ASTaskTriggerInternal.NewFromJson(trigger.ToJson()).Active);
            Assert.Equal("Proc", ASProcedureInternal.NewFromJson(new ASProcedureInternal(EnvironmentId, Guid.NewGuid(), "ws") { Name = "Proc" }.ToJson()).Name);
            Assert.Equal("Src", ASDataSourceInternal.NewFromJson(new ASDataSourceInternal(EnvironmentId, Guid.NewGuid()) { Name = "Src" }.ToJson()).Name);
            Assert.Equal("Inst", ASInstanceInternal.NewFromJson(new ASInstanceInternal(Guid.NewGuid(), EnvironmentId) { Name = "Inst" }.ToJson()).Name);

            // The list wrappers expose Items as collections that the initializer fills; after the
            // round trip each must give back exactly one item.
            Assert.Equal("Manual", Assert.Single(ASTaskManualListInternal.NewFromJson(new ASTaskManualListInternal { Items = { manual } }.ToJson()).Items).TaskName);
            Assert.Equal("Schedule", Assert.Single(ASTaskScheduleListInternal.NewFromJson(new ASTaskScheduleListInternal { Items = { schedule } }.ToJson()).Items).TaskName);
            Assert.Equal("Trigger", Assert.Single(ASTaskTriggerListInternal.NewFromJson(new ASTaskTriggerListInternal { Items = { trigger } }.ToJson()).Items).TaskName);
            // Default-constructed items must also serialize and read back.
            Assert.Single(ASProcedureListInternal.NewFromJson(new ASProcedureListInternal { Items = { new ASProcedureInternal() } }.ToJson()).Items);
            Assert.Single(ASDataSourceListInternal.NewFromJson(new ASDataSourceListInternal { Items = { new ASDataSourceInternal() } }.ToJson()).Items);
            Assert.Single(ASInstanceSettingsListInternal.NewFromJson(new ASInstanceSettingsListInternal { Items = { new ASInstanceInternal() } }.ToJson()).Items);
        }

        /// <summary>
        /// The runtime eAutomationAx gives subtype "VBS", ePython gives "Python", and x64 also
        /// gives "VBS"; an empty adaptor type falls back to DIAdemNodeWorkerAdaptor.
        /// </summary>
        [Theory]
        [InlineData(RuntimeEnvironment.eAutomationAx, "JupyterNodeWorkerAdaptor", "VBS", "JupyterNodeWorkerAdaptor")]
        [InlineData(RuntimeEnvironment.ePython, "DIAdemNodeWorkerAdaptor", "Python", "DIAdemNodeWorkerAdaptor")]
        [InlineData(RuntimeEnvironment.x64, "", "VBS", "DIAdemNodeWorkerAdaptor")]
        public void ProcedureJobRefTakesSubTypeFromRuntimeAndKnownAdaptorTypes(RuntimeEnvironment runtime, string adaptorType, string subType, string expectedAdaptor)
        {
            ASProcedureInternal procedure = new ASProcedureInternal(EnvironmentId, Guid.NewGuid(), "ws") { Name = "Proc", RuntimeEnvironment = runtime, AdaptorType = adaptorType };
            procedure.Parameters.Add("Threshold", new Argument { Name = "Threshold", Value = "1" });

            JobRef job = procedure.CreateJobRef();

            Assert.Equal(subType, job.AdaptorSubType);
            Assert.Equal(expectedAdaptor, job.AdaptorType);
            // In every row the procedure's job is of type eProcedure and carries the procedure's
            // id and name.
            Assert.Equal(JobType.eProcedure, job.Type);
            Assert.Equal(procedure.Id, job.Id.AsGuid());
            Assert.Equal("Proc", job.Name);
            // The procedure's parameters reach the job's Arguments under the same names.
            Assert.True(job.Arguments.ContainsKey("Threshold"));
        }
    }
}
