using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ABB.Robotics;
using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.RapidDomain;
using ABB.Robotics.Math;
using ABB.Robotics.GTPU.Windows.Forms;
using ABB.Robotics.Tps.Resources;
using ABB.Robotics.Tps.Taf;
using ABB.Robotics.Tps.Windows.Forms;
using ABB.Robotics.Taf.Base;
using ListViewItem = ABB.Robotics.Tps.Windows.Forms.ListViewItem;

namespace TpsView_Calibration
{
  /// <summary>
  /// Calibration view.
  /// </summary>
  public class TpsForm_calibration : TpsForm, ITpsViewSetup, ITpsViewActivation, ITpsViewContext, IObserver
	{
        private List<string> listTempPictures = new List<string>();

        #region Windows Form Designer generated code
        private TpsResourceManager _tpsRM = new TpsResourceManager();
        public TpsForm_calibration()
    {
      InitializeComponent();
      BuildControl();

      _InitResorces();
      _LinkCWModeWithUI();
      UpdateControl();
    }

    private void _rdCW_State_ValueChanged(object sender, DataValueChangedEventArgs e)
    {
        _LinkCWModeWithUI();
    }

    private void _InitResorces()
    {
        try
        {
            _rdCW_State = SDKWrapper.GetController().Rapid.GetTask(SDKWrapper.T_ROB1).
                    GetRapidData("CwInterfaceData", "CW_State");
            if (_rdCW_State != null)
            {
                _rdCW_State.ValueChanged += new DataValueChangedEventHandler(_rdCW_State_ValueChanged);
            }

            SDKWrapper.MotionTask.ProgramChanged += new ProgramChangedEventHandler(MotionTask_ProgramChanged);
            SDKWrapper.MotionTask.MotionPointerChanged += new PPChangedEventHandler(MotionTask_MotionPointerChanged);
        }
        catch (ABB.Robotics.GeneralException)
        {
            string strMsg = GRM.TpsRM.GetString("TXT_ERRMSG_READCWMODE");
            FPDebug.WriteToLog(strMsg, DebugLevel.RapidGet);
            return;
        }
        catch (Exception)
        {
            string strMsg = GRM.TpsRM.GetString("TXT_ERRMSG_READCWMODE");
            FPDebug.WriteToLog(strMsg, DebugLevel.RapidGet);
            return;
        }
    }
    
    private RapidData _rdCW_State = null;
    
    /// <summary>
    /// Update UI
    /// </summary>
    private void UpdateControl() 
    {
        CalibrationData.Instance().Attach(this);
        CalibrationData.Instance().LoadCalib();
    }

    #region ITpsViewSetup Members
    void ITpsViewSetup.Uninstall()
    {
    }

    bool ITpsViewSetup.Install(object sender, object data)
    {
        GRM.ITpsSite = sender as ITpsViewLaunchServices;
        return false;
    }
    #endregion

    /// <summary>
    /// Program changed
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void MotionTask_ProgramChanged(object sender, EventArgs e)
    {
        if (this.InvokeRequired)
        {
            EventHandler d = new EventHandler(MotionTask_ProgramChanged);
            this.BeginInvoke(d, new object[] { sender, e });
            return;
        }
        ProgramChangedEventArgs _e = (ProgramChangedEventArgs)e;
    }

    /// <summary>
    /// MotionPointer changed
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void MotionTask_MotionPointerChanged(object sender, EventArgs e)
    {
        if (this.InvokeRequired)
        {
            EventHandler d = new EventHandler(MotionTask_MotionPointerChanged);
            this.BeginInvoke(d, new object[] { sender, e });
            return;
        }
    }

    void ITpsViewActivation.Deactivate()
    {
        SDKWrapper.MotionTask.ProgramChanged -= new ProgramChangedEventHandler(MotionTask_ProgramChanged);
        SDKWrapper.MotionTask.MotionPointerChanged -= new PPChangedEventHandler(MotionTask_MotionPointerChanged);
    }

