using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;

namespace ContentIcons
{
    public class ContIcons
    {
        #region "Constructors and destructor"
        public ContIcons(string settingsFile)
        {
            _settingsFile = settingsFile;

        }
        #endregion

        #region "Public Variables"

        public string XMLVersion
        {
            get
            {
                return _settings?.Version;                
            }

            private set
            {

            }
        }
        public string LastError { get; set; } = string.Empty;
        #endregion "Public Variables"

        #region "Private/Protected functions/procedures"

        private string _settingsFile;
        private Settings _settings;

        #endregion "Private/Protected functions/procedures"

        #region "Public"
        public bool GetIcons(string iconsPath, ImageList il)
        {
            LastError = Environment.NewLine;
            bool err = false;
            if (_settings == null)
            {
                LastError = "Icons XML not read";
                return false;
            }

            _settings.IconsXML.GUI.ForEach(x =>
            {
                string path = Path.Combine(iconsPath, x.Path);
                if (File.Exists(path))
                {
                    try {
                        il.Images.Add("gui:" + x.Index.ToString(), new Bitmap(path));
                    }
                    catch {
                        LastError += string.Format("Error loading icon. May be corrupted ({0}){1}",path, Environment.NewLine);
                        err = true;
                    }
                }
                else
                {
                    LastError += string.Format("Icon file not exist ({0}){1}", path, Environment.NewLine);
                    err = true;
                }
            });

            _settings.IconsXML.Content.ForEach(x =>
            {
                string path = Path.Combine(iconsPath, x.Path);
                if (File.Exists(path))
                {
                    try {
                        il.Images.Add("content:" + x.Index.ToString(), new Bitmap(path));
                    }
                    catch {
                        LastError += string.Format("Error loading icon. May be corrupted ({0}){1}", path, Environment.NewLine);
                        err = true;
                    }
                }
                else
                {
                    LastError += string.Format("Icon file not exist ({0}){1}", path, Environment.NewLine);
                    err = true;
                }
            });

            if (err) return false;
            return true;
        }

        /// <summary>
        /// Gets the element text given its index (or string with index) in the settings file content GUI, if unknown it will return an empty string.
        /// </summary>
        /// <param name="Index">The index.</param>
        /// <returns>A string with the text or a empty string if unknown/don't exist</returns>
        public string GetElementTextGUI(object Index)
        {
            return getElementText(Index, ContentDictionary.GUI);
        }

        /// <summary>
        /// Gets the element text given its index (or string with index) in the settings file content Content, if unknown it will return an empty string.
        /// </summary>
        /// <param name="Index">The index.</param>
        /// <returns>A string with the text or a empty string if unknown/don't exist</returns>
        public string GetElementTextContent(object Index)
        {
            return getElementText(Index, ContentDictionary.Content);
        }

        /// <summary>
        /// Initializes the settings file.
        /// </summary>
        /// <returns></returns>
        public bool InitXML(string xmlversion, string[][] pathsgui, string[][] pathscontent)
        {
            LastError = string.Empty;

            int Index = -1;
            string Path = string.Empty;


            List<Element> gui = new List<Element>();
            foreach (string[] item in pathsgui)
            {
                Index = int.Parse(item[0]);
                Path = item[1];

                Element e = new Element() { Index = Index, Path = Path };
                gui.Add(e);
            }

            List<Element> content = new List<Element>();
            foreach (string[] item in pathscontent)
            {
                Index = int.Parse(item[0]);
                Path = item[1];

                Element e = new Element() { Index = Index, Path = Path };
                content.Add(e);
            }

            IconsXML icons = new IconsXML()
            {
                Content = content,
                GUI = gui
            };

            Settings s = new Settings()
            {
                IconsXML = icons,
                Version = xmlversion
            };
            
          
            XmlSerializer serializer = new XmlSerializer(s.GetType());

            try
            {
                FileInfo finfo = new FileInfo(_settingsFile);
                finfo.Directory.Create();
                TextWriter textWriter = new StreamWriter(_settingsFile);
                serializer.Serialize(textWriter, s);
                textWriter.Close();
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return false;
            }
            

            return true;

        }

