// Stand-in for NI's TDM Processing library (MessageLibrary.MessageObjects), written from the calls of
// AnalysisServer.SharedObjects: only the members that the library names.
using System;
using System.Collections.Generic;

namespace NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects
{
    public enum ExecutionMode { Parallel, eDesignTime }

    public enum RuntimeEnvironment { x64, eAutomationAx, ePython }

    public enum JobType { Analysis, eProcedure }

    public enum DataSourceType { Unknown, FileCollection, eGroupedView }

    public enum AnalysisServerStatus { Unknown, OK, Busy, Failure, eStatusNotReachable }

    public enum DetailedStatus { Unknown, OK, Warning, HoldingOnBatches, eDetailedStatusNotReachable }

    public enum IAOutcomeStatus { Success, Warning, Failure, Canceled }

    public enum DataInputType { eConstant }

    public enum ASTaskUserContext { eStandard }

    public enum ASTaskType { }

    public enum IAProcessingStatus { }

    public enum IAMessageType { }

    /// <summary>
    /// One named argument of an <see cref="ArgumentCollection"/>.
    /// </summary>
    public class Argument
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string Value { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// Arguments by name; names compare ignoring case.
    /// </summary>
    public class ArgumentCollection
    {
        private Dictionary<string, Argument> dataItems;

        public Dictionary<string, Argument> DataItems
        {
            get { return dataItems; }
            set { dataItems = value == null ? null : new Dictionary<string, Argument>(value, StringComparer.OrdinalIgnoreCase); }
        }

        public void EnsureAllocated()
        {
            if (dataItems == null)
            {
                dataItems = new Dictionary<string, Argument>(StringComparer.OrdinalIgnoreCase);
            }
        }

        public void Add(string name, Argument argument)
        {
            EnsureAllocated();
            dataItems[name] = argument;
        }

        public void Add(string name, bool value)
        {
            Add(name, new Argument { Name = name, Type = typeof(bool).Name, Value = value.ToString() });
        }

        public bool ContainsKey(string name)
        {
            return dataItems != null && dataItems.ContainsKey(name);
        }
    }

    public class MainFile
    {
        public static string ToJson(MainFile mainFile)
        {
            return Utils.TdmJsonConverter.SerializeObject(mainFile);
        }
    }

    public class GuidString
    {
        public GuidString() : this(Guid.Empty)
        {
        }

        public GuidString(Guid guid)
        {
            Value = guid.ToString();
        }

        public string Value { get; set; }

        public Guid AsGuid()
        {
            return Guid.Parse(Value);
        }
    }

    public class JobRef
    {
        public string AdaptorType { get; set; }
        public string AdaptorSubType { get; set; }
        public ArgumentCollection Arguments { get; set; }
        public GuidString Id { get; set; }
        public string Name { get; set; }
        public JobType Type { get; set; }
        public string MainFile { get; set; }
    }

    public class BatchRef
    {
        public BatchRef()
        {
            Id = new GuidString(Guid.NewGuid());
        }

        public GuidString Id { get; set; }
        public ArgumentCollection Arguments { get; set; }
    }

    public class DataSource
    {
        public GuidString Id { get; set; }
        public string DisplayName { get; set; }
        public bool Usable { get; set; }
        public DataSourceType Type { get; set; }
        public string Name { get; set; }
        public string Server { get; set; }
        public bool IsLocal { get; set; }
    }

    public class DataItem
    {
        public string DataPath { get; set; }
        public string DataPlugin { get; set; }
    }

    public class TdmServerVersion
    {
        public int VersionMajor { get; set; }
        public int VersionMinor { get; set; }
        public int VersionUpdate { get; set; }
    }
}
