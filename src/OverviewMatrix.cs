/*
 * Shows a read-only matrix of the current project's entries from a SQLite table and exports it to
 * Excel or CSV. loadAllData reads the project's rows, or one article's rows, into dt and reloads
 * four id-to-name lookups from the Dimension, Role, Goal and Key_Figure tables. It then builds a
 * new table with eight fixed text columns plus one column per dimension, marking each entry's
 * dimensions with "X". Column titles come from the form's resources. Both exports call loadAllData
 * again, so they write the database as it is at export time, not what the grid shows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Linq;
using System.Reflection;
// For exporting to excel
using Excel = Microsoft.Office.Interop.Excel;
using System.Resources;

namespace PJMTool
{
    public class OverviewMatrix : Form
    {
        SQLiteConnection m_dbConnection;
        DataTable dt;
        DataTable export;
        SQLiteDataAdapter sqlda;
        SQLiteCommand sqlcmd;
        private System.ComponentModel.IContainer components;
        private DataGridView dataGridViewDimensions;
        string TABLENAME = "";
        string ARTICLEID = "";
        /// <summary>
        /// The four lookups map an Id string to a Name string. prepareView fills them and
        /// addNewViewRow reads them, so each row must be added after prepareView has run.
        /// </summary>
        Hashtable lookupDim = new Hashtable();
        Hashtable lookupRole = new Hashtable();
        Hashtable lookupKeyFigure = new Hashtable();
        Hashtable lookupGoal = new Hashtable();
        /// <summary>
        /// Supplies the localized window title, column titles and export messages by resource name.
        /// </summary>
        ResourceManager rm = new ResourceManager("PJMTool.OverviewMatrix", Assembly.GetExecutingAssembly());
        // Tranlstions for CSV, String coping !!
        string m_id = "ID";
        string m_pid = "Project ID";
        string m_nr = "Nr.";
        string m_role = "Responsible Instance";
        string m_goal = "Goal";
        string m_key_figure = "Key figure";
        string m_current = "Current value";
        string m_target = "Targeted value";
        /// <summary>
        /// An empty articleId selects all articles of the project, and any other value limits the
        /// rows to that Article_Id. The titles are read here, before any view is built, because
        /// prepareView and addNewViewRow both use them as column names and must agree.
        /// </summary>
        public OverviewMatrix(string tablename, string articleId)
        {
            InitializeComponent();
            TABLENAME = tablename;
            ARTICLEID = articleId;
            this.Text = rm.GetString("this.Text");
            // Values for CSV export
            m_id = rm.GetString("title.ID"); 
            m_pid = rm.GetString("title.PID");
            m_nr = rm.GetString("title.Nr");
            m_role = rm.GetString("title.Role");
            m_goal = rm.GetString("title.Goal");
            m_key_figure = rm.GetString("title.KeyFigure");
            m_current = rm.GetString("title.CurrentVal");
            m_target = rm.GetString("title.SetVal");
        }
        private void connectToDatabase()
        {
            // Each call opens a new connection and closes the one already held, so nested calls
            // such as fillHashtable into GetDataTable leave at most one open.
            string connString = ConfigurationManager.ConnectionStrings["PerformanceIndex"].ToString();
            if (m_dbConnection != null)
            {
                m_dbConnection.Close();
            }
            m_dbConnection = new SQLiteConnection(connString);
            m_dbConnection.Open();
        }
        private void disconnectDatabase()
        {
            m_dbConnection.Close();
        }
        /// <summary>
        /// Assumes the first two grid columns are the id and project id columns of the raw table;
        /// they are hidden.
        /// </summary>
        public void hideColumns()
        {
            DataGridViewColumn idCol = this.dataGridViewDimensions.Columns[0];
            DataGridViewColumn projectIdCol = this.dataGridViewDimensions.Columns[1];
            idCol.Visible = false;
            projectIdCol.Visible = false;
        }

        private void populateGrid()
        {
            connectToDatabase();
            // dt is bound first so that lockIdColumn can find its Id column; loadAllData then
            // replaces this source with the matrix.
            dt = GetAllEntries(TABLENAME);
            this.dataGridViewDimensions.DataSource = dt;
            disconnectDatabase();
            hideColumns();
        }

        /// <summary>
        /// Returns the whole table
        /// </summary>
        /// <param name="tablename">The name of the table</param>
        /// <returns></returns>
        public DataTable GetDataTable(string tablename)
        {
            DataTable DT = new DataTable();
            connectToDatabase();
            sqlcmd = m_dbConnection.CreateCommand();
            string sqlCommand = @"SELECT * FROM {0}";
            sqlcmd.CommandText = string.Format(sqlCommand, tablename);
            sqlda = new SQLiteDataAdapter(sqlcmd);
            sqlda.Fill(DT);
            DT.TableName = tablename;
            disconnectDatabase();
            return DT;
        }

        public DataTable GetAllEntries(string tablename)
        {
            DataTable DT = new DataTable();
            connectToDatabase();
            sqlcmd = m_dbConnection.CreateCommand();
            string sqlCommand = @"SELECT * FROM {0}";
            if(ARTICLEID != "")
            {
                sqlCommand = sqlCommand + @" where Article_Id=@articleId and ProjectId=@projectId";
                sqlcmd.Parameters.AddWithValue("@articleId", ARTICLEID);
            }
            else
            {
                sqlCommand = sqlCommand + @" where ProjectId=@projectId";
            }
            // The project id is bound in both branches, which is why this line sits outside the
            // if.
            sqlcmd.Parameters.AddWithValue("@projectId", PJMTool.pjmForm.PGuid.ToString());
            sqlcmd.CommandText = string.Format(sqlCommand, tablename);
            sqlda = new SQLiteDataAdapter(sqlcmd);
            sqlda.Fill(DT);
            DT.TableName = tablename;
            disconnectDatabase();
            return DT;
        }
        private void lockIdColumn()
        {
            foreach (DataGridViewColumn col in this.dataGridViewDimensions.Columns)
            {
                if (col.Name.Equals("Id"))
                {
                    col.ReadOnly = true;
                }
            }
        }
        private void OM_Load(object sender, EventArgs e)
        {
            loadAllData();
        }

        /// <summary>
        /// Each call rereads the database and refills the lookup tables, so it builds the whole
        /// view from scratch every time.
        /// </summary>
        public DataTable loadAllData()
        {
            // Refreshing the grid also reloads dt, the source rows that the loop below converts.
            populateGrid();
            lockIdColumn();
            // View Prep
            DataTable matrix = prepareView();
            foreach (DataRow row in dt.Rows)
            {
                addNewViewRow(row, matrix);
            }
            this.dataGridViewDimensions.DataSource = matrix;
            return matrix;
        }

        /// <summary>
        /// Turns one stored row into a matrix row, replacing ids with names from the lookups. An
        /// id that is no longer in its table gives an empty name.
        /// </summary>
        public void addNewViewRow(DataRow srow, DataTable ttable)
        {
            // Cells are addressed by column name, so m_id and the other titles must match the
            // names prepareView gave the columns.
            DataRow newRow = ttable.NewRow();
            newRow[m_id] = srow["Id"].ToString();
            newRow[m_pid] = PJMTool.pjmForm.PGuid.ToString();
            newRow[m_nr] = srow["Article_Id"].ToString();

            string editorId = srow["EditorId"].ToString();
            // The Hashtable indexer gives null for an unknown key, and Convert.ToString turns that
            // null into an empty string rather than throwing.
            string role = Convert.ToString(lookupRole[editorId]);
            newRow[m_role] = role;

            string targetId = srow["TargetId"].ToString();
            string goal = Convert.ToString(lookupGoal[targetId]);
            newRow[m_goal] = goal;

            string keyId = srow["KeyFigureId"].ToString();
            string keyF = Convert.ToString(lookupKeyFigure[keyId]);
            newRow[m_key_figure] = keyF;

            newRow[m_current] = srow["Value"].ToString();
            newRow[m_target] = srow["Setpoint"].ToString();
            // DimensionId holds a comma-separated id list, so "1,3," marks the columns for
            // dimensions 1 and 3 and skips the empty part and ids no longer in the Dimension table.
            String[] dimIds = srow["DimensionId"].ToString().Split(',');
            foreach (string dimId in dimIds)
            {
                if (lookupDim.ContainsKey(dimId))
                {
                    string dimName = lookupDim[dimId].ToString();
                    // The dimension's name is also its column name. Cells of dimensions that
                    // aren't marked stay DBNull, which ToString renders as an empty string in both
                    // exports.
                    newRow[dimName] = "X";
                }
            }
            ttable.Rows.Add(newRow);
        }
        
        /// <summary>
        /// Hashtable.Add throws on a duplicate key, so the table is cleared before it is filled
        /// again.
        /// </summary>
        public void fillHashtable(Hashtable ht, string tablename)
        {
            ht.Clear();
            DataTable orgTable = GetDataTable(tablename);
            foreach (DataRow row in orgTable.Rows)
            {
                string id = row["Id"].ToString();
                string name = row["Name"].ToString();
                // Keys are the Id values as strings, as addNewViewRow looks them up with ToString;
                // e.g. Id 3 is stored under "3".
                ht.Add(id, name);
            }
        }

        private DataTable prepareView()
        {
            DataTable matrix = new DataTable("Matrix");
            // The eight fixed columns come first, so dimension columns start at index 8, and the
            // column numbers 2, 6 and 7 in ExportToExcel depend on this order.
            DataColumn[] createHeader = new DataColumn[8];
            createHeader[0] = new DataColumn(m_id, typeof(string));
            createHeader[1] = new DataColumn(m_pid, typeof(string));
            createHeader[2] = new DataColumn(m_nr, typeof(string)); // article nr
            createHeader[3] = new DataColumn(m_role, typeof(string));
            createHeader[4] = new DataColumn(m_goal, typeof(string));
            createHeader[5] = new DataColumn(m_key_figure, typeof(string));
            createHeader[6] = new DataColumn(m_current, typeof(string));
            createHeader[7] = new DataColumn(m_target, typeof(string));
            matrix.Columns.AddRange(createHeader);
            // The dimension columns follow the Hashtable's enumeration order, which is unspecified
            // and need not match the Dimension table's row order.
            fillHashtable(lookupDim, "Dimension");

            foreach (DictionaryEntry dim in lookupDim)
            {
                matrix.Columns.Add(new DataColumn(dim.Value.ToString(), typeof(string))); // Create a new Column from every Dimension
            }
            // These lookups feed only the row conversion, not the header, so they are loaded after
            // the columns exist.
            fillHashtable(lookupRole, "Role");
            fillHashtable(lookupGoal, "Goal");
            fillHashtable(lookupKeyFigure, "Key_Figure");
            return matrix;
        }
        public void ExportToExcel()
        {
            // Drives Excel through COM. The matrix is written cell by cell into the active sheet
            // of a new workbook, with the header in row 1 and the data from row 2, and the
            // workbook is then saved where the user chooses. The finally block closes the workbook
            // and quits Excel on every path, including a cancelled dialog and an exception.
            object missing = Type.Missing;
            Excel.Application excelApp = null;
            Excel.Workbook workbook = null;
            Excel.Worksheet worksheet = null;
            try
            {
                DataTable DT = loadAllData(); // Load the data in the view table
                // Create Excel application 
                excelApp = new Excel.Application();
                // Set Decimal Separator to '.'
                excelApp.DecimalSeparator = ".";
                workbook = excelApp.Workbooks.Add(missing);
                worksheet = excelApp.ActiveWorkbook.ActiveSheet as Excel.Worksheet;
                // Get Range by Offset
                Excel.Range titleRow = worksheet.Range["A1", missing].Resize[1, DT.Columns.Count];
                
                // Set it as header
                string[] clmArr = new string[DT.Columns.Count];
                for (int i = 0; i < DT.Columns.Count; i++)
                {
                    clmArr[i] = DT.Columns[i].ColumnName; // Write header name in array
                }
                titleRow.Value = clmArr; // write header title
                titleRow.Font.Bold = true; // Set header Bold

                for (int i = 0; i < DT.Rows.Count; i++)
                {
                    for (int j = 0; j < DT.Columns.Count; j++)
                    {
                        string val = DT.Rows[i].ItemArray[j].ToString();
                        // Columns 2, 6 and 7 hold the article number, current value and targeted
                        // value; a decimal comma such as 3,5 is written as 3.5.
                        switch (j)
                        {
                            case 2: 
                            case 6: case 7:
                                val = val.Replace(",", ".");
                                break;
                            default: break;
                        }

                        // Excel cells are 1-based and row 1 holds the header, so data row i goes
                        // to sheet row i+2 and column j to sheet column j+1.
                        worksheet.Cells[i + 2, j + 1] = val;
                    }
                }
                titleRow.Columns.EntireColumn.AutoFit();
                
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                
                saveFileDialog1.Filter = "Excel files (*.xlsx)|*.xlsx";
                saveFileDialog1.FilterIndex = 2;

                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    workbook.SaveAs(saveFileDialog1.FileName,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing);
                    MessageBox.Show("Export Successful");
                }
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                if (workbook != null)
                {
                    workbook.Close(Type.Missing, Type.Missing, Type.Missing);
                }
                if (excelApp != null)
                {
                    excelApp.Quit();
                }
                workbook = null;
                excelApp = null;
            }
        }

        /// <summary>
        /// Builds the whole file in memory as a header line of column titles and one comma-joined
        /// line per matrix row. Commas inside titles and values become dots so that they can't
        /// split a field, e.g. a current value "3,5" is written as 3.5.
        /// </summary>
        public void ExportToCSV()
        {
            StringBuilder sb = new StringBuilder();

           
            DataTable DT = loadAllData();
            IEnumerable<string> columnNames = DT.Columns.Cast<DataColumn>().
                                              Select(column => column.ColumnName.Replace(",", "."));
            sb.AppendLine(string.Join(",", columnNames));

            foreach (DataRow row in DT.Rows)
            {
                IEnumerable<string> fields = row.ItemArray.Select(field => field.ToString().Replace(",", "."));
                sb.AppendLine(string.Join(",", fields));
            }

            SaveFileDialog saveFileDialog1 = new SaveFileDialog();

            saveFileDialog1.Filter = "CSV Export (*.csv)|*.csv";
            saveFileDialog1.FilterIndex = 2;

            if(saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                File.WriteAllText(saveFileDialog1.FileName, sb.ToString());
                MessageBox.Show(rm.GetString("exp.Success")); // Exported Successfully
            }
            else
            {
                MessageBox.Show(rm.GetString("exp.Failed")); // Export failed
            }
        }

        /// <summary>
        /// The designer container is disposed only on an explicit Dispose; the base form then
        /// releases the grid.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Users can reorder the grid's columns but can't add or delete rows, and its size and
        /// placement come from the resources. The Load handler wired here builds the first matrix.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OverviewMatrix));
            this.dataGridViewDimensions = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDimensions)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewDimensions
            // 
            this.dataGridViewDimensions.AllowUserToAddRows = false;
            this.dataGridViewDimensions.AllowUserToDeleteRows = false;
            this.dataGridViewDimensions.AllowUserToOrderColumns = true;
            resources.ApplyResources(this.dataGridViewDimensions, "dataGridViewDimensions");
            this.dataGridViewDimensions.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewDimensions.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewDimensions.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewDimensions.Name = "dataGridViewDimensions";
            // 
            // OverviewMatrix
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewDimensions);
            this.Name = "OverviewMatrix";
            this.Load += new System.EventHandler(this.OM_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDimensions)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
