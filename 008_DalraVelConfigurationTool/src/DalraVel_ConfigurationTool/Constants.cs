/*
 * Holds process-wide values that other code reads directly: USB receive timeouts, a device
 * description filter, the Bluetooth LE endpoint description, layout numbers, the tool version,
 * folder and file locations, the built-in English and German text tables, icon tables and a
 * baud-rate enum. All members are static, so the folder paths and the BLE endpoint object are
 * built once, the first time any member of the class is touched. Text rows share one layout of
 * key, numeric id, English text and German text, and icon rows pair a numeric id with a path below
 * the icon folder. Several static fields are public and writable, so a change made anywhere is
 * seen by every later reader.
 */
using System;
using System.IO;
using System.Drawing;
using BluetoothLE.DataEntities;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Linq;
using Newtonsoft.Json;
using System.Windows.Forms;
using System.Threading;
using System.Xml.Serialization;
using System.Xml;
using DalraVel;
using Microsoft.Win32.SafeHandles;
using System.Runtime.ConstrainedExecution;

namespace DalraVel_ConfigurationTool
{
    //
    // Class Constants declarations
    //      
    static class Constants
    {
        /// <summary>
        /// Receive timeouts in milliseconds, matching the seconds in their names: 500 ms is 0.5 s,
        /// 3000 ms is 3 s, 7000 ms is 7 s and 240000 ms is 240 s, which is four minutes. As const
        /// values they are copied into each use at compile time, so a changed number only reaches
        /// code that is compiled again.
        /// </summary>
        public const int USBReceiveTimeout05s = 500;
        public const int USBReceiveTimeout3s = 3000;
        public const int USBReceiveTimeout7s = 7000;
        /// <summary>
        /// The largest wait, 240000, is far below int.MaxValue of 2147483647, so it can be passed
        /// on as an int millisecond count without overflow.
        /// </summary>
        public const int USBReceiveTimeout240s = 240000;

        /// <summary>
        /// Being a public static field without const or readonly, it is read at run time and can be
        /// reassigned by any code, which then affects every later reader.
        /// </summary>
        public static string FTDI_PROGRAMMER_USBDESCRIPTION_FLTR = "DalraVel";

        //BLE
        #region Bluetooth LE
        public static BleEndPointInfo BLE_ENDPOINT_INFO = new BleEndPointInfo()
        {
            Name = "AZT2020",
            GAT_UUID = "6E400001-B5A3-F393-E0A9-E50E24DCCA9E",
            Characteristics_TX = "6E400002-B5A3-F393-E0A9-E50E24DCCA9E",
            Characteristics_RX = "6E400003-B5A3-F393-E0A9-E50E24DCCA9E"
        };
        #endregion

        #region GUI
        /// <summary>
        /// Start values for element placement, kept as ints with no unit given in the code. Unlike
        /// the const timeouts, these are public static fields without readonly, so they are read at
        /// run time and any assignment elsewhere changes them for every later reader.
        /// </summary>
        public static int GUI_Page_Elements_Top_Init = 50;
        public static int GUI_Page_Elements_Top_Offset_Common = 40;
        public static int GUI_Page_Elements_Left_Init = 100;
        /// <summary>
        /// A plain count of 4, public and writable like the values above.
        /// </summary>
        public static int PushMessageMaxVisibleItems = 4;
        #endregion

        //Version
        #region Version
        internal static string Version = "V007"; //Also Fill internal string version in Assembly.cs befor release
        #endregion

