/*
 * Defines three string constants, named as internal request parameter keys for a success flag, a
 * restart flag and an operation duration.
 */
using NationalInstruments.TDM.Processing.MessageLibrary.InternalObjects;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects
{
    public class Constants
    {
        public const string InternalRequestParamSuccessful = "successful";
        public const string InternalRequestParamRestart = "restart";
        public const string InternalRequestOperationDuration = "operationDuration";
    }
}
