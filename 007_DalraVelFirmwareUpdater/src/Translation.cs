/*
 * Holds every user-visible text as a two-entry array, English first and German second, and returns
 * the entry for the active language from read-only properties. All properties index with the same
 * _langidx, so changing ActiveLanguage switches every later read without any other call. Texts
 * already placed on controls stay as they are until they are read again, as PrepareUSBStickForm's
 * updateLangLayout does. Properties prefixed s label controls, and those prefixed m are message
 * texts, several with string.Format placeholders that callers must fill.
 */
namespace DalraVel_FirmwareUpdater
{
    public class Translation
    {
        /// <summary>
        /// Index into every array; its numeric value must be 0 or 1, since each array has two
        /// entries and any other value throws IndexOutOfRangeException on the next read.
        /// </summary>
        private Language _langidx;

        // GUI Elements
        private string[] _prepareUSBstick = { "Prepare USB-Stick", "USB-Stick beschreiben" };
        /// <summary>
        /// PrepareUSBStickForm uses this as its window title.
        /// </summary>
        public string sPrepareUSBstick{ get { return _prepareUSBstick[(int)_langidx]; } }

        private string[] _lang = { "Language", "Sprache" };
        /// <summary>
        /// Language names are translated like everything else, so the label for German reads
        /// "Deutsch" only while German is active.
        /// </summary>
        public string sLanguage { get { return _lang[(int)_langidx]; } }

        private string[] _german = { "German", "Deutsch" };
        public string sGerman { get { return _german[(int)_langidx]; } }

        private string[] _english = { "English", "Englisch" };
        public string sEnglish { get { return _english[(int)_langidx]; } }

        private string[] _firmawareAvailable = { "Available firmware:", "Firmware vorhanden:" };
        public string sFirmawareAvailable { get { return _firmawareAvailable[(int)_langidx]; } }

        private string[] _deviceConnected = { "Device connected:", "Gerät angeschlossen:" };
        public string sDeviceConnected { get { return _deviceConnected[(int)_langidx]; } }

        /// <summary>
        /// Format string needing three arguments: {0} and {2} follow the letter V for the two
        /// hardware versions, and {1} sits between the two lines.
        /// </summary>
        private string[] _currentHWver = { "Hardware version MAIN: V{0}{1}Hardware version IO: V{2}", "Hardware Version MAIN: V{0}{1}Hardware Version IO: V{2}" };
        public string sCurrentHWver{ get { return _currentHWver[(int)_langidx]; } }

        private string[] _downloadFw = { "Download FW", "FW herunterladen" };
        public string sDownloadFw { get { return _downloadFw[(int)_langidx]; } }

        private string[] _deviceProgramieren = { "Program device", "Update einspielen" };
        public string sDeviceProgramieren{ get { return _deviceProgramieren[(int)_langidx]; } }

        private string[] _hideDatails = { "Hide details <<", "Zeige weniger <<" };
        public string sHideDatails { get { return _hideDatails[(int)_langidx]; } }

        private string[] _showDatails = { "Show details >>", "Zeige mehr >>" };
        public string sShowDatails { get { return _showDatails[(int)_langidx]; } }

        private string[] _retrying = { "retrying ..", "neuer Versuch .." };
        public string sRetrying { get { return _retrying[(int)_langidx]; } }

        private string[] _connect = { "Connect", "Verbinden" };
        public string sConnect { get { return _connect[(int)_langidx]; } }

        private string[] _disconnect = { "Disconnect", "Trennen" };
        public string sDisconnect { get { return _disconnect[(int)_langidx]; } }

        private string[] _downloadFirmware = { "Download firmware", "Fimware herunterladen" };
        public string sDownloadFirmware { get { return _downloadFirmware[(int)_langidx]; } }

        /// <summary>
        /// Both entries are identical, so this label is the same in either language.
        /// </summary>
        private string[] _serverVersion = { "Server Version", "Server Version" };
        public string sServerVersion { get { return _serverVersion[(int)_langidx]; } }

        private string[] _localVersion = { "Local Version", "Lokale Version" };
        public string sLocalVersion { get { return _localVersion[(int)_langidx]; } }

        private string[] _firmwareStatus = { "Status", "Stand" };
        public string sFirmwareStatus { get { return _firmwareStatus[(int)_langidx]; } }

        private string[] _firmwareDetails = { "Firmware details", "Firmware Details" };
        public string sFirmwareDetails { get { return _firmwareDetails[(int)_langidx]; } }

