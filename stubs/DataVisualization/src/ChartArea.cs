/*
 * A plain stand-in for the Windows Forms Chart control: a chart area with its axes and its two cursors.
 * An axis spans Minimum..Maximum where they are set, else the range of its data (from zero when
 * IsStartedFromZero), or the zoomed view when zoomed. A cursor with IsUserSelectionEnabled zooms its
 * axis to the range that the mouse selects (for CursorY, the Y axis that AxisType names).
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ChartArea
    {
        public ChartArea(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
        public Axis AxisX { get; } = new Axis(AxisName.X);
        public Axis AxisY { get; } = new Axis(AxisName.Y);
        public Axis AxisY2 { get; } = new Axis(AxisName.Y2);
        public Cursor CursorX { get; } = new Cursor();
        public Cursor CursorY { get; } = new Cursor();

        // The plot rectangle of the last paint.
        internal Rectangle Plot { get; set; }
        internal Axis[] Axes => new[] { AxisX, AxisY, AxisY2 };
    }

    public class Axis
    {
        internal Axis(AxisName name)
        {
            AxisName = name;
            ScaleView = new AxisScaleView(this);
        }

        public AxisName AxisName { get; }
        public string Title { get; set; }
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public double Interval { get; set; }
        public AxisEnabled Enabled { get; set; }
        public bool IsStartedFromZero { get; set; } = true;
        public Grid MajorGrid { get; } = new Grid();
        public AxisScaleView ScaleView { get; }

        // The range and the pixels it spans at the last paint, and where its title stood.
        internal double Lo { get; private set; } = double.NaN;
        internal double Hi { get; private set; } = double.NaN;
        private float _from, _to;
        internal RectangleF TitleBox { get; set; }

        internal bool Shows(bool used)
        {
            return Enabled == AxisEnabled.True || Enabled == AxisEnabled.Auto && used;
        }

        internal void Place(IEnumerable<double> values, float from, float to)
        {
            double lo = Minimum, hi = Maximum;
            if (double.IsNaN(lo) || double.IsNaN(hi))
            {
                var data = values.Where(v => !double.IsNaN(v)).DefaultIfEmpty(0).ToList();
                if (double.IsNaN(lo)) lo = IsStartedFromZero ? Math.Min(0, data.Min()) : data.Min();
                if (double.IsNaN(hi)) hi = IsStartedFromZero ? Math.Max(0, data.Max()) : data.Max();
            }
            if (ScaleView.IsZoomed)
            {
                lo = ScaleView.ViewMinimum;
                hi = ScaleView.ViewMaximum;
            }
            if (hi <= lo) hi = lo + 1;
            Lo = lo;
            Hi = hi;
            _from = from;
            _to = to;
        }

        internal float ToPixel(double value)
        {
            return (float)Math.Max(-1e6, Math.Min(1e6, _from + (value - Lo) * (_to - _from) / (Hi - Lo)));
        }

        internal double FromPixel(float pixel)
        {
            return Lo + (pixel - _from) * (Hi - Lo) / (_to - _from);
        }
    }

    public class AxisScaleView
    {
        private readonly Axis _axis;
        private double _start, _end;

        internal AxisScaleView(Axis axis)
        {
            _axis = axis;
        }

        public bool Zoomable { get; set; } = true;
        public bool IsZoomed { get; private set; }
        public double ViewMinimum => IsZoomed ? _start : _axis.Lo;
        public double ViewMaximum => IsZoomed ? _end : _axis.Hi;

        public void Zoom(double viewStart, double viewEnd)
        {
            _start = viewStart;
            _end = viewEnd;
            IsZoomed = true;
        }

        internal void Reset()
        {
            IsZoomed = false;
        }
    }

    public class Grid
    {
        public bool Enabled { get; set; } = true;
        public Color LineColor { get; set; }
    }

    public class Cursor
    {
        public bool IsUserSelectionEnabled { get; set; }
        public double Interval { get; set; }
        public AxisType AxisType { get; set; }

        // Zooms the axis to the values between two pixels, rounded to Interval when one is set.
        internal void Select(Axis axis, float from, float to)
        {
            if (!IsUserSelectionEnabled || !axis.ScaleView.Zoomable)
                return;
            double a = Snap(axis.FromPixel(from)), b = Snap(axis.FromPixel(to));
            if (b > a)
                axis.ScaleView.Zoom(a, b);
        }

        private double Snap(double value)
        {
            return Interval > 0 ? Math.Round(value / Interval) * Interval : value;
        }
    }
}
