/*
 * Defines the shared vocabulary of a framed packet protocol and a holder for packet traffic. The
 * enum gives the header byte values, and static fields set length limits, receive timeouts,
 * history and queue sizes, and the trailer byte. Three tables map commands to the character codes
 * sent and expected back, and status codes to their two-character form. Every constant class
 * member is static and none of the fields or tables is readonly, so any code in the assembly (or
 * beyond, for the public fields) can change values that all callers share.
 */
using FTD2XX_NET;
using DalraVel.DalraVel_Proto;
using System;
using System.Collections.Generic;

namespace DalraVel.DalraVel_Proto
{
    /// <summary>
    /// Holds the packet list and the raw received frames side by side; both auto-properties have no
    /// initializer, so each is null until a caller assigns a list, and nothing here limits their
    /// size.
    /// </summary>
    public class DalraVel_PacketQueue
    {
        /// <summary>
        /// Packets as typed objects, as opposed to the untyped byte arrays kept in RecvHistory.
        /// </summary>
        public List<DalraVel_PACKET> QueuePacketlist { get; set; }

        /// <summary>
        /// Each entry is one byte array kept as received; no trimming against MaxPacketHistoryRows
        /// happens in this class.
        /// </summary>
        public List<byte[]> RecvHistory { get; set; }
    }



    /// <summary>
    /// Only static and const members, so the class is used as a namespace for protocol values
    /// rather than instantiated.
    /// </summary>
    public class DalraVel_PacketProtoConst
    {
        /// <summary>
        /// The underlying type is byte, so each value converts to exactly one byte with no range
        /// check; values are explicit, so their listing order does not matter.
        /// </summary>
        public enum PacketHeader : byte
        {
            HEADER_Config = 0xF1,
            HEADER_MiFWUpdate = 0xF2,
            HEADER_DataloggerOff = 0xF6,
            HEADER_DataloggerOn = 0xF5,
            HEADER_IBN = 0xF4,
            HEADER_PushMsg = 0xF9,
        }
        /// <summary>
        /// A public static field rather than a const, so it can be reassigned at run time and every
        /// reader sees the change.
        /// </summary>
        public static uint MinimalPacketLength = 5u;
        /// <summary>
        /// Takes its value, 2000, from Timeout_RecvPacket; because that is a const, it is resolved
        /// at compile time and the declaration order of the two lines does not matter.
        /// </summary>
        public static uint MaximumPacketLength = Timeout_RecvPacket;
        public const UInt32 Timeout_RecvPacket = 2000u;
        /// <summary>
        /// Five times the ordinary receive timeout, 10000 versus 2000.
        /// </summary>
        public const UInt32 Timeout_RecvPacket_ConfigStruct = 10000u;

        public static UInt16 MaxPacketHistoryRows = 500;
        /// <summary>
        /// 0x3e80 equals 16000.
        /// </summary>
        public static UInt16 QueueSz = 0x3e80;


