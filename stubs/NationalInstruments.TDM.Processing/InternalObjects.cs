// Stand-in for NI's TDM Processing library (MessageLibrary.InternalObjects), written from the calls of
// AnalysisServer.SharedObjects: only the members that the library names.
using System.Collections.Generic;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;

namespace NationalInstruments.TDM.Processing.MessageLibrary.InternalObjects
{
    /// <summary>
    /// What a task hands to the processing of an analysis procedure; a new one has a batch with an id.
    /// </summary>
    public class ProcessProcedureArguments
    {
        public ProcessProcedureArguments()
        {
            BatchRef = new BatchRef();
        }

        public ASTaskType TaskType { get; set; }
        public DataSource DataSource { get; set; }
        public string Tdq { get; set; }
        public ArgumentCollection Parameters { get; set; }
        public ExecutionMode ExecutionMode { get; set; }
        public List<DataItem> DataItems { get; set; }
        public DataInputType InputType { get; set; }
        public bool QueryEnable { get; set; }
        public BatchRef BatchRef { get; set; }
    }
}
