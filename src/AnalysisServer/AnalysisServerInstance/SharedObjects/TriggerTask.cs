using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using System;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects
{
    /// <summary>
    /// Holds all information about a trigger task that is run each time a trigger event is sent
    /// </summary>
    public struct TriggerTask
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
        /// The id of <see cref="NationalInstruments.TDM.AnalysisServer.AnalysisProcedure"/> / Process Step used when running a task
        /// </summary>
        public Guid AnalysisProcedureId;

        /// <summary>
        /// The <see cref="NationalInstruments.TDM.AnalysisServer.AnalysisProcedure"/> name used when running this task
        /// </summary>
        public string AnalysisProcedureName;

        /// <summary>
        /// The arguments used by the <see cref="NationalInstruments.TDM.AnalysisServer.AnalysisProcedure"/> when running this task
        /// </summary>
        public ArgumentCollection AnalysisProcedureParameters;

        /// <summary>
        /// Internal field used to refer to the batch used when this task is run
        /// </summary>
        public Guid BatchId;

        /// <summary>
        /// Reserved for database usage
        /// </summary>
        public Guid DataSource;

        /// <summary>
        /// Query to be run before sending the data to analysis
        /// </summary>
        public string Tdq;

        /// <summary>
        /// Specifies blank or filled in for <see cref="AnalysisProcedureParameters"/>
        /// </summary>
        public TaskParameterStatus ParameterStatus;
        /// <summary>
        /// The <see cref="ExecutionMode"/> used when running the task
        /// </summary>
        public ExecutionMode ExecutionMode;

        /// <summary>
        /// Specifies if the <see cref="Tdq"/> is run. When true the to be run <see cref="Tdq"/> is the <see cref="DataSource"/> is used.
        /// Note to be used internally only
        /// </summary>
        public bool QueryEnable;
    }
}
