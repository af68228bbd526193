/*
 * Exercises the editor's local grid through a Harness: binding builds typed columns, navigator
 * clicks append, edit, move and remove rows, export and import round-trip a CSV file, and clearing
 * obeys the dialog answer. Each test owns its Harness in a using block, so the form is disposed
 * even when an assertion fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using Raldevik.Database;
using Xunit;

namespace DataEditorTests
{
    public class LocalTests
    {
        /// <summary>
        /// Button indices handed to harness.Click; changing a value changes which action a test
        /// drives.
        /// </summary>
        const int Append = 6, Remove = 7, EndEdit = 9, First = 0, Last = 5, ClearLocal = 15;

        [Fact]
        public void BindingShowsTypedColumnsInIndexOrderAndNullLeavesNone()
        {
            using (Harness harness = new Harness())
            {
                GridControl grid = harness.Field<GridControl>("gridControl1");
                // Columns follow the table's index order, which puts Active at position 3, where
                // the check box column is expected.
                Assert.Equal(new[] { "Code", "Name", "Price", "Active" }, grid.Columns.Cast<DataGridViewColumn>().Select(column => column.DataPropertyName));
                Assert.Equal(new[] { typeof(int), typeof(string), typeof(double), typeof(bool) }, harness.Table.Columns.Cast<System.Data.DataColumn>().Select(column => column.DataType));
                Assert.IsType<DataGridViewCheckBoxColumn>(grid.Columns[3]);
                // A null Database must remove the columns from both the grid and the backing
                // table, not only the rows.
                harness.Editor.Database = null;
                Assert.Empty(grid.Columns);
                Assert.Empty(harness.Table.Columns);
            }
        }

        [Fact]
        public void NavigatorAppendsEditsMovesAndRemovesRows()
        {
            using (Harness harness = new Harness())
            {
                GridControl grid = harness.Field<GridControl>("gridControl1");
                foreach (string name in new[] { "Apple", "Pear" })
                {
                    harness.Click(Append);
                    // Cell 1 is Name by the binding order above; typing into the editing control
                    // makes the EndEdit click commit through the grid.
                    grid.CurrentCell = grid.CurrentRow.Cells[1];
                    grid.BeginEdit(false);
                    grid.EditingControl.Text = name;
                    harness.Click(EndEdit);
                }
                Assert.Equal(new object[] { "Apple", "Pear" }, harness.Table.Rows.Cast<System.Data.DataRow>().Select(row => row["Name"]));
                // The table is checked at once, but the grid rows are waited for because the grid
                // can refresh later.
                Assert.True(harness.WaitFor(() => grid.Rows.Count == 2));
                harness.Click(First);
                Assert.Equal(0, grid.CurrentRow.Index);
                harness.Click(Last);
                Assert.Equal(1, grid.CurrentRow.Index);
                // Remove acts on the current row, which Last left on Pear, so Apple remains.
                harness.Click(Remove);
                Assert.Equal("Apple", Assert.Single(harness.Table.Rows.Cast<System.Data.DataRow>())["Name"]);
            }
        }

        [Fact]
        public void ExportThenImportKeepsRowsSkipsBadLinesAndEmptyFields()
        {
            using (Harness harness = new Harness())
            {
                string file = Path.GetTempFileName();
                // The second row is null apart from Active, to show that empty fields survive the
                // round trip as DBNull.
                harness.Rows(new object[] { 7, "Apple", 2.5, true }, new object[] { null, null, null, false });
                harness.Call("ExportData", file);
                Assert.Equal(new[] { "Code,Name,Price,Active", "7,Apple,2.5,True", ",,,False" }, File.ReadAllLines(file));
                // A three-field line for a four-column table; the count of 2 afterwards shows it
                // is skipped and that import replaces rows instead of adding to them.
                File.AppendAllText(file, "9,Plum,1\r\n");
                harness.Call("ImportData", file);
                Assert.Equal(2, harness.Table.Rows.Count);
                Assert.Equal(new object[] { 7, "Apple", 2.5, true }, harness.Table.Rows[0].ItemArray);
                Assert.Equal(new object[] { DBNull.Value, DBNull.Value, DBNull.Value, false }, harness.Table.Rows[1].ItemArray);
                File.Delete(file);
            }
        }

        [Fact]
        public void ClearLocalEmptiesTheGridOnlyAfterYes()
        {
            using (Harness harness = new Harness())
            {
                harness.Rows(new object[] { 7, "Apple", 2.5, true });
                // Answer supplies the reply to the confirmation prompt; No must leave the row in
                // place.
                harness.Answer = text => DialogResult.No;
                harness.Click(ClearLocal);
                Assert.Equal(1, harness.Table.Rows.Count);
                harness.Answer = text => DialogResult.Yes;
                harness.Click(ClearLocal);
                Assert.Equal(0, harness.Table.Rows.Count);
                Assert.Equal(0, harness.Field<GridControl>("gridControl1").Rows.Count);
            }
        }

        [Fact]
        public void OwnerIsTheIndicatorsNameOrEmpty()
        {
            // With no Indicator assigned, Owner is an empty string rather than null.
            Database database = new Database(new DevExpress.Xpo.Session());
            Assert.Equal(string.Empty, database.Owner);
            database.Indicator = new Indicator { Name = "Scale" };
            Assert.Equal("Scale", database.Owner);
        }
    }
}
