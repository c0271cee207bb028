/*
 * Extends the procedure configuration with a TdqString field and gives a typed NewFromJson that
 * loads the file at the given path through the generic ConfigBase loader.
 */
using Newtonsoft.Json;
using NationalInstruments.TDM.Processing.Utils;


namespace NationalInstruments.TDM.AnalysisServer.SharedObjects
{
    public class AnalysisProcedureInternal : AnalysisProcedureConfig
    {
        public string TdqString;

        #region Constructors

        [JsonConstructor]
        public AnalysisProcedureInternal() : base() { }
        #endregion

        #region Methods
        /// <summary>
        /// Hides the inherited NewFromJson so callers get this derived type back, including
        /// TdqString.
        /// </summary>
        public new static AnalysisProcedureInternal NewFromJson(string pathToJson)
        {
            return ConfigBase.NewFromJson<AnalysisProcedureInternal>(pathToJson);
        }
        #endregion
    }
}
