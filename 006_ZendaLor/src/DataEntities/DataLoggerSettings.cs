/*
 * Holds the logger's persisted settings: the stopwatch background colour, the output folder, and
 * the plot and annotation colours for two motors. Each Color property is marked XmlIgnore and
 * paired with an int property that XmlSerializer writes instead, converting through ARGB on every
 * get and set. The pair shares one XML element name, so the file shows the colour's name while
 * storing a plain integer. Defaults come from property initializers.
 */
using ZendaLor.Managers;
using System.Drawing;
using System.Xml.Serialization;

namespace ZendaLor.DataEntities
{
    /// <summary>
    /// XmlSerializer builds instances through the implicit public parameterless constructor, so the
    /// initializers run first and any element missing from a file keeps its default; adding a
    /// constructor with parameters needs a parameterless one kept beside it.
    /// </summary>
    public class DataLoggerSettings
    {
        // Global DataLogger Settings
        [XmlElement("StopWatchBgColor")]
        public int StopWatchBackColorAsArgb
        {
            // Making significant properties use xml.serialization friendly types
            get { return StopWatchBgColor.ToArgb(); }
            // ToArgb packs alpha, red, green and blue into one int, e.g. Lime is 0xFF00FF00,
            // written as -16711936 because the alpha byte sets the sign bit; FromArgb returns an
            // unnamed colour, so compare loaded colours with ToArgb rather than ==.
            set { StopWatchBgColor = Color.FromArgb(value); }
        }
        /// <summary>
        /// A string serializes as is under its own property name, so it needs no converting pair;
        /// the default is taken from Constants.DalraVelDefDataDir whenever an instance is built.
        /// </summary>
        public string DatalogsOutputDir { get; set; } = Constants.DalraVelDefDataDir;
        
        
        // Motor 1 Plot Settings
        [XmlIgnore]
        public Color M1SeriePosIstColor { get; set; } = Color.Green;
        /// <summary>
        /// The element name comes from this string, not from the int property's name; changing it
        /// means files saved earlier no longer load this value and the default is used.
        /// </summary>
        [XmlElement("M1SeriePosIstColor")]
        public int M1SeriePosIstColorAsArgb
        {
            // Making significant properties use xml.serialization friendly types
            get { return M1SeriePosIstColor.ToArgb(); }
            // Setting the int replaces the Color entirely, alpha included.
            set { M1SeriePosIstColor = Color.FromArgb(value); }
        }

        /// <summary>
        /// Without XmlIgnore the Color property would map to the same element name as its int pair,
        /// and XmlSerializer throws InvalidOperationException when it is constructed for this type.
        /// </summary>
        [XmlIgnore]
        public Color M1SeriePosDemColor { get; set; } = Color.Magenta;
        [XmlElement("M1SeriePosDemColor")]
        public int M1SeriePosDemColorAsArgb
        {
            // Making significant properties use xml.serialization friendly types
            get { return M1SeriePosDemColor.ToArgb(); }
            // An int without alpha bits yields a transparent colour: 255 is 0x000000FF, giving
            // alpha 0, red 0, green 0, blue 255.
            set { M1SeriePosDemColor = Color.FromArgb(value); }
        }

        [XmlIgnore]
        public Color M1SerieCurrentColor { get; set; } = Color.Red;
        [XmlElement("M1SerieCurrentColor")]
        public int M1SerieCurrentColorAsArgb
        {
            // Making significant properties use xml.serialization friendly types
            get { return M1SerieCurrentColor.ToArgb(); }
            // The getter converts the current Color on every read, so serializing writes whatever
            // colour was last assigned.
            set { M1SerieCurrentColor = Color.FromArgb(value); }
        }

        [XmlIgnore]
        public Color M1SerieVistColor { get; set; } = Color.Blue;
        [XmlElement("M1SerieVistColor")]
        public int M1SerieVistColorAsArgb
        {
            // Making significant properties use xml.serialization friendly types
            get { return M1SerieVistColor.ToArgb(); }
            set { M1SerieVistColor = Color.FromArgb(value); }
        }
        [XmlIgnore]
        public Color M1SerieVsollColor { get; set; } = Color.Blue;
        [XmlElement("M1SerieVsollColor")]
        public int M1SerieVsollColorAsArgb
        {
            // Making significant properties use xml.serialization friendly types
            get { return M1SerieVsollColor.ToArgb(); }
            set { M1SerieVsollColor = Color.FromArgb(value); }
        }

        [XmlIgnore]
        public Color M1SerieDistColor { get; set; } = Color.Orange;
        [XmlElement("M1SerieDistColor")]
        public int M1SerieDistColorAsArgb
        {
            // Making significant properties use xml.serialization friendly types
            get { return M1SerieDistColor.ToArgb(); }
            set { M1SerieDistColor = Color.FromArgb(value); }
        }

        [XmlIgnore]
        public Color M1SerieDsollColor { get; set; } = Color.Orange;
        [XmlElement("M1SerieDsollColor")]
        public int M1SerieDsollColorAsArgb
        {
            // Making significant properties use xml.serialization friendly types
            get { return M1SerieDsollColor.ToArgb(); }
            set { M1SerieDsollColor = Color.FromArgb(value); }
        }