        private string[] _updateAll = { "Update All", "Alle aktualisieren" };
        public string sUpdateAll { get { return _updateAll[(int)_langidx]; } }

        private string[] _close = { "Close", "Schließen" };
        public string sClose { get { return _close[(int)_langidx]; } }

        /// <summary>
        /// PrepareUSBStickForm shows this above its drive list, replacing the designer text.
        /// </summary>
        private string[] _removableDrives = { "Removable Drives", "Wechseldatenträger" };
        public string sRemovableDrives { get { return _removableDrives[(int)_langidx]; } }

        /// <summary>
        /// PrepareUSBStickForm puts this on its prepare button at start-up, in place of the shorter designer
        /// text.
        /// </summary>
        private string[] _formatAndCopyFirmware = { "Format and copy firmware to usb-stick", "USB-Stick formatieren und Firmware darauf kopieren" };
        public string sFormatAndCopyFirmware { get { return _formatAndCopyFirmware[(int)_langidx]; } }


        // Messages
        private string[] _errDalraVelnotAttached = { Messages.errDalraVelNotAttached, "DalraVel ist nicht angeschlossen." };
        /// <summary>
        /// The English entries of these messages come from the Messages constants, while the German
        /// ones are literals here, so English wording is changed in Messages.
        /// </summary>
        public string mErrDalraVelnotAttached { get { return _errDalraVelnotAttached[(int)_langidx]; } }

        private string[] _errDalraVelnotAttachedOrBusy = { Messages.errDalraVelNotAttachedOrOccupied, "DalraVel ist nicht angeschlossen oder wird bereits von einer anderen Anwendung belegt." };
        public string mErrDalraVelnotAttachedOrBusy { get { return _errDalraVelnotAttachedOrBusy[(int)_langidx]; } }
        
        private string[] _errDalraVeltoMany = { Messages.errToManyDalraVelAttached, "Es kann nur ein DalraVel an den Computer angeschlossen werden." };
        public string mErrDalraVeltoManyAttached { get { return _errDalraVeltoMany[(int)_langidx]; } }

        /// <summary>
        /// Unlike its neighbours, both entries of this message are literals.
        /// </summary>
        private string[] _errDalraVelConnect = { "Cannot connect to DalraVel", "DalraVel kann nicht angesprochen werden" };
        public string mErrDalraVelconnect { get { return _errDalraVelConnect[(int)_langidx]; } }

        private string[] _unknownFirmwareExtension = { Messages.errUnknownFileExt, "Unbekannte Firmware-Dateierweiterung" };
        public string mUnknownFirmwareExtension { get { return _unknownFirmwareExtension[(int)_langidx]; } }

        private string[] _unsupportedFileFormat = { Messages.errUnsupportedFileFormat, "Nicht unterstützte Firmware-Dateierweiterung" };
        public string mUnsupportedFileFormat { get { return _unsupportedFileFormat[(int)_langidx]; } }

        private string[] _unknownTargetUC = { Messages.errUnknownTargetUC, "Der Ziel-Mikrocontroller kann nicht durch den Dateinamen ermittelt werden" };
        public string mUnknownTargetUC { get { return _unknownTargetUC[(int)_langidx]; } }

        private string[] _errFlashSuccess = { Messages.errFlashSuccess, "Update ist erfolgreich abgeschlossen!" };
        public string mErrFlashSuccess { get { return _errFlashSuccess[(int)_langidx]; } }

        private string[] _errFlashFailed = { Messages.errFlashFailed, "Update des Mikrocontrollers ist fehlgeschlagen!" };
        public string mErrFlashFailed { get { return _errFlashFailed[(int)_langidx]; } }

        /// <summary>
        /// Environment.NewLine is joined in when the Translation instance is built; there are no
        /// placeholders.
        /// </summary>
        private string[] _prepUSBSticksuccess = { "Preparing the USB-Stick is successfully finished " + System.Environment.NewLine + "The storage can now unplug. ", "Der USB-Stick wurde beschrieben, " + System.Environment.NewLine + "er kann jetzt vom PC getrennt werden." };
        public string mPrepUSBSticksuccess { get { return _prepUSBSticksuccess[(int)_langidx]; } }

