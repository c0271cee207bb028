/*
 * Reads an analysis procedure from a JSON file and turns it into the JobRef that runs it, by three
 * routes: the static AnalysisProcedureConfig.CreateJobRef on a path,
 * AnalysisProcedureInternal.NewFromJson, and CreateJobRef on a loaded AnalysisProcedureConfig with
 * an explicit job type. The tests also pin that a missing file gives null on each route and that
 * an unknown adaptor type falls back to the DIAdem adaptor.
 */
using System;
using System.IO;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using Xunit;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects.Tests
{
    public class AnalysisProcedureTests
    {
        /// <summary>
        /// The procedure carries one parameter, Threshold, so the test can check that parameters
        /// reach JobRef.Arguments under their names.
        /// </summary>
        private const string ProcedureJson = @"{
            ""Id"": ""3f2b8c1e-6d4a-4b7e-9a51-2c8d7e6f1a90"", ""Name"": ""Channel Statistics"", ""TdqString"": ""q"",
            ""AdaptorType"": ""JupyterNodeWorkerAdaptor"",
            ""Parameters"": { ""DataItems"": { ""Threshold"": { ""Name"": ""Threshold"", ""Type"": ""Double"", ""Value"": ""2.5"" } } } }";

        [Fact]
        public void ProcedureFileGivesTheJobRefThatRunsIt()
        {
            using TempFolder temp = new TempFolder();
            string path = temp.Write("procedure.json", ProcedureJson);

            JobRef fromPath = AnalysisProcedureConfig.CreateJobRef(path);
            AnalysisProcedureInternal procedure = AnalysisProcedureInternal.NewFromJson(path);
            JobRef asProcedure = AnalysisProcedureConfig.NewFromJson(path).CreateJobRef(JobType.eProcedure);

            Assert.Equal("Channel Statistics", fromPath.Name);
            Assert.Equal(new Guid("3f2b8c1e-6d4a-4b7e-9a51-2c8d7e6f1a90"), fromPath.Id.AsGuid());
            Assert.Equal("2.5", fromPath.Arguments.DataItems["Threshold"].Value);
            // Built from a path with no type given, the job is an Analysis job; the eProcedure
            // passed explicitly to CreateJobRef is checked further down.
            Assert.Equal(JobType.Analysis, fromPath.Type);
            Assert.Equal("JupyterNodeWorkerAdaptor", fromPath.AdaptorType);
            Assert.Equal("q", procedure.TdqString);
            Assert.Equal("Channel Statistics", procedure.CreateJobRef().Name);
            Assert.Equal(JobType.eProcedure, asProcedure.Type);
            Assert.Equal("Channel Statistics", asProcedure.Name);
        }

        [Fact]
        public void MissingProcedureFileGivesNull()
        {
            // A file name made from a fresh GUID gives a path with no file, so each reader sees a
            // missing file.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

            Assert.Null(AnalysisProcedureConfig.CreateJobRef(path));
            Assert.Null(AnalysisProcedureConfig.NewFromJson(path));
            Assert.Null(AnalysisProcedureInternal.NewFromJson(path));
        }

        /// <summary>
        /// Only the two known adaptor names pass through unchanged; any other string, such as
        /// "SomeOtherAdaptor", becomes "DIAdemNodeWorkerAdaptor".
        /// </summary>
        [Theory]
        [InlineData("DIAdemNodeWorkerAdaptor", "DIAdemNodeWorkerAdaptor")]
        [InlineData("JupyterNodeWorkerAdaptor", "JupyterNodeWorkerAdaptor")]
        [InlineData("SomeOtherAdaptor", "DIAdemNodeWorkerAdaptor")]
        public void AdaptorTypeOtherThanTheKnownOnesGivesDIAdem(string adaptorType, string expected)
        {
            AnalysisProcedureConfig procedure = new AnalysisProcedureConfig(Guid.NewGuid(), Guid.Empty, "p") { AdaptorType = adaptorType };

            Assert.Equal(expected, procedure.CreateJobRef().AdaptorType);
        }
    }
}
