/*
 * Keeps a set of interface labels and status, warning and error messages in English and German,
 * and returns the one that matches the selected language. Each private field is a two-element
 * string array with the English text at index 0 and the German text at index 1. Each public
 * property casts the stored Language value to int and uses it as the array index on every read, so
 * nothing is cached. Setting ActiveLanguage switches all returned texts at once. A fresh instance
 * returns English, because the enum field starts at its zero value.
 */
using System;

namespace ZendaLor
{
    /// <summary>
    /// Has no constructor and no methods; the only mutable state is the language selection in
    /// _langidx. All arrays are filled by field initializers when an instance is created.
    /// </summary>
    public class Translation
    {
        #region translations data fields
        /// <summary>
        /// Index rule for every array in this region: element 0 holds English and element 1 holds
        /// German. A new entry must keep that order and length, or its property returns the wrong
        /// language or throws for index 1.
        /// </summary>
        private string[] _caption = { "DalraVel-Datalogger Tool", "DalraVel-Datenlogger Tool" };
        private string[] _lang = { "Language", "Sprache" };
        private string[] _german = { "German", "Deutsch" };
        private string[] _english = { "English", "Englisch" };
        private string[] _fileManager = { "File manager", "Datei-Manager" };
        private string[] _startTimeMeas = { "Time measurement", "Zeitmessung" };
        private string[] _startDatalogger = { "Start datalogger", "Daten Logger starten" };
        private string[] _stopDatalogger = { "Stop datalogger", "Daten Logger stoppen" };
        /// <summary>
        /// Both elements are the same word, but the two-element shape is still needed because the
        /// property indexes by language.
        /// </summary>
        private string[] _status = { "Status", "Status" };
        private string[] _chartOpen = { "Open chart", "Grafik Auf" };
        private string[] _chartClose = { "Close chart", "Grafik Zu" };
        private string[] _chartTemperature = { "Temperature chart", "Grafik Temperatur" };
        private string[] _actualValues = { "Actual values", "Aktuelle Werte" };
        private string[] _waitForOpenrun = { "Wait for Open-run", "Warte auf Auf-Fahrt" };
        private string[] _current = { "Curent", "Strom" };
        private string[] _speed = { "Speed", "Geschwindigkeit" };
        private string[] _position = { "Position", "Position" };
        private string[] _torqueIs = { "Required torque", "Drehmoment-Ist" };
        private string[] _temperature = { "Temperature", "Temperatur" };
        private string[] _voltage = { "Voltage", "Spannung" };
        private string[] _quality = { "Quality", "Qualität" };
        private string[] _cycles = { "Cycles", "Zyklen" };
        private string[] _enableLogfiles = { "Enable log files", "Log-Dateien erzeugen" };
        /// <summary>
        /// These entries are texts for failures and results while finding and opening an FTDI
        /// device through the D2XX driver; they only carry wording and hold no logic.
        /// </summary>
        private string[] _d2xxGetFtdi = { "Error getting FTDI devices", "Fehler beim Abrufen von FTDI-Geräten" };
        private string[] _d2xxFTDINotAttached = { "FTDI Target is not attached", "FTDI Ziel ist nicht angeschlossen" };
        private string[] _d2xxDalraVelNotAttached = { "DalraVel is not attached", "DalraVel ist nicht angeschlossen" };
        private string[] _d2xxToManyDalraVelAttached =
            { "To many DalraVel devices are attached", "Zu viele DalraVel-Geräte sind angeschlossen" };
        private string[] _d2xxCannotOpenDevice =
            { "Cannot open FTDI programmer", "FTDI-Programmierer kann nicht geöffnet werden" };
        private string[] _d2xxGetFTDIName =
            { "Error getting the descriptopn of target FTDI programmer", "Fehler beim Abrufen der Beschreibung des FTDI-Zielprogrammierers" };
        private string[] _d2xxFTDIDriverWizz =
            { "FTDI driver installation is not completed", "FTDI-Treiberinstallation ist nicht abgeschlossen" };
        private string[] _d2xxReadFTDISettings =
            { "Cannot read the FTDI eeprom", "Der FTDI EEPROM kann nicht gelesen werden" };
        private string[] _d2xxDalraVelconnected = { "DalraVel is connected!", "DalraVel ist angeschlossen!" };
        private string[] _d2xxDeviceAttached = { "Device attached:", "Gerät angeschlossen:" };
        /// <summary>
        /// The open and close texts end in "done", so callers show them after the serial-port
        /// action has finished.
        /// </summary>
        private string[] _serialPortCloseDone = { "Close serial port.. done", "Serieller Port schließen ... fertig" };
        private string[] _serialPortOpenDone = { "Open serial port.. done", "Serieller Port öffnen ... fertig" };
        private string[] _serialPortAllreadyDisconnected =
            { "Serial port is already disconnected", "Der serielle Port ist bereits geschlossen" };
        private string[] _serialPortIoError =
            { "Cannot open the serial port: I/O error", "Serieller Port kann nicht geöffnet werden: I/O fehler" };
        private string[] _serialPortAccDenied =
            { "Cannot open the serial port: Access denied", "Serieller Port kann nicht geöffnet werden: Zugriff verweigert" };
        private string[] _stoppingDatalogger = { "Stoping dataloger.. done", "Datenlogger stoppen.. fertig" };
        private string[] _startingDatalogger = { "Starting dataloger.. done", "Datenlogger starten.. fertig" };
        /// <summary>
        /// Shown once serial data has arrived and the watchdog has started; the later watchdog
        /// texts report how it ended.
        /// </summary>
        private string[] _watchdogStarted =
            { "Serial data is avbailable. Watchdog is started!", "Serielle Daten vorhanden. Watchdog ist gestartet!" };
        private string[] _followingFilesCreated =
            { "The following files are created:", "Folgende Dateien werden erstellt:" };
        private string[] _cannotTurnSTMDataoutputOn =
            { "DalraVel Logger output can't be turned on", "DalraVel Logger-Ausgabe kann nicht eingeschaltet werden" };
        private string[] _cannotTurnSTMDataoutputOff =
            { "DalraVel Logger output can't be turned off", "DalraVel Logger-Ausgabe kann nicht ausgeschaltet werden" };
        private string[] _wdtAlarmDataSaved =
            { "Watchdog timeout: the buffer content was saved", "Watchdog-Timeout: Der Pufferinhalt wurde gespeichert" };
        private string[] _wdtAlarmNoData =
            { "Watchdog timeout: no aquisited data", "Watchdog-Timeout: Keine erfassten Daten" };
        /// <summary>
        /// Phrased as a question, so the caller shows it where the user can answer whether to save
        /// the buffer.
        /// </summary>
        private string[] _unsavedData =
            { "Unstored data in the buffer is present.Save now?", "Ungespeicherte Daten im Puffer sind vorhanden. Jetzt speichern ?" };
        /// <summary>
        /// Built by joining string parts around Environment.NewLine, which is "\r\n" on Windows and
        /// "\n" elsewhere, so the resulting text spans two lines. The join runs in the field
        /// initializer, once for each instance, not on every property read.
        /// </summary>
        private string[] _wdtStopDataSaved = { "The buffer content is reached the maximum size without changing state machine." + Environment.NewLine +
                                   "The buffer content was saved as \" " + "DalraVel_UNKNOWN_LOG .. .txt\"",
                                "Der Pufferinhalt hat die maximale Größe erreicht, ohne  Statemachine-Wechsel durchzuführen." + Environment.NewLine +
                                   "Der Puffer Inhalt wurde als \"" + "DalraVel_UNKNOWN_LOG.. .txt\" gespeichert."};
        /// <summary>
        /// Same two-line form as above: the first line gives the cause (buffer at maximum size
        /// without a state-machine change), the second says logging has stopped.
        /// </summary>
        private string[] _wdtStopDataDiscard = {
                                "The buffer content is reached the maximum size without changing state machine." + Environment.NewLine +
                                "Datalogger is stopped.",
                                "Der Pufferinhalt hat die maximale Größe erreicht, ohne  Statemachine-Wechsel durchzuführen." + Environment.NewLine +
                                "Datenlogger ist gestoppt."
                            };
        /// <summary>
        /// Two-line text for a stop caused by no data arriving within the set time, as opposed to
        /// the buffer-size stops around it.
        /// </summary>
        private string[] _wdtStopNoData = {
                               "No data within predefined time is received." + Environment.NewLine +
                               "Datalogger is stopped.",
                               "Keine Daten innerhalb vordefinierter Zeit empfangen." + Environment.NewLine +
                               "Datenlogger ist gestoppt."
                           };
        /// <summary>
        /// Differs from the entry above only in leaving out the state-machine condition from its
        /// first line.
        /// </summary>
        private string[] _wdtStop = {
                        "The buffer content is reached the maximum size." + Environment.NewLine +
                        "Datalogger is stopped.",
                        "Der Pufferinhalt hat die maximale Größe erreicht." + Environment.NewLine +
                        "Datenlogger ist gestoppt."
                    };
        /// <summary>
        /// The receive-error group mirrors the watchdog group: saved buffer, discarded data, and
        /// lost connection each have their own two-line text.
        /// </summary>
        private string[] _rcvErrDataSaved = { "An error occurred while receiving the data." + Environment.NewLine +
                                   "The buffer content was saved as \" " + "DalraVel_UNKNOWN_LOG .. .txt\"",
                                "Beim Empfangen der Daten ist ein Fehler aufgetreten." + Environment.NewLine +
                                   "Der Puffer Inhalt wurde als \"" + "DalraVel_UNKNOWN_LOG.. .txt\" gespeichert."
        };
        private string[] _rcvErrDataDiscard = {
                                "An error occurred while receiving the data." + Environment.NewLine +
                                "Datalogger is stopped.",
                                "Beim Empfangen der Daten ist ein Fehler aufgetreten." + Environment.NewLine +
                                "Datenlogger ist gestoppt."
                            };
        /// <summary>
        /// Worded for a broken connection rather than a receive error, though its property name
        /// keeps the receive-error prefix.
        /// </summary>
        private string[] _rcvErrDataNoData = {
                               "The connection to the DalraVel was interrupted." + Environment.NewLine +
                               "Datalogger is stopped.",
                               "Die Verbindung zum DalraVel wurde unterbrochen." + Environment.NewLine +
                               "Datenlogger ist gestoppt."
                           };
        /// <summary>
        /// Names the /log command-line parameter literally in both languages, since the switch
        /// itself is not translated.
        /// </summary>
        private string[] _cmdLogFileNameWrong = {
            "Logfile not exist. Please check the /log command line parameter",
            "Log-Datei existiert nicht. Bitte den /log Kommandozeileparameter prüfen"
        };
        #endregion

