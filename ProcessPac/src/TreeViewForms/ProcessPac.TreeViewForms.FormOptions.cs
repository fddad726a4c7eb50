/*
 * Shows an options dialog that loads controller settings into checkboxes, a text box and a combo
 * box, and exposes the edited values through read-only properties for the caller to read. The
 * constructor creates the controls, then BuildControls stacks them top-down and sets localized
 * text and tooltips, and ActivateControls fills in values read from the LgController. Two flags
 * keep programmatic changes from re-entering the change handlers: _blockEventFlag guards the
 * user-message mode, delay, reset-path and decimal controls, while _BlockEvents guards the CutWare
 * checkboxes and the decimal combo. The CutWare checkboxes are kept as a bit mask in _CW_State,
 * with two pairs made mutually exclusive. A user edit that gets past these flags enables the OK
 * button.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;

using ProcessPac.ObjectLogic;
using ProcessPac.PathViews;
using ProcessPac.ppSupport;
using ABB.Robotics.Controllers.ConfigurationDomain;


namespace ProcessPac.TreeViewForms
{
  /// <summary>
  /// User Interface Form for setting parameters
  /// </summary>

  public class FormOptions : CommonFormInterface
  {
    #region Declarations

    /// <summary>
    /// Fallback for PmAutoReplyDelay when auto-reply is off or the typed text cannot be parsed;
    /// ActivateControls overwrites it with the controller's pmAutoReplyDelay when that variable
    /// exists.
    /// </summary>
    double _InitAutoDelayTime = 10;

    /// <summary>
    /// Set only when the controller has both pmAutoReplyDelay in T_ROB1 and nPmVcExecMode; it
    /// decides whether the production manager group is shown.
    /// </summary>
    bool _HasProdManagerMsgBoxes;

    private System.Windows.Forms.Button m_OK;
    private System.Windows.Forms.Button m_Cancel;
    private System.Windows.Forms.CheckBox m_VcInRcMode;
    private System.Windows.Forms.ToolTip m_ToolTip;
    private IContainer components;
    private GroupBox m_grProdManagerSettings;
    private CheckBox m_BypassUserMsg;
    private CheckBox m_AutoReplyUserMsg;
    private CheckBox m_ShowUserMsg;
    private Label m_lbAutoDelayTime;
    private TextBox m_AutoDelayTime;
    private GroupBox m_grCutWareState;
    private CheckBox m_ResetPathMem;
    private CheckBox m_CreateLog;
    private CheckBox m_Ilc_Continue;
    private CheckBox m_Ilc_Init;
    private CheckBox m_FrictionTune;
    private CheckBox m_CutProcessOn;
    private CheckBox m_ProcessOn;
    /// <summary>
    /// Bit mask built from the CutWare checkboxes using the _CW_ constants below; values 4 and 8
    /// belong to no checkbox. Example: Process On, Friction Tune and Ilc Init give 1 + 16 + 32 =
    /// 49.
    /// </summary>
    private int _CW_State;
    private int _CW_PROCESS = 1;
    private int _CW_LASER = 2;
    private int _CW_FRIC_TUNE = 16;
    private int _CW_ILC_INIT = 32;
    private int _CW_ILC_CONT = 64;
    private int _CW_ILC_VERIFY = 128;
    private ComboBox m_cbOutputDecimalNum;
    private Label m_lbOutputDecimalNum;
    private bool _BlockEvents;
    /// <summary>
    /// Selected combo index, which equals the decimal count because the items are "0" to "9" in
    /// order.
    /// </summary>
    private int _DecimalNum = 3;

    #endregion Declarations

    /// <summary>
    /// Order matters: the controls must exist before BuildControls positions them, and values are
    /// loaded last so the layout is already in place.
    /// </summary>
    public FormOptions(string Header, Point StartLocation, LgController LgContr)
    {

      InitializeComponent();

      FormHeader = Header + " " + LgContr.ShortName(); ;
      this.StartLocation = StartLocation;

      BuildControls();
      ActivateControls(LgContr);
    }

    /// <summary>
    /// Build the form based on the constructor's input parameters
    /// </summary>

    private void BuildControls()
    {
      this.SuspendLayout();

      this.Text = this.FormHeader;
      m_ToolTip.RemoveAll();

      InterfaceHelper.FormSettings(this);

      // The width of 300 fixes the production manager group width at 300 - 2 * 4 = 292.
      this.ClientSize = new Size(300, 130);
      int EditXoffset = 4;
      int EditYoffset = 4;

      int X = EditXoffset;
      int Y = EditYoffset;

      // Each control goes below the previous one: Y moves to its bottom plus a 4-pixel gap.
      m_VcInRcMode.Location = new Point(X, Y);
      Y += m_VcInRcMode.Height + 4;

      m_grCutWareState.Location = new Point(X, Y);
      Y = m_grCutWareState.Top + m_grCutWareState.Height + 4;

      m_ResetPathMem.Location = new Point(X, Y);
      Y = m_ResetPathMem.Top + m_ResetPathMem.Height + 4;

      m_lbOutputDecimalNum.Location = new Point(X, Y);
      m_lbOutputDecimalNum.Text = ResManager.GetString("Label_OutputDecimalNumber");
      m_ToolTip.SetToolTip(m_cbOutputDecimalNum, ResManager.GetString("Tooltip_OutputDecimalNumber"));


      m_cbOutputDecimalNum.Location = new Point(m_lbOutputDecimalNum.Left + m_lbOutputDecimalNum.Width + 4, Y);
      Y += m_cbOutputDecimalNum.Height + 4;

      m_grProdManagerSettings.Location = new Point(X, Y);
      m_grProdManagerSettings.Width = this.ClientSize.Width - 2 * EditXoffset;

      // The following controls are children of the production manager group, so Y restarts at 18
      // relative to the group box while X stays 4.
      Y = 18;

      m_ShowUserMsg.Location = new Point(X, Y);
      m_ShowUserMsg.Text = ResManager.GetString("Label_ShowUserMsg");
      m_ToolTip.SetToolTip(m_ShowUserMsg, ResManager.GetString("Tooltip_ShowUserMsg"));
      Y = Y + m_ShowUserMsg.Height + 4;

      m_AutoReplyUserMsg.Location = new Point(X, Y);
      m_AutoReplyUserMsg.Text = ResManager.GetString("Label_AutoReplyUserMsg");
      m_ToolTip.SetToolTip(m_AutoReplyUserMsg, ResManager.GetString("Tooltip_AutoReplyUserMsg"));
      Y = Y + m_AutoReplyUserMsg.Height + 4;


      m_BypassUserMsg.Location = new Point(X, Y);
      m_BypassUserMsg.Text = ResManager.GetString("Label_BypassUserMsg");
      m_ToolTip.SetToolTip(m_BypassUserMsg, ResManager.GetString("Tooltip_BypassUserMsg"));
      Y = Y + m_BypassUserMsg.Height + 4;


      m_lbAutoDelayTime.Location = new Point(X, Y);
      m_lbAutoDelayTime.Text = ResManager.GetString("Label_AutoDelayTime");
      m_ToolTip.SetToolTip(m_AutoDelayTime, ResManager.GetString("Tooltip_AutoDelayTime"));
      m_AutoDelayTime.Location = new Point(m_lbAutoDelayTime.Left + m_lbAutoDelayTime.Width + 4, Y);

      // The group grows just enough to hold the delay text box, its last row.
      m_grProdManagerSettings.Height = m_AutoDelayTime.Top + m_AutoDelayTime.Height + 4;

      // The buttons are placed under the group box even when ActivateControls later hides that
      // group.
      Y = m_grProdManagerSettings.Top + m_grProdManagerSettings.Height + 4;

      m_VcInRcMode.Text = ResManager.GetString("Label_EnableRCMode");
      m_ToolTip.SetToolTip(m_VcInRcMode, ResManager.GetString("Tooltip_VcInRcMod"));

      m_Cancel.Location = new Point(this.ClientSize.Width - m_Cancel.Width - 12, Y);
      m_OK.Location = new Point(m_Cancel.Left - m_OK.Width - 4, m_Cancel.Top);

      // Trims the client area so it ends just below the buttons plus the shared bottom border.
      this.ClientSize = new Size(this.ClientSize.Width, m_Cancel.Top + m_Cancel.Height + InterfaceHelper.BottomBorder);

      // Minimum and maximum height are both the current height, so only the width can be resized,
      // between the two buttons' width and 1600.
      this.MinimumSize = new Size(m_OK.Width + m_Cancel.Width + 10, this.Height);
      this.MaximumSize = new Size(1600, this.Height);

      // The requested start point is moved up and left by a quarter of the form size before
      // PpHelper adjusts it.
      this.Location = PpHelper.AdjustedFormStartLocation(this.StartLocation.X - this.Width / 4, this.StartLocation.Y - this.Height / 4,
                                                         this.Width, this.Height);

      // Define the buttons based on the current form dimensions 
      InterfaceHelper.DefineButton(this, m_Cancel, 4, 10);
      InterfaceHelper.DefineButton(this, m_OK, 256, 10);

      this.ResumeLayout(true);
    }

    private void ActivateControls(LgController LgContr)
    {
      // Suppresses the guarded handlers while stored values are written into the controls.
      _blockEventFlag = true;

      m_OK.Enabled = false;

      m_VcInRcMode.Checked = LgContr.RealControllerMode;

      double VcExecMode = 0;
      double ReplyDelay = 0;
      // The message-mode controls are loaded only if pmAutoReplyDelay exists in T_ROB1 and
      // nPmVcExecMode can also be read; otherwise the group is hidden.
      if (LgContr.GetNumValue("T_ROB1", "", "pmAutoReplyDelay", out ReplyDelay))
      {
        // Current controller has pmVC variables
        // and a shell RecoveryTask, we can set exec behaviour for VC UserMessages
        // by setting the variables
        if (LgContr.GetNumValue("", "", "nPmVcExecMode", out VcExecMode))
        {
          // Mode 1 shows messages, 2 auto-replies and any other value bypasses them; the delay box
          // is editable only in mode 2.
          if (VcExecMode == 1)
          {
            m_ShowUserMsg.Checked = true;
            m_AutoDelayTime.Enabled = false;
          }
          else if (VcExecMode == 2)
          {
            m_AutoReplyUserMsg.Checked = true;
            m_AutoDelayTime.Enabled = true;
          }
          else
          {
            m_BypassUserMsg.Checked = true;
            m_AutoDelayTime.Enabled = false;
          }
          _InitAutoDelayTime = ReplyDelay;
          m_AutoDelayTime.Text = "" + ReplyDelay;
          _HasProdManagerMsgBoxes = true;
        }
        else
          _HasProdManagerMsgBoxes = false;

      }
      else
        _HasProdManagerMsgBoxes = false;

      double CW_State = 0;
      // The CutWare group is enabled only when CW_State can be read, and HasCutWareState reports
      // exactly that.
      if (LgContr.GetNumValue("T_ROB1", "CwInterfaceData", "CW_State", out CW_State))
      {
        m_grCutWareState.Enabled = true;
        // Convert.ToInt32 rounds a fractional double to the nearest integer, with halves going to
        // the even value.
        _CW_State = Convert.ToInt32(CW_State);
        UpdateCwSettingsControls();
      }
      else
        m_grCutWareState.Enabled = false;

      bool ResetPath = false;
      // A missing bCwLocalResetShapePth variable shows as unchecked.
      if (LgContr.GetBoolValue("T_ROB1", "CwInterfaceData", "bCwLocalResetShapePth", out ResetPath))
        m_ResetPathMem.Checked = ResetPath;
      else
        m_ResetPathMem.Checked = false;

      m_grProdManagerSettings.Visible = _HasProdManagerMsgBoxes;


      _blockEventFlag = false;


      // Saves and restores _BlockEvents so that selecting the stored decimal count does not count
      // as a user edit.
      bool blockFlag = _BlockEvents;
      _BlockEvents = true;
      _DecimalNum = AppSettings.OutputDecimalNumber;
      // The combo has ten items, so the stored value must be 0 to 9; the SelectedIndex setter
      // throws for an index outside that range.
      m_cbOutputDecimalNum.SelectedIndex = _DecimalNum;
      _BlockEvents = blockFlag;
    }

    public bool HasCutWareState
    {
      get { return m_grCutWareState.Enabled; }
    }

    public double CutWareState
    {
      get { return Convert.ToDouble(_CW_State); }

    }

    public int OutputDecimalNumber
    {
      get { return _DecimalNum; }
    }

    /// <summary>
    /// Rebuilds the mask from scratch using the current checkbox states, so bits 4 and 8 and any
    /// other bits read from the controller are dropped.
    /// </summary>
    private void UpdateCwState()
    {
      _BlockEvents = true;

      _CW_State = 0;
      if (m_ProcessOn.Checked)
        _CW_State = _CW_PROCESS;
      if (m_CutProcessOn.Checked)
        _CW_State += _CW_LASER;
      if (m_FrictionTune.Checked)
        _CW_State += _CW_FRIC_TUNE;
      if (m_Ilc_Init.Checked)
        _CW_State += _CW_ILC_INIT;
      if (m_Ilc_Continue.Checked)
        _CW_State += _CW_ILC_CONT;
      if (m_CreateLog.Checked)
        _CW_State += _CW_ILC_VERIFY;

      _BlockEvents = false;
    }

    /// <summary>
    /// x == (x | bit) holds only when the bit is already set in x. For 49, Process On, Friction
    /// Tune and Ilc Init become checked. A mask of 0 leaves every checkbox as it is.
    /// </summary>
    private void UpdateCwSettingsControls()
    {
      _BlockEvents = true;
      if (_CW_State > 0)
      {
        m_ProcessOn.Checked = _CW_State == (_CW_State | _CW_PROCESS);
        m_CutProcessOn.Checked = _CW_State == (_CW_State | _CW_LASER);
        m_FrictionTune.Checked = _CW_State == (_CW_State | _CW_FRIC_TUNE);
        m_Ilc_Init.Checked = _CW_State == (_CW_State | _CW_ILC_INIT);
        m_Ilc_Continue.Checked = _CW_State == (_CW_State | _CW_ILC_CONT);
        m_CreateLog.Checked = _CW_State == (_CW_State | _CW_ILC_VERIFY);
      }
      _BlockEvents = false;
    }

    public bool RealControllerMode
    {
      get
      {
        if (m_VcInRcMode.Checked)
          return true;
        else
          return false;
      }
    }

    public bool HasProdManagerMsgBoxes
    {
      get
      {
        return _HasProdManagerMsgBoxes;
      }
    }
    /// <summary>
    /// Uses the same mapping as ActivateControls: 1 show, 2 auto-reply, 0 bypass.
    /// </summary>
    public double PmVcExecMode
    {
      get
      {
        if (m_ShowUserMsg.Checked)
          return 1;
        if (m_AutoReplyUserMsg.Checked)
          return 2;
        else
          return 0;
      }
    }

    /// <summary>
    /// The typed delay is clamped to 1..1000. For example "2500" gives 1000 and "0.5" gives 1. Text
    /// that cannot be parsed shows an error box each time the property is read and returns the
    /// fallback value.
    /// </summary>
    public double PmAutoReplyDelay
    {
      get
      {
        double DelayTime = _InitAutoDelayTime;

        if (m_AutoReplyUserMsg.Checked)
        {
          try
          {
            double CmdDelayTime = Convert.ToDouble(m_AutoDelayTime.Text);
            if (CmdDelayTime > 1000)
              DelayTime = 1000.0;
            else if (CmdDelayTime < 1)
              DelayTime = 1.0;
            else
              DelayTime = CmdDelayTime;
          }
          catch
          {
            MessageBox.Show(ResManager.GetString("MSG_DelayTimeMustBeANumber"),
                           InterfaceHelper.TextApplicationName + ResManager.GetString("MSG_InvalidInput"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
          }
        }
        return DelayTime;
      }
    }


    /// <summary>
    /// Has no flag check, so a programmatic change to this checkbox also enables OK.
    /// </summary>
    private void m_VcInRcMode_CheckedChanged(object sender, EventArgs e)
    {
      m_OK.Enabled = true;
    }

    /// <summary>
    /// The three mode checkboxes act like radio buttons: a click forces the clicked box back to
    /// checked and clears the others. The flag stops those nested Checked changes from re-running
    /// the handlers.
    /// </summary>
    private void m_ShowUserMsg_CheckedChanged(object sender, EventArgs e)
    {
      if (!_blockEventFlag)
      {
        _blockEventFlag = true;
        m_ShowUserMsg.Checked = true;
        m_AutoReplyUserMsg.Checked = false;
        m_BypassUserMsg.Checked = false;
        m_AutoDelayTime.Enabled = false;
        m_OK.Enabled = true;
        _blockEventFlag = false;
      }
    }


    private void m_AutoReplyUserMsg_CheckedChanged(object sender, EventArgs e)
    {
      if (!_blockEventFlag)
      {
        _blockEventFlag = true;
        m_ShowUserMsg.Checked = false;
        m_AutoReplyUserMsg.Checked = true;
        m_BypassUserMsg.Checked = false;
        m_AutoDelayTime.Enabled = true;
        m_OK.Enabled = true;
        _blockEventFlag = false;
      }
    }

    private void m_BypassUserMsg_CheckedChanged(object sender, EventArgs e)
    {
      if (!_blockEventFlag)
      {
        _blockEventFlag = true;
        m_ShowUserMsg.Checked = false;
        m_AutoReplyUserMsg.Checked = false;
        m_BypassUserMsg.Checked = true;
        m_AutoDelayTime.Enabled = false;
        m_OK.Enabled = true;
        _blockEventFlag = false;
      }
    }

    private void m_AutoDelayTime_TextChanged(object sender, EventArgs e)
    {
      if (!_blockEventFlag)
        m_OK.Enabled = true;
    }

    private void m_ResetPathMem_CheckedChanged(object sender, EventArgs e)
    {
      if (!_blockEventFlag)
        m_OK.Enabled = true;
    }

    public bool ResetPathMemory
    {
      get
      {
        if (m_ResetPathMem.Checked)
          return true;
        else
          return false;
      }
    }

    /// <summary>
    /// Process On and Cut Process On exclude each other. Clearing the other box runs its handler
    /// first, which also rebuilds the mask, and then this handler rebuilds it again.
    /// </summary>
    private void m_ProcessOn_CheckedChanged(object sender, EventArgs e)
    {
      if (!_BlockEvents)
      {
        if (m_ProcessOn.Checked)
          m_CutProcessOn.Checked = false;
        UpdateCwState();
        m_OK.Enabled = true;
      }
    }

    private void m_CutProcessOn_CheckedChanged(object sender, EventArgs e)
    {
      if (!_BlockEvents)
      {
        if (m_CutProcessOn.Checked)
          m_ProcessOn.Checked = false;
        UpdateCwState();
        m_OK.Enabled = true;
      }
    }

    /// <summary>
    /// Friction Tune has no exclusive partner and only updates the mask.
    /// </summary>
    private void m_FrictionTune_CheckedChanged(object sender, EventArgs e)
    {
      if (!_BlockEvents)
      {
        UpdateCwState();
        m_OK.Enabled = true;
      }
    }

    /// <summary>
    /// Ilc Init and Ilc Continue exclude each other in the same way as the process pair.
    /// </summary>
    private void m_Ilc_Init_CheckedChanged(object sender, EventArgs e)
    {
      if (!_BlockEvents)
      {
        if (m_Ilc_Init.Checked)
          m_Ilc_Continue.Checked = false;
        UpdateCwState();
        m_OK.Enabled = true;
      }

    }

    private void m_Ilc_Continue_CheckedChanged(object sender, EventArgs e)
    {
      if (!_BlockEvents)
      {
        if (m_Ilc_Continue.Checked)
          m_Ilc_Init.Checked = false;
        UpdateCwState();
        m_OK.Enabled = true;
      }
    }

    private void m_CreateLog_CheckedChanged(object sender, EventArgs e)
    {
      if (!_BlockEvents)
      {

        UpdateCwState();
        m_OK.Enabled = true;
      }
    }
    /// <summary>
    /// Runs only when both flags are clear, so the selection made while loading is not treated as
    /// an edit.
    /// </summary>
    private void m_cbOutputDecimalNum_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (!_BlockEvents && !_blockEventFlag)
      {
        ComboBox cb = (ComboBox)sender;
        _DecimalNum = cb.SelectedIndex;
        m_OK.Enabled = true;
      }
    }
    /// <summary>
    /// Disposes the container that owns the tooltip before the base form cleans up.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      components = new Container();
      m_OK = new Button();
      m_Cancel = new Button();
      m_VcInRcMode = new CheckBox();
      m_ToolTip = new ToolTip(components);
      m_grProdManagerSettings = new GroupBox();
      m_AutoDelayTime = new TextBox();
      m_lbAutoDelayTime = new Label();
      m_BypassUserMsg = new CheckBox();
      m_AutoReplyUserMsg = new CheckBox();
      m_ShowUserMsg = new CheckBox();
      m_grCutWareState = new GroupBox();
      m_CreateLog = new CheckBox();
      m_Ilc_Continue = new CheckBox();
      m_Ilc_Init = new CheckBox();
      m_FrictionTune = new CheckBox();
      m_CutProcessOn = new CheckBox();
      m_ProcessOn = new CheckBox();
      m_ResetPathMem = new CheckBox();
      m_cbOutputDecimalNum = new ComboBox();
      m_lbOutputDecimalNum = new Label();
      m_grProdManagerSettings.SuspendLayout();
      m_grCutWareState.SuspendLayout();
      SuspendLayout();
      // 
      // m_OK
      // 
      m_OK.Location = new Point(150, 459);
      m_OK.Margin = new Padding(4);
      m_OK.Name = "m_OK";
      m_OK.Size = new Size(99, 31);
      m_OK.TabIndex = 0;
      m_OK.Text = "Ok";
      m_OK.UseVisualStyleBackColor = true;
      // 
      // m_Cancel
      // 
      m_Cancel.Location = new Point(257, 459);
      m_Cancel.Margin = new Padding(4);
      m_Cancel.Name = "m_Cancel";
      m_Cancel.Size = new Size(99, 31);
      m_Cancel.TabIndex = 1;
      m_Cancel.Text = "Cancel";
      m_Cancel.UseVisualStyleBackColor = true;
      // 
      // m_VcInRcMode
      // 
      m_VcInRcMode.AutoSize = true;
      m_VcInRcMode.Location = new Point(16, 15);
      m_VcInRcMode.Margin = new Padding(4);
      m_VcInRcMode.Name = "m_VcInRcMode";
      m_VcInRcMode.Size = new Size(136, 21);
      m_VcInRcMode.TabIndex = 2;
      m_VcInRcMode.Text = "Enable RC Mode";
      m_VcInRcMode.UseVisualStyleBackColor = true;
      m_VcInRcMode.CheckedChanged += m_VcInRcMode_CheckedChanged;
      // 
      // m_grProdManagerSettings
      // 
      m_grProdManagerSettings.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      m_grProdManagerSettings.Controls.Add(m_AutoDelayTime);
      m_grProdManagerSettings.Controls.Add(m_lbAutoDelayTime);
      m_grProdManagerSettings.Controls.Add(m_BypassUserMsg);
      m_grProdManagerSettings.Controls.Add(m_AutoReplyUserMsg);
      m_grProdManagerSettings.Controls.Add(m_ShowUserMsg);
      m_grProdManagerSettings.Location = new Point(16, 43);
      m_grProdManagerSettings.Margin = new Padding(4);
      m_grProdManagerSettings.Name = "m_grProdManagerSettings";
      m_grProdManagerSettings.Padding = new Padding(4);
      m_grProdManagerSettings.Size = new Size(341, 156);
      m_grProdManagerSettings.TabIndex = 3;
      m_grProdManagerSettings.TabStop = false;
      m_grProdManagerSettings.Text = "Production Manger Settings";
      // 
      // m_AutoDelayTime
      // 
      m_AutoDelayTime.Location = new Point(151, 110);
      m_AutoDelayTime.Margin = new Padding(4);
      m_AutoDelayTime.Name = "m_AutoDelayTime";
      m_AutoDelayTime.Size = new Size(64, 22);
      m_AutoDelayTime.TabIndex = 5;
      m_AutoDelayTime.TextAlign = HorizontalAlignment.Center;
      m_AutoDelayTime.TextChanged += m_AutoDelayTime_TextChanged;
      // 
      // m_lbAutoDelayTime
      // 
      m_lbAutoDelayTime.AutoSize = true;
      m_lbAutoDelayTime.Location = new Point(11, 113);
      m_lbAutoDelayTime.Margin = new Padding(4, 0, 4, 0);
      m_lbAutoDelayTime.Name = "m_lbAutoDelayTime";
      m_lbAutoDelayTime.Size = new Size(135, 17);
      m_lbAutoDelayTime.TabIndex = 4;
      m_lbAutoDelayTime.Text = "Auto Delay Time (S)";
      m_lbAutoDelayTime.TextAlign = ContentAlignment.MiddleLeft;
      // 
      // m_BypassUserMsg
      // 
      m_BypassUserMsg.AutoSize = true;
      m_BypassUserMsg.Location = new Point(8, 80);
      m_BypassUserMsg.Margin = new Padding(4);
      m_BypassUserMsg.Name = "m_BypassUserMsg";
      m_BypassUserMsg.Size = new Size(178, 21);
      m_BypassUserMsg.TabIndex = 2;
      m_BypassUserMsg.Text = "Bypass User Messages";
      m_BypassUserMsg.UseVisualStyleBackColor = true;
      m_BypassUserMsg.CheckedChanged += m_BypassUserMsg_CheckedChanged;
      // 
      // m_AutoReplyUserMsg
      // 
      m_AutoReplyUserMsg.AutoSize = true;
      m_AutoReplyUserMsg.Location = new Point(8, 52);
      m_AutoReplyUserMsg.Margin = new Padding(4);
      m_AutoReplyUserMsg.Name = "m_AutoReplyUserMsg";
      m_AutoReplyUserMsg.Size = new Size(201, 21);
      m_AutoReplyUserMsg.TabIndex = 1;
      m_AutoReplyUserMsg.Text = "Auto Reply User Massages";
      m_AutoReplyUserMsg.UseVisualStyleBackColor = true;
      m_AutoReplyUserMsg.CheckedChanged += m_AutoReplyUserMsg_CheckedChanged;
      // 
      // m_ShowUserMsg
      // 
      m_ShowUserMsg.AutoSize = true;
      m_ShowUserMsg.Location = new Point(8, 23);
      m_ShowUserMsg.Margin = new Padding(4);
      m_ShowUserMsg.Name = "m_ShowUserMsg";
      m_ShowUserMsg.Size = new Size(166, 21);
      m_ShowUserMsg.TabIndex = 0;
      m_ShowUserMsg.Text = "Show User Messages";
      m_ShowUserMsg.UseVisualStyleBackColor = true;
      m_ShowUserMsg.CheckedChanged += m_ShowUserMsg_CheckedChanged;
      // 
      // m_grCutWareState
      // 
      m_grCutWareState.Controls.Add(m_CreateLog);
      m_grCutWareState.Controls.Add(m_Ilc_Continue);
      m_grCutWareState.Controls.Add(m_Ilc_Init);
      m_grCutWareState.Controls.Add(m_FrictionTune);
      m_grCutWareState.Controls.Add(m_CutProcessOn);
      m_grCutWareState.Controls.Add(m_ProcessOn);
      m_grCutWareState.Location = new Point(16, 206);
      m_grCutWareState.Name = "m_grCutWareState";
      m_grCutWareState.Size = new Size(340, 185);
      m_grCutWareState.TabIndex = 4;
      m_grCutWareState.TabStop = false;
      m_grCutWareState.Text = "CutWare State";
      // 
      // m_CreateLog
      // 
      m_CreateLog.AutoSize = true;
      m_CreateLog.Location = new Point(8, 154);
      m_CreateLog.Name = "m_CreateLog";
      m_CreateLog.Size = new Size(122, 21);
      m_CreateLog.TabIndex = 11;
      m_CreateLog.Text = "Create LogFile";
      m_CreateLog.UseVisualStyleBackColor = true;
      m_CreateLog.CheckedChanged += m_CreateLog_CheckedChanged;
      // 
      // m_Ilc_Continue
      // 
      m_Ilc_Continue.AutoSize = true;
      m_Ilc_Continue.Location = new Point(8, 127);
      m_Ilc_Continue.Name = "m_Ilc_Continue";
      m_Ilc_Continue.Size = new Size(103, 21);
      m_Ilc_Continue.TabIndex = 10;
      m_Ilc_Continue.Text = "Ilc Continue";
      m_Ilc_Continue.UseVisualStyleBackColor = true;
      m_Ilc_Continue.CheckedChanged += m_Ilc_Continue_CheckedChanged;
      // 
      // m_Ilc_Init
      // 
      m_Ilc_Init.AutoSize = true;
      m_Ilc_Init.Location = new Point(8, 100);
      m_Ilc_Init.Name = "m_Ilc_Init";
      m_Ilc_Init.Size = new Size(65, 21);
      m_Ilc_Init.TabIndex = 9;
      m_Ilc_Init.Text = "Ilc Init";
      m_Ilc_Init.UseVisualStyleBackColor = true;
      m_Ilc_Init.CheckedChanged += m_Ilc_Init_CheckedChanged;
      // 
      // m_FrictionTune
      // 
      m_FrictionTune.AutoSize = true;
      m_FrictionTune.Location = new Point(8, 73);
      m_FrictionTune.Name = "m_FrictionTune";
      m_FrictionTune.Size = new Size(113, 21);
      m_FrictionTune.TabIndex = 8;
      m_FrictionTune.Text = "Friction Tune";
      m_FrictionTune.UseVisualStyleBackColor = true;
      m_FrictionTune.CheckedChanged += m_FrictionTune_CheckedChanged;
      // 
      // m_CutProcessOn
      // 
      m_CutProcessOn.AutoSize = true;
      m_CutProcessOn.Location = new Point(8, 46);
      m_CutProcessOn.Name = "m_CutProcessOn";
      m_CutProcessOn.Size = new Size(129, 21);
      m_CutProcessOn.TabIndex = 7;
      m_CutProcessOn.Text = "Cut Process On";
      m_CutProcessOn.UseVisualStyleBackColor = true;
      m_CutProcessOn.CheckedChanged += m_CutProcessOn_CheckedChanged;
      // 
      // m_ProcessOn
      // 
      m_ProcessOn.AutoSize = true;
      m_ProcessOn.Location = new Point(8, 21);
      m_ProcessOn.Name = "m_ProcessOn";
      m_ProcessOn.Size = new Size(104, 21);
      m_ProcessOn.TabIndex = 6;
      m_ProcessOn.Text = "Process On";
      m_ProcessOn.UseVisualStyleBackColor = true;
      m_ProcessOn.CheckedChanged += m_ProcessOn_CheckedChanged;
      // 
      // m_ResetPathMem
      // 
      m_ResetPathMem.AutoSize = true;
      m_ResetPathMem.Location = new Point(16, 397);
      m_ResetPathMem.Name = "m_ResetPathMem";
      m_ResetPathMem.Size = new Size(154, 21);
      m_ResetPathMem.TabIndex = 5;
      m_ResetPathMem.Text = "Reset Path Memory";
      m_ResetPathMem.UseVisualStyleBackColor = true;
      m_ResetPathMem.CheckedChanged += m_ResetPathMem_CheckedChanged;
      // 
      // m_cbOutputDecimalNum
      // 
      m_cbOutputDecimalNum.DropDownStyle = ComboBoxStyle.DropDownList;
      m_cbOutputDecimalNum.FormattingEnabled = true;
      m_cbOutputDecimalNum.Items.AddRange(new object[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" });
      m_cbOutputDecimalNum.Location = new Point(178, 424);
      m_cbOutputDecimalNum.MaxDropDownItems = 10;
      m_cbOutputDecimalNum.Name = "m_cbOutputDecimalNum";
      m_cbOutputDecimalNum.Size = new Size(61, 24);
      m_cbOutputDecimalNum.TabIndex = 6;
      m_cbOutputDecimalNum.SelectedIndexChanged += m_cbOutputDecimalNum_SelectedIndexChanged;

      //  m_lbOutputDecimalNum
      m_lbOutputDecimalNum.AutoSize = true;
      m_lbOutputDecimalNum.Location = new Point(13, 424);
      m_lbOutputDecimalNum.Name = "m_lbOutputDecimalNum";
      m_lbOutputDecimalNum.Size = new Size(159, 17);
      m_lbOutputDecimalNum.TabIndex = 7;
      m_lbOutputDecimalNum.Text = "Output Decimal Number";
      // 
      // FormOptions
      // 
      AutoScaleDimensions = new SizeF(8F, 16F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(361, 503);
      Controls.Add(m_lbOutputDecimalNum);
      Controls.Add(m_cbOutputDecimalNum);
      Controls.Add(m_ResetPathMem);
      Controls.Add(m_grCutWareState);
      Controls.Add(m_grProdManagerSettings);
      Controls.Add(m_VcInRcMode);
      Controls.Add(m_Cancel);
      Controls.Add(m_OK);
      Margin = new Padding(4);
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "FormOptions";
      Text = "Options";
      m_grProdManagerSettings.ResumeLayout(false);
      m_grProdManagerSettings.PerformLayout();
      m_grCutWareState.ResumeLayout(false);
      m_grCutWareState.PerformLayout();
      ResumeLayout(false);
      PerformLayout();

    }
    #endregion
  } // class FormOptions
} // Namespace
