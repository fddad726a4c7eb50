/*
 * Provides an editor panel for a part program's properties: part name, module name, path procedure
 * names, service cycles run before and after, part data, and the part component, tool, work object
 * and collision set used for collision settings. One of the two InitRsObjects overloads must run
 * before the control is used. The first sets up a new part and derives the module and first path
 * names from the part name. The second loads an existing part from its tree node. Edits flow
 * through change handlers that validate names and raise apply-enabled notifications. DataIsValid
 * then checks every name against one or more tasks and builds the partdata expression that callers
 * read through the public properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Resources;

using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Environment;

using ProcessPac.ObjectLogic;
using ProcessPac.PathViews;
using ProcessPac.ppSupport;
using ProcessPac.BrowserView;
using ProcessPac.BrowserView.TreeViewForms;
using ProcessPac.TreeViewNodeData;
using ProcessPac.Resources;
using ProcessPac.GenericData;
using ProcessPac.WELSAVO;
using ProcessPac.PpSettingCtrl;


namespace ProcessPac.TreeViewUserControls
{
	/// <summary>
	/// Summary description for ucPartProperties.
	/// </summary>
	public class ucPartProperties : PathViews.CommonUCInterface
	{
		/// <summary>
		/// Task the part belongs to; it is null until an InitRsObjects overload assigns it, and
		/// nearly every other method dereferences it.
		/// </summary>
		private LgTask _lgTask;

		/// <summary>
		/// Filled only by pvDataIsValidInTask from the module combo, so ModuleName returns an empty
		/// string until validation has run.
		/// </summary>
		private string _ModuleName = string.Empty;
		/// <summary>
		/// Loaded lazily the first time the module combo gets focus; pvGetModuleName uses it to map
		/// typed text onto a listed module.
		/// </summary>
		private PpModuleInfoList _ModuleInfoList = null;

		/// <summary>
		/// Description of the partdata declaration; its DataName and Expression are rewritten
		/// during validation and read back through PartDataDataDescription.
		/// </summary>
		private PpGenericDataDescription _GenericDataDescription = null;

		/// <summary>
		/// While true, edits to the part name rewrite the module name; the first manual module edit
		/// clears it for good.
		/// </summary>
		private bool _AutoFillModuleName = false;
		/// <summary>
		/// While true, edits to the part name rewrite the first path box; manual path edits or
		/// adding a path clear it.
		/// </summary>
		private bool _AutoFillFirstPathName = false;

		private LgController _lgController = null;
		/// <summary>
		/// False for a new part, true when editing an existing one; it decides whether
		/// pvInitProductData takes its description and image from the stored partdata.
		/// </summary>
		private bool _bModify = false;
		/// <summary>
		/// Production manager settings; they are replaced wholesale when the dialog returns OK and
		/// are read by validation and expression building.
		/// </summary>
		private ProductManagerData _productData = null;
		/// <summary>
		/// Public and replaced by the caller's instance in the editing overload;
		/// RefreshCollisionSetting writes the current selections back into it.
		/// </summary>
		public PpCollisionSetting CollisionSetting = new PpCollisionSetting();
		/// <summary>
		/// Collision set picked in the collision dialog, or loaded from the incoming
		/// CollisionSetting; it is copied to CollisionSetting.Collision on refresh.
		/// </summary>
		private CollisionSet _curCS = null;

		/// <summary>
		/// Set only by the new-part overload; it turns on the last-used component, tool and work
		/// object preselection and the product data rebuild before the production manager dialog.
		/// </summary>
		private bool _IsNew = false;

		private System.ComponentModel.IContainer components;
		private ToolTip m_ToolTip;
		private ResourceManager _images = new ResourceManager("ProcessPac.Resources.ppImages", System.Reflection.Assembly.GetExecutingAssembly());
		private Panel panel1;
		private ComboBox m_PathBefore;
		private Label m_lbPathBefore;
		private Label m_lbPathAfter;
		private ComboBox m_PathAfter;
		private Label m_lbPathList;
		private Panel m_PathList;
		private TextBox m_PartName;
		private Label m_lbPartName;
		private Label m_lbModuleName;
		private ComboBox m_ModuleName;
		private Button m_AddPath;
		private CheckBox m_IncludePartData;
		private GroupBox m_grpCollisionSet;
		private Button m_btnCollisionSet;
		private Label m_lblCollisionSet;
		private GroupBox m_grpComponent;
		private ComboBox m_cmbWorkObj;
		private Label m_lblWorkObj;
		private ComboBox m_cmbTool;
		private Label m_lblTool;
		private ComboBox m_cmbPartComponent;
		private Label m_lblPartComponent;
		private Button m_btnProductionManager;
		private UC3DView m_u3dView;

		private ErrorProvider ErrorProviderControl;

		public ucPartProperties()
		{
			// Event handlers check this flag and ignore changes until an InitRsObjects overload
			// clears it at the end of setup, so filling the controls does not count as user edits.
			_blockEventFlag = true;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Must follow InitializeComponent because it reads the designer-set panel size.
			BuildControls();

			SetLabels();

			// Both stay null until InitRsObjects; GetPartComponentImageName returns an empty name
			// while the controller is null.
			_lgController = null;
			_lgTask = null;

		}


		/// <summary>
		/// Refresh members of CollisionSetting that are graphic
		/// </summary>
		public void RefreshCollisionSetting()
		{
			// Each combo item that is not of the expected item type, including no selection,
			// becomes null in CollisionSetting rather than keeping an old value.
			var comitem = m_cmbPartComponent.SelectedItem as PpGraphicComponentItem;
			CollisionSetting.PartComponent = comitem == null ? null : comitem.Component;

			var toolitem = m_cmbTool.SelectedItem as ToolItem;
			CollisionSetting.Tool = toolitem == null ? null : toolitem.Tool;

			var wobjitem = m_cmbWorkObj.SelectedItem as WorkObjectItem;
			CollisionSetting.WorkObj = wobjitem == null ? null : wobjitem.WorkObj;

			// Unlike the combos, the collision set comes from the field last set by the dialog or
			// by the editing overload.
			CollisionSetting.Collision = this._curCS;
		}

		private void BuildControls()
		{
			// Sizes the control to the designer panel plus a 7-pixel border and sets the scroll
			// minimum 10 pixels smaller. For example, a 301x679 panel gives a 308x686 control and
			// a 298x676 AutoScrollMinSize.
			this.SuspendLayout();

			//	Set size of Scrollable
			this.Width = this.panel1.Width + 7;
			this.Height = this.panel1.Height + 7;

			System.Drawing.Size _Size = new Size();
			_Size.Width = this.Width - 10;
			_Size.Height = this.Height - 10;
			this.AutoScrollMinSize = _Size;

			// Anchoring on all four sides lets the inner panel grow with the control once the
			// scroll minimum is reached.
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right;

			this.ResumeLayout();
			this.PerformLayout();
		}

		private void SetLabels()
		{
			// Replaces the designer's default texts with localized resource strings. The label
			// texts set here are also used later as the field names passed to IsValidRapidName and
			// written to error logs.
			m_btnProductionManager.Text = ResManager.GetString("Label_ProductionManager");

			m_lblPartComponent.Text = ResManager.GetString("Label_PartComponent");
			m_lblTool.Text = ResManager.GetString("Label_Tool");
			m_lblWorkObj.Text = ResManager.GetString("Label_WorkObject");

			m_lblCollisionSet.Text = ResManager.GetString("Label_CollisionSet");

			this.m_lbPartName.Text = ResManager.GetString("Label_PartName");
			this.m_ToolTip.SetToolTip(this.m_PartName, ResManager.GetString("Tooltip_PartName"));

			this.m_lbModuleName.Text = ResManager.GetString("Label_ModuleName");
			this.m_ToolTip.SetToolTip(this.m_ModuleName, ResManager.GetString("Tooltip_ModuleName"));

			this.m_IncludePartData.Text = ResManager.GetString("Label_IncludePartData");
			this.m_ToolTip.SetToolTip(this.m_IncludePartData, ResManager.GetString("Tooltip_IncludePartData"));

			this.m_lbPathBefore.Text = ResManager.GetString("Label_PathBefore");
			this.m_ToolTip.SetToolTip(this.m_PathBefore, ResManager.GetString("Tooltip_PathBefore"));

			this.m_lbPathList.Text = ResManager.GetString("Label_PathList");
			InterfaceHelper.DefineButton(this, this.m_AddPath, (int)eInterfaceButtonType.Add, -1);

			this.m_lbPathAfter.Text = ResManager.GetString("Label_PathAfter");
			this.m_ToolTip.SetToolTip(this.m_PathAfter, ResManager.GetString("Tooltip_PathAfter"));

		}

		private void SendEnableApply(bool isEnabled)
		{
			SendApplyEnabled(isEnabled);
		}

		/// <summary>
		/// Sets the control up for a new part from a suggested name. It fills the part name, an
		/// "m"-prefixed module name and one path box, loads the controller's production manager
		/// state and default partdata, then enables events and raises SizeUpdated. It returns true
		/// on every path that finishes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = "<Pending>")]
		public bool InitRsObjects(LgTask LgTask, string InitPartName)
		{
			_IsNew = true;
			_lgTask = LgTask;
			RsIrc5Controller controller = (RsIrc5Controller)_lgTask.Task.Parent;
			_lgController = new LgController(controller);
			_lgController.UpdateVcImageFileDirectoryList();
			PpRsControllerInfo controllerInfo = MainClass.myVc.RsVirtControllers.FindRsControllerInfo(
				(RsIrc5Controller)_lgTask.Task.Parent);


			// set the default module name, PartName, and first Path name
			this.m_PartName.Text = LgTask.GetValidRapidName(string.Empty, InitPartName);
			// The Tag holds the name as first set, so validation re-checks the part name only
			// after it changes.
			this.m_PartName.Tag = this.m_PartName.Text;
			// The part name is passed through TrimStringLengthKeepEnd with MaxRapidNameLength - 1
			// so that the one-character "m" prefix still leaves the module name within
			// MaxRapidNameLength.
			string ModuleName = @"m" + PpHelper.TrimStringLengthKeepEnd(
				this.m_PartName.Text, this._lgTask.MaxRapidNameLength - 1);
			this.m_ModuleName.Items.Add(ModuleName);
			this.m_ModuleName.SelectedIndex = 0;
			// An empty Tag never equals a real module name, so a new part's module name is always
			// validated.
			this.m_ModuleName.Tag = string.Empty;
			this.m_ModuleName.Enter += new EventHandler(this.m_ModuleName_Enter);

			// With a production manager the part data is always included and the checkbox is
			// hidden. Without one it is unchecked and disabled, and the production manager button
			// is off.
			if (controllerInfo.HasProductionManager)
			{
				this.m_IncludePartData.Checked = true;
				this.m_IncludePartData.Visible = false;
				m_btnProductionManager.Enabled = true;
			}
			else
			{
				this.m_IncludePartData.Checked = false;
				this.m_IncludePartData.Enabled = false;
				this.m_IncludePartData.Visible = false;
				m_btnProductionManager.Enabled = false;
			}

			// Starts from a copy of the default partdata template and renames it after the part.
			this._GenericDataDescription = AppSettings.DefaultRapidData.GenericRapidDatas.CopyFirstGenericDataByDataType(
				"partdata");
			this._GenericDataDescription.DataName =
				this._lgTask.DefaultPartDataName(this.m_PartName.Text);

			this._bModify = false;
			// Product data must be built after _GenericDataDescription is set, because it copies
			// DataName and parses Expression from it.
			pvInitProductData(this._bModify);

			// Empty names leave both service cycle combos on the disabled entry.
			pvFillPathProcedureLists(string.Empty, string.Empty);

			this.m_AddPath.Visible = true;
			this.m_PathList.Controls.Clear();
			// A new part starts with exactly one path box named from the part name plus "_Pth_".
			// Its empty Tag forces that name to be validated.
			TextBox NewTextBox = new TextBox();
			NewTextBox.Text = LgTask.GetValidRapidName(string.Empty,
				this.m_PartName.Text + "_Pth_");
			NewTextBox.Tag = string.Empty;

			NewTextBox.Location = new Point(+2, +2);
			NewTextBox.Width = this.m_PathList.Width - 10;
			NewTextBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right);

			this.m_PathList.Controls.Add(NewTextBox);

			this._AutoFillModuleName = true;
			this._AutoFillFirstPathName = true;

			// Handlers are attached only after the controls are filled, and _blockEventFlag stays
			// set until they are attached, so the setup values trigger no auto-fill changes or
			// apply notifications.
			this.m_PartName.Select();
			this.m_PartName.TextChanged += this.m_PartName_TextChanged;
			// In new-part mode, module and path edits go to handlers that also stop auto-fill.
			this.m_ModuleName.SelectedIndexChanged += this.ModuleName_Changed;
			this.m_ModuleName.TextChanged += this.ModuleName_Changed;
			NewTextBox.TextChanged += this.PathProc_TextChanged;

			this.InitSettingGraphicComponent();

			this._blockEventFlag = false;

			EventArgs ev = new EventArgs();
			if (SizeUpdated != null)
			{
				SizeUpdated(this, ev);
			}

			return true;

		}


		/// <summary>
		/// Loads an existing part whose procedure name is the tree node's text and whose path names
		/// are the node's children. It returns false when the procedure is not found, or when no
		/// partdata exists and the default partdata name is not a valid RAPID name. On success it
		/// enables events and raises SizeUpdated.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "type", Justification = "<Pending>")]
		public bool InitRsObjects(LgTask LgTask, TreeNode PartCycleNode, PpCollisionSetting collisionSetting)
		{
			if (collisionSetting != null)
			{
				// When a setting is passed in, it becomes this control's CollisionSetting, so the
				// combos preselect its component, tool and work object.
				CollisionSetting = collisionSetting;
				_curCS = collisionSetting.Collision;
			}
			
			// Initial the Part Program Name form with Part Name and Module Name from
			// this pathprocedure 
			this._lgTask = LgTask;
			RsIrc5Controller controller = (RsIrc5Controller)_lgTask.Task.Parent;
			_lgController = new LgController(controller);
			_lgController.UpdateVcImageFileDirectoryList();
			PpRsControllerInfo controllerInfo =
				MainClass.myVc.RsVirtControllers.FindRsControllerInfo(
				(RsIrc5Controller)_lgTask.Task.Parent);

			RsPathProcedure pathProc = this._lgTask.FindPartProcedure(
				PartCycleNode.Text, false);
			if (pathProc == null)
			{
				return (false);
			}
			LgPartProcedure lgPathProc = new LgPartProcedure(pathProc);
			this.m_PartName.Text = lgPathProc.Path.Name;
			this.m_PartName.Tag = this.m_PartName.Text;

			this.m_ModuleName.Items.Add(lgPathProc.Path.ModuleName);
			this.m_ModuleName.SelectedIndex = 0;
			// Here the Tag holds the current module name, so validation skips the module unless
			// the user picks or types another.
			this.m_ModuleName.Tag = lgPathProc.Path.ModuleName;
			this.m_ModuleName.Enter += new EventHandler(this.m_ModuleName_Enter);

			string PartDataName = lgPathProc.PartDataName;
			// An empty partdata name means the part has none yet, so a default name is derived and
			// including part data is switched off. The later HasProductionManager check still
			// overrides both branches when no production manager exists.
			if (PartDataName == string.Empty)
			{
				PartDataName = _lgTask.DefaultPartDataName(this.m_PartName.Text);

				this.m_IncludePartData.Checked = false;
				this.m_IncludePartData.Visible = false;
				this.m_btnProductionManager.Enabled = false;
			}
			else if (controllerInfo.HasProductionManager)
			{
				this.m_IncludePartData.Checked = true;
				this.m_IncludePartData.Visible = false;
				m_btnProductionManager.Enabled = true;
			}

			if (controllerInfo.HasProductionManager == false)
			{
				this.m_IncludePartData.Checked = false;
				this.m_IncludePartData.Enabled = false;
				this.m_IncludePartData.Visible = false;
				m_btnProductionManager.Enabled = false;
			}

			// Reuses an existing partdata declaration with that name if the task has one;
			// otherwise it builds a fresh one from the default template.
			RsGenericDataDeclaration genericData = this._lgTask.FindGenericDataByTypeAndName(
				@"partdata", PartDataName);
			if (genericData != null)
			{
				this._GenericDataDescription = new PpGenericDataDescription(genericData);
			}
			else
			{
				this._GenericDataDescription = AppSettings.DefaultRapidData.GenericRapidDatas.CopyFirstGenericDataByDataType(
					"partdata");
				this._GenericDataDescription.DataName = PartDataName;

				if (_lgTask.IsValidRapidName("partdata", "partdata", this._GenericDataDescription.DataName) == false)
				{
					return (false);
				}
			}

			// Modify mode makes pvInitProductData take the description and image from the stored
			// partdata expression instead of from the form.
			this._bModify = true;
			pvInitProductData(this._bModify);

			pvFillPathProcedureLists(lgPathProc.PathBeforeName,
				lgPathProc.PathAfterName);

			// Path boxes are stacked downward with a 1-pixel gap. For example, with 20-pixel-high
			// boxes they sit at Y = 2, 23, 44.
			int PosY = 2; int PosX = 2;
			// Existing parts cannot gain paths here, so the Add button is hidden.
			this.m_AddPath.Visible = false;
			this.m_PathList.Controls.Clear();
			for (int i = 0; i < PartCycleNode.Nodes.Count; i++)
			{
				TextBox NewTextBox = new TextBox();
				NewTextBox.Text = PartCycleNode.Nodes[i].Text;
				// Each Tag keeps the original path name, so unchanged paths skip name validation.
				NewTextBox.Tag = NewTextBox.Text;

				NewTextBox.Location = new Point(PosX, PosY);
				NewTextBox.Width = this.m_PathList.Width - 10;
				PosY = PosY + NewTextBox.Height + 1;
				NewTextBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
					| System.Windows.Forms.AnchorStyles.Right);

				this.m_PathList.Controls.Add(NewTextBox);

				NewTextBox.TextChanged += this.PathProc_TextChanged;
			}

			this.m_PartName.Select();
			this.m_PartName.TextChanged += this.m_PartName_TextChanged;
			// In modify mode these controls only signal that Apply can be enabled; there is no
			// auto-fill to stop.
			this.m_ModuleName.SelectedIndexChanged += this.SendEnableApply;
			this.m_ModuleName.TextChanged += this.SendEnableApply;
			this.m_PathBefore.SelectedIndexChanged += this.SendEnableApply;
			this.m_PathAfter.SelectedIndexChanged += this.SendEnableApply;
			this.m_cmbTool.SelectedIndexChanged += this.SendEnableApply;
			this.m_cmbWorkObj.SelectedIndexChanged += this.SendEnableApply;

			this.InitSettingGraphicComponent();

			this._blockEventFlag = false;

			EventArgs ev = new EventArgs();
			if (SizeUpdated != null)
			{
				SizeUpdated(this, ev);
			}

			return true;

		}

		/// <summary>
		/// Double quotes are removed so the name can be used as a RAPID identifier.
		/// </summary>
		public string PartName { get { return (PpHelper.RemoveDoubleQuotes(m_PartName.Text)); } }
		public string ModuleName { get { return (_ModuleName); } }
		public bool IncludePartData { get { return (m_IncludePartData.Checked); } }

		public PpGenericDataDescription PartDataDataDescription { get { return (_GenericDataDescription); } }

		public event PartPropertiesEventHandler SizeUpdated;
		public delegate void PartPropertiesEventHandler(object r, EventArgs e);

		public string PathBeforeName
		{
			get
			{
				// The first combo entry is the localized disabled marker; it is reported as an
				// empty name so callers see "no service cycle".
				string strName = (string)m_PathBefore.SelectedItem;
				if (strName == ResManager.GetString("FUNCTION_DISABLED"))
				{
					return (string.Empty);
				}
				return (strName);
			}
		}
		public string PathAfterName
		{
			get
			{
				string strName = (string)m_PathAfter.SelectedItem;
				if (strName == ResManager.GetString("FUNCTION_DISABLED"))
				{
					return (string.Empty);
				}
				return (strName);
			}
		}

		public string[] PathList
		{
			get
			{
				// Reads the path boxes in control order, which matches their creation order, and
				// removes double quotes from each name.
				string[] strPathList = new string[this.m_PathList.Controls.Count];
				for (int i = 0; i < m_PathList.Controls.Count; i++)
				{
					TextBox PathProcName = (TextBox)this.m_PathList.Controls[i];
					strPathList[i] = PpHelper.RemoveDoubleQuotes(PathProcName.Text);
				}
				return (strPathList);
			}
		}

		/// <summary>
		/// This Set the PathList Modifiable (true/false)
		/// </summary>
		public bool PathListModifiable
		{
			set
			{
				if (value == true)
				{
					for (int i = 0; i < this.m_PathList.Controls.Count; i++)
					{
						((TextBox)this.m_PathList.Controls[i]).Enabled = true;
					}
				}
				else
				{
					for (int i = 0; i < this.m_PathList.Controls.Count; i++)
					{
						((TextBox)this.m_PathList.Controls[i]).Enabled = false;
					}
				}
			}
		}

		public int SelectedOtherTasksCount
		{
			// These read _productData, which exists only after an InitRsObjects overload has run.
			get { return (this._productData.SelectedOtherTasksIndexList.Count); }
		}

		public int[] SelectedOtherTasksIndexList
		{
			get { return (this._productData.SelectedOtherTasksIndexList.ToArray()); }
		}

		/// <summary>
		/// Validates names in the current task and, if requested, in every other task chosen in the
		/// production manager. Each task index is taken from the owning controller's task list. The
		/// first task that fails stops the check.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "LgTask", Justification = "<Pending>")]
		public bool DataIsValid(bool CheckMutlippleTasks)
		{
			if (this.pvDataIsValidInTask(this._lgTask) == false)
			{
				return (false);
			}

			if (CheckMutlippleTasks)
			{
				RsIrc5Controller Ctrl = this._lgTask.Task.Parent as RsIrc5Controller;
				foreach (int TaskIndex in this.SelectedOtherTasksIndexList)
				{
					LgTask LgTask = new LgTask(Ctrl.Tasks[TaskIndex]);

					if (this.pvDataIsValidInTask(LgTask) == false)
					{
						return (false);
					}
				}
			}

			return (true);
		}


		/// <summary>
		/// Checks the part, module, partdata and path names for one task and returns false at the
		/// first failure. As a side effect it stores the module name, renames the partdata after
		/// the part, rewrites the partdata expression and sets the sync target. Names equal to
		/// their Tag, meaning unchanged since loading, skip the RAPID name checks.
		/// </summary>
		public bool pvDataIsValidInTask(LgTask LgTask)
		{
			//	verify if the PartName changed is valid, if it is changed
			if (this.PartName != (string)m_PartName.Tag)
			{
				if (LgTask.Task.IsValidRapidNameInTaskScope(this.PartName) == false)
				{
					return (false);
				}
			}

			//	verify if the PartName changed is valid, if it is changed
			if (this.PartName != (string)m_PartName.Tag)
			{
				if (LgTask.IsValidRapidName(this.m_lbPartName.Text, string.Empty, this.PartName) == false)
				{
					return (false);
				}
			}

			// Recomputed on every validation, so ModuleName reflects the combo at the time of the
			// last check.
			this._ModuleName = pvGetModuleName();

			if (this._ModuleName != (string)this.m_ModuleName.Tag)
			{
				if (LgTask.IsValidRapidName(this.m_lbModuleName.Text, string.Empty, this._ModuleName) == false)
				{
					return (false);
				}
			}

			//	verify if the PartDataName is valid, if it is changed
			string strPartDataName = LgTask.DefaultPartDataName(this.PartName);
			if (strPartDataName != this._GenericDataDescription.DataName)
			{
				this._GenericDataDescription.DataName = strPartDataName;

				if (LgTask.IsValidRapidName("partdata", "partdata", this._GenericDataDescription.DataName) == false)
				{
					return (false);
				}
			}

			this._GenericDataDescription.Expression = this.pvGetPartDataExpression();
			// A part catalog URL routes the partdata to the process data module; without one it is
			// kept in the program module.
			if (_productData.PartUrl != string.Empty)
			{
				_GenericDataDescription.SyncToProcDataModule = true;
				_GenericDataDescription.SyncToProgramModule = false;
			}
			else
			{
				_GenericDataDescription.SyncToProcDataModule = false;
				_GenericDataDescription.SyncToProgramModule = true;
			}

			//	verify all Paths
			Hashtable hTable = new Hashtable();
			// The part name is seeded into the set, so a path with the same name as the part
			// counts as a duplicate. For example, part "P1" with paths "P1_Pth_1" and "P1" fails
			// on the second path.
			hTable.Add(this.PartName, string.Empty);
			for (int i = 0; i < m_PathList.Controls.Count; i++)
			{
				TextBox tbPath = (TextBox)this.m_PathList.Controls[i];
				string strPathName = PpHelper.RemoveDoubleQuotes(tbPath.Text);

				if (hTable.Contains(strPathName) == true)
				{
					MainClass.OutputLog(LogMessageSeverity.Error,
						LgTask.Task.Name + @": " + this.m_lbPathList.Text + @": " + strPathName,
						ResManager.GetString("MSG_DuplicateName"));
					return (false);
				}
				else
				{
					hTable.Add(strPathName, string.Empty);
				}

				// An empty name always gets validated, so a blank path box is rejected even though
				// its Tag may also be empty.
				if (strPathName == string.Empty || strPathName != (string)tbPath.Tag)
				{
					if (LgTask.IsValidRapidName(this.m_lbPathList.Text, string.Empty, strPathName) == false)
					{
						return (false);
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Builds the partdata expression text from the production manager data. When a part URL
		/// exists, the procedure name becomes "url@PartName".
		/// </summary>
		private string pvGetPartDataExpression()
		{
			PartData PartData = new PartData();
			if (_productData.PartUrl != string.Empty)
			{
				PartData.PathProcName = _productData.PartUrl + @"@" + this.PartName;
			}
			else
			{
				PartData.PathProcName = this.PartName;
			}

			PartData.Description = PpHelper.RemoveDoubleQuotes(_productData.Description);
			PartData.TaskList = _productData.TaskList;
			PartData.UpdateValidStation(_productData.ValidOnStations);
			// An empty PLC code leaves PartData's own value in place; Convert.ToInt32 throws
			// FormatException for text that is not a number.
			if (_productData.PlcCode.Length > 0)
			{
				PartData.PlcCode = Convert.ToInt32(_productData.PlcCode);
			}
			PartData.ImageFileName = _productData.ImageFileName;
			PartData.AdvPart = _productData.AdvPart;

			return (PartData.ToString());
		}

		/// <summary>
		/// A selected module entry wins. Otherwise the trimmed typed text is used, without double
		/// quotes, and replaced by the listed module's own Name when the loaded list contains it.
		/// If neither source gives a name, the result is empty.
		/// </summary>
		private string pvGetModuleName()
		{
			string ModuleName = string.Empty;

			if (this.m_ModuleName.SelectedItem != null &&
				this.m_ModuleName.SelectedItem is ppModuleInfo)
			{
				ModuleName = ((ppModuleInfo)this.m_ModuleName.SelectedItem).Name;
			}

			if (ModuleName == string.Empty && this.m_ModuleName.Text.Trim().Length > 0)
			{
				ModuleName = PpHelper.RemoveDoubleQuotes(this.m_ModuleName.Text.Trim());

				if (this._ModuleInfoList != null && this._ModuleInfoList.Contains(ModuleName) == true)
				{
					ModuleName = this._ModuleInfoList.GetByModuleName(ModuleName).Name;
				}
			}

			return (ModuleName);
		}

		/// <summary>
		/// Fills both service cycle combos with the disabled marker first and then the task's
		/// service cycle paths sorted by name, selecting the given names. A name that is not found
		/// leaves index 0, the disabled marker. For example, cycles "B" and "A" become [disabled,
		/// A, B], and a before-name of "B" selects index 2.
		/// </summary>
		private void pvFillPathProcedureLists(string PathNameBefore, string PathNameAfter)
		{
			this.m_PathBefore.Items.Clear();
			this.m_PathBefore.Items.Add(ResManager.GetString("FUNCTION_DISABLED"));
			// The Tags keep the names that were passed in.
			this.m_PathBefore.Tag = PathNameBefore;

			this.m_PathAfter.Items.Clear();
			this.m_PathAfter.Items.Add(ResManager.GetString("FUNCTION_DISABLED"));
			this.m_PathAfter.Tag = PathNameAfter;

			ArrayList cycleList = new ArrayList();

			for (int i = 0; i < _lgTask.Task.PathProcedures.Count; i++)
			{
				LgPath lgPath = new LgPath(_lgTask.Task.PathProcedures[i]);
				if (lgPath.PathType == TreeViewNodeData.NodeBase.ENodeType.ServiceCycle)
				{
					cycleList.Add(lgPath.Path.Name);
				}
			}
			cycleList.Sort();

			int indexBefore = 0;
			int indexAfter = 0;

			for (int i = 0; i < cycleList.Count; i++)
			{
				string strPathName = (string)cycleList[i];
				this.m_PathBefore.Items.Add(strPathName);
				if (strPathName == PathNameBefore)
				{
					indexBefore = this.m_PathBefore.Items.Count - 1;
				}

				this.m_PathAfter.Items.Add(strPathName);
				if (strPathName == PathNameAfter)
				{
					indexAfter = this.m_PathAfter.Items.Count - 1;
				}
			}

			this.m_PathBefore.SelectedIndex = indexBefore;
			this.m_PathAfter.SelectedIndex = indexAfter;
		}

		/// <summary>
		/// Rebuilds _productData from scratch, dropping any values previously returned by the
		/// production manager dialog. In new mode the description is the part name and the image is
		/// captured from the part component. In modify mode both come from the stored expression.
		/// </summary>
		private void pvInitProductData(bool bModify)
		{
			this._productData = new ProductManagerData();

			//	'datadescription_labelpart'
			this._productData.DataName = this._GenericDataDescription.DataName;

			//	'partdata.Description', partname
			this._productData.Description = this.m_PartName.Text;

			// part component image
			this._productData.ImageFileName = GetPartComponentImageName();

			PartData PartData = new PartData(this._GenericDataDescription.Expression);
			if (bModify == true)
			{
				//	'partdata.Description'
				this._productData.Description = PartData.Description;

				this._productData.ImageFileName = PartData.ImageFileName;

			}

			string PathProcedureName, PartCatalogURL;
			// Only a part name that splits into a URL and a procedure name sets PartUrl. Otherwise
			// PartUrl is empty, which later selects program-module sync.
			if (PartData.SplitPartNameAndUrl(out PartCatalogURL, out PathProcedureName) == true)
			{
				this._productData.PartUrl = PartCatalogURL;
			}
			else
			{
				this._productData.PartUrl = string.Empty;
			}

			//	'AllStations'
			this._productData.ValidOnStations = PartData.ValidStationAsText;

			//	'PLCNode'
			this._productData.PlcCode = PartData.PlcCode.ToString();

			//	AdvPart
			this._productData.AdvPart = PartData.AdvPart;

			// The other-task selection always starts empty; only the production manager dialog can
			// fill it.
			this._productData.SelectedOtherTasksIndexList = new List<int>();
			this._productData.TaskList = PartData.TaskList;
		}

		/// <summary>
		/// Validates the part name as it is typed, shows errors on the label and in the log, and
		/// drives the Ok/Apply state. When the name is valid in the task scope and within the
		/// length limit, it also auto-fills the module name and first path name while auto-fill is
		/// still on.
		/// </summary>
		private void m_PartName_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (this._blockEventFlag == true)
				{
					return;
				}

				string strPartName = PpHelper.RemoveDoubleQuotes(
					this.m_PartName.Text);
				// An empty name disables Ok without setting any error message on the label.
				if (strPartName.Length == 0)
				{
					this.PartFormSendEnableOk(false);
					return;
				}

				this.ErrorProviderControl.SetError(this.m_lbPartName, "");

				// An over-long name is still passed to the scope check below. A valid over-long
				// name skips auto-fill but keeps Ok disabled.
				if (strPartName.Length > this._lgTask.MaxRapidNameLength)
				{
					this.PartFormSendEnableOk(false);

					this.ErrorProviderControl.SetError(this.m_lbPartName,
						ppText.MSG_NameHasMoreThan_I + @" " + this._lgTask.MaxRapidNameLength.ToString()
						+ @" " + ppText.MSG_NameHasMoreThan_II);

					MainClass.OutputLog(LogMessageSeverity.Error, this._lgTask.Task.Name + @": " + strPartName,
						ppText.MSG_NameHasMoreThan_I + @" " + this._lgTask.MaxRapidNameLength.ToString()
						+ @" " + ppText.MSG_NameHasMoreThan_II);
				}
				else
				{
					this.PartFormSendEnableOk(true);
					this.ErrorProviderControl.SetError(this.m_lbPartName, "");
				}

				// Setting the flag here stops the auto-fill writes from reaching
				// ModuleName_Changed and PathProc_TextChanged, which would otherwise switch
				// auto-fill off.
				this._blockEventFlag = true;
				if (this._lgTask.Task.IsValidRapidNameInTaskScope(strPartName) == true)
				{
					if (strPartName.Length <= this._lgTask.MaxRapidNameLength)
					{
						if (this._AutoFillModuleName == true)
						{
							this.m_ModuleName.Text = @"m" + PpHelper.TrimStringLengthKeepEnd(
								strPartName, this._lgTask.MaxRapidNameLength - 1);
						}
						if (this._AutoFillFirstPathName == true)
						{
							((TextBox)this.m_PathList.Controls[0]).Text = this._lgTask.GetValidRapidName(
								string.Empty, strPartName + @"_Pth_");
						}
					}
				}
				else
				{
					this.PartFormSendEnableOk(false);

					this.ErrorProviderControl.SetError(this.m_lbPartName, ppText.OUTPUT_NotAValidRapidName);

					MainClass.OutputLog(LogMessageSeverity.Error,
						this._lgTask.Task.Name + @": " + strPartName, ppText.OUTPUT_NotAValidRapidName);
				}

				this._blockEventFlag = false;
			}
			catch (Exception ex)
			{
				// Resets the flag so a failure does not leave every handler blocked.
				this._blockEventFlag = false;
				this.PartFormSendEnableOk(false);

				this.ErrorProviderControl.SetError(this.m_lbPartName,
					ppText.OUTPUT_NotAValidRapidName + @" " + ex.Message);

				MainClass.OutputLog(LogMessageSeverity.Error,
					this._lgTask.Task.Name + @": " + this.m_PartName.Text, ppText.OUTPUT_NotAValidRapidName + @" " + ex.Message);
			}
		}

		/// <summary>
		/// Sends the given enable state only when the part name, module name and first path box are
		/// all non-empty. Otherwise it marks each empty field and forces disable. Path boxes after
		/// the first are not checked here.
		/// </summary>
		private void PartFormSendEnableOk(bool enable)
		{
			string partname = this.m_PartName.Text.Trim();
			string modulename = this.m_ModuleName.Text != null ? this.m_ModuleName.Text.ToString().Trim() : string.Empty;
			string pathlist = string.Empty;
			if (this.m_PathList.Controls.Count > 0)
			{
				pathlist = ((TextBox)this.m_PathList.Controls[0]).Text.Trim();
			}

			if (this.m_PartName.Text != null && this.m_ModuleName.Text != null)
			{
				if (partname != string.Empty && modulename != string.Empty && pathlist != string.Empty)
				{
					if (enable == false)
					{
						// A disable request with all fields filled also re-marks any empty fields,
						// though none are empty in this branch.
						SetScreenError(partname, modulename, pathlist);
					}

					this.SendEnableApply(enable);
				}
				else
				{
					SetScreenError(partname, modulename, pathlist);
					enable = false;
					this.SendEnableApply(enable);
				}
			}
			else
			{
				SetScreenError(partname, modulename, pathlist);
				enable = false;
				this.SendEnableApply(enable);
			}
		}

		/// <summary>
		/// Puts an error on each label whose field is empty; an empty field gets the same "not a
		/// valid RAPID name" message and log entry.
		/// </summary>
		private void SetScreenError(String partname, String modulename, String pathlist)
		{

			if (partname == string.Empty)
			{
				DisplayScreenError(this.m_lbPartName);
			}

			if (modulename == string.Empty)
			{
				DisplayScreenError(this.m_lbModuleName);
			}

			if (pathlist == string.Empty)
			{
				DisplayScreenError(this.m_lbPathList);
			}
		}

		private void DisplayScreenError(Control ctrl)
		{
			this.ErrorProviderControl.SetError(ctrl, ppText.OUTPUT_NotAValidRapidName);
			MainClass.OutputLog(LogMessageSeverity.Error, this._lgTask.Task.Name,
				ppText.OUTPUT_NotAValidRapidName);
		}

		/// <summary>
		/// Shared change handler; it does nothing while setup is still blocking events.
		/// </summary>
		private void SendEnableApply(object sender, System.EventArgs e)
		{
			if (this._blockEventFlag == false)
			{
				this.SendEnableApply(true);
			}
		}

		/// <summary>
		/// Any user change to the module combo, typed or picked, ends module name auto-fill.
		/// </summary>
		private void ModuleName_Changed(object sender, System.EventArgs e)
		{
			if (this._blockEventFlag == false)
			{
				this._AutoFillModuleName = false;
				this.SendEnableApply(true);
			}
		}

		/// <summary>
		/// Any user edit in a path box ends first-path auto-fill, even when the edit is in a box
		/// other than the first.
		/// </summary>
		private void PathProc_TextChanged(object sender, System.EventArgs e)
		{
			if (this._blockEventFlag == false)
			{
				this._AutoFillFirstPathName = false;
				this.SendEnableApply(true);
			}
		}

		/// <summary>
		/// Fills the module drop-down the first time it gets focus, while only the initial entry is
		/// present. It merges the task's module list with the used modules, sorts them, and adds
		/// open, non-system modules other than the one shown.
		/// </summary>
		private void m_ModuleName_Enter(object sender, System.EventArgs e)
		{
			if (this.m_ModuleName.Items.Count == 1)
			{
				// The list is assigned here so pvGetModuleName can later match typed text against
				// it.
				this._ModuleInfoList = MainClass.myVc.GetModuleList(this._lgTask.Task);

				PpModuleInfoList UsedModuleList = this._lgTask.GetUsedModuleList();
				if (UsedModuleList.Count > 0)
				{
					_ModuleInfoList.AddList(UsedModuleList);
				}

				if (_ModuleInfoList.Count > 0)
				{
					if (_ModuleInfoList.Count > 1)
					{
						this._ModuleInfoList.Sort();
					}

					for (int i = 0; i < _ModuleInfoList.Count; i++)
					{
						if (_ModuleInfoList[i].Name != this.m_ModuleName.SelectedText &&
							_ModuleInfoList[i].IsOpen == true && _ModuleInfoList[i].IsSystem == false)
						{
							this.m_ModuleName.Items.Add(_ModuleInfoList[i]);
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds a path box under the last one, with the same width and a name from
		/// GetValidRapidName seeded with the last box's text. Its empty Tag forces validation.
		/// </summary>
		private void m_AddPath_Click(object sender, System.EventArgs e)
		{
			TextBox LastPathProcName = (TextBox)this.m_PathList.Controls[this.m_PathList.Controls.Count - 1];

			TextBox NewPathProcName = new TextBox();
			NewPathProcName.Text = _lgTask.GetValidRapidName(string.Empty, LastPathProcName.Text);
			NewPathProcName.Tag = string.Empty;

			NewPathProcName.Location = new Point(LastPathProcName.Left,
				LastPathProcName.Top + LastPathProcName.Height + 1);
			NewPathProcName.Width = LastPathProcName.Width;
			NewPathProcName.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right);

			this.m_PathList.Controls.Add(NewPathProcName);
			NewPathProcName.TextChanged += this.PathProc_TextChanged;

			// Once there is more than one path, the first box is no longer rewritten from the part
			// name.
			this._AutoFillFirstPathName = false;

		}

		private void m_btnProductionManager_Click(object sender, System.EventArgs e)
		{
			// For a new part, product data is rebuilt first, so the dialog sees the current part
			// name and component image.
			if (_IsNew == true)
			{
				pvInitProductData(false);
			}

			FormProductionManager dlg = new FormProductionManager();
			dlg.SetDataName(this._productData.DataName);
			dlg.SetInitialValues(this._lgTask, this._lgController, this._productData, this._bModify);
			if (dlg.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
			{
				// Only OK replaces _productData and enables Apply; cancelling keeps the previous
				// data.
				this._productData = dlg.GetProductManagerData();
				this.SendEnableApply(true);
			}

		}



		/// <summary>
		/// Activates the 3D view before filling the combos, because selecting a part component
		/// draws it in that view's graphic control. The collision set button text is set last.
		/// </summary>
		private void InitSettingGraphicComponent()
		{
			m_u3dView.ActivateControl();

			InitComboxPartComponent();
			InitComboxTools();

			InitComboxWorkObjects();

			InitButtonCollisionSet();
		}

		/// <summary>
		/// Returns only the station's top-level graphic components, with no recursion into nested
		/// ones.
		/// </summary>
		private List<GraphicComponent> GetAllParts()
		{
			List<GraphicComponent> parts = new List<GraphicComponent>();
			foreach (GraphicComponent part in (Project.ActiveProject as Station).GraphicComponents)
			{
				parts.Add(part);
			}
			return parts;
		}

		public static List<GraphicComponent> GetAllGraphicComponentsByType(Type type)
		{
			List<GraphicComponent> result = new List<GraphicComponent>();
			foreach (GraphicComponent part in (Project.ActiveProject as Station).GraphicComponents)
			{
				result.AddRange(GetComponentsFromSpecifiedComponentAndType(part, type));
			}
			return result;
		}

		/// <summary>
		/// Walks the component tree depth-first, adding the base component and then its children
		/// recursively. Matching uses the exact runtime type, so subclasses of the requested type
		/// are not included. A null base gives an empty list.
		/// </summary>
		public static List<GraphicComponent> GetComponentsFromSpecifiedComponentAndType(GraphicComponent baseComp, Type type)
		{
			List<GraphicComponent> result = new List<GraphicComponent>();
			if (baseComp == null)
			{
				return result;
			}

			if (baseComp.GetType() == type)
			{
				result.Add(baseComp);
			}

			if (baseComp is IHasGraphicComponents)
			{
				foreach (GraphicComponent gc in (baseComp as IHasGraphicComponents).GraphicComponents)
				{
					result.AddRange(GetComponentsFromSpecifiedComponentAndType(gc, type));
				}
			}

			return result;
		}

		/// <summary>
		/// Lists the station's top-level components and preselects the one in CollisionSetting, or
		/// nothing (index -1) if it is absent. A new part instead preselects the remembered
		/// last-used component matched by UniqueId, and nothing is selected when that match is not
		/// found.
		/// </summary>
		private void InitComboxPartComponent()
		{
			m_cmbPartComponent.Items.Clear();
			List<GraphicComponent> parts = GetAllParts();
			int selectedIndex = -1;
			int i = 0;
			foreach (var part in parts)
			{
				m_cmbPartComponent.Items.Add(new PpGraphicComponentItem(part));

				if (part == this.CollisionSetting.PartComponent)
				{
					selectedIndex = i;
				}
				i++;
			}

			if (this._IsNew && PpPartProgramSettings.PartComponent != null)
			{
				foreach (PpGraphicComponentItem comitem in m_cmbPartComponent.Items)
				{
					if (comitem.Component.UniqueId.Equals(PpPartProgramSettings.PartComponent.UniqueId))
					{
						int index = m_cmbPartComponent.Items.IndexOf(comitem);
						m_cmbPartComponent.SelectedIndex = index;
					}
				}
			}
			else
			{
				m_cmbPartComponent.SelectedIndex = selectedIndex;
			}
		}

		/// <summary>
		/// Also runs while the combo is being filled during setup; SendEnableApply ignores that
		/// while events are blocked. No selection clears the 3D view.
		/// </summary>
		private void m_cmbPartComponent_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.SendEnableApply(sender, e);

			var comitem = this.m_cmbPartComponent.SelectedItem as PpGraphicComponentItem;
			if (comitem == null)
			{
				this.m_u3dView.GraphicCtrl.RootObject = null;
				return;
			}
			comitem.ShowInGraphicCtrl(this.m_u3dView.GraphicCtrl);
		}

		/// <summary>
		/// Combo entry for a tool, shown as "name (holding)", where the holding label depends on
		/// RobotHold.
		/// </summary>
		private class ToolItem
		{
			public RsToolData Tool;
			public ToolItem(RsToolData tool)
			{
				this.Tool = tool;
			}

			public override string ToString()
			{
				if (this.Tool == null)
				{
					return string.Empty;
				}
				return this.Tool.Name + " (" + this.Hold + ")";
			}

			private static string strStationary = ResManager.GetString("Label_Stationary");
			private static string strRobotHold = ResManager.GetString("Label_RobotHolds");
			private string Hold
			{
				get
				{
					if (Tool == null)
					{
						return string.Empty;
					}
					if (!Tool.RobotHold)
					{
						return strStationary;
					}
					return strRobotHold;
				}
			}
		}

		/// <summary>
		/// Combo entry for a work object. It is shown like a tool, and when a user frame mechanical
		/// unit is set, a "moved by" note with that unit is appended.
		/// </summary>
		private class WorkObjectItem
		{
			public RsWorkObject WorkObj;

			public WorkObjectItem(RsWorkObject wObj)
			{
				this.WorkObj = wObj;
			}

			public override string ToString()
			{
				if (this.WorkObj == null)
				{
					return string.Empty;
				}
				return this.WorkObj.Name + " (" + this.Hold + ")";
			}

			private static string strStationary = ResManager.GetString("Label_Stationary");
			private static string strRobotHold = ResManager.GetString("Label_RobotHolds");
			private string Hold
			{
				get
				{
					if (WorkObj == null)
					{
						return string.Empty;
					}
					string str = WorkObj.RobotHold ? strRobotHold : strStationary;
					if (!string.IsNullOrWhiteSpace(WorkObj.UserFrameMechanicalUnit))
					{
						str = str + " / " + ResManager.GetString("Label_MoveBy") + " " + WorkObj.UserFrameMechanicalUnit;
					}
					return str;
				}
			}
		}

		/// <summary>
		/// Same selection rules as the part component combo, applied to the task's tool data
		/// declarations.
		/// </summary>
		private void InitComboxTools()
		{
			m_cmbTool.Items.Clear();
			int selectedIndex = -1;
			int i = 0;
			foreach (RsToolData tool in this._lgTask.Task.FindDataDeclarationsByType(typeof(RsToolData)))
			{
				m_cmbTool.Items.Add(new ToolItem(tool));

				if (tool == this.CollisionSetting.Tool)
				{
					selectedIndex = i;
				}
				i++;
			}

			if (this._IsNew && PpPartProgramSettings.Tool != null)
			{
				foreach (ToolItem toolitem in m_cmbTool.Items)
				{
					if (toolitem.Tool.UniqueId.Equals(PpPartProgramSettings.Tool.UniqueId))
					{
						int index = m_cmbTool.Items.IndexOf(toolitem);
						m_cmbTool.SelectedIndex = index;
					}
				}
			}
			else
			{
				m_cmbTool.SelectedIndex = selectedIndex;
			}
		}

		/// <summary>
		/// Same selection rules as the part component combo, applied to the task's work object
		/// declarations.
		/// </summary>
		private void InitComboxWorkObjects()
		{
			m_cmbWorkObj.Items.Clear();
			int selectedIndex = -1;
			int i = 0;
			foreach (RsWorkObject wObj in this._lgTask.Task.FindDataDeclarationsByType(typeof(RsWorkObject)))
			{

				this.m_cmbWorkObj.Items.Add(new WorkObjectItem(wObj));

				if (wObj == this.CollisionSetting.WorkObj)
				{
					selectedIndex = i;
				}
				i++;
			}

			if (this._IsNew && PpPartProgramSettings.WorkObject != null)
			{
				foreach (WorkObjectItem wobjitem in m_cmbWorkObj.Items)
				{
					if (wobjitem.WorkObj.UniqueId.Equals(PpPartProgramSettings.WorkObject.UniqueId))
					{
						int index = m_cmbWorkObj.Items.IndexOf(wobjitem);
						m_cmbWorkObj.SelectedIndex = index;
					}
				}
			}
			else
			{
				m_cmbWorkObj.SelectedIndex = selectedIndex;
			}
		}

		/// <summary>
		/// Stores the current selections as the last-used defaults that the next new part
		/// preselects. A combo with no selection leaves its stored default unchanged.
		/// </summary>
		public void UpdatePartProgramLastUsedData()
		{
			var comitem = m_cmbPartComponent.SelectedItem as PpGraphicComponentItem;
			var toolitem = m_cmbTool.SelectedItem as ToolItem;
			var wobjitem = m_cmbWorkObj.SelectedItem as WorkObjectItem;

			if (comitem != null)
			{
				PpPartProgramSettings.PartComponent = comitem.Component;
			}

			if (toolitem != null)
			{
				PpPartProgramSettings.Tool = toolitem.Tool;
			}

			if (wobjitem != null)
			{
				PpPartProgramSettings.WorkObject = wobjitem.WorkObj;
			}
		}

		/// <summary>
		/// Returns the image file name, the component's display text plus ".jpg", stored under the
		/// controller's HOME directory. If no file exists yet it captures one from the 3D view. It
		/// returns an empty name when no controller, graphic control or selected component is
		/// available.
		/// </summary>
		public string GetPartComponentImageName()
		{
			if (this._lgController == null || m_u3dView.GraphicCtrl == null || m_cmbPartComponent.SelectedIndex == -1)
			{
				return string.Empty;
			}

			string dir = Path.Combine(this._lgController.BaseDirectory, "HOME");
			string filename = m_cmbPartComponent.SelectedItem.ToString() + ".jpg";
			string pathname = Path.Combine(dir, filename);
			if (!File.Exists(pathname))
			{
				// The field of view is divided by three to zoom in for the 320x320 capture and is
				// restored afterwards. For example, 60 becomes 20 and then 60 again.
				double fov = m_u3dView.GraphicCtrl.FieldOfView;

				m_u3dView.GraphicCtrl.FieldOfView = fov / 3.0;

				try
				{
					var view = m_u3dView.GraphicCtrl.ScreenShot(320, 320);
					if (view != null)
					{
						view.Save(pathname);
					}
				}
				catch (Exception e)
				{
					PpHelper.OutputLog(@"CuttingPP: Part Component Image save failed: " + e.Message, LogMessageSeverity.Error);
				}
				m_u3dView.GraphicCtrl.FieldOfView = fov;

				PpHelper.OutputLog(@"CuttingPP: Part Component Image saved at: " + pathname, LogMessageSeverity.Information);

				// The file name is returned whether or not the save succeeded; a failure only
				// writes an error to the log.
				return filename;
			}

			return filename;
		}

		/// <summary>
		/// Shows the current collision set's name only if a set with that name still exists in the
		/// station; otherwise the button shows just " ...".
		/// </summary>
		private void InitButtonCollisionSet()
		{
			bool HasCurCollision = false;
			string CurCollisionName = (_curCS != null) ? _curCS.Name : string.Empty;

			var sets = (Project.ActiveProject as Station).CollisionSets;

			// check if _curCollisionSet name cannot be found in current collision sets
			foreach (CollisionSet cs in sets)
			{
				if (cs.Name == CurCollisionName)
				{
					HasCurCollision = true;
					break;
				}
			}
			if (!HasCurCollision)
			{
				CurCollisionName = string.Empty;
			}

			this.m_btnCollisionSet.Text = (CurCollisionName) + @" ...";
		}

		private void m_btnCollisionSet_Click(object sender, System.EventArgs e)
		{
			// The dialog receives the button text, including its " ..." suffix.
			FormCollisionSet dlg = new FormCollisionSet(this.m_btnCollisionSet.Text);
			if (dlg.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
			{
				this.m_btnCollisionSet.Text = dlg.GetCollisionSetName();
				// The button text and _curCS are updated only on OK; RefreshCollisionSetting later
				// copies _curCS into CollisionSetting.
				this._curCS = dlg.GetCurrentCollisionSet();
				SendEnableApply(true);
			}
		}



		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only a disposing call releases the designer container, which owns the tooltip and
			// the error provider.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.m_grpCollisionSet = new System.Windows.Forms.GroupBox();
			this.m_btnCollisionSet = new System.Windows.Forms.Button();
			this.m_lblCollisionSet = new System.Windows.Forms.Label();
			this.m_grpComponent = new System.Windows.Forms.GroupBox();
			this.m_u3dView = new ProcessPac.PpSettingCtrl.UC3DView();
			this.m_cmbWorkObj = new System.Windows.Forms.ComboBox();
			this.m_lblWorkObj = new System.Windows.Forms.Label();
			this.m_cmbTool = new System.Windows.Forms.ComboBox();
			this.m_lblTool = new System.Windows.Forms.Label();
			this.m_cmbPartComponent = new System.Windows.Forms.ComboBox();
			this.m_lblPartComponent = new System.Windows.Forms.Label();
			this.m_btnProductionManager = new System.Windows.Forms.Button();
			this.m_PathBefore = new System.Windows.Forms.ComboBox();
			this.m_lbPathBefore = new System.Windows.Forms.Label();
			this.m_lbPathAfter = new System.Windows.Forms.Label();
			this.m_PathAfter = new System.Windows.Forms.ComboBox();
			this.m_lbPathList = new System.Windows.Forms.Label();
			this.m_PathList = new System.Windows.Forms.Panel();
			this.m_PartName = new System.Windows.Forms.TextBox();
			this.m_lbPartName = new System.Windows.Forms.Label();
			this.m_lbModuleName = new System.Windows.Forms.Label();
			this.m_ModuleName = new System.Windows.Forms.ComboBox();
			this.m_AddPath = new System.Windows.Forms.Button();
			this.m_IncludePartData = new System.Windows.Forms.CheckBox();
			this.ErrorProviderControl = new System.Windows.Forms.ErrorProvider(this.components);
			this.panel1.SuspendLayout();
			this.m_grpCollisionSet.SuspendLayout();
			this.m_grpComponent.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProviderControl)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.m_grpCollisionSet);
			this.panel1.Controls.Add(this.m_grpComponent);
			this.panel1.Controls.Add(this.m_btnProductionManager);
			this.panel1.Controls.Add(this.m_PathBefore);
			this.panel1.Controls.Add(this.m_lbPathBefore);
			this.panel1.Controls.Add(this.m_lbPathAfter);
			this.panel1.Controls.Add(this.m_PathAfter);
			this.panel1.Controls.Add(this.m_lbPathList);
			this.panel1.Controls.Add(this.m_PathList);
			this.panel1.Controls.Add(this.m_PartName);
			this.panel1.Controls.Add(this.m_lbPartName);
			this.panel1.Controls.Add(this.m_lbModuleName);
			this.panel1.Controls.Add(this.m_ModuleName);
			this.panel1.Controls.Add(this.m_AddPath);
			this.panel1.Controls.Add(this.m_IncludePartData);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Margin = new System.Windows.Forms.Padding(2);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(301, 679);
			this.panel1.TabIndex = 0;
			// 
			// m_grpCollisionSet
			// 
			this.m_grpCollisionSet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_grpCollisionSet.Controls.Add(this.m_btnCollisionSet);
			this.m_grpCollisionSet.Controls.Add(this.m_lblCollisionSet);
			this.m_grpCollisionSet.Location = new System.Drawing.Point(5, 411);
			this.m_grpCollisionSet.Margin = new System.Windows.Forms.Padding(2);
			this.m_grpCollisionSet.Name = "m_grpCollisionSet";
			this.m_grpCollisionSet.Padding = new System.Windows.Forms.Padding(2);
			this.m_grpCollisionSet.Size = new System.Drawing.Size(292, 73);
			this.m_grpCollisionSet.TabIndex = 45;
			this.m_grpCollisionSet.TabStop = false;
			// 
			// m_btnCollisionSet
			// 
			this.m_btnCollisionSet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnCollisionSet.Location = new System.Drawing.Point(14, 39);
			this.m_btnCollisionSet.Margin = new System.Windows.Forms.Padding(2);
			this.m_btnCollisionSet.Name = "m_btnCollisionSet";
			this.m_btnCollisionSet.Size = new System.Drawing.Size(262, 27);
			this.m_btnCollisionSet.TabIndex = 1;
			this.m_btnCollisionSet.Text = "Collision Name ...";
			this.m_btnCollisionSet.UseVisualStyleBackColor = true;
			this.m_btnCollisionSet.Click += new System.EventHandler(this.m_btnCollisionSet_Click);
			// 
			// m_lblCollisionSet
			// 
			this.m_lblCollisionSet.AutoSize = true;
			this.m_lblCollisionSet.Location = new System.Drawing.Point(12, 15);
			this.m_lblCollisionSet.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.m_lblCollisionSet.Name = "m_lblCollisionSet";
			this.m_lblCollisionSet.Size = new System.Drawing.Size(64, 13);
			this.m_lblCollisionSet.TabIndex = 0;
			this.m_lblCollisionSet.Text = "Collision Set";
			// 
			// m_grpComponent
			// 
			this.m_grpComponent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_grpComponent.Controls.Add(this.m_u3dView);
			this.m_grpComponent.Controls.Add(this.m_cmbWorkObj);
			this.m_grpComponent.Controls.Add(this.m_lblWorkObj);
			this.m_grpComponent.Controls.Add(this.m_cmbTool);
			this.m_grpComponent.Controls.Add(this.m_lblTool);
			this.m_grpComponent.Controls.Add(this.m_cmbPartComponent);
			this.m_grpComponent.Controls.Add(this.m_lblPartComponent);
			this.m_grpComponent.Location = new System.Drawing.Point(5, 125);
			this.m_grpComponent.Margin = new System.Windows.Forms.Padding(2);
			this.m_grpComponent.Name = "m_grpComponent";
			this.m_grpComponent.Padding = new System.Windows.Forms.Padding(2);
			this.m_grpComponent.Size = new System.Drawing.Size(292, 281);
			this.m_grpComponent.TabIndex = 44;
			this.m_grpComponent.TabStop = false;
			// 
			// m_u3dView
			// 
			this.m_u3dView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_u3dView.ControlHeaderText = null;
			this.m_u3dView.ControlVisibleFlag = true;
			this.m_u3dView.GraphicCtrl = null;
			this.m_u3dView.HelpTopic = null;
			this.m_u3dView.LastWindowPosition = new System.Drawing.Point(0, 0);
			this.m_u3dView.LastWindowSize = new System.Drawing.Size(0, 0);
			this.m_u3dView.Location = new System.Drawing.Point(16, 60);
			this.m_u3dView.Name = "m_u3dView";
			this.m_u3dView.ParentObject = null;
			this.m_u3dView.Size = new System.Drawing.Size(260, 108);
			this.m_u3dView.TabIndex = 7;
			this.m_u3dView.UcDataChanged = false;
			this.m_u3dView.UcSizable = true;
			this.m_u3dView.UndoStepName = null;
			// 
			// m_cmbWorkObj
			// 
			this.m_cmbWorkObj.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_cmbWorkObj.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cmbWorkObj.FormattingEnabled = true;
			this.m_cmbWorkObj.Location = new System.Drawing.Point(16, 235);
			this.m_cmbWorkObj.Margin = new System.Windows.Forms.Padding(2);
			this.m_cmbWorkObj.Name = "m_cmbWorkObj";
			this.m_cmbWorkObj.Size = new System.Drawing.Size(261, 21);
			this.m_cmbWorkObj.TabIndex = 6;
			// 
			// m_lblWorkObj
			// 
			this.m_lblWorkObj.AutoSize = true;
			this.m_lblWorkObj.Location = new System.Drawing.Point(16, 219);
			this.m_lblWorkObj.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.m_lblWorkObj.Name = "m_lblWorkObj";
			this.m_lblWorkObj.Size = new System.Drawing.Size(67, 13);
			this.m_lblWorkObj.TabIndex = 5;
			this.m_lblWorkObj.Text = "Work Object";
			// 
			// m_cmbTool
			// 
			this.m_cmbTool.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_cmbTool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cmbTool.FormattingEnabled = true;
			this.m_cmbTool.Location = new System.Drawing.Point(16, 188);
			this.m_cmbTool.Margin = new System.Windows.Forms.Padding(2);
			this.m_cmbTool.Name = "m_cmbTool";
			this.m_cmbTool.Size = new System.Drawing.Size(261, 21);
			this.m_cmbTool.TabIndex = 4;
			// 
			// m_lblTool
			// 
			this.m_lblTool.AutoSize = true;
			this.m_lblTool.Location = new System.Drawing.Point(16, 171);
			this.m_lblTool.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.m_lblTool.Name = "m_lblTool";
			this.m_lblTool.Size = new System.Drawing.Size(28, 13);
			this.m_lblTool.TabIndex = 3;
			this.m_lblTool.Text = "Tool";
			// 
			// m_cmbPartComponent
			// 
			this.m_cmbPartComponent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_cmbPartComponent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cmbPartComponent.FormattingEnabled = true;
			this.m_cmbPartComponent.Location = new System.Drawing.Point(16, 35);
			this.m_cmbPartComponent.Margin = new System.Windows.Forms.Padding(2);
			this.m_cmbPartComponent.Name = "m_cmbPartComponent";
			this.m_cmbPartComponent.Size = new System.Drawing.Size(261, 21);
			this.m_cmbPartComponent.TabIndex = 1;
			this.m_cmbPartComponent.SelectedIndexChanged += new System.EventHandler(this.m_cmbPartComponent_SelectedIndexChanged);
			// 
			// m_lblPartComponent
			// 
			this.m_lblPartComponent.AutoSize = true;
			this.m_lblPartComponent.Location = new System.Drawing.Point(14, 18);
			this.m_lblPartComponent.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.m_lblPartComponent.Name = "m_lblPartComponent";
			this.m_lblPartComponent.Size = new System.Drawing.Size(82, 13);
			this.m_lblPartComponent.TabIndex = 0;
			this.m_lblPartComponent.Text = "Part component";
			// 
			// m_btnProductionManager
			// 
			this.m_btnProductionManager.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnProductionManager.Location = new System.Drawing.Point(140, 89);
			this.m_btnProductionManager.Margin = new System.Windows.Forms.Padding(2);
			this.m_btnProductionManager.Name = "m_btnProductionManager";
			this.m_btnProductionManager.Size = new System.Drawing.Size(156, 23);
			this.m_btnProductionManager.TabIndex = 43;
			this.m_btnProductionManager.Text = "Production Manager ...";
			this.m_btnProductionManager.UseVisualStyleBackColor = true;
			this.m_btnProductionManager.Click += new System.EventHandler(this.m_btnProductionManager_Click);
			// 
			// m_PathBefore
			// 
			this.m_PathBefore.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_PathBefore.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_PathBefore.FormattingEnabled = true;
			this.m_PathBefore.Location = new System.Drawing.Point(2, 503);
			this.m_PathBefore.Name = "m_PathBefore";
			this.m_PathBefore.Size = new System.Drawing.Size(298, 21);
			this.m_PathBefore.TabIndex = 37;
			// 
			// m_lbPathBefore
			// 
			this.m_lbPathBefore.AutoSize = true;
			this.m_lbPathBefore.Location = new System.Drawing.Point(2, 487);
			this.m_lbPathBefore.Name = "m_lbPathBefore";
			this.m_lbPathBefore.Size = new System.Drawing.Size(63, 13);
			this.m_lbPathBefore.TabIndex = 38;
			this.m_lbPathBefore.Text = "Path Before";
			// 
			// m_lbPathAfter
			// 
			this.m_lbPathAfter.AutoSize = true;
			this.m_lbPathAfter.Location = new System.Drawing.Point(3, 641);
			this.m_lbPathAfter.Name = "m_lbPathAfter";
			this.m_lbPathAfter.Size = new System.Drawing.Size(54, 13);
			this.m_lbPathAfter.TabIndex = 39;
			this.m_lbPathAfter.Text = "Path After";
			// 
			// m_PathAfter
			// 
			this.m_PathAfter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_PathAfter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_PathAfter.FormattingEnabled = true;
			this.m_PathAfter.Location = new System.Drawing.Point(4, 657);
			this.m_PathAfter.Name = "m_PathAfter";
			this.m_PathAfter.Size = new System.Drawing.Size(294, 21);
			this.m_PathAfter.TabIndex = 40;
			// 
			// m_lbPathList
			// 
			this.m_lbPathList.AutoSize = true;
			this.m_lbPathList.Location = new System.Drawing.Point(3, 530);
			this.m_lbPathList.Name = "m_lbPathList";
			this.m_lbPathList.Size = new System.Drawing.Size(48, 13);
			this.m_lbPathList.TabIndex = 35;
			this.m_lbPathList.Text = "Path List";
			// 
			// m_PathList
			// 
			this.m_PathList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_PathList.AutoScroll = true;
			this.m_PathList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_PathList.Location = new System.Drawing.Point(2, 557);
			this.m_PathList.Name = "m_PathList";
			this.m_PathList.Size = new System.Drawing.Size(294, 81);
			this.m_PathList.TabIndex = 34;
			// 
			// m_PartName
			// 
			this.m_PartName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_PartName.Location = new System.Drawing.Point(2, 25);
			this.m_PartName.Name = "m_PartName";
			this.m_PartName.Size = new System.Drawing.Size(296, 20);
			this.m_PartName.TabIndex = 33;
			// 
			// m_lbPartName
			// 
			this.m_lbPartName.AutoSize = true;
			this.m_lbPartName.Location = new System.Drawing.Point(2, 9);
			this.m_lbPartName.Name = "m_lbPartName";
			this.m_lbPartName.Size = new System.Drawing.Size(57, 13);
			this.m_lbPartName.TabIndex = 32;
			this.m_lbPartName.Text = "Part Name";
			// 
			// m_lbModuleName
			// 
			this.m_lbModuleName.AutoSize = true;
			this.m_lbModuleName.Location = new System.Drawing.Point(2, 48);
			this.m_lbModuleName.Name = "m_lbModuleName";
			this.m_lbModuleName.Size = new System.Drawing.Size(73, 13);
			this.m_lbModuleName.TabIndex = 31;
			this.m_lbModuleName.Text = "Module Name";
			this.m_lbModuleName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_ModuleName
			// 
			this.m_ModuleName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_ModuleName.FormattingEnabled = true;
			this.m_ModuleName.Location = new System.Drawing.Point(2, 64);
			this.m_ModuleName.Name = "m_ModuleName";
			this.m_ModuleName.Size = new System.Drawing.Size(295, 21);
			this.m_ModuleName.TabIndex = 30;
			// 
			// m_AddPath
			// 
			this.m_AddPath.Location = new System.Drawing.Point(58, 530);
			this.m_AddPath.Name = "m_AddPath";
			this.m_AddPath.Size = new System.Drawing.Size(56, 21);
			this.m_AddPath.TabIndex = 36;
			this.m_AddPath.Text = "Add";
			this.m_AddPath.UseVisualStyleBackColor = true;
			this.m_AddPath.Click += new System.EventHandler(this.m_AddPath_Click);
			// 
			// m_IncludePartData
			// 
			this.m_IncludePartData.AutoSize = true;
			this.m_IncludePartData.Location = new System.Drawing.Point(5, 91);
			this.m_IncludePartData.Name = "m_IncludePartData";
			this.m_IncludePartData.Size = new System.Drawing.Size(109, 17);
			this.m_IncludePartData.TabIndex = 42;
			this.m_IncludePartData.Text = "Include Part Data";
			this.m_IncludePartData.UseVisualStyleBackColor = true;
			// 
			// ErrorProviderControl
			// 
			this.ErrorProviderControl.ContainerControl = this;
			// 
			// ucPartProperties
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoScrollMargin = new System.Drawing.Size(4, 4);
			this.Controls.Add(this.panel1);
			this.Name = "ucPartProperties";
			this.Size = new System.Drawing.Size(306, 685);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.m_grpCollisionSet.ResumeLayout(false);
			this.m_grpCollisionSet.PerformLayout();
			this.m_grpComponent.ResumeLayout(false);
			this.m_grpComponent.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProviderControl)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
