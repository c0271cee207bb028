namespace NationalInstruments.TDM.AnalysisServer.SharedObjects
{
    public class ASConstants
    {
        public const string Batch_Argument_MaxTimeoutInMs = "MaxJobTimeoutInMs";
        /// <summary>
        /// The maximum number of <see cref="DataItem"/> objects to be included in a server response.
        /// </summary>
        public const int NA_Default_Pagination_Limit = 50;
        /// <summary>
        /// The default amount of time in milliseconds the server will wait before a timeout occurs.
        /// </summary>
        public const int NA_Default_Global_Timeout = 1000 * 60; // 60 seconds

        /// <summary>
        /// The default number of analysis jobs that can be set to run concurrently.
        /// </summary>
        public const int NA_Number_Of_Concurrent_Requests = 4;
    }
}