        /// <summary>
        /// Initializes the settings file.
        /// </summary>
        /// <returns></returns>
        public bool InitXML()
        {
            LastError = string.Empty;

            Element e;
            List<Element> gui = new List<Element>();
            e = new Element() { Index = 0, Path = @"TreeView\common.png" };
            gui.Add(e);
            e = new Element() { Index = 15, Path = @"TreeView\home.png" };
            gui.Add(e);
           

            List<Element> content = new List<Element>();
            e = new Element() { Index = 1, Path = @"TreeView\settings.png"  }; 
            content.Add(e);
            e = new Element() { Index = 31, Path = @"TreeView\driveprofiles.png" };
            content.Add(e);
            e = new Element() { Index = 9999, Path = @"TreeView\piza.png" };
            content.Add(e);
            e = new Element() { Index = 66, Path = @"TreeView\commissioning.png" };
            content.Add(e);

            IconsXML icons = new IconsXML()
            {
                Content = content,
                GUI = gui
            };

            Settings s = new Settings()
            {
                IconsXML = icons,                
            };


            XmlSerializer serializer = new XmlSerializer(s.GetType());

            try
            {
                FileInfo finfo = new FileInfo(_settingsFile);
                finfo.Directory.Create();
                TextWriter textWriter = new StreamWriter(_settingsFile);
                serializer.Serialize(textWriter, s);
                textWriter.Close();
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return false;
            }


            return true;

        }


        /// <summary>
        /// Reads the XML settings file.
        /// </summary>
        /// <returns></returns>
        public bool ReadXML()
        {
            LastError = string.Empty;
            XmlSerializer serializer = new XmlSerializer(typeof(Settings));

            try
            {
                using (XmlReader reader = XmlReader.Create(_settingsFile))
                {
                    this._settings = (Settings)serializer.Deserialize(reader);
                }

            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return false;
            }

            return true;
        }

        #endregion

        #region "Private"

        private string getElementText(object Index, ContentDictionary cd)
        {
            int idx;

            if (Index.GetType() == typeof(int))
                idx = (int)Index;
            else {
                if (!int.TryParse((string)Index, out idx))
                    return string.Empty;
            }
            

            string text = string.Empty;

            try
            {
                switch (cd)
                {
                    case ContentDictionary.GUI:
                        text = _settings.IconsXML.GUI.FirstOrDefault(x => x.Index.Equals(idx))?.Path;
                        break;
                    case ContentDictionary.Content:
                        text = _settings.IconsXML.Content.FirstOrDefault(x => x.Index.Equals(idx))?.Path;
                        break;
                }

            }
            catch(ArgumentOutOfRangeException)
            {
                text = null;
            }


            if (text != null)
                return text;
            return string.Empty;

        }

        #endregion

    }

    public class Settings
    {
        /// <summary>
        /// Gets or sets the version of the XML file. If this version is different from the XML use XMLVersion public variable.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        public string Version { get; set; }
        /// <summary>
        /// Gets or sets the icons.
        /// </summary>
        /// <value>
        /// The icons.
        /// </value>
        public IconsXML IconsXML { get; set; }

        public Settings()
        {                        
        }
    }



    /// <summary>
    /// IconsXML.
    /// </summary>
    public class IconsXML
    {  
        /// <summary>
        /// Gets or sets the GUI.
        /// </summary>
        /// <value>
        /// The GUI.
        /// </value>
        public List<Element> GUI { get; set; }
        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>
        /// The content.
        /// </value>
        public List<Element> Content { get; set; }        

        /// <summary>
        /// Initializes a new instance of the <see cref="IconsXML"/> class.
        /// </summary>
        public IconsXML()
        {            
        }
        
    }

    /// <summary>
    /// Element.
    /// </summary>
    public class Element
    {
        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        /// <value>
        /// The index.
        /// </value>
        public int Index { get; set; }
        /// <summary>
        /// Gets or sets the path.
        /// </summary>
        /// <value>
        /// The path.
        /// </value>
        public string Path { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Element" /> class.
        /// </summary>
        public Element()
        {

        }

    }
    /// <summary>
    /// Dictionary id for external usage.
    /// </summary>
    enum ContentDictionary
    {
        GUI,
        Content
    }


}