        #region translation get functions

        /// <summary>
        /// Every property follows this pattern: cast _langidx to int, index the array and return
        /// that element. A cast value of 0 gives English, 1 gives German, and any other value
        /// throws IndexOutOfRangeException here on read, not when the language is set.
        /// </summary>
        public string sCaption => _caption[(int)_langidx];
        public string sLanguage => _lang[(int)_langidx];
        /// <summary>
        /// Language names are translated too: with index 1 this returns "Deutsch" and with index 0
        /// it returns "German".
        /// </summary>
        public string sGerman => _german[(int)_langidx];
        public string sEnglish => _english[(int)_langidx];
        public string sEnableLogfiles => _enableLogfiles[(int)_langidx];
        public string sFileManager => _fileManager[(int)_langidx];
        public string sStartTimeMeas => _startTimeMeas[(int)_langidx];
        public string sStartDatalogger => _startDatalogger[(int)_langidx];
        public string sStopDatalogger => _stopDatalogger[(int)_langidx];
        public string sStatus => _status[(int)_langidx];
        public string sChartOpen => _chartOpen[(int)_langidx];
        public string sChartClose => _chartClose[(int)_langidx];
        public string sChartTemperature => _chartTemperature[(int)_langidx];
        public string sActualValues => _actualValues[(int)_langidx];
        public string sWaitForOpenrun => _waitForOpenrun[(int)_langidx];
        public string sCurrent => _current[(int)_langidx];
        public string sSpeed => _speed[(int)_langidx];
        public string sPosition => _position[(int)_langidx];
        public string sTorqueIs => _torqueIs[(int)_langidx];
        public string sTemperature => _temperature[(int)_langidx];
        public string sVoltage => _voltage[(int)_langidx];
        public string sQuality => _quality[(int)_langidx];
        public string sCycles => _cycles[(int)_langidx];
        /// <summary>
        /// From here the properties return status and error messages instead of short labels. Some
        /// have names that differ from their fields, for example mErrCannotOpenDevice reads
        /// _d2xxCannotOpenDevice.
        /// </summary>
        public string mD2xxGetFtdi => _d2xxGetFtdi[(int)_langidx];
        public string mD2xxFTDINotAttached => _d2xxFTDINotAttached[(int)_langidx];
        public string mD2xxDalraVelNotAttached => _d2xxDalraVelNotAttached[(int)_langidx];
        public string mD2xxToManyDalraVelAttached => _d2xxToManyDalraVelAttached[(int)_langidx];
        public string mErrCannotOpenDevice => _d2xxCannotOpenDevice[(int)_langidx];
        public string mErrGetFTDIName => _d2xxGetFTDIName[(int)_langidx];
        public string mErrFTDIDriverWizz => _d2xxFTDIDriverWizz[(int)_langidx];
        public string mErrReadFTDISettings => _d2xxReadFTDISettings[(int)_langidx];
        public string mD2xxDalraVelconnected => _d2xxDalraVelconnected[(int)_langidx];
        public string mD2xxDeviceAttached => _d2xxDeviceAttached[(int)_langidx];
        public string mSerialPortCloseDone => _serialPortCloseDone[(int)_langidx];
        public string mSerialPortOpenDone => _serialPortOpenDone[(int)_langidx];
        public string mSerialPortAllreadyDisconnected => _serialPortAllreadyDisconnected[(int)_langidx];
        public string mSerialPortIoError => _serialPortIoError[(int)_langidx];
        public string mSerialPortAccDenied => _serialPortAccDenied[(int)_langidx];
        public string mStoppingDatalogger => _stoppingDatalogger[(int)_langidx];
        public string mStartingDatalogger => _startingDatalogger[(int)_langidx];
        public string mWatchdogStarted => _watchdogStarted[(int)_langidx];
        public string mFollowingFilesCreated => _followingFilesCreated[(int)_langidx];
        public string mCannotTurnSTMDataoutputOn => _cannotTurnSTMDataoutputOn[(int)_langidx];
        public string mCannotTurnSTMDataoutputOff => _cannotTurnSTMDataoutputOff[(int)_langidx];
        public string mWdtAlarmDataSaved => _wdtAlarmDataSaved[(int)_langidx];
        public string mWdtAlarmNoData => _wdtAlarmNoData[(int)_langidx];
        public string mUnsavedData => _unsavedData[(int)_langidx];
        /// <summary>
        /// Returns the two-line text built in the field initializer, so the caller gets the
        /// embedded line break as is.
        /// </summary>
        public string mWdtStopDataSaved => _wdtStopDataSaved[(int)_langidx];

