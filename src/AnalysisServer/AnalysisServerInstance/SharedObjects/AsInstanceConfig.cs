using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using NationalInstruments.TDM.Processing.MessageLibrary;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.Utils.Exceptions;
using NationalInstruments.TDM.Processing.Utils.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects
{
    /// <summary>
    /// Represents the settings for an analysis server instance
    /// It is stored in the file Instances/instanceId/Configuration.json 
    /// </summary>
    public class AsInstanceConfig
    {
        /// <summary>
        /// Json.NET calls this constructor first and then overwrites only the properties found in
        /// the file. A property missing from the JSON keeps the default set here, for example a
        /// Status of Failure.
        /// </summary>
        [JsonConstructor]
        public AsInstanceConfig()
        {
            Info = new InstanceInfo()
            {
                EnvironmentId = Guid.Empty,
                AnalysisServerInstanceName = string.Empty,
                AnalysisServerVersion = string.Empty,
                AnalysisServerType = string.Empty,
                Status = AnalysisServerStatus.Failure,
                DetailedStatus = DetailedStatus.OK,
                StatusMessage = string.Empty
            };

            Settings = new InstanceSettings()
            {
                GlobalTimeout = 10000,
                DefaultPaginationLimit = ASConstants.NA_Default_Pagination_Limit,
                NumberOfConcurrentRequests = ASConstants.NA_Number_Of_Concurrent_Requests
            };

            AnalysisProcedures = new Dictionary<Guid, AnalysisProcedureInternal>();
            // The Add, Update and Delete methods below never touch these two maps, so deleting a
            // procedure leaves its entries here.
            AnalyisProcedureToBatchId = new Dictionary<Guid, Guid>();
            BatchIdToAnalyisProcedure = new Dictionary<Guid, Guid>();
            ScheduleTasks = new Dictionary<Guid, ScheduleTask>();
            TriggerTasks = new Dictionary<Guid, TriggerTask>();
            ManualTasks = new Dictionary<Guid, ManualTask>();
            DataSources = new Dictionary<Guid, DataSource>();
        }

        public InstanceInfo Info { get; set; }

        public InstanceSettings Settings { get; set; }

        public Dictionary<Guid, AnalysisProcedureInternal> AnalysisProcedures { get; set; }

        public Dictionary<Guid, Guid> AnalyisProcedureToBatchId { get; set; }

        public Dictionary<Guid, Guid> BatchIdToAnalyisProcedure { get; set; }

        public Dictionary<Guid, ScheduleTask> ScheduleTasks { get; set; }

        public Dictionary<Guid, TriggerTask> TriggerTasks { get; set; }

        public Dictionary<Guid, ManualTask> ManualTasks { get; set; }

        public Dictionary<Guid, DataSource> DataSources { get; set; }

        /// <summary>
        /// Adds the AnalysisProcedure to the analysis procedure list
        /// </summary>
        /// <param name="proc"></param>
        public void AddProcedure(AnalysisProcedureInternal proc)
        {
            // Dictionary.Add throws ArgumentException on a duplicate Id. Use it only for new
            // procedures.
            AnalysisProcedures.Add(proc.Id, proc);
        }

        /// <summary>
        /// Removes the AnalysisProcedure from the instance settings
        /// </summary>
        /// <param name="analysisProcedureId"></param>
        public void DeleteProcedure(Guid analysisProcedureId)
        {
            // Removing an unknown id does nothing. Tasks that still reference this procedure are
            // left as they are.
            AnalysisProcedures.Remove(analysisProcedureId);
        }

        /// <summary>
        /// Adds the ScheduleTask to the schedule tasks list
        /// </summary>
        /// <param name="sTask"></param>
        public void AddScheduleTask(ScheduleTask sTask)
        {
            // Add throws on a duplicate task Id.
            ScheduleTasks.Add(sTask.Id, sTask);
        }

        /// <summary>
        /// Updates the ScheduleTask in the schedule tasks list
        /// </summary>
        /// <param name="sTask"></param>
        public void UpdateScheduleTask(Guid existingSTaskId, ScheduleTask newSTask)
        {
            // The indexer inserts the entry when the key is missing, so this also acts as an add.
            // The key is not checked against newSTask.Id. The tasks are structs, so an edited copy
            // must be written back through this method to take effect.
            ScheduleTasks[existingSTaskId] = newSTask;
        }

        /// <summary>
        /// Removes the ScheduleTask from the schedule task list
        /// </summary>
        /// <param name="sTask"></param>
        public void DeleteScheduleTask(Guid existingSTaskId)
        {
            ScheduleTasks.Remove(existingSTaskId);
        }

        /// <summary>
        /// Adds the TriggerTask to the TriggerTasks list
        /// </summary>
        /// <param name="task"></param>
        public void AddTriggerTask(TriggerTask task)
        {
            TriggerTasks.Add(task.Id, task);
        }

        /// <summary>
        /// Updates the TriggerTask in the TriggerTasks list
        /// </summary>
        /// <param name="sTask"></param>
        public void UpdateTriggerTask(Guid existingTTaskId, TriggerTask newTTask)
        {
            TriggerTasks[existingTTaskId] = newTTask;
        }
        /// <summary>
        /// Removes the TriggerTask from the TriggerTasks list
        /// </summary>
        /// <param name="taskId"></param>
        public void DeleteTriggerTask(Guid taskId)
        {
            TriggerTasks.Remove(taskId);
        }

        /// <summary>
        /// Adds the ManualTask to the ManualTasks list
        /// </summary>
        /// <param name="task"></param>
        public void AddManualTask(ManualTask task)
        {
            ManualTasks.Add(task.Id, task);
        }

        /// <summary>
        /// Updates the ManualTask in the ManualTasks list
        /// </summary>
        /// <param name="sTask"></param>
        public void UpdateManualTask(Guid existingMTaskId, ManualTask newMTask)
        {
            ManualTasks[existingMTaskId] = newMTask;
        }

        /// <summary>
        /// Removes the ManualTask from the ManualTasks list
        /// </summary>
        /// <param name="sTask"></param>
        public void DeleteManualTask(Guid taskId)
        {
            ManualTasks.Remove(taskId);
        }

        /// <summary>
        /// Serializes this object into a json string
        /// </summary>
        /// <returns></returns>
        public string AllToJson()
        {
            // StringEnumConverter writes enum members by name. NewFromJson reads with the same
            // converter, so renaming an enum member breaks loading of files that were already
            // saved.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonConverter[] { new StringEnumConverter() });
        }

        /// <summary>
        /// Serializes the dictionary of AnalysisProcedures into a json string 
        /// </summary>
        /// <returns></returns>
        public string AnalysisProceduresToJson()
        {
            return JsonConvert.SerializeObject(AnalysisProcedures, Formatting.Indented, new JsonConverter[] { new StringEnumConverter() });
        }

        /// <summary>
        /// Serializes the dictionary of ScheduleTasks into a json string 
        /// </summary>
        /// <returns></returns>
        public string ScheduleTasksToJson()
        {
            return JsonConvert.SerializeObject(ScheduleTasks, Formatting.Indented, new JsonConverter[] { new StringEnumConverter() });
        }

        /// <summary>
        /// Serializes the dictionary of TriggerTasks into a json string 
        /// </summary>
        /// <returns></returns>
        public string TriggerTasksToJson()
        {
            return JsonConvert.SerializeObject(TriggerTasks, Formatting.Indented, new JsonConverter[] { new StringEnumConverter() });
        }
        /// <summary>
        /// Serializes the dictionary of ManulTasks into a json string 
        /// </summary>
        /// <returns></returns>
        public string ManulTasksToJson()
        {
            return JsonConvert.SerializeObject(ManualTasks, Formatting.Indented, new JsonConverter[] { new StringEnumConverter() });
        }

        /// <summary>
        /// Serializes the dictionary of Datasources into a json string 
        /// </summary>
        /// <returns></returns>
        public string DataSourcesToJson()
        {
            return JsonConvert.SerializeObject(DataSources, Formatting.Indented, new JsonConverter[] { new StringEnumConverter() });
        }

        /// <summary>
        /// Serializes the instance info into a json string 
        /// </summary>
        /// <returns></returns>
        public string InfoToJson()
        {
            return JsonConvert.SerializeObject(Info, Formatting.Indented, new JsonConverter[] { new StringEnumConverter() });
        }

        /// <summary>
        /// Serializes the instance settings into a json string 
        /// </summary>
        /// <returns></returns>
        public string SettingsToJson()
        {
            return JsonConvert.SerializeObject(Settings, Formatting.Indented, new JsonConverter[] { new StringEnumConverter() });
        }

        public static AsInstanceConfig NewFromJson(string pathToJson)
        {
            // if file doesn't exist
            if (!File.Exists(pathToJson))
            {
                // A missing file gives null rather than an exception, so callers must check for
                // null.
                return null;
            }

            string jsonSettings;
            // read
            using (StreamReader streamReader = new StreamReader(
                new FileStream(pathToJson, FileMode.Open, FileAccess.Read), Encoding.UTF8))
            {
                jsonSettings = streamReader.ReadToEnd();
            }

            // An empty file also gives null, while malformed JSON throws from Json.NET.
            return JsonConvert.DeserializeObject<AsInstanceConfig>(jsonSettings, new JsonConverter[] { new StringEnumConverter() });
        }

        public void WriteConfigToFile()
        {
            try
            {
                // Only the path is used; the second output is discarded.
                string pathToSettings = AsConfiguration.GetInstanceSettingsFile(Info.EnvironmentId.ToString(), out _);

                //we want to persist the correct status for the case the app is stopped when busy / holding
                //once we restart the app, the batches are lost and we can only have the server status at failure state
                var status = Info.Status;
                var detailedStatus = Info.DetailedStatus;

                //temporarely set the server status to failure
                if (Info.Status != AnalysisServerStatus.Failure)
                {
                    // This test reads DetailedStatus before the block below rewrites it, so the
                    // two blocks must stay in this order. Saved Status: Failure stays Failure,
                    // Busy while HoldingOnBatches becomes Failure, and anything else becomes OK.
                    if (Info.DetailedStatus == DetailedStatus.HoldingOnBatches && Info.Status == AnalysisServerStatus.Busy)
                    {
                        Info.Status = AnalysisServerStatus.Failure;
                    }
                    else
                    {
                        Info.Status = AnalysisServerStatus.OK;
                    }
                }

                if (Info.DetailedStatus != DetailedStatus.OK)
                {
                    // Saved DetailedStatus: OK and HoldingOnBatches are written as OK, and any
                    // other value as Warning. For example, Busy with HoldingOnBatches is saved as
                    // Failure with OK.
                    if (Info.DetailedStatus == DetailedStatus.HoldingOnBatches)
                    {
                        Info.DetailedStatus = DetailedStatus.OK;
                    }
                    else
                    {
                        Info.DetailedStatus = DetailedStatus.Warning;
                    }
                }

                try
                {
                    // This clears attributes such as read-only so that WriteAllText can overwrite
                    // the file. It also means the file must already exist, because SetAttributes
                    // throws on a missing path.
                    File.SetAttributes(pathToSettings, FileAttributes.Normal);
                    File.WriteAllText(pathToSettings, this.AllToJson(), Encoding.UTF8);
                }
                finally
                {
                    //restore the server status
                    Info.Status = status;
                    Info.DetailedStatus = detailedStatus;
                }
            }
            catch (Exception ex)
            {
                // Every failure, including a missing settings file, ends up as this exception.
                // Only the inner message is kept, and the original exception type and stack are
                // lost.
                throw new ProcessingClientException(string.Format("Cannot write instance configuration file \nDetails: {0}", ex.Message));
            }
        }
    }
}
