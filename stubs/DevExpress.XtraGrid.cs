// Replacement for DevExpress.XtraGrid, which no registry serves: GridControl is a DataGridView that
// shows and edits its DataSource, and GridView works on that grid. Only the members DataEditor calls.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraGrid
{
    public class GridControl : DataGridView
    {
        public GridControl()
        {
            // As in the grid it replaces, rows are added through the navigator, not a blank last row.
            AllowUserToAddRows = false;
        }

        public Views.Base.BaseView MainView { get; set; }

        public List<Views.Base.BaseView> ViewCollection { get; } = new List<Views.Base.BaseView>();

        internal CurrencyManager BoundRows
        {
            get { return DataSource == null ? null : (CurrencyManager)BindingContext[DataSource]; }
        }

        /// <summary>
        /// Mono's DataView reports a row made by AddNew as added a second time when it is committed,
        /// and DataGridView then shows it twice; re-reading the table before painting drops the copy.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            CurrencyManager rows = BoundRows;
            if (rows != null && Rows.Count > rows.Count)
            {
                rows.Refresh();
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// Re-reads the bound table, so rows changed behind the grid's back are shown.
        /// </summary>
        public void RefreshDataSource()
        {
            BoundRows?.Refresh();
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        public GridControl GridControl { get; set; }

        public string Name { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView : Base.BaseView
    {
        public GridOptionsView OptionsView { get; } = new GridOptionsView();

        public DataGridViewColumnCollection Columns
        {
            get { return GridControl.Columns; }
        }

        /// <summary>
        /// Commits the value in the open cell editor to the current row.
        /// </summary>
        public void PostEditor()
        {
            GridControl.EndEdit();
        }

        /// <summary>
        /// Commits the current row to the bound table.
        /// </summary>
        public void UpdateCurrentRow()
        {
            GridControl.BoundRows?.EndCurrentEdit();
        }
    }

    public class GridOptionsView
    {
        public bool ColumnAutoWidth { get; set; }
    }
}
