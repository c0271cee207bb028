/*
 * Describes one data item: its element type, id, name, link, folder, file and data plugin, plus
 * group and channel names that matter only for channel-level retrieval. It converts to and from
 * JSON with TdmJsonConverter.
 */
using NationalInstruments.TDM.Processing.Utils;
using NationalInstruments.TDM.Processing.Utils.Exceptions;
using Newtonsoft.Json;
using System;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects
{
    public class NIResult
    {
        /// <summary>
        /// Every string starts empty rather than null and ItemOffset starts at zero, so the fields
        /// of a new result can be compared or joined without null checks.
        /// </summary>
        public NIResult()
        {
            ItemOffset = 0;
            ElementType = string.Empty;
            Id = string.Empty;
            Name = string.Empty;
            DataLink = string.Empty;
            Folder = string.Empty;
            FileName = string.Empty;
            DataPluginName = string.Empty;
            ChannelGroupName = string.Empty;
            ChannelName = string.Empty;
        }
        public long ItemOffset { get; set; }

        public string ElementType { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string DataLink { get; set; }
        public string Folder { get; set; }
        public string FileName { get; set; }
        public string DataPluginName { get; set; }

        /// <summary>
        /// Only required for channel level data retrieval
        /// </summary>
        public string ChannelGroupName { get; set; }
        public string ChannelName { get; set; }

        public String ToJson()
        {
            return TdmJsonConverter.SerializeObject(this);
        }
    
        public static NIResult NewFromJson(string jsonString)
        {
            return TdmJsonConverter.DeserializeObject<NIResult>(jsonString);
        }
    }
}
