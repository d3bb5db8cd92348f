/*
 * A plain stand-in for the Windows Forms Chart control (Mono ships only an empty shell of it; the renderer is
 * not rebuilt). It keeps the chart areas, series, annotations and legends that the program puts in, and paints
 * each area as a frame with its axes' ranges and titles, each series as a polyline of its points (all series
 * in the first area, on the secondary Y axis when YAxisType says so) and each callout as its text.
 * A left-button drag zooms as the area's cursors allow, a right click resets the zoom (the real control resets
 * with its scroll bar's button, which is not drawn here).
 * No styles, grids, legends, 3D or printing.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control, ISupportInitialize
    {
        private const int AxisMargin = 60, TitleSize = 18, HitRadius = 4;
        private Point? _dragStart;
        private Rectangle _selection;

        public Chart()
        {
            ChartAreas = new ChartElementCollection<ChartArea>(this);
            Series = new ChartElementCollection<Series>(this);
            Annotations = new ChartElementCollection<Annotation>(this);
            Legends = new ChartElementCollection<Legend>(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
        }

        public ChartElementCollection<ChartArea> ChartAreas { get; }
        public ChartElementCollection<Series> Series { get; }
        public ChartElementCollection<Annotation> Annotations { get; }
        public ChartElementCollection<Legend> Legends { get; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Finds only axis titles and data points; anything else gives Nothing, where the real
        /// chart also reports plot areas, gridlines, legends and other elements. A data point
        /// counts within HitRadius (4 pixels) and is searched in the first area only.
        /// </summary>
        public HitTestResult HitTest(int x, int y)
        {
            return HitTest(x, y, null);
        }

        public HitTestResult HitTest(int x, int y, ChartElementType requestedElement)
        {
            return HitTest(x, y, (ChartElementType?)requestedElement);
        }

        private HitTestResult HitTest(int x, int y, ChartElementType? requested)
        {
            if (requested == null || requested == ChartElementType.AxisTitle)
                foreach (var axis in ChartAreas.SelectMany(a => a.Axes))
                    if (axis.TitleBox.Contains(x, y))
                        return new HitTestResult { ChartElementType = ChartElementType.AxisTitle, Axis = axis };
            // PointIndex stays 0 when no point is hit, where the real HitTestResult gives -1.
            var result = new HitTestResult();
            var area = ChartAreas.FirstOrDefault();
            if (area == null || !area.Plot.Contains(x, y) || requested != null && requested != ChartElementType.DataPoint)
                return result;
            double nearest = HitRadius * HitRadius;
            foreach (var series in Series)
            {
                var axisY = series.YAxisType == AxisType.Secondary ? area.AxisY2 : area.AxisY;
                for (int i = 0; i < series.Points.Count; i++)
                {
                    double dx = area.AxisX.ToPixel(series.Points[i].XValue) - x, dy = axisY.ToPixel(series.Points[i].YValues[0]) - y;
                    if (dx * dx + dy * dy > nearest)
                        continue;
                    nearest = dx * dx + dy * dy;
                    result = new HitTestResult { ChartElementType = ChartElementType.DataPoint, Axis = axisY, Series = series, PointIndex = i };
                }
            }
            return result;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int i = 0; i < ChartAreas.Count; i++)
            {
                var bounds = new Rectangle(0, Height * i / ChartAreas.Count, Width, Height / ChartAreas.Count);
                PaintArea(e.Graphics, ChartAreas[i], bounds, i == 0 ? Series.ToList() : new List<Series>());
            }
            foreach (var callout in Annotations.OfType<CalloutAnnotation>())
                PaintCallout(e.Graphics, callout);
            if (_dragStart != null)
                e.Graphics.DrawRectangle(Pens.Gray, _selection);
        }

        private void PaintArea(Graphics g, ChartArea area, Rectangle bounds, List<Series> series)
        {
            var onY2 = series.Where(s => s.YAxisType == AxisType.Secondary).ToList();
            var onY = series.Except(onY2).ToList();
            bool showY2 = area.AxisY2.Shows(onY2.Count > 0);
            var plot = Rectangle.FromLTRB(bounds.Left + AxisMargin, bounds.Top + 10, bounds.Right - (showY2 ? AxisMargin : 15), bounds.Bottom - 2 * TitleSize - 4);
            area.Plot = plot;
            area.AxisX.Place(series.SelectMany(s => s.Points).Select(p => p.XValue), plot.Left, plot.Right);
            area.AxisY.Place(onY.SelectMany(s => s.Points).Select(p => p.YValues[0]), plot.Bottom, plot.Top);
            area.AxisY2.Place(onY2.SelectMany(s => s.Points).Select(p => p.YValues[0]), plot.Bottom, plot.Top);
            if (plot.Width < 2 || plot.Height < 2)
                return;
            g.DrawRectangle(Pens.Black, plot);
            PaintAxis(g, area.AxisX, series.Count > 0, plot, bounds);
            PaintAxis(g, area.AxisY, onY.Count > 0, plot, bounds);
            PaintAxis(g, area.AxisY2, onY2.Count > 0, plot, bounds);

            var clip = g.Clip;
            g.SetClip(plot);
            foreach (var s in series)
            {
                var axisY = s.YAxisType == AxisType.Secondary ? area.AxisY2 : area.AxisY;
                var line = s.Points.Where(p => !double.IsNaN(p.YValues[0]))
                    .Select(p => new PointF(area.AxisX.ToPixel(p.XValue), axisY.ToPixel(p.YValues[0]))).ToArray();
                if (line.Length > 1)
                    using (var pen = new Pen(s.Color.IsEmpty ? ForeColor : s.Color))
                        g.DrawLines(pen, line);
            }
            g.Clip = clip;
        }

        // The axis' range as its two end values, and its title (upright beside the Y axes, under the X axis).
        private void PaintAxis(Graphics g, Axis axis, bool used, Rectangle plot, Rectangle bounds)
        {
            axis.TitleBox = RectangleF.Empty;
            if (!axis.Shows(used))
                return;
            var format = new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            string lo = axis.Lo.ToString("G4"), hi = axis.Hi.ToString("G4");
            RectangleF title;
            if (axis.AxisName == AxisName.X)
            {
                g.DrawString(lo, Font, Brushes.Black, new RectangleF(plot.Left - AxisMargin / 2, plot.Bottom + 2, AxisMargin, TitleSize), format);
                g.DrawString(hi, Font, Brushes.Black, new RectangleF(plot.Right - AxisMargin / 2, plot.Bottom + 2, AxisMargin, TitleSize), format);
                title = new RectangleF(plot.Left, plot.Bottom + TitleSize + 2, plot.Width, TitleSize);
            }
            else
            {
                bool left = axis.AxisName == AxisName.Y;
                float x = left ? bounds.Left + TitleSize : plot.Right + 2;
                format.Alignment = left ? StringAlignment.Far : StringAlignment.Near;
                g.DrawString(hi, Font, Brushes.Black, new RectangleF(x, plot.Top - TitleSize / 2, AxisMargin - TitleSize - 2, TitleSize), format);
                g.DrawString(lo, Font, Brushes.Black, new RectangleF(x, plot.Bottom - TitleSize / 2, AxisMargin - TitleSize - 2, TitleSize), format);
                title = new RectangleF(left ? bounds.Left : bounds.Right - TitleSize, plot.Top, TitleSize, plot.Height);
            }
            if (string.IsNullOrEmpty(axis.Title))
                return;
            axis.TitleBox = title;
            format.Alignment = StringAlignment.Center;
            var state = g.Save();
            if (axis.AxisName != AxisName.X)
            {
                g.TranslateTransform(title.Left, title.Bottom);
                g.RotateTransform(-90);
                title = new RectangleF(0, 0, title.Height, title.Width);
            }
            g.DrawString(axis.Title, Font, Brushes.Black, title, format);
            g.Restore(state);
        }

        private void PaintCallout(Graphics g, CalloutAnnotation callout)
        {
            if (callout.AxisX == null || callout.AxisY == null || string.IsNullOrEmpty(callout.Text))
                return;
            var anchor = new PointF(callout.AxisX.ToPixel(callout.AnchorX), callout.AxisY.ToPixel(callout.AnchorY));
            if (!ChartAreas.Any(a => a.Plot.Contains(Point.Round(anchor))))
                return;
            var size = g.MeasureString(callout.Text, Font);
            var box = new RectangleF(anchor.X, anchor.Y - size.Height - 10, size.Width, size.Height);
            if (!callout.BackColor.IsEmpty)
                using (var brush = new SolidBrush(callout.BackColor))
                    g.FillRectangle(brush, box);
            g.DrawRectangle(Pens.Gray, box.X, box.Y, box.Width, box.Height);
            g.DrawLine(Pens.Gray, anchor, new PointF(box.Left, box.Bottom));
            g.DrawString(callout.Text, Font, Brushes.Black, box.Location);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            var area = ChartAreas.FirstOrDefault(a => a.Plot.Contains(e.Location));
            if (area == null)
                return;
            if (e.Button == MouseButtons.Left)
            {
                _dragStart = e.Location;
                _selection = Rectangle.Empty;
            }
            else if (e.Button == MouseButtons.Right)
            {
                foreach (var axis in area.Axes)
                    axis.ScaleView.Reset();
                Invalidate();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_dragStart is Point start)
            {
                _selection = Rectangle.FromLTRB(Math.Min(start.X, e.X), Math.Min(start.Y, e.Y), Math.Max(start.X, e.X), Math.Max(start.Y, e.Y));
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!(_dragStart is Point start))
                return;
            _dragStart = null;
            var area = ChartAreas.FirstOrDefault(a => a.Plot.Contains(start));
            // The zoom happens at once and no SelectionRangeChanged or AxisViewChanged event is
            // raised, unlike the real chart, which raises both after a user selection; a drag of
            // HitRadius pixels or less zooms nothing.
            if (area != null && _selection.Width > HitRadius)
                area.CursorX.Select(area.AxisX, _selection.Left, _selection.Right);
            if (area != null && _selection.Height > HitRadius)
                area.CursorY.Select(area.CursorY.AxisType == AxisType.Secondary ? area.AxisY2 : area.AxisY, _selection.Bottom, _selection.Top);
            Invalidate();
        }
    }

    public class HitTestResult
    {
        public ChartElementType ChartElementType { get; set; }
        public Axis Axis { get; set; }
        public Series Series { get; set; }
        public int PointIndex { get; set; }
    }
}