        // Motor 2 Plot Settings
        [XmlIgnore]
        public Color M2SeriePosIstColor { get; set; } = Color.DarkGreen;
        /// <summary>
        /// Motor 2 defaults use the Dark variants of the Motor 1 colours for position, demand,
        /// current and V series, and DarkOrange for D.
        /// </summary>
        [XmlElement("M2SeriePosIstColor")]
        public int M2SeriePosIstColorAsArgb
        {
            // Making significant properties use xml.serialization friendly types
            get { return M2SeriePosIstColor.ToArgb(); }
            set { M2SeriePosIstColor = Color.FromArgb(value); }
        }
        [XmlIgnore]
        public Color M2SeriePosDemColor { get; set; } = Color.DarkMagenta;
        [XmlElement("M2SeriePosDemColor")]
        public int M2SeriePosDemColorAsArgb
        {
            // Making significant properties use xml.serialization friendly types
            get { return M2SeriePosDemColor.ToArgb(); }
            set { M2SeriePosDemColor = Color.FromArgb(value); }
        }
        [XmlIgnore]
        public Color M2SerieCurrentColor { get; set; } = Color.DarkRed;
        [XmlElement("M2SerieCurrentColor")]
        public int M2SerieCurrentColorAsArgb
        {
            // Making significant properties use xml.serialization friendly types
            get { return M2SerieCurrentColor.ToArgb(); }
            // Same pattern: the int is only a converter, and the Color property holds the value.
            set { M2SerieCurrentColor = Color.FromArgb(value); }
        }

        [XmlIgnore]
        public Color M2SerieVistColor { get; set; } = Color.DarkBlue;
        [XmlElement("M2SerieVistColor")]
        public int M2SerieVistColorAsArgb
        {
            // Making significant properties use xml.serialization friendly types
            get { return M2SerieVistColor.ToArgb(); }
            set { M2SerieVistColor = Color.FromArgb(value); }
        }
        [XmlIgnore]
        public Color M2SerieVsollColor { get; set; } = Color.DarkBlue;
        [XmlElement("M2SerieVsollColor")]
        public int M2SerieVsollColorAsArgb
        {
            // Making significant properties use xml.serialization friendly types
            get { return M2SerieVsollColor.ToArgb(); }
            set { M2SerieVsollColor = Color.FromArgb(value); }
        }

        [XmlIgnore]
        public Color M2SerieDistColor { get; set; } = Color.DarkOrange;
        [XmlElement("M2SerieDistColor")]
        public int M2SerieDistColorAsArgb
        {
            // Making significant properties use xml.serialization friendly types
            get { return M2SerieDistColor.ToArgb(); }
            // Loading a value here changes M2SerieDistColor directly, since this property has no
            // storage of its own.
            set { M2SerieDistColor = Color.FromArgb(value); }
        }

        [XmlIgnore]
        public Color M2SerieDsollColor { get; set; } = Color.Orange;
        [XmlElement("M2SerieDsollColor")]
        public int M2SerieDsollColorAsArgb
        {
            // Making significant properties use xml.serialization friendly types
            get { return M2SerieDsollColor.ToArgb(); }
            set { M2SerieDsollColor = Color.FromArgb(value); }
        }
        // Annotation Plt Colors
        // Deafault Annotation backcolor F5F5DC beige
        [XmlIgnore]
        public Color M1AnnotColor { get; set; } = (Color)(new ColorConverter()).ConvertFromString("#FFF5F5DC");
        /// <summary>
        /// The hex string in the default above is read as alpha, red, green and blue, two digits
        /// each, so FF gives full opacity and F5, F5, DC give 245, 245, 220.
        /// </summary>
        [XmlElement("M1AnnotColor")]
        public int M1AnnotColorAsArgb
        {
            // Making significant properties use xml.serialization friendly types
            get { return M1AnnotColor.ToArgb(); }
            set { M1AnnotColor = Color.FromArgb(value); }
        }

        // Deafault Annotation backcolor CAE1FF  lightsteelblue
        [XmlIgnore]
        public Color M2AnnotColor { get; set; } = (Color)(new ColorConverter()).ConvertFromString("#FFCAE1FF");
        [XmlElement("M2AnnotColor")]
        public int M2AnnotColorAsArgb
        {
            // Making significant properties use xml.serialization friendly types
            get { return M2AnnotColor.ToArgb(); }
            // The default is read the same way: CA, E1, FF become red 202, green 225, blue 255 at
            // full alpha.
            set { M2AnnotColor = Color.FromArgb(value); }
        }

        // Defauflt Annotation Filter Seconds Path : Orange
        [XmlIgnore]
        public Color M1AnnotFltrColor { get; set; } = (Color)(new ColorConverter()).ConvertFromString("#FFFFA500");
        [XmlElement("M1AnnotFltrColor")]
        public int M1AnnotFltrColorAsArgb
        {
            // Making significant properties use xml.serialization friendly types
            get { return M1AnnotFltrColor.ToArgb(); }
            // The default FFA500 gives red 255, green 165, blue 0 at full opacity.
            set { M1AnnotFltrColor = Color.FromArgb(value); }
        }

        // Defauflt Annotation Filter Seconds Path : DeepSkyBlue
        [XmlIgnore]
        public Color M2AnnotFltrColor { get; set; } 
            = (Color)(new ColorConverter()).ConvertFromString("#FF00BFFF");
        [XmlElement("M2AnnotFltrColor")]
        public int M2AnnotFltrColorAsArgb
        {
            // Making significant properties use xml.serialization friendly types
            get { return M2AnnotFltrColor.ToArgb(); }
            // The default 00BFFF gives red 0, green 191, blue 255 at full opacity.
            set { M2AnnotFltrColor = Color.FromArgb(value); }
        }

        /// <summary>
        /// Backing colour for StopWatchBackColorAsArgb near the top; XmlIgnore keeps it from
        /// clashing with that property's StopWatchBgColor element.
        /// </summary>
        [XmlIgnore]
        public Color StopWatchBgColor { get; set; } = Color.Lime;
}
}
