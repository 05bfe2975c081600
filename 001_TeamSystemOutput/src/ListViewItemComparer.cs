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
            // Both items need at least col + 1 subitems.
            returnVal = string.Compare(((ListViewItem) x).SubItems[col].Text, ((ListViewItem) y).SubItems[col].Text);

            if (order == SortOrder.Descending)
            {
                // Negating the result reverses the order for a descending sort.
                returnVal *= -1;
            }
            return returnVal;
        }
    }
}