    void ITpsViewActivation.Activate()
    {
        SDKWrapper.MotionTask.ProgramChanged -= new ProgramChangedEventHandler(MotionTask_ProgramChanged);
        SDKWrapper.MotionTask.MotionPointerChanged -= new PPChangedEventHandler(MotionTask_MotionPointerChanged);
        SDKWrapper.MotionTask.ProgramChanged += new ProgramChangedEventHandler(MotionTask_ProgramChanged);
        SDKWrapper.MotionTask.MotionPointerChanged += new PPChangedEventHandler(MotionTask_MotionPointerChanged);
    }

    public void NewContext(object context)
    {
    }

    private void _LinkCWModeWithUI()
    {
        try
        {
            Math.Round(Convert.ToDouble(_rdCW_State.Value.ToString()), 0);
        }
        catch (ABB.Robotics.GeneralException)
        {
            string strMsg = GRM.TpsRM.GetString("TXT_ERRMSG_READCWMODE");
            FPDebug.WriteToLog(strMsg, DebugLevel.RapidGet);
            return;
        }
        catch (Exception)
        {
            string strMsg = GRM.TpsRM.GetString("TXT_ERRMSG_READCWMODE");
            FPDebug.WriteToLog(strMsg, DebugLevel.RapidGet);
            return;
        }

    }

    #endregion

