using System.Collections.Generic;
using NationalInstruments.TDM.Processing.Utils;
using Newtonsoft.Json;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects.InternalObjects
{
    /// <summary>
    /// AnalysisServer mirroring object to <see cref="ProcedureList" />.
    /// </summary>
    public class ASProcedureListInternal
    {
        /// <summary>
        /// C-tor for de-serialization.
        /// </summary>
        [JsonConstructor]
        public ASProcedureListInternal()
        {
            Items = new List<ASProcedureInternal>();
        }

        /// <summary>
        /// Gets or sets the list of <see cref="ASProcedureInternal" />.
        /// </summary>
        public List<ASProcedureInternal> Items { get; set; }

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
        public static ASProcedureListInternal NewFromJson(string jsonString)
        {
            return TdmJsonInternalConverter.DeserializeObject<ASProcedureListInternal>(jsonString);
        }
    }
}