        #region Directory Strings
        /// <summary>
        /// DalraVelDataDir => &lt;userprofile&gt;\documents\Syririx\DalraVel
        /// SyririxDir => &lt;programdata&gt;\Syririx
        /// DalraVelSettingDir => &lt;programdata&gt;\Syririx\DalraVel\ConfigTool
        /// DalraVelIconDir => &lt;programdata&gt;\Syririx\DalraVel\ConfigTool\Icons
        /// DalraVelLanguageXML => Language.xml
        /// DalraVelIconXML => Icons.xml
        /// ZendaLorApp => .\ZendaLor.exe
        /// DalraVelFlasherApp => .\DalraVel_FirmwareUpdater.exe
        /// </summary>
        internal static string DalraVelDataDir = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "Syririx", "DalraVel");
        /// <summary>
        /// CommonApplicationData is the machine-wide folder shared by all users, unlike MyDocuments
        /// used for the data folder, which belongs to the current user; the settings tree below is
        /// built from here.
        /// </summary>
        internal static string SyririxDir = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "Syririx");
        /// <summary>
        /// Path.Combine joins the parts with the directory separator, giving
        /// SyririxDir\DalraVel\ConfigTool; these fields are only strings, and nothing in this class
        /// creates the folders.
        /// </summary>
        internal static string DalraVelSettingDir = Path.Combine(SyririxDir, "DalraVel", "ConfigTool");
        /// <summary>
        /// Static field initializers run in declaration order, so SyririxDir and DalraVelSettingDir
        /// are already set when this line runs; moving it above them would hand null to
        /// Path.Combine, which throws.
        /// </summary>
        internal static string DalraVelIconDir = Path.Combine(DalraVelSettingDir, "Icons");
        /// <summary>
        /// The icon tables below store paths such as TreeView\common.png relative to the icon
        /// folder, so combining one with DalraVelIconDir lands in this same TreeView folder.
        /// </summary>
        internal static string DalraVelIconDirTreeView = Path.Combine(DalraVelIconDir, "TreeView");
        /// <summary>
        /// A bare file name with no folder part, so it only points at a file once it is joined with
        /// a directory.
        /// </summary>
        internal static string DalraVelLanguageXML = "Language.xml";
        /// <summary>
        /// Same form as the language file name; the icon tables carry their own version tag,
        /// XMLIconXMLVersion, separate from the language tag below.
        /// </summary>
        internal static string DalraVelIconXML = "Icons.xml";
        /// <summary>
        /// Resolved once, when the class is first used, against the process working directory at
        /// that moment; a later change of the working directory does not change this path, and it
        /// need not be the folder holding the tool's own executable.
        /// </summary>
        internal static string ZendaLorApp = Path.Combine(Environment.CurrentDirectory, "ZendaLor.exe");        
        /// <summary>
        /// Built the same way as the data logger path, so both executables are looked for in
        /// whatever folder was current when the class was first touched.
        /// </summary>
        internal static string DalraVelFlasherApp = Path.Combine(Environment.CurrentDirectory, "DalraVel_FirmwareUpdater.exe");
        /// <summary>
        /// Composite format pattern with one placeholder, {0}; the rest is kept literally, so
        /// string.Format with the value 1234 yields *10.01;1234*. Braces added to the pattern
        /// itself would have to be doubled to stay literal.
        /// </summary>
        internal static string DalraVelOrderPattern = "*10.01;{0}*";
        #endregion

        /// <summary>
        /// Built-in version tag of the language tables; the message table carries LangXMLVerDiffers
        /// (1112) for a language file whose version differs from a built-in one. Message rows with
        /// a {0}, such as MiBLEConnecting, are format strings: filling in 40 gives "40% Connecting
        /// to DalraVel via bluetooth".
        /// </summary>
        public static readonly string XMLLanguageXMLVersion = "V008";
        /// <summary>
        /// Pairs a language id with a two-letter culture code. The ids 100 and 101 are also the ids
        /// of the english and german rows in XMLMainFormTexts, and the order en then de matches the
        /// text tables' columns, where index 2 holds English and index 3 German after the key at 0
        /// and the numeric id at 1. CommissioningForm passes the strings CommissioningSuccessfull and
        /// CommissioningFailed, which equal the keys of message ids 1126 and 1127, so those
        /// spellings must stay in step.
        /// </summary>
        public static readonly string[][] XMLMainFormMenuLanguages = new string[][]
        {
            new string[] {"100", "en"},
            new string[] {"101", "de"}
        };

        /// <summary>
        /// UI Main Window texts
        /// </summary>
        #region Language Xml
        public static readonly string[][] XMLMainFormTexts = new string[][]{
            new string[] {"english", "100",  "English", "Englisch"},
            new string[] {"german", "101",  "German", "Deutsch"},
            new string[] {"dalravel_configuration_tool", "0", "DalraVel Configuration Tool", "DalraVel Konfiguration-Tool"},
            new string[] {"dalravel", "1",  "DalraVel", "DalraVel"},
            new string[] {"connect_usb", "2",  "Connect USB", "Verbinden über USB"},
            new string[] {"connect_ble", "3",  "Connect Bluetooth (Beta)", "Verbinden über Bluetooth (Beta)"},
            new string[] {"disconnect", "4",  "Disconnect", "Trennen"},
            new string[] {"file", "5",  "File", "Datei"},
            new string[] {"load_config", "6",  "Load configuration", "Konfuguration aufladen"},
            new string[] {"save_config", "7",  "Save configuration", "Konfuguration abspeichern"},
            new string[] {"save_monvalues", "8",  "Save monitoring values", "Monitor-Werte abspeichern"},
            new string[] {"tools", "9",  "Tools", "Werkzeuge"},
            new string[] {"datalogger", "10",  "DalraVel-Datalogger Tool", "DalraVel-Datenlogger Tool"},
            new string[] {"firmware_updater", "11",  "DalraVel-Update Tool", "DalraVel-Update Tool"},
            new string[] {"language", "12",  "Language", "Sprache"},
            new string[] {"status", "13",  "Log", "Log"},
            new string[] {"please_wait", "14",  "please wait ..", "bitte warten .."},
            new string[] {"config_reload", "15",  "Configuration reload", "Konfiguration neu laden"},
            new string[] {"config_discard", "16",  "Discard changes", "Änderungen zurücksetzen"},
            new string[] {"config_send", "17",  "Send", "Senden"},
            new string[] {"configuration", "25",  "Configuration", "Konfiguration"},
            new string[] {"monitoring", "26",  "Monitoring", "Überwachung"},
            new string[] {"qr-commissioning", "27",  "Commissioning", "Inbetriebnahme"},
            new string[] {"qr-ibn_guide", "28",  "Commissioning of a door by this PC tool is possible via a file or alternatively via an order number." +
                                        " Select the desired option and press the \"Start\" button.", "Inbetriebnahme einer Tür durch dieses PC-Tool ist über eine Datei oder " +
                                        "als Alternative über eine Auftragsnummer möglich. Wählen Sie bitte die gewünschte Option und drücken Sie die Taste \"Start\"."},
            new string[] {"qr-file", "29",  "QR-file", "QR-Datei"},
            new string[] {"qr-load_file", "30",  "Load file", "Datei laden"},
            new string[] {"qr-or", "31",  "-OR-", "-ODER-"},
            new string[] {"qr-order", "32",  "Order", "Auftragsnummer"},
            new string[] {"qr-enterOrderNum", "33",  "Enter number:", "Nummer eingeben"},
            new string[] {"qr-startLearnrun", "34",  "Start", "Start"},
            new string[] {"close", "35",  "Close", "Schließen"},
        };
        #endregion

        /// <summary>
        /// MessageBox and status texts
        /// </summary>
        #region Language Xml
        public static readonly string[][] XMLMessages = new string[][]{
            new string[] {"ErrConnectDalraVel",         "1000", "Cannot connect DalraVel."+Environment.NewLine+"DalraVel USB port is occupied by another program or"+
                                                               " the device is not connected to the computer.", 
                                                               "Die Verbindung mit DalraVel kann nicht ertstellt werden."+Environment.NewLine+
                                                               "DalraVel USB-Port ist vom anderen Programm besetzt oder das Gerät ist nicht am Computer angeschlossen."
            },
            new string[] {"PageContentChangesLost",    "1001", "The changes you are made will be lost. Continue?",
                                                               "Die vorgenommenen Änderungen gehen verloren. Fortsetzen?"},
            new string[] {"DoYouWantToDisconnect",     "1003", "Do you want to disconnect DalraVel?",
                                                               "Möchten Sie die Verbindung zum DalraVel trennen?"},
            new string[] {"PageContentChanged",        "1004", "There are menupages whose contents have been changed. Do you want to apply this changes?",
                                                               "Es gibt Menüseiten, deren Inhalt geändert wurde. Möchten Sie die Änderungen übernehmen?"},
            new string[] {"ErrSaveLangXML",            "1005", "Cannot save language XML file.",
                                                               "XML-Sprachdatei kann nicht gespeichert werden."},
            new string[] {"MonitorSaved",              "1006", "Monitoring values saved successfully.",
                                                               "Monitoring-Werte sind erfolgreich gespeichert."},
            new string[] {"ErrMonitorSave",            "1007", "An error occurs while saving monitoring values.",
                                                               "Ein Fehler ist aufgetretten während Speichern."},
            new string[] {"ConfigSaved",               "1008", "DalraVel configuration saved successfully.",
                                                               "DalraVel configuration ist erfolgreich gespeichert."},
            new string[] {"ErrConfigSave",             "1009", "An error occurs while saving DalraVel configuration values.",
                                                               "Ein Fehler ist aufgetretten während Speichern der Konfiguration."},
            new string[] {"ConfigLoaded",              "1010", "DalraVel configuration loaded successfully.",
                                                               "DalraVel configuration ist aufgeladen."},
            new string[] {"ErrConfigLoad",             "1011", "An error occurs while loading DalraVel configuration values.",
                                                               "Ein Fehler ist aufgetretten während Laden der Konfiguration."},
            new string[] {"LogSaved",                  "1012", "Log file saved successfully.",
                                                               "Log-Datei ist erfolgreich gespeichert."},
            new string[] {"CantStartDatalogger",       "1013", "Cannot start the DalraVel-Datalogger Tool. See status.",
                                                               "Das DalraVel-Datenlogger Tool kann nicht gestartet werden."},
            new string[] {"CantStartFWUpdater",        "1014", "Cannot start the DalraVel-FirmwareUpdater Tool. See status.",
                                                               "Das DalraVel-FirmwareUpdater Tool kann nicht gestartet werden."},            

            new string[] {"SendingDataToDalraVel",      "1100", "Sending data to DalraVel ..",
                                                               "Daten an DalraVel werden gesenden .."},
            new string[] {"ErrSendDataToDalraVel",      "1101", "A communication error occurred. Please check the connection to DalraVel.",
                                                               "Ein Kommunikationsfehler ist aufgetreten. Überprüfen Sie bitte die Verbindung zum DalraVel."},
            new string[] {"SettingLanguage",           "1102", "Setting DalraVel language ..",
                                                               "DalraVel-Sprache wird eingestellt .."},
            new string[] {"ClearMenuContent",          "1103", "Clear GUI content ..",
                                                               "GUI-Inhalt löschen .."},
            new string[] {"GettingMenuContent",        "1104", "Get DalraVel menu content ..",
                                                               "DalraVel Menüinhalte abrufen .."},
            new string[] {"ReloadingDalraVelMenu",      "1105", "Reloading configuration..",
                                                               "Konfiguration wird neu laden .."},
            new string[] {"LoadingDalraVelMenu",        "1106", "Loading DalraVel configuration menu ..",
                                                               "DalraVel-Konfigurationsmenü wird geladen .."},
            new string[] {"ErrVerifyDalraVelMenu",      "1107", "Error in DalraVel configuration menu.",
                                                               "Fehler im DalraVel-Konfigurationsmenü."},
            new string[] {"VerifyingDalraVelMenu",      "1108", "Verifying menu content ..",
                                                               "Menüinhalt wird überprüft .."},
            new string[] {"ErrLoadDalraVelMenu",        "1109", "Error loading DalraVel configuration menu.",
                                                               "Fehler beim Laden des DalraVel-Konfigurationsmenüs."},
            new string[] {"LangXMLVerDiffers",         "1112", "Language XMLVersion differs from built in XMLVersion.",
                                                               "XML-Sprachdatei ist nicht auf dem neuesten Stand."},
            new string[] {"LangXMLcannotWrite",        "1113", "Cannot write initial language setting file",
                                                               "Standart XML-Sprachdatei kann nicht beschrieben werden"},
            new string[] {"LangXMLReading",            "1114", "Reading the language xmlfile ..",
                                                               "Lese XML-Sprachdatei.."},
            new string[] {"LangXMLCannotRead",         "1115", "Cannot read language setting file",
                                                               "XML-Sprachdatei kann nitch aufgeladen werden"},
            new string[] {"LangXMLErrBackup",          "1116", "Cannot backup the old xml language file!",
                                                               "Die alte XML-Sprachdatei kann nicht gesichert werden!"},
            new string[] {"LangXMLInit",               "1117", "Creating default xml language xmlfile ..",
                                                               "Standart XML-Sprachdatei wird erstellt .."},
            new string[] {"IconsXMLInit",              "1118", "Icons xml not exist. Writing default xml",
                                                               "Standart XML-Icondatei erstellen .."},
            new string[] {"IconsXMLCannotWrite",       "1119", "Cannot write initial icon setting file",
                                                               "Standart XML-Icondatei kann nicht beschrieben werden"},
            new string[] {"IconsXMLCannotRead",        "1120", "Cannot read language icon file",
                                                               "XML-Icondatei kann nicht aufgeladen werden"},
            new string[] {"IconsXMLVerDiffers",        "1121", "Language XMLVersion differs from built in XMLVersion.",
                                                               "XML-Sprachdatei ist nicht auf dem neuesten Stand."},
            new string[] {"IconsXMLErrBackup",         "1122", "Cannot backup the old icons xml file!",
                                                               "Die alte XML-Icondatei kann nicht gesichert werden!"},
            new string[] {"IconsXMLReading",           "1123", "Reading the icons xmlfile ..",
                                                               "Lese XML-Iconsdatei.."},
            new string[] {"CommissioningPerform",      "1124", "Performing lernrun ..",
                                                               "Lernlauf wird durchgeführt .."},
            new string[] {"CommissioningWarning",      "1125", "Caution: Make sure that the settings of the control unit always meet the applicable technical standards."+Environment.NewLine+
                                                               "Always check whether the automatically adjusted presets are within the permissible values (especially forces and energies) during every commissioning, "+
                                                               "configuration and/or other changes."+Environment.NewLine+
                                                               "In case of doubt, please contact the manufacturer immediately.",
                                                               "Stellen Sie unbedingt sicher, dass Einstellungen des Steuergeräts stets die anwendbaren technischen Normen erfüllen. "+
                                                               "Prüfen Sie bei jeder Inbetriebnahme, Konfiguration und/oder sonstigen Änderungen insbesondere auch, ob die automatisch getroffenen Voreinstellungen innerhalb der zulässigen Werte (vor allem Kräfte und Energien) liegen. "+
                                                               "Wenden Sie sich bei Zweifelsfällen umgehend an den Hersteller."},
            new string[] {"CommissioningSuccessfull",  "1126", "Commissioning was carried out successfully.",
                                                               "Die Inbetriebnahme wurde erfolgreich durchgeführt."},
            new string[] {"CommissioningFailed",       "1127", "Commissioning failed. Please try again.",
                                                               "Die Inbetriebnahme ist fehlgeschlagen. "},
            new string[] {"CommissioningWizzFinished", "1128", "Learnrun wizard finished",
                                                               "Der Lernfahrt-Vorgang ist abgeschlossen"},            
            new string[] {"ErrLoadingQRfile",          "1129", "Error loading the configuration file.",
                                                               "Fehler beim Laden der Konfigurationsdatei."},                                                               

            new string[] {"MiUSBConntoManyAtached",    "1131", "To many DalraVel devices are atached via USB. Connect only one!",
                                                               "Zu viele DalraVel Geräte sind über USB angeschlossen"},
            new string[] {"MiUSBConnTimeout",          "1132", "Connection timed out. Please check the usb connection",
                                                               "Verbindungstimeout. Bitte überprüfen Sie die USB-Verbindung"},
            new string[] {"MiUSBConnNotReady",         "1133", "DalraVel is not ready. Please try again",
                                                               "DalraVel ist nicht bereit. Bitte versuche es erneut"},
            new string[] {"MiUSBConnErr",              "1134", "Error accessing DalraVel via USB",
                                                               "Fehler beim Zugriff auf DalraVel über USB"},

            new string[] {"MiBLEConnecting",           "1135", "{0}% Connecting to DalraVel via bluetooth",
                                                               "{0}% Verbinden mit DalraVel über Bluetooth"},
            new string[] {"MiBLEConnEstablished",      "1136", "{0}% bluetooth connection established",
                                                               "{0}% Bluetooth-Verbindung hergestellt"},
            new string[] {"MiBLEConnected",            "1137", "{0}% bluetooth connection done",
                                                               "{0}% Bluetooth-Verbindung fertig"},
            new string[] {"MiBLENotEnabled",           "1138", "Bluetooth is not enabled",
                                                               "Bluetooth ist nicht aktiviert"},
            new string[] {"MiBLEConnTimeout",           "1139", "Bluetooth connection timed out. Make sure the DalraVel Bluetooth is activated",
                                                               "Bluetooth Verbindungstimeout. Stellen Sie sicher dass das DalraVel-Bluetooth aktiviert ist"},
            new string[] {"MiBLEConnErr",               "1140", "Bluetooth connection error.",
                                                               "Bluetooth-Verbindungsfehler."},

            new string[] {"DalraVelrecvDataMismatch",   "1141", "Error in data received",
                                                               "Fehler in den empfangenen DalraVel-Daten"},
            new string[] {"DalraVelDisconnecting",      "1142", "Disconnecting DalraVel ..",
                                                               "DalraVel wird getrennt .."},
            new string[] {"DalraVelConnectingUSB",      "1143", "Connecting DalraVel via USB ..",
                                                               "DalraVel über USB verbinden .."},
            new string[] {"DalraVelConnectingBLE",      "1144", "Connecting DalraVel via Bluetooth ..",
                                                               "DalraVel über Bluetooth verbinden .."},
            new string[] {"DalraVelCancellingBLE",      "1145", "Cancelling BLE connection ..",
                                                               "BLE-Verbindung abbrechen .."},
            new string[] {"QRFileLoaded",              "1150", "QR-file is loaded: ",
                                                               "Qr-Datei ist aufgeladen: "},
            new string[] {"ErrQRFileInvalid",          "1151", "Invalid QR-file!",
                                                               "Ungültige QR-Datei!"},
            new string[] {"ErrQRFileAccessDenied",     "1152", "Error accessing the QR-file",
                                                               "Fehler beim Zugriff auf die QR-Datei"},

            new string[] {"PushMessageDisabling",      "1153", "Disabling push messages ..",
                                                               "Push-Nachricht deaktivieren .."},

            new string[] {"RootFolderACLErr",          "1200", "Cannot setup the root folder",
                                                               "DalraVel-Einstellungsordner kann nicht eingerichtet werden"},

        };
        #endregion

        /// <summary>
        /// Icon xml
        /// </summary>
        #region IconXml XMLVersion
        public static readonly string XMLIconXMLVersion = "V002";
        #endregion

        /// <summary>
        /// Icon xml, Form icons
        /// </summary>
        #region IconXml Form Icons
        public static readonly string[][] XMLIconPathsForm = new string[][]{
            new string[] {"0",      "TreeView\\common.png"},
            new string[] {"15",     "TreeView\\tools.png"},
            new string[] {"16",     "TreeView\\info.png"},
            new string[] {"17",     "TreeView\\qrcode.png"},
        };
        #endregion

        /// <summary>
        /// Icon xml, Menu Content icons
        /// </summary>
        #region IconXml Content Icons
        public static readonly string[][] XMLIconPathsContent = new string[][]{
            new string[] {"1000",   "TreeView\\settings.png"},
            new string[] {"2000",   "TreeView\\driveprofiles.png"},
            new string[] {"3000",   "TreeView\\commissioning.png"},
        };
        #endregion

        /// <summary>
        /// Supported baud rates
        /// </summary>
        #region Supported baud rates
        public enum BAUDRATE : uint
        {
            /// <summary>
            /// The underlying type is uint, so each member casts straight to its rate:
            /// (uint)BAUDRATE.Baud9600 is 9600. Hyperbaud is 1152000, ten times Baud115200, and is
            /// the largest member; the members are listed from fastest to slowest.
            /// </summary>
            Hyperbaud = 1152000,
            /// <summary>
            /// Twice Baud115200; from here the rates step down by halves, except 57600 to 38400,
            /// which is a factor of two thirds.
            /// </summary>
            Baud230400 = 230400,
            Baud115200 = 115200,
            Baud57600 = 57600,
            Baud38400 = 38400,
            Baud19200 = 19200,
            Baud9600 = 9600,
            Baud4800 = 4800,
            /// <summary>
            /// Zero is also default(BAUDRATE), so a field or array element of this type that was
            /// never assigned reads as Baud_None. Casting any other uint, for example 14400, gives
            /// a value with no name here, and Enum.IsDefined reports false for it.
            /// </summary>
            Baud_None = 0
        };
        #endregion
    }
}
