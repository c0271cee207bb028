/*
 * Checks the static helpers that compare and merge argument collections, build the arguments
 * passed at finalize time, turn guid forms into a Guid and read connection settings from an XML
 * fragment. Each test feeds literal inputs and compares the results with fixed expected values.
 */
using System;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.Utils.Exceptions;
using Xunit;
using Helpers = NationalInstruments.TDM.AnalysisServer.SharedObjects.Utils.Utils;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects.Tests
{
    public class UtilsTests
    {
        /// <summary>
        /// Keys each argument by its own name, so tests can spell collections in one line.
        /// </summary>
        private static ArgumentCollection Arguments(params Argument[] arguments)
        {
            ArgumentCollection collection = new ArgumentCollection();
            foreach (Argument argument in arguments)
            {
                collection.Add(argument.Name, argument);
            }
            return collection;
        }

        private static Argument Arg(string name, string value, string type = "String", string description = null)
        {
            return new Argument { Name = name, Value = value, Type = type, Description = description };
        }

        [Fact]
        public void DeltaHoldsTheTaskParametersThatDifferFromOrAreMissingInTheProcedure()
        {
            // In these rows "same"/"VALUE" is left out next to "Same"/"Value", so neither the name
            // nor the value case matters. OtherType is left out although its value differs,
            // because its type differs. BothNull is left out as well.
            ArgumentCollection procedure = Arguments(
                Arg("Same", "Value"), Arg("Changed", "1", description: "procedure's"), Arg("Cleared", "x"),
                Arg("OtherType", "1", "Int32"), Arg("BothNull", null));
            // Cleared becomes null only on the task side, and TaskOnly has no procedure entry;
            // both are expected in the delta.
            ArgumentCollection task = Arguments(
                Arg("same", "VALUE"), Arg("Changed", "2"), Arg("Cleared", null),
                Arg("OtherType", "2", "Double"), Arg("BothNull", null), Arg("TaskOnly", "t"));

            ArgumentCollection delta = Helpers.GetDeltaArgumentCollection(task, procedure);

            // The keys come out in the task collection's order.
            Assert.Equal(new[] { "Changed", "Cleared", "TaskOnly" }, delta.DataItems.Keys);
            Assert.Equal("2", delta.DataItems["Changed"].Value);
            // The value comes from the task but the description comes from the procedure.
            Assert.Equal("procedure's", delta.DataItems["Changed"].Description);
            Assert.Null(delta.DataItems["Cleared"].Value);
        }

        [Fact]
        public void DeltaOfEmptyCollectionsIsEmpty()
        {
            Assert.Empty(Helpers.GetDeltaArgumentCollection(new ArgumentCollection(), new ArgumentCollection()).DataItems);
        }

        [Fact]
        public void UpdateAndExtendReplacesAndAddsIntoTheOldCollection()
        {
            ArgumentCollection old = Arguments(Arg("A", "1"), Arg("B", "1"));

            // Changes the old collection in place and returns it: B is replaced and C is added.
            ArgumentCollection result = Helpers.UpdateAndExtendArgumentCollenction(old, Arguments(Arg("B", "2"), Arg("C", "3")));

            Assert.Same(old, result);
            Assert.Equal(new[] { "1", "2", "3" }, new[] { result.DataItems["A"].Value, result.DataItems["B"].Value, result.DataItems["C"].Value });
            // The old collection now holds A, B and C from the call above, so a null update leaves
            // all three entries.
            Assert.Equal(3, Helpers.UpdateAndExtendArgumentCollenction(old, null).DataItems.Count);
            Assert.Empty(Helpers.UpdateAndExtendArgumentCollenction(new ArgumentCollection(), null).DataItems);
        }

        [Fact]
        public void OnFinalizeArgumentsAreTheInitArgumentsWithBothOutcomes()
        {
            BatchRef batch = new BatchRef();
            ArgumentCollection init = Arguments(Arg("Init", "i"));

            // The first flag becomes On_Initialize_Success and the second becomes
            // On_Run_AnalysisProcedure_Success, both stored as strings next to the init arguments.
            ArgumentCollection result = Helpers.CreateOnFinalizeDynamicArgumentCollection(batch, init, true, false);

            // The result is expected to be the batch's own Arguments collection, filled in place.
            Assert.Same(batch.Arguments, result);
            Assert.Equal("i", result.DataItems["Init"].Value);
            Assert.True(bool.Parse(result.DataItems["On_Initialize_Success"].Value));
            Assert.False(bool.Parse(result.DataItems["On_Run_AnalysisProcedure_Success"].Value));
        }

        [Fact]
        public void NormalizedGuidComesFromGuidStringsStringsAndNothing()
        {
            Guid id = Guid.NewGuid();

            Assert.Equal(id, Helpers.GetNormalizedGuid(new GuidString(id)));
            Assert.Equal(id, Helpers.GetNormalizedGuid(id.ToString()));
            // Null and empty input both give Guid.Empty, but text that does not parse throws
            // FormatException, not ProcessingException.
            Assert.Equal(Guid.Empty, Helpers.GetNormalizedGuid(null));
            Assert.Equal(Guid.Empty, Helpers.GetNormalizedGuid(string.Empty));
            Assert.Throws<FormatException>(() => Helpers.GetNormalizedGuid("not a guid"));
        }

        [Fact]
        public void ConnectionSettingsAreReadFromXml()
        {
            // The elements are found even when nested inside settings.
            Helpers.GetPortNameAndServerFromXmlString("<PortName>port1</PortName><settings><Server>srv</Server><ReceiveTimeout>100</ReceiveTimeout><QueryTimeout>200</QueryTimeout></settings>",
                out string portName, out string server, out int receiveTimeout, out int queryTimeout);

            Assert.Equal(("port1", "srv", 100, 200), (portName, server, receiveTimeout, queryTimeout));
        }

        [Fact]
        public void AbsentTimeoutsTakeTheirDefaults()
        {
            // A lower-case tag is read just like PortName above, so element names match regardless
            // of case. Absent timeouts become 7000 and 20000, and an absent server becomes null.
            Helpers.GetPortNameAndServerFromXmlString("<portname>port1</portname>", out string portName, out string server, out int receiveTimeout, out int queryTimeout);

            Assert.Equal(("port1", null, 7000, 20000), (portName, server, receiveTimeout, queryTimeout));
        }

        [Theory]
        [InlineData("<portname>port1</server>")]
        [InlineData("<receivetimeout>soon</receivetimeout>")]
        public void UnreadableXmlGivesAProcessingException(string xml)
        {
            // A mismatched closing tag and a non-numeric timeout are both reported as
            // ProcessingException.
            Assert.Throws<ProcessingException>(() => Helpers.GetPortNameAndServerFromXmlString(xml, out _, out _, out _, out _));
        }
    }
}
