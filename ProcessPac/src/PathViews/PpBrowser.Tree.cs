/*
 * Builds and searches the per-controller browser trees and drives the forms opened from the
 * browser. Each tab page stands for one controller: its Tag holds the controller index and its
 * first control is a TreeView. In that TreeView, each top-level Robot node matches a task index
 * and groups templates, part cycles, setup and service cycles and calibrations. Every lookup walks
 * that chain from tab, to robot node, to group node, to child, matching on the NodeBase kept in
 * each node's Tag. Changes made from forms are wrapped in UndoStepStart/UndoStepEnd calls that
 * share one action name.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using ABB.Robotics;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;

using ProcessPac.WELSAVO;
using ProcessPac.InstTemplates;
using ProcessPac.ObjectLogic;
using ProcessPac.TreeViewForms;
using ProcessPac.TreeViewNodeData;
using ProcessPac.ppSupport;

namespace ProcessPac.PathViews
{
	public partial class PpBrowser : System.Windows.Forms.UserControl
	{
		#region Methods
		
		/// <summary>
		/// Hit test all templates
		/// </summary>
		/// <param name="RsData">Specific robot (controller and task)</param>
		/// <returns>True if robot has Process Templates</returns>
		public bool HasProcessTemplates(PpRsData RsData)
		{
			// The result is true only when the process-template group exists and holds at least
			// one child node; an empty group counts as having no templates.
			bool HasTemplates = false;
			TreeNode ProcessTemplatesNode = GetTemplateNode(RsData.ControllerIndex, RsData.TaskIndex,
																TreeViewNodeData.NodeBase.ENodeType.ProcessTemplates);
			if (ProcessTemplatesNode != null && ProcessTemplatesNode.Nodes.Count > 0)
			{
				HasTemplates = true;
			}
			return HasTemplates;
		}

		/// <summary>
		/// Hit test all templates
		/// </summary>
		/// <param name="RsData">Specific robot (controller and task)</param>
		/// <returns>True if robot has search templates</returns>
		public bool HasSearchTemplates(PpRsData RsData)
		{
			// Does the same two-level lookup as GetTemplateNode, from the robot's Templates group
			// to its search-template child, but inline.
			TreeNode TemplatesNode = MainTreeViewNode(RsData.ControllerIndex, RsData.TaskIndex,
															TreeViewNodeData.NodeBase.ENodeType.Templates);
			TreeNode SearchTemplatesNode = GetNodeByNodeType(TemplatesNode, TreeViewNodeData.NodeBase.ENodeType.SearchTemplates);
			if (SearchTemplatesNode != null && SearchTemplatesNode.Nodes.Count > 0)
			{
				return true;
			}

			return false;
		}

		#region Table checking
		
		/// <summary>
		/// Acts only when the form's own FormVisible flag is set. It undoes the owner link and Show
		/// from ShowLaserTableStatus, then clears the flag so the next ShowLaserTableStatus call
		/// shows the form again.
		/// </summary>
		private void TableChecking_Hide()
		{
			if (m_tableChecking != null)
			{
				if (m_tableChecking.FormVisible)	
				{
					UIEnvironment.MainWindow.RemoveOwnedForm(m_tableChecking);
					m_tableChecking.DeactivateControl();
					m_tableChecking.Hide();
					m_tableChecking.FormVisible = false;
				}
			}
		}

		private void TableChecking_OkPressed(object r, System.EventArgs e)
		{
			// The caption is read first so that the undo step opened here and the one closed below
			// carry the same name.
			string ActionName = m_tableChecking.Text;
			UndoStepStart(ActionName);
			TableChecking_Hide();
			UndoStepEnd(ActionName, false);
		}
		
		private void TableChecking_Disposed(object sender, System.EventArgs e)
		{
			// The caption must be read before the field is cleared. Clearing the field makes the
			// next ShowLaserTableStatus call create a new form.
			string ActionName = m_tableChecking.Text;
			UndoStepStart(ActionName);
			TableChecking_Hide();
			m_tableChecking = null;
			UndoStepEnd(ActionName, false);
		}

		#endregion
		
		/// <summary>
		/// Creates the form lazily on first use and reuses it afterwards. Its handlers and its
		/// position are set only at creation. Controller data is pushed into the form only when it
		/// goes from hidden to shown, so a call while it is visible changes nothing. Any exception,
		/// including a failed Station cast, is logged as an error and not rethrown.
		/// </summary>
		public void ShowLaserTableStatus()
		{
			try
			{
				if (m_tableChecking == null)
				{
					m_tableChecking = new FormTableChecking(this);
					FormTableChecking.InstanceFormTableChecking = m_tableChecking;

					m_tableChecking.Disposed += new EventHandler(TableChecking_Disposed);
					m_tableChecking.OKPressed += new CommonFormInterface.CommonFormEventPressed(TableChecking_OkPressed);

					// Control.MousePosition is in screen coordinates, so the new form opens at the
					// cursor.
					int PosX = Control.MousePosition.X;
					int PosY = Control.MousePosition.Y;
					m_tableChecking.Location = new Point(PosX, PosY);
				}

				if (!m_tableChecking.FormVisible)
				{
					m_tableChecking.Show();
					UIEnvironment.MainWindow.AddOwnedForm(m_tableChecking);
					m_tableChecking.FormVisible = true;

					Station station = (Station)Project.ActiveProject;
					// Each non-null controller of the station gets a new LgController wrapper and
					// one UpdateControls call, in station order.
					foreach (RsIrc5Controller rsIrc5Controller in station.Irc5Controllers)
					{
						if (rsIrc5Controller != null)
						{
							ProcessPac.ObjectLogic.LgController lgController = new ProcessPac.ObjectLogic.LgController(rsIrc5Controller);
							m_tableChecking.UpdateControls(lgController);
						}
					}
				}
			}
			catch (Exception ex)
			{
				MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Error, "PpBrowser: ShowLaserTableStatus: ", ex.Message);
			}
		}

		public void ShowOptionsForms()
		{
			// The controller is taken from the ControllerIndex in the Tag of the active tree's
			// first root node, which indexes into the station's controller list.
			NodeBase NodeBaseObj = (NodeBase)m_ActiveProcTree.Nodes[0].Tag;
			ProcessPac.ObjectLogic.LgController LgConObj =	new ProcessPac.ObjectLogic.LgController(((Station)Project.ActiveProject).Irc5Controllers[NodeBaseObj.ControllerIndex]);
			FormOptions frmOpt = new FormOptions("Options", new System.Drawing.Point(Control.MousePosition.X, Control.MousePosition.Y), LgConObj);
            // Settings are written only when the dialog returns OK; on any other result nothing
            // changes and no undo step is opened.
            if (frmOpt.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
			{
				string cUndoActionOption = "Options " + LgConObj.ShortName();
				UndoStepStart(cUndoActionOption);

				LgConObj.RealControllerMode = frmOpt.RealControllerMode;

				// The production-manager values and the CutWare state are written only when the
				// form reports that those features exist.
				if (frmOpt.HasProdManagerMsgBoxes)
				{
					LgConObj.SetNumValue("", "", "nPmVcExecMode", frmOpt.PmVcExecMode);
					LgConObj.SetNumValue("T_ROB1", "", "pmAutoReplyDelay", frmOpt.PmAutoReplyDelay);
				}
				if(frmOpt.HasCutWareState)
				{
					LgConObj.SetNumValue("T_ROB1", "CwInterfaceData", "CW_State", frmOpt.CutWareState);
				}
				// This step only ever writes true; leaving the option off writes nothing.
				if (frmOpt.ResetPathMemory)
				{
					LgConObj.SetBoolValue("T_ROB1", "CwInterfaceData", "bCwLocalResetShapePth", true);
				}

				// Stored in the application settings rather than on the controller, so it is not
				// tied to the controller chosen above.
				AppSettings.OutputDecimalNumber = frmOpt.OutputDecimalNumber;

				UndoStepEnd(cUndoActionOption, false);
			}
		}

		public void SaveProgramInVC()
		{
			// Does nothing while an undo is running or while the menu system is inactive, and also
			// when no virtual-controller object exists.
			if (_UndoActive || !_MenuSystemActive)
				return;

			if (MainClass.myVc != null)
			{
				string cUndoSaveAction = ResManager.GetString("TOPMENU_ARCWELD_APPNAME") + " Save Program to VC";
				UndoStepStart(cUndoSaveAction);

				GraphicHelper.StartProgressBar();

				// Programs are saved only if setting the program name in all tasks succeeds;
				// otherwise an error is logged and the undo step is still closed.
				if (MainClass.myVc.SetProgramNameAllTasks())
				{
					MainClass.myVc.SaveProgramInAllMotionTasks();
				}
				else
				{
					MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Error, ResManager.GetString("TOPMENU_ARCWELD_APPNAME"), ResManager.GetString("TOPMENU_ARCWELD_APPNAME") + ": Failed to Save Program in VC");
				}
				UndoStepEnd(cUndoSaveAction, false);

				// The progress bar is stopped after the undo step ends, so the two calls bracket
				// the whole save.
				GraphicHelper.StopProgressBar();
			}
		}

		public TreeNode GetTemplateNode(int ControllerIndex, int TaskIndex, TreeViewNodeData.NodeBase.ENodeType NodeType)
		{
			// Two-level lookup: first the robot's Templates group through MainTreeViewNode, then
			// the direct child of that group with the requested node type.
			TreeNode TemplatesNode = MainTreeViewNode(ControllerIndex, TaskIndex, TreeViewNodeData.NodeBase.ENodeType.Templates);
			return GetNodeByNodeType(TemplatesNode, NodeType);
		}

		public TreeNode GetSetupCyclesNode(int ControllerIndex, int TaskIndex)
		{
			// These three getters return a group node directly under the robot node, or null when
			// the controller tab or the robot task is not found.
			return MainTreeViewNode(ControllerIndex, TaskIndex, TreeViewNodeData.NodeBase.ENodeType.SetupCycles);
		}

		public TreeNode GetServiceCyclesNode(int ControllerIndex, int TaskIndex)
		{
			return MainTreeViewNode(ControllerIndex, TaskIndex, TreeViewNodeData.NodeBase.ENodeType.ServiceCycles);
		}

		public TreeNode GetPartCyclesNode(int ControllerIndex, int TaskIndex)
		{
			return MainTreeViewNode(ControllerIndex, TaskIndex, TreeViewNodeData.NodeBase.ENodeType.PartCycles);
		}

		public TreeNode GetPartCycleNodeByName(int ControllerIndex, int TaskIndex, string PartName)
		{
			// Matches the exact, case-sensitive node text and returns the first match. It returns
			// null when no child matches or the PartCycles group is missing.
			TreeNode PartCycleNode = MainTreeViewNode(ControllerIndex, TaskIndex, TreeViewNodeData.NodeBase.ENodeType.PartCycles);
			if (PartCycleNode != null)
			{
				for (int i = 0; i < PartCycleNode.Nodes.Count; i++)
				{
					if (PartCycleNode.Nodes[i].Text == PartName)
					{
						return PartCycleNode.Nodes[i];
					}
				}
			}
			return null;
		}

		public TreeNode GetSetupOrServiceNodeByName(int ControllerIndex, int TaskIndex, TreeViewNodeData.NodeBase.ENodeType NodeType, string PathName)
		{
			TreeNode SetupServicePathNode = null;
			// A singular SetupCycle or ServiceCycle type selects the matching plural group. Any
			// other type leaves the group null, so the method returns null.
			if (NodeType == TreeViewNodeData.NodeBase.ENodeType.SetupCycle)
				SetupServicePathNode = MainTreeViewNode(ControllerIndex, TaskIndex, TreeViewNodeData.NodeBase.ENodeType.SetupCycles);
			else if (NodeType == TreeViewNodeData.NodeBase.ENodeType.ServiceCycle)
				SetupServicePathNode = MainTreeViewNode(ControllerIndex, TaskIndex, TreeViewNodeData.NodeBase.ENodeType.ServiceCycles);

			if (SetupServicePathNode != null)
			{
				for (int i = 0; i < SetupServicePathNode.Nodes.Count; i++)
				{
					if (SetupServicePathNode.Nodes[i].Text == PathName)
					{
						return SetupServicePathNode.Nodes[i];
					}
				}
			}
			return null;
		}

		public ProcessPac.InstTemplates.Process PpProcessDefinitionByName(int ControllerIndex, int TaskIndex, string PpProcessDefinitionName)
		{
			// Only the direct children of the process-template group are searched, by exact text.
			TreeNode TemplateNode = GetTemplateNode(ControllerIndex, TaskIndex, TreeViewNodeData.NodeBase.ENodeType.ProcessTemplates);
			if (TemplateNode != null && TemplateNode.Nodes.Count > 0)
			{
				// When no child text matches, i stays 0 and the first template's process is
				// returned. Null comes back only when the group is missing or empty.
				int i = 0;
				for (int y = 0; y < TemplateNode.Nodes.Count; y++)
				{
					if (TemplateNode.Nodes[y].Text == PpProcessDefinitionName)
					{
						i = y;
						break;
					}
				}

				// The Tag of each process-template child is cast to NodeProcess to reach its
				// Process.
				return ((TreeViewNodeData.NodeProcess)TemplateNode.Nodes[i].Tag).Process;
			}

			return null;
		}

		#region Private methods:

		private TreeNode GetNodeByNodeType(TreeNode ParentNode, TreeViewNodeData.NodeBase.ENodeType NodeType)
		{
			// Scans only the direct children and returns the first one whose NodeBase type
			// matches. Each child's Tag is cast to NodeBase.
			for (int i = 0; i < ParentNode.Nodes.Count; i++)
			{
				if (((TreeViewNodeData.NodeBase)ParentNode.Nodes[i].Tag).NodeType == NodeType)
				{
					return ParentNode.Nodes[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Find tree node for given robot (controller + task)
		/// </summary>
		/// <param name="ControllerIndex">Controller index for sought robot</param>
		/// <param name="TaskIndex">Task index for sought robot</param>
		/// <param name="NodeType">Node type of main node to be returned</param>
		/// <returns>Template tree node for sought Robot (task)</returns>
		private TreeNode MainTreeViewNode(int ControllerIndex, int TaskIndex, TreeViewNodeData.NodeBase.ENodeType NodeType)
		{
			// Resolves a node in three steps. Example: controller 1, task 0, PartCycles. First it
			// finds the tab whose Tag is 1. Next it finds the top-level Robot node with TaskIndex
			// 0 in that tab's tree. Last it returns that robot node's PartCycles child. A miss at
			// any step returns null.
			TabPage ControllerTabPage = null;
			TreeNode RobotNode = null;

			for (int ii = 0; ii < tabContrl.TabPages.Count; ii++)
			{
				ControllerTabPage = tabContrl.TabPages[ii];
				// If no tab's Tag matches, ControllerTabPage is cleared after the loop, so the
				// robot search below is skipped. An empty tab collection leaves it null.
				if ((int)ControllerTabPage.Tag == ControllerIndex)
				{
					break;
				}
			}
			if (ControllerTabPage != null && (int)ControllerTabPage.Tag != ControllerIndex)
				ControllerTabPage = null;

			if (ControllerTabPage != null)
			{
				// The tree is taken to be the first control on the tab, which is where the tab's
				// tree is placed.
				System.Windows.Forms.TreeView TrvPathsView = (System.Windows.Forms.TreeView)ControllerTabPage.Controls[0];
				for (int i = 0; i < TrvPathsView.Nodes.Count; i++)
				{
					TreeViewNodeData.NodeBase NodeData = (TreeViewNodeData.NodeBase)TrvPathsView.Nodes[i].Tag;
					// Only top-level nodes are checked, and the first Robot node with the task
					// index wins.
					if(NodeData.NodeType == TreeViewNodeData.NodeBase.ENodeType.Robot && NodeData.TaskIndex == TaskIndex)
					{
						RobotNode = TrvPathsView.Nodes[i];
						break;
					}
				}
			}

			if(RobotNode != null) 
			{
				for (int j = 0; j < RobotNode.Nodes.Count; j++)
				{
					if( ((TreeViewNodeData.NodeBase)RobotNode.Nodes[j].Tag).NodeType == NodeType)
					{
						return RobotNode.Nodes[j];
					}
				}
			}

			return null;
		}

		private void CleanUpUsedForms()
		{
			// Disposes each property form that has been created; forms that were never opened are
			// skipped.
			if (m_ToolProperties != null)
			{
				m_ToolProperties.Dispose();
			}

			if (m_ProcessProperties != null)
			{
				m_ProcessProperties.Dispose();
			}
		}

		/// <summary>
		/// With IsRefresh set, both property forms are hidden. Otherwise the process properties
		/// form stays open only while a process template is selected, and is refilled when visible;
		/// any other selection hides it. The tool properties form is hidden in both cases. The
		/// non-refresh branch reads SelectedNode.Tag, so a node must be selected.
		/// </summary>
		private void HideModalForms(bool IsRefresh)
		{
			//Close forms if User performs a change
			if (IsRefresh)
			{
				ProcessProperties_Hide();
				ToolProperties_Hide();
			}
			else
			{
				if (((ProcessPac.TreeViewNodeData.NodeBase)m_ActiveProcTree.SelectedNode.Tag).NodeType == ProcessPac.TreeViewNodeData.NodeBase.ENodeType.ProcessTemplate)
				{
					//Refresh Process Properties with new selection
					if (m_ProcessProperties != null)
					{
						if (m_ProcessProperties.FormVisible)
						{
							ProcessPac.TreeViewNodeData.NodeProcess NodeProc =	(ProcessPac.TreeViewNodeData.NodeProcess)m_ActiveProcTree.SelectedNode.Tag;
							// The LgTask is built from the selected node's controller and task
							// indices so that its Task can be passed to the form with the node's
							// Process.
							ProcessPac.ObjectLogic.LgTask LgTaskObj =	new ProcessPac.ObjectLogic.LgTask(NodeProc.ControllerIndex, NodeProc.TaskIndex);
							m_ProcessProperties.UpdateControl(LgTaskObj.Task, NodeProc.Process, false);
						}
					}
				}
				else
				{
					ProcessProperties_Hide();
				}
				ToolProperties_Hide();
			}
		}

		/// <summary>
		/// Walks up the parent chain, so any ancestor counts, not only the direct parent. Example:
		/// for a grandchild, the first step checks its parent, the second finds the grandparent and
		/// returns true. A node is not its own child, and a null child gives false.
		/// </summary>
		private bool pvIsNodeAChildNode(TreeNode parentNode, TreeNode childNode)
		{
			if (childNode == null)
			{
				return false;
			}

			while (childNode.Parent != null)
			{
				if (parentNode == childNode.Parent)
				{
					return true;
				}
				childNode = childNode.Parent;
			}

			return false;
		}
		#endregion Private methods:
		#endregion Methods

		/// <summary>
		/// Designer components are disposed only on an explicit dispose; the base class runs in
		/// both cases.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
				if (components != null) components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// For every task of every controller in the active project, a new LgTask wrapper restores
		/// visibility. Nothing happens when no project is open.
		/// </summary>
		private void RestoreVisibility() {
			if (Project.ActiveProject != null)
			{
				Station station = (Station) Project.ActiveProject;
				for (int ControlIndex = 0; ControlIndex < station.Irc5Controllers.Count; ControlIndex++)
				{
					RsIrc5Controller controllerOwner = station.Irc5Controllers[ControlIndex];
					for (int TaskIndex = 0; TaskIndex < controllerOwner.Tasks.Count; TaskIndex++)
					{
						LgTask task = new LgTask(controllerOwner.Tasks[TaskIndex]);
						task.RestoreVisibility();
					}
				}
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PpBrowser));
			this.tabContrl = new System.Windows.Forms.TabControl();
			this.Contrl1 = new System.Windows.Forms.TabPage();
			this.ilNodes = new System.Windows.Forms.ImageList(this.components);
			this.m_Menu = new System.Windows.Forms.ContextMenu();
			this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.tiDataChangeSupervision = new System.Windows.Forms.Timer(this.components);
			this.tiDoRefreshOperations = new System.Windows.Forms.Timer(this.components);
			this.m_MenuStrip = new System.Windows.Forms.MenuStrip();
			this.tabContrl.SuspendLayout();
			this.Contrl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabContrl
			// 
			this.tabContrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabContrl.Controls.Add(this.Contrl1);
			this.tabContrl.Location = new System.Drawing.Point(0, 0);
			this.tabContrl.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this.tabContrl.Name = "tabContrl";
			this.tabContrl.SelectedIndex = 0;
			this.tabContrl.Size = new System.Drawing.Size(312, 509);
			this.tabContrl.TabIndex = 0;
			this.tabContrl.SelectedIndexChanged += new System.EventHandler(this.tabContrl_SelectedIndexChanged);
			// 
			// Contrl1
			// 
			this.Contrl1.Location = new System.Drawing.Point(4, 22);
			this.Contrl1.Name = "Contrl1";
			this.Contrl1.Size = new System.Drawing.Size(304, 483);
			this.Contrl1.TabIndex = 0;
			this.Contrl1.Text = "Controller1";
			this.Contrl1.Click += new System.EventHandler(this.Contrl1_Click);
			// 
			// ilNodes
			// 
			this.ilNodes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilNodes.ImageStream")));
			this.ilNodes.TransparentColor = System.Drawing.Color.Transparent;
			this.ilNodes.Images.SetKeyName(0, "");
			this.ilNodes.Images.SetKeyName(1, "");
			this.ilNodes.Images.SetKeyName(2, "");
			this.ilNodes.Images.SetKeyName(3, "");
			this.ilNodes.Images.SetKeyName(4, "Robot.png");
			this.ilNodes.Images.SetKeyName(5, "");
			this.ilNodes.Images.SetKeyName(6, "");
			this.ilNodes.Images.SetKeyName(7, "");
			this.ilNodes.Images.SetKeyName(8, "");
			this.ilNodes.Images.SetKeyName(9, "");
			this.ilNodes.Images.SetKeyName(10, "");
			this.ilNodes.Images.SetKeyName(11, "");
			this.ilNodes.Images.SetKeyName(12, "");
			this.ilNodes.Images.SetKeyName(13, "");
			this.ilNodes.Images.SetKeyName(14, "");
			this.ilNodes.Images.SetKeyName(15, "");
			this.ilNodes.Images.SetKeyName(16, "");
			this.ilNodes.Images.SetKeyName(17, "");
			this.ilNodes.Images.SetKeyName(18, "");
			this.ilNodes.Images.SetKeyName(19, "");
			this.ilNodes.Images.SetKeyName(20, "");
			this.ilNodes.Images.SetKeyName(21, "");
			this.ilNodes.Images.SetKeyName(22, "");
			this.ilNodes.Images.SetKeyName(23, "");
			this.ilNodes.Images.SetKeyName(24, "");
			this.ilNodes.Images.SetKeyName(25, "");
			this.ilNodes.Images.SetKeyName(26, "");
			this.ilNodes.Images.SetKeyName(27, "");
			this.ilNodes.Images.SetKeyName(28, "Brw16_CalibPoint.png");
			this.ilNodes.Images.SetKeyName(29, "Brw16_Calibration.png");
			this.ilNodes.Images.SetKeyName(30, "Brw16_Calibrations.png");
			this.ilNodes.Images.SetKeyName(31, "Brw16_WorkObject.png");
			// 
			// tiDoRefreshOperations
			// 
			this.tiDoRefreshOperations.Interval = 500;
			// 
			// m_MenuStrip
			// 
			this.m_MenuStrip.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_MenuStrip.Location = new System.Drawing.Point(0, 512);
			this.m_MenuStrip.Name = "m_MenuStrip";
			this.m_MenuStrip.Size = new System.Drawing.Size(312, 24);
			this.m_MenuStrip.TabIndex = 1;
			this.m_MenuStrip.Text = "menuStrip1";
			// 
			// PpBrowser
			// 
			this.Controls.Add(this.tabContrl);
			this.Controls.Add(this.m_MenuStrip);
			this.Name = "PpBrowser";
			this.Size = new System.Drawing.Size(312, 536);
			this.tabContrl.ResumeLayout(false);
			this.Contrl1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void tabContrl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Open path views are closed before the active tree changes, so none stay tied to the
			// previous controller's tree.
			if (m_PathView != null)
				m_PathView.CloseAllViews(true);

			SetActiveProcTree(tabContrl.SelectedIndex);
		}

		private void SetActiveProcTree(int TabIndex)
		{
			// SelectedIndex is -1 when there are no tabs, and the tab of a controller without
			// tasks holds no tree; the active tree is then cleared, and callers that read
			// m_ActiveProcTree must allow for null.
			if( (TabIndex >= 0)  && (TabIndex < tabContrl.TabPages.Count) && tabContrl.TabPages[TabIndex].Controls.Count > 0 )
			{
				// The top node is selected before ShowActiveNode runs, and the ribbon commands are
				// then updated for that node's type.
				m_ActiveProcTree = (System.Windows.Forms.TreeView)tabContrl.TabPages[TabIndex].Controls[0];
				m_ActiveProcTree.SelectedNode = m_ActiveProcTree.TopNode;
				
				this.ShowActiveNode();

				if (m_ActiveProcTree.SelectedNode != null)
				{
					ProcessPac.TreeViewNodeData.NodeBase nodeSelected = m_ActiveProcTree.SelectedNode.Tag as ProcessPac.TreeViewNodeData.NodeBase;
					if (nodeSelected != null)
					{
						ProcessPac.MainClass.UpdateRibbonCmdByBrowser(nodeSelected.NodeType);
					}
				}
			}
			else
			{
				m_ActiveProcTree = null;
			}
		}

		/// <summary>
		/// Under each Robot node this reveals every PartCycle and its ProcessPath children, every
		/// SetupCycle and every ServiceCycle. EnsureVisible expands their ancestors and scrolls, so
		/// the view ends at the last node reached.
		/// </summary>
		private void ShowPathNodes(System.Windows.Forms.TreeView TreeObj)
		{
			for (int i = 0; i < TreeObj.Nodes.Count; i++)
			{
				if (NodeType(TreeObj.Nodes[i]) == ProcessPac.TreeViewNodeData.NodeBase.ENodeType.Robot)
				{
					System.Windows.Forms.TreeNode UTreeNode = TreeObj.Nodes[i];
					for (int j = 0; j < UTreeNode.Nodes.Count; j++)
					{
						if (NodeType(UTreeNode.Nodes[j]) == ProcessPac.TreeViewNodeData.NodeBase.ENodeType.PartCycles)
						{
							System.Windows.Forms.TreeNode UDivTreeNode = UTreeNode.Nodes[j];
							for (int ii = 0; ii < UDivTreeNode.Nodes.Count; ii++)
							{
								if (NodeType(UDivTreeNode.Nodes[ii]) == ProcessPac.TreeViewNodeData.NodeBase.ENodeType.PartCycle)
								{
									System.Windows.Forms.TreeNode UCycleTreeNode = UDivTreeNode.Nodes[ii];
									UCycleTreeNode.EnsureVisible();
									for (int x = 0; x < UCycleTreeNode.Nodes.Count; x++)
									{
										if (NodeType(UCycleTreeNode.Nodes[x]) == ProcessPac.TreeViewNodeData.NodeBase.ENodeType.ProcessPath)
										{
											UCycleTreeNode.Nodes[x].EnsureVisible();
										}
									}
								}
							}
						}
						else if (NodeType(UTreeNode.Nodes[j]) == ProcessPac.TreeViewNodeData.NodeBase.ENodeType.SetupCycles)
						{
							System.Windows.Forms.TreeNode USetupTreeNode = UTreeNode.Nodes[j];
							for (int ii = 0; ii < USetupTreeNode.Nodes.Count; ii++)
							{
								if (NodeType(USetupTreeNode.Nodes[ii]) == ProcessPac.TreeViewNodeData.NodeBase.ENodeType.SetupCycle)
								{
									USetupTreeNode.Nodes[ii].EnsureVisible();
								}
							}
						}
						else if (NodeType(UTreeNode.Nodes[j]) == ProcessPac.TreeViewNodeData.NodeBase.ENodeType.ServiceCycles)
						{
							System.Windows.Forms.TreeNode UServiceTreeNode = UTreeNode.Nodes[j];
							for (int ii = 0; ii < UServiceTreeNode.Nodes.Count; ii++)
							{
								if (NodeType(UServiceTreeNode.Nodes[ii]) == ProcessPac.TreeViewNodeData.NodeBase.ENodeType.ServiceCycle)
								{
									UServiceTreeNode.Nodes[ii].EnsureVisible();
								}
							}
						}
					}
				}
			}
		}

		private ProcessPac.TreeViewNodeData.NodeBase.ENodeType	NodeType(System.Windows.Forms.TreeNode Node)
		{
			// Casts the node's Tag to NodeBase, so every node passed here must carry a NodeBase
			// tag.
			return ((ProcessPac.TreeViewNodeData.NodeBase) Node.Tag).NodeType;
		}


		/// <summary>
		/// pvAddRobotNode
		/// Adds the robot task node with all its sub nodes:
		///		- Templates (process, geometry, search, tool, cutting tables)
		///		- Path's (PartCycles)
		///		- SetupPath
		///		- ServicePath
		///		- Calibrations
		/// </summary>
		private void pvAddRobotNode(System.Windows.Forms.TreeView tv, int ContrIndex, int TaskIndex, int PathViewListIndex)
		{
			// Builds the robot subtree apart from the tree and adds it to tv only in the last
			// step. When the virtual controller has no info for the controller or the task, the
			// method returns before anything is validated or added, and tv is left unchanged.
			RsTask rsTask = ((Station)Project.ActiveProject).Irc5Controllers[ContrIndex].Tasks[TaskIndex];
			ProcessPac.ObjectLogic.LgTask lgTaskObj = new ProcessPac.ObjectLogic.LgTask(rsTask);

			ProcessPac.WELSAVO.PpRsControllerInfo rsControllerInfo = MainClass.myVc.RsVirtControllers.FindRsControllerInfo(ContrIndex);

			if (rsControllerInfo == null) return;

			ProcessPac.WELSAVO.PpRsTaskInfo rsTaskInfo = rsControllerInfo.FindPpRsTaskInfo(TaskIndex);

			if (rsTaskInfo == null) return;

			// These task checks run only after both controller and task info were found.
			lgTaskObj.ValidateGoHomepath();
			lgTaskObj.StorePathProceduresCount();


			ProcessPac.TreeViewNodeData.NodeBase nodeObj = new ProcessPac.TreeViewNodeData.NodeBase(ProcessPac.TreeViewNodeData.NodeBase.ENodeType.Robot,
																					ContrIndex,
																					TaskIndex,
																					PathViewListIndex);

			// The robot node's text combines the task name and the mechanism name, for example
			// "Task (Mech)".
			nodeObj.NodeText = rsTask.Name + " (" + rsTask.Mechanism.Name + ")";
			System.Windows.Forms.TreeNode UMainTreeNode = new System.Windows.Forms.TreeNode(nodeObj.NodeText, nodeObj.ImageIndex, nodeObj.ImageIndex);
			UMainTreeNode.Tag = nodeObj;

			nodeObj = new ProcessPac.TreeViewNodeData.NodeBase(ProcessPac.TreeViewNodeData.NodeBase.ENodeType.Templates, ContrIndex, TaskIndex, PathViewListIndex);
			System.Windows.Forms.TreeNode UTreeTemplateNode = new System.Windows.Forms.TreeNode(ResManager.GetString(cNodeTextTmpls), nodeObj.ImageIndex, nodeObj.ImageIndex);
			UTreeTemplateNode.Tag = nodeObj;

			UMainTreeNode.Nodes.Add(UTreeTemplateNode);

			//Process Templates
			ProcessPac.TreeViewNodeData.NodeProcesses nodePps = new ProcessPac.TreeViewNodeData.NodeProcesses(ContrIndex, TaskIndex, PathViewListIndex, 0);
			// Children of Templates are added in the order process, geometry, search, tool, then
			// the optional cutting nodes. Lookups match by type, so this order only affects
			// display.
			nodePps.NodeText = ResManager.GetString(cNodeTextProcessTmpls);
			System.Windows.Forms.TreeNode UTreeProcTemplatesNode = new System.Windows.Forms.TreeNode(nodePps.NodeText, nodePps.ImageIndex, nodePps.ImageIndex);
			UTreeProcTemplatesNode.Tag = nodePps;

			this.pvLoadProcessTemplates(UTreeProcTemplatesNode, ContrIndex, TaskIndex, PathViewListIndex, rsTaskInfo);

			UTreeTemplateNode.Nodes.Add(UTreeProcTemplatesNode);

			//Geometry templates
			nodeObj = new ProcessPac.TreeViewNodeData.NodeBase(ProcessPac.TreeViewNodeData.NodeBase.ENodeType.GeometryTemplates, ContrIndex, TaskIndex, PathViewListIndex);
			nodeObj.NodeText = ResManager.GetString(cNodeTextGeometryTmpls);
			System.Windows.Forms.TreeNode UGeomTreeNode = new System.Windows.Forms.TreeNode(nodeObj.NodeText, nodeObj.ImageIndex, nodeObj.ImageIndex);

			UGeomTreeNode.Tag = nodeObj;

			this.AddGeometryTemplates(UGeomTreeNode, ContrIndex, TaskIndex, PathViewListIndex);

			UTreeTemplateNode.Nodes.Add(UGeomTreeNode);

			//Search templates
			nodeObj = new ProcessPac.TreeViewNodeData.NodeBase(ProcessPac.TreeViewNodeData.NodeBase.ENodeType.SearchTemplates, ContrIndex, TaskIndex, PathViewListIndex);
			nodeObj.NodeText = ResManager.GetString(cNodeTextSearchTmpls);
			System.Windows.Forms.TreeNode UTreeSearchNode = new System.Windows.Forms.TreeNode(nodeObj.NodeText, nodeObj.ImageIndex, nodeObj.ImageIndex);
			UTreeSearchNode.Tag = nodeObj;

			// Default search templates are loaded into the task before the search nodes are built,
			// so the new nodes include them.
			if (rsTaskInfo.RobotProcess.HasSmarTac)
			{
				this.pvLoadDefaultSearchTemplates(lgTaskObj);
			}

			if (rsTaskInfo.RobotProcess.HasNavigator)
			{
				this.pvLoadDefaultNavigatorSearchTemplates(lgTaskObj);
			}

			this.pvAddSearchTemplatesNodes(UTreeSearchNode, ContrIndex, TaskIndex, PathViewListIndex);

			UTreeTemplateNode.Nodes.Add(UTreeSearchNode);

			//Tool
			nodeObj = new ProcessPac.TreeViewNodeData.NodeBase(ProcessPac.TreeViewNodeData.NodeBase.ENodeType.ToolTemplates, ContrIndex, TaskIndex, PathViewListIndex);
			nodeObj.NodeText = ResManager.GetString(cNodeTextToolTmpls);
			System.Windows.Forms.TreeNode UToolTreeNode = new System.Windows.Forms.TreeNode(nodeObj.NodeText, nodeObj.ImageIndex, nodeObj.ImageIndex);
			UToolTreeNode.Tag = nodeObj;

			this.AddToolTemplates(UToolTreeNode, ContrIndex, TaskIndex, PathViewListIndex);

			UTreeTemplateNode.Nodes.Add(UToolTreeNode);

			//Cutting Table specific
			if (rsControllerInfo.HasCut && rsControllerInfo.TypeCut == 1)
			{
				// Cutting nodes are built only for a cut controller with TypeCut equal to 1. If
				// reading the active table fails, the error is logged and both cutting steps are
				// skipped, but the rest of the subtree is still built.
				bool GetActiveTableOK = true;
				try
				{
					_udActiveTableName = MainClass.myVc.GetActiveTable(ContrIndex);
				}
				catch(Exception exTable)
				{
					GetActiveTableOK = false;
					MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Error, "PpBrowser: pvAddRobotNode: ", exTable.Message);
				}

				if (GetActiveTableOK)
				{
					ProcessPac.TreeViewNodeData.NodeCuttingParamTables nodeCutTables = new ProcessPac.TreeViewNodeData.NodeCuttingParamTables(ContrIndex, TaskIndex, PathViewListIndex, 0);
					nodeCutTables.NodeText = ResManager.GetString(cNodeTextCuttingParamTableTmpls);
					System.Windows.Forms.TreeNode cutTreeTablesNode = new System.Windows.Forms.TreeNode(nodeCutTables.NodeText, nodeCutTables.ImageIndex, nodeCutTables.ImageIndex);
					cutTreeTablesNode.Tag = nodeCutTables;

					this.pvLoadCuttingParamTables(cutTreeTablesNode, ContrIndex, TaskIndex, PathViewListIndex, rsTaskInfo);

					UTreeTemplateNode.Nodes.Add(cutTreeTablesNode);

					// The rule loader receives the Templates group itself, not the cutting-tables
					// node.
					this.pvLoadCuttingTalbeRule(UTreeTemplateNode, ContrIndex, TaskIndex, PathViewListIndex, rsTaskInfo);
				}	
			}

			//pvPartCycles
			nodeObj = new ProcessPac.TreeViewNodeData.NodeBase(ProcessPac.TreeViewNodeData.NodeBase.ENodeType.PartCycles, ContrIndex, TaskIndex, PathViewListIndex);
			nodeObj.NodeText = ResManager.GetString(cNodeTextPartCycles);
			System.Windows.Forms.TreeNode UTreePartCyclesNode = new System.Windows.Forms.TreeNode(nodeObj.NodeText, nodeObj.ImageIndex, nodeObj.ImageIndex);
			UTreePartCyclesNode.Tag = nodeObj;
			// The PartCycles group is always added; it stays empty when the task has no saved part
			// cycles.
			ProcessPac.ObjectLogic.PpPartCycles ppPartCycles = lgTaskObj.SavedPartCycles;
			if (ppPartCycles != null)
			{
				this.AddPartCycles(ppPartCycles.Cycles, UTreePartCyclesNode, ContrIndex, TaskIndex, PathViewListIndex);
			}

			UMainTreeNode.Nodes.Add(UTreePartCyclesNode);

			//pvSetupCycles
			nodeObj = new ProcessPac.TreeViewNodeData.NodeBase(ProcessPac.TreeViewNodeData.NodeBase.ENodeType.SetupCycles, ContrIndex, TaskIndex, PathViewListIndex);
			nodeObj.NodeText = ResManager.GetString(cNodeTextSetupProcedures);
			System.Windows.Forms.TreeNode USetupTreeNode = new System.Windows.Forms.TreeNode(nodeObj.NodeText, nodeObj.ImageIndex, nodeObj.ImageIndex);
			USetupTreeNode.Tag = nodeObj;
			AddSetupCycles(USetupTreeNode, ContrIndex, TaskIndex, PathViewListIndex);
			UMainTreeNode.Nodes.Add(USetupTreeNode);

			//pvServiceCycles
			nodeObj = new ProcessPac.TreeViewNodeData.NodeBase(ProcessPac.TreeViewNodeData.NodeBase.ENodeType.ServiceCycles, ContrIndex, TaskIndex, PathViewListIndex);
			nodeObj.NodeText = ResManager.GetString(cNodeTextSeviceProcedures);
			System.Windows.Forms.TreeNode UServiceTreeNode = new System.Windows.Forms.TreeNode(nodeObj.NodeText, nodeObj.ImageIndex, nodeObj.ImageIndex);
			UServiceTreeNode.Tag = nodeObj;
			this.AddServiceCycles(UServiceTreeNode, ContrIndex, TaskIndex, PathViewListIndex);
			UMainTreeNode.Nodes.Add(UServiceTreeNode);

			// pvCalibrations
			nodeObj = new ProcessPac.TreeViewNodeData.NodeCalibrationList(ContrIndex, TaskIndex, PathViewListIndex);
			nodeObj.NodeText = ResManager.GetString(cNodeTextCalibrations);
			System.Windows.Forms.TreeNode UCalibrationListNode = new System.Windows.Forms.TreeNode(nodeObj.NodeText, nodeObj.ImageIndex, nodeObj.ImageIndex);
			UCalibrationListNode.Tag = nodeObj;
			this.pvLoadCalibrations(UCalibrationListNode, ContrIndex, TaskIndex, PathViewListIndex, rsTaskInfo);
			UMainTreeNode.Nodes.Add(UCalibrationListNode);

			// The finished robot node goes in as a top-level node, where MainTreeViewNode and
			// ShowPathNodes look for it.
			tv.Nodes.Add(UMainTreeNode);
		}
	}
}