    /// <summary>
    /// Indicate whether the program is running
    /// </summary>
    /// <returns>(bool)</returns>
    private bool _IsRunning()
    {
        if (SDKWrapper.GetController().Rapid.ExecutionStatus == ABB.Robotics.Controllers.RapidDomain.ExecutionStatus.Running)
        {
            GRM.ShowWarningMsg(this, GRM.TpsRM.GetString("TXT_PGMRUNNING"));
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Indicate whether the controller is in AUTO mode
    /// </summary>
    /// <returns>(bool)</returns>
    private bool _IsAuto()
    {
        if (SDKWrapper.GetController().OperatingMode == ABB.Robotics.Controllers.ControllerOperatingMode.Auto)
        {
            GRM.ShowWarningMsg(this, GRM.TpsRM.GetString("TXT_NOTMANUALMODE"));
            return true;
        }
        else
        {
            return false;
        }
    }

    private void BuildControl()
    {
        // Language Dependent Items
        menuItem_Setting.Text = _tpsRM.GetString("VIEWIO_TXT_FLTPNL_SETTINGS");
        menuItem_Detail.Text  = _tpsRM.GetString("VIEWRCO_TXT_MENURES");
        menuItem_Calc.Text = _tpsRM.GetString("VIEWCAL_TXT_METHOD_FINE_START");
        menuItem_Modify.Text = _tpsRM.GetString("VIEWRCO_TXT_CMDMODPOS");
        menuItem_GoTo.Text = _tpsRM.GetString("VIEWRCO_TXT_GOTOBTN");

        comboBox_PtType.Items.Clear();
        comboBox_PtType.Items.Add("1Pos");
        comboBox_PtType.Items.Add("3Pos");
        comboBox_PtType.SelectedIndex = 0;

        // Language Dependent Items
        groupBox_calibResult.Title = _tpsRM.GetString("VIEWJOG_TXT_ACTIVATESTATUS");
        label_Date.Text = _tpsRM.GetString("COMMON_TXT_DATE");
        label_ErrMean.Text = _tpsRM.GetString("VIEWCAL_TXT_RESULT_MEANERROR");
        label_ErrMax.Text = _tpsRM.GetString("VIEWCAL_TXT_RESULT_MAXERROR");
        label_NewWobj.Text = _tpsRM.GetString("VIEWJOG_TXT_WOBJ");
        label_tool.Text = _tpsRM.GetString("VIEWJOG_TXT_TOOL");
        //Points
        listBox_calibPts.ShowNumberOfItems = true;
        listBox_calibPts.ShowSelection = true;
        listBox_calibPts.Columns.Add(_tpsRM.GetString("VIEWCAL_TXT_POSITIONS"), 120, HorizontalAlignment.Left);
        listBox_calibPts.HeaderStyle = ColumnHeaderStyle.Clickable;
        listBox_calibPts.SelectionEnabledOverScrollbuttons = true;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (IsDisposed)
            return;

        try
        {
            if (disposing)
            {
                if (_rdCW_State != null)
                {
                    _rdCW_State.ValueChanged -= new DataValueChangedEventHandler(_rdCW_State_ValueChanged);
                    _rdCW_State.Dispose();
                    _rdCW_State = null;
                }
                SDKWrapper.MotionTask.ProgramChanged -= new ProgramChangedEventHandler(MotionTask_ProgramChanged);
                SDKWrapper.MotionTask.MotionPointerChanged -= new PPChangedEventHandler(MotionTask_MotionPointerChanged);

                CalibrationData.Instance().Detach(this);
                CalibrationData.Dispose();

                CalibrationHelper.Dispose();

                if (pictureBox_calib.Image != null)
                {
                    pictureBox_calib.Image.Dispose();
                }
                pictureBox_calib.Image = null;

                // delete temporary pictures
                foreach (string fileName in listTempPictures)
                {
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }
                }


                if (components != null)
                {
                    components.Dispose();
                }
            }

        }
        finally
        {
            base.Dispose(disposing);
        }
    }

    private void InitializeComponent()
    {
        this.menuItem_Setting = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
        this.menuItem_Detail = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
        this.menuItem_Calc = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
        this.menuItem_Modify = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
        this.menuItem_GoTo = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
        this.pictureBox_calib = new ABB.Robotics.Tps.Windows.Forms.PictureBox();
        this.groupBox_calibResult = new ABB.Robotics.Tps.Windows.Forms.GroupBox();
        this.label_dateValue = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
        this.label_ErrMeanValue = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
        this.label_errMaxValue = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
        this.label_newWobjName = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
        this.lable_toolName = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
        this.label_Date = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
        this.label_ErrMean = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
        this.label_ErrMax = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
        this.label_NewWobj = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
        this.label_tool = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
        this.comboBox_PtType = new ABB.Robotics.Tps.Windows.Forms.ComboBox();
        this.listBox_calibPts = new ABB.Robotics.Tps.Windows.Forms.ListView();
        this.groupBox_calibResult.SuspendLayout();
        this.SuspendLayout();
        // 
        // menuItem_Setting
        // 
        this.menuItem_Setting.Checked = false;
        this.menuItem_Setting.DockToRight = true;
        this.menuItem_Setting.Enabled = true;
        this.menuItem_Setting.Image = null;
        this.menuItem_Setting.ImageSelected = null;
        this.menuItem_Setting.Index = 4;
        this.menuItem_Setting.Pressed = false;
        this.menuItem_Setting.Text = "Setting";
        this.menuItem_Setting.Width = 128;
        this.menuItem_Setting.Click += new System.EventHandler(this.menuItem_Setting_Click);
        // 
        // menuItem_Detail
        // 
        this.menuItem_Detail.Checked = false;
        this.menuItem_Detail.DockToRight = true;
        this.menuItem_Detail.Enabled = true;
        this.menuItem_Detail.Image = null;
        this.menuItem_Detail.ImageSelected = null;
        this.menuItem_Detail.Index = 3;
        this.menuItem_Detail.Pressed = false;
        this.menuItem_Detail.Text = "Detail";
        this.menuItem_Detail.Width = 128;
        this.menuItem_Detail.Click += new System.EventHandler(this.menuItem_Detail_Click);
        // 
        // menuItem_Calc
        // 
        this.menuItem_Calc.Checked = false;
        this.menuItem_Calc.DockToRight = true;
        this.menuItem_Calc.Enabled = true;
        this.menuItem_Calc.Image = null;
        this.menuItem_Calc.ImageSelected = null;
        this.menuItem_Calc.Index = 2;
        this.menuItem_Calc.Pressed = false;
        this.menuItem_Calc.Text = "Calc";
        this.menuItem_Calc.Width = 128;
        this.menuItem_Calc.Click += new System.EventHandler(this.menuItem_Calc_Click);
        // 
        // menuItem_Modify
        // 
        this.menuItem_Modify.Checked = false;
        this.menuItem_Modify.DockToRight = true;
        this.menuItem_Modify.Enabled = true;
        this.menuItem_Modify.Image = null;
        this.menuItem_Modify.ImageSelected = null;
        this.menuItem_Modify.Index = 1;
        this.menuItem_Modify.Pressed = false;
        this.menuItem_Modify.Text = "Modify";
        this.menuItem_Modify.Width = 128;
        this.menuItem_Modify.Click += new System.EventHandler(this.menuItem_Modify_Click);
        // 
        // menuItem_GoTo
        // 
        this.menuItem_GoTo.Checked = false;
        this.menuItem_GoTo.DockToRight = true;
        this.menuItem_GoTo.Enabled = true;
        this.menuItem_GoTo.Image = null;
        this.menuItem_GoTo.ImageSelected = null;
        this.menuItem_GoTo.Index = 0;
        this.menuItem_GoTo.Pressed = false;
        this.menuItem_GoTo.Text = "GoTo";
        this.menuItem_GoTo.Width = 128;
        this.menuItem_GoTo.Click += new System.EventHandler(this.menuItem_GoTo_Click);
        // 
        // pictureBox_calib
        // 
        ((System.Windows.Forms.Control)this.pictureBox_calib).Anchor = System.Windows.Forms.AnchorStyles.None;
        this.pictureBox_calib.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.pictureBox_calib.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
        this.pictureBox_calib.Image = null;
        this.pictureBox_calib.Location = new System.Drawing.Point(3, 31);
        this.pictureBox_calib.Size = new System.Drawing.Size(320, 313);
        this.pictureBox_calib.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pictureBox_calib.TabIndex = 2;
        // 
        // groupBox_calibResult
        // 
        this.groupBox_calibResult.Controls.Add(this.label_dateValue);
        this.groupBox_calibResult.Controls.Add(this.label_ErrMeanValue);
        this.groupBox_calibResult.Controls.Add(this.label_errMaxValue);
        this.groupBox_calibResult.Controls.Add(this.label_newWobjName);
        this.groupBox_calibResult.Controls.Add(this.lable_toolName);
        this.groupBox_calibResult.Controls.Add(this.label_Date);
        this.groupBox_calibResult.Controls.Add(this.label_ErrMean);
        this.groupBox_calibResult.Controls.Add(this.label_ErrMax);
        this.groupBox_calibResult.Controls.Add(this.label_NewWobj);
        this.groupBox_calibResult.Controls.Add(this.label_tool);
        this.groupBox_calibResult.HorizontalAlign = ABB.Robotics.Tps.Windows.Forms.HorAlign.Left;
        this.groupBox_calibResult.LineStyle = ABB.Robotics.Tps.Windows.Forms.LineStyle.Rectangle;
        this.groupBox_calibResult.Location = new System.Drawing.Point(466, 31);
        this.groupBox_calibResult.Name = "groupBox_calibResult";
        this.groupBox_calibResult.Size = new System.Drawing.Size(171, 318);
        this.groupBox_calibResult.Title = "Result";
        this.groupBox_calibResult.VerticalAlign = ABB.Robotics.Tps.Windows.Forms.VerAlign.Center;
        // 
        // label_dateValue
        // 
        this.label_dateValue.BackColor = System.Drawing.Color.LightGray;
        this.label_dateValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.label_dateValue.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
        this.label_dateValue.Location = new System.Drawing.Point(4, 270);
        this.label_dateValue.Multiline = true;
        this.label_dateValue.Size = new System.Drawing.Size(164, 20);
        this.label_dateValue.TabIndex = 0;
        this.label_dateValue.TextAlignment = ContentAlignment.TopLeft;
        this.label_dateValue.Title = "";
        // 
        // label_ErrMeanValue
        // 
        this.label_ErrMeanValue.BackColor = System.Drawing.Color.LightGray;
        this.label_ErrMeanValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.label_ErrMeanValue.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
        this.label_ErrMeanValue.Location = new System.Drawing.Point(4, 211);
        this.label_ErrMeanValue.Multiline = true;
        this.label_ErrMeanValue.Size = new System.Drawing.Size(164, 20);
        this.label_ErrMeanValue.TabIndex = 1;
        this.label_ErrMeanValue.TextAlignment = ContentAlignment.TopLeft;
        this.label_ErrMeanValue.Title = "";
        // 
        // label_errMaxValue
        // 
        this.label_errMaxValue.BackColor = System.Drawing.Color.LightGray;
        this.label_errMaxValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.label_errMaxValue.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
        this.label_errMaxValue.Location = new System.Drawing.Point(4, 156);
        this.label_errMaxValue.Multiline = true;
        this.label_errMaxValue.Size = new System.Drawing.Size(164, 20);
        this.label_errMaxValue.TabIndex = 2;
        this.label_errMaxValue.TextAlignment = ContentAlignment.TopLeft;
        this.label_errMaxValue.Title = "";
        // 
        // label_newWobjName
        // 
        this.label_newWobjName.BackColor = System.Drawing.Color.LightGray;
        this.label_newWobjName.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.label_newWobjName.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
        this.label_newWobjName.Location = new System.Drawing.Point(3, 100);
        this.label_newWobjName.Multiline = true;
        this.label_newWobjName.Size = new System.Drawing.Size(164, 20);
        this.label_newWobjName.TabIndex = 3;
        this.label_newWobjName.TextAlignment = ContentAlignment.TopLeft;
        this.label_newWobjName.Title = "";
        // 
        // lable_toolName
        // 
        this.lable_toolName.BackColor = System.Drawing.Color.LightGray;
        this.lable_toolName.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.lable_toolName.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
        this.lable_toolName.Location = new System.Drawing.Point(4, 42);
        this.lable_toolName.Multiline = true;
        this.lable_toolName.Size = new System.Drawing.Size(164, 20);
        this.lable_toolName.TabIndex = 5;
        this.lable_toolName.TextAlignment = ContentAlignment.TopLeft;
        this.lable_toolName.Title = "";
        // 
        // label_Date
        // 
        this.label_Date.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.label_Date.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
        this.label_Date.Location = new System.Drawing.Point(4, 246);
        this.label_Date.Multiline = true;
        this.label_Date.Size = new System.Drawing.Size(128, 20);
        this.label_Date.TabIndex = 6;
        this.label_Date.TextAlignment = ContentAlignment.TopLeft;
        this.label_Date.Title = "Date";
        // 
        // label_ErrMean
        // 
        this.label_ErrMean.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.label_ErrMean.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
        this.label_ErrMean.Location = new System.Drawing.Point(4, 189);
        this.label_ErrMean.Multiline = true;
        this.label_ErrMean.Size = new System.Drawing.Size(128, 20);
        this.label_ErrMean.TabIndex = 7;
        this.label_ErrMean.TextAlignment = ContentAlignment.TopLeft;
        this.label_ErrMean.Title = "ErrMean";
        // 
        // label_ErrMax
        // 
        this.label_ErrMax.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.label_ErrMax.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
        this.label_ErrMax.Location = new System.Drawing.Point(4, 132);
        this.label_ErrMax.Multiline = true;
        this.label_ErrMax.Size = new System.Drawing.Size(128, 20);
        this.label_ErrMax.TabIndex = 8;
        this.label_ErrMax.TextAlignment = ContentAlignment.TopLeft;
        this.label_ErrMax.Title = "ErrMax";
        // 
        // label_NewWobj
        // 
        this.label_NewWobj.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.label_NewWobj.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
        this.label_NewWobj.Location = new System.Drawing.Point(4, 75);
        this.label_NewWobj.Multiline = true;
        this.label_NewWobj.Size = new System.Drawing.Size(135, 20);
        this.label_NewWobj.TabIndex = 9;
        this.label_NewWobj.TextAlignment = ContentAlignment.TopLeft;
        this.label_NewWobj.Title = "New Wobj";
        // 
        // label_tool
        // 
        this.label_tool.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.label_tool.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
        this.label_tool.Location = new System.Drawing.Point(4, 18);
        this.label_tool.Multiline = true;
        this.label_tool.Size = new System.Drawing.Size(128, 20);
        this.label_tool.TabIndex = 11;
        this.label_tool.TextAlignment = ContentAlignment.TopLeft;
        this.label_tool.Title = "Tool";
        // 
        // comboBox_PtType
        // 
        this.comboBox_PtType.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.comboBox_PtType.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
        this.comboBox_PtType.Location = new System.Drawing.Point(329, 308);
        this.comboBox_PtType.Size = new System.Drawing.Size(126, 32);
        this.comboBox_PtType.TabIndex = 1;
        this.comboBox_PtType.Text = "";
        // 
        // listBox_calibPts
        // 
        this.listBox_calibPts.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.listBox_calibPts.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
        this.listBox_calibPts.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
        this.listBox_calibPts.ListViewItemFont = 12F;
        this.listBox_calibPts.Location = new System.Drawing.Point(331, 37);
        this.listBox_calibPts.ScrollButtonSize = ABB.Robotics.Tps.Windows.Forms.ScrollImageSize.Width23;
        this.listBox_calibPts.ShowSelection = true;
        this.listBox_calibPts.Size = new System.Drawing.Size(123, 265);
        this.listBox_calibPts.Sorting = ABB.Robotics.Tps.Windows.Forms.SortOrder.None;
        this.listBox_calibPts.TabIndex = 4;
        this.listBox_calibPts.TopItemIndex = 0;
        this.listBox_calibPts.View = System.Windows.Forms.View.Details;
        this.listBox_calibPts.SelectedIndexChanged += new System.EventHandler(this.listBox_calibPts_SelectedIndexChanged);
        // 
        // TpsForm_calibration
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
        this.Controls.Add(this.listBox_calibPts);
        this.Controls.Add(this.pictureBox_calib);
        this.Controls.Add(this.comboBox_PtType);
        this.Controls.Add(this.groupBox_calibResult);
        this.MainMenu.MenuItems.Add(this.menuItem_GoTo);
        this.MainMenu.MenuItems.Add(this.menuItem_Modify);
        this.MainMenu.MenuItems.Add(this.menuItem_Calc);
        this.MainMenu.MenuItems.Add(this.menuItem_Detail);
        this.MainMenu.MenuItems.Add(this.menuItem_Setting);
        this.Size = new System.Drawing.Size(640, 390);
        this.Text = "Calibration";
        this.Controls.SetChildIndex(this.groupBox_calibResult, 0);
        this.Controls.SetChildIndex(this.comboBox_PtType, 0);
        this.Controls.SetChildIndex(this.pictureBox_calib, 0);
        this.Controls.SetChildIndex(this.listBox_calibPts, 0);
        this.groupBox_calibResult.ResumeLayout(false);
        this.ResumeLayout(false);
    }    
    /// <summary>
    /// Refresh the view from the calibration data
    /// </summary>
    public new void  Update()
    {
        // update picture
        if (CalibrationData.Instance().PicFulName != string.Empty)
        {
            string picPath = SDKWrapper.FileSystem.RemoteDirectory;
            string picSrc = picPath + "/" + CalibrationData.Instance().PicFulName;
            string picPathTemp = SDKWrapper.FileSystem.LocalDirectory + "/" + CalibrationData.Instance().PicFulName;
            if (!File.Exists(picPathTemp))
            {
                FileSysHandle.CopyHomeFileToTemp(picSrc, picPathTemp);
            }
            try
            {
                Bitmap pictureTemp = new Bitmap(picPathTemp);
                Image oldPicture = pictureBox_calib.Image;
                pictureBox_calib.Image = pictureTemp;
                if (oldPicture != null)
                {
                    oldPicture.Dispose();
                }
                listTempPictures.Add(picPathTemp);
            }
            catch (Exception ex)
            {
                GRM.ShowErrorMsg(this, _tpsRM.GetString("STBEVT_TXT_ERRORLOADFILE") + " "+ picPathTemp + ". " + ex.Message);
                if (!File.Exists(picPathTemp))
                    FPDebug.WriteToLog("Can't find " + picPathTemp, DebugLevel.Exception);
            }
        }

        // update points
        listBox_calibPts.Items.Clear();
        foreach (TargetData pt in CalibrationData.Instance().targetList)
        {
            ListViewItem item = new ListViewItem(pt.sUIName);
            listBox_calibPts.Items.Add(item);
        }

        if (listBox_calibPts.Items.Count > 1)
        {
            listBox_calibPts.SelectedIndex = 0;
        }

        // update information
        lable_toolName.Text = CalibrationData.Instance().ToolName;
        label_newWobjName.Text = CalibrationData.Instance().NewWobj;
        label_errMaxValue.Text = CalibrationData.Instance().ErrMax.ToString();
        label_ErrMeanValue.Text = CalibrationData.Instance().ErrMean.ToString();
        label_dateValue.Text = CalibrationData.Instance().Date.ToString();

        this.Text = CalibrationData.Instance().CalibName;
    }

    private void menuItem_Modify_Click(object sender, EventArgs e)
    {
        if (listBox_calibPts.SelectedItem == null)
            return;
        string point = listBox_calibPts.SelectedItem.Text.ToString();

        if (comboBox_PtType.SelectedIndex == 0) // 1 pos modify
        {
            CalibrationData.Instance().ModifyPt(point);
        }
        else // 3 pos modify calc sphere center
        {
            TpsForm_CircleCenter formSphereCenter = new TpsForm_CircleCenter();

            formSphereCenter.updateControl(point);

            this.Controls.Add(formSphereCenter);
            formSphereCenter.BringToFront();
            formSphereCenter.Visible = true;
            formSphereCenter.ShowMe(this.Parent);
        }
    }

    private void listBox_calibPts_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (listBox_calibPts.SelectedItem == null)
            return;
        string pt = listBox_calibPts.SelectedItem.Text;
        if (CalibrationHelper.IsCircleCenter(pt))
        {
            comboBox_PtType.Enabled = true;
            comboBox_PtType.SelectedIndex = 1;   
        }
        else
        {
            comboBox_PtType.SelectedIndex = 0;  
            comboBox_PtType.Enabled = false;           
        }
    }

