namespace NationalInstruments.TDM.AnalysisServer.SharedObjects.InternalObjects
{
    /// <summary>
    /// Message struct for notifications. The idea is to support localization in the future.
    /// </summary>
    public struct Message
    {
        /// <summary>
        /// A info message in english.
        /// </summary>
        public string Info;
    }
}
