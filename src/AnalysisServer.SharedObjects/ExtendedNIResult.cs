/*
 * Extends NIResult with a subtask name and identifier, and can be built by copying the location
 * and identity fields of an existing NIResult.
 */
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using Newtonsoft.Json;
using NationalInstruments.TDM.Processing.Utils;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects
{
    public class ExtendedNIResult : NIResult
    {
        public ExtendedNIResult() { }

        //parse information from already existing NIResult object
        public ExtendedNIResult(NIResult input)
        {
            // Copies these ten fields by assignment; SubTaskName and SubTaskId stay null until the
            // caller sets them.
            this.ItemOffset = input.ItemOffset;
            this.ElementType = input.ElementType;
            this.Id = input.Id;
            this.Name = input.Name;
            this.DataLink = input.DataLink;
            this.Folder = input.Folder;
            this.FileName = input.FileName;
            this.DataPluginName = input.DataPluginName;
            this.ChannelGroupName = input.ChannelGroupName;
            this.ChannelName = input.ChannelName;
        }

        /// <summary>
        /// Subtask name
        /// </summary>
        public string SubTaskName { get; set; }

        /// <summary>
        /// Subtask identifier
        /// </summary>
        public string SubTaskId { get; set; }
    }
}
