// Stand-in for Telerik UI for WinForms (Telerik.WinControls.UI), which no registry here serves.
// Plain Windows Forms controls with only the members that dummyReader calls.
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>A tab control; its pages are RadPageViewPage.</summary>
    public class RadPageView : TabControl
    {
    }

    public class RadPageViewPage : TabPage
    {
    }

    public class RadButton : Button
    {
    }

    public class RadGroupBox : GroupBox
    {
    }

    /// <summary>
    /// An editable grid whose Rows count only the real rows, not the empty row kept for new entries.
    /// </summary>
    public class RadGridView : DataGridView
    {
        public RadGridView()
        {
            Rows = new GridViewRowCollection(this);
        }

        public new GridViewRowCollection Rows { get; private set; }

        public class GridViewRowCollection
        {
            private readonly RadGridView grid;

            internal GridViewRowCollection(RadGridView grid)
            {
                this.grid = grid;
            }

            public int Count
            {
                get { return grid.NewRowIndex < 0 ? grid.RowCount : grid.RowCount - 1; }
            }

            public DataGridViewRow this[int index]
            {
                get { return grid.BaseRows[index]; }
            }

            public DataGridViewRow AddNew()
            {
                return grid.BaseRows[grid.BaseRows.Add()];
            }
        }

        private DataGridViewRowCollection BaseRows
        {
            get { return base.Rows; }
        }
    }
}
