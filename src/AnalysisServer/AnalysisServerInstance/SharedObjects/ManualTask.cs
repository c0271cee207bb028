using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using System;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects
{
    /// <summary>
    /// Holds all information about a manual task that can be run on demand
    /// </summary>
    public struct ManualTask
    {
        /// <summary>
        /// The task unique Id
        /// </summary>
        public Guid Id;
        /// <summary>
        /// Task name
        /// </summary>
        public string Name;
        /// <summary>
        /// The id of AnalysisProcedure / Process Step used when running a batch
        /// </summary>
        public Guid AnalysisProcedureId;
        /// <summary>
        /// The id of the data being sent to AS for analysis in a batch
        /// </summary>
        public Guid DataSourceId;
        /// <summary>
        /// The arguments needed by the <see cref="NationalInstruments.TDM.AnalysisServer.AnalysisProcedure"/> when running a <see cref="BatchRef"/>
        /// </summary>
        public ArgumentCollection AnalysisProcedureParameters;

        /// <summary>
        /// Specifies blank or filled in for <see cref="AnalysisProcedureParameters"/>
        /// </summary>
        public TaskParameterStatus ParameterStatus;        
    }
}
