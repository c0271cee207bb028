/*
 * Covers AsInstanceConfig, which holds an instance's analysis procedures, its manual, schedule and
 * trigger tasks and its data sources, renders each part or all of them as JSON, and writes the
 * whole to the instance's Configuration.json. The file goes to the folder named by
 * Info.EnvironmentId, so each test that writes sets that id first. The status tests pin that the
 * written file follows a mapping rule, while the object in memory keeps the status it had, even
 * when the write fails.
 */
using System;
using System.IO;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.Utils.Exceptions;
using Xunit;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects.Tests
{
    public class AsInstanceConfigTests
    {
        /// <summary>
        /// A procedure needs only an id and a name for these tests.
        /// </summary>
        private static AnalysisProcedureInternal Procedure(string name)
        {
            return new AnalysisProcedureInternal { Id = Guid.NewGuid(), Name = name };
        }

        [Fact]
        public void ProceduresAndTasksAreAddedUpdatedAndDeleted()
        {
            AsInstanceConfig config = new AsInstanceConfig();
            AnalysisProcedureInternal procedure = Procedure("Proc A");
            ManualTask manual = new ManualTask { Id = Guid.NewGuid(), Name = "Manual A", AnalysisProcedureId = procedure.Id };
            ScheduleTask schedule = new ScheduleTask { Id = Guid.NewGuid(), Name = "Schedule A" };
            TriggerTask trigger = new TriggerTask { Id = Guid.NewGuid(), Name = "Trigger A" };
            // Data sources have no Add method, so the test puts one straight into the DataSources
            // dictionary under a new id.
            config.DataSources.Add(Guid.NewGuid(), new DataSource { Name = "Source A" });

            config.AddProcedure(procedure);
            config.AddManualTask(manual);
            config.AddScheduleTask(schedule);
            config.AddTriggerTask(trigger);
            // Each update replaces the entry under the given id; the JSON checks below look for
            // the new "B" names, not the old "A" ones.
            config.UpdateManualTask(manual.Id, new ManualTask { Id = manual.Id, Name = "Manual B" });
            config.UpdateScheduleTask(schedule.Id, new ScheduleTask { Id = schedule.Id, Name = "Schedule B" });
            config.UpdateTriggerTask(trigger.Id, new TriggerTask { Id = trigger.Id, Name = "Trigger B" });

            Assert.Contains("Proc A", config.AnalysisProceduresToJson());
            Assert.Contains("Manual B", config.ManulTasksToJson());
            Assert.Contains("Schedule B", config.ScheduleTasksToJson());
            Assert.Contains("Trigger B", config.TriggerTasksToJson());
            Assert.Contains("Source A", config.DataSourcesToJson());
            // Info and settings are never set in this test, so a new object starts with Status
            // Failure and four concurrent requests.
            Assert.Contains("\"Status\": \"Failure\"", config.InfoToJson());
            Assert.Contains("\"NumberOfConcurrentRequests\": 4", config.SettingsToJson());
            // AllToJson must hold every part; the GlobalTimeout key shows that the settings are
            // included too.
            string all = config.AllToJson();
            foreach (string name in new[] { "Proc A", "Manual B", "Schedule B", "Trigger B", "Source A", "GlobalTimeout" })
            {
                Assert.Contains(name, all);
            }

            // Deleting by id empties each collection again.
            config.DeleteProcedure(procedure.Id);
            config.DeleteManualTask(manual.Id);
            config.DeleteScheduleTask(schedule.Id);
            config.DeleteTriggerTask(trigger.Id);
            Assert.Empty(config.AnalysisProcedures);
            Assert.Empty(config.ManualTasks);
            Assert.Empty(config.ScheduleTasks);
            Assert.Empty(config.TriggerTasks);
        }

        [Fact]
        public void ConfigurationIsWrittenToTheInstanceFolderAndReadBack()
        {
            using TempFolder temp = new TempFolder();
            AsInstanceConfig config = new AsInstanceConfig();
            config.Info.EnvironmentId = Guid.NewGuid();
            AnalysisProcedureInternal procedure = Procedure("Proc A");
            procedure.Parameters.Add("Threshold", new Argument { Name = "Threshold", Value = "2.5" });
            config.AddProcedure(procedure);
            config.AddManualTask(new ManualTask { Id = Guid.NewGuid(), Name = "Manual A", AnalysisProcedureId = procedure.Id });

            config.WriteConfigToFile();

            // The file lands in Instances/<EnvironmentId>/Configuration.json under the
            // application-data folder.
            string expectedPath = Path.Combine(temp.Root, "SeSiPro", "Analysis Server", "Instances", config.Info.EnvironmentId.ToString(), "Configuration.json");
            AsInstanceConfig readBack = AsInstanceConfig.NewFromJson(expectedPath);
            Assert.Equal(config.Info.EnvironmentId, readBack.Info.EnvironmentId);
            Assert.Equal("Proc A", readBack.AnalysisProcedures[procedure.Id].Name);
            // The parameter was added as "Threshold" and is looked up here as "threshold":
            // ArgumentCollection compares names ignoring case, and keeps doing so after being read
            // from JSON.
            Assert.Equal("2.5", readBack.AnalysisProcedures[procedure.Id].Parameters.DataItems["threshold"].Value);
            // The manual task keeps its link to the procedure through the round trip.
            Assert.Equal(procedure.Id, Assert.Single(readBack.ManualTasks).Value.AnalysisProcedureId);
        }

        [Fact]
        public void MissingConfigurationFileGivesNull()
        {
            // A fresh GUID name gives a path with no file, so reading gives null and does not
            // throw.
            Assert.Null(AsInstanceConfig.NewFromJson(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json")));
        }

        /// <summary>
        /// Each row gives the status set in memory and the pair expected in the file. For example,
        /// Busy with HoldingOnBatches is written as Failure with OK, Busy with Unknown as OK with
        /// Warning, and Failure with OK unchanged.
        /// </summary>
        [Theory]
        [InlineData(AnalysisServerStatus.Busy, DetailedStatus.HoldingOnBatches, AnalysisServerStatus.Failure, DetailedStatus.OK)]
        [InlineData(AnalysisServerStatus.OK, DetailedStatus.HoldingOnBatches, AnalysisServerStatus.OK, DetailedStatus.OK)]
        [InlineData(AnalysisServerStatus.Busy, DetailedStatus.Unknown, AnalysisServerStatus.OK, DetailedStatus.Warning)]
        [InlineData(AnalysisServerStatus.Failure, DetailedStatus.OK, AnalysisServerStatus.Failure, DetailedStatus.OK)]
        public void WrittenStatusFollowsTheRuleAndTheObjectKeepsItsOwn(AnalysisServerStatus status, DetailedStatus detailed, AnalysisServerStatus writtenStatus, DetailedStatus writtenDetailed)
        {
            using TempFolder temp = new TempFolder();
            AsInstanceConfig config = new AsInstanceConfig();
            config.Info.EnvironmentId = Guid.NewGuid();
            config.Info.Status = status;
            config.Info.DetailedStatus = detailed;

            config.WriteConfigToFile();

            // GetInstanceSettingsFile returns the path that WriteConfigToFile used, and its out
            // flag confirms that the file is there.
            AsInstanceConfig readBack = AsInstanceConfig.NewFromJson(AsConfiguration.GetInstanceSettingsFile(config.Info.EnvironmentId.ToString(), out bool exists));
            Assert.True(exists);
            Assert.Equal(writtenStatus, readBack.Info.Status);
            Assert.Equal(writtenDetailed, readBack.Info.DetailedStatus);
            // The object keeps the values set before writing; only the file holds the mapped pair.
            Assert.Equal(status, config.Info.Status);
            Assert.Equal(detailed, config.Info.DetailedStatus);
        }

        [Fact]
        public void ObjectKeepsItsOwnStatusWhenTheFileCannotBeWritten()
        {
            using TempFolder temp = new TempFolder();
            AsInstanceConfig config = new AsInstanceConfig();
            config.Info.EnvironmentId = Guid.NewGuid();
            config.Info.Status = AnalysisServerStatus.Busy;
            config.Info.DetailedStatus = DetailedStatus.HoldingOnBatches;
            // Called only to learn the settings path; the call also creates the file, which is
            // then deleted so that a link can take its place.
            string path = AsConfiguration.GetInstanceSettingsFile(config.Info.EnvironmentId.ToString(), out _);
            File.Delete(path);
            // Writes through this link fail with no space left on the device. The test needs a
            // system that has /dev/full and allows symbolic links to be created.
            File.CreateSymbolicLink(path, "/dev/full"); // a full disk

            // The failed write surfaces as a ProcessingClientException.
            Assert.Throws<ProcessingClientException>(config.WriteConfigToFile);

            // Although the write failed partway, the status in memory is unchanged.
            Assert.Equal(AnalysisServerStatus.Busy, config.Info.Status);
            Assert.Equal(DetailedStatus.HoldingOnBatches, config.Info.DetailedStatus);
        }
    }
}
