/*
 * A plain stand-in for the Windows Forms Chart control: the enumerations, with the members that the program uses.
 */
namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { FastLine }

    public enum AxisType { Primary, Secondary }

    public enum AxisEnabled { Auto, True, False }

    public enum AxisName { X, Y, Y2 }

    public enum ChartElementType { Nothing, DataPoint, AxisTitle }
}
