/*
 * Wraps a list of NIResult entries with the data source they belong to (name, connection string,
 * plugin and source type) and with a search outcome flag and message. The whole set converts to
 * and from JSON with TdmJsonConverter.
 */
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using Newtonsoft.Json;
using NationalInstruments.TDM.Processing.Utils;
using System;
using System.Collections.Generic;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects
{
    public class NIResultInfo
    {
        /// <summary>
        /// Results is a public field rather than a property, and it starts as an empty list, so a
        /// new instance can be appended to directly.
        /// </summary>
        public List<NIResult> Results;

        [JsonConstructor]
        public NIResultInfo()
        {
            Results = new List<NIResult>();
            DataSourceName = string.Empty;
            ConnectionString = string.Empty;
            PluginName = string.Empty;
            SourceType = DataSourceType.Unknown;
            // SearchSuccessful starts as true, so an instance reports success unless code sets it
            // to false.
            SearchSuccessful = true;
            SearchMessage = string.Empty;
        }

        /// <summary>
        /// These JsonProperty attributes give the properties all-lowercase JSON keys; the Results
        /// field has no such attribute.
        /// </summary>
        [JsonProperty("datasourcename")]
        public string DataSourceName { get; set; }

        [JsonProperty("connectionstring")]
        public string ConnectionString { get; set; }
        [JsonProperty("pluginname")]
        public string PluginName { get; set; }
        [JsonProperty("sourcetype")]
        public DataSourceType SourceType { get; set; }

        [JsonProperty("searchsuccessful")]
        public bool SearchSuccessful { get; set; }

        [JsonProperty("searchmessage")]
        public string SearchMessage { get; set; }

        public String ToJson()
        {
            return TdmJsonConverter.SerializeObject(this);
        }

        public static NIResultInfo NewFromJson(string jsonString)
        {
            return TdmJsonConverter.DeserializeObject<NIResultInfo>(jsonString);
        }

    }
}