        public string mWdtStopDataDiscard => _wdtStopDataDiscard[(int)_langidx];
        public string mWdtStopNoData => _wdtStopNoData[(int)_langidx];
        public string mWdtStop => _wdtStop[(int)_langidx];

        public string mRcvErrDataSaved => _rcvErrDataSaved[(int)_langidx];
        public string mRcvErrDataDiscard => _rcvErrDataDiscard[(int)_langidx];
        public string mRcvErrNoData => _rcvErrDataNoData[(int)_langidx];
        /// <summary>
        /// The property name says invalid while the field name says the file name is wrong; both
        /// refer to the same /log text.
        /// </summary>
        public string mCmdLogFileInvalid => _cmdLogFileNameWrong[(int)_langidx];

        #endregion

        /// <summary>
        /// Read and written straight through to _langidx with no checks. A value that cannot index
        /// a two-element array is stored without complaint and only fails on the next text read.
        /// </summary>
        public Language ActiveLanguage
        {
            get => _langidx;
            // No change event is raised, so texts already shown elsewhere keep the old language
            // until they are read from this class again.
            set => _langidx = value;
        }

        /// <summary>
        /// Left at the enum's default value, whose int cast is 0, so texts come from element 0
        /// (English) until ActiveLanguage is set.
        /// </summary>
        private Language _langidx;
    }
}
