/*
 * Round trips for the information objects: an audit record and the instance settings are written
 * to JSON and read back field by field, and the instance info is checked in its JSON text. The
 * settings read back as unsigned values, so the expected tuple uses 1u, 2u and 3u.
 */
using System;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using Xunit;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects.Tests
{
    public class InformationTests
    {
        [Fact]
        public void AuditAndInstanceInformationRoundTripThroughJson()
        {
            InformationAuditInfo audit = new InformationAuditInfo { AnalyisProcedureId = Guid.NewGuid(), AnalysisProcedureName = "Proc", TaskId = Guid.NewGuid(), TaskName = "Task" };
            InstanceInfo info = new InstanceInfo { AnalysisServerInstanceName = "Instance", Status = AnalysisServerStatus.Busy, EnvironmentId = Guid.NewGuid() };
            InstanceSettings settings = new InstanceSettings { GlobalTimeout = 1, DefaultPaginationLimit = 2, NumberOfConcurrentRequests = 3 };

            InformationAuditInfo readAudit = InformationAuditInfo.NewFromJson(audit.ToJson());
            InstanceSettings readSettings = InstanceSettings.FromJson(settings.ToJson());

            Assert.Equal((audit.AnalyisProcedureId, "Proc", audit.TaskId, "Task"), (readAudit.AnalyisProcedureId, readAudit.AnalysisProcedureName, readAudit.TaskId, readAudit.TaskName));
            Assert.Equal((1u, 2u, 3u), (readSettings.GlobalTimeout, readSettings.DefaultPaginationLimit, readSettings.NumberOfConcurrentRequests));
            // The compact "name":"value" form, with no space after the colon, shows that
            // InstanceInfo.ToJson writes unindented JSON, unlike the configuration JSON checked
            // with "\"Status\": \"Failure\"".
            Assert.Contains("\"AnalysisServerInstanceName\":\"Instance\"", info.ToJson());
            Assert.Contains(info.EnvironmentId.ToString(), info.ToJson());
        }
    }
}
