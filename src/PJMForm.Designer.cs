namespace PJMTool
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Drawing;
	using System.Reflection;
	using System.Resources;
	using System.Windows.Forms;
	
	public class pjmForm : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuStrip menuStripProjekt;
		private System.Windows.Forms.ToolStripMenuItem projektToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ladenToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem performanceIndexToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem createDimensionToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem createPerfofmaceIndexToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem createTargetToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem createRoleToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem overviewMatrixToolStripMenuItem;
		private ContextMenuStrip contextMenuStrip;
		private ToolStripMenuItem pIEntryToolStripMenuItem;
		private ToolStripMenuItem pIOverviewToolStripMenuItem;
		private ToolStripMenuItem closeToolStripMenuItem;
		private ToolStripMenuItem aboutToolStripMenuItem;
		private ToolStripMenuItem infoToolStripMenuItem;
		private ToolStripMenuItem exportToExcelToolStripMenuItem;
		private ToolStripMenuItem showToolStripMenuItem;
		private ToolStripMenuItem exportToCSVToolStripMenuItem;
		private BPMN.View.SelectionBox panelSelected;
		private TreeView treeViewLayers;
		private PictureBox pictureBoxService;
		private StatusStrip statusStrip1;
		private DataGridView dataGridViewKPI;
		private ContextMenuStrip contextMenuStripInEdit;
		private ToolStripMenuItem toolStripMenuItemEdit;
		private ToolStripMenuItem toolStripMenuItemDelete;
		private ToolStripMenuItem showToolStripMenuItem1;
		
		private static System.Guid pGuid;
		/// <summary>
		/// Gets the current project ID.
		/// </summary>
		/// <value>The current project ID</value>
		public String ProjectID
		{
			get
			{
				return PGuid.ToString();
			}
		}
		
		/// <summary>
		/// Gets or sets the current project's Guid.
		/// </summary>
		/// <value>The current project's Guid.</value>
		public static System.Guid PGuid
		{
			get
			{
				return pGuid;
			}
			set
			{
				pGuid = value;
			}
		}
		
		private void loadProjectId(string guidstring){
			PGuid = ToGuid(guidstring);
		}
		
		private System.Guid ToGuid(string src){
			byte[] stringbytes = System.Text.Encoding.UTF8.GetBytes(src);
	        byte[] hashedBytes = new
	            System.Security.Cryptography.SHA1CryptoServiceProvider()
	            .ComputeHash(stringbytes);
	        System.Array.Resize(ref hashedBytes, 16);
	        return new System.Guid(hashedBytes);
		}
		
		/// <summary>
		/// Hides the columns with the internal_id and id of the selected diagram.
		/// </summary>
		private void hideColumns(){
			DataGridViewColumn id = dataGridViewKPI.Columns[0];
			DataGridViewColumn projectid = dataGridViewKPI.Columns[1];
			id.Visible = false;
			projectid.Visible = false;
		}
		private bool hideExport = false;
		/// <summary>
		/// Checks whether the export menu items are hidden by the setup table.
		/// </summary>
		public void CheckHideExport(){
			System.Data.DataTable dt = PJMTool.Helper.Helper.getDataTable("Setup");
			if(dt!=null){
				try{
					String str = dt.Rows[0]["ene"].ToString();
					int i = -1;
					Int32.TryParse(str,out i);
					if(i == 100){
						hideExport = true;
					}
				}catch(Exception ){
					// in case the setup table wasn't created
				}				
			}
		}
		
		/// <summary>
		/// Hold the scale of the diagram image.
		/// </summary>
		float scale = 2f;
		
		private System.Collections.ArrayList treeNodes = new System.Collections.ArrayList();
		
		public void GetNodesRecursive(TreeNode oParentNode) {
			treeNodes.Add(oParentNode);
			foreach (TreeNode oSubNode in oParentNode.Nodes)
			{
				treeNodes.Add(oSubNode);
				   
				GetNodesRecursive(oSubNode);
			}
		}

		/// <summary>
		/// Search for the node with a specific name and uuid.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="id">The uuid.</param>
		/// <returns></returns>
		public TreeNode findTreeNodeByText(String name, String id){
			TreeNode result = null;
			treeNodes.Clear();
			
			foreach(TreeNode node in treeViewLayers.Nodes) {
		     	GetNodesRecursive(node);
		  	} 
			foreach(TreeNode node in treeNodes){
				String iid = ((IdObject)node.Tag).REAL_ID;
				if(node.Text==name && iid==id){
					result = node;
					return result;
				}
			}
			return result;
		}
		
		public pjmForm()
		{
			InitializeComponent();
			CheckHideExport();
			if(hideExport){
				exportToCSVToolStripMenuItem.Visible = false;
				exportToExcelToolStripMenuItem.Visible = false;
			}
		}
		private void ladenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				treeViewLayers.Nodes.Clear();
				string filename = string.Empty;
                string fileNameOnly = string.Empty;

                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "BPMN (*.xslx;*.xls;*.bpmn)|*.xlsx;*.xls;*.bpmn";
                dlg.Title =  "BPMN Model";
                dlg.CheckPathExists = true;
				if (dlg.ShowDialog() == DialogResult.OK)
                {
                    filename = dlg.FileName;
                    fileNameOnly = dlg.SafeFileName;
                    string ext = System.IO.Path.GetExtension(filename).ToLower();
                     if (ext ==".xlsx" || ext==".xls") {
                     	loadXLSX(filename, fileNameOnly);
                     } else if(ext == ".bpmn"){
						loadBPMN(filename, fileNameOnly);
                     }
				}
				else{
					performanceIndexToolStripMenuItem.Enabled = false;
					ladenToolStripMenuItem.Enabled = true;
					closeToolStripMenuItem.Enabled = false;
				}
			}
			catch(Exception ex)
			{
				ResourceManager resManager = new global::System.Resources.ResourceManager("PJMTool.pjmForm", Assembly.GetExecutingAssembly());
				MessageBox.Show(resManager.GetString("msg.WrongFormat"));
			}
		}
		
		/// <summary>
		/// Loads the XLS/XLSX and reads the worksheet names to build a TreeView.
		/// </summary>
		/// <param name="path">The path of the XLS/XLSX.</param>
		/// <param name="fn">The Filename</param>
		private void loadXLSX(string path, string fn){
			System.Data.OleDb.OleDbConnection con = null;
			try{
				string connstring = "";
				string xlsapp = System.IO.Path.GetExtension(path).ToLower();
				string imagepath = System.IO.Path.GetDirectoryName(path)+@"\"+System.IO.Path.GetFileNameWithoutExtension(fn)+".png";				
				if(System.IO.File.Exists(imagepath)){
					diagramImage = System.Drawing.Image.FromFile(imagepath);
					ZoomReset();
				}
				Console.WriteLine(imagepath);
				if(xlsapp.Trim()==".xls"){
			            connstring = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path + ";Extended Properties=\"Excel 8.0;HDR=Yes;IMEX=2\"";
				}else if(xlsapp.Trim()==".xlsx") {
			            connstring = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + path + ";Extended Properties=\"Excel 12.0;HDR=Yes;IMEX=2\"";
				}
				
				String query = "SELECT [Typname],[Name] FROM [Objekte$]";
				con = new System.Data.OleDb.OleDbConnection(connstring);
				if (con.State == System.Data.ConnectionState.Closed) 
					con.Open();
				DateTime ct=System.IO.File.GetCreationTimeUtc(path);
				loadProjectId(fn+"-"+ct.ToShortDateString()+"-"+ct.ToLongTimeString());
				
				
				System.Data.OleDb.OleDbDataAdapter oda = new System.Data.OleDb.OleDbDataAdapter(new System.Data.OleDb.OleDbCommand(query, con));
				System.Data.DataSet data = new System.Data.DataSet();
				oda.Fill(data);
				String firstLayer = "X_";
				int subindex = 1;
				int index = 0;
				foreach(System.Data.DataRow row in data.Tables[0].Rows){
					string typ = row[0].ToString();
					string inhalt = row[1].ToString();
					Console.WriteLine(typ +"-"+inhalt);
					String topLevelLayer = "X_";
					if(firstLayer != "X_")
						topLevelLayer = firstLayer.Substring(3);
					if(typ.Equals("Lane") && !typ.Equals(topLevelLayer)){					
						firstLayer = index+"_"+inhalt;
						index = index+1;
						TreeNode newlayer = new TreeNode();
						newlayer.Text = inhalt;
						newlayer.Tag = new IdObject(index.ToString(),"");
						treeViewLayers.Nodes.Add(newlayer);
						subindex = 1;
					}else if(firstLayer != null && firstLayer !="X_" && inhalt!=""){
						int fix = index - 1;
						TreeNode newlayer = new TreeNode();
						newlayer.Text = inhalt;
                        newlayer.Tag = new IdObject(fix+"."+subindex,"");
						treeViewLayers.Nodes[fix].Nodes.Add(newlayer);
						subindex = subindex+1;
					
					}
				}
				oda.Dispose();
				con.Close();
				con.Dispose();				
				
				treeViewLayers.ExpandAll();		
				performanceIndexToolStripMenuItem.Enabled = true;
				ladenToolStripMenuItem.Enabled = false;
				closeToolStripMenuItem.Enabled = true;
			}catch(Exception ex){
				if(con!=null && con.State != System.Data.ConnectionState.Closed) 
					con.Close();
				throw;
			}
		}
		
		/// <summary>
		/// Loads BPMN from path. Read BPMN Elements from BPMN.Model-Class.
		/// </summary>
		/// <param name="path">The path of the BPMN.</param>
		/// <param name="fn">The Filename</param>
		private void loadBPMN(string path, String fn){
			panelSelected.Visible = false;
			model = BPMN.Model.Read(path);
			diagramImage = model.GetImage(0, scale);
			ZoomReset();
			DateTime ct=System.IO.File.GetCreationTimeUtc(path);
			loadProjectId(fn+"-"+ct.ToShortDateString()+"-"+ct.ToLongTimeString());
			int pix = 1;
			int cix = 1;
			int ix = 0;
			bool collab = false;
			foreach(BPMN.Element element in model.Elements){
			
				if(element==null || !(element.TypeName.Contains("BPMN")) ){
					
					string elementType = element.TypeName;
					if(elementType == "participant"){
						collab = true;
						System.Console.WriteLine(element.TypeName +"-"+element.ID);
						String pool = element.Attributes["name"].ToString();
						if(pool == null || pool == ""){
							pool = element.ID;
						}
						String processreference = element.Attributes["processRef"].ToString();
						
						TreeNode newlayer = new TreeNode();
						newlayer.Text = pool;
						newlayer.Tag = new IdObject(ix.ToString(),element.ID, element);
						treeViewLayers.Nodes.Add(newlayer);
						BPMN.Element processElem = model.ElementByID(processreference);
						if(processElem != null){
							if(processElem.Elements["laneSet"] != null){
								loadLanes(processElem, ix, cix, pix);
							}
							loadSubprocess(processElem, ix, cix, pix);
							loadTaskTypes(processElem, ix, cix);
						}
						
						ix++;
					}
					if(elementType == "process"  && !collab){
						String pool = element.Attributes["name"].ToString();
						if(pool == null || pool == ""){
							pool = element.ID;
						}
						String processreference = element.ID;
						
						TreeNode newlayer = new TreeNode();
						newlayer.Text = pool;
						newlayer.Tag = new IdObject(ix.ToString(),element.ID, element);
						treeViewLayers.Nodes.Add(newlayer);
						BPMN.Element processElem = model.ElementByID(processreference);
						loadSubElements(processElem, ix, cix, pix);
						ix++;
					}
				}
			}
			treeViewLayers.ExpandAll();		
			performanceIndexToolStripMenuItem.Enabled = true;
			ladenToolStripMenuItem.Enabled = false;
			closeToolStripMenuItem.Enabled = true;
			
		}
		
		private void loadSubElements(BPMN.Element processElem, int index, int subindex, int subsubindex){
			if(processElem!=null){
				if(processElem.Elements["laneSet"] != null){
					loadLanes(processElem, index, subindex, subsubindex);
				}
				loadSubprocess(processElem, index, subindex, subsubindex);
				loadTaskTypes(processElem, index, subindex);
			}
			index++;
		}
		
		private void loadTaskTypes(BPMN.Element processElem, int index, int subindex){
			loadTasks(processElem, "task", index, subindex);
			loadTasks(processElem, "userTask", index, subindex);
			loadTasks(processElem, "serviceTask", index, subindex);
			loadTasks(processElem, "sendTask", index, subindex);
			loadTasks(processElem, "receiveTask", index, subindex);
			loadTasks(processElem, "scriptTask", index, subindex);
			loadTasks(processElem, "businessRuleTask",index, subindex);
		}
		
		/// <summary>
		/// Loads the lanes of a BPMN-Process.
		/// </summary>
		/// <param name="processElem">The BPMN-Element of the process.</param>
		/// <param name="index">The index of the node in treeView.</param>
		/// <param name="subindex">The sub-index of the node.</param>
		/// <param name="subsubindex">The sub-sub-index of the node.</param>
		private void loadLanes(BPMN.Element processElem, int index, int subindex, int subsubindex){
				foreach(BPMN.Element lanesetelement in processElem.Elements["laneSet"]){
					foreach(BPMN.Element lane in lanesetelement.Elements["lane"]){
						String lanename = lane.Attributes["name"].ToString();
						if(lanename == null || lanename == ""){
							lanename = lane.ID;
						}
						TreeNode lanenode = new TreeNode();
						lanenode.Text = lanename;
						lanenode.Tag = new IdObject(index.ToString()+"."+subindex,lane.ID, lane);
						treeViewLayers.Nodes[index].Nodes.Add(lanenode);
						foreach(BPMN.Element flowNodeRefElem in lane.Elements["flowNodeRef"]){
							BPMN.Element task = model.ElementByID((flowNodeRefElem.Attributes["Value"]));
							if(task != null){
								if(task.TypeName == "task" 
								   || task.TypeName == "userTask" 
								   || task.TypeName == "scriptTask"
								   || task.TypeName == "sendTask"
								   || task.TypeName == "receiveTask"
								   || task.TypeName == "serviceTask"
								   || task.TypeName == "businessRuleTask"){
									int fix = subindex-1;
									String taskname = task.Attributes["name"].ToString();
									if(taskname == null || taskname == ""){
										taskname = task.ID;
									}
									TreeNode currentNode = treeViewLayers.Nodes[index].Nodes[fix];
									if(currentNode != null){
										TreeNode tasknode = new TreeNode();
										tasknode.Text = taskname;
										tasknode.Tag = new IdObject(index.ToString()+"."+subindex+"."+subsubindex,task.ID, task);
										currentNode.Nodes.Add(tasknode);
										subsubindex++;
									}
								}
							}
						}
						subindex++;
						subsubindex = 1;
					}
					subindex = 1;
				}
			
		}
		/// <summary>
		/// Loads subprocess tasktypes of a BPMN-Process.
		/// </summary>
		/// <param name="processElem">The BPMN-Element of the process.</param>
		/// <param name="index">The index of the node in treeView.</param>
		/// <param name="subindex">The sub-index of the node.</param>
		/// <param name="subsubindex">The sub-sub-index of the node.</param>
		private void loadSubprocess(BPMN.Element processElem, int index, int subindex, int subsubindex){
				if(processElem.Elements["subProcess"] != null){
					foreach(BPMN.Element subprocess in processElem.Elements["subProcess"]){
						subindex = treeViewLayers.Nodes[index].Nodes.Count + 1;
						String subprocessname = subprocess.Attributes["name"].ToString();
						if(subprocessname == null || subprocessname == ""){
							subprocessname = subprocess.ID;
						}
						TreeNode subprocessnode = new TreeNode();
						subprocessnode.Text = subprocessname;
						subprocessnode.Tag = new IdObject(index.ToString()+"."+subindex,subprocess.ID, subprocess);
						treeViewLayers.Nodes[index].Nodes.Add(subprocessnode);
						
						loadTasksSpecial(subprocess, "task", index, subindex, subsubindex);
						loadTasksSpecial(subprocess, "userTask", index, subindex, subsubindex);
						loadTasksSpecial(subprocess, "serviceTask", index, subindex, subsubindex);
						loadTasksSpecial(subprocess, "sendTask", index, subindex, subsubindex);
						loadTasksSpecial(subprocess, "receiveTask", index, subindex, subsubindex);
						loadTasksSpecial(subprocess, "scriptTask", index, subindex, subsubindex);
						loadTasksSpecial(subprocess, "businessRuleTask",index, subindex, subsubindex);
					}
					subindex = 1; // reset subindex
				}
		}
		
		/// <summary>
		/// Loads general tasktypes from a BPMN-Process.
		/// </summary>
		/// <param name="processElem">The BPMN-Element of the process.</param>
		/// <param name="taskType">The type of the task e.g. "userTask"</param>
		/// <param name="pix">The index of the node in treeView.</param>
		/// <param name="cix">The sub-node index.</param>
		private void loadTasks(BPMN.Element processElem, string taskType, int pix, int cix){
			try{
				if(processElem.Elements[taskType] != null && processElem.Elements["laneSet"]==null){
					foreach(BPMN.Element element in processElem.Elements[taskType]){
						
						String tasknodename = element.Attributes["name"].ToString();
						if(tasknodename ==null || tasknodename == ""){
							tasknodename = element.ID;
						}
						TreeNode tasknode = new TreeNode();
						tasknode.Text = tasknodename;
						tasknode.Tag = new IdObject(pix.ToString()+"."+(treeViewLayers.Nodes[pix].Nodes.Count+1),element.ID, element);
						treeViewLayers.Nodes[pix].Nodes.Add(tasknode);
						cix++;
					}
					cix = 1;
				}
			}catch(Exception ex){
				System.Console.WriteLine("Element: "+ taskType +" not found.");
			}
		}
		/// <summary>
		/// Loads the special tasktypes which are contained in subproccess.
		/// </summary>
		/// <param name="elSub">The BPMN-Element as subprocess.</param>
		/// <param name="taskType">Type of the task e.g. "userTask"</param>
		/// <param name="index">The prevoius index of the treeView.</param>
		/// <param name="subindex">The sub-node index.</param>
		/// <param name="subsubindex">The sub-sub-node index.</param>
		private void loadTasksSpecial(BPMN.Element elSub, string taskType, int index, int subindex, int subsubindex){
			try{
				if(elSub.Elements[taskType] != null){
					foreach(BPMN.Element task in elSub.Elements[taskType]){
						int fix = subindex-1;
						String taskname = task.Attributes["name"].ToString();
						if(taskname == null || taskname == ""){
							taskname = task.ID;
						}
						TreeNode currentNode = treeViewLayers.Nodes[index].Nodes[fix];
						if(currentNode != null){
							TreeNode tasknode = new TreeNode();
							tasknode.Text = taskname;
							tasknode.Tag = new IdObject(index.ToString()+"."+subindex+"."+(currentNode.Nodes.Count+1),task.ID, task);
							currentNode.Nodes.Add(tasknode);
							subsubindex++;
						}
					}
					subindex++;
					subsubindex = 1;
				}
			}catch(Exception ex){
				System.Console.WriteLine("Element: "+ taskType +" not found.");
			}
		}
		
		/// <summary>
		/// Hides the datagrid and fits the picturebox in frame.
		/// </summary>
		private void resizeView(){
			dataGridViewKPI.Hide();
			pictureBoxService.Height = pictureBoxService.Height+dataGridViewKPI.Height;
			ZoomReset();
		}	
		
		/// <summary>
		/// Closes the application.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		
		/// <summary>
		/// Creates an instance of "CRUD"(see Helpers/CRUD-Class) for Dimensions inclued in BSC. Generic CRUD works
		/// for all BCS elements like goal,measure, ... .
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		private void createDimensionToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CRUD a = new CRUD("Dimension", createDimensionToolStripMenuItem.Text);
			a.ShowDialog();
			treeViewLayers_AfterSelect(this, new TreeViewEventArgs(treeViewLayers.SelectedNode));
		}
		
		/// <summary>
		/// Creates an instance of "CRUD"(see Helpers/CRUD-Class) for Key-Fugures inclued in BSC. Generic CRUD works
		/// for all BCS elements like goal,measure, ... .
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		private void createPerfofmaceIndexToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CRUD a = new CRUD("Key_Figure", createPerfofmaceIndexToolStripMenuItem.Text);
			a.ShowDialog();
			treeViewLayers_AfterSelect(this, new TreeViewEventArgs(treeViewLayers.SelectedNode));
		}
		
		/// <summary>
		/// Creates an instance of "CRUD"(see Helpers/CRUD-Class) for Goals inclued in BSC. Generic CRUD works
		/// for all BCS elements like goal,measure, ... .
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		private void createTargetToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CRUD a = new CRUD("Goal", createTargetToolStripMenuItem.Text);
			a.ShowDialog();
			treeViewLayers_AfterSelect(this, new TreeViewEventArgs(treeViewLayers.SelectedNode));
		}
		
		/// <summary>
		/// Creates an instance of "CRUD"(see Helpers/CRUD-Class) for Role inclued in BSC. Generic CRUD works
		/// for all BCS elements like goal,measure, ... .
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		private void createRoleToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CRUD a = new CRUD("Role", createRoleToolStripMenuItem.Text);
			a.ShowDialog();
			treeViewLayers_AfterSelect(this, new TreeViewEventArgs(treeViewLayers.SelectedNode));
		}
		
		/// <summary>
		/// Rightclick menu in treeView.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>	
		void treeViewLayers_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				treeViewLayers.SelectedNode = treeViewLayers.GetNodeAt(e.X,e.Y);
				
				// invokes the Context Menu Strip
				if (treeViewLayers.SelectedNode != null)
					contextMenuStrip.Show(treeViewLayers, e.Location);
			}
		}
		
		/// <summary>
		/// Opens a new Matrix for the selected node.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		void pIEntryToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Matrix m = new Matrix(((IdObject)treeViewLayers.SelectedNode.Tag).INTERNAL_ID,"");
			m.FormClosing += new FormClosingEventHandler(M_FormClosing);
			m.ShowDialog();
		}
		
		/// <summary>
		/// Handles the FormClosing event of the M control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="FormClosingEventArgs"/> instance containing the event data.</param>
		private void M_FormClosing(object sender, FormClosingEventArgs e)
		{
			TreeNode selectedNode = treeViewLayers.SelectedNode;
			treeViewLayers_AfterSelect(this, new TreeViewEventArgs(selectedNode));
		}
		
		/// <summary>
		/// Create a new instance of OverviewMatrix with an element id.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		void pIOverviewToolStripMenuItem_Click(object sender, EventArgs e)
		{
			String id = ((IdObject)treeViewLayers.SelectedNode.Tag).INTERNAL_ID;
			OverviewMatrix oM = new OverviewMatrix("BSC_Overview",id);
			oM.Show();
			oM.hideColumns();
		}
		
		/// <summary>
		/// NOT implemented
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		void overviewMatrixToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// Resets parameters like tree, image, model, guid and disables unavailable menu items.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		void closeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			treeViewLayers.Nodes.Clear();
			PGuid = System.Guid.NewGuid();
			performanceIndexToolStripMenuItem.Enabled = false;
			closeToolStripMenuItem.Enabled = false;
			ladenToolStripMenuItem.Enabled = true;
			
			// Resets DataGridView
			dataGridViewKPI.DataSource = null;
			if(dataGridViewKPI.Visible)
				pictureBoxService.Height = pictureBoxService.Height+dataGridViewKPI.Height;
			dataGridViewKPI.Hide();	
			pictureBoxService.Image = null;
			pictureBoxService.Refresh();
			
			// Reset values
			model = null;
			if(diagramImage != null)
				diagramImage.Dispose();
			diagramImage = null;
		}
		
        /// <summary>
        /// Holds the last main model.
        /// </summary>
        BPMN.Model model;
		System.Drawing.Image diagramImage;
		double zoomRatio;
		
		/// <summary>
		/// Initializes the context and disables unavailable menu items.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		void pjmForm_Load(object sender, EventArgs e)
		{
			// Initial settings
			performanceIndexToolStripMenuItem.Enabled = false;
			closeToolStripMenuItem.Enabled = false;
			treeViewLayers.SelectedNode = null;
			resizeView();
		}
		/// <summary>
		/// Shows a wndow with version and copyright.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		private void infoToolStripMenuItem_Click(object sender, EventArgs e)
		{
			AboutBox ab = new AboutBox();
			ab.ShowDialog();
		}
		
		/// <summary>
		/// Shows the OverviewMatrix generic. Shows all available data in the database.
		/// No specific node is selected.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		private void showToolStripMenuItem_Click(object sender, EventArgs e)
		{
			OverviewMatrix oM = new OverviewMatrix("BSC_Overview","");
			oM.Show();
			oM.hideColumns();
		}
		/// <summary>
		/// Exports the overview table to excel.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		private void exportToExcelToolStripMenuItem_Click(object sender, EventArgs e)
		{
			OverviewMatrix oM = new OverviewMatrix("BSC_Overview","");
			oM.ExportToExcel();
		}
		
		/// <summary>
		/// Exports the overview table to csv.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		private void exportToCSVToolStripMenuItem_Click(object sender, EventArgs e)
		{
			OverviewMatrix oM = new OverviewMatrix("BSC_Overview","");
			oM.ExportToCSV();
		}
		
		void pictureBoxService_Click(object sender, EventArgs e)
		{
			Point p = ((MouseEventArgs)e).Location;
			p.X = (int)((p.X/zoomRatio) / scale);
			p.Y = (int)((p.Y/zoomRatio) / scale);
			panelSelected.Visible = false;
			if(model != null){
				BPMN.Diagram d = model.Diagrams[0];
				
				// find selected Element
				String refID = null;
				
				BPMN.Shape selectedShape = BPMN.Geometry.ShapeAtPoint(d, p);
				if(selectedShape!= null){
					refID = selectedShape.ElementRef;
					
				} else {
					//SearchEdge
					List<BPMN.Edge> selectedElements = BPMN.Geometry.EdgesAtPoint(d, p, 1);
					if(selectedElements != null && selectedElements.Count > 0){
						refID = selectedElements[0].ElementRef;
					}
				}

				BPMN.Element selectedElement = model.ElementByID(refID);
				
				if(selectedElement != null && selectedShape != null){
					if(selectedElement.Attributes.ContainsKey("name")){
						String name = selectedElement.Attributes["name"].ToString();
						TreeNode treeNode = findTreeNodeByText(name,selectedElement.ID);
						if(treeNode!=null){
							treeViewLayers.SelectedNode = treeNode;
						}else{
							treeViewLayers.SelectedNode = null;
							if(dataGridViewKPI.Visible){
								resizeView();
							}
						}
					}
					Rectangle r = selectedShape.Bounds[0];
					r.X = (int)(r.X*zoomRatio*scale) + treeViewLayers.Width+6 ;
					r.Y = (int)(r.Y*zoomRatio*scale) + 28;
					r.Width = (int)(r.Width*zoomRatio*scale) + 2;
					r.Height = (int)(r.Height*zoomRatio*scale) + 2;

					panelSelected.Location = r.Location;
					panelSelected.BackColor = System.Drawing.Color.Transparent;
					panelSelected.Size = r.Size;
					panelSelected.Visible = true;
					return;
				} else {
					treeViewLayers.SelectedNode = null;
					if(dataGridViewKPI.Visible){
						resizeView();
						
					}
				}
			}
			if(dataGridViewKPI!= null && dataGridViewKPI.Visible){
						resizeView();
						treeViewLayers.SelectedNode = null;
			}
		}
		
		void panelSelected_Click_1(object sender, EventArgs e)
		{
			MouseEventArgs m = (MouseEventArgs)e;
			Point p = pictureBoxService.PointToClient(panelSelected.PointToScreen(m.Location));
			pictureBoxService_Click(sender, new MouseEventArgs(m.Button, m.Clicks, p.X, p.Y, m.Delta));
		}
		
		/// <summary>
		/// Resizes an image to the given width and height.
		/// </summary>
		/// <param name="image">The image.</param>
		/// <param name="width">The width.</param>
		/// <param name="height">The height.</param>
		/// <returns></returns>
		public static Bitmap ResizeImage(Image image, int width, int height)
		{
			if(width<0 || height<0){
				width = image.Width;
				height = image.Height;
			}
			//  http://stackoverflow.com/questions/1922040/how-to-resize-an-image-c-sharp
		    var destRect = new Rectangle(0, 0, width, height);
		    var destImage = new Bitmap(width, height);

		    destImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);

		    using (var graphics = Graphics.FromImage(destImage))
		    {
		        graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
		        graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
		        graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
		        graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
		        graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

		        using (var wrapMode = new System.Drawing.Imaging.ImageAttributes())
		        {
		            wrapMode.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
		            graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
		        }
		    }

		    return destImage;
		}
		
		private void ZoomReset()
		{
			if (diagramImage == null) return;
			double rx = (pictureBoxService.Width - 20) / (double)diagramImage.Width;
			double ry = (pictureBoxService.Height-20 ) / (double)diagramImage.Height;
			double ratio = Math.Min(rx, ry);
			Zoom(ratio);
		}
		
		private void Zoom(double ratio)
		{
			if (diagramImage == null) return;
			int w = (int)(ratio * diagramImage.Width);
			int h = (int)(ratio * diagramImage.Height);
			Bitmap resizedImage = ResizeImage(diagramImage, w, h);
			Image shownImage = pictureBoxService.Image;
			pictureBoxService.Image = resizedImage;
			if(shownImage != null)
				shownImage.Dispose();
			panelSelected.Visible = false;
			zoomRatio = ratio;
		}
		
		void pjmForm_Resize(object sender, EventArgs e)
		{
			ZoomReset();
		}
		
		/// <summary>
		/// Creates a new Generic instance of OverviewMatrix with internal_id of a TreeNodeObject.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="TreeViewEventArgs"/> instance containing the event data.</param>
		void treeViewLayers_AfterSelect(object sender, TreeViewEventArgs e)
		{
			IdObject nodeObject = treeViewLayers.SelectedNode != null ? (IdObject)treeViewLayers.SelectedNode.Tag : null;
			if(nodeObject!=null){
				string id = nodeObject.INTERNAL_ID;
				OverviewMatrix oM = new OverviewMatrix("BSC_Overview",id);
				System.Data.DataTable dt = oM.loadAllData();
				if(dt.Rows.Count >0){
					dataGridViewKPI.DataSource = dt;
					hideColumns();
					if(!dataGridViewKPI.Visible){
						dataGridViewKPI.Show();
						pictureBoxService.Height = pictureBoxService.Height - dataGridViewKPI.Height;
						
					}
					ZoomReset();
				}else{
					if(dataGridViewKPI.Visible){
						resizeView();
					}
					ZoomReset();
				}
			}
		}
		
		void showToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			ParallelCoordinates pC = new ParallelCoordinates();
			pC.ShowDialog();
			
		}
		
		void pictureBoxService_Resize(object sender, EventArgs e)
		{
		}
		
		void dataGridViewKPI_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
		}
		
		void dataGridViewKPI_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				contextMenuStripInEdit.Show(dataGridViewKPI, new Point(e.X, e.Y));
			}
		}
		/// <summary>
		/// Loads data for a selected row in the UI-DataGridView in Matrix(Helpers Folder).
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		void toolStripMenuItemEdit_Click(object sender, EventArgs e)
		{
			if(dataGridViewKPI.SelectedRows.Count == 0){
				return;
			}
			DataGridViewRow dRow = dataGridViewKPI.SelectedRows[0]; 
			if(dRow !=null){
				String id = dRow.Cells[0].Value.ToString();
				String elementID = dRow.Cells[2].Value.ToString();
				String role = dRow.Cells[3].Value.ToString();
				String goal = dRow.Cells[4].Value.ToString();
				String keyFigure = dRow.Cells[5].Value.ToString();
				String value = dRow.Cells[6].Value.ToString().Replace(',','.');
				String setpoint = dRow.Cells[7].Value.ToString().Replace(',','.');
				
				Matrix m = new Matrix(elementID,id);	
				
				
				// Get original rows with position of dimension and check in matrix
				DataTable dataTable = m.getSpecificDataTable("BSC_Overview", id);
				

				m.FormClosing += new FormClosingEventHandler(M_FormClosing);
				
				// The dimension columns follow a Hashtable, the checked list the Dimension table
				DataTable dimensions = m.getDataTable("Dimension");
				for(int ix = 0; ix < dimensions.Rows.Count; ix++){
					if(dRow.Cells[dimensions.Rows[ix]["Name"].ToString()].Value.ToString()=="X"){
						m.setDimension(ix, true);
					}
				}

				// If exactly one original row exists, set via index
				if(dataTable.Rows.Count == 1 ){
					try{
						DataRow row = dataTable.Rows[0];
						int roleix = int.Parse(row[3].ToString());
						int goalix = int.Parse(row[4].ToString());
						int keyFigureix = int.Parse(row[5].ToString());
						
						m.setMatrixWithIndexes(roleix, goalix, keyFigureix, value, setpoint);
					}catch(Exception ){
						m.setMatrix(role, goal, keyFigure, value, setpoint);
					}
					
				}else{
				//else set via strings
					m.setMatrix(role, goal, keyFigure, value, setpoint);
				}
				
				m.ShowDialog();
			}
		}
	/// <summary>
	/// Deletes the selected row with the given id in UI-DataGridview via Matrix.
	/// </summary>
	/// <param name="sender">The sender.</param>
	/// <param name="e">The e.</param>
		void toolStripMenuItemDelete_Click(object sender, EventArgs e)
		{
			if(dataGridViewKPI.SelectedRows.Count == 0){
				return;
			}
			DataGridViewRow dRow = dataGridViewKPI.SelectedRows[0]; 
			if(dRow !=null){
				String id = dRow.Cells[0].Value.ToString();
				String elementID = dRow.Cells[2].Value.ToString();
				
				Matrix m = new Matrix(elementID,id);
				m.DeleteSelectedRow();
				TreeNode selectedNode = treeViewLayers.SelectedNode;
				treeViewLayers_AfterSelect(this, new TreeViewEventArgs(selectedNode));
			}
		}
			
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(pjmForm));
			this.menuStripProjekt = new System.Windows.Forms.MenuStrip();
			this.projektToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ladenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.performanceIndexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.createDimensionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.createPerfofmaceIndexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.createTargetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.createRoleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.overviewMatrixToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exportToExcelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exportToCSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.infoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.pIEntryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pIOverviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.treeViewLayers = new System.Windows.Forms.TreeView();
			this.panelSelected = new BPMN.View.SelectionBox();
			this.pictureBoxService = new System.Windows.Forms.PictureBox();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.dataGridViewKPI = new System.Windows.Forms.DataGridView();
			this.contextMenuStripInEdit = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItemEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStripProjekt.SuspendLayout();
			this.contextMenuStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxService)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewKPI)).BeginInit();
			this.contextMenuStripInEdit.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStripProjekt
			// 
			this.menuStripProjekt.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
					this.projektToolStripMenuItem,
					this.performanceIndexToolStripMenuItem,
					this.aboutToolStripMenuItem});
			resources.ApplyResources(this.menuStripProjekt, "menuStripProjekt");
			this.menuStripProjekt.Name = "menuStripProjekt";
			// 
			// projektToolStripMenuItem
			// 
			this.projektToolStripMenuItem.Checked = true;
			this.projektToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Indeterminate;
			this.projektToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
					this.ladenToolStripMenuItem,
					this.closeToolStripMenuItem,
					this.exitToolStripMenuItem});
			this.projektToolStripMenuItem.Name = "projektToolStripMenuItem";
			resources.ApplyResources(this.projektToolStripMenuItem, "projektToolStripMenuItem");
			// 
			// ladenToolStripMenuItem
			// 
			this.ladenToolStripMenuItem.Name = "ladenToolStripMenuItem";
			resources.ApplyResources(this.ladenToolStripMenuItem, "ladenToolStripMenuItem");
			this.ladenToolStripMenuItem.Click += new System.EventHandler(this.ladenToolStripMenuItem_Click);
			// 
			// closeToolStripMenuItem
			// 
			this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
			resources.ApplyResources(this.closeToolStripMenuItem, "closeToolStripMenuItem");
			this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// performanceIndexToolStripMenuItem
			// 
			this.performanceIndexToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
					this.createDimensionToolStripMenuItem,
					this.createPerfofmaceIndexToolStripMenuItem,
					this.createTargetToolStripMenuItem,
					this.createRoleToolStripMenuItem,
					this.overviewMatrixToolStripMenuItem});
			this.performanceIndexToolStripMenuItem.Name = "performanceIndexToolStripMenuItem";
			resources.ApplyResources(this.performanceIndexToolStripMenuItem, "performanceIndexToolStripMenuItem");
			// 
			// createDimensionToolStripMenuItem
			// 
			this.createDimensionToolStripMenuItem.Name = "createDimensionToolStripMenuItem";
			resources.ApplyResources(this.createDimensionToolStripMenuItem, "createDimensionToolStripMenuItem");
			this.createDimensionToolStripMenuItem.Click += new System.EventHandler(this.createDimensionToolStripMenuItem_Click);
			// 
			// createPerfofmaceIndexToolStripMenuItem
			// 
			this.createPerfofmaceIndexToolStripMenuItem.Name = "createPerfofmaceIndexToolStripMenuItem";
			resources.ApplyResources(this.createPerfofmaceIndexToolStripMenuItem, "createPerfofmaceIndexToolStripMenuItem");
			this.createPerfofmaceIndexToolStripMenuItem.Click += new System.EventHandler(this.createPerfofmaceIndexToolStripMenuItem_Click);
			// 
			// createTargetToolStripMenuItem
			// 
			this.createTargetToolStripMenuItem.Name = "createTargetToolStripMenuItem";
			resources.ApplyResources(this.createTargetToolStripMenuItem, "createTargetToolStripMenuItem");
			this.createTargetToolStripMenuItem.Click += new System.EventHandler(this.createTargetToolStripMenuItem_Click);
			// 
			// createRoleToolStripMenuItem
			// 
			this.createRoleToolStripMenuItem.Name = "createRoleToolStripMenuItem";
			resources.ApplyResources(this.createRoleToolStripMenuItem, "createRoleToolStripMenuItem");
			this.createRoleToolStripMenuItem.Click += new System.EventHandler(this.createRoleToolStripMenuItem_Click);
			// 
			// overviewMatrixToolStripMenuItem
			// 
			this.overviewMatrixToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
					this.showToolStripMenuItem,
					this.exportToExcelToolStripMenuItem,
					this.exportToCSVToolStripMenuItem,
					this.showToolStripMenuItem1});
			this.overviewMatrixToolStripMenuItem.Name = "overviewMatrixToolStripMenuItem";
			resources.ApplyResources(this.overviewMatrixToolStripMenuItem, "overviewMatrixToolStripMenuItem");
			this.overviewMatrixToolStripMenuItem.Click += new System.EventHandler(this.overviewMatrixToolStripMenuItem_Click);
			// 
			// showToolStripMenuItem
			// 
			this.showToolStripMenuItem.Name = "showToolStripMenuItem";
			resources.ApplyResources(this.showToolStripMenuItem, "showToolStripMenuItem");
			this.showToolStripMenuItem.Click += new System.EventHandler(this.showToolStripMenuItem_Click);
			// 
			// exportToExcelToolStripMenuItem
			// 
			resources.ApplyResources(this.exportToExcelToolStripMenuItem, "exportToExcelToolStripMenuItem");
			this.exportToExcelToolStripMenuItem.Name = "exportToExcelToolStripMenuItem";
			this.exportToExcelToolStripMenuItem.Click += new System.EventHandler(this.exportToExcelToolStripMenuItem_Click);
			// 
			// exportToCSVToolStripMenuItem
			// 
			this.exportToCSVToolStripMenuItem.Name = "exportToCSVToolStripMenuItem";
			resources.ApplyResources(this.exportToCSVToolStripMenuItem, "exportToCSVToolStripMenuItem");
			this.exportToCSVToolStripMenuItem.Click += new System.EventHandler(this.exportToCSVToolStripMenuItem_Click);
			// 
			// showToolStripMenuItem1
			// 
			this.showToolStripMenuItem1.Name = "showToolStripMenuItem1";
			resources.ApplyResources(this.showToolStripMenuItem1, "showToolStripMenuItem1");
			this.showToolStripMenuItem1.Click += new System.EventHandler(this.showToolStripMenuItem1_Click);
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
					this.infoToolStripMenuItem});
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
			// 
			// infoToolStripMenuItem
			// 
			this.infoToolStripMenuItem.Name = "infoToolStripMenuItem";
			resources.ApplyResources(this.infoToolStripMenuItem, "infoToolStripMenuItem");
			this.infoToolStripMenuItem.Click += new System.EventHandler(this.infoToolStripMenuItem_Click);
			// 
			// contextMenuStrip
			// 
			this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
					this.pIEntryToolStripMenuItem,
					this.pIOverviewToolStripMenuItem});
			this.contextMenuStrip.Name = "contextMenuStrip";
			resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
			// 
			// pIEntryToolStripMenuItem
			// 
			this.pIEntryToolStripMenuItem.Name = "pIEntryToolStripMenuItem";
			resources.ApplyResources(this.pIEntryToolStripMenuItem, "pIEntryToolStripMenuItem");
			this.pIEntryToolStripMenuItem.Click += new System.EventHandler(this.pIEntryToolStripMenuItem_Click);
			// 
			// pIOverviewToolStripMenuItem
			// 
			this.pIOverviewToolStripMenuItem.Name = "pIOverviewToolStripMenuItem";
			resources.ApplyResources(this.pIOverviewToolStripMenuItem, "pIOverviewToolStripMenuItem");
			this.pIOverviewToolStripMenuItem.Click += new System.EventHandler(this.pIOverviewToolStripMenuItem_Click);
			// 
			// treeViewLayers
			// 
			resources.ApplyResources(this.treeViewLayers, "treeViewLayers");
			this.treeViewLayers.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.treeViewLayers.Name = "treeViewLayers";
			this.treeViewLayers.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewLayers_AfterSelect);
			this.treeViewLayers.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeViewLayers_MouseUp);
			// 
			// panelSelected
			// 
			this.panelSelected.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.panelSelected, "panelSelected");
			this.panelSelected.Name = "panelSelected";
			this.panelSelected.Click += new System.EventHandler(this.panelSelected_Click_1);
			// 
			// pictureBoxService
			// 
			resources.ApplyResources(this.pictureBoxService, "pictureBoxService");
			this.pictureBoxService.BackColor = System.Drawing.SystemColors.Window;
			this.pictureBoxService.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBoxService.Name = "pictureBoxService";
			this.pictureBoxService.TabStop = false;
			this.pictureBoxService.Click += new System.EventHandler(this.pictureBoxService_Click);
			this.pictureBoxService.Resize += new System.EventHandler(this.pictureBoxService_Resize);
			// 
			// statusStrip1
			// 
			resources.ApplyResources(this.statusStrip1, "statusStrip1");
			this.statusStrip1.Name = "statusStrip1";
			// 
			// dataGridViewKPI
			// 
			this.dataGridViewKPI.AllowUserToAddRows = false;
			this.dataGridViewKPI.AllowUserToDeleteRows = false;
			this.dataGridViewKPI.AllowUserToOrderColumns = true;
			resources.ApplyResources(this.dataGridViewKPI, "dataGridViewKPI");
			this.dataGridViewKPI.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dataGridViewKPI.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.dataGridViewKPI.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewKPI.MultiSelect = false;
			this.dataGridViewKPI.Name = "dataGridViewKPI";
			this.dataGridViewKPI.ReadOnly = true;
			this.dataGridViewKPI.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewKPI.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewKPI_CellDoubleClick);
			this.dataGridViewKPI.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dataGridViewKPI_MouseClick);
			// 
			// contextMenuStripInEdit
			// 
			this.contextMenuStripInEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
					this.toolStripMenuItemEdit,
					this.toolStripMenuItemDelete});
			this.contextMenuStripInEdit.Name = "contextMenuStrip";
			resources.ApplyResources(this.contextMenuStripInEdit, "contextMenuStripInEdit");
			// 
			// toolStripMenuItemEdit
			// 
			this.toolStripMenuItemEdit.Name = "toolStripMenuItemEdit";
			resources.ApplyResources(this.toolStripMenuItemEdit, "toolStripMenuItemEdit");
			this.toolStripMenuItemEdit.Click += new System.EventHandler(this.toolStripMenuItemEdit_Click);
			// 
			// toolStripMenuItemDelete
			// 
			this.toolStripMenuItemDelete.Name = "toolStripMenuItemDelete";
			resources.ApplyResources(this.toolStripMenuItemDelete, "toolStripMenuItemDelete");
			this.toolStripMenuItemDelete.Click += new System.EventHandler(this.toolStripMenuItemDelete_Click);
			// 
			// pjmForm
			// 
			this.AllowDrop = true;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.dataGridViewKPI);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.panelSelected);
			this.Controls.Add(this.treeViewLayers);
			this.Controls.Add(this.menuStripProjekt);
			this.Controls.Add(this.pictureBoxService);
			this.MainMenuStrip = this.menuStripProjekt;
			this.Name = "pjmForm";
			this.Load += new System.EventHandler(this.pjmForm_Load);
			this.Resize += new System.EventHandler(this.pjmForm_Resize);
			this.menuStripProjekt.ResumeLayout(false);
			this.menuStripProjekt.PerformLayout();
			this.contextMenuStrip.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxService)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewKPI)).EndInit();
			this.contextMenuStripInEdit.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