    private void menuItem_Calc_Click(object sender, EventArgs e)
    {
        CalibrationHelper.Instance().CalcNewWobj();
        CalibrationData.Instance().UpdateCalib();
    }

    private void menuItem_Setting_Click(object sender, EventArgs e)
    {
        TpsForm_calibrationList formCalibrationList = new TpsForm_calibrationList();

        formCalibrationList.updateControl();

        this.Controls.Add(formCalibrationList);
        formCalibrationList.BringToFront();
        formCalibrationList.Visible = true;
        formCalibrationList.ShowMe(this.Parent);
    }

    private void menuItem_Detail_Click(object sender, EventArgs e)
    {
        TpsForm_calibrationResultDetals formCalibrationResultDetals = new TpsForm_calibrationResultDetals();

        formCalibrationResultDetals.updateControl();

        this.Controls.Add(formCalibrationResultDetals);
        formCalibrationResultDetals.BringToFront();
        formCalibrationResultDetals.Visible = true;
        formCalibrationResultDetals.ShowMe(this.Parent);
    }

    private void menuItem_GoTo_Click(object sender, EventArgs e)
    {
        if (listBox_calibPts.SelectedItem == null)
            return;
        string ptName = listBox_calibPts.SelectedItem.Text.ToString();
        CalibrationData.Instance().GoToPt(ptName);
    }

