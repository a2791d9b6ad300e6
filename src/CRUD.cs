/*
 * Edits one database table in a grid, with the table name and window title given to the
 * constructor; the table's first two columns are taken to be Id and Name. On load the whole table
 * is read from the SQLite database named by the PerformanceIndex connection string into a
 * DataTable bound to the grid, and the Id column is hidden. Deletions are sent to the database at
 * once through the table's RowDeleting event, while added and changed rows are written only when
 * the form closes. Each database method opens its own connection through connectToDatabase and
 * closes it before returning.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;

namespace PJMTool
{
    public class CRUD : Form
    {
        /// <summary>
        /// Only one connection exists at a time: connectToDatabase closes whatever is held here
        /// before opening a new one.
        /// </summary>
        SQLiteConnection m_dbConnection;
        DataTable dt;
        SQLiteDataAdapter sqlda;
        SQLiteCommand sqlcmd;
        private System.ComponentModel.IContainer components;
        private DataGridView dataGridViewDimensions;
        /// <summary>
        /// Set once in the constructor and put into the SQL text directly, since a table name can't
        /// be a command parameter.
        /// </summary>
        string TABLENAME = "";
        public CRUD(string tablename, string translation)
        {
            InitializeComponent();
            TABLENAME = tablename;
            this.Text = translation;
        }

        private void connectToDatabase()
        {
            // ConnectionStrings gives null for an unknown name, so a config without a
            // PerformanceIndex entry throws NullReferenceException here.
            string connString = ConfigurationManager.ConnectionStrings["PerformanceIndex"].ToString();
            if (m_dbConnection != null)
            {
                // Closing the previous connection first keeps a nested call, such as populateGrid
                // calling GetDataTable, from leaving the outer connection open.
                m_dbConnection.Close();
            }
            m_dbConnection = new SQLiteConnection(connString);
            m_dbConnection.Open();
        }

        private void disconnectDatabase()
        {
            m_dbConnection.Close();
        }
        private void populateGrid()
        {
            connectToDatabase();
            dt = GetDataTable(TABLENAME);
            // Hooked before binding so that each row the user deletes in the grid issues its
            // DELETE at once, before the row is marked Deleted.
            dt.RowDeleting += new DataRowChangeEventHandler(Dt_RowDeleting);
            this.dataGridViewDimensions.DataSource = dt;
            disconnectDatabase();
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
            // The table name is formatted into the text, e.g. "Role" gives SELECT * FROM Role.
            // TableName is set because SaveDataTable and the delete handler read it to know which
            // table to write to.
            string sqlCommand = @"SELECT * FROM {0}";
            sqlcmd.CommandText = string.Format(sqlCommand, tablename);
            sqlda = new SQLiteDataAdapter(sqlcmd);
            sqlda.Fill(DT);
            DT.TableName = tablename;
            disconnectDatabase();
            return DT;
        }

        /// <summary>
        /// Saves the current table to database
        /// </summary>
        /// <param name="DT"></param>
        public void SaveDataTable(DataTable DT)
        {
            // Dispatches on each row's RowState. Added rows become INSERTs that send only column 1
            // as Name, and Modified rows become UPDATEs keyed by column 0; Unchanged rows are
            // skipped. The first statement that throws stops the loop and its message is shown, so
            // the rows after it are not written.
            try
            {
                Console.WriteLine(@"RC:" + DT.Rows.Count);
                foreach (DataRow row in DT.Rows) // Iterate through all rows in DataTable
                {
                    // A deleted row's current values can't be read, and its DELETE already ran in
                    // Dt_RowDeleting, so it is passed over here.
                    if (row.RowState != DataRowState.Deleted)
                    {
                        if (row.RowState == DataRowState.Added)
                        {
                            Console.WriteLine(@"--- Row ---");
                            Console.Write("Item: ");
                            Console.WriteLine(row.ItemArray.GetValue(0));
                            int inserted = insertEntry(row.ItemArray.GetValue(1), DT.TableName);
                            Console.WriteLine(@"Inserted Count: " + inserted);

                        }
                        else if (row.RowState == DataRowState.Modified)
                        {
                            Console.WriteLine(@"--- Row ---");
                            Console.Write("Item: ");
                            Console.WriteLine(row.ItemArray.GetValue(0) + @"-" + row.ItemArray.GetValue(1));
                            int updated = updateEntry(row.ItemArray.GetValue(0), row.ItemArray.GetValue(1), DT.TableName);
                            Console.WriteLine(@"Updated Count: " + updated);
                        }
                    }
                    // Row deletions are handled seperatly
                }
                disconnectDatabase();
            }catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Sends null for Id and binds only the name, as its string form; the result is
        /// ExecuteNonQuery's affected-row count, 1 for a single inserted row.
        /// </summary>
        public int insertEntry(Object name, string tablename)
        {
            connectToDatabase();
            int cnt = -1;
            SQLiteCommand toInsert = new SQLiteCommand(@"INSERT INTO " + tablename + @" (Id, Name) VALUES (null, @name)", m_dbConnection);
            toInsert.Parameters.AddWithValue("@name", name.ToString());
            try
            {
                cnt = toInsert.ExecuteNonQuery();
            }catch(Exception ex)
            {
                // The connection is closed first; the rethrow keeps only the message, and
                // SaveDataTable catches it and shows it.
                disconnectDatabase();
                throw new Exception(ex.Message);
            }
            disconnectDatabase();
            return cnt;
        }

        /// <summary>
        /// Binds the id as its string form and returns the number of rows removed, 0 when no row
        /// has that Id. Like insertEntry, it closes the connection before rethrowing with only the
        /// message.
        /// </summary>
        public int deleteEntry(Object id, string tablename)
        {
            connectToDatabase();
            int cnt = -1;
            SQLiteCommand toDelete = new SQLiteCommand(@"DELETE FROM " + tablename + @" WHERE  Id=@id", m_dbConnection);
            toDelete.Parameters.AddWithValue("@id", id.ToString());
            try
            {
                cnt = toDelete.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                disconnectDatabase();
                throw new Exception(ex.Message);
            }
            disconnectDatabase();
            return cnt;
        }

        /// <summary>
        /// Sets Name on the row with the given Id, with both values bound as strings; it returns
        /// the number of rows changed, 0 when the Id no longer exists.
        /// </summary>
        public int updateEntry(Object id, Object name, string tablename)
        {
            connectToDatabase();
            int cnt = -1;
            SQLiteCommand toUpdate = new SQLiteCommand(@"UPDATE " + tablename + @" set Name=@name WHERE  Id=@id", m_dbConnection);
            toUpdate.Parameters.AddWithValue("@name", name.ToString());
            toUpdate.Parameters.AddWithValue("@id", id.ToString());
            try
            {
                cnt = toUpdate.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                disconnectDatabase();
                throw new Exception(ex.Message);
            }
            disconnectDatabase();
            return cnt;
        }

        /// <summary>
        /// Hides and locks the key that updates and deletes depend on, so users can neither see nor
        /// edit it. The match is case-sensitive, so a column named "ID" would stay visible.
        /// </summary>
        private void lockIdColumn()
        {
           foreach(DataGridViewColumn col in this.dataGridViewDimensions.Columns)
            {
                Console.WriteLine(col.Name);
                if (col.Name.Equals(@"Id"))
                {
                    col.Visible = false;
                    col.ReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Raised before the row is marked Deleted, so its values can still be read here; column 0
        /// is taken as the Id. An exception from deleteEntry is not caught in this handler.
        /// </summary>
        private void Dt_RowDeleting(object sender, DataRowChangeEventArgs e)
        {
            Console.WriteLine(@"--- Row ---");
            Console.Write("Item: ");
            Console.WriteLine(e.Row.ItemArray.GetValue(0));
            int cnt = deleteEntry(e.Row.ItemArray.GetValue(0), dt.TableName);
            Console.WriteLine(@"Deleted count: " + cnt);
        }

        /// <summary>
        /// The grid creates its columns only when it is bound, so lockIdColumn has to follow
        /// populateGrid.
        /// </summary>
        private void CRUD_Load(object sender, EventArgs e)
        {
            populateGrid();
            lockIdColumn();
        }

        private void CRUD_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The grid can leave a row in edit, its change a proposed version that RowState
            // doesn't show, so those edits are ended first.
            foreach (DataRow row in dt.Rows)
            {
                row.EndEdit();
            }
            // Every pending addition and change is written here with no prompt; this is the only
            // place the form saves them.
            SaveDataTable(dt);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A single grid docked to fill the form shows the bound table. Load and FormClosed are
        /// wired here, and they drive the reading and the saving.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CRUD));
            this.dataGridViewDimensions = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDimensions)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewDimensions
            // 
            this.dataGridViewDimensions.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewDimensions.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewDimensions.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewDimensions.Dock = DockStyle.Fill;
            this.dataGridViewDimensions.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewDimensions.Name = "dataGridViewDimensions";
            this.dataGridViewDimensions.Size = new System.Drawing.Size(409, 428);
            this.dataGridViewDimensions.TabIndex = 2;
            // 
            // CRUD
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(409, 428);
            this.Controls.Add(this.dataGridViewDimensions);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CRUD";
            this.FormClosed += new FormClosedEventHandler(this.CRUD_FormClosed);
            this.Load += new System.EventHandler(this.CRUD_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDimensions)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
