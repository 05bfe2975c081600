using System.Collections;
using System.Windows.Forms;

namespace TeamSystemOutput
{
    class ListViewItemComparer : IComparer
    {
        private int col;
        private SortOrder order;
    
        public ListViewItemComparer()
        {
            col = 0;
            order = SortOrder.Ascending;
        }
        public ListViewItemComparer(int column, System.Windows.Forms.SortOrder order)
        {
            col = column;
            this.order = order;
        }

        public int Compare(object x, object y)
        {
            int returnVal = -1;

            // This compares the text of the chosen column, using culture-sensitive string.Compare.
            // An item with fewer subitems, such as a filler row of "no results", counts as empty
            // text there.
            ListViewItem.ListViewSubItemCollection a = ((ListViewItem) x).SubItems;
            ListViewItem.ListViewSubItemCollection b = ((ListViewItem) y).SubItems;
            returnVal = string.Compare(col < a.Count ? a[col].Text : "", col < b.Count ? b[col].Text : "");

            if (order == SortOrder.Descending)
            {
                // Negating the result reverses the order for a descending sort.
                returnVal *= -1;
            }
            return returnVal;
        }
    }
}
