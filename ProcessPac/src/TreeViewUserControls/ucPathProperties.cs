/*
 * Provides a WinForms panel for editing a robot path procedure's name and module, plus an optional
 * menudata record: category, description, the tasks it runs in, valid stations, valid position,
 * error and blocking flags, PLC code and an image. The constructor lays the controls out, and then
 * one of the two InitRsObjects overloads must run: one for a new path, one for an existing path
 * node. Either overload binds the panel to an LgTask, builds one checkbox per robot task and fills
 * the fields from a menudata expression. Edit handlers raise the apply state once. DataIsValid
 * then writes the module name, the data name and a rebuilt expression into
 * _GenericDataDescription, which callers read back through the properties. The inherited
 * _blockEventFlag silences the handlers while code, not the user, changes field values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;

using ABB.Robotics;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;

using ProcessPac.GenericData;
using ProcessPac.WELSAVO;
using ProcessPac.ObjectLogic;
using ProcessPac.Common;
using ProcessPac.TreeViewNodeData;
using ProcessPac.Resources;
using ProcessPac.ppSupport;
using ProcessPac.PathViews;


namespace ProcessPac.TreeViewUserControls
{
  public class ucPathProperties : CommonUCInterface
  {
    #region Declarations
    /// <summary>
    /// Signature for SizeUpdated, which pvArrangeControls raises after it recomputes the panel
    /// height, so a host can re-layout around the new size.
    /// </summary>
    public delegate void PathPropertiesEventHandler(object r, EventArgs e);
    public event PathPropertiesEventHandler SizeUpdated;
    /// <summary>
    /// Null until InitRsObjects runs. Nearly every method dereferences it, so an InitRsObjects
    /// overload must be called before any user interaction or property read.
    /// </summary>
    private LgTask _LgTask;
    /// <summary>
    /// Assigned only inside pvDataIsValidInTask, so the ModuleName property is null until
    /// DataIsValid has run at least once.
    /// </summary>
    private string _ModuleName;
    /// <summary>
    /// Filled lazily the first time the module combo gets focus. pvGetModuleName uses it to map
    /// typed text back to a known module.
    /// </summary>
    private PpModuleInfoList _ModuleInfoList;
    private PpGenericDataDescription _GenericDataDescription;
    /// <summary>
    /// Set to 1 for setup-cycle nodes and 2 for every other node type. It feeds DefaultMenuDataName
    /// and MenuData.Type, so the generated data name and the expression both depend on it.
    /// </summary>
    private int _MenuDataType = 1;
    /// <summary>
    /// Latch for pvSendEnableApply. Only the first edit calls SendApplyEnabled(true); later edits
    /// skip the call while the flag is set.
    /// </summary>
    private bool _ApplyEnabled;
    /// <summary>
    /// While true, each valid path-name edit is copied into the description box. A manual
    /// description edit clears it, and it is false from the start for existing paths.
    /// </summary>
    private bool _AutoFillDescription;
    private LgController _LgController;
    private System.ComponentModel.IContainer components;
    private ComboBox m_ModuleName;
    private Label m_lbModuleName;
    private Label m_lbPathName;
    private TextBox m_PathName;
    private GroupBox m_grMenuData;
    private CheckBox m_IncludeMenuData;
    private TextBox m_Description;
    private Label m_lbDescription;
    private GroupBox m_grTasks;
    private Label m_lbValidOnStations;
    private MaskedTextBox m_ValidOnStations;
    private Label m_lbPlcCode;
    private MaskedTextBox m_PlcCode;
    private Label m_lbValidPosition;
    private CheckBox m_AllowAfterError;
    private ComboBox m_ValidPosition;
    private CheckBox m_BlockOtherTasks;
    private Label m_lbImageFile;
    private PictureBox m_pbImage;
    private Label m_ImageFile;
    private Button m_ChangeImage;
    private Label m_lbCategory;
    private ComboBox m_Category;
    private Label m_lbImageSize;
    private Label m_ImageSize;
    private ToolTip m_ToolTip;
    private Label m_DataName;
    private System.Windows.Forms.ErrorProvider ErrorProviderControl;
    /// <summary>
    /// Source of the built-in setup and service icons that are shown until a menu image file is
    /// loaded.
    /// </summary>
    private System.Resources.ResourceManager m_Images = new ResourceManager("ProcessPac.Resources.ppImages", System.Reflection.Assembly.GetExecutingAssembly());
    #endregion

    #region Init
    public ucPathProperties()
    {
      // Raised before InitializeComponent because the designer wires m_IncludeMenuData's
      // CheckedChanged handler. That handler, and every other handler, must stay inert until
      // InitRsObjects clears the flag.
      _blockEventFlag = true;
      InitializeComponent();
      BuildControls();
      _LgController = null;
      _LgTask = null;
    }
    /// <summary>
    /// Stacks controls top to bottom with a running yPos: each label, then its control, with 2 px
    /// below a label and 4 px below a field. Widths follow the panel width, or the group's client
    /// width minus a 4 px margin on each side.
    /// </summary>
    private void BuildControls()
    {
      SuspendLayout();
      int yPos = 0;
      int xPos = 0;

      m_lbPathName.Location = new System.Drawing.Point(xPos, yPos);
      yPos += (m_lbPathName.Height + 2);

      m_PathName.Location = new System.Drawing.Point(xPos, yPos);
      m_PathName.Width = this.Width;

      yPos += m_PathName.Height + 4;

      m_lbPathName.Text = ResManager.GetString("Label_PathName");
      m_ToolTip.SetToolTip(m_PathName, ResManager.GetString("PathProperty_ToolTip_PathName"));

      m_lbModuleName.Location = new System.Drawing.Point(xPos, yPos);
      yPos += m_lbModuleName.Height + 2;
      m_ModuleName.Location = new System.Drawing.Point(xPos, yPos);
      m_ModuleName.Width = this.Width;

      yPos += m_ModuleName.Height + 4;
      m_lbModuleName.Text = ResManager.GetString("Label_ModuleName");
      m_ToolTip.SetToolTip(m_ModuleName, ResManager.GetString("PathProperty_ToolTip_ModuleName"));

      m_grMenuData.Location = new System.Drawing.Point(xPos, yPos);
      m_grMenuData.Width = this.Width;

      // From here on, positions are relative to m_grMenuData, because the following controls are
      // its children.
      xPos = 4;
      // m_IncludeMenuData is a child of the panel itself, not of the group. Placing it at the
      // group's own top y puts it over the group's caption line.
      m_IncludeMenuData.Location = new System.Drawing.Point(xPos, yPos);
      // Restarts below the group caption in group coordinates. The value that set the group's
      // position does not carry over.
      yPos = 20;

      m_IncludeMenuData.Text = ResManager.GetString("PathProperty_IncludeMenuData");
      m_ToolTip.SetToolTip(m_IncludeMenuData, ResManager.GetString("PathProperty_ToolTip_IncludeMenuData"));

      m_DataName.Location = new System.Drawing.Point(xPos, yPos);
      m_DataName.Width = m_grMenuData.ClientSize.Width - (2 * xPos);
      yPos += m_DataName.Height + 4;

      m_lbCategory.Text = ResManager.GetString("PathProperty_Category");
      m_lbCategory.Location = new System.Drawing.Point(xPos, yPos);
      yPos += m_lbCategory.Height;
      m_Category.Location = new System.Drawing.Point(xPos, yPos);
      m_Category.Width = m_grMenuData.ClientSize.Width - (2 * xPos);

      yPos += m_Category.Height + 4;

      m_lbDescription.Location = new System.Drawing.Point(xPos, yPos);
      yPos += m_lbDescription.Height;
      m_Description.Location = new System.Drawing.Point(xPos, yPos);
      m_Description.Width = m_grMenuData.ClientSize.Width  -(2 * xPos);

      yPos += m_Description.Height + 4;
      m_lbDescription.Text = ResManager.GetString("Label_Description");
      m_ToolTip.SetToolTip(m_Description, ResManager.GetString("PathProperty_ToolTip_Description"));

      m_grTasks.Location = new System.Drawing.Point(xPos, yPos);
      m_grTasks.Width = m_Description.Width;
      // Provisional height only. pvFillTasksGrid later sizes the group to its checkboxes, and
      // pvArrangeControls re-stacks everything beneath it.
      m_grTasks.Height = 55;
      yPos += m_grTasks.Height + 4;
      m_grTasks.Text =  ResManager.GetString("Label_RunInTasks");

      m_lbValidOnStations.Location = new System.Drawing.Point(xPos, yPos);
      yPos += m_lbValidOnStations.Height;
      m_ValidOnStations.Location = new System.Drawing.Point(xPos, yPos);
      m_ValidOnStations.Width = 80;
      yPos += m_ValidOnStations.Height + 4;
      m_lbValidOnStations.Text = ResManager.GetString("Label_ValidOnStations");
      m_ToolTip.SetToolTip(m_ValidOnStations, ResManager.GetString("Tooltip_ValidOnStations"));

      m_lbValidPosition.Location = new System.Drawing.Point(xPos, yPos);
      yPos += m_lbValidPosition.Height;
      m_ValidPosition.Location = new System.Drawing.Point(xPos, yPos);
      m_ValidPosition.Width = m_Description.Width;
      yPos += m_ValidPosition.Height + 4;
      m_lbValidPosition.Text = ResManager.GetString("PathProperty_ValidAtPosition");
      m_ToolTip.SetToolTip(m_ValidPosition, ResManager.GetString("PathProperty_ToolTip_ValidAtPosition"));

      m_AllowAfterError.Location = new System.Drawing.Point(xPos, yPos);
      yPos += m_AllowAfterError.Height + 4;
      m_AllowAfterError.Text = ResManager.GetString("PathProperty_AllowAfterError");
      m_ToolTip.SetToolTip(m_AllowAfterError, ResManager.GetString("PathProperty_ToolTip_AllowAfterError"));

      m_BlockOtherTasks.Location = new System.Drawing.Point(xPos, yPos);
      yPos += m_BlockOtherTasks.Height + 4;
      m_BlockOtherTasks.Text = ResManager.GetString("PathProperty_BlockOtherTasks");
      m_ToolTip.SetToolTip(m_BlockOtherTasks, ResManager.GetString("PathProperty_ToolTip_BlockOtherTasks"));

      m_lbPlcCode.Location = new System.Drawing.Point(xPos, yPos);
      yPos += m_lbPlcCode.Height;
      m_PlcCode.Location = new System.Drawing.Point(xPos, yPos);
      m_PlcCode.Width = 80;
      yPos += m_PlcCode.Height + 4;
      m_lbPlcCode.Text = ResManager.GetString("Label_PlcCode");
      m_ToolTip.SetToolTip(m_PlcCode, ResManager.GetString("Tooltip_PlcCode"));

      m_lbImageFile.Location = new System.Drawing.Point(xPos, yPos);
      yPos += m_lbImageFile.Height;

      m_pbImage.Location = new System.Drawing.Point(xPos, yPos);
      // Image row: a 50 px preview on the left, the file-name label stretched to fill the space up
      // to the "..." button, and the button at the right end.
      m_ImageFile.Location = new System.Drawing.Point(m_pbImage.Left + m_pbImage.Width + 2, yPos);
      m_ImageFile.Width = m_Description.Width - m_ImageFile.Left - m_ChangeImage.Width - 2;
      m_ChangeImage.Location = new System.Drawing.Point(m_ImageFile.Left + m_ImageFile.Width + 2, m_ImageFile.Top);

      // The size caption and value sit under the file-name label, beside the preview rather than
      // below it, so only the preview height advances yPos.
      m_lbImageSize.Location = new System.Drawing.Point(m_ImageFile.Left,m_ImageFile.Top + m_ImageFile.Height + 4);
      m_ImageSize.Location = new System.Drawing.Point(m_lbImageSize.Left, m_lbImageSize.Top + m_lbImageSize.Height);
      m_ImageSize.Width = m_Description.Width - m_ImageSize.Left - 2;

      yPos += m_pbImage.Height + 4;
      m_lbImageFile.Text = ResManager.GetString("Label_ImageFile");
      m_lbImageSize.Text = ResManager.GetString("Label_ImageSize");
      m_ToolTip.SetToolTip(m_ChangeImage, ResManager.GetString("Tooltip_SelectImageFile"));

      // The group's client height becomes the final yPos, and the panel height is then derived
      // from the group's bottom edge plus 4 px.
      m_grMenuData.ClientSize = new System.Drawing.Size(m_grMenuData.ClientSize.Width, yPos);
      m_grMenuData.ClientSize = new System.Drawing.Size(m_grMenuData.ClientSize.Width, yPos);
      this.Height = m_grMenuData.Top + m_grMenuData.Height + 4;
      ResumeLayout(true);
    }
    /// <summary>
    /// Re-stacks every control below m_grTasks after pvFillTasksGrid has changed its height, using
    /// the same label and field spacing as BuildControls. Only Top values change; x positions and
    /// widths from BuildControls are kept. For example, a task group at Top 139 with height 36
    /// moves the stations label to 179.
    /// </summary>
    private void pvArrangeControls() 
    {
      SuspendLayout();
      int yPos = m_grTasks.Top + m_grTasks.Height + 4;
      m_lbValidOnStations.Top = yPos;
      yPos += m_lbValidOnStations.Height;
      m_ValidOnStations.Top = yPos;
      yPos += m_ValidOnStations.Height + 4;
      m_lbValidPosition.Top = yPos;
      yPos += m_lbValidPosition.Height;
      m_ValidPosition.Top = yPos;
      yPos += m_ValidPosition.Height + 4;
      m_AllowAfterError.Top = yPos;
      yPos += m_AllowAfterError.Height + 4;
      m_BlockOtherTasks.Top = yPos;
      yPos += m_BlockOtherTasks.Height + 4;
      m_lbPlcCode.Top = yPos;
      yPos += m_lbPlcCode.Height;
      m_PlcCode.Top = yPos;
      yPos += m_PlcCode.Height + 4;
      m_lbImageFile.Top = yPos;
      yPos += m_lbImageFile.Height;

      m_pbImage.Top = yPos;
      m_ImageFile.Top = yPos;
      m_ChangeImage.Top = m_ImageFile.Top;
      m_lbImageSize.Top = m_ImageFile.Top + m_ImageFile.Height + 4; 
      m_ImageSize.Top = m_lbImageSize.Top + m_lbImageSize.Height;
      // Uses a 12 px bottom margin here, against the 4 px that BuildControls uses, so the group
      // ends slightly taller after re-arrangement.
      yPos += m_pbImage.Height + 12;
      m_grMenuData.ClientSize = new System.Drawing.Size(m_grMenuData.ClientSize.Width, yPos);
      this.Height = m_grMenuData.Top + m_grMenuData.Height + 4;
      ResumeLayout(true);
      EventArgs e = new EventArgs();
      // Raised only when a handler is attached; a host that never subscribes simply keeps its old
      // layout.
      if (SizeUpdated != null) 
      {
        SizeUpdated( this, e);
      }

    }
   #endregion

    #region Actions
    /// <summary>
    /// Sends the apply signal only on the first change. All edit handlers route through here, so
    /// repeated keystrokes do not resend it.
    /// </summary>
    private void pvSendEnableApply()
    {
      if (!_ApplyEnabled) 
      {
        _ApplyEnabled = true;
        SendApplyEnabled(true);
      }
    }  
    /// <summary>
    /// New-path initialisation: no procedure exists yet, so every value comes from defaults and
    /// InitPathName. The task's parent is cast to RsIrc5Controller, and that cast throws if the
    /// parent is any other type.
    /// </summary>
    public bool InitRsObjects(LgTask LgTask, string InitPathName, TreeViewNodeData.NodeBase.ENodeType NodeType) 
    {

      _LgTask = LgTask;
      RsIrc5Controller RsController = (RsIrc5Controller)_LgTask.Task.Parent;
      _LgController = new LgController( RsController);
      // Refreshes the image search directories that pvLoadImageFileToImageControl and
      // m_ChangeImage_Click read.
      _LgController.UpdateVcImageFileDirectoryList();
      PpRsControllerInfo CtrlInfo = MainClass.myVc.RsVirtControllers.FindRsControllerInfo((RsIrc5Controller)_LgTask.Task.Parent);

      // Must run before pvArrangeControls, which positions everything from m_grTasks' height as
      // set here.
      pvFillTasksGrid();
      pvArrangeControls();

      m_PathName.Text = InitPathName;
      // Tag keeps the starting name. pvDataIsValidInTask re-validates the path name only when the
      // current text differs from it.
      m_PathName.Tag = m_PathName.Text;

      string ModuleName;
      // Setup-cycle nodes use the task's setup module, menu type 1 and the setup icon; any other
      // node type uses the service module, type 2 and the service icon.
      if (NodeType == NodeBase.ENodeType.SetupCycle)
      {
        ModuleName = _LgTask.VcSetupModuleName;
        _MenuDataType = 1;
        m_pbImage.Image = (Image)m_Images.GetObject("GapSetupIcon32");
      }
      else 
      {
        ModuleName = _LgTask.VcServiceModuleName;
        _MenuDataType = 2;
        m_pbImage.Image = (Image)m_Images.GetObject("GapServiceIcon32");
      }
      m_pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;

      // The combo starts with only this entry. m_ModuleName_Enter treats a count of 1 as "list not
      // loaded yet".
      m_ModuleName.Items.Add(ModuleName);
      m_ModuleName.SelectedIndex = 0;
      // An empty Tag makes any non-empty chosen module name count as changed, so a new path's
      // module name is always validated.
      m_ModuleName.Tag = string.Empty;
      m_ModuleName.Enter += new EventHandler(m_ModuleName_Enter);

      // Menu data is pre-checked only when the controller has a production manager. Otherwise the
      // checkbox and the whole menu group are disabled.
      if (CtrlInfo.HasProductionManager)
      {
        m_IncludeMenuData.Checked = true;
      }
      else 
      {
        m_IncludeMenuData.Checked = false;
        m_IncludeMenuData.Enabled = false;
        m_grMenuData.Enabled = false;
      }
      // Starts from a copy of the first default menudata description and renames it from the path
      // name and menu type.
      _GenericDataDescription = AppSettings.DefaultRapidData.GenericRapidDatas.CopyFirstGenericDataByDataType("menudata");
      _GenericDataDescription.DataName = _LgTask.DefaultMenuDataName(m_PathName.Text, _MenuDataType);
      m_DataName.Text = _GenericDataDescription.DataName;
      // Modify is false, so the task checkboxes keep the state pvFillTasksGrid gave them: only the
      // current task is checked.
      pvUpdateMenuDataControls(_GenericDataDescription.Expression, string.Empty, false);

      // Runs after pvUpdateMenuDataControls has already set a description from the default
      // expression, so the path name replaces it.
      m_Description.Text = m_PathName.Text;
      _AutoFillDescription = true;

      // In this overload only the description and path-name boxes get change handlers. They are
      // attached after the fields are filled, so the initial values raise no events.
      m_Description.TextChanged += new EventHandler(Description_Changed);
      m_PathName.TextChanged += new EventHandler(m_PathName_TextChanged);
      m_PathName.Select();
      // From here on, user edits reach the handlers.
      _blockEventFlag = false;
      return true;
    }
    /// <summary>
    /// Existing-path initialisation from a tree node. The node's Tag must be a NodeBase, and its
    /// Text is the procedure name looked up in the task.
    /// </summary>
    public bool InitRsObjects(LgTask LgTask, TreeNode PathNode) 
    {
      NodeBase nb = (NodeBase)PathNode.Tag;
      _LgTask = LgTask;
      RsIrc5Controller RsController = (RsIrc5Controller)_LgTask.Task.Parent;
      _LgController = new LgController( RsController);
      _LgController.UpdateVcImageFileDirectoryList();

      PpRsControllerInfo CtrlInfo = MainClass.myVc.RsVirtControllers.FindRsControllerInfo((RsIrc5Controller)_LgTask.Task.Parent);

      pvFillTasksGrid();
      pvArrangeControls();

      RsPathProcedure PathProcedure = _LgTask.FindPathProcedure(PathNode.Text);

      // Returns false when the task has no procedure with the node's name. By this point the task
      // grid and layout have already been built.
      if (PathProcedure == null) 
      {
        return false;
      }
      LgPath LgPath = new LgPath(PathProcedure);

      m_PathName.Text = LgPath.Path.Name;
      m_PathName.Tag = m_PathName.Text;

      m_ModuleName.Items.Add(LgPath.Path.ModuleName);
      m_ModuleName.SelectedIndex = 0;
      // Tag holds the existing module, so keeping the same module skips module-name validation in
      // pvDataIsValidInTask.
      m_ModuleName.Tag = LgPath.Path.ModuleName;
      m_ModuleName.Enter += new EventHandler(m_ModuleName_Enter);

      string DataName;

      if (nb.NodeType == NodeBase.ENodeType.SetupCycle)
      {
        DataName = LgPath.SetupDataName;
        _MenuDataType = 1;
        m_pbImage.Image = (Image)m_Images.GetObject("GapSetupIcon32");
      }
      else 
      {
        DataName = LgPath.ServiceDataName;
        _MenuDataType = 2;
        m_pbImage.Image = (Image)m_Images.GetObject("GapServiceIcon32");
      }
      m_pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;

      // An empty data name means the path has no menudata yet: a default name is generated and the
      // menu group starts unchecked and disabled. An existing name is checked and enabled,
      // provided a production manager is present.
      if (DataName == string.Empty)
      {
        DataName = _LgTask.DefaultMenuDataName(m_PathName.Text, _MenuDataType);
        m_IncludeMenuData.Checked = false;
        m_grMenuData.Enabled = false;
      }
      else if ( CtrlInfo.HasProductionManager)
      {
        m_IncludeMenuData.Checked = true;
        m_grMenuData.Enabled = true;
      }
      // Applied after the branch above, so a controller without a production manager disables menu
      // data even when the path already has a menudata name.
      if (!CtrlInfo.HasProductionManager)
      {
        m_IncludeMenuData.Checked = false;
        m_IncludeMenuData.Enabled = false;
        m_grMenuData.Enabled = false;
      }
      _GenericDataDescription = null;
      // Prefers the declaration stored in the task. If none is found under that name, a default
      // copy carrying the same name is used and menu data is unchecked.
      RsGenericDataDeclaration GenDataDecl = _LgTask.FindGenericDataByTypeAndName("menudata", DataName);

      if (GenDataDecl != null)
      {
        _GenericDataDescription = new PpGenericDataDescription( GenDataDecl);
      }
      if (_GenericDataDescription == null )
      {
        _GenericDataDescription = AppSettings.DefaultRapidData.GenericRapidDatas.CopyFirstGenericDataByDataType("menudata");
        _GenericDataDescription.DataName = DataName;
        m_IncludeMenuData.Checked = false;
      }
      m_DataName.Text = _GenericDataDescription.DataName;
      m_PathName.Select();

      // Modify is true here, so the other-task checkboxes are restored from the stored
      // expression's task list.
      pvUpdateMenuDataControls(_GenericDataDescription.Expression, DataName, true);
      m_PathName.TextChanged += new EventHandler(m_PathName_TextChanged);
      // Off for existing paths, so renaming the path leaves the stored description alone.
      _AutoFillDescription = false;
      // Every editable menu field raises the apply state on change, which the new-path overload
      // does not set up.
      m_ModuleName.TextChanged += new EventHandler(this.SendEnableApply);
      m_Category.TextChanged +=new EventHandler(this.SendEnableApply);
      m_Description.TextChanged += new EventHandler(this.SendEnableApply);
      m_ValidOnStations.TextChanged +=new EventHandler(this.SendEnableApply);
      m_ValidPosition.SelectedIndexChanged +=new EventHandler(this.SendEnableApply);
      m_AllowAfterError.CheckedChanged += new EventHandler(this.SendEnableApply);
      m_BlockOtherTasks.CheckedChanged += new EventHandler(this.SendEnableApply);
      m_PlcCode.TextChanged += new EventHandler(this.SendEnableApply);

      // Every control in m_grTasks is a CheckBox added by pvFillTasksGrid, so the cast holds. The
      // current task's box is disabled and skipped.
      for (int i =0; i < m_grTasks.Controls.Count; i++)
      {
        CheckBox ChB = (CheckBox)m_grTasks.Controls[i];

        if (ChB.Text != _LgTask.Task.Name)
        {
          ChB.CheckedChanged += new EventHandler(this.SendEnableApply);
        }
      }
      _blockEventFlag = false;
      return true;
    }
    #endregion

    #region Access Props
    /// <summary>
    /// The current path-name text passed through PpHelper.RemoveDoubleQuotes. Validation and the
    /// menudata expression use this form, not the raw text.
    /// </summary>
    public string PathName 
    {
      get {return PpHelper.RemoveDoubleQuotes(m_PathName.Text);}
    }
    /// <summary>
    /// Reflects the last DataIsValid call, not the live combo text.
    /// </summary>
    public string ModuleName 
    {
      get {return _ModuleName;}
    }
    public int MenuDataType 
    {
      get {return _MenuDataType;}
    }

    public bool IncludeMenuData 
    {
      get {return m_IncludeMenuData.Checked;}
    }
    public PpGenericDataDescription MenuDataDescription 
    {
      get {return _GenericDataDescription;}
    }
    /// <summary>
    /// Counts checked task boxes other than the current task, matched by Text against the task
    /// name. With tasks A (current), B checked and C unchecked, the result is 1.
    /// </summary>
    public int SelectedOtherTasksCount
    {
      get 
      {
        int iCount = 0;
        for (int i =0; i < m_grTasks.Controls.Count; i++)
        {
          CheckBox ChB = (CheckBox)m_grTasks.Controls[i];

          if (ChB.Checked && ChB.Text != _LgTask.Task.Name)
          {
            iCount ++;
          }
        }
        return iCount;
      }
    }

    /// <summary>
    /// Each checkbox Tag holds the task's index in the controller's task list. The array is sized
    /// by SelectedOtherTasksCount, so both loops must keep the same filter or the writes overrun.
    /// </summary>
    public int[] SelectedOtherTasksIndexList
    {
      get
      {
        int iCount = 0;
        int[] List = new int[SelectedOtherTasksCount];
        RsIrc5Controller RsController = (RsIrc5Controller)_LgTask.Task.Parent;
        for (int i = 0; i < m_grTasks.Controls.Count; i++)
        {
          CheckBox ChB = (CheckBox)m_grTasks.Controls[i];

          if (ChB.Checked && ChB.Text != _LgTask.Task.Name)
          {
            List[iCount] = (int)ChB.Tag;
            iCount++;
          }
        }
        return List;
      }
    }
    #endregion
    #region Validation
    /// <summary>
    /// Validates the current task first, then each checked other task by wrapping the controller
    /// task at the checkbox's Tag index in a new LgTask. It stops at the first failure. Each pass
    /// rewrites _GenericDataDescription, so the last task checked leaves its values there.
    /// </summary>
    public bool DataIsValid ( bool CheckMutlippleTasks) 
    {
      if (!pvDataIsValidInTask(_LgTask))
      {
        return false;
      }
      if (CheckMutlippleTasks)
      {
        RsIrc5Controller RsController = (RsIrc5Controller)_LgTask.Task.Parent;
        for (int i = 0; i < m_grTasks.Controls.Count; i++)
        {
          CheckBox ChB = (CheckBox)m_grTasks.Controls[i];

          if (ChB.Checked && ChB.Text != _LgTask.Task.Name)
          {
            LgTask TempLgTask = new LgTask(RsController.Tasks[(int)ChB.Tag]);

            if (!pvDataIsValidInTask(TempLgTask))
            {
              return false;
            }
              
            
          }
        }
      }
      return true;
    }
    /// <summary>
    /// Resolves the module, then checks the path name and module name only when they changed from
    /// their Tag values. Next it recomputes the menudata name and checks it only when it differs.
    /// On success it stores the rebuilt expression and the sync flags.
    /// </summary>
    private bool pvDataIsValidInTask(LgTask LgTask)
    {

      _ModuleName = pvGetModuleName();

      if (PathName != (string)m_PathName.Tag)
      {
        if (!LgTask.IsValidPathName(m_lbPathName.Text, PathName, _ModuleName))
        {
          return false;
        }
      }

      if (_ModuleName != (string)m_ModuleName.Tag)
      {
        if (!LgTask.IsValidRapidName(m_lbModuleName.Text, string.Empty, _ModuleName))
        {
          return false;
        }
      }

      string NewName = LgTask.DefaultMenuDataName(PathName, _MenuDataType);

      if (NewName != _GenericDataDescription.DataName)
      {
        // The new name is stored before it is validated, so it stays in the description even when
        // this method returns false.
        _GenericDataDescription.DataName = NewName;
        if (!LgTask.IsValidRapidName("menudata", "menudata", _GenericDataDescription.DataName))
        {
          return false;
        }
      }
      _GenericDataDescription.Expression = pvGetMenuDataExpression();
      // Marks the data to be kept in the program module rather than a separate process-data
      // module.
      _GenericDataDescription.SyncToProcDataModule = false;
      _GenericDataDescription.SyncToProgramModule = true;
      return true;
    }
    #endregion
    #region Private Methods
    /// <summary>
    /// Parses a menudata expression through MenuData and spreads its parts over the controls. With
    /// Modify false the other-task checkboxes are left alone; with it true each box is set from the
    /// stored task list.
    /// </summary>
    private void pvUpdateMenuDataControls(string Expression, string PresentDataMenuDataName, bool Modify)
    {
      MenuData MenuData = new MenuData(Expression);
      string Category, Description;
      MenuData.SplitCategoryAndDescription(out Category, out Description);
      pvUpdateCategoryList(Category, PresentDataMenuDataName);
      m_Description.Text = Description;
      m_ImageFile.Text = MenuData.ImageFileName;
      // Tag keeps the loaded image file name alongside the displayed one.
      m_ImageFile.Tag = m_ImageFile.Text;

      // An empty file name only blanks the size text, so the preview keeps whatever icon
      // InitRsObjects set.
      if (m_ImageFile.Text != string.Empty)
      {
        pvLoadImageFileToImageControl(m_ImageFile.Text);
      }
      else 
      {
        m_ImageSize.Text = "";
      }

      m_ValidOnStations.Text = MenuData.ValidStationAsText;
 
      pvFillValidPositionList(MenuData.ValidPosition);
      m_AllowAfterError.Checked = MenuData.AllowAfterError;
      m_BlockOtherTasks.Checked = MenuData.BlockOtherTasks;
      m_PlcCode.Text = MenuData.PlcCode.ToString();

      if (Modify)
      {
        for (int i = 0; i < m_grTasks.Controls.Count; i++)
        {
          CheckBox ChB = (CheckBox)m_grTasks.Controls[i];

          if (ChB.Text != _LgTask.Task.Name)
          {
            ChB.Checked = MenuData.TaskListContains(ChB.Text);
          }
        }
      }
    }

    /// <summary>
    /// Rebuilds the category combo. Index 0 is always an empty entry, so "no category" stays
    /// selectable, and a present category sits at index 1 and is selected. Categories from the
    /// task's other menudata declarations follow, each added once even if several declarations
    /// share it.
    /// </summary>
    private void pvUpdateCategoryList(string PresentCategory, string PresentDataMenuDataName)
    {
      ArrayList List = _LgTask.GetDataNamesByTypeAsSortedList("menudata", false,true, PresentDataMenuDataName);
      m_Category.Items.Clear();

      if (PresentCategory == string.Empty)
      {
        m_Category.Items.Add(string.Empty);
        m_Category.SelectedIndex = 0;
      }
      else 
      {
        m_Category.Items.Add(string.Empty);
        m_Category.Items.Add(PresentCategory);
        m_Category.SelectedIndex = 1;
      }
      if (List.Count > 0)
      {
        string Category;
        string Description;
        for (int i = 0; i < List.Count; i++)
        {
          MenuData MenuData = new MenuData(_LgTask.FindGenericDataByTypeAndName("menudata", (string)List[i]).InitialExpression);

          if (MenuData.SplitCategoryAndDescription(out Category, out Description))
          {
            if (!m_Category.Items.Contains(Category))
            {
              m_Category.Items.Add(Category);
            }
          }
        }
      }
    }
    /// <summary>
    /// Offers four fixed positions with values 0, 1, 2 and 255 and selects the entry matching the
    /// stored byte. A stored 2 selects index 2; a value with no entry, such as 7, leaves index 0
    /// selected.
    /// </summary>
    private void pvFillValidPositionList(byte ValidPosition)
    {
      int SelectedIndex = 0 ;
      m_ValidPosition.Items.Clear();
      m_ValidPosition.Items.Add(new PpGapValidPosition("GAP_SHOW_NEVER", 0));
      m_ValidPosition.Items.Add(new PpGapValidPosition("GAP_SHOW_SAFE", 1));
      m_ValidPosition.Items.Add(new PpGapValidPosition("GAP_SHOW_SERVICE", 2));
      m_ValidPosition.Items.Add(new PpGapValidPosition("GAP_SHOW_ALWAYS", 255));

      for (int i = 0; i < m_ValidPosition.Items.Count; i++)
      {
        if (((PpGapValidPosition)m_ValidPosition.Items[i]).Value == ValidPosition)
        {
          SelectedIndex = i;
        }
      }
      m_ValidPosition.SelectedIndex = SelectedIndex;
    }
    /// <summary>
    /// Rebuilds a menudata expression from the current control values. A non-empty category is
    /// joined to the description with "#", so category X and description Y give "X#Y". MinUserLevel
    /// is always 0.
    /// </summary>
    private string pvGetMenuDataExpression()
    {
      MenuData MenuData = new MenuData();

      if (m_Category.Text.Length > 0)
      {
        MenuData.Description = PpHelper.RemoveDoubleQuotes(m_Category.Text) + "#" + PpHelper.RemoveDoubleQuotes(m_Description.Text); ;
      }
      else 
      {
        MenuData.Description = PpHelper.RemoveDoubleQuotes(m_Description.Text);
      }

      MenuData.ImageFileName = m_ImageFile.Text;
      MenuData.PathProcName = this.PathName;

      MenuData.UpdateValidStation(m_ValidOnStations.Text);
      MenuData.TaskList = string.Empty;
      // Joins every checked box's task name with ":", including the disabled current task. With
      // current task A and B checked the list is "A:B".
      for (int i = 0; i < m_grTasks.Controls.Count; i++)
      {
        CheckBox ChB = (CheckBox)m_grTasks.Controls[i];

        if (ChB.Checked && MenuData.TaskList == string.Empty)
        {
          MenuData.TaskList += ChB.Text;
        }
        else if (ChB.Checked)
        {
          MenuData.TaskList += ":" + ChB.Text;
        }
      }

      // The combo is a drop-down list and pvFillValidPositionList always sets a selection, so
      // SelectedItem is a PpGapValidPosition here.
      PpGapValidPosition SelPos = (PpGapValidPosition)m_ValidPosition.SelectedItem;
      MenuData.ValidPosition = SelPos.Value;
      MenuData.AllowAfterError = m_AllowAfterError.Checked;
      MenuData.Type = _MenuDataType;
      MenuData.MinUserLevel = 0;
      MenuData.BlockOtherTasks = m_BlockOtherTasks.Checked;
      // The "000000" mask allows at most six digits, at most 999999, so the conversion fits an
      // int. An empty box leaves MenuData's own PLC code value.
      if (m_PlcCode.Text.Length > 0)
      {
        MenuData.PlcCode = Convert.ToInt32(m_PlcCode.Text);
      }

      return MenuData.ToString();
    }
    /// <summary>
    /// Uses the Name of a selected ppModuleInfo item. Failing that, it uses the trimmed, de-quoted
    /// combo text, replaced by the Name of the matching loaded module when there is one. The
    /// initial plain-string entry goes the text route, and the result is empty when the text is
    /// blank.
    /// </summary>
    private string pvGetModuleName()
    {
      string NewModuleName = string.Empty;

      if (m_ModuleName.SelectedItem != null && m_ModuleName.SelectedItem is ppModuleInfo)
      {
        NewModuleName = ((ppModuleInfo)m_ModuleName.SelectedItem).Name;
      }
      if (NewModuleName == string.Empty && m_ModuleName.Text.Trim().Length > 0)
      {
        NewModuleName = PpHelper.RemoveDoubleQuotes(m_ModuleName.Text.Trim());

        if (_ModuleInfoList != null && _ModuleInfoList.Contains(NewModuleName))
        {
          NewModuleName = _ModuleInfoList.GetByModuleName(NewModuleName).Name;
        }
      }

      return NewModuleName;
    }
    /// <summary>
    /// Adds one auto-sized checkbox per task whose mechanism is a SerialDevice or
    /// TransSerialDevice, stacked from y=12, with Tag set to the task's index. The current task's
    /// box is checked and disabled, so it always stays part of the task list.
    /// </summary>
    private void pvFillTasksGrid() 
    {
      m_grTasks.Controls.Clear();
      RsIrc5Controller RsController = (RsIrc5Controller)_LgTask.Task.Parent;

      int xPos = 4; int yPos = 12;

      for (int i =0; i < RsController.Tasks.Count; i++)
      {
        RsTask Task = RsController.Tasks[i];

        if (Task.Mechanism != null)
        {
          if (Task.Mechanism.MechanismType == MechanismType.SerialDevice || Task.Mechanism.MechanismType == MechanismType.TransSerialDevice)
          {
            CheckBox ChB = new CheckBox();
            ChB.Tag = i;
            ChB.AutoSize = true;
            ChB.Text = Task.Name;

            if (_LgTask.Task.Name == Task.Name)
            {
              ChB.Enabled = false;
              ChB.Checked = true;
            }
            
            ChB.Location = new System.Drawing.Point(xPos, yPos);
            yPos += ChB.Height ;
            
            m_grTasks.Controls.Add(ChB);
          }
          // Updated for every task that has a mechanism, so the group ends at 12 plus the added
          // box heights. It keeps its earlier height only if no task has a mechanism.
          m_grTasks.Height = yPos;
        }
      }
    }
    #endregion
    #region Events
    /// <summary>
    /// Validates a typed path name in steps. Empty text or text longer than MaxRapidNameLength
    /// blocks apply, shows an error and logs it. Otherwise a name valid in task scope updates the
    /// description (when auto-fill is on) and the data-name label; an invalid one blocks apply.
    /// </summary>
    private void m_PathName_TextChanged(object sender, EventArgs e)
    {
      if (_blockEventFlag)
      {
        return;
      }
      string Value = PpHelper.RemoveDoubleQuotes(m_PathName.Text);

      if (Value.Length == 0)
      {
        SendApplyEnabled(false);
        ErrorProviderControl.SetError(m_lbPathName, ProcessPac.Resources.ppText.OUTPUT_NotAValidRapidName);
        MainClass.OutputLog(LogMessageSeverity.Error, _LgTask.Task.Name + ": " + Value, ProcessPac.Resources.ppText.OUTPUT_NotAValidRapidName); 
        return;
      }
      ErrorProviderControl.SetError(m_lbPathName, "");
      if (Value.Length > _LgTask.MaxRapidNameLength)
      {
        SendApplyEnabled(false);
        ErrorProviderControl.SetError(m_lbPathName, ProcessPac.Resources.ppText.MSG_NameHasMoreThan_I + " " +  _LgTask.MaxRapidNameLength.ToString() + " "+ ProcessPac.Resources.ppText.MSG_NameHasMoreThan_II);
        MainClass.OutputLog(LogMessageSeverity.Error, _LgTask.Task.Name + ": " + Value, ProcessPac.Resources.ppText.MSG_NameHasMoreThan_I + " " + _LgTask.MaxRapidNameLength.ToString() + " " + ProcessPac.Resources.ppText.MSG_NameHasMoreThan_II); 
        return;
      }
      else 
      {
        SendApplyEnabled(true);
      }
      ErrorProviderControl.SetError(m_lbPathName, "");

      // Set while this handler writes to the description box, so Description_Changed ignores that
      // write and auto-fill stays on for the next keystroke.
      _blockEventFlag = true;
      ErrorProviderControl.Clear();

      if (_LgTask.Task.IsValidRapidNameInTaskScope(Value)) 
      {
        if (_AutoFillDescription)
        {
          m_Description.Text = m_PathName.Text;
        }
        if (PathName.Length > 0)
        {
         m_DataName.Text = _LgTask.DefaultMenuDataName(PathName, _MenuDataType);
        }
        else
        {
          m_DataName.Text = _LgTask.DefaultPartDataName(Value);
        }

        pvSendEnableApply();

        SendApplyEnabled(true);

      }
      else 
      {
        SendApplyEnabled(false);
        ErrorProviderControl.SetError(m_lbPathName, ProcessPac.Resources.ppText.OUTPUT_NotAValidRapidName);
        MainClass.OutputLog(LogMessageSeverity.Error, _LgTask.Task.Name + ": " + Value, ProcessPac.Resources.ppText.OUTPUT_NotAValidRapidName); 
      }
      _blockEventFlag = false;
    }

    /// <summary>
    /// Shared change handler for the menu fields and other-task checkboxes; ignored while fields
    /// are being filled by code.
    /// </summary>
    private void SendEnableApply(object sender, EventArgs e)
    {
      if (!_blockEventFlag)
      {
        pvSendEnableApply();
      }
    }
    /// <summary>
    /// Any manual description edit permanently stops path-name auto-fill for this panel.
    /// </summary>
    private void Description_Changed(object sender, EventArgs e)
    {
      if (!_blockEventFlag)
      {
        _AutoFillDescription = false;
        pvSendEnableApply();
      }
    }
    /// <summary>
    /// Loads the module list on first focus, while only the initial entry exists. It merges the
    /// controller's modules with those the task uses, sorts them and adds open, non-system modules
    /// not equal to the combo's SelectedText. If none qualify, the count stays 1 and the next focus
    /// reloads.
    /// </summary>
    private void m_ModuleName_Enter(object sender, EventArgs e)
    {
      if (m_ModuleName.Items.Count == 1)
      {
        _ModuleInfoList = MainClass.myVc.GetModuleList(_LgTask.Task);
        
        PpModuleInfoList List = _LgTask.GetUsedModuleList();

        if (List.Count > 0)
        {
          _ModuleInfoList.AddList(List);
        }

        if (_ModuleInfoList.Count > 0)
        {
          if (_ModuleInfoList.Count > 1)
          {
            _ModuleInfoList.Sort();
          }
          for (int i =0; i < _ModuleInfoList.Count; i++)
          {
            if (_ModuleInfoList[i].Name != m_ModuleName.SelectedText && _ModuleInfoList[i].IsOpen && _ModuleInfoList[i].IsSystem == false)
            {
              m_ModuleName.Items.Add(_ModuleInfoList[i]);
            }
          }
        }
      }
    }

    /// <summary>
    /// Wired by the designer. The group follows the checkbox, so unchecking disables every menu
    /// field at once.
    /// </summary>
    private void m_AddMenuData_CheckedChanged(object sender, EventArgs e)
    {
      if (!_blockEventFlag)
      {
        m_grMenuData.Enabled = m_IncludeMenuData.Checked;
        pvSendEnableApply();
      }
    }

    /// <summary>
    /// Disables the panel while the file dialog is open, then restores it. The dialog starts in the
    /// controller's HOME directory and offers as shortcuts the image directories marked ShowInList
    /// plus the user project directory.
    /// </summary>
    private void m_ChangeImage_Click(object sender, EventArgs e)
    {
      Enabled = false;
      ShellOpenFileDialog OpenFileDialog = new ShellOpenFileDialog();
      OpenFileDialog.Title = "Select Image File";

      string HomeDir = Path.Combine(_LgController.BaseDirectory, "HOME");
      
      OpenFileDialog.InitialDirectory = HomeDir;

      OpenFileDialog.SetFilter("Image Files(*.BMP;*.JPG;*.GIF)|*.BMP;*.JPG;*.GIF");

      List<string> DirList = new List<string>(5);

      if (_LgController.VcImageFileDirectoryList.Count > 0)
      {
        for (int i = 0; i < _LgController.VcImageFileDirectoryList.Count; i++)
        {
          PpVcImageFileDirectory FileDirectory = _LgController.VcImageFileDirectoryList[i];

          if (FileDirectory.ShowInList)
          {
            DirList.Add(FileDirectory.Path);
          }
        }
      }
      DirList.Add(AppConfiguration.UserProjectDirectory);

      OpenFileDialog.SetPlaces(DirList.ToArray());

      if (OpenFileDialog.ShowDialog() == DialogResult.OK)
      {
        string FileName = OpenFileDialog.FileName;
        // Only the bare file name is kept; the image is later located by searching the
        // controller's image directories.
        m_ImageFile.Text = Path.GetFileName(FileName);

        string DirName = Path.GetDirectoryName(FileName);

        // A file picked outside those directories is copied into HOME unless a file of that name
        // already exists there.
        if (!_LgController.PathInVcImageFileDirectoryList(DirName))
        {
          string ToFileName = _LgController.BaseDirectory + @"\HOME\" + Path.GetFileName(FileName);
          pvCopyFileIfNotPresent(FileName, ToFileName);
        }

        pvLoadImageFileToImageControl(m_ImageFile.Text);

        pvSendEnableApply();
      }
      Enabled = true;
    }
    /// <summary>
    /// Tries each image directory in list order and loads the first match. The size shows as, for
    /// example, "{Width=32, Height=32}". With no match the size is blanked and the previous preview
    /// stays.
    /// </summary>
    private void pvLoadImageFileToImageControl(string ImageFileName)
    {
      bool Found = false;
      for (int i = 0; i < _LgController.VcImageFileDirectoryList.Count; i++)
      {
        string FullImageFileName = Path.Combine(_LgController.VcImageFileDirectoryList[i].Path, ImageFileName);
        if (File.Exists(FullImageFileName))
        {
          m_pbImage.Image = Image.FromFile(FullImageFileName);
          m_ImageSize.Text = m_pbImage.Image.Size.ToString();
          Found = true;
          break;
        }
      }
      if (!Found)
      {
        m_ImageSize.Text = "";
      }
    }
    /// <summary>
    /// Never overwrites an existing target. Any failure from the existence check or the copy is
    /// logged as a warning with the source path and not rethrown.
    /// </summary>
    private void pvCopyFileIfNotPresent(string From, string To )
    {
      try 
      {
        if (!File.Exists(To))
        {
          File.Copy(From, To);
        }
      }
      catch 
      {
        MainClass.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("OUTPUT_FailedToCopyFile"), From);
      }
    }
    private void m_lbDataName_Click(object sender, EventArgs e)
    {
    }
    #endregion
    #region InitializeComponent
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Releases the designer container, which owns the tooltip and error provider.
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.m_ModuleName = new System.Windows.Forms.ComboBox();
      this.m_lbModuleName = new System.Windows.Forms.Label();
      this.m_lbPathName = new System.Windows.Forms.Label();
      this.m_PathName = new System.Windows.Forms.TextBox();
      this.m_grMenuData = new System.Windows.Forms.GroupBox();
      this.m_DataName = new System.Windows.Forms.Label();
      this.m_ImageSize = new System.Windows.Forms.Label();
      this.m_lbImageSize = new System.Windows.Forms.Label();
      this.m_Category = new System.Windows.Forms.ComboBox();
      this.m_lbCategory = new System.Windows.Forms.Label();
      this.m_ChangeImage = new System.Windows.Forms.Button();
      this.m_ImageFile = new System.Windows.Forms.Label();
      this.m_pbImage = new System.Windows.Forms.PictureBox();
      this.m_lbImageFile = new System.Windows.Forms.Label();
      this.m_BlockOtherTasks = new System.Windows.Forms.CheckBox();
      this.m_ValidPosition = new System.Windows.Forms.ComboBox();
      this.m_lbValidPosition = new System.Windows.Forms.Label();
      this.m_AllowAfterError = new System.Windows.Forms.CheckBox();
      this.m_PlcCode = new System.Windows.Forms.MaskedTextBox();
      this.m_lbPlcCode = new System.Windows.Forms.Label();
      this.m_ValidOnStations = new System.Windows.Forms.MaskedTextBox();
      this.m_lbValidOnStations = new System.Windows.Forms.Label();
      this.m_grTasks = new System.Windows.Forms.GroupBox();
      this.m_lbDescription = new System.Windows.Forms.Label();
      this.m_Description = new System.Windows.Forms.TextBox();
      this.m_IncludeMenuData = new System.Windows.Forms.CheckBox();
      this.m_ToolTip = new System.Windows.Forms.ToolTip( this.components);
      this.ErrorProviderControl = new System.Windows.Forms.ErrorProvider( this.components);
      this.m_grMenuData.SuspendLayout();
      ( (System.ComponentModel.ISupportInitialize)( this.m_pbImage)).BeginInit();
      ( (System.ComponentModel.ISupportInitialize)( this.ErrorProviderControl)).BeginInit();
      this.SuspendLayout();
      // 
      // m_ModuleName
      // 
      this.m_ModuleName.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_ModuleName.FormattingEnabled = true;
      this.m_ModuleName.Location = new System.Drawing.Point( 0, 59);
      this.m_ModuleName.Name = "m_ModuleName";
      this.m_ModuleName.Size = new System.Drawing.Size( 300, 21);
      this.m_ModuleName.TabIndex = 0;
      // 
      // m_lbModuleName
      // 
      this.m_lbModuleName.AutoSize = true;
      this.m_lbModuleName.Location = new System.Drawing.Point( 3, 43);
      this.m_lbModuleName.Name = "m_lbModuleName";
      this.m_lbModuleName.Size = new System.Drawing.Size( 73, 13);
      this.m_lbModuleName.TabIndex = 1;
      this.m_lbModuleName.Text = "Module Name";
      this.m_lbModuleName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_lbPathName
      // 
      this.m_lbPathName.AutoSize = true;
      this.m_lbPathName.Location = new System.Drawing.Point( 3, 0);
      this.m_lbPathName.Name = "m_lbPathName";
      this.m_lbPathName.Size = new System.Drawing.Size( 60, 13);
      this.m_lbPathName.TabIndex = 2;
      this.m_lbPathName.Text = "Path Name";
      // 
      // m_PathName
      // 
      this.m_PathName.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_PathName.Location = new System.Drawing.Point( 3, 16);
      this.m_PathName.Name = "m_PathName";
      this.m_PathName.Size = new System.Drawing.Size( 297, 20);
      this.m_PathName.TabIndex = 3;
      // 
      // m_grMenuData
      // 
      this.m_grMenuData.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_grMenuData.Controls.Add( this.m_DataName);
      this.m_grMenuData.Controls.Add( this.m_ImageSize);
      this.m_grMenuData.Controls.Add( this.m_lbImageSize);
      this.m_grMenuData.Controls.Add( this.m_Category);
      this.m_grMenuData.Controls.Add( this.m_lbCategory);
      this.m_grMenuData.Controls.Add( this.m_ChangeImage);
      this.m_grMenuData.Controls.Add( this.m_ImageFile);
      this.m_grMenuData.Controls.Add( this.m_pbImage);
      this.m_grMenuData.Controls.Add( this.m_lbImageFile);
      this.m_grMenuData.Controls.Add( this.m_BlockOtherTasks);
      this.m_grMenuData.Controls.Add( this.m_ValidPosition);
      this.m_grMenuData.Controls.Add( this.m_lbValidPosition);
      this.m_grMenuData.Controls.Add( this.m_AllowAfterError);
      this.m_grMenuData.Controls.Add( this.m_PlcCode);
      this.m_grMenuData.Controls.Add( this.m_lbPlcCode);
      this.m_grMenuData.Controls.Add( this.m_ValidOnStations);
      this.m_grMenuData.Controls.Add( this.m_lbValidOnStations);
      this.m_grMenuData.Controls.Add( this.m_grTasks);
      this.m_grMenuData.Controls.Add( this.m_lbDescription);
      this.m_grMenuData.Controls.Add( this.m_Description);
      this.m_grMenuData.Location = new System.Drawing.Point( 5, 96);
      this.m_grMenuData.Name = "m_grMenuData";
      this.m_grMenuData.Size = new System.Drawing.Size( 290, 434);
      this.m_grMenuData.TabIndex = 4;
      this.m_grMenuData.TabStop = false;
      // 
      // m_DataName
      // 
      this.m_DataName.Location = new System.Drawing.Point( 6, 16);
      this.m_DataName.Name = "m_DataName";
      this.m_DataName.Size = new System.Drawing.Size( 37, 15);
      this.m_DataName.TabIndex = 34;
      this.m_DataName.Text = "Data Name";
      // 
      // m_ImageSize
      // 
      this.m_ImageSize.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_ImageSize.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.m_ImageSize.Location = new System.Drawing.Point( 57, 404);
      this.m_ImageSize.Name = "m_ImageSize";
      this.m_ImageSize.Size = new System.Drawing.Size( 227, 17);
      this.m_ImageSize.TabIndex = 32;
      this.m_ImageSize.Text = "Image Size";
      // 
      // m_lbImageSize
      // 
      this.m_lbImageSize.AutoSize = true;
      this.m_lbImageSize.Location = new System.Drawing.Point( 57, 387);
      this.m_lbImageSize.Name = "m_lbImageSize";
      this.m_lbImageSize.Size = new System.Drawing.Size( 59, 13);
      this.m_lbImageSize.TabIndex = 31;
      this.m_lbImageSize.Text = "Image Size";
      // 
      // m_Category
      // 
      this.m_Category.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_Category.FormattingEnabled = true;
      this.m_Category.Location = new System.Drawing.Point( 3, 73);
      this.m_Category.Name = "m_Category";
      this.m_Category.Size = new System.Drawing.Size( 263, 21);
      this.m_Category.TabIndex = 30;
      // 
      // m_lbCategory
      // 
      this.m_lbCategory.AutoSize = true;
      this.m_lbCategory.Location = new System.Drawing.Point( 6, 57);
      this.m_lbCategory.Name = "m_lbCategory";
      this.m_lbCategory.Size = new System.Drawing.Size( 49, 13);
      this.m_lbCategory.TabIndex = 29;
      this.m_lbCategory.Text = "Category";
      // 
      // m_ChangeImage
      // 
      this.m_ChangeImage.Anchor = ( (System.Windows.Forms.AnchorStyles)( (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.m_ChangeImage.Location = new System.Drawing.Point( 254, 367);
      this.m_ChangeImage.Name = "m_ChangeImage";
      this.m_ChangeImage.Size = new System.Drawing.Size( 30, 20);
      this.m_ChangeImage.TabIndex = 28;
      this.m_ChangeImage.Text = "...";
      this.m_ChangeImage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      this.m_ChangeImage.UseVisualStyleBackColor = true;
      this.m_ChangeImage.Click += new System.EventHandler(this.m_ChangeImage_Click);
      // 
      // m_ImageFile
      // 
      this.m_ImageFile.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_ImageFile.BackColor = System.Drawing.SystemColors.Window;
      this.m_ImageFile.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.m_ImageFile.Location = new System.Drawing.Point( 57, 367);
      this.m_ImageFile.Name = "m_ImageFile";
      this.m_ImageFile.Size = new System.Drawing.Size( 193, 20);
      this.m_ImageFile.TabIndex = 27;
      this.m_ImageFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_pbImage
      // 
      this.m_pbImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.m_pbImage.Location = new System.Drawing.Point( 1, 367);
      this.m_pbImage.Name = "m_pbImage";
      this.m_pbImage.Size = new System.Drawing.Size( 50, 50);
      this.m_pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.m_pbImage.TabIndex = 26;
      this.m_pbImage.TabStop = false;
      // 
      // m_lbImageFile
      // 
      this.m_lbImageFile.AutoSize = true;
      this.m_lbImageFile.Location = new System.Drawing.Point( 0, 351);
      this.m_lbImageFile.Name = "m_lbImageFile";
      this.m_lbImageFile.Size = new System.Drawing.Size( 52, 13);
      this.m_lbImageFile.TabIndex = 25;
      this.m_lbImageFile.Text = "Image file";
      // 
      // m_BlockOtherTasks
      // 
      this.m_BlockOtherTasks.AutoSize = true;
      this.m_BlockOtherTasks.Location = new System.Drawing.Point( 1, 292);
      this.m_BlockOtherTasks.Name = "m_BlockOtherTasks";
      this.m_BlockOtherTasks.Size = new System.Drawing.Size( 114, 17);
      this.m_BlockOtherTasks.TabIndex = 24;
      this.m_BlockOtherTasks.Text = "Block Other Tasks";
      this.m_BlockOtherTasks.UseVisualStyleBackColor = true;
      // 
      // m_ValidPosition
      // 
      this.m_ValidPosition.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_ValidPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_ValidPosition.FormattingEnabled = true;
      this.m_ValidPosition.Location = new System.Drawing.Point( -2, 242);
      this.m_ValidPosition.Name = "m_ValidPosition";
      this.m_ValidPosition.Size = new System.Drawing.Size( 291, 21);
      this.m_ValidPosition.TabIndex = 23;
      // 
      // m_lbValidPosition
      // 
      this.m_lbValidPosition.AutoSize = true;
      this.m_lbValidPosition.Location = new System.Drawing.Point( -2, 217);
      this.m_lbValidPosition.Name = "m_lbValidPosition";
      this.m_lbValidPosition.Size = new System.Drawing.Size( 82, 13);
      this.m_lbValidPosition.TabIndex = 22;
      this.m_lbValidPosition.Text = "Valid at Position";
      // 
      // m_AllowAfterError
      // 
      this.m_AllowAfterError.AutoSize = true;
      this.m_AllowAfterError.Location = new System.Drawing.Point( 0, 269);
      this.m_AllowAfterError.Name = "m_AllowAfterError";
      this.m_AllowAfterError.Size = new System.Drawing.Size( 101, 17);
      this.m_AllowAfterError.TabIndex = 21;
      this.m_AllowAfterError.Text = "Allow After Error";
      this.m_AllowAfterError.UseVisualStyleBackColor = true;
      // 
      // m_PlcCode
      // 
      this.m_PlcCode.Location = new System.Drawing.Point( 0, 328);
      this.m_PlcCode.Mask = "000000";
      this.m_PlcCode.Name = "m_PlcCode";
      this.m_PlcCode.Size = new System.Drawing.Size( 80, 20);
      this.m_PlcCode.TabIndex = 20;
      // 
      // m_lbPlcCode
      // 
      this.m_lbPlcCode.AutoSize = true;
      this.m_lbPlcCode.Location = new System.Drawing.Point( -2, 312);
      this.m_lbPlcCode.Name = "m_lbPlcCode";
      this.m_lbPlcCode.Size = new System.Drawing.Size( 55, 13);
      this.m_lbPlcCode.TabIndex = 19;
      this.m_lbPlcCode.Text = "PLC Code";
      // 
      // m_ValidOnStations
      // 
      this.m_ValidOnStations.Location = new System.Drawing.Point( 1, 194);
      this.m_ValidOnStations.Mask = "0,0,0,0,0,0,0,0";
      this.m_ValidOnStations.Name = "m_ValidOnStations";
      this.m_ValidOnStations.Size = new System.Drawing.Size( 80, 20);
      this.m_ValidOnStations.TabIndex = 18;
      // 
      // m_lbValidOnStations
      // 
      this.m_lbValidOnStations.AutoSize = true;
      this.m_lbValidOnStations.Location = new System.Drawing.Point( 3, 178);
      this.m_lbValidOnStations.Name = "m_lbValidOnStations";
      this.m_lbValidOnStations.Size = new System.Drawing.Size( 86, 13);
      this.m_lbValidOnStations.TabIndex = 9;
      this.m_lbValidOnStations.Text = "Valid on Stations";
      // 
      // m_grTasks
      // 
      this.m_grTasks.Location = new System.Drawing.Point( 1, 139);
      this.m_grTasks.Name = "m_grTasks";
      this.m_grTasks.Size = new System.Drawing.Size( 290, 36);
      this.m_grTasks.TabIndex = 8;
      this.m_grTasks.TabStop = false;
      this.m_grTasks.Text = "Runs in tasks";
      // 
      // m_lbDescription
      // 
      this.m_lbDescription.AutoSize = true;
      this.m_lbDescription.Location = new System.Drawing.Point( 0, 97);
      this.m_lbDescription.Name = "m_lbDescription";
      this.m_lbDescription.Size = new System.Drawing.Size( 60, 13);
      this.m_lbDescription.TabIndex = 7;
      this.m_lbDescription.Text = "Description";
      // 
      // m_Description
      // 
      this.m_Description.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_Description.Location = new System.Drawing.Point( 3, 113);
      this.m_Description.Name = "m_Description";
      this.m_Description.Size = new System.Drawing.Size( 278, 20);
      this.m_Description.TabIndex = 6;
      // 
      // m_IncludeMenuData
      // 
      this.m_IncludeMenuData.AutoSize = true;
      this.m_IncludeMenuData.Location = new System.Drawing.Point( 11, 86);
      this.m_IncludeMenuData.Name = "m_IncludeMenuData";
      this.m_IncludeMenuData.Size = new System.Drawing.Size( 117, 17);
      this.m_IncludeMenuData.TabIndex = 5;
      this.m_IncludeMenuData.Text = "Include Menu Data";
      this.m_IncludeMenuData.UseVisualStyleBackColor = true;
      this.m_IncludeMenuData.CheckedChanged += new System.EventHandler(this.m_AddMenuData_CheckedChanged);
      // 
      // ErrorProviderControl
      // 
      this.ErrorProviderControl.ContainerControl = this;
      // 
      // ucPathProperties
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add( this.m_IncludeMenuData);
      this.Controls.Add( this.m_PathName);
      this.Controls.Add( this.m_lbPathName);
      this.Controls.Add( this.m_lbModuleName);
      this.Controls.Add( this.m_ModuleName);
      this.Controls.Add( this.m_grMenuData);
      this.Name = "ucPathProperties";
      this.Size = new System.Drawing.Size( 300, 560);
      this.m_grMenuData.ResumeLayout( false);
      this.m_grMenuData.PerformLayout();
      ( (System.ComponentModel.ISupportInitialize)( this.m_pbImage)).EndInit();
      ( (System.ComponentModel.ISupportInitialize)( this.ErrorProviderControl)).EndInit();
      this.ResumeLayout( false);
      this.PerformLayout();

    }
    #endregion
    #endregion
  }
}
