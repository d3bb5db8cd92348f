/*
 * A plain stand-in for the Windows Forms Chart control: a series and its data points.
 */
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Series
    {
        public string Name { get; set; }
        public Color Color { get; set; }
        /// <summary>
        /// Defaults to FastLine, the enum's only member; the real Series defaults to Column.
        /// </summary>
        public SeriesChartType ChartType { get; set; }
        public AxisType YAxisType { get; set; }
        public object Tag { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        public int AddXY(double xValue, double yValue)
        {
            Add(new DataPoint { XValue = xValue, YValues = new[] { yValue } });
            return Count - 1;
        }
    }

    public class DataPoint
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; }
    }
}
