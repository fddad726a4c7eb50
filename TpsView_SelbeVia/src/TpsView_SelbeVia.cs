/*
 * Main cutting-application view on the teach pendant: it shows launcher buttons for setup, shape
 * tuning and blocking, an optional laser-table button, a blocking indicator and the assembly
 * version. The constructor builds the designer controls, re-lays them out when the process type
 * calls for the table button, then loads texts and images and subscribes to the RAPID variable
 * CW_State and to motion-task events. Finally it paints the indicator from CW_State's bit mask.
 * Controller events arrive off the UI thread, are re-posted with BeginInvoke, and are then
 * forwarded to the shape-tuning view once it exists. Install stores the launch site in GRM, which
 * the setup button uses to open and close an external view by cookie. Dispose detaches every
 * handler before tearing down GRM and SDKWrapper.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using ABB.Robotics;
using ABB.Robotics.GTPU;
using ABB.Robotics.Math;
using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.RapidDomain;
using ABB.Robotics.Controllers.IOSystemDomain;
using ABB.Robotics.Controllers.MotionDomain;
using ABB.Robotics.Tps;
using ABB.Robotics.Tps.Taf;
using ABB.Robotics.Tps.Resources;
using ABB.Robotics.Tps.Windows.Forms;

namespace TpsView_SelbeVia
{
    /// <summary>
    /// Summary description for TpsView_SelbeVia.
    /// </summary>
    public class TpsView_SelbeVia : TpsForm, ABB.Robotics.Tps.Taf.ITpsViewSetup, ABB.Robotics.Tps.Taf.ITpsViewActivation, ABB.Robotics.Tps.Taf.ITpsViewContext
    {

        private ABB.Robotics.Tps.Windows.Forms.Button btn_FricTune;

        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tl_ShapeTune;
        private ABB.Robotics.Tps.Windows.Forms.Button btn_Setup;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tl_Setup;
        private ABB.Robotics.Tps.Windows.Forms.PictureBox pictureBox_Icon;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tl_BlockState;
        private ABB.Robotics.Tps.Windows.Forms.Button btn_BlockState;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_Version;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_Value;

        /// <summary>
        /// Child views and dialogs start as null and are created on first use, then reused on later
        /// clicks until Dispose.
        /// </summary>
        private View_ShapeTunning view_FricTune = null;
        private TpsForm_ProcessBlock view_StateBolck = null;
        private CtrlBlockingIndicator ctrl_BlockIndicator = null;
        private UiMsgBox view_UiMsgBox = null;
        private TpsForm_TablesList view_Table = null;


        /// <summary>
        /// Cookie returned by LaunchView for the external equipment setup view; it is closed before
        /// each relaunch and in Dispose.
        /// </summary>
        private object _cookieD = null;
        private ABB.Robotics.Tps.Windows.Forms.Button btn_table;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tl_table;
        /// <summary>
        /// RAPID variable CW_State in module CwInterfaceData of task T_ROB1; its value is read as
        /// an integer bit mask by _LinkCWModeWithUI and re-read on every ValueChanged.
        /// </summary>
        private ABB.Robotics.Controllers.RapidDomain.RapidData _rdCW_State = null;
        public TpsView_SelbeVia()
        {

            // Order matters: _introduceTableButton moves controls that InitializeComponent
            // creates, and _LinkCWModeWithUI reads _rdCW_State and ctrl_BlockIndicator, which
            // _InitResorces sets up; if _rdCW_State stayed null, the resulting exception is caught
            // and shown inside _LinkCWModeWithUI.
            InitializeComponent();
            _introduceTableButton();
            _InitResorces();
            _LinkCWModeWithUI();
         }

        #region Override Func/Event/Propty

        protected override void Dispose(bool disposing)
        {
            // Repeated Dispose calls return here, so the handlers are not detached twice and the
            // GRM and SDKWrapper teardown runs once.
            if (IsDisposed)
                return;
            try
            {
                //Clean up any resources that were created here
                if (disposing)
                {

                    //添加事件反注册，避免在窗体关闭后，还残留着无效句柄，造成事件中调用UI会出错
                    ///如果放置到此Dispose中执行，则Uninstall()函数不适用，可能是重复释放一个已被释放对象的对象地址引起

                    //从一定程度上会影响效率，但还是放到这里吧

                    SDKWrapper.MotionTask.ProgramChanged -= new ProgramChangedEventHandler(this.MotionTask_ProgramChanged);
                    SDKWrapper.MotionTask.MotionPointerChanged -= new PPChangedEventHandler(this.MotionTask_MotionPointerChanged);

                    // Each child is disposed and set to null, so the null checks make every step a
                    // no-op for children that were never created, such as views that were never
                    // opened.
                    if (null != pictureBox_Icon)
                    {
                        pictureBox_Icon.Dispose();
                        pictureBox_Icon = null;
                    }
                    if (null != tl_Setup)
                    {
                        tl_Setup.Dispose();
                        tl_Setup = null;
                    }
                    if (null != tl_ShapeTune)
                    {
                        tl_ShapeTune.Dispose();
                        tl_ShapeTune = null;
                    }
                    if (null != tl_BlockState)
                    {
                        tl_BlockState.Dispose();
                        tl_BlockState = null;
                    }
                    if (null != tpsLabel_Version)
                    {
                        tpsLabel_Version.Dispose();
                        tpsLabel_Version = null;
                    }
                    if (null != tpsLabel_Value)
                    {
                        tpsLabel_Value.Dispose();
                        tpsLabel_Value = null;
                    }
                    if (null != view_UiMsgBox)
                    {
                        view_UiMsgBox.Dispose();
                        view_UiMsgBox = null;
                    }
                    if (null != ctrl_BlockIndicator)
                    {
                        ctrl_BlockIndicator.Dispose();
                        ctrl_BlockIndicator = null;
                    }
                    if (null != view_StateBolck)
                    {
                        view_StateBolck.Dispose();
                        view_StateBolck = null;
                    }
                    if (null != btn_BlockState)
                    {
                        // Click handlers are removed before the buttons are disposed, so no click
                        // can reach a handler on a half-destroyed form.
                        btn_BlockState.Click -= new EventHandler(this.btn_BlockState_Click);
                        btn_BlockState.Dispose();
                        btn_BlockState = null;
                    }
                    if (null != btn_FricTune)
                    {
                        btn_FricTune.Click -= new EventHandler(this.btn_FricTune_Click);
                        btn_FricTune.Dispose();
                        btn_FricTune = null;
                    }
                    if (null != btn_Setup)
                    {
                        btn_Setup.Click -= new EventHandler(this.button_Setup_Click);
                        btn_Setup.Dispose();
                        btn_Setup = null;
                    }
                    if (null != view_FricTune)
                    {
                        view_FricTune.Dispose();
                        view_FricTune = null;
                    }
                    if (null != view_Table)
                    {
                        view_Table.Dispose();
                        view_Table = null;
                    }
                    if (null != btn_table)
                    {
                        btn_table.Click -= new EventHandler(this.btn_table_Click);
                        btn_table.Dispose();
                        btn_table = null;
                    }
                    
                    // ValueChanged is removed before the RAPID data object is disposed, so
                    // controller notifications stop calling _LinkCWModeWithUI on this form.
                    if (null != _rdCW_State)
                    {
                        _rdCW_State.ValueChanged -= new DataValueChangedEventHandler(_rdCW_State_ValueChanged);
                        _rdCW_State.Dispose();
                        _rdCW_State = null;
                    }

                    // Closes the external setup view launched through the site stored at Install,
                    // if one is still open.
                    if (null != _cookieD)
                    {
                        GRM.ITpsSite.CloseView(_cookieD);
                    }
                    _cookieD = null;

                    // The shared helpers are torn down last, after every handler that goes through
                    // SDKWrapper has been detached above.
                    GRM.Destory();
                    SDKWrapper.Destroy();
                }

            }
            finally
            {
                // The finally block makes base disposal run even if a cleanup step throws.
                base.Dispose(disposing);
            }
        }
        #endregion


        #region 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_FricTune = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.tl_ShapeTune = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.btn_Setup = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.tl_Setup = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.pictureBox_Icon = new ABB.Robotics.Tps.Windows.Forms.PictureBox();
            this.tl_BlockState = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.btn_BlockState = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.tpsLabel_Version = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel_Value = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.btn_table = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.tl_table = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.SuspendLayout();
            // 
            // btn_FricTune
            // 
            this.btn_FricTune.BackColor = System.Drawing.SystemColors.Control;
            this.btn_FricTune.BackgroundImage = null;
            this.btn_FricTune.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.btn_FricTune.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.btn_FricTune.Image = null;
            this.btn_FricTune.Location = new System.Drawing.Point(272, 170);
            this.btn_FricTune.Size = new System.Drawing.Size(96, 96);
            this.btn_FricTune.TabIndex = 0;
            this.btn_FricTune.Text = "";
            this.btn_FricTune.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.MiddleLeft;
            this.btn_FricTune.Click += new System.EventHandler(this.btn_FricTune_Click);
            // 
            // tl_ShapeTune
            // 
            this.tl_ShapeTune.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tl_ShapeTune.Location = new System.Drawing.Point(256, 276);
            this.tl_ShapeTune.Size = new System.Drawing.Size(128, 24);
            this.tl_ShapeTune.TabIndex = 1;
            this.tl_ShapeTune.TextAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.tl_ShapeTune.Title = "Shape tuning";
            // 
            // btn_Setup
            // 
            this.btn_Setup.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Setup.BackgroundImage = null;
            this.btn_Setup.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.btn_Setup.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.btn_Setup.Image = null;
            this.btn_Setup.Location = new System.Drawing.Point(116, 170);
            this.btn_Setup.Size = new System.Drawing.Size(96, 96);
            this.btn_Setup.TabIndex = 2;
            this.btn_Setup.Text = "";
            this.btn_Setup.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.MiddleLeft;
            this.btn_Setup.Click += new System.EventHandler(this.button_Setup_Click);
            // 
            // tl_Setup
            // 
            this.tl_Setup.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tl_Setup.Location = new System.Drawing.Point(100, 276);
            this.tl_Setup.Size = new System.Drawing.Size(128, 24);
            this.tl_Setup.TabIndex = 5;
            this.tl_Setup.TextAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.tl_Setup.Title = "Setup";
            // 
            // pictureBox_Icon
            // 
            this.pictureBox_Icon.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.pictureBox_Icon.Image = null;
            this.pictureBox_Icon.Location = new System.Drawing.Point(95, 60);
            this.pictureBox_Icon.Size = new System.Drawing.Size(450, 65);
            this.pictureBox_Icon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.pictureBox_Icon.TabIndex = 6;
            // 
            // tl_BlockState
            // 
            this.tl_BlockState.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tl_BlockState.Location = new System.Drawing.Point(412, 276);
            this.tl_BlockState.Size = new System.Drawing.Size(128, 24);
            this.tl_BlockState.TabIndex = 8;
            this.tl_BlockState.TextAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.tl_BlockState.Title = "Blocking";
            // 
            // btn_BlockState
            // 
            this.btn_BlockState.BackColor = System.Drawing.SystemColors.Control;
            this.btn_BlockState.BackgroundImage = null;
            this.btn_BlockState.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.btn_BlockState.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.btn_BlockState.Image = null;
            this.btn_BlockState.Location = new System.Drawing.Point(428, 170);
            this.btn_BlockState.Size = new System.Drawing.Size(96, 96);
            this.btn_BlockState.TabIndex = 7;
            this.btn_BlockState.Text = "";
            this.btn_BlockState.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.MiddleLeft;
            this.btn_BlockState.Click += new System.EventHandler(this.btn_BlockState_Click);
            // 
            // tpsLabel_Version
            // 
            this.tpsLabel_Version.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel_Version.Location = new System.Drawing.Point(20, 340);
            this.tpsLabel_Version.Size = new System.Drawing.Size(100, 24);
            this.tpsLabel_Version.TabIndex = 9;
            this.tpsLabel_Version.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_Version.Title = "";
            // 
            // tpsLabel_Value
            // 
            this.tpsLabel_Value.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel_Value.Location = new System.Drawing.Point(125, 340);
            this.tpsLabel_Value.Size = new System.Drawing.Size(300, 24);
            this.tpsLabel_Value.TabIndex = 10;
            this.tpsLabel_Value.TextAlignment = System.Drawing.ContentAlignment.TopLeft;

            this.tpsLabel_Value.Title = "";
            // 
            // btn_table
            // 
            this.btn_table.BackColor = System.Drawing.SystemColors.Control;
            this.btn_table.BackgroundImage = null;
            this.btn_table.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.btn_table.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.btn_table.Image = null;
            this.btn_table.Location = new System.Drawing.Point(3, 170);
            this.btn_table.Size = new System.Drawing.Size(96, 96);
            this.btn_table.TabIndex = 11;
            this.btn_table.Text = "";
            this.btn_table.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.MiddleLeft;
            this.btn_table.Visible = false;
            this.btn_table.Click += new System.EventHandler(this.btn_table_Click);
            // 
            // tl_table
            // 
            this.tl_table.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tl_table.Location = new System.Drawing.Point(0, 276);
            this.tl_table.Size = new System.Drawing.Size(128, 24);
            this.tl_table.TabIndex = 12;
            this.tl_table.TextAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.tl_table.Title = "Laser Table";
            this.tl_table.Visible = false;

            // 
            // TpsView_SelbeVia
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tl_table);
            this.Controls.Add(this.btn_table);
            this.Controls.Add(this.tpsLabel_Value);
            this.Controls.Add(this.tpsLabel_Version);
            this.Controls.Add(this.tl_BlockState);
            this.Controls.Add(this.btn_BlockState);
            this.Controls.Add(this.pictureBox_Icon);
            this.Controls.Add(this.tl_Setup);
            this.Controls.Add(this.btn_Setup);
            this.Controls.Add(this.tl_ShapeTune);
            this.Controls.Add(this.btn_FricTune);
            this.Size = new System.Drawing.Size(640, 390);
            this.Text = "RobotWare Cutting";
            this.Controls.SetChildIndex(this.btn_FricTune, 0);
            this.Controls.SetChildIndex(this.tl_ShapeTune, 0);
            this.Controls.SetChildIndex(this.btn_Setup, 0);
            this.Controls.SetChildIndex(this.tl_Setup, 0);
            this.Controls.SetChildIndex(this.pictureBox_Icon, 0);
            this.Controls.SetChildIndex(this.btn_BlockState, 0);
            this.Controls.SetChildIndex(this.tl_BlockState, 0);
            this.Controls.SetChildIndex(this.tpsLabel_Version, 0);
            this.Controls.SetChildIndex(this.tpsLabel_Value, 0);
            this.Controls.SetChildIndex(this.btn_table, 0);
            this.Controls.SetChildIndex(this.tl_table, 0);
            this.ResumeLayout(false);

        }
        #endregion
        
        #region 2008-07-03

        /// <summary>
        /// Nothing to release here; all cleanup is done in Dispose.
        /// </summary>
        void ITpsViewSetup.Uninstall()
        {
        }

        // Only in the installation step is the Sender valid as a site
        bool ABB.Robotics.Tps.Taf.ITpsViewSetup.Install(object sender, object data)
        {

            // The 'as' cast leaves GRM.ITpsSite null when the sender is not a launch service; the
            // setup button's LaunchView and CloseView calls go through this site.
            GRM.ITpsSite = sender as ABB.Robotics.Tps.Taf.ITpsViewLaunchServices;

            return false;
        }

        /// <summary>
        /// Removes one subscription of each motion-task handler, so the handlers stop running while
        /// the view is not active.
        /// </summary>
        void ABB.Robotics.Tps.Taf.ITpsViewActivation.Deactivate()
        {

            //脱离窗体删除与控制器的交互关联，避免资源占用
            SDKWrapper.MotionTask.ProgramChanged -= new ProgramChangedEventHandler(this.MotionTask_ProgramChanged);
            SDKWrapper.MotionTask.MotionPointerChanged -= new PPChangedEventHandler(this.MotionTask_MotionPointerChanged);

        }

        /// <summary>
        /// Each call adds one more subscription of each handler, on top of the pair added in
        /// _InitResorces at construction.
        /// </summary>
        void ABB.Robotics.Tps.Taf.ITpsViewActivation.Activate()
        {

            SDKWrapper.MotionTask.ProgramChanged += new ProgramChangedEventHandler(this.MotionTask_ProgramChanged);
            SDKWrapper.MotionTask.MotionPointerChanged += new PPChangedEventHandler(this.MotionTask_MotionPointerChanged);
        }

 
        #endregion
        /// <summary>
        /// A context that is not a string arrives as null. UiMsgBox.Setup decides whether there is
        /// anything to show, and the box is only shown and positioned when it returns true. Any
        /// exception, including from a null view_UiMsgBox, is swallowed with no message.
        /// </summary>
        public void NewContext(object context)
        {
            string arg = context as string;

            try
            {
                bool bEnable = view_UiMsgBox.Setup(arg);
                if (bEnable)
                {
                    view_UiMsgBox.Visible = true;
                    view_UiMsgBox.ShowMe(this.TopLevelControl);
                    // The location is set after ShowMe, so the box lands at (2, 48) relative to
                    // whatever parent ShowMe attaches it to.
                    view_UiMsgBox.Location = new System.Drawing.Point(2, 48);
                }            
            }
            catch
            {


            }


        }
        #region 按钮事件响应函数区

        /// <summary>
        /// Refused while RAPID is executing; _IsRunning has already shown the warning. The tuning
        /// view is created and added to this form once, but SetUp runs on every click so it reloads
        /// its data each time it opens.
        /// </summary>
        private void btn_FricTune_Click(object sender, System.EventArgs e)
        {
            if (_IsRunning()) { return; }

            try
            {
                FPDebug.WriteToLog("Looking for time killer - Start time", DebugLevel.General);
                if (null == view_FricTune)
                {
                    view_FricTune = new View_ShapeTunning();
                    this.Controls.Add(view_FricTune);		
                }

                view_FricTune.SetUp();
                view_FricTune.BringToFront();
                view_FricTune.Visible = true;
                view_FricTune.ShowMe(this.Parent);
            }
            catch (SystemException syex)
            {
                FPDebug.WriteToLog("SystemException with tuning view", DebugLevel.General);
                GRM.ShowExceptionMsg(this, syex.Message);
            }
            catch (LsCut_Exception lex)
            {
                FPDebug.WriteToLog("LsCut_Exception with tuning view", DebugLevel.General);
                GRM.ShowExceptionMsg(this, lex.Message);
            }
        }

        /// <summary>
        /// Short-circuit order means a running program reports only the running warning, even in
        /// Auto mode; setup also needs manual mode.
        /// </summary>
        private void button_Setup_Click(object sender, System.EventArgs e)
        {
            if (_IsRunning() || _IsAuto()) { return; }

            // An empty equipment DLL name stops here with an info message instead of trying to
            // load an assembly.
            string sDLL = SDKWrapper.GetEQUIPMENT_DLL;
            if (sDLL.Length <= 0)
            {
                GRM.ShowInfoMsg(this, GRM.TpsRM.GetString("TXT_SETUP_EQUIPDLLDEFINE"));
                return;
            }

            // Only the part before the first dot is kept, e.g. "MyEquip.dll" gives
            // "MyEquip.gtpu.dll"; a name with no dot is used whole with the suffix appended.
            string[] sName = sDLL.Split('.');
            if (sName.Length < 1) { return; }

            string strDLL = sName[0] + ".gtpu.dll";

            // Resolved outside the try because _get_ClassName_EquipmentUI handles its own load
            // failures and falls back to a fixed class name.
            string fullClassName = _get_ClassName_EquipmentUI(strDLL);

            try
            {
                // Any earlier launched view is closed first, so at most one external setup view is
                // tracked through _cookieD.
                if (_cookieD != null)
                {
                    GRM.ITpsSite.CloseView(_cookieD);
                }
                _cookieD = null;

                // LaunchView returning false means the view could not be opened; the user is told
                // which DLL was tried.
                if (GRM.ITpsSite.LaunchView(strDLL, fullClassName, null, false, out _cookieD) == false)
                {
                    GTPUMessageBox.Show(this, null, GRM.TpsRM.GetString("TXT_SETUP_NOUSERAPP") + " "
                        + strDLL);
                }
            }
            catch (Exception ex)
            {
                // _cookieD was reset before the launch, so it is non-null here only if LaunchView
                // produced a cookie before the exception.
                if (_cookieD != null)
                {
                    GRM.ITpsSite.CloseView(_cookieD);
                }
                FPDebug.WriteToLog("SystemException with setup view", DebugLevel.General);
                GTPUMessageBox.Show(this, null, ex.ToString());
            }

        }


        private string _getVersion()
        {
            string version = string.Empty;
            //读取版本号
            version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            return version;
        }
        /// <summary>
        /// Loads the assembly by name and returns the full name of the first class in GetTypes
        /// order whose IsNotPublic is false. That test passes public top-level classes and also
        /// nested classes of any access. If no class passes, or Load yields null, the fixed name
        /// "ABB.Robotics.SDK.Views.MainScreen" is returned, and the same happens for
        /// NullReferenceException or other SystemException. An exception type outside
        /// SystemException propagates to the caller.
        /// </summary>
        private string _get_ClassName_EquipmentUI(string dllName)
        {
            string assemblyNameSpace = string.Empty;

            try
            {
                // 使用 Load 重载获取 assembly
                Assembly assemblyFromLoad = System.Reflection.Assembly.Load(dllName);
                if (null != assemblyFromLoad)
                {
                    // 获取 assembly 中定义的类型，加以利用
                    Type[] myTypes = assemblyFromLoad.GetTypes();
                    foreach (Type t in myTypes)
                    {
                        if (t.IsClass == true && t.IsNotPublic == false)
                        {
                            assemblyNameSpace = t.FullName;
                            return assemblyNameSpace;

                        }
                    }
                    FPDebug.WriteToLog("[_get_ClassName_EquipmentUI]Empty assembly namespace: ABB.Robotics.SDK.Views.MainScreen", DebugLevel.General);
                    return "ABB.Robotics.SDK.Views.MainScreen";
                }
                else 
                {
                    FPDebug.WriteToLog("[_get_ClassName_EquipmentUI]Empty assembly namespace: ABB.Robotics.SDK.Views.MainScreen", DebugLevel.General);
                    return "ABB.Robotics.SDK.Views.MainScreen";
 
                }

            }
            catch (NullReferenceException nrex)
            {
                FPDebug.WriteToLog("[_get_ClassName_EquipmentUI]NullReferenceException with read assembly namespace: " + nrex.Message, DebugLevel.General);
                // assemblyNameSpace is still empty on every path that reaches this catch, because
                // it is only assigned just before a successful return.
                FPDebug.WriteToLog("[_get_ClassName_EquipmentUI]Assembly namespace: " + assemblyNameSpace, DebugLevel.General);
                return "ABB.Robotics.SDK.Views.MainScreen";
            }
            catch (SystemException sysex)
            {
                FPDebug.WriteToLog("[_get_ClassName_EquipmentUI]exception with read assembly namespace: " + sysex.Message, DebugLevel.General);
                FPDebug.WriteToLog("[_get_ClassName_EquipmentUI]Assembly namespace: " + assemblyNameSpace, DebugLevel.General);
                return "ABB.Robotics.SDK.Views.MainScreen";
            }
        }

        /// <summary>
        /// Creates the blocking indicator in the top-right corner and brings it to front. The
        /// message box is created hidden and not added to Controls; NewContext shows it through
        /// ShowMe. Captions and button images come from GRM resources by key.
        /// </summary>
        private void _InitResorces()
        {
            if (null == ctrl_BlockIndicator)
            {
                ctrl_BlockIndicator = new CtrlBlockingIndicator();
                ctrl_BlockIndicator.Location = new System.Drawing.Point(500, 0);
                this.Controls.Add(ctrl_BlockIndicator);
                ctrl_BlockIndicator.BringToFront();
            }

            if (null == view_UiMsgBox)
            {
                view_UiMsgBox = new UiMsgBox();
                view_UiMsgBox.SendToBack();
                view_UiMsgBox.Visible = false;
            }

            this.Text = GRM.TpsRM.GetString("TXT_CAPTION_MAIN");
            this.Icon = GRM.GetEmbeddedImage("W_32Cutting.png");

            tl_Setup.Text = GRM.TpsRM.GetString("TXT_BUTTON_SETUP");
            tl_ShapeTune.Text = GRM.TpsRM.GetString("TXT_BUTTON_SHAPETUNING");
            tl_BlockState.Text = GRM.TpsRM.GetString("TXT_BUTTON_BLOCK");

            this.pictureBox_Icon.Image = GRM.GetEmbeddedImage("W_RobotWare_Cutting.png");

            this.btn_Setup.Image = GRM.GetEmbeddedImage("96X96 Laser cutting device setting.PNG");
            this.btn_FricTune.Image = GRM.GetEmbeddedImage("96X96 Shape Tuning.PNG");
            this.btn_BlockState.Image = GRM.GetEmbeddedImage("96X96 State block.PNG");

            this.tpsLabel_Version.Text = GRM.TpsRM.GetString("TXT_VERSION");
            this.btn_table.Image = GRM.GetEmbeddedImage("96x96 DataBase.png");
            this.tl_table.Text = GRM.TpsRM.GetString("TXT_BUTTON_TABLE");


            // If reading CW_State throws, the motion-task subscriptions and the version label are
            // skipped as well, leaving the version text empty, and _rdCW_State stays null.
            try
            {
                _rdCW_State = SDKWrapper.GetController().Rapid.GetTask(SDKWrapper.T_ROB1).
                    GetRapidData("CwInterfaceData", "CW_State");

                // Only a non-null data object gets the ValueChanged handler, which keeps the
                // indicator in step with later changes on the controller.
                if (null != _rdCW_State)
                {
                    _rdCW_State.ValueChanged += new DataValueChangedEventHandler(_rdCW_State_ValueChanged);
                }

                SDKWrapper.MotionTask.ProgramChanged += new
                    ProgramChangedEventHandler(this.MotionTask_ProgramChanged);
                SDKWrapper.MotionTask.MotionPointerChanged += new
                    PPChangedEventHandler(this.MotionTask_MotionPointerChanged);

                this.tpsLabel_Value.Text = _getVersion();

            }
            catch (ABB.Robotics.GeneralException ge)
            {
                string sFault = GRM.TpsRM.GetString("TXT_ERRMSG_READCWMODE");
                FPDebug.WriteToLog(sFault, DebugLevel.RapidGet);
                GRM.ShowExceptionMsg(this, sFault + ": " + ge.Message);

            }
            catch (Exception ex)
            {
                string sFault = GRM.TpsRM.GetString("TXT_ERRMSG_READCWMODE");
                FPDebug.WriteToLog(sFault, DebugLevel.RapidGet);
                GRM.ShowExceptionMsg(this, sFault + ": " + ex.Message);
            }

        }

        /// <summary>
        /// When called off the UI thread, the handler re-posts itself with the same sender and args
        /// through BeginInvoke and returns at once. The posted call then runs on the UI thread,
        /// where InvokeRequired is false.
        /// </summary>
        private void MotionTask_MotionPointerChanged(object sender, System.EventArgs e)
        {
            //be carefull of the Invoke and BeginInvoke using method parameters
            if (this.InvokeRequired)
            {

                EventHandler op = new EventHandler(this.MotionTask_MotionPointerChanged);
                Object[] param = { sender, e };
                this.BeginInvoke(op, param);
                return;
            }

            // Nothing happens until the shape-tuning view has been opened once; after that it is
            // told to show the current instruction line.
            if (null != view_FricTune)
            {
                view_FricTune.ShowLatestInstructLine();
            }

        }

        private void MotionTask_ProgramChanged(object sender, System.EventArgs e)
        {
            if (InvokeRequired)
            {
                EventHandler op = new EventHandler(this.MotionTask_ProgramChanged);
                Object[] param = { sender, e };
                this.BeginInvoke(op, param);
                return;
            }

            // The cast holds because the original args object is passed through BeginInvoke
            // unchanged.
            ProgramChangedEventArgs proChanged = (ProgramChangedEventArgs)e;

            if (null != view_FricTune)
            {
                view_FricTune.UpdateWhenPgmChanged(proChanged);
            }

        }
        /// <summary>
        /// Reads CW_State's text, parses it as a double and rounds it to an integer, e.g. "12.6"
        /// becomes 13. Math.Round rounds halves to even, so "2.5" becomes 2. Each feature bit set
        /// in the mask means the feature is not blocked. For the ILC bits, the INIT bit takes
        /// precedence over CONT, and if neither is set both flags are cleared. On any exception the
        /// indicator keeps its previous state and the error is logged and shown.
        /// </summary>
        private void _LinkCWModeWithUI()
        {
            Int32 iCW_State = -1;

            try
            {

                // Starts at -1 so that, if the read throws, no partial mask is ever applied; the
                // catch blocks leave the indicator unchanged.
                iCW_State = (Int32)Math.Round(Convert.ToDouble(_rdCW_State.Value.ToString()), 0);
                //LAser or/and Gas
                if (0 < (iCW_State & GRM._CW_LASERGAS))
                {
                    this.ctrl_BlockIndicator.BlockLaser = false;
                }
                else
                {
                    this.ctrl_BlockIndicator.BlockLaser = true;
                }

                //Process
                if (0 < (iCW_State & GRM._CW_Process))
                {
                    this.ctrl_BlockIndicator.BlockProcess = false;
                }
                else
                {
                    this.ctrl_BlockIndicator.BlockProcess = true;
                }
                //Friction tuning
                if (0 < (iCW_State & GRM._CW_FRIC_TUNE))
                {
                     this.ctrl_BlockIndicator.BlockFric = false;
                }
                else
                {
                     this.ctrl_BlockIndicator.BlockFric = true;
                }

                //ILC 
                if (0 < (iCW_State & GRM._CW_ILC_INIT))
                {
                     // When both ILC bits are set, only ActiveILC is shown, because this branch is
                     // tested first.
                     this.ctrl_BlockIndicator.ActiveILC = true;
                     this.ctrl_BlockIndicator.ContILC = false;
                }
                else if(0 < (iCW_State & GRM._CW_ILC_CONT))
                {
                     this.ctrl_BlockIndicator.ActiveILC = false;
                     this.ctrl_BlockIndicator.ContILC = true;
                }
                else
                {
                     this.ctrl_BlockIndicator.ActiveILC = false;
                     this.ctrl_BlockIndicator.ContILC = false;
                } 

            }
            catch (ABB.Robotics.GeneralException ge)
            {
                string sFault = GRM.TpsRM.GetString("TXT_ERRMSG_READCWMODE");
                FPDebug.WriteToLog(sFault, DebugLevel.RapidGet);
                GRM.ShowExceptionMsg(this, sFault + ge.Message);

            }
            catch (Exception ex)
            {
                string sFault = GRM.TpsRM.GetString("TXT_ERRMSG_READCWMODE");
                FPDebug.WriteToLog(sFault, DebugLevel.RapidGet);
                GRM.ShowExceptionMsg(this,sFault + ex.Message);
            }
        }

         #region  只是为了行怠合法
        /// <summary>
        /// Shows the warning itself as a side effect, so callers only need to return when it
        /// reports true.
        /// </summary>
        private bool _IsRunning()
        {
            if (SDKWrapper.GetController().Rapid.ExecutionStatus == ExecutionStatus.Running)
            {
                GRM.ShowWarningMsg(this, GRM.TpsRM.GetString("TXT_PGMRUNNING"));
                return true;
            }

            return false;
        }
        /// <summary>
        /// Like _IsRunning, this warns before returning true; any mode other than Auto counts as
        /// allowed.
        /// </summary>
        private bool _IsAuto()
        {
            if (SDKWrapper.GetController().OperatingMode == ControllerOperatingMode.Auto)
            {
                GRM.ShowWarningMsg(this, GRM.TpsRM.GetString("TXT_NOTMANUALMODE"));
                return true;
            }

            return false;
        }
        #endregion

        #endregion


        /// <summary>
        /// Refused while RAPID runs; the blocking view is created once and refreshed through SetUp
        /// on every click.
        /// </summary>
        private void btn_BlockState_Click(object sender, EventArgs e)
        {
            if (_IsRunning()) { return; }

            if (null == view_StateBolck)
            {
                view_StateBolck = new TpsForm_ProcessBlock();
                this.Controls.Add(view_StateBolck);
            }
            view_StateBolck.SetUp();
            view_StateBolck.ShowMe(this.Parent);
        }

        /// <summary>
        /// Marshals to the UI thread like the motion handlers, then re-reads the whole value
        /// through _LinkCWModeWithUI instead of using the event args.
        /// </summary>
        private void _rdCW_State_ValueChanged(object sender, DataValueChangedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new DataValueChangedEventHandler(this._rdCW_State_ValueChanged), new Object[] { sender, e });
                return;
            }
           _LinkCWModeWithUI();
        }

        /// <summary>
        /// Unlike the other launchers, this one does not check run state or operating mode before
        /// opening the table view.
        /// </summary>
        private void btn_table_Click(object sender, EventArgs e)
        {
            try
            {
                if (null == view_Table)
                {
                    view_Table = new TpsForm_TablesList();
                    this.Controls.Add(view_Table);
                }

                view_Table.BringToFront();
                view_Table.Visible = true;
                view_Table.ShowMe(this.Parent);
            }
            catch (SystemException syex)
            {
                FPDebug.WriteToLog("SystemException with table view", DebugLevel.General);
                GRM.ShowExceptionMsg(this, syex.Message);
            }
            catch (LsCut_Exception lex)
            {
                FPDebug.WriteToLog("LsCut_Exception with table view", DebugLevel.General);
                GRM.ShowExceptionMsg(this, lex.Message);
            }
    
        }

        /// <summary>
        /// Only the process type "lscutinstructions", compared case-insensitively, shows the
        /// laser-table button and its label. In that case the four buttons and labels are re-spaced
        /// across the form, e.g. the table button moves to (190, 170). Any other type keeps the
        /// designer layout with three visible buttons. If reading the process type fails, the error
        /// is logged and shown and the layout is left unchanged.
        /// </summary>
        private void _introduceTableButton()
        {
            try
            {
                string processType = SDKWrapper.GetProcessType.ToLower();
                if (processType == "lscutinstructions")
                {
                    btn_table.Visible = true;
                    tl_table.Visible = true;

                    btn_Setup.Location = new System.Drawing.Point(38, 170);
                    btn_table.Location = new System.Drawing.Point(190, 170);
                    btn_FricTune.Location = new System.Drawing.Point(350, 170);
                    btn_BlockState.Location = new System.Drawing.Point(506, 170);

                    tl_Setup.Location = new System.Drawing.Point(23, 276);
                    tl_table.Location = new System.Drawing.Point(180, 276);
                    tl_ShapeTune.Location = new System.Drawing.Point(335, 276);
                    tl_BlockState.Location = new System.Drawing.Point(485, 276);
                   

                   
                }
             }
            catch (SystemException syex)
            {
                FPDebug.WriteToLog("SystemException with _updateTable", DebugLevel.General);
                GRM.ShowExceptionMsg(this, syex.Message);
            }
            catch (LsCut_Exception lex)
            {
                FPDebug.WriteToLog("LsCut_Exception with _updateTable", DebugLevel.General);
                GRM.ShowExceptionMsg(this, lex.Message);
            }

     }
    }//public class TpsView_SelbeVia
}
