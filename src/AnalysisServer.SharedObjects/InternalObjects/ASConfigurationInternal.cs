/*
 * Gathers a whole configuration: one instance record plus Guid-keyed dictionaries of procedures,
 * data sources, and manual, schedule and trigger tasks, all written and read in one pass through
 * TdmJsonInternalConverter. Every collection starts null. DataSources is not assigned in the
 * constructor, so it is null by default as well. Readers must check each dictionary for null
 * before they enumerate it or look up a Guid.
 */
using Newtonsoft.Json;
using NationalInstruments.TDM.Processing.Utils;
using System;
using System.Collections.Generic;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects.InternalObjects
{
    public class ASConfigurationInternal
    {
        [JsonConstructor]
        public ASConfigurationInternal()
        {
            Instance = null;
            Procedures = null;
            ManualTasks = null;
            ScheduleTasks = null;
            TriggerTasks = null;
        }

        public ASInstanceInternal Instance { get; set; }

        public Dictionary<Guid, ASProcedureInternal> Procedures { get; set; }

        public Dictionary<Guid, ASDataSourceInternal> DataSources { get; set; }

        public Dictionary<Guid, ASTaskManualInternal> ManualTasks { get; set; }

        public Dictionary<Guid, ASTaskScheduleInternal> ScheduleTasks { get; set; }

        public Dictionary<Guid, ASTaskTriggerInternal> TriggerTasks { get; set; }

        public string ToJson()
        {
            return TdmJsonInternalConverter.SerializeObject(this);
        }
        public static ASConfigurationInternal NewFromJson(string jsonString)
        {
            return TdmJsonInternalConverter.DeserializeObject<ASConfigurationInternal>(jsonString);
        }
    }
}
