/*
 * Models one DalraVel frame in both directions. The byte[] constructor parses a received frame,
 * choosing a parser by its first header byte, and ToByteArray serialises an outgoing frame.
 * Command codes are matched as ASCII characters against the DalraVel_PacketProtoConst tables,
 * CMD_Recv when parsing and CMD_Send when building. Byte 129 separates fields inside payloads.
 * Parse failures surface as DalraVelException with a short reason.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace DalraVel.DalraVel_Proto
{
    public class DalraVel_PACKET
    {
        //header
        public DalraVel_PacketProtoConst.PacketHeader Header { get; private set; }

        //cmd
        public DalraVel_Cmd Command { get; set; }

        //payload
        public object Payload { get; set; }

        //checsum
        public UInt16 Checksum { get; set; }

        //timestamp of packet reception - not used in packet creation...
        public DateTime Timestamp { get; set; }

        //trailler
        public byte Trailer { get; private set; } = DalraVel_PacketProtoConst.TRAILER;

        /// <summary>
        /// Used for outgoing frames; Payload is assigned after construction.
        /// </summary>
        internal DalraVel_PACKET(DalraVel_PacketProtoConst.PacketHeader hdr, DalraVel_Cmd command)
        {
            Header = hdr;
            Command = command;
            Trailer = DalraVel_PacketProtoConst.TRAILER;
        }

        /// <exception cref="DalraVelException">Packet length wrong
        /// Unknown recv packet cmd
        /// Unknown recv packet status
        /// Invalid push message</exception>
        public DalraVel_PACKET(byte[] packetdata)
        {
            // Length is checked against the protocol's minimum and maximum before any field is
            // read, so the parsers can index the leading bytes.
            if (packetdata.Length < DalraVel_PacketProtoConst.MinimalPacketLength || packetdata.Length > DalraVel_PacketProtoConst.MaximumPacketLength)
                throw new DalraVelException("Packet length wrong");

            // HEADER_DataloggerOff replies are parsed like regular config and IBN replies; any
            // other header value is rejected.
            switch ((DalraVel_PacketProtoConst.PacketHeader)packetdata[0])
            {
                case DalraVel_PacketProtoConst.PacketHeader.HEADER_Config:
                case DalraVel_PacketProtoConst.PacketHeader.HEADER_IBN:
                case DalraVel_PacketProtoConst.PacketHeader.HEADER_DataloggerOff:
                    assignPacketFieldsMiRegular(packetdata);
                    break;
                case DalraVel_PacketProtoConst.PacketHeader.HEADER_MiFWUpdate:
                    assignPacketFieldsMiFWUpd(packetdata);
                    break;
                case DalraVel_PacketProtoConst.PacketHeader.HEADER_PushMsg:
                    assignPacketFieldsMiPushMsg(packetdata);
                    break;
                default:
                    throw new DalraVelException("Unknown packet header");
            }


        }

        /// <summary>
        /// Regular reply layout: header, a two-character command code at bytes 1-2, a two-character
        /// status code at bytes 3-4, the status data, and three closing bytes. Example: a 12-byte
        /// frame yields 12-5-3 = 4 bytes of StatusData, which are also decoded as ASCII into
        /// StatusText.
        /// </summary>
        private void assignPacketFieldsMiRegular(byte[] packetdata)
        {
            Header = (DalraVel_PacketProtoConst.PacketHeader)packetdata[0];

            char[] cmdch = packetdata
            .Skip(1)
            .Take(2)
            .Select(x => (char)x)
            .ToArray();

            try
            {
                // First throws when no table entry matches; that error is replaced by a
                // DalraVelException without the inner details.
                Command = DalraVel_PacketProtoConst.CMD_Recv.First(x => cmdch.SequenceEqual(x.Value)).Key;
            }
            catch
            {
                throw new DalraVelException("Unknown recv packet cmd");
            }

            try
            {
                char[] pl_statuscode_ch = packetdata
                .Skip(3)
                .Take(2)
                .Select(x => (char)x)
                .ToArray();

                var pl = new RECV_PAYLOAD.StatusPayload
                {
                    StatusCode = DalraVel_PacketProtoConst.PL_Recv_StatusCode.First(x => pl_statuscode_ch.SequenceEqual(x.Value)).Key,
                };

                pl.StatusData = packetdata
                    .Skip(5)
                    .Take(packetdata.Length - 5 - 3)
                    .ToArray();

                pl.StatusText = Encoding.ASCII.GetString(pl.StatusData);
                Payload = pl;
            }
            catch (Exception ex)
            {
                throw new DalraVelException("Unknown recv packet status: " + ex.Message);

            }






        }

        /// <summary>
        /// Push message layout: header, a two-character command code, then a body that depends on
        /// the command. The reload commands carry no body, so no payload field is set for them.
        /// </summary>
        private void assignPacketFieldsMiPushMsg(byte[] packetdata)
        {
            Header = (DalraVel_PacketProtoConst.PacketHeader)packetdata[0];

            char[] cmdch = packetdata
            .Skip(1)
            .Take(2)
            .Select(x => (char)x)
            .ToArray();

            try
            {
                this.Command = DalraVel_PacketProtoConst.CMD_Recv.First(x => cmdch.SequenceEqual(x.Value)).Key;
            }
            catch
            {
                throw new DalraVelException("Unknown recv packet cmd");
            }




            var pl = new RECV_PAYLOAD.PushStatusMessagePayload();

            try
            {
                switch (Command)
                {
                    case DalraVel_Cmd.CMD_F9_PushMsg_ReloadMenuConfig:
                    case DalraVel_Cmd.CMD_F9_PushMsg_ReloadMonitor:
                        break;
                    case DalraVel_Cmd.CMD_F9_PushMsg_Clear:
                        // Takes everything from byte 5 and drops its last three characters before
                        // parsing the decimal ID. Example: a 10-byte frame gives 5 bytes after the
                        // skip, of which the first 2 are parsed.
                        var id_data = packetdata
                            .Skip(5)
                            .Take(packetdata.Length - 3).ToArray();
                        string id_str = Encoding.ASCII.GetString(id_data,0, id_data.Length - 3);
                        pl.ID = UInt32.Parse(id_str);
                        break;
                    // Status info: two decimal priority digits at bytes 3-4, then, from byte 5,
                    // fields separated by byte 129 in this order: decimal ID, hex colour, display
                    // time in ms, and text followed by three closing bytes.
                    case DalraVel_Cmd.CMD_F9_PushMsg_StatusInfo:
                        /*911135805290901401time=7text=erst C teiler*/
                        pl.Priority = byte.Parse(Encoding.ASCII.GetString(packetdata, 3, 2));
                        {
                            var _d = packetdata
                            .Skip(5)
                            .TakeWhile((x) => !x.Equals((byte)129)).ToArray();

                            string _d_str = Encoding.ASCII.GetString(_d);
                            pl.ID = UInt32.Parse(_d_str);
                        }                       

                        //calc collor
                        {
                            var _d_collor = packetdata.SkipWhile((x) => !x.Equals((byte)129))
                            .Skip(1).TakeWhile((x) => !x.Equals((byte)129)).ToArray();

                            string _d_str_collor = System.Text.Encoding.ASCII.GetString(_d_collor);
                            // The colour is parsed as hex and its top byte is forced to 0xFF; for
                            // example, field FF0000 gives 0xFFFF0000.
                            int _i_coller = (int)UInt32.Parse(_d_str_collor, System.Globalization.NumberStyles.HexNumber);
                            pl.CollorCode = unchecked((int)0xff000000) | _i_coller;
                        }

                        //display time
                        {
                            var time = packetdata.SkipWhile((x) => !x.Equals((byte)129))
                            .Skip(1).SkipWhile((x) => !x.Equals((byte)129))
                            .Skip(1).TakeWhile((x) => !x.Equals((byte)129))
                            .ToArray();

                            string _d_str_ms = Encoding.ASCII.GetString(time);
                            UInt32 _ui_ms = UInt32.Parse(_d_str_ms);

                            // A display time of 0 is stored as UInt32.MaxValue cast to int, which
                            // is -1 when overflow is not checked.
                            pl.DisplayTime = (int)(_ui_ms == 0 ? UInt32.MaxValue : _ui_ms);
                        }

                        //text
                        {
                            var text = packetdata.SkipWhile((x) => !x.Equals((byte)129))
                            .Skip(1).SkipWhile((x) => !x.Equals((byte)129))
                            .Skip(1).SkipWhile((x) => !x.Equals((byte)129))
                            .Skip(1).TakeWhile((x) => !x.Equals((byte)129))
                            .ToArray();
                            // The text field has its last three bytes dropped; when no 129 ends
                            // it, those three bytes are the frame's closing bytes.
                            pl.Text = Encoding.ASCII.GetString(text, 0, text.Length - 3);
                        }
                    break;
                }


                Payload = pl;
            }
            catch (Exception ex)
            {
                // Any parse or index failure in the body, including a text or ID field shorter
                // than three bytes, is reported as an invalid push message with the inner message
                // appended.
                throw new DalraVelException("Invalid push message: " + ex.Message);
            }

            

            
        }

        /// <summary>
        /// Firmware-update frames use a three-character command code at bytes 1-3. The payload is
        /// every byte between that code and the last byte, and the last byte is kept as Trailer.
        /// </summary>
        private void assignPacketFieldsMiFWUpd(byte[] packetdata)
        {
            Header = (DalraVel_PacketProtoConst.PacketHeader)packetdata[0];

            char[] cmdch = packetdata
            .Skip(1)
            .Take(3)
            .Select(x => (char)x)
            .ToArray();

            try
            {
                this.Command = DalraVel_PacketProtoConst.CMD_Recv.First(x => cmdch.SequenceEqual(x.Value)).Key;
            }
            catch
            {
                throw new DalraVelException("Unknown recv packet cmd");
            }

            
            {
                    Payload = packetdata
                    .Skip(4)
                    .Take(packetdata.Length - 4 - 1)
                    .ToArray();
            }
            Trailer = packetdata[packetdata.Length - 1];
        }

        




        /// <summary>
        /// Leaves Header at its default value and Trailer at the protocol TRAILER.
        /// </summary>
        public DalraVel_PACKET() { }


        /// <summary>
        /// Cast packet structure to byte array<br />
        /// </summary>
        /// <returns>Byte array</returns>
        public byte[] ToByteArray()
        {
            // Fields are appended to the stream in order. A HEADER_DataloggerOff frame ends after
            // its single header byte, with no command, checksum or trailer.
            var ms = new System.IO.MemoryStream();

            //header
            ms.WriteByte((byte)Header);

            //stop logging
            if (Header == DalraVel_PacketProtoConst.PacketHeader.HEADER_DataloggerOff)
                return ms.ToArray();

            //cmd
            var cmd_ch = DalraVel_PacketProtoConst.CMD_Send[Command].Select(x => (byte)x).ToArray();
            // The command bytes are the ASCII codes of the CMD_Send characters; a Command that is
            // missing from CMD_Send throws from the dictionary lookup.
            ms.Write(cmd_ch, 0, DalraVel_PacketProtoConst.CMD_Send[Command].Length);

            // Two 128 bytes follow the command code in every frame that gets this far.
            ms.Write(new byte[] { 128, 128 }, 0, 2);


            switch (Header)
            {
                case DalraVel_PacketProtoConst.PacketHeader.HEADER_Config:

                    // The decimal index is written first. Most commands then add byte 129 and the
                    // value as decimal text, as one raw byte, or as uppercase hex text; action
                    // buttons send the index alone. Example: index 3 with slider value 42 gives
                    // ASCII 3, byte 129, ASCII 42.
                    if (Payload is SEND_PAYLOAD.CfgParamPayload PL_cfg_v1)
                    {
                        byte[] b_cfgIndex = Encoding.ASCII.GetBytes(PL_cfg_v1.Index.ToString());

                        ms.Write(b_cfgIndex, 0, b_cfgIndex.Length);


                        switch (Command)
                        {
                            case DalraVel_Cmd.CMD_F1_CFG_ComboItem:
                            case DalraVel_Cmd.CMD_F1_CFG_Slider:
                                {
                                    ms.WriteByte(129);
                                    byte[] b = Encoding.ASCII.GetBytes(PL_cfg_v1.Value.ToString());
                                    ms.Write(b, 0, b.Length);

                                }
                                break;
                            case DalraVel_Cmd.CMD_F1_CFG_ToggleOption:
                            case DalraVel_Cmd.CMD_F1_CFG_MatrixToggleOption:
                            case DalraVel_Cmd.CMD_F1_CFG_RTAButton:
                                {
                                    ms.WriteByte(129);
                                    ms.WriteByte((byte)PL_cfg_v1.Value);
                                }
                                break;
                            case DalraVel_Cmd.CMD_F1_CFG_MatrixParameter:
                                {
                                    ms.WriteByte(129);
                                    byte[] b = Encoding.ASCII.GetBytes(PL_cfg_v1.Value.ToString("X"));
                                    ms.Write(b, 0, b.Length);
                                }
                                break;
                            case DalraVel_Cmd.CMD_F1_CFG_ActionButton:
                                break;

                            default:

                                // A config command outside these cases throws a plain Exception
                                // rather than DalraVelException.
                                throw new System.Exception("No use case");
                        }
                    }
                    else if (Payload is SEND_PAYLOAD.RawDataPayload PL_cfg_v2)
                    {
                        // The first Length bytes of Data are copied as given.
                        ms.Write(PL_cfg_v2.Data, 0, PL_cfg_v2.Length);                       
                    }

                    break;

                // Firmware-update and push-message frames carry nothing after the two 128 bytes
                // except the checksum and trailer.
                case DalraVel_PacketProtoConst.PacketHeader.HEADER_MiFWUpdate:
                    break;
                case DalraVel_PacketProtoConst.PacketHeader.HEADER_PushMsg:
                    break;
            }

            byte[] cs = new byte[] { };
            // The checksum covers every byte written so far, from the header through the payload,
            // but not the trailer.
            calcCheckSum(ms.ToArray(), ref cs);
            ms.Write(cs, 0, cs.Length);

            ms.WriteByte(Trailer);



            return ms.ToArray();


        }

        /// <summary>
        /// XOR of all input bytes, written as two uppercase hex ASCII characters; for example,
        /// bytes 0x31 and 0x32 give 0x03, which is sent as "03".
        /// </summary>
        private void calcCheckSum(byte[] input, ref byte[] cs)
        {
            byte csb = 0;
            Array.ForEach(input, x => csb ^= x);
            cs = Encoding.ASCII.GetBytes(csb.ToString("X2"));
        }


    }
}
