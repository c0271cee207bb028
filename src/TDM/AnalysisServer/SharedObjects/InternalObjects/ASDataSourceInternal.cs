using System;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.Utils;
using Newtonsoft.Json;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects.InternalObjects
{
    /// <summary>
    /// AnalysisServer mirroring object to <see cref="DataSource" />.
    /// The creation is based on the results from the <see cref="DataSourceMgmtForLocalView" />.
    /// </summary>
    public class ASDataSourceInternal
    {
        /// <summary>
        /// C-tor for de-serialization.
        /// </summary>
        [JsonConstructor]
        public ASDataSourceInternal()
        {
        }

        /// <summary>
        /// C-tor for creation.
        /// </summary>
        /// <param name="environmentId">guid that identifies the <see cref="Environment" />.</param>
        /// <param name="dataSourceId">guid that identifies the <see cref="DataSource" />.</param>
        public ASDataSourceInternal(Guid environmentId, Guid dataSourceId)
        {
            EnvironmentId = environmentId;
            DataSourceId = dataSourceId;
            DisplayName = string.Empty;
            Usable = false;
            Type = DataSourceType.eGroupedView;
            Name = string.Empty;
            Server = string.Empty;
            IsLocal = false;
        }

        /// <summary>
        /// Gets or sets the environment ID.
        /// </summary>
        public Guid EnvironmentId { get; set; }

        /// <summary>
        /// Gets or sets the data source ID.
        /// </summary>
        public Guid DataSourceId { get; set; }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets if the data source is usable.
        /// </summary>
        public bool Usable { get; set; }

        /// <summary>
        /// Gets or sets the type of the data source.
        /// </summary>
        public DataSourceType Type { get; set; }

        /// <summary>
        /// Gets or sets the name of the data source.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets where the data source is hosted.
        /// </summary>
        public string Server { get; set; }

        /// <summary>
        /// Gets or sets if the data source is on the server.
        /// </summary>
        public bool IsLocal { get; set; }

        /// <summary>
        /// Gets or sets if the data source is available. This is not part of the external contract.
        /// </summary>
        public bool Available { get; set; }

        /// <summary>
        /// Get the data source event name.
        /// </summary>
        /// <returns>The event name.</returns>
        public string GetEventName()
        {
            return $"{Name}@{Server}";
        }

        /// <summary>
        /// Get the data source event name for localhost.
        /// </summary>
        /// <returns>The event name.</returns>
        public string GetLocalEventName()
        {
            return $"{Name}@localhost";
        }

        /// <summary>
        /// Serializes the object into a JSON string.
        /// </summary>
        /// <returns>The JSON string representation of a <see cref="ASDataSourceInternal" />.</returns>
        public string ToJson()
        {
            return TdmJsonInternalConverter.SerializeObject(this);
        }

        /// <summary>
        /// Serializes the object into a JSON string.
        /// </summary>
        /// <param name="jsonString">The JSON string to construct the object with.</param>
        /// <returns>Tne new constructed object.</returns>
        public static ASDataSourceInternal NewFromJson(string jsonString)
        {
            return TdmJsonInternalConverter.DeserializeObject<ASDataSourceInternal>(jsonString);
        }

        /// <summary>
        /// Helper method to convert the internal object to a <see cref="DataSource" />.
        /// </summary>
        /// <returns>The converted object.</returns>
        public DataSource ToDataSource()
        {
            return new DataSource
            {
                Id = new GuidString(DataSourceId),
                DisplayName = DisplayName,
                Usable = Usable,
                Type = Type,
                Name = Name,
                Server = Server,
                IsLocal = IsLocal
            };
        }
    }
}
