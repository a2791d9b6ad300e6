/*
 * Drives the main form through its menus, tree and diagram: loading a BPMN file into a tree of
 * numbered nodes, selecting shapes by clicking the picture, zooming on resize, and entering,
 * editing, deleting and exporting performance-index rows in BSC_Overview. Helpers open and show
 * the form, load a file through the load menu, and print the tree as one string with each node's
 * internal id, so a single compare checks its whole shape. WithRows builds the state the grid
 * tests share: lookups, the loaded Pools.bpmn, two stored rows for node 0.1.2, and that node
 * selected.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace PJMTool.Tests
{
    public class MainFormTests : TestBase
    {
        static readonly string model = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pools.bpmn");

        static pjmForm Open()
        {
            pjmForm form = new pjmForm();
            form.Show();
            // DoEvents processes the messages queued by Show before the test reads sizes or
            // images.
            Application.DoEvents();
            return form;
        }

        static ToolStripMenuItem Item(pjmForm form, string name)
        {
            return Field<ToolStripMenuItem>(form, name);
        }

        static void Load(pjmForm form, string path, params Action<Form>[] more)
        {
            // FileName(path) comes first among the dialog handlers, then any from more, such as
            // one for a message box that follows.
            WithDialogs(() => Item(form, "ladenToolStripMenuItem").PerformClick(), new[] { FileName(path) }.Concat(more).ToArray());
        }

        static string Tree(TreeNodeCollection nodes)
        {
            // Each node prints as Text[INTERNAL_ID] with its children in parentheses, siblings
            // joined by commas, e.g. Lane 1[0.1](Check order[0.1.1],Approve order[0.1.2]); every
            // node's Tag must be an IdObject or the cast throws.
            return string.Join(",", nodes.Cast<TreeNode>().Select(n => n.Text + "[" + ((IdObject)n.Tag).INTERNAL_ID + "]"
                + (n.Nodes.Count > 0 ? "(" + Tree(n.Nodes) + ")" : "")));
        }

        /// <summary>
        /// A node of Pools.bpmn with two rows: one in dimensions 1 and 2, one in none.
        /// </summary>
        pjmForm WithRows(out DataGridView grid)
        {
            Lookups();
            pjmForm form = Open();
            Load(form, model);
            // Row one: node 0.1.2 with role, goal and key figure 2, value '2,5', target '3' and
            // dimensions '1,2'; row two uses id 1 for all three and has an empty dimension list.
            Sql("INSERT INTO BSC_Overview VALUES (null, @p0, '0.1.2', 2, 2, 2, '2,5', '3', '1,2')", pjmForm.PGuid.ToString());
            Sql("INSERT INTO BSC_Overview VALUES (null, @p0, '0.1.2', 1, 1, 1, '1', '2', '')", pjmForm.PGuid.ToString());
            TreeView tree = Field<TreeView>(form, "treeViewLayers");
            // Pool A, Lane 1, Approve order, whose id is 0.1.2; selecting it after the inserts
            // fills the KPI grid with both rows.
            tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[1];
            grid = Field<DataGridView>(form, "dataGridViewKPI");
            return form;
        }

        [Fact]
        public void StartShowsMenusAndSetupHidesExport()
        {
            pjmForm form = Open();
            // A fresh form shows three top menus, Performance Index stays disabled until a model
            // is loaded, and both exports are available.
            Assert.Equal(new[] { "Project", "Performance Index", "About" }, Field<MenuStrip>(form, "menuStripProjekt").Items.Cast<ToolStripItem>().Select(i => i.Text));
            Assert.False(Item(form, "performanceIndexToolStripMenuItem").Enabled);
            Assert.True(Item(form, "exportToExcelToolStripMenuItem").Available);
            Assert.True(Item(form, "exportToCSVToolStripMenuItem").Available);

            // A Setup row of 100 hides both exports in a form built afterwards, checked here
            // without showing that form.
            Sql("INSERT INTO Setup VALUES (100)");
            form = new pjmForm();
            Assert.False(Item(form, "exportToExcelToolStripMenuItem").Available);
            Assert.False(Item(form, "exportToCSVToolStripMenuItem").Available);
        }

        [Fact]
        public void LoadBuildsTreeWithUniqueIds()
        {
            pjmForm form = Open();
            Load(form, model);
            TreeView tree = Field<TreeView>(form, "treeViewLayers");
            // Ids follow position: pools count from 0, lanes and tasks from 1 below them, so Pool
            // B's third lane is 1.3, and a lane with no tasks (Archive) has no children.
            Assert.Equal("Pool A[0](Lane 1[0.1](Check order[0.1.1],Approve order[0.1.2]),Lane 2[0.2](Ship order[0.2.1])),"
                + "Pool B[1](Billing[1.1](Write bill[1.1.1],Send bill[1.1.2]),Payment[1.2](Book payment[1.2.1]),Archive[1.3])", Tree(tree.Nodes));
            // REAL_ID keeps the element id from the file: TaskB2 for Send bill, at Pool B,
            // Billing, second task.
            Assert.Equal("TaskB2", ((IdObject)tree.Nodes[1].Nodes[0].Nodes[1].Tag).REAL_ID);
            Assert.NotNull(Field<PictureBox>(form, "pictureBoxService").Image);
            Assert.True(Item(form, "performanceIndexToolStripMenuItem").Enabled);
            // While a model is open, Load is disabled and Performance Index enabled.
            Assert.False(Item(form, "ladenToolStripMenuItem").Enabled);
            Guid project = pjmForm.PGuid;
            // PGuid is static; after Close and a new load of the same file it must hold the same
            // project Guid.
            Item(form, "closeToolStripMenuItem").PerformClick();
            Load(form, model);
            Assert.Equal(project, pjmForm.PGuid);
        }

        [Fact]
        public void LoadWithoutCollaborationGivesEachProcessItsNode()
        {
            string path = Path.Combine(folder, "two.bpmn");
            // Two processes with no collaboration: each process becomes a top node named by its
            // name or, lacking one, its id (P2), with task and serviceTask both listed; only T1
            // has a diagram shape, so the tree does not follow the shapes.
            File.WriteAllText(path, "<definitions xmlns='http://www.omg.org/spec/BPMN/20100524/MODEL' xmlns:di='http://www.omg.org/spec/BPMN/20100524/DI'>"
                + "<process id='P1' name='Order'><task id='T1' name='Take' /><serviceTask id='T2' name='Store' /></process>"
                + "<process id='P2'><task id='T3' name='Deliver' /></process>"
                + "<di:BPMNDiagram><di:BPMNPlane><di:BPMNShape bpmnElement='T1'><Bounds x='0' y='0' width='50' height='20' /></di:BPMNShape></di:BPMNPlane></di:BPMNDiagram></definitions>");
            pjmForm form = Open();
            Load(form, path);
            Assert.Equal("Order[0](Take[0.1],Store[0.2]),P2[1](Deliver[1.1])", Tree(Field<TreeView>(form, "treeViewLayers").Nodes));
        }

        [Fact]
        public void LoadOfAFileThatIsNotBpmnShowsWrongFormat()
        {
            string path = Path.Combine(folder, "bad.bpmn");
            // Text that is not XML: the load must show a MessageBoxForm, leave the tree empty and
            // keep Load enabled.
            File.WriteAllText(path, "no model");
            pjmForm form = Open();
            string shown = null;
            Load(form, path, box => { shown = box.GetType().Name; Click(box, "OK"); });
            Assert.Equal("MessageBoxForm", shown);
            Assert.Empty(Field<TreeView>(form, "treeViewLayers").Nodes);
            Assert.True(Item(form, "ladenToolStripMenuItem").Enabled);
        }

        [Fact]
        public void ClickOnDiagramSelectsShapeAndEmptySpaceClears()
        {
            pjmForm form = Open();
            Load(form, model);
            PictureBox picture = Field<PictureBox>(form, "pictureBoxService");
            Control box = Field<Control>(form, "panelSelected");
            // factor turns diagram coordinates into picture pixels, as zoomRatio times scale.
            double factor = Field<double>(form, "zoomRatio") * Field<float>(form, "scale");
            // Diagram point (310, 60) lies inside Approve order's shape, so the click selects that
            // tree node and shows the frame.
            Call(form, "pictureBoxService_Click", picture, new MouseEventArgs(MouseButtons.Left, 1, (int)(310 * factor), (int)(60 * factor), 0));
            TreeView tree = Field<TreeView>(form, "treeViewLayers");
            Assert.Equal("Approve order", tree.SelectedNode.Text);
            Assert.True(box.Visible);
            // The frame's width is the shape's width of 100 diagram units scaled, plus 2 pixels.
            Assert.Equal((int)(100 * factor) + 2, box.Width);
            // A click in the middle of the frame itself must keep the selection and the frame.
            Call(form, "panelSelected_Click_1", box, new MouseEventArgs(MouseButtons.Left, 1, box.Width / 2, box.Height / 2, 0));
            Assert.Equal("Approve order", tree.SelectedNode.Text);
            Assert.True(box.Visible);

            // Diagram point (5, 225) hits no shape, which clears the tree selection and hides the
            // frame.
            Call(form, "pictureBoxService_Click", picture, new MouseEventArgs(MouseButtons.Left, 1, (int)(5 * factor), (int)(225 * factor), 0));
            Assert.Null(tree.SelectedNode);
            Assert.False(box.Visible);
        }

        [Fact]
        public void CloseResetsAndExitCloses()
        {
            pjmForm form = Open();
            Load(form, model);
            PictureBox picture = Field<PictureBox>(form, "pictureBoxService");
            // The picture's height is read before Close and must be unchanged after it, even
            // though the image is gone.
            int height = picture.Height;
            Item(form, "closeToolStripMenuItem").PerformClick();
            Assert.Empty(Field<TreeView>(form, "treeViewLayers").Nodes);
            Assert.Null(picture.Image);
            Assert.Equal(height, picture.Height);
            Assert.True(Item(form, "ladenToolStripMenuItem").Enabled);
            Assert.False(Item(form, "performanceIndexToolStripMenuItem").Enabled);
            // Exit must dispose the form.
            Item(form, "exitToolStripMenuItem").PerformClick();
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void ResizeZoomsDiagramToFit()
        {
            pjmForm form = Open();
            Load(form, model);
            PictureBox picture = Field<PictureBox>(form, "pictureBoxService");
            int width = picture.Image.Width;
            // Growing the form by 300 pixels each way must make the redrawn image wider while it
            // still fits inside the picture box.
            form.Width += 300;
            form.Height += 300;
            Application.DoEvents();
            Assert.True(picture.Image.Width > width);
            Assert.True(picture.Image.Width <= picture.Width && picture.Image.Height <= picture.Height);
        }

        [Fact]
        public void PiEntrySavesRowForSelectedNode()
        {
            Lookups();
            pjmForm form = Open();
            Load(form, model);
            TreeView tree = Field<TreeView>(form, "treeViewLayers");
            // Pool B, Billing, whose id is 1.1.
            tree.SelectedNode = tree.Nodes[1].Nodes[0];
            WithDialogs(() => Item(form, "pIEntryToolStripMenuItem").PerformClick(), matrix =>
            {
                // Role index 1 is stored as EditorId 2 and checked item 2 as DimensionId 3, while
                // the untouched goal and key figure are stored as 1, giving 1.1|2|1|1|4|3.
                Field<ComboBox>(matrix, "comboBoxRole").SelectedIndex = 1;
                Field<TextBox>(matrix, "textBoxIs").Text = "4";
                Field<CheckedListBox>(matrix, "checkedListBoxDimensions").SetItemChecked(2, true);
                Click(matrix, "Save");
            });
            Assert.Equal("1.1|2|1|1|4|3", Sql("SELECT Article_Id || '|' || EditorId || '|' || TargetId || '|' || KeyFigureId || '|' || Value || '|' || DimensionId FROM BSC_Overview WHERE ProjectId = @p0", pjmForm.PGuid.ToString()));
            DataGridView grid = Field<DataGridView>(form, "dataGridViewKPI");
            Assert.True(grid.Visible);
            // After Save the KPI grid appears and shows role 2 by its name Role2.
            Assert.Equal("Role2", grid.Rows[0].Cells["Responsible Instance"].Value);
        }

        [Fact]
        public void KpiGridShowsNamesAndDimensionsOfSelectedNode()
        {
            DataGridView grid;
            pjmForm form = WithRows(out grid);
            Assert.True(grid.Visible);
            Assert.Equal(2, grid.Rows.Count);
            DataGridViewRow row = grid.Rows[0];
            // Each id in DimensionId '1,2' gives an X in its Dimension column and the rest hold
            // DBNull; Current value shows the stored text '2,5' as it is.
            Assert.Equal(new object[] { "Role2", "Goal2", "Key_Figure2", "2,5", "X", "X", DBNull.Value },
                new[] { "Responsible Instance", "Goal", "Key figure", "Current value", "Dimension1", "Dimension2", "Dimension3" }.Select(c => row.Cells[c].Value));
            // The second row has an empty dimension list, so none of its cells holds an X.
            Assert.DoesNotContain(grid.Rows[1].Cells.Cast<DataGridViewCell>(), c => "X".Equals(c.Value));

            TreeView tree = Field<TreeView>(form, "treeViewLayers");
            // A row for 0.1.1 added later appears once that node is selected: one row, with ID and
            // Project ID hidden.
            Sql("INSERT INTO BSC_Overview VALUES (null, @p0, '0.1.1', 1, 1, 1, '1', '2', '')", pjmForm.PGuid.ToString());
            tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];
            Assert.Equal(1, grid.Rows.Count);
            Assert.False(grid.Columns["ID"].Visible || grid.Columns["Project ID"].Visible);
            // Lane 2, Ship order, has no rows, which hides the grid.
            tree.SelectedNode = tree.Nodes[0].Nodes[1].Nodes[0];
            Assert.False(grid.Visible);
        }

        [Fact]
        public void EditShowsStoredRowAndSavesChanges()
        {
            DataGridView grid;
            pjmForm form = WithRows(out grid);
            // With the first row selected, Edit opens the matrix on its stored ids (2 for role,
            // goal and key figure) and dimensions 1 and 2 checked at indices 0 and 1.
            grid.Rows[0].Selected = true;
            WithDialogs(() => Item(form, "toolStripMenuItemEdit").PerformClick(), matrix =>
            {
                Assert.Equal(new object[] { 2L, 2L, 2L }, new[] { "comboBoxRole", "comboBoxGoal", "comboBoxKeyFigure" }.Select(c => Field<ComboBox>(matrix, c).SelectedValue));
                CheckedListBox dimensions = Field<CheckedListBox>(matrix, "checkedListBoxDimensions");
                Assert.Equal(new[] { 0, 1 }, dimensions.CheckedIndices.Cast<int>());
                // Goal index 2 saves TargetId 3 and unchecking index 0 leaves DimensionId 2; Value
                // reads back as 2.5, so the stored '2,5' is rewritten with a point.
                Field<ComboBox>(matrix, "comboBoxGoal").SelectedIndex = 2;
                dimensions.SetItemChecked(0, false);
                Click(matrix, "Save");
            });
            Assert.Equal("2|3|2|2.5|2", Sql("SELECT EditorId || '|' || TargetId || '|' || KeyFigureId || '|' || Value || '|' || DimensionId FROM BSC_Overview WHERE Id = 1"));
            Assert.Equal("Goal3", grid.Rows[0].Cells["Goal"].Value);
        }

        [Fact]
        public void DeleteRemovesRowFromDatabaseAndGrid()
        {
            DataGridView grid;
            pjmForm form = WithRows(out grid);
            // The trigger aborts every delete, so the delete clicked meanwhile must leave both
            // rows in place.
            Sql("CREATE TRIGGER Keep BEFORE DELETE ON BSC_Overview BEGIN SELECT RAISE(ABORT, 'kept'); END");
            Item(form, "toolStripMenuItemDelete").PerformClick();
            Assert.Equal(2L, Sql("SELECT COUNT(*) FROM BSC_Overview"));
            Sql("DROP TRIGGER Keep");
            // Once the trigger is gone, deleting the second row removes it from table and grid,
            // and deleting the last one hides the grid.
            grid.Rows[1].Selected = true;
            Item(form, "toolStripMenuItemDelete").PerformClick();
            Assert.Equal(1L, Sql("SELECT COUNT(*) FROM BSC_Overview"));
            Assert.Equal(1, grid.Rows.Count);
            grid.Rows[0].Selected = true;
            Item(form, "toolStripMenuItemDelete").PerformClick();
            Assert.Equal(0L, Sql("SELECT COUNT(*) FROM BSC_Overview"));
            Assert.False(grid.Visible);
        }

        [Fact]
        public void ExportToExcelSavesMatrixThroughStandIn()
        {
            DataGridView grid;
            pjmForm form = WithRows(out grid);
            string path = Path.Combine(folder, "matrix.xlsx");
            // FileName(path) answers the save dialog and the OK click closes the message box that
            // follows.
            WithDialogs(() => Item(form, "exportToExcelToolStripMenuItem").PerformClick(), FileName(path), box => Click(box, "OK"));
            string[] lines = File.ReadAllLines(path);
            // A header and two rows; the first eight headers are fixed while the three dimension
            // headers may come in any order, so they are sorted before the compare.
            Assert.Equal(3, lines.Length);
            string[] header = lines[0].Split('\t');
            Assert.Equal(new[] { "ID", "Project ID", "Nr.", "Responsible Instance", "Goal", "Key figure", "Current value", "Targeted value" }, header.Take(8));
            Assert.Equal(new[] { "Dimension1", "Dimension2", "Dimension3" }, header.Skip(8).OrderBy(h => h));
            string[] row = lines[1].Split('\t');
            // Value '2,5' is exported as 2.5; dimension 2 is X and dimension 3 is empty, each
            // found through its header position.
            Assert.Equal(new[] { "0.1.2", "Role2", "Goal2", "Key_Figure2", "2.5", "3" }, row.Skip(2).Take(6));
            Assert.Equal("X", row[Array.IndexOf(header, "Dimension2")]);
            Assert.Equal("", row[Array.IndexOf(header, "Dimension3")]);
        }

        [Fact]
        public void ExportToCsvWritesFileAndCancelWritesNothing()
        {
            DataGridView grid;
            pjmForm form = WithRows(out grid);
            string path = Path.Combine(folder, "matrix.csv");
            WithDialogs(() => Item(form, "exportToCSVToolStripMenuItem").PerformClick(), FileName(path), box => Click(box, "OK"));
            string[] lines = File.ReadAllLines(path, Encoding.UTF8);
            Assert.Equal(3, lines.Length);
            Assert.StartsWith("ID,Project ID,Nr.,Responsible Instance,Goal,Key figure,Current value,Targeted value,", lines[0]);
            // The row has eleven fields, eight fixed and three dimensions, which holds only
            // because the value is written as 2.5 with no comma.
            Assert.Contains(",0.1.2,Role2,Goal2,Key_Figure2,2.5,3,", lines[1]);
            Assert.Equal(11, lines[1].Split(',').Length);

            File.Delete(path);
            // With FileName(null) given to the dialog, the export must not create the file.
            WithDialogs(() => Item(form, "exportToCSVToolStripMenuItem").PerformClick(), FileName(null), box => Click(box, "OK"));
            Assert.False(File.Exists(path));
        }
    }
}
