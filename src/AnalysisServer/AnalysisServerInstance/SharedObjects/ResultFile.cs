namespace NationalInstruments.TDM.AnalysisServer.SharedObjects
{
   
    /// <summary>
    /// Holds the same information as <see cref="File"/>
    /// </summary>
    public struct ResultFile
    {
        /// <summary>
        /// Path at which the file is found
        /// </summary>
        public string Location;
    }
}
