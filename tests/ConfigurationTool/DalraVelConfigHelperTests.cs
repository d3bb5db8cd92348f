/*
 * Checks how DalraVelConfigHelper parses the drive's configuration and monitoring lines, which are
 * built with ProgramTests.Line. A line's head carries a two-character type code and a flag, JA for
 * visible and NE for hidden. The index follows, then the parent index where the type has one, the
 * text, and the values the type needs. The configuration parser returns false at the first line it
 * cannot take, while the monitoring parser skips such lines. The value response expands into JSON
 * that is merged into the items by index.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DalraVel_ConfigurationTool.DataEntities;
using DalraVel_ConfigurationTool.Helpers;
using Tests.Helpers;
using Xunit;
using static Tests.ConfigurationTool.ProgramTests;

namespace Tests.ConfigurationTool
{
    /// <summary>The parsing rules of the drive's configuration and monitoring data that the tool's start rests on.</summary>
    public class DalraVelConfigHelperTests
    {
        [Fact]
        public void ParseConfigStructure_ReadsEveryItemType()
        {
            // ZKOK and KEOK frame the list and yield no item, so these 15 lines give 13 items.
            var lines = new List<byte[]>
            {
                Line("ZKOK", "12"),
                Line("90JA", "1", "0", "Door"),
                Line("91JA", "2", "1", "Mode", "4"),
                Line("92NE", "3", "2", "Auto", "1"),
                Line("93JA", "4", "1", "Speed", "10", "50", "90", "5"),
                Line("94JA", "5", "1", "Info"),
                Line("95JA", "6", "1", "Reset"),
                Line("96JA", "7", "1", "Side", "Left", "Right", "1"),
                Line("9AJA", "8", "1", "Run"),
                Line("9BJA", "9", "1", "Matrix"),
                Line("9CJA", "10", "9", "Row"),
                Line("9DJA", "11", "9", "Head"),
                Line("9EJA", "12", "9", "Bits", "FF", "0F", "A"),
                Line("9FJA", "13", "9", "Lock", "On", "Off", "1"),
                Line("KEOK"),
            };

            // When parsing fails, the error text becomes the assertion's message.
            Assert.True(DalraVelConfigHelper.ParseConfigStructure(lines, out var items, out var error), error);

            // Codes 90 to 96 and then 9A to 9F map to the types in this order.
            Assert.Equal(new[] { MiConfigItemType.Node, MiConfigItemType.ComboLabel, MiConfigItemType.ComboItem, MiConfigItemType.Slider,
                MiConfigItemType.Label, MiConfigItemType.ActionButton, MiConfigItemType.ToggleOption, MiConfigItemType.RTAButton,
                MiConfigItemType.MatrixCombo, MiConfigItemType.MatrixComboItem, MiConfigItemType.MatrixLabel,
                MiConfigItemType.MatrixParameter, MiConfigItemType.MatrixToggleOption }, items.Select(x => x.Type).ToArray());
            Assert.Equal(Enumerable.Range(1, 13), items.Select(x => x.Index));
            Assert.Equal("Door", items[0].Text);
            Assert.Equal(1, items[1].ParentIdx);
            Assert.Equal(4, items[1].ComboDefaultIdx);
            Assert.False(items[2].Visible);
            Assert.True(items[2].IsComboItemSelected);
            // Slider fields run min, value, max, step, here 10, 50, 90 and 5.
            Assert.Equal(new[] { 10, 50, 90, 5 }, new[] { items[3].SliderMin, items[3].SliderVal, items[3].SliderMax, items[3].SliderStep });
            Assert.Equal(new[] { "Left", "Right" }, new[] { items[6].Toggle1Txt, items[6].Toggle2Txt });
            Assert.Equal(1, items[6].ToggleStateIdx);
            // The matrix masks are read as hex, so A gives 10.
            Assert.Equal(new ulong[] { 0xFF, 0x0F, 0xA }, new[] { items[11].MatrixValuesMask, items[11].MatrixDisplayMask, items[11].MatrixDefValsMask });
            // Like 96, a 9F line takes a text, two toggle texts and a state; this one sits under
            // the matrix item 9.
            Assert.Equal(new[] { "Lock", "On", "Off" }, new[] { items[12].Text, items[12].Toggle1Txt, items[12].Toggle2Txt });
            Assert.Equal(1, items[12].ToggleStateIdx);
        }

        [Fact]
        public void ParseConfigStructure_StopsAtAnUnknownType()
        {
            Assert.False(DalraVelConfigHelper.ParseConfigStructure(new List<byte[]> { Line("90JA", "1", "0", "Door"), Line("99JA", "2", "1", "X") },
                out var items, out var error));
            // Parsing stops at the unknown 99 line but keeps the item it read before.
            Assert.Single(items);
            // An unknown type is not reported as an error.
            Assert.Equal(string.Empty, error);
        }

        [Fact]
        public void ParseConfigStructure_ReportsALineThatDoesNotFit()
        {
            // A slider line that has only one of its four values.
            var bad = Line("93JA", "4", "1", "Speed", "10");
            Assert.False(DalraVelConfigHelper.ParseConfigStructure(new List<byte[]> { bad }, out var items, out var error));
            Assert.Empty(items);
            // The error ends with the line that failed, as byteArrayToString prints it.
            Assert.EndsWith(DalraVelConfigHelper.byteArrayToString(bad), error);
        }

        [Fact]
        public void ParseMonitoringStructure_SkipsFramesAndLinesThatDoNotFit()
        {
            // ZMOK and MEOK frame the list, and a monitoring line carries an index and a text but
            // no parent.
            DalraVelConfigHelper.ParseMonitoringStructure(new List<byte[]>
            {
                Line("ZMOK"), Line("98JA", "3", "Force"), Line("98NE", "x", "Bad"), Line("98NE", "4", "Energy"), Line("MEOK"),
            }, out var items);

            // The line with index x is skipped and not reported.
            Assert.Equal(new[] { 3, 4 }, items.Select(x => x.Index));
            Assert.Equal(new[] { "Force", "Energy" }, items.Select(x => x.Text));
            Assert.Equal(new[] { true, false }, items.Select(x => x.Visible));
        }

        [Fact]
        public void UnstuffMonValResponse_ExpandsTheTokensIntoJsonThatMerges()
        {
            // {"3":{"Color":"Red","Value":"-2","Unit":"°C"},"4":{"Color":"Yellow","Value":"7","Unit":"mm/s²"}}
            DalraVelConfigHelper.UnstuffMonValResponse(DrivePeer.Bytes.GetBytes(
                "\u0085\u00873\u0087\u0084\u0085\u0087\u008A\u0087\u0084\u00D3\u0083\u0087\u008B\u0087\u0084\u0087-2\u0087\u0083\u0087\u008C\u0087\u0084\u00C9\u0086\u0083" +
                "\u00874\u0087\u0084\u0085\u0087\u008A\u0087\u0084\u00D1\u0083\u0087\u008B\u0087\u0084\u00877\u0087\u0083\u0087\u008C\u0087\u0084\u00C2\u0086\u0086"), out var json);
            // The tokens must expand to exactly the JSON in the comment above.
            Assert.Equal("{\"3\":{\"Color\":\"Red\",\"Value\":\"-2\",\"Unit\":\"°C\"},\"4\":{\"Color\":\"Yellow\",\"Value\":\"7\",\"Unit\":\"mm/s²\"}}", json);

            var items = new List<MonitoringItem> { new MonitoringItem { Index = 3 }, new MonitoringItem { Index = 5 } };
            // Values go to the item of the same index. Item 3 gets the entry for 3, with Red
            // becoming Color.Red. Item 5 has no entry, and entry 4 matches no item.
            DalraVelConfigHelper.MergeMonitoringValuesIntoStruct(json, ref items);
            Assert.Equal(("-2", "°C", Color.Red), (items[0].Value, items[0].Unit, items[0].Color));
            Assert.Null(items[1].Value);
        }
    }
}
