/*
 * Defines the shapes DalraVelConfigHelper produces: menu items parsed from configuration lines,
 * monitoring items and the values merged into them, plus the code tables the parsers compare
 * against.
 */
using System;
using System.Drawing;

namespace DalraVel_ConfigurationTool.DataEntities
{
    /// <summary>
    /// Two-character codes read from bytes 3-4 of each line; only Visible sets an item's Visible
    /// flag, and any other text hides it.
    /// </summary>
    public class ElementVisibility
    {
        public const string Visible = "JA";
        public const string Hidden = "NE";
    }

    /// <summary>
    /// Each value equals the line's two-character type code read as hex, so "93" corresponds to
    /// Slider = 0x93.
    /// </summary>
    public enum MiConfigItemType
    {
        Node = 0x90,
        ComboLabel = 0x91,
        ComboItem = 0x92,
        Slider = 0x93,
        Label = 0x94,
        ActionButton = 0x95,
        ToggleOption = 0x96,
        RTAButton = 0x9A,
        MatrixCombo = 0x9B,
        MatrixComboItem = 0x9C,
        MatrixLabel = 0x9D,
        MatrixParameter = 0x9E,
        MatrixToggleOption = 0x9F,
        QRcode = 0x97
    }

    public enum ToggleCodes
    {
        Choice1 = 0xB1,
        Choice2 = 0xB0
    }

    public enum RTACodes
    {
        On = 0xB1,
        Off = 0xB0
    }

    /// <summary>
    /// One parsed menu entry; only the fields for its Type are filled and the rest keep defaults,
    /// e.g. a Node sets just Type, Visible, Index, ParentIdx and Text.
    /// </summary>
    public class MiConfigItem
    {
        public MiConfigItemType Type { get; set; }
        public bool Visible { get; set; }
        public int Index { get; set; }
        public int ParentIdx { get; set; }
        public string Text { get; set; }

        public int ComboDefaultIdx { get; set; }
        public bool IsComboItemSelected { get; set; }

        public int SliderMin { get; set; }
        public int SliderVal { get; set; }
        public int SliderStep { get; set; }
        public int SliderMax { get; set; }
        public string Toggle1Txt { get; set; }
        public string Toggle2Txt { get; set; }
        public int ToggleStateIdx { get; set; }

        public ulong MatrixDisplayMask { get; set; }
        public ulong MatrixValuesMask { get; set; }
        public ulong MatrixDefValsMask { get; set; }

        public string RawValue { get; set; } = string.Empty;
    }

    public class MonitoringItem
    {
        public bool Visible { get; set; }
        public int Index { get; set; }
        public string Text { get; set; }
        public string Value { get; set; }
        public string Unit { get; set; }
        public Color Color { get; set; }
    }

    /// <summary>
    /// Shape of each entry in the JSON dictionary keyed by item index; all three fields are copied
    /// onto the matching MonitoringItem.
    /// </summary>
    internal class MonitoringValue
    {
        public Color Color { get; set; }
        public string Value { get; set; }
        public string Unit { get; set; }
    }

    /// <summary>
    /// Explicit values make Combobox 0, RadioButton 1, Trackbar 5 and CheckComboBox 6.
    /// </summary>
    public enum SavedItemType
    {
        Combobox,
        RadioButton,
        Trackbar = 5,
        CheckComboBox = 6
    }
}
