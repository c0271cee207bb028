using Newtonsoft.Json;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.Utils;
using System;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects
{
    public class InstanceInfo
    {
        /// <summary>
        /// Instance Info default constructor.
        /// </summary>
        [JsonConstructor]
        public InstanceInfo()
        {
            AnalysisServerInstanceName = null;
            AnalysisServerVersion = null;
            AnalysisServerType = null;
            Status = AnalysisServerStatus.Unknown;
            DetailedStatus = DetailedStatus.Unknown;
            EnvironmentId = Guid.Empty;
            StatusMessage = null;
        }

        /// <summary>
        /// Instance Name associated with the Analysis Server.
        /// </summary>
        public string AnalysisServerInstanceName { get; set; }

        /// <summary>
        /// Version of the Software running in the Analysis Server.
        /// </summary>
        public string AnalysisServerVersion { get; set; }

        /// <summary>
        /// Type of Analysis Server.
        /// </summary>
        public string AnalysisServerType { get; set; }

        /// <summary>
        /// High level calculated status.
        /// </summary>
        public AnalysisServerStatus Status { get; set; }

        /// <summary>
        /// Detailed Status.
        /// </summary>
        public DetailedStatus DetailedStatus { get; set; }

        /// <summary>
        ///  The guid of the environment to which this analysis server belongs.
        /// </summary>
        public Guid EnvironmentId { get; set; }

        public string StatusMessage { get; set; }

        public string ToJson()
        {
            return TdmJsonConverter.SerializeObject(this);
        }
    }
    public class InstanceSettings
    {
        /// <summary>
        /// Global timeout for all operations except processing operations.
        /// </summary>
        public uint GlobalTimeout { get; set; }

        /// <summary>
        /// Default pagination limit for internal queries.
        /// </summary>
        public uint DefaultPaginationLimit { get; set; }

        /// <summary>
        /// Number of concurrent requests of the Analysis Server.
        /// </summary>
        public uint NumberOfConcurrentRequests { get; set; }

        public string ToJson()
        {
            return TdmJsonConverter.SerializeObject(this);
        }

        public static InstanceSettings FromJson(string json)
        {
            return TdmJsonConverter.DeserializeObject<InstanceSettings>(json);
        }
    }
}