    private ABB.Robotics.Tps.Windows.Forms.MenuItem menuItem_Setting;
    private ABB.Robotics.Tps.Windows.Forms.MenuItem menuItem_Detail;
    private ABB.Robotics.Tps.Windows.Forms.MenuItem menuItem_Calc;
    private ABB.Robotics.Tps.Windows.Forms.MenuItem menuItem_Modify;
    private ABB.Robotics.Tps.Windows.Forms.MenuItem menuItem_GoTo;
    private ABB.Robotics.Tps.Windows.Forms.GroupBox groupBox_calibResult;
    private ABB.Robotics.Tps.Windows.Forms.PictureBox pictureBox_calib;
    private ABB.Robotics.Tps.Windows.Forms.TpsLabel label_dateValue;
    private ABB.Robotics.Tps.Windows.Forms.TpsLabel label_ErrMeanValue;
    private ABB.Robotics.Tps.Windows.Forms.TpsLabel label_errMaxValue;
    private ABB.Robotics.Tps.Windows.Forms.TpsLabel label_newWobjName;
    private ABB.Robotics.Tps.Windows.Forms.TpsLabel lable_toolName;
    private ABB.Robotics.Tps.Windows.Forms.TpsLabel label_Date;
    private ABB.Robotics.Tps.Windows.Forms.TpsLabel label_ErrMean;
    private ABB.Robotics.Tps.Windows.Forms.TpsLabel label_ErrMax;
    private ABB.Robotics.Tps.Windows.Forms.TpsLabel label_NewWobj;
    private ABB.Robotics.Tps.Windows.Forms.TpsLabel label_tool;
    private ABB.Robotics.Tps.Windows.Forms.ComboBox comboBox_PtType;
    private ABB.Robotics.Tps.Windows.Forms.ListView listBox_calibPts;
    private System.ComponentModel.IContainer components = null;
  }
}