        /// <summary>
        /// Codes written for each outgoing command; indexing a command that has no entry throws
        /// KeyNotFoundException. CMD_F6_NoCommand maps to an empty array, so code that builds a
        /// frame from this table must allow a zero-length command.
        /// </summary>
        internal static SortedList<DalraVel_Cmd, char[]> CMD_Send = new SortedList<DalraVel_Cmd, char[]>()
        {
            { DalraVel_Cmd.CMD_F1_DummyPacket, new char[] {'D','P'} },
            { DalraVel_Cmd.CMD_F1_CommissioningCheck, new char[] {'A','I'} },
            { DalraVel_Cmd.CMD_F1_OrderNumOrQRcode, new char[] {'9','7'} },
            { DalraVel_Cmd.CMD_F1_LearnRun, new char[] {'B','L'} },
            { DalraVel_Cmd.CMD_F1_SetLanguage, new char[] {'B','S'} },
            { DalraVel_Cmd.CMD_F1_GetConfigStructStart, new char[] {'A','K'} },
            { DalraVel_Cmd.CMD_F1_CFG_TreeNode, new char[] {'9','0'} },
            { DalraVel_Cmd.CMD_F1_CFG_ComboLabel, new char[] {'9','1'} },
            { DalraVel_Cmd.CMD_F1_CFG_ComboItem, new char[] {'9','2'} },
            { DalraVel_Cmd.CMD_F1_CFG_Slider, new char[] {'9','3'} },
            { DalraVel_Cmd.CMD_F1_CFG_Label, new char[] {'9','4'} },
            { DalraVel_Cmd.CMD_F1_CFG_ActionButton, new char[] {'9','5'} },
            { DalraVel_Cmd.CMD_F1_CFG_ToggleOption, new char[] {'9','6'} },
            { DalraVel_Cmd.CMD_F1_CFG_RTAButton, new char[] { '9', 'A' } },
            { DalraVel_Cmd.CMD_F1_CFG_MatrixCombo, new char[] { '9', 'B' } },
            { DalraVel_Cmd.CMD_F1_CFG_MatrixComboItems, new char[] { '9', 'C' } },
            { DalraVel_Cmd.CMD_F1_CFG_MatrixLabel, new char[] { '9', 'D' } },
            { DalraVel_Cmd.CMD_F1_CFG_MatrixParameter, new char[] { '9', 'E' } },
            { DalraVel_Cmd.CMD_F1_CFG_MatrixToggleOption, new char[] { '9', 'F' } },
            { DalraVel_Cmd.CMD_F1_GetMonStructStart, new char[] {'A','M'} },
            { DalraVel_Cmd.CMD_F1_GetMonValues, new char[] {'A','W'} },
            { DalraVel_Cmd.CMD_F1_PushMsgEnable, new char[] { 'S', 'P' } },
            { DalraVel_Cmd.CMD_F1_PushMsgDisable, new char[] { 'R', 'P' } },
            { DalraVel_Cmd.CMD_F1_PushMsgQuery, new char[] { 'G', 'P' } },
            { DalraVel_Cmd.CMD_F4_GetSerialNumber, new char[] {'R','S'} },
            { DalraVel_Cmd.CMD_F4_GetManufactureDateTime, new char[] {'R','Z'} },
            { DalraVel_Cmd.CMD_F4_GetMotor1Info, new char[] {'M','1'} },
            { DalraVel_Cmd.CMD_F4_GetMotor2Info, new char[] {'M','2'} },
            { DalraVel_Cmd.CMD_F6_NoCommand, new char[] {} },
            { DalraVel_Cmd.CMD_F2_GetHWVer_MAIN, new char[] {'M','H'} },
            { DalraVel_Cmd.CMD_F2_GetHWVer_IO, new char[] {'I','H'} },
        };

        /// <summary>
        /// Codes expected in replies, which do not always match CMD_Send: AI is answered by ZI, AK
        /// by ZK, AM by ZM and AW by 99, and both hardware version replies use three characters,
        /// not two. Some keys exist only here, such as the struct end markers, GetMon_Item and the
        /// F9 push messages, so a parser must not assume a reply code has two characters or that
        /// its key is in CMD_Send.
        /// </summary>
        internal static SortedList<DalraVel_Cmd, char[]> CMD_Recv = new SortedList<DalraVel_Cmd, char[]>()
        {
            { DalraVel_Cmd.CMD_F1_DummyPacket, new char[] {'D','P'} },
            { DalraVel_Cmd.CMD_F1_CommissioningCheck, new char[] {'Z','I'} },
            { DalraVel_Cmd.CMD_F1_OrderNumOrQRcode, new char[] {'9','7'} },
            { DalraVel_Cmd.CMD_F1_LearnRun, new char[] {'B','L'} },
            { DalraVel_Cmd.CMD_F1_SetLanguage, new char[] {'B','S'} },
            { DalraVel_Cmd.CMD_F1_GetConfigStructStart, new char[] {'Z','K'} },
            {DalraVel_Cmd.CMD_F1_GetConfigStructEnd,  new char[] {'K','E'} },
            { DalraVel_Cmd.CMD_F1_CFG_TreeNode, new char[] {'9','0'} },
            { DalraVel_Cmd.CMD_F1_CFG_ComboLabel, new char[] {'9','1'} },
            { DalraVel_Cmd.CMD_F1_CFG_ComboItem, new char[] {'9','2'} },
            { DalraVel_Cmd.CMD_F1_CFG_Slider, new char[] {'9','3'} },
            { DalraVel_Cmd.CMD_F1_CFG_Label, new char[] {'9','4'} },
            { DalraVel_Cmd.CMD_F1_CFG_ActionButton, new char[] {'9','5'} },
            { DalraVel_Cmd.CMD_F1_CFG_ToggleOption, new char[] {'9','6'} },
            { DalraVel_Cmd.CMD_F1_CFG_RTAButton, new char[] { '9', 'A' } },
            { DalraVel_Cmd.CMD_F1_CFG_MatrixCombo, new char[] { '9', 'B' } },
            { DalraVel_Cmd.CMD_F1_CFG_MatrixComboItems, new char[] { '9', 'C' } },
            { DalraVel_Cmd.CMD_F1_CFG_MatrixLabel, new char[] { '9', 'D' } },
            { DalraVel_Cmd.CMD_F1_CFG_MatrixParameter, new char[] { '9', 'E' } },
            { DalraVel_Cmd.CMD_F1_CFG_MatrixToggleOption, new char[] { '9', 'F' } },
            { DalraVel_Cmd.CMD_F1_GetMonStructStart, new char[] {'Z','M'} },
            { DalraVel_Cmd.CMD_F1_GetMon_Item, new char[] {'9','8'} },
            { DalraVel_Cmd.CMD_F1_GetMonStructEnd, new char[] {'M','E'} },
            { DalraVel_Cmd.CMD_F1_GetMonValues, new char[] {'9','9'} },
            { DalraVel_Cmd.CMD_F1_PushMsgEnable, new char[] { 'S', 'P' } },
            { DalraVel_Cmd.CMD_F1_PushMsgDisable, new char[] { 'R', 'P' } },
            { DalraVel_Cmd.CMD_F1_PushMsgQuery, new char[] { 'G', 'P' } },
            { DalraVel_Cmd.CMD_F4_GetSerialNumber, new char[] {'R','S'} },
            { DalraVel_Cmd.CMD_F4_GetManufactureDateTime, new char[] {'R','Z'} },
            { DalraVel_Cmd.CMD_F4_GetMotor1Info, new char[] {'M','1'} },
            { DalraVel_Cmd.CMD_F4_GetMotor2Info, new char[] {'M','2'} },
            { DalraVel_Cmd.CMD_F6_NoCommand, new char[] {(char)0x80,(char)0x80} },
            { DalraVel_Cmd.CMD_F2_GetHWVer_MAIN, new char[] {'M','A','H'} },
            { DalraVel_Cmd.CMD_F2_GetHWVer_IO, new char[] {'I','A','H'} },
            { DalraVel_Cmd.CMD_F9_PushMsg_ReloadMenuGUI, new char[] { 'L', 'A' } },
            { DalraVel_Cmd.CMD_F9_PushMsg_ReloadMenuConfig, new char[] { 'L', 'K' } },
            { DalraVel_Cmd.CMD_F9_PushMsg_ReloadMonitor, new char[] { 'L', 'M' } },
            { DalraVel_Cmd.CMD_F9_PushMsg_Clear, new char[] { 'S', 'D' } },
            { DalraVel_Cmd.CMD_F9_PushMsg_StatusInfo, new char[] { 'S', 'M' } },
        };

