/*
 * Exercises the program's dialogs against the test database: when the CRUD editor writes its
 * changes, the matrix Save with nothing chosen, the overview grid for one node or for a whole
 * project, and the About box and parallel-coordinates window opened from the main form's menu.
 * Each test seeds rows with Sql, opens a form, acts on its controls, and then checks the grid or
 * counts rows through Sql.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PJMTool.Tests
{
    public class DialogTests : TestBase
    {
        [Fact]
        public void CrudSavesAddedAndRenamedRowsOnCloseAndDeletesAtOnce()
        {
            Sql("INSERT INTO Role (Name) VALUES ('Clerk'), ('Manager')");
            CRUD crud = new CRUD("Role", "Role");
            crud.Show();
            DataGridView grid = Field<DataGridView>(crud, "dataGridViewDimensions");
            Assert.False(grid.Columns["Id"].Visible);
            DataTable table = (DataTable)grid.DataSource;
            // Deleting a row of the grid's table reaches the database at once: the two roles
            // become one before any save.
            table.Rows[1].Delete();
            Assert.Equal(1L, Sql("SELECT COUNT(*) FROM Role"));
            // An open edit and a newly added row are not written yet, so the count stays at 1
            // until the form closes.
            DataRowView renamed = table.DefaultView[0];
            renamed.BeginEdit();
            renamed["Name"] = "Head";
            table.Rows.Add(null, "Auditor");
            Assert.Equal(1L, Sql("SELECT COUNT(*) FROM Role"));
            crud.Close();
            // After Close, Clerk (Id 1) is renamed Head and Auditor follows it by Id; the deleted
            // Manager is gone.
            Assert.Equal("Head,Auditor", Sql("SELECT group_concat(Name) FROM (SELECT Name FROM Role ORDER BY Id)"));
        }

        [Fact]
        public void MatrixSaveWithEmptySelectionWritesNothing()
        {
            Matrix matrix = new Matrix("0.1", "");
            matrix.Show();
            // The test expects Save to throw NullReferenceException here, and the count below
            // checks that no row reached BSC_Overview.
            Assert.Throws<NullReferenceException>(() => Click(matrix, "Save"));
            Assert.Equal(0L, Sql("SELECT COUNT(*) FROM BSC_Overview"));
        }

        [Fact]
        public void OverviewShowsNodeRowsOrEveryRowOfTheProject()
        {
            Lookups();
            string project = pjmForm.PGuid.ToString();
            // Rows of this project for nodes 0.1 and 1.1, and one row of another project; in the
            // first, role 1, goal 2 and key figure 3 must show as Role1, Goal2 and Key_Figure3,
            // and dimension list '3' as an X under Dimension3.
            Sql("INSERT INTO BSC_Overview VALUES (null, @p0, '0.1', 1, 2, 3, '1', '2', '3'), (null, @p0, '1.1', 3, 2, 1, '5', '6', ''), (null, 'other', '0.1', 1, 1, 1, '', '', '')", project);
            OverviewMatrix node = new OverviewMatrix("BSC_Overview", "0.1");
            node.Show();
            node.hideColumns();
            DataGridView grid = Field<DataGridView>(node, "dataGridViewDimensions");
            Assert.Equal(1, grid.Rows.Count);
            Assert.False(grid.Columns["ID"].Visible);
            Assert.False(grid.Columns["Project ID"].Visible);
            Assert.Equal(new object[] { "Role1", "Goal2", "Key_Figure3", "X" },
                new[] { "Responsible Instance", "Goal", "Key figure", "Dimension3" }.Select(c => grid.Rows[0].Cells[c].Value));

            // An empty node number shows both rows of this project and leaves out the other
            // project's row.
            OverviewMatrix all = new OverviewMatrix("BSC_Overview", "");
            all.Show();
            Assert.Equal(new[] { "0.1", "1.1" }, Field<DataGridView>(all, "dataGridViewDimensions").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Nr."].Value));

            // A second load after the form's own, and rows whose role or dimension was deleted
            Sql("DELETE FROM Role WHERE Id = 1");
            Sql("DELETE FROM Dimension WHERE Id = 3");
            // loadAllData is run again after role 1 and dimension 3 are deleted: the first row's
            // role reads as an empty string and no X remains.
            DataRow first = all.loadAllData().Rows[0];
            Assert.Equal("", first["Responsible Instance"]);
            Assert.DoesNotContain("X", first.ItemArray);
        }

        [Fact]
        public void InfoShowsAssemblyAttributesAndParallelCoordinatesOpens()
        {
            pjmForm form = new pjmForm();
            form.Show();
            string[] labels = null;
            WithDialogs(() => Field<ToolStripMenuItem>(form, "infoToolStripMenuItem").PerformClick(), about =>
            {
                labels = Find<Control>(about).Select(c => c.Text).ToArray();
                Click(about, "OK");
            });
            Assert.Contains("Version 1.0.0.0", labels);
            Assert.Contains("Copyright © PJMTool", labels);
            Assert.Contains(labels, l => l.StartsWith("Performance indexes"));

            Form opened = null;
            // The second show item must open a ParallelCoordinates window, which the handler
            // closes at once.
            WithDialogs(() => Field<ToolStripMenuItem>(form, "showToolStripMenuItem1").PerformClick(), parallel => { opened = parallel; parallel.Close(); });
            Assert.IsType<ParallelCoordinates>(opened);
        }
    }
}
