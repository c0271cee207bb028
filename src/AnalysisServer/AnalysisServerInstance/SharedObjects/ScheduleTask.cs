using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using System;
using System.Collections.Generic;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects
{
    /// <summary>
    /// Holds all information about a scheduled task that is processed at a given time in the future
    /// </summary>
    public struct ScheduleTask
    {
        /// <summary>
        /// The task unique Id
        /// </summary>
        public Guid Id;
        /// <summary>
        /// Task unique name
        /// </summary>
        public string Name;
        /// <summary>
        /// Query to be run before sending the data to analysis
        /// </summary>
        public string Tdq;
        /// <summary>
        /// The <see cref="NationalInstruments.TDM.AnalysisServer.AnalysisProcedure"/> name used 
        ///  when running this task
        /// </summary>
        public string AnalysisProcedureName;
        /// <summary>
        ///  The id of <see cref="NationalInstruments.TDM.AnalysisServer.AnalysisProcedure"/> / Process Step used when running a task
        /// </summary>
        public Guid AnalysisProcedureId;
        /// <summary>
        /// Internal field used to refer to the batch used when this task is run
        /// </summary>
        public Guid BatchId;
        /// <summary>
        /// Reserved for database usage
        /// </summary>
        public Guid DataSource;
        /// <summary>
        /// The arguments used by the <see cref="NationalInstruments.TDM.AnalysisServer.AnalysisProcedure"/> 
        /// when running this task
        /// </summary>
        public ArgumentCollection AnalysisProcedureParameters;
        /// <summary>
        /// The date and time this task will be executed
        /// </summary>
        public DateTime Appointment;
        /// <summary>
        /// Specifies blank or filled in for <see cref="AnalysisProcedureParameters"/>
        /// </summary>
        public TaskParameterStatus ParameterStatus;
        /// <summary>
        /// Specifies the unit of time of the recurrence (every X seconds/minutes/hours...)
        /// </summary>
        public TimeUnit RecurrenceTimeUnit;
        /// <summary>
        /// The <see cref="ExecutionMode"/> used when running the recurring job
        /// </summary>
        public ExecutionMode ExecutionMode;
        /// <summary>
        /// Datasource or Reader
        /// </summary>
        public DataInputType InputType;
        /// <summary>
        /// Holds the datasources or Readers
        /// </summary>
        public List<DataItem> DataItems;
        /// <summary>
        /// The number of time spans after which the tasks it is restarted
        /// </summary>
        public int Recurrance;
        /// <summary>
        /// Specifies if the <see cref="Tdq"/> is run. When true the to be run <see cref="Tdq"/> is the <see cref="DataSource"/> is used.
        /// Note to be used internally only
        /// </summary>
        public bool QueryEnable;
    }
}
