/*
 * Lets the operator pick the scope for tuning, either a whole RAPID task or one program module in
 * it, and offers two commands: clearing tuning log files and resetting shape path memory. The
 * constructor builds the controls, applies localized texts, looks up two RAPID variables in module
 * CwInterfaceData of task T_ROB1, and fills the task list from the controller. The owner then
 * calls SetUp to show the stored SDKWrapper.SettingTaskName and SettingModuleName. OK writes the
 * selection back to those settings. Commands that write to the controller are refused while RAPID
 * is executing. ScopeChanged tells the owner whether any scope control was touched after SetUp.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using ABB.Robotics.Tps;
using ABB.Robotics.Tps.Windows.Forms;

// 添加别名以引用其他程序集中的类
using RapidDomainLib = ABB.Robotics.Controllers.RapidDomain;


namespace TpsView_SelbeVia
{
    /// <summary>
    /// 调优程序设置视图
    /// </summary>
    public class View_TuneSetting: TpsForm
    {

        #region Fields...
        /// <summary>
        /// Soft-menu entries. InitializeComponent adds them to the main menu in the order Log,
        /// Reset, OK, Cancel, and docks OK and Cancel to the right.
        /// </summary>
        private MenuItem menuItem_OK;
        private MenuItem menuItem_Log;

        private MenuItem menuItem_Cancel;
        private MenuItem menuItem_Reset;

        /// <summary>
        /// Radio pair that decides the scope. rd_CheckedChanged enables only the combo box that
        /// matches the checked button, so task and module are never editable at the same time.
        /// </summary>
        private RadioButton rd_Task;
        private RadioButton rd_Module;
        private ComboBox cb_Module;
        private ComboBox cb_Task;

        private GroupBox GP_Scope;
        private TpsLabel tl_Scope;

        /// <summary>
        /// Names of Normal tasks and Program modules. They are added in step with the items of
        /// cb_Task and cb_Module.
        /// </summary>
        private ArrayList _tasks;
        private ArrayList _modules;

        /// <summary>
        /// Handles to bCwTuneLogEnabled and bCwLocalResetShapePth in module CwInterfaceData of
        /// T_ROB1, set in _ConnectToController. Either stays null if that lookup throws before
        /// reaching it.
        /// </summary>
        private ABB.Robotics.Controllers.RapidDomain.RapidData _rdLogEnabled; // 添加命名空间
        private ABB.Robotics.Controllers.RapidDomain.RapidData _rdResetPathMem; // 添加命名空间

        /// <summary>
        /// SetUp sets this to false. Any change of radio button, task or module selection sets it
        /// to true. Read it through ScopeChanged.
        /// </summary>
        private bool _bScopeChanged = false;

        /// <summary>
        /// Module text saved at the start of _GetModules, so the same module can be selected again
        /// after the list is rebuilt.
        /// </summary>
        private string _lastMod = string.Empty;

        /// <summary>
        /// Cached copy of bCwTuneLogEnabled, updated only by _IsLogEnabled.
        /// </summary>
        private bool _bLogEnabled = false;

        private System.ComponentModel.IContainer components;
        #endregion

        /// <summary>
        /// View_TuneSetting 类的构造函数。
        /// </summary>
        public View_TuneSetting()
        {
            // InitializeComponent() 调用目前是必需的，因为 VS TService.NET Designer 要求它。
            InitializeComponent();

            // Order matters. The controls must exist before _InitResources relabels them, and
            // before _GetAllTask replaces the two fixed designer entries in cb_Task with task
            // names read from the controller.
            _InitResources();
            _ConnectToController();
            _GetAllTask();
        }
        /// <summary>
        /// Each event is removed before its source is disposed, so callbacks from the controller
        /// cannot reach a disposed view. The IsDisposed guard makes a second call do nothing.
        /// base.Dispose runs in finally even if cleanup throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed)
            {
                try
                {
                    if (disposing)
                    {

                        // Removes the ProgramChanged subscription made in _ConnectToController. In
                        // .NET, removing a delegate that was never added has no effect, so this is
                        // harmless when the connection failed.
                        SDKWrapper.MotionTask.ProgramChanged -= new ABB.Robotics.Controllers.RapidDomain.ProgramChangedEventHandler(MotionTask_ProgramChanged);

                        if (tl_Scope != null)
                        {
                            tl_Scope.Dispose();
                            tl_Scope = null;
                        }

                        if (GP_Scope != null)
                        {
                            GP_Scope.Dispose();
                            GP_Scope = null;
                        }

                        if (menuItem_Log != null)
                        {
                            menuItem_Log.Click -= new EventHandler(menuItem_LogClear_Click);
                            menuItem_Log.Dispose();
                            menuItem_Log = null;
                        }

                        if (menuItem_Cancel != null)
                        {
                            menuItem_Cancel.Click -= new EventHandler(menuItem_Cancel_Click);
                            menuItem_Cancel.Dispose();
                            menuItem_Cancel = null;
                        }

                        if (menuItem_Reset != null)
                        {
                            menuItem_Reset.Click -= new EventHandler(menuItem_Reset_Click);
                            menuItem_Reset.Dispose();
                            menuItem_Reset = null;
                        }
                        if (_rdLogEnabled != null)
                        {
                            _rdLogEnabled.ValueChanged -= new ABB.Robotics.Controllers.RapidDomain.DataValueChangedEventHandler(_rdLogEnabled_ValueChanged);
                            _rdLogEnabled.Dispose();
                            _rdLogEnabled = null;
                        }

                        if (_rdResetPathMem != null)
                        {
                            _rdResetPathMem.Dispose();
                            _rdResetPathMem = null;
                        }

                        if (cb_Module != null)
                        {
                            cb_Module.SelectedIndexChanged -= new EventHandler(cb_Module_SelectedIndexChanged);
                            cb_Module.Dispose();
                            cb_Module = null;
                        }

                        if (menuItem_OK != null)
                        {
                            menuItem_OK.Click -= new EventHandler(menuItem_OK_Click);
                            menuItem_OK.Dispose();
                            menuItem_OK = null;
                        }


                        if (cb_Task != null)
                        {
                            cb_Task.SelectedIndexChanged -= new EventHandler(cb_Task_SelectedIndexChanged);
                            cb_Task.Dispose();
                            cb_Task = null;
                        }

                        // Both lists hold only strings, so clearing and dropping them is all the
                        // cleanup they need.
                        if ( _modules != null)
                        {
                             _modules.Clear();
                             _modules = null;
                        }

                        if (_tasks != null)
                        {
                            _tasks.Clear();
                            _tasks = null;
                        }

                        if (rd_Module != null)
                        {
                            rd_Module.CheckedChanged -= new EventHandler(rd_CheckedChanged);
                            rd_Module.Dispose();
                            rd_Module = null;
                        }

                        if (rd_Task != null)
                        {
                            rd_Task.CheckedChanged -= new EventHandler(rd_CheckedChanged);
                            rd_Task.Dispose();
                            rd_Task = null;
                        }

                        FileSysHandle.Dispose();

                        if (components != null)
                        {
                            components.Dispose();
                        }
                    }

                }
                finally
                { // call the base classes Dispose routine
                    base.Dispose(disposing);
                }
            }
        }

        #region Generated Code...
        /// <summary>
        /// 设计者支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.GP_Scope = new ABB.Robotics.Tps.Windows.Forms.GroupBox();
            this.cb_Module = new ABB.Robotics.Tps.Windows.Forms.ComboBox();
            this.cb_Task = new ABB.Robotics.Tps.Windows.Forms.ComboBox();
            this.rd_Module = new ABB.Robotics.Tps.Windows.Forms.RadioButton();
            this.rd_Task = new ABB.Robotics.Tps.Windows.Forms.RadioButton();
            this.tl_Scope = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.menuItem_OK = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
            this.menuItem_Log = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
            this.menuItem_Cancel = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
            this.menuItem_Reset = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
            this.GP_Scope.SuspendLayout();
            this.SuspendLayout();
            // 
            // GP_Scope
            // 
            this.GP_Scope.Controls.Add(this.cb_Module);
            this.GP_Scope.Controls.Add(this.cb_Task);
            this.GP_Scope.Controls.Add(this.rd_Module);
            this.GP_Scope.Controls.Add(this.rd_Task);
            this.GP_Scope.Controls.Add(this.tl_Scope);
            this.GP_Scope.HorizontalAlign = ABB.Robotics.Tps.Windows.Forms.HorAlign.Left;
            this.GP_Scope.LineStyle = ABB.Robotics.Tps.Windows.Forms.LineStyle.FourSides;
            this.GP_Scope.Location = new System.Drawing.Point(70, 40);
            this.GP_Scope.Name = "GP_Scope";
            this.GP_Scope.Size = new System.Drawing.Size(500, 141);
            this.GP_Scope.Title = "Scope";
            this.GP_Scope.VerticalAlign = ABB.Robotics.Tps.Windows.Forms.VerAlign.Top;
            // 
            // cb_Module
            // 
            this.cb_Module.Enabled = false;
            this.cb_Module.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font11b;
            this.cb_Module.Location = new System.Drawing.Point(134, 99);
            this.cb_Module.Size = new System.Drawing.Size(352, 30);
            this.cb_Module.TabIndex = 5;
            this.cb_Module.Text = "";
            this.cb_Module.SelectedIndexChanged += new System.EventHandler(this.cb_Module_SelectedIndexChanged);
            // 
            // cb_Task
            // 
            this.cb_Task.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font11b;
            this.cb_Task.Items.Add("T_ROB1");
            this.cb_Task.Items.Add("tProcContR1");
            this.cb_Task.Location = new System.Drawing.Point(134, 59);
            this.cb_Task.SelectedIndex = 0;
            this.cb_Task.SelectedItem = "T_ROB1";
            this.cb_Task.Size = new System.Drawing.Size(352, 30);
            this.cb_Task.TabIndex = 4;
            this.cb_Task.Text = "T_ROB1";
            this.cb_Task.SelectedIndexChanged += new System.EventHandler(this.cb_Task_SelectedIndexChanged);
            // 
            // rd_Module
            // 
            this.rd_Module.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font11b;
            this.rd_Module.Location = new System.Drawing.Point(8, 99);
            this.rd_Module.Size = new System.Drawing.Size(120, 30);
            this.rd_Module.TabIndex = 3;
            this.rd_Module.Text = "Module:";
            this.rd_Module.CheckedChanged += new System.EventHandler(this.rd_CheckedChanged);
            // 
            // rd_Task
            // 
            this.rd_Task.Checked = true;
            this.rd_Task.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font11b;
            this.rd_Task.Location = new System.Drawing.Point(8, 59);
            this.rd_Task.Size = new System.Drawing.Size(120, 30);
            this.rd_Task.TabIndex = 2;
            this.rd_Task.Text = "Task:";
            this.rd_Task.CheckedChanged += new System.EventHandler(this.rd_CheckedChanged);
            // 
            // tl_Scope
            // 
            this.tl_Scope.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tl_Scope.Location = new System.Drawing.Point(9, 20);
            this.tl_Scope.Size = new System.Drawing.Size(477, 24);
            this.tl_Scope.TabIndex = 1;
            this.tl_Scope.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tl_Scope.Title = "";
            // 
            // menuItem_OK
            // 
            this.menuItem_OK.Checked = false;
            this.menuItem_OK.DockToRight = true;
            this.menuItem_OK.Enabled = true;
            this.menuItem_OK.Image = null;
            this.menuItem_OK.ImageSelected = null;
            this.menuItem_OK.Index = 2;
            this.menuItem_OK.Pressed = false;
            this.menuItem_OK.Text = "OK";
            this.menuItem_OK.Toggle = false;
            this.menuItem_OK.Width = 128;
            this.menuItem_OK.Click += new System.EventHandler(this.menuItem_OK_Click);
            // 
            // menuItem_Log
            // 
            this.menuItem_Log.Checked = false;
            this.menuItem_Log.DockToRight = false;
            this.menuItem_Log.Enabled = true;
            this.menuItem_Log.Image = null;
            this.menuItem_Log.ImageSelected = null;
            this.menuItem_Log.Index = 0;
            this.menuItem_Log.Pressed = false;
            this.menuItem_Log.Toggle = false;
            this.menuItem_Log.Width = 128;
            this.menuItem_Log.Click += new System.EventHandler(this.menuItem_LogClear_Click);
            // 
            // menuItem_Cancel
            // 
            this.menuItem_Cancel.Checked = false;
            this.menuItem_Cancel.DockToRight = true;
            this.menuItem_Cancel.Enabled = true;
            this.menuItem_Cancel.Image = null;
            this.menuItem_Cancel.ImageSelected = null;
            this.menuItem_Cancel.Index = 3;
            this.menuItem_Cancel.Pressed = false;
            this.menuItem_Cancel.Toggle = false;
            this.menuItem_Cancel.Width = 128;
            this.menuItem_Cancel.Click += new System.EventHandler(this.menuItem_Cancel_Click);
            // 
            // menuItem_Reset
            // 
            this.menuItem_Reset.Checked = false;
            this.menuItem_Reset.DockToRight = false;
            this.menuItem_Reset.Enabled = true;
            this.menuItem_Reset.Image = null;
            this.menuItem_Reset.ImageSelected = null;
            this.menuItem_Reset.Index = 1;
            this.menuItem_Reset.Pressed = false;
            this.menuItem_Reset.Toggle = false;
            this.menuItem_Reset.Width = 128;
            this.menuItem_Reset.Click += new System.EventHandler(this.menuItem_Reset_Click);
            // 
            // View_TuneSetting
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.GP_Scope);
            this.MainMenu.MenuItems.Add(this.menuItem_Log);
            this.MainMenu.MenuItems.Add(this.menuItem_Reset);
            this.MainMenu.MenuItems.Add(this.menuItem_OK);
            this.MainMenu.MenuItems.Add(this.menuItem_Cancel);
            this.Size = new System.Drawing.Size(640, 390);
            this.Text = "Settings";
            this.Controls.SetChildIndex(this.GP_Scope, 0);
            this.GP_Scope.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// 程序是否修改
        /// </summary>
        public bool ScopeChanged
        {
            // Stays true even if the user switched back to the selection SetUp showed, because no
            // handler ever resets it.
            get { return _bScopeChanged; }
        }

        /// <summary>
        /// 初始化资源字符串
        /// </summary>
        private void _InitResources()
        {
            // Form
            Text = GRM.TpsRM.GetString("TXT_MENU_SETTINGS");
            // MenuCLEAR LOG
            menuItem_Log.Text = GRM.TpsRM.GetString("TXT_MENU_CLEARLOG");
            // Reset shape path memory
            menuItem_Reset.Text = GRM.TpsRM.GetString("TXT_MENU_RESETPATHMEM");
            // OK
            menuItem_OK.Text = GRM.TpsRM.GetString("TXT_MENU_OK");
            // CANCEL
            menuItem_Cancel.Text = GRM.TpsRM.GetString("TXT_MENU_CANCEL");
            // Scope
            GP_Scope.Title = GRM.TpsRM.GetString("TXT_TUNE_SET_SCOPE");
            // Module
            rd_Module.Text = GRM.TpsRM.GetString("TXT_TUNE_SET_MODULE");
            // Task
            rd_Task.Text = GRM.TpsRM.GetString("TXT_TUNE_SET_TASK");
        }

        /// <summary>
        /// 连接控制器
        /// </summary>
        private void _ConnectToController()
        {
            // Any exception is logged and shown, and the later steps are skipped. For example, if
            // bCwTuneLogEnabled cannot be found, neither _rdResetPathMem nor the ProgramChanged
            // subscription gets set up.
            try
            {
                _rdLogEnabled = SDKWrapper.GetController().Rapid.GetTask(SDKWrapper.T_ROB1).GetRapidData("CwInterfaceData", "bCwTuneLogEnabled");  
                 
                if (_rdLogEnabled != null)
                {
                   // Keeps _bLogEnabled in step with the variable whenever it changes on the
                   // controller.
                   _rdLogEnabled.ValueChanged += new ABB.Robotics.Controllers.RapidDomain.DataValueChangedEventHandler(_rdLogEnabled_ValueChanged);
                }

                _rdResetPathMem = SDKWrapper.GetController().Rapid.GetTask(SDKWrapper.T_ROB1).GetRapidData("CwInterfaceData", "bCwLocalResetShapePth");
                
                // Rebuilds the module list whenever the motion task's program changes, so modules
                // that were loaded or unloaded appear or disappear.
                SDKWrapper.MotionTask.ProgramChanged += new ABB.Robotics.Controllers.RapidDomain.ProgramChangedEventHandler(MotionTask_ProgramChanged);
            }
            catch (ABB.Robotics.GeneralException ex)
            {
                FPDebug.WriteToLog("GeneralException with _ConnectToController", DebugLevel.General);
                GRM.ShowExceptionMsg(this, "_ConnectToController() " + ex.Message);
            }
            catch (Exception ex)
            {
                FPDebug.WriteToLog("SystemException with _ConnectToController", DebugLevel.General);
                GRM.ShowExceptionMsg(this, "_ConnectToController() " + ex.Message);
            }

        }

        private void _rdLogEnabled_ValueChanged(object sender, ABB.Robotics.Controllers.RapidDomain.DataValueChangedEventArgs e)
        {
            // Only refreshes the cached flag. No control on this view displays it.
            _IsLogEnabled();
        }

        /// <summary>
        /// 开启关闭日志文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItem_switch_Click(object sender, EventArgs e)
        {
            // Toggling is refused while RAPID runs. _IsRunning has already shown the warning.
            if (_IsRunning() == true)
                return;

            try
            {
                // The value is read, refilled from text and assigned back through Value. The
                // comparison ignores case, so "TRUE" becomes false and any other text becomes
                // true.
                ABB.Robotics.Controllers.RapidDomain.IRapidData rdValue = _rdLogEnabled.Value;

                if (rdValue.ToString().ToLower() == "true")
                {
                    rdValue.FillFromString("false");
                }
                else
                {
                    rdValue.FillFromString("true");
                }

                _rdLogEnabled.Value = rdValue;
            }
            catch (ABB.Robotics.GeneralException ex)
            {
                FPDebug.WriteToLog("GeneralException with write bCwTuneLogEnabled", DebugLevel.General);
                GRM.ShowExceptionMsg(this, "_ConnectToController() " + ex.Message);
            }
            catch (Exception ex)
            {
                FPDebug.WriteToLog("SystemException with write bCwTuneLogEnabled", DebugLevel.General);
                GRM.ShowExceptionMsg(this, "_ConnectToController() " + ex.Message);
            }
        }

        /// <summary>
        /// Reset shape pathmem
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItem_Reset_Click(object sender, EventArgs e)
        {
            // Resetting is refused while RAPID runs, exactly as in the other writing commands.
            if (_IsRunning() == true)
                return;

            try
            {
                ABB.Robotics.Controllers.RapidDomain.IRapidData rdValue = _rdResetPathMem.Value;
                // Only true is ever written here. Pressing again while the flag is already true
                // writes true again.
                rdValue.FillFromString("true");
                _rdResetPathMem.Value = rdValue;
            }
            catch (ABB.Robotics.GeneralException ex)
            {
                FPDebug.WriteToLog("GeneralException with write bCwLocalResetShapePth", DebugLevel.General);
                GRM.ShowExceptionMsg(this, "_ConnectToController() " + ex.Message);
            }
            catch (Exception ex)
            {
                FPDebug.WriteToLog("SystemException with write bCwLocalResetShapePth", DebugLevel.General);
                GRM.ShowExceptionMsg(this, "_ConnectToController() " + ex.Message);
            }
        }

        /// <summary>
        /// 日志信息是否开启
        /// </summary>
        private void _IsLogEnabled()
        {
            try
            {
                // Null when _ConnectToController failed. In that case _bLogEnabled keeps its
                // previous value.
                if (_rdLogEnabled != null)
                {
                    ABB.Robotics.Controllers.RapidDomain.IRapidData rdValue = _rdLogEnabled.Value;
                    // Compared as lowercase text. Anything other than "true" counts as false.
                    if (rdValue.ToString().ToLower() == "true")
                    {
                        _bLogEnabled = true;
                    }
                    else
                    {
                        _bLogEnabled = false;
                    }
                }

            }
            catch (ABB.Robotics.GeneralException ex)
            {
                FPDebug.WriteToLog("GeneralException with read bCwTuneLogEnabled", DebugLevel.General);
                GRM.ShowExceptionMsg(this, "GeneralException with read bCwTuneLogEnabled " + ex.Message);
            }
            catch (Exception ex)
            {
                FPDebug.WriteToLog("SystemException with read bCwTuneLogEnabled", DebugLevel.General);
                GRM.ShowExceptionMsg(this, "SystemException with read bCwTuneLogEnabled " + ex.Message);
            }
        }

        /// <summary>
        /// 获取所有程序任务类：程序任务
        /// </summary>
        private void _GetAllTask()
        {
            // Created on first use and cleared on every call, so calling this again does not
            // duplicate names.
            if (_tasks == null)
            {
                _tasks = new ArrayList();
            }
            _tasks.Clear();   

            // Clearing the items also drops the designer's fixed entries T_ROB1 and tProcContR1.
            // The list then holds only what the controller reports.
            cb_Task.Items.Clear();

            RapidDomainLib.Task[] tasks = null;

            try
            {
                tasks = SDKWrapper.GetController().Rapid.GetTasks();
                foreach (RapidDomainLib.Task task in tasks)
                {
                    // Only tasks of type Normal are listed. Tasks of any other type are skipped.
                    if (task.TaskType == RapidDomainLib.TaskType.Normal)
                    {
                        _tasks.Add(task.Name);
                        cb_Task.Items.Add(task.Name);
                    }
                }
            }
            catch (ABB.Robotics.GeneralException ex)
            {
                FPDebug.WriteToLog("Exception with _GetAllTask ", DebugLevel.General);
                GRM.ShowExceptionMsg(this, "_GetAllTask" + ex.Message);
            }
            catch (Exception ex)
            {
                FPDebug.WriteToLog("Exception with _GetAllTask ", DebugLevel.General);
                 GRM.ShowExceptionMsg(this, "_GetAllTask" + ex.Message);
            }
            finally
            {
                // Each Task returned by GetTasks is disposed in finally, even if the loop threw
                // partway through, so no handle is left open.
                if (tasks != null)
                {
                    foreach (RapidDomainLib.Task task in tasks)
                        task.Dispose();
                    tasks = null;
                }
            }
        }

        /// <summary>
        /// 获取系统模块： 根据任务名获取相应模块
        /// </summary>
        /// <param name="tName"></param>
        private void _GetModules(string tName)
        {
            // Saved before the items are cleared, so the previous choice can survive the rebuild
            // below.
            _lastMod = cb_Module.Text;

             if (_modules == null)
            {
                _modules = new ArrayList();
            }

            cb_Module.Items.Clear();   

            RapidDomainLib.Task task = null;
            RapidDomainLib.Module[] modlist = null;
            try
            {
                task = SDKWrapper.GetController().Rapid.GetTask(tName);
                if (task !=  null)
                {
                    modlist = task.GetModules();

                    foreach (RapidDomainLib.Module mod in modlist)
                    {
                        // Only Program modules are listed. System modules are left out.
                        if (mod.ModuleType == RapidDomainLib.ModuleType.Program)
                        {
                            _modules.Add(mod.Name);
                            cb_Module.Items.Add(mod.Name);
                        }
                    }

                    // The previous module is matched ignoring case, and Text is then set to the
                    // saved spelling. Example: if the saved value is "Cut1" and the new list holds
                    // "CUT1", Text becomes "Cut1". If the list holds only "Cut2", nothing is
                    // selected. An empty saved value selects the first item.
                    if (cb_Module.Items.Count > 0)
                    {
                        if (_lastMod.Length > 0)
                        {
                            for (int i = 0; i < cb_Module.Items.Count;i++ )
                            {
                                if (_lastMod.ToLower() == cb_Module.Items[i].ToString().ToLower())
                                {
                                    cb_Module.Text = _lastMod;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            cb_Module.SelectedIndex = 0;
                        }
                    }
                    }
            }
            catch (ABB.Robotics.GeneralException ex)
            {
                FPDebug.WriteToLog("Exception with _GetModules " + tName, DebugLevel.General);
                GRM.ShowExceptionMsg(this, tName + " _GetModules " + ex.Message);
            }
            catch (Exception ex)
            {
                FPDebug.WriteToLog("Exception with _GetModules " +  tName, DebugLevel.General);
                GRM.ShowExceptionMsg(this, tName + " _GetModules " + ex.Message);
            }
            finally
            {
                // The modules are disposed before the task they came from, whether or not an
                // exception was raised.
                if (modlist != null)
                {
                    foreach (RapidDomainLib.Module mod in modlist)
                        mod.Dispose();
                    modlist = null;
                }
                if (task != null)
                {
                    task.Dispose();
                    task = null;
                }
            }
        }

        /// <summary>
        /// 清除HOME文件夹下日志档
        /// </summary>
        private void _ClearHomeLogFile()
        {
            string home = SDKWrapper.FileSystem.GetEnvironmentVariableValue("HOME");
            string sFile = "ilcTuning_0.log";
            string mFile = "ilcTuning_1.log";
            string lFile = "ilcTuning_2.log";
            string pgmFile = "CuttingHMI.log";

            string undesFile = string.Empty;

            // Each removal has its own try, so one failure does not stop the rest. Failed names
            // are joined with ", " and shown once at the end. For example, if the first and third
            // removals fail, the message ends with "ilcTuning_0.log, ilcTuning_2.log". Only
            // GeneralException is caught; any other exception leaves the method.
            try
            {
                if (SDKWrapper.FileSystem.Exists(sFile))
                {
                    SDKWrapper.FileSystem.RemoveFile(sFile);
                }
            }
            catch (ABB.Robotics.GeneralException)
            {
                undesFile = undesFile + sFile;
            }

            try
            {
                if (SDKWrapper.FileSystem.Exists(mFile))
                {
                    SDKWrapper.FileSystem.RemoveFile(mFile);
                }
            }
            catch (ABB.Robotics.GeneralException)
            {
                // A separator is added only when a name is already in the list, so the text never
                // starts with ", ".
                if (undesFile.Length <= 0)
                {
                    undesFile = undesFile + mFile;
                }
                else
                {
                    undesFile = undesFile + ", " + mFile;
                }
            }

            try
            {
                if (SDKWrapper.FileSystem.Exists(lFile))
                {
                    SDKWrapper.FileSystem.RemoveFile(lFile);
                }
            }
            catch (ABB.Robotics.GeneralException)
            {
                if (undesFile.Length <= 0)
                {
                    undesFile = undesFile + lFile;
                }
                else
                {
                    undesFile = undesFile + ", " + lFile;
                }
            }

            try
            {
                if (SDKWrapper.FileSystem.Exists(pgmFile))
                {
                    SDKWrapper.FileSystem.RemoveFile(pgmFile);
                }
            }
            catch (ABB.Robotics.GeneralException)
            {
                if (undesFile.Length <= 0)
                {
                    undesFile = undesFile + pgmFile;
                }
                else
                {
                    undesFile = undesFile + ", " + pgmFile;
                }
            }

            if (undesFile.Length > 0)
            {
                GRM.ShowExceptionMsg(this, GRM.TpsRM.GetString("TXT_CLEARLOG_HOME") + " " + undesFile);
            }
        }

        /// <summary>
        /// 清除TEMP文件夹下日志文件夹
        /// </summary>
        private void _ClearTempLogFolder()
        {
            // When SDKWrapper.IsVirtualFP() returns true, the TEMP folders are left alone and
            // nothing is reported.
            if (SDKWrapper.IsVirtualFP())
            {
                return;
            }
            string temp = SDKWrapper.FileSystem.GetEnvironmentVariableValue("TEMP");
            // Folder paths are TEMP plus "/CwTune_" or "/CwFrcL_" followed by the name in
            // SDKWrapper.T_ROB1. Failure messages show the names without the leading slash.
            string tunNm = "/CwTune_" + SDKWrapper.T_ROB1;
            string frclNm = "/CwFrcL_" + SDKWrapper.T_ROB1;

            string undesFile = string.Empty;

            try
            {
                if (SDKWrapper.FileSystem.Exists(temp + tunNm))
                {
                    SDKWrapper.FileSystem.RemoveDirectory(temp + tunNm);
                }
            }
            catch (ABB.Robotics.GeneralException)
            {
                undesFile = undesFile + "CwTune_" +  SDKWrapper.T_ROB1;
            }

            try
            {
                if (SDKWrapper.FileSystem.Exists(temp + frclNm))
                {
                    SDKWrapper.FileSystem.RemoveDirectory(temp + frclNm);
                }
            }
            catch (ABB.Robotics.GeneralException)
            {
                if (undesFile.Length <= 0)
                {
                    undesFile = undesFile + "CwFrcL_" + SDKWrapper.T_ROB1;
                }
                else
                {
                    undesFile = undesFile + ", CwFrcL_" + SDKWrapper.T_ROB1;
                }
            }

            if (undesFile.Length > 0)
            {
                GRM.ShowExceptionMsg(this, GRM.TpsRM.GetString("TXT_CLEARLOG_TEMP") + " " + undesFile);
            }
        }

        /// <summary>
        /// 判断模块是否存在
        /// </summary>
        /// <param name="mod">模块名，绝对要求小写</param>
        /// <returns>true ，存在， false ，不存在</returns>
        private bool _IsModExist(string mod)
        {
            // An empty module list means no module can match.
            if (cb_Module.Items.Count <= 0)
                return false;

            for (int i = 0; i < cb_Module.Items.Count; i++)
            {
                // Each item is trimmed and lowercased, but mod is not. Callers must pass mod
                // already trimmed and lowercased, as SetUp does.
                string sMod = cb_Module.Items[i].ToString().Trim().ToLower();
                if (mod == sMod)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断是否程序运行着
        /// </summary>
        /// <returns></returns>
        private bool _IsRunning()
        {
            // Checks the overall RAPID execution status, not that of one task. The warning is
            // shown here, so callers only need to return.
            if(SDKWrapper.GetController().Rapid.ExecutionStatus  == ABB.Robotics.Controllers.RapidDomain.ExecutionStatus.Running)
            {
                GRM.ShowWarningMsg(this, GRM.TpsRM.GetString("TXT_PGMRUNNING"));
                return true;
            }
            return false;
        }

        /// <summary>
        /// 设置界面主要信息
        /// </summary>
        public void SetUp()
        {
            // Owner calls this to load the stored settings into the controls. The change flag is
            // reset first, so only later user actions count as changes.
            _bScopeChanged = false;

            cb_Task.Text = SDKWrapper.SettingTaskName;

            // Modules are loaded only when a task name is stored. With an empty name, cb_Module
            // keeps whatever items it had before.
            if (SDKWrapper.SettingTaskName.Length > 0)
            {
                _GetModules(SDKWrapper.SettingTaskName);
            }

            string modName = SDKWrapper.SettingModuleName;

            if (modName.Length > 0) //是模块
            {
                // A stored module that is no longer in the task falls back to task scope and
                // clears the stored module name. This branch returns before _IsLogEnabled runs.
                if (!_IsModExist(modName.Trim().ToLower()))
                {
                    rd_Module.Checked = false;
                    cb_Module.Enabled = false;
                    tl_Scope.Text = SDKWrapper.SettingTaskName;
                    SDKWrapper.SettingModuleName = string.Empty; 
                    return;
                }
                else
                {
                    rd_Module.Checked = true;
                    cb_Module.Enabled = true;
                    cb_Module.Text = modName;
                    tl_Scope.Text = SDKWrapper.SettingTaskName + "/" + modName;
                }
            }
            else //是任务
            {
                // Task scope. Both the combo text and the label show the stored task name.
                rd_Task.Checked = true;
                cb_Task.Enabled = true;
                cb_Task.Text = SDKWrapper.SettingTaskName;
                tl_Scope.Text = SDKWrapper.SettingTaskName;
            }

            _IsLogEnabled();
        }

        #region EventHandler...
        void MotionTask_ProgramChanged(object sender, System.EventArgs e)
        {
            // ProgramChanged can arrive off the UI thread. The call is posted again with
            // BeginInvoke, and that posted call runs on the UI thread, where InvokeRequired is
            // false, so the module refresh below runs there.
            if (this.InvokeRequired)
            {
                EventHandler d = new EventHandler(MotionTask_ProgramChanged);

                object[] paras = new object[2];
                paras[0] = sender;
                paras[1] = e;
                this.BeginInvoke(d, paras);
                return;
            }

            // Skips the refresh while the view is not placed in a parent.
            if (this.Parent == null)
                return;

            _GetModules(cb_Task.Text);
        }
        
        /// <summary>
        /// 取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItem_Cancel_Click(object sender, EventArgs e)
        {
            CloseMe();
        }

        /// <summary>
        /// OK按扭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItem_OK_Click(object sender, EventArgs e)
        {
            if (_IsRunning() == true)
                return;

            // Both settings are stored before the module check below. In task scope the stored
            // module name is empty.
            SDKWrapper.SettingTaskName = cb_Task.Text;
            SDKWrapper.SettingModuleName = rd_Module.Checked ? cb_Module.Text : string.Empty;

            // Reads cb_Module.Text in either scope, so the view closes only when some module text
            // is shown.
            if (cb_Module.Text.Trim().Length <= 0)
            {
                GRM.ShowWarningMsg(this, GRM.TpsRM.GetString("TXT_WARNMSG_NOMOD"));
                return;
            }

            CloseMe();
        }

        /// <summary>
        /// 清楚日志文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItem_LogClear_Click(object sender, EventArgs e)
        {
            // Clears HOME files first, then the TEMP folders. Each step reports its own failures
            // in a separate message.
            _ClearHomeLogFile();
            _ClearTempLogFolder();
        }



        private void rd_CheckedChanged(object sender, EventArgs e)
        {
            // In module scope the label reads task/module, for example "T_ROB1/MainModule". In
            // task scope it shows only the task name.
            if (rd_Module.Checked)
            {
                cb_Task.Enabled = false;
                cb_Module.Enabled = true;
                tl_Scope.Text = cb_Task.Text + "/" + cb_Module.Text;
            }
            else if (rd_Task.Checked)
            {
                cb_Module.Enabled = false;
                cb_Task.Enabled = true;
                tl_Scope.Text = cb_Task.Text;
            }
            _bScopeChanged = true;
        }

        private void cb_Task_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Label shows the task name first. _GetModules then rebuilds cb_Module for the newly
            // selected task.
            tl_Scope.Text = cb_Task.Text;
            _bScopeChanged = true;

            _GetModules(cb_Task.Text);
        }

        private void cb_Module_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Label format depends on the radio button: "task/module" only when module scope is
            // checked.
            if (rd_Module.Checked)
            {
                tl_Scope.Text = cb_Task.Text + "/" + cb_Module.Text;
            }
            else
            {
                tl_Scope.Text = cb_Task.Text;
            }
            _bScopeChanged = true;
        }
        #endregion
    }
}
