/*
 * Wraps an NIResultInfo that describes data to process, together with a name, and converts it to
 * and from JSON. The constructors build that NIResultInfo in several ways: from an existing result
 * info, from one result plus a source description, or from one or many file data items. The
 * data-item forms mark the source as a file collection with empty connection, source and plugin
 * names. They build each result's link, file name and folder from the item's path.
 */
using NationalInstruments.TDM.AnalysisServer.SharedObjects.Utils;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.Utils.Utils;
using Newtonsoft.Json;
using NationalInstruments.TDM.Processing.Utils;
using System;
using System.Collections.Generic;
using System.IO;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects
{
    public class SubRecord
    {
        [JsonConstructor]
        public SubRecord()
        {
            // Gives bare construction and deserialization a non-null ResultInfo, so callers can
            // read its fields at once.
            ResultInfo = new NIResultInfo();
        }
      
        public SubRecord(NIResultInfo input)
        {
            // Builds a new NIResultInfo from the input's source fields and search outcome, and
            // assigns the input's Results to it.
            ResultInfo = new NIResultInfo()
            {
                SourceType = input.SourceType,
                ConnectionString = input.ConnectionString,
                DataSourceName = input.DataSourceName,
                PluginName = input.PluginName,
                SearchSuccessful = input.SearchSuccessful,
                SearchMessage = input.SearchMessage,
                Results = input.Results
            };
        }

        public SubRecord(NIResult result, NIResultInfo input)
        {
            ResultInfo = new NIResultInfo();
            // Only the given result goes into Results; the input's own results are not carried
            // over, only its source and search fields.
            ResultInfo.Results.Add(result);
            ResultInfo.SourceType = input.SourceType;
            ResultInfo.ConnectionString = input.ConnectionString;
            ResultInfo.DataSourceName = input.DataSourceName;
            ResultInfo.PluginName = input.PluginName;
            ResultInfo.SearchSuccessful = input.SearchSuccessful;
            ResultInfo.SearchMessage = input.SearchMessage;
        }

        public SubRecord(List<NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects.DataItem> input)
        {
            List<NIResult> tmpResults = new List<NIResult>();
            // Each data item becomes one NIResult, so an empty list gives an empty Results.
            foreach (NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects.DataItem item in input)
            {
                NIResult result = new NIResult();
                result.DataPluginName = item.DataPlugin;
                // The link is built from both the path and the plugin name, so the same path read
                // with another plugin gives another link.
                result.DataLink = Processing.Utils.Utils.AbsKey.CreateAbsFromFileNameAndDataPlugin(item.DataPath, item.DataPlugin);
                // For a path such as C:\data\run1.tdms this gives run1.tdms.
                result.FileName = Path.GetFileName(item.DataPath); //include ext
                result.Folder = Utils.Utils.GetFolderFromFilePath(item.DataPath);
                tmpResults.Add(result);
            }
            // SearchSuccessful and SearchMessage are not set here and keep their defaults.
            ResultInfo = new NIResultInfo()
            {
                SourceType = DataSourceType.FileCollection,
                ConnectionString = string.Empty,
                DataSourceName = string.Empty,
                PluginName = string.Empty,
                Results = tmpResults
            };
        }

        /// <summary>
        /// Does the same as the list constructor for a single item, giving Results with exactly one
        /// entry.
        /// </summary>
        public SubRecord(NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects.DataItem input)
        {
            List<NIResult> tmpResults = new List<NIResult>();
            {
                NIResult result = new NIResult();
                result.DataPluginName = input.DataPlugin;
                result.DataLink = Processing.Utils.Utils.AbsKey.CreateAbsFromFileNameAndDataPlugin(input.DataPath, input.DataPlugin);
                result.FileName = Path.GetFileName(input.DataPath); //include ext
                result.Folder = Utils.Utils.GetFolderFromFilePath(input.DataPath);
                tmpResults.Add(result);
            }
            ResultInfo = new NIResultInfo()
            {
                SourceType = DataSourceType.FileCollection,
                ConnectionString = string.Empty,
                DataSourceName = string.Empty,
                PluginName = string.Empty,
                Results = tmpResults
            };
        }

        public NIResultInfo ResultInfo { get; set; }

        /// <summary>
        /// TDQsubscription Guid Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Uses the shared TdmJsonConverter, so NewFromJson reads what this writes.
        /// </summary>
        public string ToJson()
        {
            return TdmJsonConverter.SerializeObject(this);
        }
        public static SubRecord NewFromJson(string json)
        {
            return TdmJsonConverter.DeserializeObject<SubRecord> (json);
        }
    }
}