        /// <summary>
        /// Two lines joined with Environment.NewLine and shown as is, without arguments.
        /// </summary>
        private string[] _prepUSBStickInvalidFile = { "Invalid sorce filename format" + System.Environment.NewLine + "The device could not be prepared", "Ungültiges Quelldateinamenformat" + System.Environment.NewLine + "Der USB-Stick kann nicht beschrieben werden" };
        public string mPrepUSBStickInvalidFile { get { return _prepUSBStickInvalidFile[(int)_langidx]; } }

        /// <summary>
        /// One argument, the drive text; PrepareUSBStickForm passes the list item's Text, such as "E: (STICK)".
        /// </summary>
        private string[] _usbformatConfirm = { "All data on drive {0} will be deleted and the new firmware will be copied onto. Are you sure?", "Alle Daten auf Datenträger {0} werden gelöscht und die neue Firmware wird kopiert. Sind Sie sicher?" };
        public string mUsbformatConfirm { get { return _usbformatConfirm[(int)_langidx]; } }

        /// <summary>
        /// {0} is the drive and {1} the line break, for which PrepareUSBStickForm passes Environment.NewLine.
        /// </summary>
        private string[] _usbformatFailed = { "Error formatting the USB drive {0}.{1}Preparing USB Disk failed", "Fehler beim Formatieren des USB-Laufwerks {0}.{1}Vorbereitung des USB-Datenträgers fehlgeschlagen" };
        public string mUsbformatFailed { get { return _usbformatFailed[(int)_langidx]; } }

        /// <summary>
        /// PrepareUSBStickForm shows this when the volume exceeds its capacity constant and is not FAT32; {0} is
        /// the display name and {1} a line break.
        /// </summary>
        private string[] _usbformatImpossible = { "The size of the USB drive {0} exceeds the maximum size of 32GB.{1}Please format the USB-Stick manually with FAT32", "Die Kapazität des Datenträgers {0} überschreitet die maximale Größe von 32GB.{1}Bitte formatieren Sie den USB-Datenträger manuell in FAT32" };
        public string mUsbformatImpossible { get { return _usbformatImpossible[(int)_langidx]; } }

        /// <summary>
        /// PrepareUSBStickForm shows this when the volume size could not be read and stayed at -1.
        /// </summary>
        private string[] _usbVolumeCorrupted = { "There is no detected file system on the USB-Stick {0}.{1}Please check the drive manually", "Auf dem Datenträger {0} befindet sich kein erkanntes Dateisystem.{1}Bitte prüfen Sie das Laufwerk manuell" };
        public string mUsbVolumeCorrupted { get { return _usbVolumeCorrupted[(int)_langidx]; } }

        /// <summary>
        /// {0} receives the drive root such as "E:\" and {1} a line break, with no period in
        /// between.
        /// </summary>
        private string[] _usbcopyFailed = { "Error copying firmware data on the USB drive {0}{1}Preparing USB Disk failed", "Fehler beim Kopieren der Firmware-Daten auf das Laufwerk {0}{1}Vorbereiten des USB-Datenträgers fehlgeschlagen" };
        public string mUsbcopyFailed { get { return _usbcopyFailed[(int)_langidx]; } }

        private string[] _errFlushLocalDirectory = { "An error occurred while reading local firmware data. Local content was deleted to fix the error", "Beim Lesen der lokalen Firmware-Daten ist ein Fehler aufgetreten. Lokaler Inhalt wurde gelöscht, um den Fehler zu beheben" };
        public string mErrFlushLocalDirectory { get { return _errFlushLocalDirectory[(int)_langidx]; } }

        /// <summary>
        /// Like the entry above, these last messages take no arguments and can be shown exactly as
        /// returned.
        /// </summary>
        private string[] _errConnectServer = { "No connection to the server.", "Keine Verbindung mit dem Server" };
        public string mErrConnectServer { get { return _errConnectServer[(int)_langidx]; } }

        private string[] _errDeleteOldFirmware = { "Error deleting the old firmware data.", "Fehler beim Löschen der alten Firmwaredateien" };
        public string mErrDeleteOldFirmware { get { return _errDeleteOldFirmware[(int)_langidx]; } }

        private string[] _errDownloadNewFirmware = { "Error downloading the new firmware data.", "Fehler beim Herunterladen der neuen Firmwaredaten." };
        public string mErrDownloadNewFirmware { get { return _errDownloadNewFirmware[(int)_langidx]; } }


        // property active language
        public Language ActiveLanguage { get { return _langidx; } set { _langidx = value; } }



    }
}
