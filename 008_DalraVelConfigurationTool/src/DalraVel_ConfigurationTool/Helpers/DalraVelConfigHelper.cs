/*
 * Turns a raw configuration buffer into lines, and those lines into menu or monitoring items.
 * ReadFileData splits the buffer at line feeds, checks each line's XOR checksum and strips the
 * framing, giving the rawlines that the two Parse methods read at fixed offsets. Monitoring values
 * arrive separately: UnstuffMonValResponse expands token bytes into JSON text, and
 * MergeMonitoringValuesIntoStruct copies the decoded values onto items from
 * ParseMonitoringStructure by matching Index. No state is kept, so callers pass each result on to
 * the next step.
 */
using DalraVel_ConfigurationTool.AZT2020;
using DalraVel_ConfigurationTool.DataEntities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace DalraVel_ConfigurationTool.Helpers
{
    public static class DalraVelConfigHelper
    {
        /// <summary>
        /// Throws on any framing or checksum problem; on success each rawlines entry is one line
        /// without its header byte, checksum characters and line feed. The first line must start
        /// with ZK, then OK, then a decimal number, and the last line must start with KE; an empty
        /// buffer leaves rawlines empty, so First() below throws InvalidOperationException.
        /// </summary>
        public static void ReadFileData(byte[] buffer, out List<byte[]> rawlines)
        {
            rawlines = new List<byte[]>();
            int beginIndex = 0;
            int lastConfigAddress = 0;
            while (beginIndex < buffer.Length)
            {
                byte chkSum = 0; 

                int lineHeaderIndex = Array.IndexOf(buffer, PacketFrames.LineHeader, beginIndex);
                int endMsgIndex = Array.IndexOf(buffer, PacketFrames.LineTrailer, beginIndex); //Line Feed
                if (endMsgIndex < 0) throw new Exception("Start/end cfg buffer patern is invalid");
                // The two bytes just before the line feed are the checksum as hex text, e.g. "3C"
                // gives 0x3C; non-hex characters make Convert.ToByte throw FormatException.
                string checkSumString = Encoding.Default.GetString(buffer, endMsgIndex - 2, 2);
                byte bytesCheck = Convert.ToByte(checkSumString, 16);

                // The XOR runs from the line start up to, but not including, the checksum
                // characters, so the header byte counts: bytes F1 41 42 give 0xF2 and need
                // checksum text "F2".
                for (int i = beginIndex; i < endMsgIndex - 2; i++)
                {
                    chkSum ^= buffer[i];
                }

                if (chkSum != bytesCheck)
                {
                    throw new Exception("Invalid checksum");
                }

                // The payload runs from just after the header to just before the checksum: a
                // header at 0 and a line feed at 10 give length 7, copying bytes 1-7.
                byte[] data = new byte[(endMsgIndex - lineHeaderIndex) - 3];

                Array.Copy(buffer, lineHeaderIndex + 1, data, 0, (endMsgIndex - lineHeaderIndex) - 3);

                rawlines.Add(data);
                // The next search starts past this line feed, so trailing bytes with no line feed
                // make the search above return -1 and throw.
                beginIndex = endMsgIndex + 1; //set begin of index to new line 
            }

            lastConfigAddress = 0;
            string startTag = Encoding.Default.GetString(rawlines.First(), 0, 2);
            string endTag = Encoding.Default.GetString(rawlines.Last(), 0, 2);
            if (startTag.Equals("ZK") && endTag.Equals("KE"))
            {

                string startStatus = Encoding.Default.GetString(rawlines.First(), 2, 2);
                if (startStatus.Equals("OK"))
                {
                    // Everything after the four tag and status characters must parse as a decimal
                    // integer, or int.Parse throws and the whole read fails.
                    string configAddr = Encoding.Default.GetString(rawlines.First(), 4, rawlines.First().Length - 4);
                    lastConfigAddress = int.Parse(configAddr);
                }
                else throw new Exception("Start/end cfg buffer patern is invalid");

            }
            else throw new Exception("Start/end cfg buffer patern is invalid");
        }


        /// <summary>
        /// Parse administration structure
        /// </summary>
        /// <param name="rawlines"></param>
        /// <param name="menuItems"></param>
        /// <param name="last_error"></param>
        /// <returns></returns>
        public static bool ParseConfigStructure(List<byte[]> rawlines, out List<MiConfigItem> menuItems, out string last_error)
        {
            // Stops at the first bad line and returns false, keeping the items added so far;
            // last_error is set only when an exception occurs, so an unknown type code returns
            // false with it still empty.
            last_error = string.Empty;
            menuItems = new List<MiConfigItem>();
            foreach (byte[] line in rawlines)
            {
                try
                {
                    // Byte 0 is skipped, bytes 1-2 hold the type code, bytes 3-4 the visibility
                    // code, and the fields start at 5 and exclude the last three bytes, e.g. a
                    // 20-byte line yields characters 5-16, split at character 0x81.
                    string item_start = Encoding.Default.GetString(line, 1, 2);
                    string item_visible = Encoding.Default.GetString(line, 3, 2);
                    string[] item_data = Encoding.Default.GetString(line, 5, line.Length - 8).Split(new char[] { (char)0x81 });
                    if (!item_start.Equals("ZK") && !item_start.Equals("KE"))
                    {
                        MiConfigItem menuItem = new MiConfigItem();
                        menuItem.Visible = item_visible.Equals(ElementVisibility.Visible);
                        // Every type needs index, parent index and text; fewer fields throw
                        // IndexOutOfRangeException, which the catch turns into a false result.
                        menuItem.Index = Int32.Parse(item_data[0]);
                        menuItem.ParentIdx = Int32.Parse(item_data[1]);
                        menuItem.Text = item_data[2];

                        if (item_start.Equals("90"))
                        {
                            menuItem.Type = MiConfigItemType.Node;
                        }
                        else if (item_start.Equals("91"))
                        {
                            menuItem.Type = MiConfigItemType.ComboLabel;
                            menuItem.ComboDefaultIdx = Int32.Parse(item_data[3]);
                        }
                        else if (item_start.Equals("92"))
                        {
                            menuItem.Type = MiConfigItemType.ComboItem;
                            // Only the text "1" marks a combo item as selected.
                            menuItem.IsComboItemSelected = item_data[3].Equals("1");
                        }
                        else if (item_start.Equals("93"))
                        {
                            // Slider fields arrive in the order min, value, max, step.
                            menuItem.Type = MiConfigItemType.Slider;
                            menuItem.SliderMin = Int32.Parse(item_data[3]);
                            menuItem.SliderVal = Int32.Parse(item_data[4]);
                            menuItem.SliderMax = Int32.Parse(item_data[5]);
                            menuItem.SliderStep = Int32.Parse(item_data[6]);
                        }
                        else if (item_start.Equals("94"))
                        {
                            menuItem.Type = MiConfigItemType.Label;
                        }
                        else if (item_start.Equals("95"))
                        {
                            menuItem.Type = MiConfigItemType.ActionButton;
                        }
                        else if (item_start.Equals("96"))
                        {
                            menuItem.Type = MiConfigItemType.ToggleOption;
                            menuItem.Toggle1Txt = item_data[3];
                            menuItem.Toggle2Txt = item_data[4];
                            menuItem.ToggleStateIdx = Int32.Parse(item_data[5]);
                        }
                        else if (item_start.Equals("9A"))
                        {
                            menuItem.Type = MiConfigItemType.RTAButton;
                        }
                        else if (item_start.Equals("9B"))
                        {
                            menuItem.Type = MiConfigItemType.MatrixCombo;
                        }
                        else if (item_start.Equals("9C"))
                        {
                            menuItem.Type = MiConfigItemType.MatrixComboItem;
                        }
                        else if (item_start.Equals("9D"))
                        {
                            menuItem.Type = MiConfigItemType.MatrixLabel;
                        }
                        else if (item_start.Equals("9E"))
                        {
                            menuItem.Type = MiConfigItemType.MatrixParameter;
                            // Masks are hex text of up to 16 digits, e.g. "FF" gives 255; longer
                            // values throw OverflowException.
                            menuItem.MatrixValuesMask = Convert.ToUInt64(item_data[3], 16);
                            menuItem.MatrixDisplayMask = Convert.ToUInt64(item_data[4], 16);
                            menuItem.MatrixDefValsMask = Convert.ToUInt64(item_data[5], 16);
                        }
                        else if (item_start.Equals("9F"))
                        {
                            menuItem.Type = MiConfigItemType.MatrixToggleOption;
                            menuItem.Toggle1Txt = item_data[3];
                            menuItem.Toggle2Txt = item_data[4];
                            menuItem.ToggleStateIdx = Int32.Parse(item_data[5]);
                        }
                        else
                        {
                            return false;
                        }
                        menuItems.Add(menuItem);
                    }
                }
                catch (Exception ex)
                {
                    // The error text joins the message, the stack trace and the offending line as
                    // lowercase hex.
                    last_error = ex.Message + Environment.NewLine + ex.StackTrace + Environment.NewLine + byteArrayToString(line);
                    return false;
                }
            }
            return true;
        }


        public static void ParseMonitoringStructure(List<byte[]> rawlines, out List<MonitoringItem> monitoringItems)
        {
            // Uses the config line layout, but skips ZM and ME lines and reads only index and
            // text; a line that throws is dropped silently and parsing continues.
            monitoringItems = new List<MonitoringItem>();

            foreach (byte[] line in rawlines)
            {
                try
                {
                    string item_start = Encoding.ASCII.GetString(line, 1, 2);
                    string item_visible = Encoding.ASCII.GetString(line, 3, 2);
                    // Encoding.ASCII turns every byte above 0x7F into '?', so this split also
                    // separates fields at any non-ASCII byte.
                    string[] item_data = Encoding.ASCII.GetString(line, 5, line.Length - 8).Split('?');

                    if (!item_start.Equals("ZM") && !item_start.Equals("ME"))
                    {
                        MonitoringItem menuItem = new MonitoringItem();
                        menuItem.Visible = item_visible.Equals(ElementVisibility.Visible);
                        menuItem.Index = Int32.Parse(item_data[0]);
                        menuItem.Text = item_data[1];
                        monitoringItems.Add(menuItem);
                    }

                }
                catch (Exception)
                {
                   
                }
            }
        }

        /// <summary>
        /// 0x83-0x89 become JSON punctuation, 0x8A-0x8C property names, 0xD0-0xD3 quoted colour
        /// names and 0xC0-0xCF quoted units, and other bytes decode as ASCII. For example, bytes 85
        /// 87 31 87 84 85 87 8B 87 84 87 35 87 86 86 yield {"1":{"Value":"5"}}.
        /// </summary>
        public  static  void UnstuffMonValResponse(byte[] response, out string json)
        {
            json = ""; 
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < response.Length; i++)
            {
                var b = response[i];
                string str = string.Empty;
                switch (b)
                {
                    case 0x83: str = ",";
                        break;
                    case 0x84: str = ":";
                        break;
                    case 0x85: str = "{";
                        break;
                    case 0x86: str = "}";
                        break;
                    case 0x87: str = "\"";
                        break;
                    case 0x88: str = "[";
                        break;
                    case 0x89: str = "]";
                        break;
                    case 0x8A: str = "Color";
                        break;
                    case 0x8B: str = "Value";
                        break;
                    case 0x8C: str = "Unit";
                        break;
                    case 0xD0: str = "\"Green\"";
                        break;
                    case 0xD1: str = "\"Yellow\"";
                        break;
                    case 0xD2: str = "\"Orange\"";
                        break;
                    case 0xD3: str = "\"Red\"";
                        break;
                    case 0xC0: str = "\"mm\"";
                        break;
                    case 0xC1: str = "\"mm/s\"";
                        break;
                    case 0xC2: str = "\"mm/s²\"";
                        break;
                    case 0xC3: str = "\"N\"";
                        break;
                    case 0xC4: str = "\"Nm\"";
                        break;
                    case 0xC5: str = "\"kg\"";
                        break;
                    case 0xC6: str = "\"mA\"";
                        break;
                    case 0xC7: str = "\"V\"";
                        break;
                    case 0xC8: str = "\"W\"";
                        break;
                    case 0xC9: str = "\"°C\"";
                        break;
                    case 0xCA: str = "\"J\"";
                        break;
                    case 0xCB: str = "\"°F\"";
                        break;
                    case 0xCC: str = "\"%\"";
                        break;
                    case 0xCD: str = "\"ms\"";
                        break;
                    case 0xCE: str = "\"s\"";
                        break;
                    case 0xCF: str = "\"h\"";
                        break;
                    default: str = Encoding.ASCII.GetString(new byte[] {b});
                        break;
                }
                sb.Append(str);
            }
                                              
            json = sb.ToString();
        }

        /// <summary>
        /// Top-level keys must be integer indexes, or Json.NET throws. For each key, every item
        /// with that Index has Value, Unit and Color overwritten, even by empty values when a field
        /// is missing; items with no matching key keep their old values.
        /// </summary>
        public static void MergeMonitoringValuesIntoStruct(string json, ref List<MonitoringItem> monStructValues)
        {
            var monValues = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<int, MonitoringValue>>(json);
            foreach (var key in monValues.Keys)
            {
                foreach (var item in monStructValues)
                {
                    if(item.Index == key)
                    {
                        item.Value = monValues[key].Value;
                        item.Unit = monValues[key].Unit;
                        item.Color = monValues[key].Color;
                    }

                }
            }
        }

        /// <summary>
        /// Writes two lowercase hex digits per byte with no separators, e.g. {0x0A, 0xF1} gives
        /// "0af1".
        /// </summary>
        public static string byteArrayToString(byte[] ba)
        {
            StringBuilder hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
                hex.AppendFormat("{0:x2}", b);
            return hex.ToString();
        }
    }
}