        /// <summary>
        /// 0x0A is the ASCII line feed character.
        /// </summary>
        internal const byte TRAILER = 0x0A;

        /// <summary>
        /// Status codes as two characters each; NA is the pair of 0x80 characters, the same pair
        /// expected back for CMD_F6_NoCommand, so a match on those bytes alone cannot tell the two
        /// apart.
        /// </summary>
        internal static SortedList<RECV_PAYLOAD.StatusCode, char[]> PL_Recv_StatusCode = new SortedList<RECV_PAYLOAD.StatusCode, char[]>
        {
            {RECV_PAYLOAD.StatusCode.OK, new char[] {'O','K'}},
            {RECV_PAYLOAD.StatusCode.F0, new char[] {'F','0'}},
            {RECV_PAYLOAD.StatusCode.F1, new char[] {'F','1'}},
            {RECV_PAYLOAD.StatusCode.F2, new char[] {'F','2'}},
            {RECV_PAYLOAD.StatusCode.F3, new char[] {'F','3'}},
            {RECV_PAYLOAD.StatusCode.F4, new char[] {'F','4'}},
            {RECV_PAYLOAD.StatusCode.F5, new char[] {'F','5'}},
            {RECV_PAYLOAD.StatusCode.F6, new char[] {'F','6'}},
            {RECV_PAYLOAD.StatusCode.F7, new char[] {'F','7'}},
            {RECV_PAYLOAD.StatusCode.F8, new char[] {'F','8'}},
            {RECV_PAYLOAD.StatusCode.F9, new char[] {'F','9'}},
            {RECV_PAYLOAD.StatusCode.FA, new char[] {'F','A'}},
            {RECV_PAYLOAD.StatusCode.FB, new char[] {'F','B'}},
            {RECV_PAYLOAD.StatusCode.FC, new char[] {'F','C'}},
            {RECV_PAYLOAD.StatusCode.FD, new char[] {'F','D'}},
            {RECV_PAYLOAD.StatusCode.FT, new char[] {'F','T'}},

            {RECV_PAYLOAD.StatusCode.ER, new char[] {'E', 'R'}},
            {RECV_PAYLOAD.StatusCode.IN,  new char[] {'I', 'N'}},
            {RECV_PAYLOAD.StatusCode.IY,  new char[] {'I', 'Y'} },
            {RECV_PAYLOAD.StatusCode.JA,  new char[] {'J', 'A'}},
            {RECV_PAYLOAD.StatusCode.NE,  new char[] {'N', 'E'}},
            {RECV_PAYLOAD.StatusCode.NA, new char[] {(char)0x80, (char)0x80}}
        };
    }
}
