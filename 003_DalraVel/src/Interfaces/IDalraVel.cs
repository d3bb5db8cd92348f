/*
 * Declares the operations that a protocol client exposes: connection setup and teardown, status
 * events, and one method per command, grouped by family prefix. Every command method returns a
 * bool, and any reply data comes back through out parameters as strings, byte arrays or lists of
 * byte arrays. Endpoint details go in as a plain object, and the connected target comes out as an
 * object, so their concrete types are set by whichever class implements this. Events report
 * connection changes, receive-queue errors and data-logger data as strings, and pushed messages as
 * DalraVel_PACKET values.
 */
using DalraVel.Enums;
using DalraVel.DalraVel_Proto;
using System;
using System.Collections.Generic;

namespace DalraVel.Interfaces
{
    public  interface IDalraVel
    {
        event EventHandler<EventArgs> ConnectionStatusChanged;
        event EventHandler<string> ReceiveQueueErrorOccurs;
        event EventHandler<string> DataLoggerDataReceived;
        event EventHandler<DalraVel_PACKET> PushMessageReceived;

        /// <summary>
        /// The interface declares a setter as well as a getter, so code that holds only an
        /// IDalraVel can also overwrite this value.
        /// </summary>
        string LastError { get; set; }
        bool IsConnected { get; }
        object ConnectedTargetInfo { get; }

        /// <summary>
        /// The parameter is typed object, so this signature places no constraint on what a caller
        /// passes.
        /// </summary>
        void SetConnectionDetails(object ep_info);
        void Connect();
        void Disconnect();
        void Close();

        bool DataLoggerOn();

        // -------------------------
        // Family F1
        // -------------------------
        bool CMD_F1_SendDummyPacket();
        bool CMD_F1_GetCommissioningState(out bool is_performed);
        bool CMD_F1_PerformQRlernrun();

        /// <summary>
        /// CMD_F1_SendOrderNumber
        /// </summary>
        bool CMD_F1_SendOrderNumber(string ordernum);
        /// <summary>
        /// CMD_F1_SendQRcode
        /// </summary>
        bool CMD_F1_SendQRcode(string qrcode);
        
        /// <summary>
        /// CMD_F1_SendConfigParameter
        /// </summary>
        bool CMD_F1_SendConfigParameter(DalraVel_Cmd param_type, int index, int value);

        /// <summary>
        /// CMD_F1_SetLangugage
        /// </summary>
        bool CMD_F1_SetLangugage(ContentLanguage lang);

        /// <summary>
        /// CMD_F1_GetConfigStructAndValues
        /// </summary>
        bool CMD_F1_GetConfigStructAndValues(out List<byte[]> rawlines);

        /// <summary>
        /// CMD_F1_GetMonitorStruct
        /// </summary>
        bool CMD_F1_GetMonitorStruct(out List<byte[]> rawlines);
        /// <summary>
        /// The structure calls return a list of raw lines, but this call returns its values as a
        /// single raw byte array.
        /// </summary>
        bool CMD_F1_GetMonitorValues(out byte[] rawdata);




        bool CMD_F1_PushMessagesEnable();
        bool CMD_F1_PushMessagesDisable();
        bool CMD_F1_PushMessagesQuery();

        // -------------------------
        // Family F2
        // -------------------------
        bool CMD_F2_GetHardwareVersion_Main(out byte[] hwver);

        // -------------------------
        // Family F4
        // -------------------------
        bool CMD_F4_GetSerialNumber(out string sn);
        bool CMD_F4_GetProductionTimestamp(out string prod_timestamp);
        bool CMD_F4_GetMotor1Info(out string motor_info);
        /// <summary>
        /// Has the same shape as CMD_F4_GetMotor1Info and differs only in the command it stands
        /// for.
        /// </summary>
        bool CMD_F4_GetMotor2Info(out string motor_info);

        // -------------------------
        // Family F5/F6
        // -------------------------
        bool CMD_F5_DataLoggerOn();
        bool CMD_F6_DataLoggerOff();
    }
}
