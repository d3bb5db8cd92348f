/*
 * Drives a request/response exchange with a device over a serial transceiver and splits the
 * incoming byte stream into lines. Start launches a background reader that polls the transceiver
 * and appends bytes to a FIFO. The reader cuts the FIFO at each trailer byte and routes each line
 * by its first byte. Regular responses are parsed into a packet queue that keeps one entry per
 * command, push messages go to subscribers on the thread pool, and anything else is raised as
 * ASCII data-logger text. Each CMD_ method builds a packet, writes it, then polls that shared
 * queue under a lock until a matching packet stamped after the send appears or a timeout passes,
 * so responses arrive only while the reader runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using static DalraVel.DalraVel_Proto.DalraVel_PacketProtoConst;
using DalraVel.DalraVel_Proto;
using DalraVel.Enums;
using DalraVel.DataEntities;


namespace DalraVel
{
    namespace DalraVel_Proto
    {
        public class DalraVel_CommHandler
        {
            /// <summary>
            /// Raised on the reader thread with a message when the FIFO has grown past QueueSz or
            /// when splitting and parsing received bytes throws. Handlers run before reception
            /// continues.
            /// </summary>
            public event EventHandler<string> ReceiveQueueErrorOccurs;
            /// <summary>
            /// Raised on the reader thread with the ASCII text of each received line whose first
            /// byte matches none of the response or push headers, trailer byte included.
            /// </summary>
            public event EventHandler<string> DataLoggerDataReceived;

            /// <summary>
            /// Raised from a thread-pool task rather than the reader thread, once for each line
            /// carrying the push header. Handlers are serialized by pushlock.
            /// </summary>
            public event EventHandler<DalraVel_PACKET> PushMessageReceived;

            /// <summary>
            /// Set by Start just before the reader thread begins. It is cleared by Stop, or by the
            /// reader itself when a transceiver read fails. The reader loop runs only while it is
            /// true.
            /// </summary>
            public bool Started { get; private set; }

            /// <summary>
            /// Written only on a failure path of a command and never cleared on success, so after a
            /// true result it may still hold the text of an earlier failure.
            /// </summary>
            public string LastError { get; set; }

            /// <summary>
            /// Must be assigned before Start or any command is called, since they use it directly
            /// without a null check.
            /// </summary>
            internal SerialTransceiver SerialTransceiver { get; set; }


            /// <summary>
            /// Holds one parsed packet per command, updated in place on each new response, and a
            /// bounded list of raw received lines. Both are read and written only under qlock.
            /// </summary>
            private DalraVel_PacketQueue _dalravel_recv_packetqueue;

            /// <summary>
            /// The reader thread of the current or last Start, kept so the next Start can join it
            /// before clearing the FIFO.
            /// </summary>
            private Thread _tSerialRead;

            /// <summary>
            /// Guards the packet queue and the history between the reader thread and the command
            /// methods that poll them.
            /// </summary>
            private object qlock = new object();
            /// <summary>
            /// Serializes push-message handlers so two of them never run at the same time, even
            /// though each is dispatched from its own task.
            /// </summary>
            private object pushlock = new object();

            /// <summary>
            /// Raw bytes not yet cut into lines; a trailing partial line stays here until its
            /// trailer byte arrives. Only the reader thread touches it while running, and Start
            /// clears it after the old reader has ended.
            /// </summary>
            private List<byte> rxfifo;


            /// <summary>
            /// Creates empty collections only; the transceiver is left unset and no thread runs
            /// until Start.
            /// </summary>
            public DalraVel_CommHandler()
            {
                rxfifo = new List<byte>();


                _dalravel_recv_packetqueue = new DalraVel_PacketQueue();

                _dalravel_recv_packetqueue.QueuePacketlist = new List<DalraVel_PACKET>();
                _dalravel_recv_packetqueue.RecvHistory = new List<byte[]>();
            }

            /// <summary>
            /// Calling it while already started does nothing.
            /// </summary>
            public void Start()
            {
                if (Started) return;

                _tSerialRead?.Join(); // the reader of a previous Start ends once it sees Started cleared
                // Clearing after the join means no old reader can append during or after the
                // clear, so a partial line from a previous session cannot prefix the first new
                // line.
                rxfifo.Clear();
                SerialTransceiver.Flush();


                _tSerialRead = new System.Threading.Thread(() => serialReadThread());
                // As a background thread, the reader does not keep the process alive if Stop is
                // never called.
                _tSerialRead.IsBackground = true;

                // Started must be true before the thread starts; if it were set afterwards, the
                // loop in serialReadThread could test it while still false and exit at once.
                Started = true;

                _tSerialRead.Start();
            }

           
          
            /// <summary>
            /// Only clears the flag and does not join the reader. The reader finishes its current
            /// pass and exits at its next loop check, and the next Start joins it.
            /// </summary>
            public void Stop()
            {
                Started = false;

                // Both lists are emptied under qlock so no poller sees them mid-change.
                lock (qlock)
                {
                    _dalravel_recv_packetqueue.QueuePacketlist.Clear();
                    _dalravel_recv_packetqueue.RecvHistory.Clear();

                }
            }


            /// <summary>
            /// Polls every 10 ms for the first queued packet whose Command equals the sent one. It
            /// accepts the packet only if it was received at or after the send and within timeout
            /// milliseconds of it. Because the queue keeps one entry per command and merely updates
            /// it, an old response stays visible, and the timestamp check is what rejects it.
            /// Example: sent at T with timeout 1000, an entry stamped T-300 gives dt -300 and is
            /// skipped; once the reader overwrites it at T+40, dt is 40 and the result is true. On
            /// false, recv_packet may still reference that older entry.
            /// </summary>
            private bool wait_for_response(DalraVel_PACKET send_packet, ref DalraVel_PACKET recv_packet, uint timeout = DalraVel_PacketProtoConst.Timeout_RecvPacket)
            {
                while (true)
                {
                    // The deadline is measured from the send packet's Timestamp, which callers set
                    // just before serializing, so time spent writing counts against it.
                    if ((DateTime.Now.Subtract(send_packet.Timestamp).TotalMilliseconds) > timeout) break;

                    lock (qlock)
                    {
                        // Only the lookup is locked; the entry found is the live queue object,
                        // which the reader may update afterwards.
                        recv_packet = _dalravel_recv_packetqueue.QueuePacketlist
                                                .Where(x => x.Command == send_packet.Command)
                                                .FirstOrDefault();
                    }

                    if (recv_packet != null)
                    {
                        double dt = recv_packet.Timestamp.Subtract(send_packet.Timestamp).TotalMilliseconds;
                        if (dt >= 0 && dt < timeout) return true;
                    }

                    // Sleeping outside the lock lets the reader add or update packets between
                    // polls.
                    Thread.Sleep(10);
                }
                return false;
            }

        



            /// <summary>
            /// Succeeds as soon as any response with the CMD_F6_NoCommand command arrives within
            /// 100 ms of the send; the payload is not inspected.
            /// </summary>
            public bool CMD_F6_DataLoggerOff()
            {
                // request command

                DalraVel_PACKET dalravel_cmdpacket = new DalraVel_PACKET(DalraVel_PacketProtoConst.PacketHeader.HEADER_DataloggerOff, DalraVel_Cmd.CMD_F6_NoCommand);
                dalravel_cmdpacket.Payload = new SEND_PAYLOAD.EmptyPayload();

                // Stamping before the write gives wait_for_response its reference time; responses
                // received before this moment are not accepted.
                dalravel_cmdpacket.Timestamp = System.DateTime.Now;
                byte[] senddata = dalravel_cmdpacket.ToByteArray();

                SerialTransceiver.Flush();
                var s = SerialTransceiver.Write(senddata);
                if (s != MI_STATUS.Mi_OK)
                {
                    LastError = "CMD_F6_DataloggerOff: endpoint write error";
                    return false;
                }


                //  wait for responce
                DalraVel_PACKET dalravel_respacket = new DalraVel_PACKET();

                if (!wait_for_response(dalravel_cmdpacket, ref dalravel_respacket, 100))
                {
                    LastError = "CMD_F6_DataloggerOff: endpoint timeout";
                    return false;
                }


                return true;
            }

            /// <summary>
            /// Uses the data-logger-on header with the same CMD_F6_NoCommand command as
            /// CMD_F6_DataLoggerOff. Both therefore share one queue entry and are told apart only
            /// by the timestamp check. The wait uses Timeout_RecvPacket instead of 100 ms, and the
            /// payload is not inspected.
            /// </summary>
            public bool CMD_F5_DataLoggerOn()
            {
                // request command

                DalraVel_PACKET dalravel_cmdpacket = new DalraVel_PACKET(DalraVel_PacketProtoConst.PacketHeader.HEADER_DataloggerOn, DalraVel_Cmd.CMD_F6_NoCommand);
                dalravel_cmdpacket.Payload = new SEND_PAYLOAD.EmptyPayload();

                dalravel_cmdpacket.Timestamp = System.DateTime.Now;
                byte[] senddata = dalravel_cmdpacket.ToByteArray();

                SerialTransceiver.Flush();
                var s = SerialTransceiver.Write(senddata);
                if (s != MI_STATUS.Mi_OK)
                {
                    LastError = "CMD_F6_DataLoggerOn: endpoint write error";
                    return false;
                }


                //  wait for responce
                DalraVel_PACKET dalravel_respacket = new DalraVel_PACKET();

                if (!wait_for_response(dalravel_cmdpacket, ref dalravel_respacket, DalraVel_PacketProtoConst.Timeout_RecvPacket))
                {
                    LastError = "CMD_F6_DataLoggerOn: endpoint timeout";
                    return false;
                }


                return true;
            }

            /// <summary>
            /// Succeeds only when a response arrives in time and its payload, read as a status
            /// payload, reports OK; otherwise the status code and text go into LastError.
            /// </summary>
            public bool CMD_F1_SendDummyPacket()
            {
                // request command

                DalraVel_PACKET dalravel_cmdpacket = new DalraVel_PACKET(DalraVel_PacketProtoConst.PacketHeader.HEADER_Config, DalraVel_Cmd.CMD_F1_DummyPacket);
                dalravel_cmdpacket.Payload = new SEND_PAYLOAD.EmptyPayload();

                dalravel_cmdpacket.Timestamp = System.DateTime.Now;
                byte[] senddata = dalravel_cmdpacket.ToByteArray();

                var s = SerialTransceiver.Write(senddata);
                if (s != MI_STATUS.Mi_OK)
                {
                    LastError = "Endpoint write error: CMD_F1_SendDummyPacket";
                    return false;
                }


                //  wait for responce
                DalraVel_PACKET dalravel_respacket = new DalraVel_PACKET();

                if (!wait_for_response(dalravel_cmdpacket, ref dalravel_respacket, DalraVel_PacketProtoConst.Timeout_RecvPacket))
                {
                    LastError = "CMD_F1_SendDummyPacket: endpoint timeout";
                    return false;
                }

                RECV_PAYLOAD.StatusPayload statuspayload = dalravel_respacket.Payload as RECV_PAYLOAD.StatusPayload;
                if (statuspayload.StatusCode != RECV_PAYLOAD.StatusCode.OK)
                {
                    LastError = string.Format("CMD_F1_SendDummyPacket: responce status error ({0} - {1}", statuspayload.StatusCode, statuspayload.StatusText);
                    return false;
                }


                return true;
            }



            /// <summary>
            /// Blocks the calling thread for up to 120000 ms (two minutes) while polling every 10
            /// ms. On a non-OK status, LastError holds only "code:text" without the method name.
            /// </summary>
            public bool CMD_F1_PerformQRlernrun()
            {
                // request command

                DalraVel_PACKET dalravel_cmdpacket = new DalraVel_PACKET(DalraVel_PacketProtoConst.PacketHeader.HEADER_Config, DalraVel_Cmd.CMD_F1_LearnRun);
                dalravel_cmdpacket.Payload = new SEND_PAYLOAD.EmptyPayload();

                dalravel_cmdpacket.Timestamp = System.DateTime.Now;
                byte[] senddata = dalravel_cmdpacket.ToByteArray();

                SerialTransceiver.Flush();
                var s = SerialTransceiver.Write(senddata);
                if (s != MI_STATUS.Mi_OK)
                {
                    LastError = "CMD_F1_PerformQRlernrun: endpoint write error";
                    return false;
                }


                //  wait for responce
                DalraVel_PACKET dalravel_respacket = new DalraVel_PACKET();

                if (!wait_for_response(dalravel_cmdpacket, ref dalravel_respacket, 120000))
                {
                    LastError = "CMD_F1_PerformQRlernrun: endpoint timeout";
                    return false;
                }

                RECV_PAYLOAD.StatusPayload statuspayload = dalravel_respacket.Payload as RECV_PAYLOAD.StatusPayload;
                if (statuspayload.StatusCode != RECV_PAYLOAD.StatusCode.OK)
                {
                    LastError = string.Format("{0}:{1}", statuspayload.StatusCode, statuspayload.StatusText);
                    return false;
                }


                return true;
            }


            /// <summary>
            /// The caller's param_type is sent as the packet command, so the response is matched
            /// against that same command. Index and value travel in a config-parameter payload
            /// whose byte layout is left to ToByteArray.
            /// </summary>
            public bool CMD_F1_SendConfigParameter(DalraVel_Cmd param_type, int index, int value)
            {
                // request command

                DalraVel_PACKET dalravel_cmdpacket = new DalraVel_PACKET(DalraVel_PacketProtoConst.PacketHeader.HEADER_Config, param_type);
                dalravel_cmdpacket.Payload = new SEND_PAYLOAD.CfgParamPayload() { Index = index, Value = value };

                dalravel_cmdpacket.Timestamp = System.DateTime.Now;
                byte[] senddata = dalravel_cmdpacket.ToByteArray();

                SerialTransceiver.Flush();
                var s = SerialTransceiver.Write(senddata);
                if (s != MI_STATUS.Mi_OK)
                {
                    LastError = "CMD_F1_SendConfigParameter: endpoint write error";
                    return false;
                }


                //  wait for responce
                DalraVel_PACKET dalravel_respacket = new DalraVel_PACKET();

                if (!wait_for_response(dalravel_cmdpacket, ref dalravel_respacket, DalraVel_PacketProtoConst.Timeout_RecvPacket))
                {
                    LastError = "CMD_F1_SendConfigParameter: endpoint timeout";
                    return false;
                }


                RECV_PAYLOAD.StatusPayload statuspayload = dalravel_respacket.Payload as RECV_PAYLOAD.StatusPayload;
                if (statuspayload.StatusCode != RECV_PAYLOAD.StatusCode.OK)
                {
                    LastError = string.Format("CMD_F1_SendConfigParameter: responce status error ({0} - {1}", statuspayload.StatusCode, statuspayload.StatusText);
                    return false;
                }


                return true;
            }


            /// <summary>
            /// Sends the string as ASCII bytes under CMD_F1_OrderNumOrQRcode. Characters outside
            /// ASCII become '?' through Encoding.ASCII, and Length is the byte count, e.g. "A12"
            /// gives 3.
            /// </summary>
            public bool CMD_F1_SendOrderNumber(string orderstr)
            {
                // request command

                byte[] databytes = System.Text.Encoding.ASCII.GetBytes(orderstr);

                DalraVel_PACKET dalravel_cmdpacket = new DalraVel_PACKET(DalraVel_PacketProtoConst.PacketHeader.HEADER_Config, DalraVel_Cmd.CMD_F1_OrderNumOrQRcode);
                dalravel_cmdpacket.Payload = new SEND_PAYLOAD.RawDataPayload() { Data = databytes, Length = databytes.Length };

                dalravel_cmdpacket.Timestamp = System.DateTime.Now;
                byte[] senddata = dalravel_cmdpacket.ToByteArray();

                SerialTransceiver.Flush();
                var s = SerialTransceiver.Write(senddata);
                if (s != MI_STATUS.Mi_OK)
                {
                    LastError = "CMD_F1_SendOrderNumber: endpoint write error";
                    return false;
                }


                //  wait for responce
                DalraVel_PACKET dalravel_respacket = new DalraVel_PACKET();

                if (!wait_for_response(dalravel_cmdpacket, ref dalravel_respacket, DalraVel_PacketProtoConst.Timeout_RecvPacket))
                {
                    LastError = "CMD_F1_SendOrderNumber: endpoint timeout";
                    return false;
                }


                RECV_PAYLOAD.StatusPayload statuspayload = dalravel_respacket.Payload as RECV_PAYLOAD.StatusPayload;
                if (statuspayload.StatusCode != RECV_PAYLOAD.StatusCode.OK)
                {
                    LastError = string.Format("CMD_F1_SendOrderNumber: responce status error ({0} - {1}", statuspayload.StatusCode, statuspayload.StatusText);
                    return false;
                }


                return true;
            }


            /// <summary>
            /// Builds the same command and payload shape as CMD_F1_SendOrderNumber, so the same
            /// text produces the same packet; only the LastError texts differ.
            /// </summary>
            public bool CMD_F1_SendQRcode(string qrcode)
            {
                // request command

                byte[] databytes = System.Text.Encoding.ASCII.GetBytes(qrcode);

                DalraVel_PACKET dalravel_cmdpacket = new DalraVel_PACKET(DalraVel_PacketProtoConst.PacketHeader.HEADER_Config, DalraVel_Cmd.CMD_F1_OrderNumOrQRcode);
                dalravel_cmdpacket.Payload = new SEND_PAYLOAD.RawDataPayload() { Data = databytes, Length = databytes.Length };

                dalravel_cmdpacket.Timestamp = System.DateTime.Now;
                byte[] senddata = dalravel_cmdpacket.ToByteArray();

                SerialTransceiver.Flush();
                var s = SerialTransceiver.Write(senddata);
                if (s != MI_STATUS.Mi_OK)
                {
                    LastError = "CMD_F1_SendQRcode: endpoint write error";
                    return false;
                }


                //  wait for responce
                DalraVel_PACKET dalravel_respacket = new DalraVel_PACKET();

                if (!wait_for_response(dalravel_cmdpacket, ref dalravel_respacket, DalraVel_PacketProtoConst.Timeout_RecvPacket))
                {
                    LastError = "CMD_F1_SendQRcode: endpoint timeout";
                    return false;
                }



                RECV_PAYLOAD.StatusPayload statuspayload = dalravel_respacket.Payload as RECV_PAYLOAD.StatusPayload;
                if (statuspayload.StatusCode != RECV_PAYLOAD.StatusCode.OK)
                {
                    LastError = string.Format("CMD_F1_SendQRcode: responce status error ({0} - {1}", statuspayload.StatusCode, statuspayload.StatusText);
                    return false;
                }


                return true;
            }


            /// <summary>
            /// Returns the serial number as the StatusText of an OK status response; sn stays empty
            /// on every failure path.
            /// </summary>
            public bool CMD_F4_GetSerialNumber(out string sn)
            {
                // request command

                sn = string.Empty;

                DalraVel_PACKET dalravel_cmdpacket = new DalraVel_PACKET(DalraVel_PacketProtoConst.PacketHeader.HEADER_IBN, DalraVel_Cmd.CMD_F4_GetSerialNumber);
                dalravel_cmdpacket.Payload = new SEND_PAYLOAD.EmptyPayload();

                dalravel_cmdpacket.Timestamp = System.DateTime.Now;
                byte[] senddata = dalravel_cmdpacket.ToByteArray();

                var s = SerialTransceiver.Write(senddata);
                if (s != MI_STATUS.Mi_OK)
                {
                    LastError = "CMD_F4_GetSerialNumber: endpoint write error";
                    return false;
                }


                //  wait for responce
                DalraVel_PACKET dalravel_respacket = new DalraVel_PACKET();

                if (!wait_for_response(dalravel_cmdpacket, ref dalravel_respacket, DalraVel_PacketProtoConst.Timeout_RecvPacket))
                {
                    LastError = "CMD_F4_GetSerialNumber: endpoint timeout";
                    return false;
                }

                RECV_PAYLOAD.StatusPayload statuspayload = dalravel_respacket.Payload as RECV_PAYLOAD.StatusPayload;
                if (statuspayload.StatusCode != RECV_PAYLOAD.StatusCode.OK)
                {
                    LastError = string.Format("CMD_F4_GetSerialNumber: responce status error ({0} - {1}", statuspayload.StatusCode, statuspayload.StatusText);
                    return false;
                }
                sn = statuspayload.StatusText;


                return true;
            }

            /// <summary>
            /// Same exchange as the serial-number query, with the manufacture date-time command.
            /// The value comes back as unparsed text and stays empty on failure.
            /// </summary>
            public bool CMD_F4_GetProductionTimestamp(out string prod_timestamp)
            {
                // request command

                prod_timestamp = string.Empty;

                DalraVel_PACKET dalravel_cmdpacket = new DalraVel_PACKET(DalraVel_PacketProtoConst.PacketHeader.HEADER_IBN, DalraVel_Cmd.CMD_F4_GetManufactureDateTime);
                dalravel_cmdpacket.Payload = new SEND_PAYLOAD.EmptyPayload();

                dalravel_cmdpacket.Timestamp = System.DateTime.Now;
                byte[] senddata = dalravel_cmdpacket.ToByteArray();

                var s = SerialTransceiver.Write(senddata);
                if (s != MI_STATUS.Mi_OK)
                {
                    LastError = "CMD_F4_GetProductionTimeStamp: endpoint write error";
                    return false;
                }


                //  wait for responce
                DalraVel_PACKET dalravel_respacket = new DalraVel_PACKET();

                if (!wait_for_response(dalravel_cmdpacket, ref dalravel_respacket, DalraVel_PacketProtoConst.Timeout_RecvPacket))
                {
                    LastError = "CMD_F4_GetProductionTimeStamp: endpoint timeout";
                    return false;
                }

                RECV_PAYLOAD.StatusPayload statuspayload = dalravel_respacket.Payload as RECV_PAYLOAD.StatusPayload;
                if (statuspayload.StatusCode != RECV_PAYLOAD.StatusCode.OK)
                {
                    LastError = string.Format("CMD_F4_GetProductionTimeStamp: responce status error ({0} - {1}", statuspayload.StatusCode, statuspayload.StatusText);
                    return false;
                }
                prod_timestamp = statuspayload.StatusText;


                return true;
            }


            /// <summary>
            /// Reads motor 1 info from the StatusText of an OK status response; motor_info stays
            /// empty on failure.
            /// </summary>
            public bool CMD_F4_GetMotor1Info(out string motor_info)
            {
                // request command

                motor_info = string.Empty;

                DalraVel_PACKET dalravel_cmdpacket = new DalraVel_PACKET(DalraVel_PacketProtoConst.PacketHeader.HEADER_IBN, DalraVel_Cmd.CMD_F4_GetMotor1Info);
                dalravel_cmdpacket.Payload = new SEND_PAYLOAD.EmptyPayload();

                dalravel_cmdpacket.Timestamp = System.DateTime.Now;
                byte[] senddata = dalravel_cmdpacket.ToByteArray();

                var s = SerialTransceiver.Write(senddata);
                if (s != MI_STATUS.Mi_OK)
                {
                    LastError = "CMD_F4_GetMotor1Info: endpoint write error";
                    return false;
                }


                //  wait for responce
                DalraVel_PACKET dalravel_respacket = new DalraVel_PACKET();

                if (!wait_for_response(dalravel_cmdpacket, ref dalravel_respacket, DalraVel_PacketProtoConst.Timeout_RecvPacket))
                {
                    LastError = "CMD_F4_GetMotor1Info: endpoint timeout";
                    return false;
                }

                RECV_PAYLOAD.StatusPayload statuspayload = dalravel_respacket.Payload as RECV_PAYLOAD.StatusPayload;
                if (statuspayload.StatusCode != RECV_PAYLOAD.StatusCode.OK)
                {
                    LastError = string.Format("CMD_F4_GetMotor1Info: responce status error ({0} - {1}", statuspayload.StatusCode, statuspayload.StatusText);
                    return false;
                }
                motor_info = statuspayload.StatusText;


                return true;
            }


            /// <summary>
            /// Same as the motor 1 query, with the CMD_F4_GetMotor2Info command.
            /// </summary>
            public bool CMD_F4_GetMotor2Info(out string motor_info)
            {
                // request command

                motor_info = string.Empty;

                DalraVel_PACKET dalravel_cmdpacket = new DalraVel_PACKET(DalraVel_PacketProtoConst.PacketHeader.HEADER_IBN, DalraVel_Cmd.CMD_F4_GetMotor2Info);
                dalravel_cmdpacket.Payload = new SEND_PAYLOAD.EmptyPayload();

                dalravel_cmdpacket.Timestamp = System.DateTime.Now;
                byte[] senddata = dalravel_cmdpacket.ToByteArray();

                var s = SerialTransceiver.Write(senddata);
                if (s != MI_STATUS.Mi_OK)
                {
                    LastError = "CMD_F4_GetMotor2Info: endpoint write error";
                    return false;
                }


                //  wait for responce
                DalraVel_PACKET dalravel_respacket = new DalraVel_PACKET();

                if (!wait_for_response(dalravel_cmdpacket, ref dalravel_respacket, DalraVel_PacketProtoConst.Timeout_RecvPacket))
                {
                    LastError = "CMD_F4_GetMotor2Info: endpoint timeout";
                    return false;
                }

                RECV_PAYLOAD.StatusPayload statuspayload = dalravel_respacket.Payload as RECV_PAYLOAD.StatusPayload;
                if (statuspayload.StatusCode != RECV_PAYLOAD.StatusCode.OK)
                {
                    LastError = string.Format("CMD_F4_GetMotor2Info: responce status error ({0} - {1}", statuspayload.StatusCode, statuspayload.StatusText);
                    return false;
                }
                motor_info = statuspayload.StatusText;


                return true;
            }



            /// <summary>
            /// Maps the status code rather than checking for OK: IY gives true, IN gives false, and
            /// any other code, OK included, is a failure. Since is_performed is false both for IN
            /// and on failure, only the return value tells them apart.
            /// </summary>
            public bool CMD_F1_GetCommissioningState(out bool is_performed  )
            {
                // request command

                is_performed = false;

                DalraVel_PACKET dalravel_cmdpacket = new DalraVel_PACKET(DalraVel_PacketProtoConst.PacketHeader.HEADER_Config, DalraVel_Cmd.CMD_F1_CommissioningCheck);
                dalravel_cmdpacket.Payload = new SEND_PAYLOAD.EmptyPayload();

                dalravel_cmdpacket.Timestamp = System.DateTime.Now;
                byte[] senddata = dalravel_cmdpacket.ToByteArray();

                var s = SerialTransceiver.Write(senddata);
                if (s != MI_STATUS.Mi_OK)
                {
                    LastError = "CMD_F1_CommissioningCheck: endpoint write error";
                    return false;
                }


                //  wait for responce
                DalraVel_PACKET dalravel_respacket = new DalraVel_PACKET();

                if (!wait_for_response(dalravel_cmdpacket, ref dalravel_respacket, DalraVel_PacketProtoConst.Timeout_RecvPacket))
                {
                    LastError = "CMD_F1_CommissioningCheck: endpoint timeout";
                    return false;
                }

                RECV_PAYLOAD.StatusPayload statuspayload = dalravel_respacket.Payload as RECV_PAYLOAD.StatusPayload;
                if (statuspayload.StatusCode == RECV_PAYLOAD.StatusCode.IY)
                {
                    is_performed = true;
                }
                else if (statuspayload.StatusCode == RECV_PAYLOAD.StatusCode.IN)
                {
                    is_performed = false;
                }
                else
                {
                    LastError = string.Format("CMD_F1_CommissioningCheck: responce status error ({0} - {1}", statuspayload.StatusCode, statuspayload.StatusText);
                    return false;
                }

                return true;
            }




            /// <summary>
            /// ContentLanguages.GetLanguageStr turns the enum into the text that is sent as ASCII
            /// raw data; success needs an OK status.
            /// </summary>
            public bool CMD_F1_SetLangugage(ContentLanguage lang)
            {
                // request command

                byte[] databytes = System.Text.Encoding.ASCII.GetBytes(ContentLanguages.GetLanguageStr(lang));

                DalraVel_PACKET dalravel_cmdpacket = new DalraVel_PACKET(DalraVel_PacketProtoConst.PacketHeader.HEADER_Config, DalraVel_Cmd.CMD_F1_SetLanguage);
                dalravel_cmdpacket.Payload = new SEND_PAYLOAD.RawDataPayload() { Data = databytes, Length = databytes.Length };

                dalravel_cmdpacket.Timestamp = System.DateTime.Now;
                byte[] senddata = dalravel_cmdpacket.ToByteArray();

                var s = SerialTransceiver.Write(senddata);
                if (s != MI_STATUS.Mi_OK)
                {
                    LastError = "CMD_F1_SetLangugage: endpoint write error";
                    return false;
                }


                //  wait for responce
                DalraVel_PACKET dalravel_respacket = new DalraVel_PACKET();

                if (!wait_for_response(dalravel_cmdpacket, ref dalravel_respacket, DalraVel_PacketProtoConst.Timeout_RecvPacket))
                {
                    LastError = "CMD_F1_SetLangugage: endpoint timeout";
                    return false;
                }

                RECV_PAYLOAD.StatusPayload statuspayload = dalravel_respacket.Payload as RECV_PAYLOAD.StatusPayload;
                if (statuspayload.StatusCode != RECV_PAYLOAD.StatusCode.OK)
                {
                    LastError = string.Format("CMD_F1_SendDummyPacket: responce status error ({0} - {1}", statuspayload.StatusCode, statuspayload.StatusText);
                    return false;
                }



                return true;
            }




            /// <summary>
            /// Collects a multi-line reply. It clears the history, writes the start command, then
            /// waits up to Timeout_RecvPacket_ConfigStruct for a packet with the end command. It
            /// then returns every recorded line that starts with the config header. It polls by
            /// hand instead of using wait_for_response because the end marker carries a different
            /// command from the request.
            /// </summary>
            public bool CMD_F1_GetConfigStructAndValues(out List<byte[]> rawlines)
            {
                // Callers get an empty list, not null, on every failure path.
                rawlines = new List<byte[]>();

                // request command

                DalraVel_PACKET dalravel_cmdpacket = new DalraVel_PACKET(DalraVel_PacketProtoConst.PacketHeader.HEADER_Config, DalraVel_Cmd.CMD_F1_GetConfigStructStart);
                dalravel_cmdpacket.Payload = new SEND_PAYLOAD.EmptyPayload();

                dalravel_cmdpacket.Timestamp = System.DateTime.Now;
                byte[] senddata = dalravel_cmdpacket.ToByteArray();

                // Clearing before the write keeps lines from earlier exchanges out of the result;
                // every line received between this clear and the end packet is a candidate.
                lock (qlock)
                {
                    _dalravel_recv_packetqueue.RecvHistory.Clear();
                }

                var s = SerialTransceiver.Write(senddata);
                if (s != MI_STATUS.Mi_OK)
                {
                    LastError = "Endpoint write error: CMD_F1_GetConfigStruct";
                    return false;
                }


                //  wait for responce

                DalraVel_PACKET dalravel_respacket = new DalraVel_PACKET();
                bool waitresult = false;

                while (true)
                {
                    if ((DateTime.Now.Subtract(dalravel_cmdpacket.Timestamp).TotalMilliseconds) > DalraVel_PacketProtoConst.Timeout_RecvPacket_ConfigStruct) break;

                    lock (qlock)
                    {
                        // The lookup, the time check and the history copy share one lock, so the
                        // reader cannot add a line in between. Because the reader records each
                        // line in the history before parsing it into the queue, the end line and
                        // all lines before it are already there when the end packet shows up.
                        dalravel_respacket = _dalravel_recv_packetqueue.QueuePacketlist
                                                .Where(x => x.Command == DalraVel_Cmd.CMD_F1_GetConfigStructEnd)
                                                .FirstOrDefault();

                        if (dalravel_respacket != null)
                        {
                            double dt = dalravel_respacket.Timestamp.Subtract(dalravel_cmdpacket.Timestamp).TotalMilliseconds;
                            // Requires a strictly positive dt, unlike wait_for_response, which
                            // also accepts 0. An end packet left from an earlier request has a
                            // negative dt and is ignored.
                            if (dt > 0 && dt < DalraVel_PacketProtoConst.Timeout_RecvPacket_ConfigStruct)
                            {
                                // get rawlines observed
                                var hist = _dalravel_recv_packetqueue.RecvHistory.ToList();
                                // Keeps only lines whose first byte is the config header, dropping
                                // data-logger text and push messages that arrived meanwhile; the
                                // end line itself is included. The history holds at most
                                // MaxPacketHistoryRows lines, so a reply longer than that loses
                                // its first lines.
                                rawlines = hist.Where(x => x[0] == (byte)DalraVel_PacketProtoConst.PacketHeader.HEADER_Config).ToList();

                                waitresult = true;
                                // Breaking inside the lock block releases the lock and leaves the
                                // polling loop.
                                break;
                            }
                        }
                    }

                    Thread.Sleep(10);
                }

                if (!waitresult)
                {
                    LastError = "Endpoint timeout: CMD_F1_GetConfigStruct";
                    return false;
                }


                return waitresult;

            }


            /// <summary>
            /// Works like CMD_F1_GetConfigStructAndValues but waits for the monitor-structure end
            /// command under Timeout_RecvPacket. It returns the whole history unfiltered, so
            /// data-logger or push lines received during the exchange are included.
            /// </summary>
            public bool CMD_F1_GetMonitorStruct(out List<byte[]> rawlines)
            {
                rawlines = new List<byte[]>();

                // request command
                DalraVel_PACKET dalravel_cmdpacket = new DalraVel_PACKET(DalraVel_PacketProtoConst.PacketHeader.HEADER_Config, DalraVel_Cmd.CMD_F1_GetMonStructStart);
                dalravel_cmdpacket.Payload = new SEND_PAYLOAD.EmptyPayload();

                dalravel_cmdpacket.Timestamp = System.DateTime.Now;
                byte[] senddata = dalravel_cmdpacket.ToByteArray();

                lock (qlock)
                {
                    _dalravel_recv_packetqueue.RecvHistory.Clear();
                }

                var s = SerialTransceiver.Write(senddata);
               if (s != MI_STATUS.Mi_OK)
                {
                    LastError = "Endpoint write error: CMD_F1_GetMonitoringStruct";
                    return false;

                }


                //  wait for responce

                DalraVel_PACKET dalravel_respacket = new DalraVel_PACKET();
                bool waitresult = false;

                while (true)
                {
                    if((DateTime.Now.Subtract(dalravel_cmdpacket.Timestamp).TotalMilliseconds) > DalraVel_PacketProtoConst.Timeout_RecvPacket) break;

                    lock (qlock)
                    {
                        dalravel_respacket = _dalravel_recv_packetqueue.QueuePacketlist
                                                .Where(x => x.Command == DalraVel_Cmd.CMD_F1_GetMonStructEnd)
                                                .FirstOrDefault();

                        if (dalravel_respacket != null)
                        {
                            double dt = dalravel_respacket.Timestamp.Subtract(dalravel_cmdpacket.Timestamp).TotalMilliseconds;
                            if (dt > 0 && dt < DalraVel_PacketProtoConst.Timeout_RecvPacket)
                            {
                                // ToList copies the list itself, so the reader's later appends and
                                // evictions do not change what the caller holds.
                                rawlines = _dalravel_recv_packetqueue.RecvHistory.ToList();

                                waitresult = true;
                                break;
                            }
                        }
                    }

                    Thread.Sleep(10);
                }

                if (!waitresult)
                {
                    LastError = "Endpoint timeout: CMD_F1_GetMonitoringStruct";
                    return false;
                }

                return waitresult;

            }



            /// <summary>
            /// Single-packet reply: the bytes come from the StatusData of an OK status response,
            /// and rawdata stays an empty array on failure.
            /// </summary>
            public bool CMD_F1_GetMonitorValues(out byte[] rawdata)
            {
                rawdata = new byte[0];

                // request command
                DalraVel_PACKET dalravel_cmdpacket = new DalraVel_PACKET(DalraVel_PacketProtoConst.PacketHeader.HEADER_Config, DalraVel_Cmd.CMD_F1_GetMonValues);
                dalravel_cmdpacket.Payload = new SEND_PAYLOAD.EmptyPayload();

                dalravel_cmdpacket.Timestamp = System.DateTime.Now;
                byte[] senddata = dalravel_cmdpacket.ToByteArray();

                lock (qlock)
                {
                    _dalravel_recv_packetqueue.RecvHistory.Clear();
                }

                var s = SerialTransceiver.Write(senddata);
                if (s != MI_STATUS.Mi_OK)
                {
                    LastError = "Endpoint write error: CMD_F1_GetMonitorValues";
                    return false;
                }

                // wait for responce

                DalraVel_PACKET dalravel_respacket = new DalraVel_PACKET();

                if (!wait_for_response(dalravel_cmdpacket, ref dalravel_respacket, DalraVel_PacketProtoConst.Timeout_RecvPacket))
                {
                    LastError = "CMD_F1_GetMonitorValues: endpoint timeout";
                    return false;
                }

                RECV_PAYLOAD.StatusPayload statuspayload = dalravel_respacket.Payload as RECV_PAYLOAD.StatusPayload;
                if (statuspayload.StatusCode != RECV_PAYLOAD.StatusCode.OK)
                {
                    LastError = string.Format("CMD_F1_GetMonitorValues: responce status error ({0} - {1}", statuspayload.StatusCode, statuspayload.StatusText);
                    return false;
                }
                rawdata = statuspayload.StatusData;


                return true;
            }

            /// <summary>
            /// Switches push messages on; the pushes themselves arrive later through
            /// PushMessageReceived, not through this method's result.
            /// </summary>
            public bool CMD_F1_PushMessagesEnable()
            {
                // request command

                DalraVel_PACKET dalravel_cmdpacket = new DalraVel_PACKET(DalraVel_PacketProtoConst.PacketHeader.HEADER_Config, DalraVel_Cmd.CMD_F1_PushMsgEnable);
                dalravel_cmdpacket.Payload = new SEND_PAYLOAD.EmptyPayload();

                dalravel_cmdpacket.Timestamp = System.DateTime.Now;
                byte[] senddata = dalravel_cmdpacket.ToByteArray();

                var s = SerialTransceiver.Write(senddata);
                if (s != MI_STATUS.Mi_OK)
                {
                    LastError = "CMD_F1_PushMessagesEnable: endpoint write error";
                    return false;
                }


                //  wait for responce
                DalraVel_PACKET dalravel_respacket = new DalraVel_PACKET();

                if (!wait_for_response(dalravel_cmdpacket, ref dalravel_respacket, DalraVel_PacketProtoConst.Timeout_RecvPacket))
                {
                    LastError = "CMD_F1_PushMessagesEnable: endpoint timeout";
                    return false;
                }


                RECV_PAYLOAD.StatusPayload statuspayload = dalravel_respacket.Payload as RECV_PAYLOAD.StatusPayload;
                if (statuspayload.StatusCode != RECV_PAYLOAD.StatusCode.OK)
                {
                    LastError = string.Format("CMD_F1_PushMessagesEnable: responce status error ({0} - {1}", statuspayload.StatusCode, statuspayload.StatusText);
                    return false;
                }

                return true;
            }


            /// <summary>
            /// Switches push messages off; pushes already handed to the thread pool are still
            /// delivered to subscribers.
            /// </summary>
            public bool CMD_F1_PushMessagesDisable()
            {
                // request command

                DalraVel_PACKET dalravel_cmdpacket = new DalraVel_PACKET(DalraVel_PacketProtoConst.PacketHeader.HEADER_Config, DalraVel_Cmd.CMD_F1_PushMsgDisable);
                dalravel_cmdpacket.Payload = new SEND_PAYLOAD.EmptyPayload();

                dalravel_cmdpacket.Timestamp = System.DateTime.Now;
                byte[] senddata = dalravel_cmdpacket.ToByteArray();

                var s = SerialTransceiver.Write(senddata);
                if (s != MI_STATUS.Mi_OK)
                {
                    LastError = "CMD_F1_PushMessagesDisable: endpoint write error";
                    return false;
                }


                //  wait for responce
                DalraVel_PACKET dalravel_respacket = new DalraVel_PACKET();

                if (!wait_for_response(dalravel_cmdpacket, ref dalravel_respacket, DalraVel_PacketProtoConst.Timeout_RecvPacket))
                {
                    LastError = "CMD_F1_PushMessagesDisable: endpoint timeout";
                    return false;
                }


                RECV_PAYLOAD.StatusPayload statuspayload = dalravel_respacket.Payload as RECV_PAYLOAD.StatusPayload;
                if (statuspayload.StatusCode != RECV_PAYLOAD.StatusCode.OK)
                {
                    LastError = string.Format("CMD_F1_PushMessagesDisable: responce status error ({0} - {1}", statuspayload.StatusCode, statuspayload.StatusText);
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Only reports whether the device answered the query with OK; no push state is handed
            /// back to the caller.
            /// </summary>
            public bool CMD_F1_PushMessagesQuery()
            {
                // request command

                DalraVel_PACKET dalravel_cmdpacket = new DalraVel_PACKET(DalraVel_PacketProtoConst.PacketHeader.HEADER_Config, DalraVel_Cmd.CMD_F1_PushMsgQuery);
                dalravel_cmdpacket.Payload = new SEND_PAYLOAD.EmptyPayload();

                dalravel_cmdpacket.Timestamp = System.DateTime.Now;
                byte[] senddata = dalravel_cmdpacket.ToByteArray();

                var s = SerialTransceiver.Write(senddata);
                if (s != MI_STATUS.Mi_OK)
                {
                    LastError = "CMD_F1_PushMessagesQuery: endpoint write error";
                    return false;
                }


                //  wait for responce
                DalraVel_PACKET dalravel_respacket = new DalraVel_PACKET();

                if (!wait_for_response(dalravel_cmdpacket, ref dalravel_respacket, DalraVel_PacketProtoConst.Timeout_RecvPacket))
                {
                    LastError = "CMD_F1_PushMessagesQuery: endpoint timeout";
                    return false;
                }


                RECV_PAYLOAD.StatusPayload statuspayload = dalravel_respacket.Payload as RECV_PAYLOAD.StatusPayload;
                if (statuspayload.StatusCode != RECV_PAYLOAD.StatusCode.OK)
                {
                    LastError = string.Format("CMD_F1_PushMessagesQuery: responce status error ({0} - {1}", statuspayload.StatusCode, statuspayload.StatusText);
                    return false;
                }

                return true;
            }


            /// <summary>
            /// Sent with the firmware-update header, and no status is checked. The response payload
            /// is returned as it stands, and hwver becomes null when the payload is not a byte
            /// array, since the as-cast yields null.
            /// </summary>
            public bool CMD_F2_GetHardwareVersion_Main(out byte[] hwver)
            {

                hwver = new byte[0];

                // request command

                DalraVel_PACKET dalravel_cmdpacket = new DalraVel_PACKET(DalraVel_PacketProtoConst.PacketHeader.HEADER_MiFWUpdate, DalraVel_Cmd.CMD_F2_GetHWVer_MAIN);
                dalravel_cmdpacket.Payload = new SEND_PAYLOAD.EmptyPayload();

                dalravel_cmdpacket.Timestamp = System.DateTime.Now;
                byte[] senddata = dalravel_cmdpacket.ToByteArray();

                var s = SerialTransceiver.Write(senddata);
                if (s != MI_STATUS.Mi_OK)
                {
                    LastError = "Endpoint write error: CMD_F2_GetHWVer_MAIN";
                    return false;
                }


                //  wait for responce
                DalraVel_PACKET dalravel_respacket = new DalraVel_PACKET();

                if (!wait_for_response(dalravel_cmdpacket, ref dalravel_respacket, DalraVel_PacketProtoConst.Timeout_RecvPacket))
                {
                    LastError = "CMD_F2_GetHWVer_MAIN: endpoint timeout";
                    return false;
                }

                hwver = dalravel_respacket.Payload as byte[];


                return true;
            }

            /// <summary>
            /// Runs on the background thread from Start. Each pass polls the transceiver, appends
            /// any bytes to the FIFO and cuts them into lines, with a 2 ms pause between polls.
            /// Processing errors are reported through ReceiveQueueErrorOccurs and the loop
            /// continues, while a failed read ends the thread.
            /// </summary>
            private void serialReadThread()
            {
                byte[] rawdata = new byte[0];

                while (Started)
                {
                    // ReadAvailable fills rawdata by reference; an empty array means nothing
                    // arrived on this pass.
                    if (SerialTransceiver.ReadAvailable(ref rawdata) != MI_STATUS.Mi_OK)
                    {
                        Started = false; // so that Start() after a reconnect starts a reader again
                        return;
                    }

                    if(rawdata.Length > 0)
                    {
                        // Exceeding QueueSz only raises the error event; the new bytes are still
                        // appended and nothing is dropped.
                        if(rxfifo.Count > DalraVel_PacketProtoConst.QueueSz)
                        {
                            OnRecvQuErrorOccurs("Receive queue overflow!");
                        }


                        try
                        {
                            // add data to rx fifo
                            rxfifo.AddRange(rawdata);

                            // process fifo
                            processRXfifo();

                        }catch(Exception ex)
                        {
                            // Lines cut off before the exception are already removed from the
                            // FIFO; the bytes not yet processed stay and are handled after the
                            // next read.
                            OnRecvQuErrorOccurs("Error while processing RX queue: " + ex.Message);
                        }

                    }


                    // The pause keeps the loop from spinning when no data arrives.
                    Thread.Sleep(2);
                }
                
            }



            /// <summary>
            /// Cuts the FIFO at each TRAILER byte, keeping the trailer in the line. Example: bytes
            /// A B T C T D yield lines A B T and C T, each recorded in the history and then
            /// dispatched, while D waits for its own trailer.
            /// </summary>
            private void processRXfifo()
            {
                

                int nlpos = rxfifo.IndexOf(DalraVel_PacketProtoConst.TRAILER);
                while(nlpos != -1)
                {
                    // ll counts the trailer as well, so every line handed on has at least one byte
                    // and line[0] is always readable.
                    int ll = nlpos + 1;
                    byte[] databuf = new byte[ll];
                    rxfifo.CopyTo(0, databuf, 0, ll);
                    // RemoveRange shifts the remaining bytes down to index 0, which is why the
                    // next trailer is searched again from the start.
                    rxfifo.RemoveRange(0, ll);


                    // process packet

                    nlpos = rxfifo.IndexOf(DalraVel_PacketProtoConst.TRAILER);
                    
                    // History comes before dispatch; the multi-line waiters rely on a line being
                    // in the history by the time its packet is in the queue.
                    addlinetohistory(databuf);
                    processRXline(databuf);
                }
            }


            /// <summary>
            /// Appends under qlock and drops the oldest line once the count passes
            /// MaxPacketHistoryRows, so the history never holds more than that many lines.
            /// </summary>
            private void addlinetohistory(byte[] line)
            {
                lock (qlock)
                {
                    _dalravel_recv_packetqueue.RecvHistory.Add(line);
                    if (_dalravel_recv_packetqueue.RecvHistory.Count > DalraVel_PacketProtoConst.MaxPacketHistoryRows)
                        _dalravel_recv_packetqueue.RecvHistory.RemoveAt(0);
                }
            }


            /// <summary>
            /// processes received packet
            /// </summary>

            private void processRXline(byte[] line)
            {
                // check for DalraVel header (responce)
                if (line[0].Equals((byte)DalraVel_PacketProtoConst.PacketHeader.HEADER_Config) ||
                    line[0].Equals((byte)DalraVel_PacketProtoConst.PacketHeader.HEADER_IBN) ||
                    line[0].Equals((byte)DalraVel_PacketProtoConst.PacketHeader.HEADER_DataloggerOff) ||
                    line[0].Equals((byte)DalraVel_PacketProtoConst.PacketHeader.HEADER_MiFWUpdate)
                    )
                {
                    // Config, IBN, data-logger-off and firmware-update responses go into the
                    // packet queue. The data-logger-on header is not in this list, so a line
                    // starting with it is treated as data-logger text.
                    processRXpacketRegular(line);
                }

                // check for push message
                else if (line[0].Equals((byte)DalraVel_PacketProtoConst.PacketHeader.HEADER_PushMsg))
                {
                    // Push lines bypass the packet queue, so no command waiter ever matches them.
                    processRXpacketPushMsg(line);
                }

          
                else
                {
                    // Bytes above 0x7F are turned into '?' by the ASCII decoding.
                    OnDataLoggerDataReceived(Encoding.ASCII.GetString(line));


                }
            }

            /// <summary>
            /// Keeps one queue entry per command: an existing entry is updated in place with the
            /// new checksum, payload and receive time, otherwise the packet is added. Entries are
            /// removed only by Stop, so the queue holds at most one entry per distinct command.
            /// </summary>
            private void processRXpacketRegular(byte[] packetdata)
            {

                // Parsing is left to the DalraVel_PACKET constructor. The timestamp is the local
                // receive time, which the waiters compare with their send time.
                DalraVel_PACKET dalravel_recvpacket = new DalraVel_PACKET(packetdata);
                dalravel_recvpacket.Timestamp = System.DateTime.Now;


                // write packet into receive queue
                lock (qlock)
                {
                    foreach (var packet in _dalravel_recv_packetqueue.QueuePacketlist)
                    {
                        if (packet.Command.Equals(dalravel_recvpacket.Command))
                        {
                            packet.Checksum = dalravel_recvpacket.Checksum;
                            packet.Payload = dalravel_recvpacket.Payload;
                            packet.Timestamp = dalravel_recvpacket.Timestamp;

                            return;
                        }

                    }

                    // add packet if not existent
                    _dalravel_recv_packetqueue.QueuePacketlist.Add(dalravel_recvpacket);
                }
            }

            private void processRXpacketMiFWUpdate(byte[] packetdata)
            {
            } 

            /// <summary>
            /// Parsed and stamped on the reader thread, then handed to a thread-pool task so a slow
            /// subscriber does not hold up reception.
            /// </summary>
            private void processRXpacketPushMsg(byte[] packetdata)
            {

                DalraVel_PACKET dalravel_recvpacket = new DalraVel_PACKET(packetdata);
                dalravel_recvpacket.Timestamp = System.DateTime.Now;


                // send message in seperate thread to not block data connection
                Task.Run(() =>
                {
                    // pushlock keeps handlers from overlapping; the tasks may still take it in a
                    // different order from the one in which the messages arrived.
                    lock(pushlock)
                    {
                        OnPushMessageReceived(dalravel_recvpacket);
                    }

                });




            }



            /// <summary>
            /// Writes two lower-case hex digits per byte with no separator, e.g. {0x0A, 0xFF} gives
            /// "0aff"; an empty array gives an empty string.
            /// </summary>
            public static string byteArrayToString(byte[] ba)
            {
                StringBuilder hex = new StringBuilder(ba.Length * 2);
                foreach (byte b in ba)
                    hex.AppendFormat("{0:x2}", b);
                return hex.ToString();
            }


            protected virtual void OnRecvQuErrorOccurs(string s)
            {
                // Copying the delegate to a local first means an unsubscribe on another thread
                // between the null check and the call cannot leave a null handler to invoke.
                EventHandler<string> handler = ReceiveQueueErrorOccurs;
                if (handler != null)
                {
                    handler(this, s);
                }
            }

            protected virtual void OnDataLoggerDataReceived(string s)
            {
                // Same copy-then-check pattern; the handler runs on the reader thread, so
                // reception waits until it returns.
                EventHandler<string> handler = DataLoggerDataReceived;
                if (handler != null)
                {
                    handler(this, s);
                }
            }

            protected virtual void OnPushMessageReceived(DalraVel_PACKET packet)
            {
                // Same copy-then-check pattern; called inside the push task while pushlock is
                // held, so the next push waits for this handler to return.
                EventHandler<DalraVel_PACKET> handler = PushMessageReceived;
                if (handler != null)
                {
                    handler(this, packet);
                }
            }


        }
    }
}
