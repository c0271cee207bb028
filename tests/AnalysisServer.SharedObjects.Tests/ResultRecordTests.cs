/*
 * Covers the result records: SubRecord built from data items, from a whole NIResultInfo, or from
 * one result together with its info, plus JSON round trips of NIResultInfo and NIResult and the
 * copy into ExtendedNIResult. Built from files, each data item becomes one NIResult whose file
 * name, folder and plugin come from the item, and the source type is FileCollection. Built from
 * result info, the source fields are copied and either all results or the one given are kept.
 */
using System.Collections.Generic;
using System.IO;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using Xunit;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects.Tests
{
    public class ResultRecordTests
    {
        /// <summary>
        /// A grouped-view source with two named results, which the tests copy from or round-trip.
        /// </summary>
        private static NIResultInfo Info()
        {
            return new NIResultInfo
            {
                DataSourceName = "Source",
                ConnectionString = "conn",
                PluginName = "TDMS",
                SourceType = DataSourceType.eGroupedView,
                Results = new List<NIResult> { new NIResult { Name = "r1" }, new NIResult { Name = "r2" } }
            };
        }

        [Fact]
        public void SubRecordFromDataItemsLinksEachFileWithItsPlugin()
        {
            string path = Path.Combine(Path.GetTempPath(), "data", "run1.tdms");
            // The same path is listed with two plugins, so the data links must tell the plugins
            // apart.
            List<DataItem> items = new List<DataItem>
            {
                new DataItem { DataPath = path, DataPlugin = "TDMS" },
                new DataItem { DataPath = path, DataPlugin = "CSV" }
            };

            // The record passes through ToJson and NewFromJson before the checks, so each field
            // checked must survive serialization.
            SubRecord record = SubRecord.NewFromJson(new SubRecord(items) { Name = "sub" }.ToJson());

            Assert.Equal("sub", record.Name);
            Assert.Equal(DataSourceType.FileCollection, record.ResultInfo.SourceType);
            NIResult first = record.ResultInfo.Results[0];
            Assert.Equal("run1.tdms", first.FileName);
            Assert.Equal(Path.GetDirectoryName(path), first.Folder);
            Assert.Equal("TDMS", first.DataPluginName);
            // The DataLink holds the file path and changes with both the plugin and the path, as
            // the next lines show, so it identifies the file and plugin pair.
            Assert.Contains(path, first.DataLink);
            Assert.NotEqual(first.DataLink, record.ResultInfo.Results[1].DataLink);
            // The single-item constructor gives the same link as the list constructor does for the
            // same item.
            Assert.Equal(first.DataLink, new SubRecord(items[0]).ResultInfo.Results[0].DataLink);
            Assert.NotEqual(first.DataLink, new SubRecord(new DataItem { DataPath = path + "x", DataPlugin = "TDMS" }).ResultInfo.Results[0].DataLink);
        }

        [Fact]
        public void SubRecordFromResultInfoKeepsTheSourceAndItsResults()
        {
            NIResultInfo info = Info();
            info.SearchSuccessful = false;
            info.SearchMessage = "query timed out";

            SubRecord all = new SubRecord(info);
            // With one result and its info, only that result (r2) is kept, while the source fields
            // still come from the info.
            SubRecord one = new SubRecord(info.Results[1], info);

            Assert.Equal(2, all.ResultInfo.Results.Count);
            Assert.Equal("r2", Assert.Single(one.ResultInfo.Results).Name);
            foreach (SubRecord record in new[] { all, one })
            {
                Assert.Equal("Source", record.ResultInfo.DataSourceName);
                Assert.Equal("conn", record.ResultInfo.ConnectionString);
                Assert.Equal("TDMS", record.ResultInfo.PluginName);
                Assert.Equal(DataSourceType.eGroupedView, record.ResultInfo.SourceType);
                // The search outcome and its message are copied along with the source fields.
                Assert.False(record.ResultInfo.SearchSuccessful);
                Assert.Equal("query timed out", record.ResultInfo.SearchMessage);
            }
        }

        [Fact]
        public void ResultsRoundTripThroughJsonAndExtendAResult()
        {
            NIResultInfo info = Info();
            info.SearchSuccessful = false;
            string json = info.ToJson();
            NIResult result = new NIResult { ItemOffset = 40, ElementType = "file", Id = "7", Name = "n", DataLink = "l", Folder = "f", FileName = "a.tdms", DataPluginName = "TDMS", ChannelGroupName = "g", ChannelName = "c" };

            NIResultInfo readInfo = NIResultInfo.NewFromJson(json);
            // ExtendedNIResult copies every field of the NIResult it is given, ItemOffset
            // included, and adds SubTaskName.
            ExtendedNIResult extended = new ExtendedNIResult(NIResult.NewFromJson(result.ToJson())) { SubTaskName = "st" };

            // The JSON uses lower-case property names, such as "datasourcename".
            Assert.Contains("\"datasourcename\":\"Source\"", json);
            Assert.False(readInfo.SearchSuccessful);
            Assert.Equal(new[] { "r1", "r2" }, readInfo.Results.ConvertAll(r => r.Name));
            Assert.Equal(new[] { "file", "7", "n", "l", "f", "a.tdms", "TDMS", "g", "c" }, new[]
            {
                extended.ElementType, extended.Id, extended.Name, extended.DataLink, extended.Folder,
                extended.FileName, extended.DataPluginName, extended.ChannelGroupName, extended.ChannelName
            });
            Assert.Equal(40, extended.ItemOffset);
            Assert.Equal("st", extended.SubTaskName);
        }
    }
}
