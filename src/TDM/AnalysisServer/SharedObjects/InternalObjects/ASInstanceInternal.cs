using System;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.Utils;
using Newtonsoft.Json;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects.InternalObjects
{
    /// <summary>
    /// AnalysisServer mirroring object to <see cref="InstanceInfo" /> and <see cref="InstanceSettings" />.
    /// </summary>
    public class ASInstanceInternal
    {
        /// <summary>
        /// C-tor for de-serialization.
        /// </summary>
        [JsonConstructor]
        public ASInstanceInternal()
        {
        }

        /// <summary>
        /// C-tor for creation.
        /// </summary>
        /// <param name="hostId">The host ID.</param>
        /// <param name="environmentId">The environment ID.</param>
        public ASInstanceInternal(Guid hostId, Guid environmentId)
        {
            EnvironmentId = environmentId;
            HostId = hostId;
            Name = string.Empty;
            Version = null;
            GlobalTimeout = 0;
            DefaultPaginationLimit = 0;
            NumberOfConcurrentRequests = 0;
            Status = AnalysisServerStatus.eStatusNotReachable;
            DetailedStatus = DetailedStatus.eDetailedStatusNotReachable;
            StatusMessage = "";
        }

        /// <summary>
        /// Gets or sets the environment ID.
        /// </summary>
        public Guid EnvironmentId { get; set; }

        /// <summary>
        /// Gets or sets the host ID.
        /// </summary>
        public Guid HostId { get; set; }

        /// <summary>
        /// Gets or sets the name of the instance.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the TDM Processing Server version.
        /// </summary>
        public TdmServerVersion Version { get; set; }

        /// <summary>
        /// Gets or sets the global timeout.
        /// </summary>
        public uint GlobalTimeout { get; set; }

        /// <summary>
        /// Gets or sets the default pagination limit
        /// </summary>
        public uint DefaultPaginationLimit { get; set; }

        /// <summary>
        /// Gets or sets the number of concurrent requests that the Analysis Server datasource can handle.
        /// </summary>
        public uint NumberOfConcurrentRequests { get; set; }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        public AnalysisServerStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the detailed status.
        /// </summary>
        public DetailedStatus DetailedStatus { get; set; }

        /// <summary>
        /// Gets or sets status message. This is mainly used for equals status and detailed status, for this an error description is needed.
        /// </summary>
        public string StatusMessage { get; set; }

        /// <summary>
        /// Serializes the object into a JSON string.
        /// </summary>
        /// <returns>The JSON string representation of a <see cref="ASInstanceInternal" />.</returns>
        public string ToJson()
        {
            return TdmJsonInternalConverter.SerializeObject(this);
        }

        /// <summary>
        /// Serializes the object into a JSON string.
        /// </summary>
        /// <param name="jsonString">The JSON string to construct the object with.</param>
        /// <returns>Tne new constructed object.</returns>
        public static ASInstanceInternal NewFromJson(string jsonString)
        {
            return TdmJsonInternalConverter.DeserializeObject<ASInstanceInternal>(jsonString);
        }

        /// <summary>
        /// Helper method to convert the internal object to a <see cref="InstanceInfo" />.
        /// </summary>
        /// <returns>The converted object.</returns>
        public InstanceInfo GetInstanceInfoJson()
        {
            return new InstanceInfo
            {
                AnalysisServerInstanceName = Name,
                AnalysisServerVersion = $"{Version?.VersionMajor}.{Version?.VersionMinor}.{Version?.VersionUpdate}",
                AnalysisServerType = "Analysis Server",
                Status = Status,
                DetailedStatus = DetailedStatus,
                EnvironmentId = EnvironmentId,
                StatusMessage = StatusMessage
            };
        }

        /// <summary>
        /// Helper method to convert the internal object to a <see cref="InstanceSettings" />.
        /// </summary>
        /// <returns>The converted object.</returns>
        public InstanceSettings GetInstanceSettingsJson()
        {
            return new InstanceSettings
            {
                GlobalTimeout = GlobalTimeout,
                DefaultPaginationLimit = DefaultPaginationLimit,
                NumberOfConcurrentRequests = NumberOfConcurrentRequests
            };
        }
    }
}
