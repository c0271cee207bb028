namespace NationalInstruments.TDM.AnalysisServer.SharedObjects
{
    /// <summary>
    /// GQL and Config may contain different types.
    /// </summary>
    public enum RunType
    {
        /// <summary>
        /// Is a schedule task.
        /// </summary>
        Schedule,

        /// <summary>
        /// Is a triggered task.
        /// </summary>
        Trigger,

        /// <summary>
        /// Is a manual task.
        /// </summary>
        Manual,
    }

    /// <summary>
    /// Internal asset set type.
    /// </summary>
    public enum ConfigSubSetType
    {
        /// <summary>
        /// Is an analysis procedure asset set.
        /// </summary>
        AnalysisProcedures,

        /// <summary>
        /// Is a schedule task asset set.
        /// </summary>
        ScheduleTasks,

        /// <summary>
        /// Is a triggered task asset set.
        /// </summary>
        TriggerTasks,

        /// <summary>
        /// Is a datasource asset set.
        /// </summary>
        DataSources,

        /// <summary>
        /// Is a instance info asset set.
        /// </summary>
        Info,

        /// <summary>
        /// Is a instance settings asset set.
        /// </summary>
        Settings,
    }

    /// <summary>
    /// The custom procedure event type.
    /// </summary>
    public enum EventType
    {
        /// <summary>
        /// Will be executed on procedure starts.
        /// </summary>
        OnInit,

        /// <summary>
        /// Will be executed on demand.
        /// </summary>
        OnRun,

        /// <summary>
        /// Will be executed on procedure ends / get discarded.
        /// </summary>
        OnFinalize,
    }

    /// <summary>
    /// Task detailed status.
    /// </summary>
    public enum TaskDetailedStatus
    {
        /// <summary>
        /// The datasource is not available anymore.
        /// </summary>
        eTaskDetailedStatusDataSourceNotAvailable = 0,

        /// <summary>
        /// The datasource is blocked by another exclusive task.
        /// </summary>
        eTaskDetailedStatusDataSourceBlocked,
    }

    /// <summary>
    /// The Python input type is optional in Python procedures and may contain custom (default) or none information.
    /// </summary>
    public enum TaskParameterStatus
    {
        /// <summary>
        /// None.
        /// </summary>
        eTaskParameterStatusNone = 0,

        /// <summary>
        /// Custom values are set for the procedure's custom parameters.
        /// </summary>
        eTaskParameterStatusCustom,

        /// <summary>
        /// Default values are set for the procedure's custom parameters.
        /// </summary>
        eTaskParameterStatusDefault,
    }

    /// <summary>
    /// General processing status.
    /// </summary>
    public enum ProcessingStatus
    {
        /// <summary>
        /// Is not executed.
        /// </summary>
        NotExecuted,

        /// <summary>
        /// Is running.
        /// </summary>
        Running,

        /// <summary>
        /// Is done.
        /// </summary>
        Finished,
    }

    /// <summary>
    /// Sortdirection.
    /// </summary>
    public enum SortDirection
    {
        /// <summary>
        /// Ascending.
        /// </summary>
        ASC,

        /// <summary>
        /// Descending.
        /// </summary>
        DESC,
    }

    /// <summary>
    /// This is the time unit used for <see cref="ASTaskScheduleInternal"/>.
    /// </summary>
    public enum TimeUnit
    {
        /// <summary>
        /// Not specified.
        /// </summary>
        eRecurringTimeUnitNone,

        /// <summary>
        /// Second time unit.
        /// </summary>
        eRecurringTimeUnitSecond,

        /// <summary>
        /// Minute time unit.
        /// </summary>
        eRecurringTimeUnitMinute,

        /// <summary>
        /// Hour time unit.
        /// </summary>
        eRecurringTimeUnitHour,

        /// <summary>
        /// Day time unit.
        /// </summary>
        eRecurringTimeUnitDay,

        /// <summary>
        /// Week time unit.
        /// </summary>
        eRecurringTimeUnitWeek,

        /// <summary>
        /// Month time unit.
        /// </summary>
        eRecurringTimeUnitMonth
    }

    /// <summary>
    /// MT custom data group and channel name.
    /// </summary>
    public struct MTCustomDataItem
    {
        /// <summary>
        /// The absolute path of the .tdm to open.
        /// </summary>
        public string DataPath;
    }

    /// <summary>
    /// MT hecf and dash cheker group name: Channel plugin names
    /// </summary>
    public struct MTFPDataItem
    {
        /// <summary>
        /// The absolute path of the .tdm to open.
        /// </summary>
        public string DataPath;

        /// <summary>
        /// On of DashChecker or HecfChecker.
        /// </summary>
        public string DataPlugin;
    }
}
