using System;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.Utils;
using Newtonsoft.Json;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects.InternalObjects
{
    /// <summary>
    /// AnalysisServer mirroring object to <see cref="ManualTask" />.
    /// </summary>
    public class ASTaskManualInternal
    {
        /// <summary>
        /// C-tor for de-serialization.
        /// </summary>
        [JsonConstructor]
        public ASTaskManualInternal()
        {
        }

        /// <summary>
        /// C-tor for creation.
        /// </summary>
        /// <param name="environmentId">The environment ID.</param>
        /// <param name="id">The ID of the task.</param>
        /// <param name="workspace">The assin set editor workspace.</param>
        public ASTaskManualInternal(Guid environmentId, Guid id, string workspace)
        {
            EnvironmentId = environmentId;
            Id = id;
            Workspace = workspace;
            TaskName = string.Empty;
            ProcedureId = Guid.Empty;
            DataSourceId = Guid.Empty;
            TaskParameters = new ArgumentCollection();
            Active = true;
            UserContext = ASTaskUserContext.eStandard;
        }

        /// <summary>
        /// Gets or sets the environment ID.
        /// </summary>
        public Guid EnvironmentId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the task.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the task.
        /// </summary>
        public string TaskName { get; set; }

        /// <summary>
        /// Gets or sets the assin set editor workspace.
        /// </summary>
        public string Workspace { get; set; }

        /// <summary>
        /// Gets or sets the ID of the procedure.
        /// </summary>
        public Guid ProcedureId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the data source the task uses.
        /// </summary>
        public Guid DataSourceId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the parameters of the task in a collection.
        /// </summary>
        public ArgumentCollection TaskParameters { get; set; }

        /// <summary>
        /// Gets or sets if the task is active.
        /// </summary>
        public bool Active { get; set; }

        /// <summary>
        /// Gets or sets the user context. Internal flag for GUI applications. Does not work for analysis server itself.
        /// </summary>
        public ASTaskUserContext UserContext { get; set; }

        /// <summary>
        /// Serializes the object into a JSON string.
        /// </summary>
        /// <returns>The JSON string representation of a <see cref="ASTaskManualInternal" />.</returns>
        public string ToJson()
        {
            return TdmJsonInternalConverter.SerializeObject(this);
        }

        /// <summary>
        /// Serializes the object into a JSON string.
        /// </summary>
        /// <param name="jsonString">The JSON string to construct the object with.</param>
        /// <returns>Tne new constructed object.</returns>
        public static ASTaskManualInternal NewFromJson(string jsonString)
        {
            return TdmJsonInternalConverter.DeserializeObject<ASTaskManualInternal>(jsonString);
        }
    }
}
