using System.Collections.Generic;
using NationalInstruments.TDM.Processing.Utils;
using Newtonsoft.Json;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects.InternalObjects
{
    /// <summary>
    /// AnalysisServer mirroring object to <see cref="ASInstanceInternal" />.
    /// </summary>
    public class ASInstanceSettingsListInternal
    {
        /// <summary>
        /// C-tor for de-serialization.
        /// </summary>
        [JsonConstructor]
        public ASInstanceSettingsListInternal()
        {
            Items = new List<ASInstanceInternal>();
        }

        /// <summary>
        /// Gets or sets collection of <see cref="ASInstanceInternal" />.
        /// </summary>
        public List<ASInstanceInternal> Items { get; set; }

        /// <summary>
        /// Serializes the object into a JSON string.
        /// </summary>
        /// <returns>The JSON string representation.</returns>
        public string ToJson()
        {
            return TdmJsonInternalConverter.SerializeObject(this);
        }

        /// <summary>
        /// Serializes the object into a JSON string.
        /// </summary>
        /// <param name="jsonString">The JSON string to construct the object with.</param>
        /// <returns>Tne new constructed object.</returns>
        public static ASInstanceSettingsListInternal NewFromJson(string jsonString)
        {
            return TdmJsonInternalConverter.DeserializeObject<ASInstanceSettingsListInternal>(jsonString);
        }
    }
}
