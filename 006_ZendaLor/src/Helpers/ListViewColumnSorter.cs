/*
 * Sorts the file explorer's list by the text of one column, ascending or descending.
 */
using System.Collections;
using System.Windows.Forms;

namespace ZendaLor.Helpers
{
    public class ListViewColumnSorter : IComparer
    {
        public int SortColumn { get; set; }
        public SortOrder Order { get; set; } = SortOrder.None;

        /// <summary>
        /// Both arguments must be ListViewItem objects with a subitem at index SortColumn. The text
        /// is compared ignoring case under the current culture, so "Apple" and "apple" tie.
        /// </summary>
        public int Compare(object x, object y)
        {
            int result = string.Compare(((ListViewItem)x).SubItems[SortColumn].Text, ((ListViewItem)y).SubItems[SortColumn].Text,
                                        System.StringComparison.CurrentCultureIgnoreCase);
            if (Order == SortOrder.Ascending)
                return result;
            if (Order == SortOrder.Descending)
                return -result;
            // With Order None, every pair counts as equal, so no column ordering is applied.
            return 0;
        }
    }
}
