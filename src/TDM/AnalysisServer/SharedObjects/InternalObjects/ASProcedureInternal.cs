using System;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.Utils;
using Newtonsoft.Json;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects.InternalObjects
{
    /// <summary>
    /// AnalysisServer mirroring object to <see cref="Procedure" />.
    /// </summary>
    public class ASProcedureInternal
    {
        /// <summary>
        /// C-tor for de-serialization.
        /// </summary>
        [JsonConstructor]
        public ASProcedureInternal()
        {
        }

        /// <summary>
        /// C-tor for creation.
        /// </summary>
        /// <param name="environmentId">The environment ID.</param>
        /// <param name="id">The ID of the procedure.</param>
        /// <param name="workspace">The workspace of the procedure. If the procedure was created with Asset Editor this would be the path of the .dpa file.</param>
        public ASProcedureInternal(Guid environmentId, Guid id, string workspace)
        {
            EnvironmentId = environmentId;
            Id = id;
            NameId = Guid.Empty;
            Name = string.Empty;
            Workspace = workspace;
            LastExportTimestamp = 0.0;
            Author = string.Empty;
            Description = string.Empty;
            ExecutionMode = ExecutionMode.eDesignTime;
            RuntimeEnvironment = RuntimeEnvironment.eAutomationAx;
            TimeOut = 0;
            QueryEnable = false;
            Parameters = new ArgumentCollection();
            Tags = new ArgumentCollection();
            TdqString = string.Empty;
            BatchId = Guid.Empty;
            MainFile = new MainFile();
            AdaptorType = String.Empty;
        }

        /// <summary>
        /// Gets or sets the environment ID.
        /// </summary>
        public Guid EnvironmentId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the procedure.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the name ID. A Guid for supporting localization in the future.
        /// </summary>
        public Guid NameId { get; set; }

        /// <summary>
        /// Gets or sets the name of the procedure.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the workspace of the procedure. If the procedure was created with Asset Editor this would be the path of the .dpa file.
        /// </summary>
        public string Workspace { get; set; }

        /// <summary>
        /// Gets or sets the timestamp of the procedure.
        /// </summary>
        public double LastExportTimestamp { get; set; }

        /// <summary>
        /// Gets or sets the author of the procedure.
        /// </summary>
        public string Author { get; set; }

        /// <summary>
        /// Gets or sets the description of the procedure.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the mode of the procedure.
        /// eDesignTime will be valid for manual tasks but not eligible for triggers and schedules.
        /// eRuntime is valid to use in manual, scheduled or triggered tasks.
        /// </summary>
        public ExecutionMode ExecutionMode { get; set; }

        /// <summary>
        /// Gets or sets the runtime environment of the procedure.
        /// </summary>
        public RuntimeEnvironment RuntimeEnvironment { get; set; }

        /// <summary>
        /// Gets or sets the timeout of the procedure.
        /// </summary>
        public int TimeOut { get; set; }

        /// <summary>
        /// Gets or sets if the TDQ string of the procedure is used to filter its input. If this is false, TdqString will be empty.
        /// </summary>
        public bool QueryEnable { get; set; }

        /// <summary>
        /// Gets or sets the parameters of the procedure in a collection.
        /// </summary>
        public ArgumentCollection Parameters { get; set; }

        /// <summary>
        /// Gets or sets the tags of the procedure in a collection.
        /// </summary>
        public ArgumentCollection Tags { get; set; }

        /// <summary>
        /// Gets or sets the TDQ string of the procedure.
        /// </summary>
        public string TdqString { get; set; }

        /// <summary>
        /// Gets or sets the md5 hash of the procedure.
        /// </summary>
        public string Md5 { get; set; }

        /// <summary>
        /// Gets or sets the filter ID.
        /// </summary>
        public Guid BatchId { get; set; }

        /// <summary>
        /// Gets or sets the main file information.
        /// </summary>
        public MainFile MainFile { get; set; }

        /// <summary>
        /// Gets or sets the adaptor type of the .dpa. Griginal from TPS.
        /// </summary>
        public string AdaptorType { get; set; }

        /// <summary>
        /// Serializes the object into a JSON string.
        /// </summary>
        /// <returns>The JSON string representation of a <see cref="ASProcedureInternal" />.</returns>
        public string ToJson()
        {
            return TdmJsonInternalConverter.SerializeObject(this);
        }

        /// <summary>
        /// Serializes the object into a JSON string.
        /// </summary>
        /// <param name="jsonString">The JSON string to construct the object with.</param>
        /// <returns>Tne new constructed object.</returns>
        public static ASProcedureInternal NewFromJson(string jsonString)
        {
            return TdmJsonInternalConverter.DeserializeObject<ASProcedureInternal>(jsonString);
        }

        /// <summary>
        /// Helper method to convert the internal object to a <see cref="JobRef" />.
        /// </summary>
        /// <returns>The converted object.</returns>
        public JobRef CreateJobRef()
        {
            var jobRef = new JobRef
            {
                Arguments = Parameters,
                Id = new GuidString(Id),
                Name = Name,
                Type = JobType.eProcedure,
                MainFile = MainFile.ToJson(MainFile)
            };

            switch (RuntimeEnvironment)
            {
                case RuntimeEnvironment.eAutomationAx:
                    jobRef.AdaptorSubType = "VBS";
                    break;
                case RuntimeEnvironment.ePython:
                    jobRef.AdaptorSubType = "Python";
                    break;
                default:
                    jobRef.AdaptorSubType = "VBS";
                    break;
            }

            switch (AdaptorType)
            {
                case "DIAdemNodeWorkerAdaptor":
                    jobRef.AdaptorType = "DIAdemNodeWorkerAdaptor";
                    break;
                case "JupyterNodeWorkerAdaptor":
                    jobRef.AdaptorType = "JupyterNodeWorkerAdaptor";
                    break;
                default:
                    jobRef.AdaptorType = "DIAdemNodeWorkerAdaptor";
                    break;
            }

            return jobRef;
        }
    }
}
