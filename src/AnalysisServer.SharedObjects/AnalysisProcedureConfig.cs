/*
 * Holds the settings of an analysis procedure (execution mode, runtime, timeout, query flag,
 * parameters, tags, main file and adaptor name) and turns them into a JobRef. Both constructors
 * set the same defaults: parallel mode, x64, the DIAdem adaptor, a 10000 ms timeout, fresh
 * argument collections and a new MainFile. A config is read from a JSON file through NewFromJson,
 * and the static CreateJobRef chains that read with the instance CreateJobRef. The JobType
 * overload builds the same job and then replaces its type.
 */
using Newtonsoft.Json;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.Utils;
using System;
using System.IO;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects
{
    public class AnalysisProcedureConfig : ConfigBase
    {
        #region All Variables

        public ExecutionMode ExecutionMode { get; set; }
        public RuntimeEnvironment RuntimeEnvironment { get; set; }

        /// <summary>
        /// Analysis task Timeout in milliseconds
        /// </summary>
        public int TimeOut { get; set; }

        /// <summary>
        /// Defines Query behavior only with the Analysis Procedure
        /// </summary>
        public bool QueryEnable { get; set; }

        /// <summary>
        /// Parameters
        /// </summary>
        public ArgumentCollection Parameters { get; set; }
        /// <summary>
        /// Tags can only be replaced inside this class; both constructors give it a fresh
        /// collection, and CreateJobRef does not put it on the job.
        /// </summary>
        public ArgumentCollection Tags { get; private set; }
        public MainFile MainFile { get; set; }
        public string AdaptorType { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Newtonsoft calls this constructor when reading JSON, so any property missing from the
        /// JSON keeps the default set here.
        /// </summary>
        [JsonConstructor]
        public AnalysisProcedureConfig() : base()
        {
            ExecutionMode = ExecutionMode.Parallel;
            RuntimeEnvironment = RuntimeEnvironment.x64;
            AdaptorType = "DIAdemNodeWorkerAdaptor";
            // The timeout is in milliseconds, so 10000 is ten seconds.
            TimeOut = 10000;
            Parameters = new ArgumentCollection();
            Tags = new ArgumentCollection();
            Parameters.EnsureAllocated();
            Tags.EnsureAllocated();
            MainFile = new MainFile();
        }
        public AnalysisProcedureConfig(Guid id, Guid nameId, string name) : base(id, nameId, name)
        {
            ExecutionMode = ExecutionMode.Parallel;
            RuntimeEnvironment = RuntimeEnvironment.x64;
            AdaptorType = "DIAdemNodeWorkerAdaptor";
            TimeOut = 10000;
            Parameters = new ArgumentCollection();
            Tags = new ArgumentCollection();
            Parameters.EnsureAllocated();
            Tags.EnsureAllocated();
            MainFile = new MainFile();
        }

        #endregion

        #region Methods
        public static JobRef CreateJobRef(string pathToJson)
        {
            // A missing file gives null rather than an exception, so callers must check the
            // result.
            if (File.Exists(pathToJson))
            {
                AnalysisProcedureConfig procedureConfig = NewFromJson(pathToJson);
                return procedureConfig.CreateJobRef();
            }
            else
            {
                return null;
            }
        }

        public JobRef CreateJobRef()
        {
            // Parameters become the job's Arguments, and the config Id goes into a GuidString
            // through its string form; the adaptor set here is only a starting value that the
            // switch below replaces.
            JobRef job = new JobRef()
            {
                AdaptorType = "DIAdemNodeWorkerAdaptor",
                Arguments = Parameters,
                Id = new GuidString() { Value = Id.ToString() },
                Name = Name,
                Type = JobType.Analysis,
                MainFile = MainFile.ToJson(MainFile)
            };
            // Only the two known adaptor names pass through; any other value, null included, falls
            // back to the DIAdem adaptor, so "Foo" gives "DIAdemNodeWorkerAdaptor".
            switch (AdaptorType)
            {
                case "DIAdemNodeWorkerAdaptor":
                    job.AdaptorType = "DIAdemNodeWorkerAdaptor";
                    break;
                case "JupyterNodeWorkerAdaptor":
                    job.AdaptorType = "JupyterNodeWorkerAdaptor";
                    break;
                default:
                    job.AdaptorType = "DIAdemNodeWorkerAdaptor";
                    break;
            }
            return job;
        }

        /// <summary>
        /// Builds the usual job first, then replaces its Analysis type with the given one.
        /// </summary>
        public JobRef CreateJobRef(JobType type)
        {
            JobRef job = CreateJobRef();
            job.Type = type;
            return job;
        }
        /// <summary>
        /// Passes this type to the generic loader in ConfigBase.
        /// </summary>
        public static AnalysisProcedureConfig NewFromJson(string pathToJson)
        {
            return ConfigBase.NewFromJson<AnalysisProcedureConfig>(pathToJson);
        }
        #endregion
    }
}
