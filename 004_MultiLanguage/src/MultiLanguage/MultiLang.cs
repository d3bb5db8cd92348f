/*
 * Provides language-dependent UI and message strings from an XML settings file, with an in-memory
 * fallback built from tables the caller supplies. The constructor builds a two-language Settings
 * tree. ReadXML replaces that tree with the deserialized file, and SaveXML writes it back. Both
 * InitXML overloads build a separate tree and write it straight to the file without touching the
 * one in memory, so ReadXML must follow before the new file is used. Lookups pick an Element from
 * the GUI, Content or Messages list by numeric Index or by EnglishTxt key, then return its
 * ForeignTxt entry at the ActiveLanguage position. Failures come back as bool results, LastError
 * text or placeholder strings rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace MultiLanguage
{

    /// <summary>
    /// version 1.17 (10/2013)
    /// 
    /// Changes in version 1.23 (07/2018):
    /// 
    /// -> simplify access to language dependant messages
    /// </summary>
    public class MultiLang
    {
        /// <summary>
        /// Returns the live list held in the settings, so a caller's edits change what SaveXML
        /// writes. It is null if the settings tree has no language data.
        /// </summary>
        public List<Language> LanguagesAvailable        { get { return _settings?.LanguageXML?.AvailableLanguages; } }
        public string XMLVersion                        { get {return _settings?.Version; } private set {} }
        public string LastError                         { get; private set; } = string.Empty;
        /// <summary>
        /// This is a zero-based position into both AvailableLanguages and every Element's
        /// ForeignTxt, not the Language.Index value (100, 101, ...). The setter does no range
        /// check, and SaveXML persists the new value.
        /// </summary>
        public int ActiveLanguage                       {
            get { return _settings.LanguageXML.ActiveLanguage; }
            set { _settings.LanguageXML.ActiveLanguage = value; }
        }
        public string ActiveLanguageTxt                 { 
            get 
            {
                // With ActiveLanguage 1 and the fallback list this yields "de". The
                // null-conditional operators do not guard the list indexer, so an ActiveLanguage
                // outside the list throws ArgumentOutOfRangeException.
                return _settings?.LanguageXML?.AvailableLanguages[_settings.LanguageXML.ActiveLanguage]?.Text;
            } 
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="settingsFile"></param>
        /// <param name="fallback_XMLMessages"></param>
        /// <param name="fallback_XMLMainFormTexts"></param>
        public MultiLang(string settingsFile, string[][] fallback_XMLMessages, string[][] fallback_XMLMainFormTexts)
        {
            // Only the path is stored here; the file is not read until ReadXML.
            this._settingsFile = settingsFile;
            this._settings = new Settings { Version = "fallback" };

            _settings.LanguageXML = new LanguageXML();
            // Positions 0 and 1 in this list line up with ForeignTxt[0] and ForeignTxt[1] of every
            // fallback row.
            _settings.LanguageXML.AvailableLanguages = new List<Language>() {
                new Language() { Index = 100, Text = "en" },
                new Language() { Index = 101, Text = "de"}
            };
            _settings.LanguageXML.ActiveLanguage = 0;
            // Each row needs at least four entries: English key, integer index, then the texts for
            // positions 0 and 1. Example: {"Connect", "2", "Connect", "Verbinden"} becomes Index 2
            // with ForeignTxt ["Connect", "Verbinden"]. A shorter row throws
            // IndexOutOfRangeException and a non-numeric index throws FormatException, and both
            // escape the constructor because ToList runs the query at once.
            _settings.LanguageXML.GUI = (
                    from x in fallback_XMLMainFormTexts
                    select new Element()
                    {
                        EnglishTxt = x[0],
                        Index = int.Parse(x[1]),
                        ForeignTxt = new List<string>() { x[2], x[3] }
                    }).ToList();

            // Same row layout as the GUI table. Content stays null, so GetElementTextContent
            // before a successful ReadXML returns "<idx>" and sets LastError.
            _settings.LanguageXML.Messages = (
                    from x in fallback_XMLMessages
                    select new Element()
                    {
                        EnglishTxt = x[0],
                        Index = int.Parse(x[1]),
                        ForeignTxt = new List<string>() { x[2], x[3] }
                    }
                ).ToList();
        }



        /// <summary>
        /// Create the XML file
        /// </summary>
        /// <param name="xmlversion"></param>
        /// <param name="txtlanguages"></param>
        /// <param name="txtgui"></param>
        /// <param name="txtmsg"></param>
        /// <returns></returns>
        public bool InitXML(string xmlversion, string[][] txtlanguages, string[][] txtgui, string[][] txtmsg)
        {
            // Cleared first so that LastError describes only this call.
            LastError = string.Empty;

            string englishTxt = string.Empty;
            int index = -1;

            List<string> foreignTxt;
            Element element;

            //------------ 
            //-- Sprachen:
            List<Language> language = new List<Language>();
            // Each row is {index, code}. Row order sets the position that ActiveLanguage and
            // ForeignTxt use; the parsed index is only stored. A non-numeric index throws
            // FormatException out of the method, because parsing happens before the try block.
            foreach (var item in txtlanguages)
            {
                index = int.Parse(item[0]);
                string txt = item[1];

                Language l = new Language() { Text = txt, Index = index};
                language.Add(l);
            }

            //------------ 
            //-- Textliste des Mainforms


            List<Element> gui = new List<Element>();
            // Rows are {key, index, text...}, and every column from 2 onward becomes one
            // ForeignTxt entry. Rows may therefore differ in length, and a later lookup at a
            // missing position yields the placeholder.
            foreach (var item in txtgui)
            {

                englishTxt = item[0];
                index = int.Parse(item[1]);
                foreignTxt = new List<string>();
                for (int i = 2; i < item.Length; i++)
                {
                    foreignTxt.Add(item[i]);
                }

                // Zur Elementenliste hinzufügen:
                element = new Element() { EnglishTxt = englishTxt, Index = index, ForeignTxt = foreignTxt };
                gui.Add(element);
            }

            //------------ 
            //-- Meldungsliste
            List<Element> msg = new List<Element>();
            foreach (var item in txtmsg)
            {

                englishTxt = item[0];
                index = int.Parse(item[1]);
                foreignTxt = new List<string>();
                for (int i = 2; i < item.Length; i++)
                {
                    foreignTxt.Add(item[i]);
                }

                // Zur Elementenliste hinzufügen:
                element = new Element() { EnglishTxt = englishTxt, Index = index, ForeignTxt = foreignTxt };
                msg.Add(element);
            }

            // Content does not come from the arguments; it always holds a single Index -1 entry
            // whose English and German slots are empty. GetElementTextContent(-1) therefore gives
            // "<-1>" at positions 0 and 1.
            List<Element> content = new List<Element>();
            element = new Element()
            {
                EnglishTxt = "Example",
                Index = -1,
                ForeignTxt = new List<string>(){ "", "", "Примерь (RU)", "Pruébalo (SP)"}
            };
            content.Add(element);

            //-------------
            //-- create LanguageXML object
            LanguageXML langXMLData = new LanguageXML();
            // The written file always starts with position 0 active.
            langXMLData.ActiveLanguage = 0;
            langXMLData.AvailableLanguages = language;
            langXMLData.GUI = gui;
            langXMLData.Content = content;
            langXMLData.Messages = msg;

            // This tree is only written out and _settings is left as it was, so the new file takes
            // effect only after ReadXML.
            var settings = new Settings();
            settings.LanguageXML = langXMLData;
            settings.Version = xmlversion;

            // ---------- here is the actual writing to XML
            try
            {
                /// make sure the folders are there
                FileInfo fileInfo = new FileInfo(_settingsFile);
                // Creates any missing folders in the path and does nothing when they already
                // exist.
                fileInfo.Directory.Create();

                /// save the changes
                TextWriter writer = new StreamWriter(_settingsFile);
                // The StreamWriter above replaces any existing file, and Close pushes the
                // serialized text to disk.
                XmlSerializer serializer = new XmlSerializer(settings.GetType());
                serializer.Serialize(writer, settings);
                writer.Close();
            }
            catch (Exception ex)
            {
                // Any failure, such as an invalid path or denied access, becomes false with the
                // exception message in LastError.
                LastError = ex.Message;
                return false;
            }
            return true;
        }


        /// <summary>
        /// Create the XML file
        /// </summary>
        /// <returns></returns>
        public bool InitXML()
        {
            // Builds and writes the built-in four-language table set. Unlike the other overload it
            // sets no Version, so after ReadXML of this file XMLVersion is null.
            LastError = string.Empty;

            //------------ 
            //-- General:

            Element element;


            // GUI positions 0 to 3 are English, German, Russian and Spanish. Entries with only two
            // texts, such as Datalogger, Status and Menu, give "<idx>" when Russian or Spanish is
            // active.
            List<Element> gui = new List<Element>();
            //  menu
            element = new Element() { EnglishTxt = "DalraVel Settings", Index = 0, ForeignTxt = new List<string>() { "DalraVel Settings", "DalraVel Einstellungen", "DalraVel Настройки", "DalraVel Ajustes" } };
            gui.Add(element);

            // toolstripMessageLabel
            element = new Element() { EnglishTxt = "DalraVel", Index = 1, ForeignTxt = new List<string>() { "DalraVel", "DalraVel", "DalraVel", "DalraVel" } };
            gui.Add(element);

            // button_connect
            element = new Element() { EnglishTxt = "Connect", Index = 2, ForeignTxt = new List<string>() { "Connect", "Verbinden", "Связать", "Conectar" } };
            gui.Add(element);

            // button_disconnect
            element = new Element() { EnglishTxt = "Disconnect", Index = 3, ForeignTxt = new List<string>() { "Disconnect", "Trennen", "Разъединять", "Desconectar" } };
            gui.Add(element);

            // button_tools
            element = new Element() { EnglishTxt = "Tools", Index = 4, ForeignTxt = new List<string>() { "Tools", "Werkzeuge", "Инструменты", "Instrumentos" } };
            gui.Add(element);

            // button_datalogger
            element = new Element() { EnglishTxt = "Datalogger", Index = 5, ForeignTxt = new List<string>() { "Datalogger", "Datenlogger" } };
            gui.Add(element);

            // button_frimwareupdate
            element = new Element() { EnglishTxt = "Frimware Updater", Index = 6, ForeignTxt = new List<string>() { "Frimware Updater", "Frimware Updater" } };
            gui.Add(element);

            // strip_language
            element = new Element() { EnglishTxt = "Language", Index = 7, ForeignTxt = new List<string>() { "Language", "Sprache", "Язык", "Idioma" } };
            gui.Add(element);

            // strip_status
            element = new Element() { EnglishTxt = "Status", Index = 8, ForeignTxt = new List<string>() { "Status", "Status" } };
            gui.Add(element);

            //  menu
            element = new Element() { EnglishTxt = "Menu", Index = 15, ForeignTxt = new List<string>() { "Menu", "Menu" } };
            gui.Add(element);


            // languages
            element = new Element() { EnglishTxt = "English", Index = 100, ForeignTxt = new List<string>() { "English", "Englisch", "Английский", "Inglés" } };
            // Indices 100 to 103 equal the Language.Index values below. GetElementTextGUI(102)
            // thus yields the name of Russian in the active language, e.g. "Russisch" at position
            // 1.
            gui.Add(element);
            element = new Element() { EnglishTxt = "German", Index = 101, ForeignTxt = new List<string>() { "German", "Deutsch", "Немецкий", "Alemán" } };
            gui.Add(element);
            element = new Element() { EnglishTxt = "Russian", Index = 102, ForeignTxt = new List<string>() { "Russian", "Russisch", "Руский", "Ruso" } };
            gui.Add(element);
            element = new Element() { EnglishTxt = "Spanish", Index = 103, ForeignTxt = new List<string>() { "Spanish", "Spanisch", "Испанский", "Español" } };
            gui.Add(element);

            //------------ 
            //-- Messages:
            List<Element> msg = new List<Element>();

            // Verbindung mit DalraVel kann nicht hergestellt werden.
            element = new Element()
            {
                EnglishTxt = "ErrConnectDalraVel",
                Index = 1000,
                ForeignTxt = new List<string>() { "Cannot connect DalraVel", "Die Verbindung mit DalraVel kann nicht erstellt werden" }
            };
            // Each message has only English and German texts. At positions 2 and 3 the key lookup
            // falls back to the key and the numeric lookup to "<idx>".
            msg.Add(element);

            // DalraVel kann nicht gefunden werden.
            element = new Element()
            {
                EnglishTxt = "ErrFindDalraVel",
                Index = 1001,
                ForeignTxt = new List<string>() { "Cannot find DalraVel", "Die Vrbindung mit DalraVel kann nicht gefunden werden" }
            };
            msg.Add(element);

            // Baudrate kann nicht gesetzt werden.
            element = new Element()
            {
                EnglishTxt = "ErrSetBAUD",
                Index = 1002,
                ForeignTxt = new List<string>() { "Cannot set DalraVel baurate", "DalraVel Baurate kann nicht eingestellt werden" }
            };
            msg.Add(element);

            // DalraVel Datenlogger kann nicht ausgeschaltet werden.
            element = new Element()
            {
                EnglishTxt = "ErrShutOffDatalogger",
                Index = 1003,
                ForeignTxt = new List<string>() { "Cannot turn off DalraVel datalogger", "DalraVel Datenlogger kann nicht ausgeschaltet werden" }
            };
            msg.Add(element);

            // DalraVel Daten können nicht ausgelesen werden
            element = new Element()
            {
                EnglishTxt = "ErrReadDalraVelMenu",
                Index = 1004,
                ForeignTxt = new List<string>() { "Cannot read DalraVel menu", "DalraVel Menu kann nicht ausgelesen werden" }
            };
            msg.Add(element);

            // DalraVel Sprache kann nicht eingestellt werden
            element = new Element()
            {
                EnglishTxt = "ErrSetDalraVelLanguage",
                Index = 1005,
                ForeignTxt = new List<string>() { "Cannot set DalraVel language", "DalraVel Sprache kann nicht umgestellt werden" }
            };
            msg.Add(element);

            // DalraVel Daten können nicht ausgelesen werden
            element = new Element()
            {
                EnglishTxt = "ErrSetDalraVelMenu",
                Index = 1006,
                ForeignTxt = new List<string>() { "Cannot read DalraVel menu", "DalraVel Menu kann nicht gelesen werden" }
            };
            msg.Add(element);

            // Format Fehler: eine der Zeilen in DalraVel-Menukonfiguration enthält fehlende Spalten
            element = new Element()
            {
                EnglishTxt = "ErrVerifyDalraVelMenu",
                Index = 1007,
                ForeignTxt = new List<string>() { "Error in DalraVel menu configuration", "Fehler in der DalraVel-Menükonfiguration" }
            };
            msg.Add(element);

            // DalraVel-Menüdaten findet man nicht im Installations-Ordner
            element = new Element()
            {
                EnglishTxt = "ErrLoadDalraVelMenu",
                Index = 1009,
                ForeignTxt = new List<string>() { "Error loading DalraVel menu", "Fehler beim Laden der DalraVel-Menükonfiguration" }
            };
            // The numbering skips from 1007 to 1009, so a numeric lookup of 1008 finds nothing and
            // returns "<1008>".
            msg.Add(element);

            // XML-Sprachdatei kann nicht gespeichert werden
            element = new Element()
            {
                EnglishTxt = "ErrSaveLangXML",
                Index = 1010,
                ForeignTxt = new List<string>() { "Cannot save language XML file", "XML-Sprachdatei kann nicht gespeichert werden" }
            };
            msg.Add(element);

            // There are menupages that have changed their contents. Do you want to apply this changes?
            element = new Element()
            {
                EnglishTxt = "PageContentChanged",
                Index = 1011,
                ForeignTxt = new List<string>() { "There are menupages whose contents have been changed. Do you want to apply this changes?", "Es gibt Menüseiten, deren Inhalt geändert wurde. Möchten Sie die Änderungen übernehmen?" }
            };
            msg.Add(element);

            // Only the Russian slot is filled, so GetElementTextContent(11) returns "Настройки" at
            // position 2 and "<11>" at the others.
            List<Element> content = new List<Element>();
            element = new Element()
            {
                EnglishTxt = "Settings",
                Index = 11,
                ForeignTxt = new List<string>(){ "", "", "Настройки", ""}
            };
            content.Add(element);

            //------------ 
            //-- Sprachen:
            List<Language> language = new List<Language> {
                new Language() { Text = "en", Index = 100 },
                new Language() { Text = "de", Index = 101 },
                new Language() { Text = "ru", Index = 102 },
                new Language() { Text = "sp", Index = 103 }
            };

            //-------------
            //-- create LanguageXML object
            LanguageXML langXMLData = new LanguageXML();
            langXMLData.ActiveLanguage = 0;
            langXMLData.AvailableLanguages = language;
            langXMLData.GUI = gui;
            langXMLData.Content = content;
            langXMLData.Messages = msg;

            var settings = new Settings();
            settings.LanguageXML = langXMLData;

            // ---------- here is the actual writing to XML
            try
            {
                /// make sure the folders are there
                FileInfo fileInfo = new FileInfo(_settingsFile);
                fileInfo.Directory.Create();

                /// save the changes
                TextWriter writer = new StreamWriter(_settingsFile);
                XmlSerializer serializer = new XmlSerializer(settings.GetType());
                serializer.Serialize(writer, settings);
                writer.Close();
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return false;
            }
            return true;
        }


        /// <summary>
        /// Reads the file
        /// </summary>
        /// <returns></returns>
        public bool ReadXML()
        {
            LastError = string.Empty;

            XmlSerializer serializer = new XmlSerializer(typeof(Settings));
            try
            {
                // XmlReader.Create throws for a missing or unreadable file, and Deserialize throws
                // InvalidOperationException for malformed XML; either way the method returns
                // false.
                using (XmlReader reader = XmlReader.Create(_settingsFile))
                {
                    // _settings is assigned only after deserialization succeeds, so on failure the
                    // previous tree, such as the constructor fallback, stays in use. A file that
                    // lacks a list leaves that property null, and later lookups turn this into
                    // placeholders.
                    _settings = (Settings)serializer.Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Saves the changes from _settings to the XML file
        /// </summary>
        /// <returns></returns>
        public bool SaveXML()
        {
            LastError = string.Empty;
            try
            {

                // Serializing into memory first means a serialization failure throws before the
                // file is opened, and the existing file stays as it was.
                using (MemoryStream ms = new MemoryStream())
                {
                    var writer = new StreamWriter(ms);
                    var serializer = new XmlSerializer(_settings.GetType());
                    serializer.Serialize(writer, _settings);
                    // StreamWriter buffers its output; without Flush the MemoryStream could hold
                    // only part of the XML when it is copied.
                    writer.Flush();
                    // WriteAllBytes creates or overwrites the file but, unlike InitXML, does not
                    // create folders, so a missing directory ends in false.
                    System.IO.File.WriteAllBytes(_settingsFile, ms.ToArray());
                }
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return false;
            }

            return true;
        }


        /// <summary>
        /// Returns text element of queried index.
        /// Returns string '&lt;Index&gt;' in case element does not exist or in case of error.
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        public string GetElementTextGUI(object Index)
        {
            // Accepts an int or a numeric string; a non-numeric string comes back unchanged.
            // Example: after InitXML() and ReadXML with ActiveLanguage 1, the value 2 gives
            // "Verbinden" and 42 gives "<42>".
            return getElementText(Index, LangDictionary.GUI);
        }


        /// <summary>
        /// Returns text element of queried index.
        /// Returns string '&lt;Index&gt;' in case element does not exist or in case of error.
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        public string GetElementTextContent(object Index)
        {
            return getElementText(Index, LangDictionary.Content);
        }


        /// <summary>
        /// Returns text element of queried index.
        /// Returns string '&lt;Index&gt;' in case element does not exist or in case of error.
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        public string GetElementTextMsg(object Index)
        {
            // A string argument binds at compile time to the string overload below, which matches
            // by key. This overload is reached only with an int or a value typed as object.
            return getElementText(Index, LangDictionary.Messages);
        }


        /// <summary>
        /// Returns text element of queried key.
        /// Returns given text in case of error.
        /// </summary>
        /// <param name="EnglishTxt"></param>
        /// <returns></returns>
        public string GetElementTextMsg(string EnglishTxt)
        {
            string txt = string.Empty;

            try
            {
                // The key is compared with EnglishTxt case-sensitively and the first match wins.
                // An unknown key or a null slot returns the key through ??, and an ActiveLanguage
                // past the element's ForeignTxt throws, which the catch also turns into the key.
                // Example: "ErrSetBAUD" gives "DalraVel Baurate kann nicht eingestellt werden" at
                // position 1 and "ErrSetBAUD" at position 2.
                txt = _settings.LanguageXML.Messages.FirstOrDefault(x => x.EnglishTxt.Equals(EnglishTxt))?.ForeignTxt[_settings.LanguageXML.ActiveLanguage] ?? EnglishTxt;
            }
            catch
            {
                txt = EnglishTxt;
            }

            return txt;
        }


        //----------------------
        // Privates
        //----------------------

        private string _settingsFile;
        /// <summary>
        /// Set by the constructor, replaced by ReadXML, and read by every lookup and by SaveXML.
        /// </summary>
        private Settings _settings;

        /// <summary>
        /// Shared lookup behind the three numeric getters. Index must be non-null and either a
        /// boxed int or a string; the type test is exact, so any other type reaches the string cast
        /// and throws before the try block.
        /// </summary>
        private string getElementText(object Index, LangDictionary ld)
        {
            int idx;
            string text = string.Empty;

            if (Index.GetType() == typeof(int))
                // check if idx is an integer
                idx = (int)Index;
            else
                if (!int.TryParse((string)Index, out idx))
                {
                    // if idx is string, return it as it is.
                    return (string)Index;
                }

            // The element is matched by Index and the first match wins. A missing element yields
            // null through ?., and a ForeignTxt with fewer than ActiveLanguage + 1 entries throws
            // ArgumentOutOfRangeException.
            try
            {
                switch (ld)
                {
                    case LangDictionary.GUI:

                        {
                            text = _settings.LanguageXML.GUI.FirstOrDefault(x => x.Index.Equals(idx))?.ForeignTxt[_settings.LanguageXML.ActiveLanguage];
                            break;
                        }
                    case LangDictionary.Content:
                        {
                            text = _settings.LanguageXML.Content.FirstOrDefault(x => x.Index.Equals(idx))?.ForeignTxt[_settings.LanguageXML.ActiveLanguage];
                            break;
                        }
                    case LangDictionary.Messages:
                        {
                            text = _settings.LanguageXML.Messages.FirstOrDefault(x => x.Index.Equals(idx))?.ForeignTxt[_settings.LanguageXML.ActiveLanguage];
                            break;
                        }
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                // A missing language slot is an expected gap and leaves LastError untouched.
                text = null;
            }
            catch (Exception ex)
            {
                // Other failures, such as a null list when the file or the fallback lacks that
                // section, are recorded in LastError. LastError is not cleared on success, so it
                // may still hold text from an earlier call.
                LastError = ex.Message;
                text = null;
            }

            // Empty texts count as missing, so an unfilled slot returns the parsed number in angle
            // brackets, e.g. "<11>".
            if (text != null && text != string.Empty)
                // if text was found, return it
                return text;
            else
                // if textnot found, return the idx
                return string.Format("<{0}>", idx);
        }



    }

    ///////////////////////////////////////////////
    ///////////////////////////////////////////////


    public class Settings
    {
        /// <summary>
        /// Root object for XmlSerializer. XML element names follow the property names, so renaming
        /// a property stops existing files from reading back into it.
        /// </summary>
        public string Version { get; set; }
        public LanguageXML LanguageXML { get; set; }
    }

    public class LanguageXML
    {
        /// <summary>
        /// Stored in the file, so the selected language survives a SaveXML and ReadXML round trip.
        /// </summary>
        public int ActiveLanguage { get; set; }
        public List<Language> AvailableLanguages { get; set; }
        public List<Element> GUI { get; set; }
        public List<Element> Content { get; set; }
        public List<Element> Messages { get; set; }
    }

    public class Language
    {
        /// <summary>
        /// This value is only stored; lookups are driven by the position in AvailableLanguages, not
        /// by it.
        /// </summary>
        public int Index { get; set; }
        public string Text { get; set; }
    }

    public class Element
    {
        /// <summary>
        /// Index is the key for numeric lookups and EnglishTxt is the key for
        /// GetElementTextMsg(string). ForeignTxt holds one text per language position and may hold
        /// fewer than there are languages.
        /// </summary>
        public int Index { get; set; }
        public string EnglishTxt { get; set; }
        public List<string> ForeignTxt { get; set; }
    }

    /// <summary>
    /// Selects which Element list getElementText searches.
    /// </summary>
    internal enum LangDictionary
    {
        GUI, Content, Messages
    }


}
