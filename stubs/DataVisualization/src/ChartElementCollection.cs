/*
 * A plain stand-in for the Windows Forms Chart control: the chart's lists of areas, series, annotations and legends.
 * A change repaints the chart.
 */
using System.Collections.ObjectModel;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ChartElementCollection<T> : Collection<T>
    {
        private readonly Control _owner;

        internal ChartElementCollection(Control owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Changed();
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            Changed();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed();
        }

        private void Changed()
        {
            if (!_owner.IsHandleCreated)
                return;
            if (_owner.InvokeRequired)
                _owner.BeginInvoke(new MethodInvoker(_owner.Invalidate));
            else
                _owner.Invalidate();
        }
    }
}
