/*
 * Carries the procedure and task identity (ids, names and task type) for audit information and
 * converts it to and from JSON with TdmJsonConverter. The constructor sets both ids to Guid.Empty
 * and both names to empty strings, so an object built without those values has no null names.
 * TaskType is not set there and keeps its enum default.
 */
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using Newtonsoft.Json;
using NationalInstruments.TDM.Processing.Utils;
using System;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects
{
    public class InformationAuditInfo
    {
        [JsonConstructor]
        public InformationAuditInfo()
        {
            AnalyisProcedureId = Guid.Empty;
            AnalysisProcedureName = string.Empty;
            TaskId = Guid.Empty;
            TaskName = string.Empty;
        }

        public Guid AnalyisProcedureId { get; set; }
        public string AnalysisProcedureName { get; set; }
        public Guid TaskId { get; set; }
        public ASTaskType TaskType { get; set; }
        public string TaskName { get; set; }

        public string ToJson()
        {
            return TdmJsonConverter.SerializeObject(this);
        }
        public static InformationAuditInfo NewFromJson(string json)
        {
            return TdmJsonConverter.DeserializeObject<InformationAuditInfo>(json);
        }

    }
}
