/*
 * Edits one BSC_Overview row for the project id read from pjmForm.PGuid and the article id passed
 * to the constructor. The constructor builds the controls, then populateAll binds the role, goal
 * and key figure combo boxes and the dimension checked list to whole SQLite tables, with Id as the
 * value and Name as the display text. Callers then preselect entries with setMatrix or
 * setMatrixWithIndexes and setDimension, which only work once the lists are bound. Save inserts a
 * new row when Id is empty and otherwise updates the row matching Id, project and article, and
 * DeleteSelectedRow removes that same row. Each database method opens a fresh connection into the
 * shared m_dbConnection field before it queries.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Configuration;

namespace PJMTool
{
    public class Matrix : Form
    {
        private string TABLENAME = "";
        private string articleID = "";
        /// <summary>
        /// An empty string marks a new entry: buttonSave inserts in that case and otherwise updates
        /// the row with this key.
        /// </summary>
        private string Id = "";
        /// <summary>
        /// Shared by every query method, so at most one connection is held per form at a time.
        /// </summary>
        private SQLiteConnection m_dbConnection;
        private DataTable dt;
        private SQLiteDataAdapter sqlda;
        private SQLiteCommand sqlcmd;
        /// <summary>
        /// Guid is a value type, so this is a copy taken in the constructor; later changes to
        /// pjmForm.PGuid do not reach an open form.
        /// </summary>
        private Guid guid;// Get Project id

        private System.ComponentModel.IContainer components = null;
        private Button buttonSave;
        private Button buttonCancel;
        private Label labelItem;
        private ComboBox comboBoxGoal;
        private ComboBox comboBoxKeyFigure;
        private ComboBox comboBoxRole;
        private TextBox textBoxIs;
        private TextBox textBoxSet;
        private CheckedListBox checkedListBoxDimensions;
        private Label labelDimension;
        private Label labelCurrVal;
        private Label labelRole;
        private Label labelGoal;
        private Label labelKeyFigure;
        private Label labelTargVal;

        public Matrix(string articleId,string id)
        {
            this.InitializeComponent();

            this.guid = pjmForm.PGuid;
            this.articleID = articleId;
            this.Id = id;


            // Runs after InitializeComponent because it binds the controls created there.
            this.populateAll();
        }

        /// <summary>
        /// Reads the PerformanceIndex connection string on each call and closes any previous
        /// connection before opening a new one.
        /// </summary>
        void connectToDatabase()
        {
            string cs = ConfigurationManager.ConnectionStrings["PerformanceIndex"].ToString();

            if (this.m_dbConnection != null)
            {
                this.m_dbConnection.Close();
            }
            this.m_dbConnection = new SQLiteConnection(cs);
            this.m_dbConnection.Open();
        }

        void disconnectDatabase()
        {
            this.m_dbConnection.Close();
        }

        /// <summary>
        /// Opens and closes its own connection for every call. Each call replaces m_dbConnection,
        /// closing a connection opened by the caller first.
        /// </summary>
        public DataTable getDataTable(string tablename)
        {
            var dt = new DataTable();

            connectToDatabase();

            this.sqlcmd = this.m_dbConnection.CreateCommand();

            this.sqlcmd.CommandText = string.Format("SELECT * FROM {0}", tablename);

            this.sqlda = new SQLiteDataAdapter(sqlcmd);

            this.sqlda.Fill(dt);

            dt.TableName = tablename;

            disconnectDatabase();

            return dt;
        }

        /// <summary>
        /// Only the table name is formatted into the SQL; id and project are bound as parameters,
        /// so the result holds the rows whose Id and ProjectId both match, or none.
        /// </summary>
        public DataTable getSpecificDataTable(string tablename,string id)
        {
            var dt = new DataTable();

            connectToDatabase();

            this.sqlcmd = this.m_dbConnection.CreateCommand();

            this.sqlcmd.CommandText = string.Format("SELECT * FROM {0} where Id=@id and ProjectId=@projectId", tablename);
            this.sqlcmd.Parameters.AddWithValue("@id", id);
            this.sqlcmd.Parameters.AddWithValue("@projectId", guid.ToString());

            this.sqlda = new SQLiteDataAdapter(sqlcmd);

            this.sqlda.Fill(dt);

            dt.TableName = tablename;

            disconnectDatabase();

            return dt;
        }

        /// <summary>
        /// The table goes into a new DataSet and the combo binds to it by name, so the table must
        /// have Id and Name columns.
        /// </summary>
        void populateCombo(ComboBox cb, string tablename)
        {
            DataSet ds = new DataSet();

            this.connectToDatabase();

            // getDataTable closes the connection opened just above and replaces it, so
            // disconnectDatabase below closes the newer, already closed one.
            DataTable dt = this.getDataTable(tablename);

            ds.Tables.Add(dt);

            cb.DataSource = ds.Tables[tablename];
            cb.ValueMember = "Id";
            cb.DisplayMember = "Name";

            this.disconnectDatabase();
        }

        /// <summary>
        /// Item positions follow the row order of the table as read, which setDimension relies on
        /// when it checks items by index.
        /// </summary>
        void populateCheckedListBox(CheckedListBox clb, string tablename)
        {
            DataSet ds = new DataSet();

            this.connectToDatabase();

            DataTable dt = this.getDataTable(tablename);

            ds.Tables.Add(dt);

            clb.DataSource = ds.Tables[tablename];
            clb.ValueMember = "Id";
            clb.DisplayMember = "Name";

            this.disconnectDatabase();
        }

        public void populateAll()
        {
            populateCombo(this.comboBoxRole, "Role");
            populateCombo(this.comboBoxGoal, "Goal");
            populateCombo(this.comboBoxKeyFigure, "Key_Figure");
            populateCheckedListBox(this.checkedListBoxDimensions, "Dimension");
        }

        private void comboBoxRole_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// FindStringExact matches the display name ignoring case; a name not in the list gives -1,
        /// which clears that combo's selection.
        /// </summary>
        public void setMatrix(string role, string goal, string kf, string curr, string set)
        {
            this.comboBoxRole.SelectedIndex = this.comboBoxRole.FindStringExact(role);
            this.comboBoxGoal.SelectedIndex = this.comboBoxGoal.FindStringExact(goal);
            this.comboBoxKeyFigure.SelectedIndex = this.comboBoxKeyFigure.FindStringExact(kf);
            this.textBoxIs.Text = curr;
            this.textBoxSet.Text = set;
        }

        /// <summary>
        /// Selects by Id rather than by position, so role 3 picks the row whose Id is 3 wherever it
        /// sits in the list.
        /// </summary>
        public void setMatrixWithIndexes(int role, int goal, int kf, string curr, string set)
        {
            // SelectedValue is matched against the table's Id values, which SQLite reads as Int64.
            this.comboBoxRole.SelectedValue = (long)role;
            this.comboBoxGoal.SelectedValue = (long)goal;
            this.comboBoxKeyFigure.SelectedValue = (long)kf;
            this.textBoxIs.Text = curr;
            this.textBoxSet.Text = set;
        }

        /// <summary>
        /// index is the position in the checked list, not a Dimension Id; an index outside the list
        /// throws.
        /// </summary>
        public void setDimension(int index, bool check)
        {
            this.checkedListBoxDimensions.SetItemChecked(index, check);
        }

        private void Matrix_Load(object sender, EventArgs e)
        {

        }

        private void comboBoxGoal_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void comboBoxKeyFigure_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void checkedListBoxDimensions_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // SelectedValue is the selected row's Id; if a combo has no selection it is null and
            // ToString throws, so all three combos must be chosen before saving.
            int goal_id = int.Parse(this.comboBoxGoal.SelectedValue.ToString());
            int role_id = int.Parse(this.comboBoxRole.SelectedValue.ToString());
            int kf_id = int.Parse(this.comboBoxKeyFigure.SelectedValue.ToString());
            // The value and setpoint text are stored exactly as typed.
            string val = this.textBoxIs.Text;
            string set = this.textBoxSet.Text;

            // Builds a comma list without a trailing comma: checked rows with ids 2, 5 and 7 give
            // "2,5,7", and with none checked dims stays empty.
            string dims = "";
            foreach (var item in this.checkedListBoxDimensions.CheckedItems)
            {
                DataRowView o = item as DataRowView;

                // Column 0 of each Dimension row is taken as its id.
                string dim_id = o[0].ToString();

                if (dims != "")
                {
                    dims += "," + dim_id;
                }
                else
                {
                    dims += dim_id;
                }
            }
            this.connectToDatabase();

            // An empty Id means the row does not exist yet; the insert passes null for Id so the
            // database supplies the key.
            if (Id == "")
            {
                // Role, goal and key figure ids go into EditorId, TargetId and KeyFigureId as
                // integer literals, while the text fields are bound as parameters.
                SQLiteCommand cmd = new SQLiteCommand("INSERT INTO BSC_Overview (Id, ProjectId, Article_Id, EditorId,TargetId,KeyFigureId,Value,Setpoint,DimensionId) VALUES (null,@projectId,@articleId," + role_id + "," + goal_id + "," + kf_id + ",@value,@setpoint,@dims)", m_dbConnection);
                cmd.Parameters.AddWithValue("@projectId", this.guid.ToString());
                cmd.Parameters.AddWithValue("@articleId", this.articleID);
                cmd.Parameters.AddWithValue("@value", val);
                cmd.Parameters.AddWithValue("@setpoint", set);
                cmd.Parameters.AddWithValue("@dims", dims);

                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (System.Exception ex)
                {
                    this.disconnectDatabase();
                    // Only the message is carried into the new exception, so callers see a plain
                    // Exception rather than the SQLite one.
                    throw new System.Exception(ex.Message);
                }
            }
            else
            {
                // The update matches Id, project and article together; if no row matches, nothing
                // changes and no error is raised.
                SQLiteCommand cmd = new SQLiteCommand("UPDATE BSC_Overview set Value = @value, Setpoint = @setpoint, DimensionId = @dims, EditorId = " + role_id + ", TargetId = " + goal_id + ", KeyFigureId =" + kf_id + " where Id = @id and ProjectId = @projectId and Article_Id = @articleId", m_dbConnection);
                cmd.Parameters.AddWithValue("@value", val);
                cmd.Parameters.AddWithValue("@setpoint", set);
                cmd.Parameters.AddWithValue("@dims", dims);
                cmd.Parameters.AddWithValue("@id", Id);
                cmd.Parameters.AddWithValue("@projectId", guid.ToString());
                cmd.Parameters.AddWithValue("@articleId", articleID);

                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (System.Exception ex)
                {
                    this.disconnectDatabase();
                    throw new System.Exception(ex.Message);
                }
            }

            // If ExecuteNonQuery throws, the connection is closed in its catch and the dialog
            // stays up.
            this.disconnectDatabase();

            this.Close();
        }

        /// <summary>
        /// Returns the number of rows deleted, or -1 when Id or articleID is empty or a
        /// SQLiteException occurs; SQLite errors are written to the console instead of thrown,
        /// while other exceptions reach the caller.
        /// </summary>
        internal int DeleteSelectedRow()
        {
            int n = -1;

            try
            {
                this.connectToDatabase();
                if (this.Id != "" && this.articleID != "" && this.guid.ToString() != "")
                {
                    SQLiteCommand cmd = new SQLiteCommand("DELETE from BSC_Overview where Id = @id and ProjectId = @projectId and Article_Id = @articleId", m_dbConnection);
                    cmd.Parameters.AddWithValue("@id", Id);
                    cmd.Parameters.AddWithValue("@projectId", guid.ToString());
                    cmd.Parameters.AddWithValue("@articleId", articleID);

                    try
                    {
                        n = cmd.ExecuteNonQuery();
                    }
                    catch (System.Exception)
                    {
                        this.disconnectDatabase();
                        // The connection is closed before rethrowing, and the outer catch then
                        // swallows it if it is a SQLiteException.
                        throw;
                    }
                }

                this.disconnectDatabase();
            }
            catch (SQLiteException ex)
            {
                Console.WriteLine(ex.Message);
            }

            return n;
        }
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Closes without writing anything to the database.
            this.Close();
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
        /// Positions, sizes and texts come from the form's resources through ApplyResources; this
        /// method sets only names, event hooks and a few window properties.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Matrix));
            this.buttonSave = new Button();
            this.buttonCancel = new Button();
            this.labelItem = new Label();
            this.comboBoxGoal = new ComboBox();
            this.comboBoxKeyFigure = new ComboBox();
            this.comboBoxRole = new ComboBox();
            this.textBoxIs = new TextBox();
            this.textBoxSet = new TextBox();
            this.checkedListBoxDimensions = new CheckedListBox();
            this.labelDimension = new Label();
            this.labelCurrVal = new Label();
            this.labelRole = new Label();
            this.labelGoal = new Label();
            this.labelKeyFigure = new Label();
            this.labelTargVal = new Label();
            this.SuspendLayout();
            // 
            // buttonSave
            // 
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // labelItem
            // 
            resources.ApplyResources(this.labelItem, "labelItem");
            this.labelItem.Name = "labelItem";
            // 
            // comboBoxGoal
            // 
            this.comboBoxGoal.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxGoal, "comboBoxGoal");
            this.comboBoxGoal.Name = "comboBoxGoal";
            this.comboBoxGoal.SelectedIndexChanged += new EventHandler(this.comboBoxGoal_SelectedIndexChanged);
            // 
            // comboBoxKeyFigure
            // 
            this.comboBoxKeyFigure.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxKeyFigure, "comboBoxKeyFigure");
            this.comboBoxKeyFigure.Name = "comboBoxKeyFigure";
            this.comboBoxKeyFigure.SelectedIndexChanged += new EventHandler(this.comboBoxKeyFigure_SelectedIndexChanged);
            // 
            // comboBoxRole
            // 
            this.comboBoxRole.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxRole, "comboBoxRole");
            this.comboBoxRole.Name = "comboBoxRole";
            this.comboBoxRole.SelectedIndexChanged += new EventHandler(this.comboBoxRole_SelectedIndexChanged);
            // 
            // textBoxIs
            // 
            resources.ApplyResources(this.textBoxIs, "textBoxIs");
            this.textBoxIs.Name = "textBoxIs";
            // 
            // textBoxSet
            // 
            resources.ApplyResources(this.textBoxSet, "textBoxSet");
            this.textBoxSet.Name = "textBoxSet";
            // 
            // checkedListBoxDimensions
            // 
            this.checkedListBoxDimensions.FormattingEnabled = true;
            resources.ApplyResources(this.checkedListBoxDimensions, "checkedListBoxDimensions");
            this.checkedListBoxDimensions.Name = "checkedListBoxDimensions";
            // 
            // labelDimension
            // 
            resources.ApplyResources(this.labelDimension, "labelDimension");
            this.labelDimension.Name = "labelDimension";
            // 
            // labelCurrVal
            // 
            resources.ApplyResources(this.labelCurrVal, "labelCurrVal");
            this.labelCurrVal.Name = "labelCurrVal";
            // 
            // labelRole
            // 
            resources.ApplyResources(this.labelRole, "labelRole");
            this.labelRole.Name = "labelRole";
            // 
            // labelGoal
            // 
            resources.ApplyResources(this.labelGoal, "labelGoal");
            this.labelGoal.Name = "labelGoal";
            // 
            // labelKeyFigure
            // 
            resources.ApplyResources(this.labelKeyFigure, "labelKeyFigure");
            this.labelKeyFigure.Name = "labelKeyFigure";
            // 
            // labelTargVal
            // 
            resources.ApplyResources(this.labelTargVal, "labelTargVal");
            this.labelTargVal.Name = "labelTargVal";
            // 
            // Matrix
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.labelTargVal);
            this.Controls.Add(this.labelKeyFigure);
            this.Controls.Add(this.labelGoal);
            this.Controls.Add(this.labelRole);
            this.Controls.Add(this.labelCurrVal);
            this.Controls.Add(this.labelDimension);
            this.Controls.Add(this.checkedListBoxDimensions);
            this.Controls.Add(this.textBoxSet);
            this.Controls.Add(this.textBoxIs);
            this.Controls.Add(this.comboBoxRole);
            this.Controls.Add(this.comboBoxKeyFigure);
            this.Controls.Add(this.comboBoxGoal);
            this.Controls.Add(this.labelItem);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSave);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Matrix";
            this.Load += new EventHandler(this.Matrix_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
