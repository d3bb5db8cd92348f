/*
 * Enumerates the protocol command identifiers, grouped by the family prefix in their names. Only
 * CMD_F6_NoCommand (0) and CMD_F1_DummyPacket (1) have explicit values, and each later member is
 * one more than the member before it, so all families share one running numbering.
 */
namespace DalraVel.DalraVel_Proto
{
    //--------------------------------------------
    //  ENUM FOR SUPPORTED 3RD PARTY COMMANDS
    //--------------------------------------------
    public enum  DalraVel_Cmd
    {
        /// <summary>
        /// Zero, so this is also the default value of any uninitialized DalraVel_Cmd.
        /// </summary>
        CMD_F6_NoCommand = 0x00,

        CMD_F1_DummyPacket = 0x01,
        CMD_F1_CommissioningCheck,
        CMD_F1_SetLanguage,
        CMD_F1_OrderNumOrQRcode,
        CMD_F1_LearnRun,

        /// <summary>
        /// GetConfigStructStart is 6 and GetConfigStructEnd is 20, so the CFG members between them
        /// take the values 7 to 19.
        /// </summary>
        CMD_F1_GetConfigStructStart,
        CMD_F1_CFG_TreeNode,
        CMD_F1_CFG_ComboLabel,
        CMD_F1_CFG_ComboItem,
        CMD_F1_CFG_Slider,
        CMD_F1_CFG_Label,
        CMD_F1_CFG_ActionButton,
        CMD_F1_CFG_ToggleOption,
        CMD_F1_CFG_MatrixCombo,
        CMD_F1_CFG_MatrixComboItems,
        CMD_F1_CFG_MatrixLabel,
        CMD_F1_CFG_MatrixParameter,
        CMD_F1_CFG_MatrixToggleOption,
        CMD_F1_CFG_RTAButton,
        CMD_F1_GetConfigStructEnd,

        CMD_F1_GetMonStructStart,
        CMD_F1_GetMonStructEnd,
        CMD_F1_GetMon_Item,
        CMD_F1_GetMonValues,

        CMD_F1_PushMsgEnable,
        CMD_F1_PushMsgDisable,
        CMD_F1_PushMsgQuery,

        //---------------------------------------
        // F4 Family - Manufacturing Info
        CMD_F4_GetSerialNumber,
        /// <summary>
        /// The numbering carries across families: CMD_F4_GetSerialNumber is 28, so this member is
        /// 29, and inserting any earlier member shifts every later value.
        /// </summary>
        CMD_F4_GetManufactureDateTime,
        CMD_F4_GetMotor1Info,
        CMD_F4_GetMotor2Info,
        //----------------------------------------

        // F2 Family - Hardware Version
        CMD_F2_GetHWVer_MAIN,
        CMD_F2_GetHWVer_IO,

        //------------------------------------------
        // F9 Family - Push Messages
        //------------------------------------------
        CMD_F9_PushMsg_ReloadMenuGUI,
        CMD_F9_PushMsg_ReloadMenuConfig,
        CMD_F9_PushMsg_ReloadMonitor,
        CMD_F9_PushMsg_Clear,
        CMD_F9_PushMsg_StatusInfo
    }
}
