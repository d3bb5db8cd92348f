/*
 * A plain stand-in for the Windows Forms Chart control: annotations (a callout is painted as its text in a box
 * above its anchor) and legends (kept, not painted).
 */
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public abstract class Annotation
    {
        public object Tag { get; set; }
    }

    public class CalloutAnnotation : Annotation
    {
        public string Text { get; set; }
        public Color BackColor { get; set; }
        public Axis AxisX { get; set; }
        public Axis AxisY { get; set; }
        public double AnchorX { get; set; } = double.NaN;
        public double AnchorY { get; set; } = double.NaN;
    }

    public class Legend
    {
        public string Name { get; set; }
    }
}
