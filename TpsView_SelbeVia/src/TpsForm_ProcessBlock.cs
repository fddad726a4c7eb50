/*
 * Shows and edits a bit-flag word held in the RAPID variable CW_State of module CwInterfaceData,
 * in the task named by SDKWrapper.T_ROB1. Each flag group has a button and a text box: laser/gas,
 * process, friction tuning and ILC. The constructor builds the controls, sets resource texts and
 * subscribes to value changes. SetUp then disables OK and Apply and paints the current bits. Each
 * button handler first checks the controller mode, then calls a _Set*Mode method that changes bits
 * in the cached _CW_Mode and repaints only the affected indicators. Apply or OK writes _CW_Mode
 * back as one Num, and any value change on the controller re-reads it and repaints all indicators.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using ABB.Robotics.Tps.Windows.Forms;
using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.RapidDomain;

namespace TpsView_SelbeVia
{
    /// <summary>
    /// Form for blocking and releasing the cutting states.
    /// </summary>
    public class TpsForm_ProcessBlock : TpsForm
    {
        /// <summary>
        /// Toolbar items. SetUp disables Apply and OK, and they are enabled again only by a
        /// successful toggle, so they show whether a change is pending.
        /// </summary>
        private MenuItem menuItem_Cancel;
        private MenuItem menuItem_Apply;
        private MenuItem menuItem_OK;
        private TpsLabel tpsLabel_Desc;
        private TpsLabel tpsLabel_SmallDesc;
        private GroupBox groupBox_Line;
        /// <summary>
        /// The four state buttons carry no text. Their look comes entirely from the images set by
        /// the _Link* methods.
        /// </summary>
        private Button button_deviceState;
        private Button button_ProcessState;
        private Button button_FricState;
        private Button button_ILC;
        /// <summary>
        /// The text boxes under the buttons start with designer texts, which are replaced by
        /// resource strings each time the matching indicator is repainted.
        /// </summary>
        private TextBox textBox_deviceState;
        private TextBox textBox_Process;
        private TextBox textBox_Fric;
        private TextBox textBox_ILC;
        private PictureBox pictureBox_Link;
        private CheckBox checkBox_AllRobots;
        /// <summary>
        /// Stays null if _ConnectRapidData fails. The lazy read in each _Set*Mode method then
        /// throws inside its try, the error is shown, and _CW_Mode stays negative, so no toggle is
        /// recorded.
        /// </summary>
        private RapidData _rdCW_State;
        /// <summary>
        /// True while the laser/gas bit is set, or after enabling laser/gas also set the process
        /// bit. While it is true, toggling laser/gas or process also changes the other bit.
        /// </summary>
        private bool _bLink;
        /// <summary>
        /// -1 means CW_State has not been read yet. Each _Set*Mode method checks for a negative
        /// value and reads the controller first, so the first toggle works on the stored bits and
        /// not on -1.
        /// </summary>
        private int _CW_Mode = -1;

        /// <summary>
        /// Set by any toggle and cleared after a successful Apply. OK writes to the controller only
        /// when it is set, so an untouched form closes without a write.
        /// </summary>
        private bool _bCWModeChange;


        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The constructor does not read CW_State. The first paint of the bits happens in SetUp or
        /// on the first ValueChanged event.
        /// </summary>
        public TpsForm_ProcessBlock()
            : base()
        {
            // The order matters. The controls must exist before _InitResources sets their texts
            // and _ConnectRapidData subscribes the handler that updates them.
            InitializeComponent();

            _InitResources();

            // A failed lookup shows its error from inside the constructor, and construction still
            // completes with _rdCW_State null.
            _ConnectRapidData();
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Guards against disposing twice. Event handlers are removed before each control or
            // data object is disposed, so no callback reaches a disposed control.
            if (!IsDisposed)
            {
                try
                {
                    if (disposing)
                    {
                        // Each field is set to null after Dispose, so its null check turns a
                        // repeated pass into a no-op.
                        if (pictureBox_Link != null)
                        {
                            pictureBox_Link.Dispose();
                            pictureBox_Link = null;
                        }
                        if (groupBox_Line != null)
                        {
                            groupBox_Line.Dispose();
                            groupBox_Line = null;
                        }
                        if (checkBox_AllRobots != null)
                        {
                            checkBox_AllRobots.Dispose();
                            checkBox_AllRobots = null;
                        }
                        
                        // tpsLabel text
                        if (tpsLabel_Desc != null)
                        {
                            tpsLabel_Desc.Dispose();
                            tpsLabel_Desc = null;
                        }
                        if (tpsLabel_SmallDesc != null)
                        {
                            tpsLabel_SmallDesc.Dispose();
                            tpsLabel_SmallDesc = null;
                        }

                        //Textbox
                        if (textBox_deviceState != null)
                        {
                            textBox_deviceState.Dispose();
                            textBox_deviceState = null;
                        }
                        if (textBox_Fric != null)
                        {
                            textBox_Fric.Dispose();
                            textBox_Fric = null;
                        }
                        if (textBox_ILC != null)
                        {
                            textBox_ILC.Dispose();
                            textBox_ILC = null;
                        }
                        if (textBox_Process != null)
                        {
                            textBox_Process.Dispose();
                            textBox_Process = null;
                        }
                        

                        //RapidData
                        if (_rdCW_State != null)
                        {
                            // The subscription must be removed before Dispose, or a value change
                            // from the controller could call _LinkCWModeWithUI on a form that is
                            // already gone.
                            _rdCW_State.ValueChanged -= new DataValueChangedEventHandler(_rdCW_State_ValueChanged);
                            _rdCW_State.Dispose();
                            _rdCW_State = null;
                        }

                        // Button
                        if (button_ILC != null)
                        {
                            // The RAPID subscription is removed before the buttons and menu items,
                            // so no controller callback can arrive while the controls are being
                            // torn down.
                            button_ILC.Click -= new System.EventHandler(button_ILC_Click);
                            button_ILC.Dispose();
                            button_ILC = null;
                        }
                        if (button_FricState != null)
                        {
                            button_FricState.Click -= new System.EventHandler(button_FricState_Click);
                            button_FricState.Dispose();
                            button_FricState = null;
                        }
                        if (button_deviceState != null)
                        {
                            button_deviceState.Click -= new System.EventHandler(button_deviceState_Click);
                            button_deviceState.Dispose();
                            button_deviceState = null;
                        }
                        if (button_ProcessState != null)
                        {
                            button_ProcessState.Click -= new System.EventHandler(button_ProcessState_Click);
                            button_ProcessState.Dispose();
                            button_ProcessState = null;
                        }
                        // Toolbar
                        if (menuItem_OK != null)
                        {
                            menuItem_OK.Click -= new System.EventHandler(menuItem_OK_Click);
                            menuItem_OK.Dispose();
                            menuItem_OK = null;
                        }
                        if (menuItem_Apply != null)
                        {
                            menuItem_Apply.Click -= new System.EventHandler(menuItem_Apply_Click);
                            menuItem_Apply.Dispose();
                            menuItem_Apply = null;
                        }
                        if (menuItem_Cancel != null)
                        {
                            menuItem_Cancel.Click -= new System.EventHandler(menuItem_Cancel_Click);
                            menuItem_Cancel.Dispose();
                            menuItem_Cancel = null;
                        }

                        if (components != null)
                        {
                            components.Dispose();
                        }
                    }
                }
                finally
                {
                    // Runs even if one of the disposals above throws, so the base form is always
                    // released.
                    base.Dispose(disposing);
                }
            }
        }



        #region designer

        /// <summary>
        /// Lays out the four 72x72 buttons at x 70, 212, 354 and 496, 142 pixels apart, with their
        /// text boxes below and the link picture between the first two buttons. The menu items are
        /// added as Apply, OK, Cancel, matching their Index values 0, 1 and 2.
        /// </summary>
        private void InitializeComponent()
        {
            ABB.Robotics.Tps.Windows.Forms.StateObject dictionary1 = new ABB.Robotics.Tps.Windows.Forms.StateObject(0);
            ABB.Robotics.Tps.Windows.Forms.StateObject dictionary2 = new ABB.Robotics.Tps.Windows.Forms.StateObject(1);
            ABB.Robotics.Tps.Windows.Forms.StateObject dictionary3 = new ABB.Robotics.Tps.Windows.Forms.StateObject(2);
            this.menuItem_Cancel = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
            this.tpsLabel_Desc = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel_SmallDesc = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.button_deviceState = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.button_ProcessState = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.button_FricState = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.button_ILC = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.textBox_deviceState = new ABB.Robotics.Tps.Windows.Forms.TextBox();
            this.textBox_Process = new ABB.Robotics.Tps.Windows.Forms.TextBox();
            this.textBox_Fric = new ABB.Robotics.Tps.Windows.Forms.TextBox();
            this.textBox_ILC = new ABB.Robotics.Tps.Windows.Forms.TextBox();
            this.pictureBox_Link = new ABB.Robotics.Tps.Windows.Forms.PictureBox();
            this.groupBox_Line = new ABB.Robotics.Tps.Windows.Forms.GroupBox();
            this.checkBox_AllRobots = new ABB.Robotics.Tps.Windows.Forms.CheckBox();
            this.menuItem_Apply = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
            this.menuItem_OK = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // menuItem_Cancel
            // 
            this.menuItem_Cancel.Checked = false;
            this.menuItem_Cancel.DockToRight = true;
            this.menuItem_Cancel.Enabled = true;
            this.menuItem_Cancel.Image = null;
            this.menuItem_Cancel.ImageSelected = null;
            this.menuItem_Cancel.Index = 2;
            this.menuItem_Cancel.Pressed = false;
            this.menuItem_Cancel.Toggle = false;
            this.menuItem_Cancel.Width = 128;
            this.menuItem_Cancel.Click += new System.EventHandler(this.menuItem_Cancel_Click);
            // 
            // tpsLabel_Desc
            // 
            this.tpsLabel_Desc.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel_Desc.Location = new System.Drawing.Point(0, 30);
            this.tpsLabel_Desc.Size = new System.Drawing.Size(640, 24);
            this.tpsLabel_Desc.TabIndex = 2;
            this.tpsLabel_Desc.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_Desc.Title = "tpsLabel1";
            // 
            // tpsLabel_SmallDesc
            // 
            this.tpsLabel_SmallDesc.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font10b;
            this.tpsLabel_SmallDesc.Location = new System.Drawing.Point(0, 92);
            this.tpsLabel_SmallDesc.Size = new System.Drawing.Size(640, 24);
            this.tpsLabel_SmallDesc.TabIndex = 3;
            this.tpsLabel_SmallDesc.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_SmallDesc.Title = "tpsLabel1";
            // 
            // button_deviceState
            // 
            this.button_deviceState.AllowMultipleStates = true;
            this.button_deviceState.BackColor = System.Drawing.SystemColors.Control;
            this.button_deviceState.BackgroundImage = null;
            this.button_deviceState.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.button_deviceState.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.button_deviceState.Image = null;
            this.button_deviceState.Location = new System.Drawing.Point(70, 140);
            this.button_deviceState.Size = new System.Drawing.Size(72, 72);
            dictionary1.Add("Image", null);
            dictionary2.Add("Image", null);
            dictionary3.Add("Image", null);
            this.button_deviceState.States.Add(dictionary1);
            this.button_deviceState.States.Add(dictionary2);
            this.button_deviceState.States.Add(dictionary3);
            this.button_deviceState.TabIndex = 4;
            this.button_deviceState.Text = "";
            this.button_deviceState.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.MiddleCenter;
            this.button_deviceState.Click += new System.EventHandler(this.button_deviceState_Click);
            // 
            // button_ProcessState
            // 
            this.button_ProcessState.BackColor = System.Drawing.SystemColors.Control;
            this.button_ProcessState.BackgroundImage = null;
            this.button_ProcessState.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.button_ProcessState.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.button_ProcessState.Image = null;
            this.button_ProcessState.Location = new System.Drawing.Point(212, 140);
            this.button_ProcessState.Size = new System.Drawing.Size(72, 72);
            this.button_ProcessState.TabIndex = 5;
            this.button_ProcessState.Text = "";
            this.button_ProcessState.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.MiddleCenter;
            this.button_ProcessState.Click += new System.EventHandler(this.button_ProcessState_Click);
            // 
            // button_FricState
            // 
            this.button_FricState.BackColor = System.Drawing.SystemColors.Control;
            this.button_FricState.BackgroundImage = null;
            this.button_FricState.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.button_FricState.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.button_FricState.Image = null;
            this.button_FricState.Location = new System.Drawing.Point(354, 140);
            this.button_FricState.Size = new System.Drawing.Size(72, 72);
            this.button_FricState.TabIndex = 6;
            this.button_FricState.Text = "";
            this.button_FricState.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.MiddleCenter;
            this.button_FricState.Click += new System.EventHandler(this.button_FricState_Click);
            // 
            // button_ILC
            // 
            this.button_ILC.BackColor = System.Drawing.SystemColors.Control;
            this.button_ILC.BackgroundImage = null;
            this.button_ILC.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.button_ILC.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.button_ILC.Image = null;
            this.button_ILC.Location = new System.Drawing.Point(496, 140);
            this.button_ILC.Size = new System.Drawing.Size(72, 72);
            this.button_ILC.TabIndex = 7;
            this.button_ILC.Text = "";
            this.button_ILC.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.MiddleCenter;
            this.button_ILC.Click += new System.EventHandler(this.button_ILC_Click);
            // 
            // textBox_deviceState
            // 
            this.textBox_deviceState.CaretVisible = false;
            this.textBox_deviceState.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.textBox_deviceState.Location = new System.Drawing.Point(56, 220);
            this.textBox_deviceState.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.textBox_deviceState.SelectionLength = 0;
            this.textBox_deviceState.SelectionStart = 0;
            this.textBox_deviceState.SelectionVisible = false;
            this.textBox_deviceState.Size = new System.Drawing.Size(100, 66);
            this.textBox_deviceState.TabIndex = 8;
            this.textBox_deviceState.Text = "Cutting Laser/Gas Active";
            this.textBox_deviceState.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.textBox_deviceState.WordWrap = true;
            // 
            // textBox_Process
            // 
            this.textBox_Process.CaretVisible = false;
            this.textBox_Process.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.textBox_Process.Location = new System.Drawing.Point(198, 220);
            this.textBox_Process.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.textBox_Process.SelectionLength = 0;
            this.textBox_Process.SelectionStart = 0;
            this.textBox_Process.SelectionVisible = false;
            this.textBox_Process.Size = new System.Drawing.Size(100, 66);
            this.textBox_Process.TabIndex = 9;
            this.textBox_Process.Text = "Process control Active";
            this.textBox_Process.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.textBox_Process.WordWrap = true;
            // 
            // textBox_Fric
            // 
            this.textBox_Fric.CaretVisible = false;
            this.textBox_Fric.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.textBox_Fric.Location = new System.Drawing.Point(340, 220);
            this.textBox_Fric.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.textBox_Fric.SelectionLength = 0;
            this.textBox_Fric.SelectionStart = 0;
            this.textBox_Fric.SelectionVisible = false;
            this.textBox_Fric.Size = new System.Drawing.Size(100, 66);
            this.textBox_Fric.TabIndex = 10;
            this.textBox_Fric.Text = "Auto Fric tuning Active";
            this.textBox_Fric.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.textBox_Fric.WordWrap = true;
            // 
            // textBox_ILC
            // 
            this.textBox_ILC.CaretVisible = false;
            this.textBox_ILC.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.textBox_ILC.Location = new System.Drawing.Point(482, 220);
            this.textBox_ILC.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.textBox_ILC.SelectionLength = 0;
            this.textBox_ILC.SelectionStart = 0;
            this.textBox_ILC.SelectionVisible = false;
            this.textBox_ILC.Size = new System.Drawing.Size(100, 66);
            this.textBox_ILC.TabIndex = 11;
            this.textBox_ILC.Text = "ILC tuning Init";
            this.textBox_ILC.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.textBox_ILC.WordWrap = true;
            // 
            // pictureBox_Link
            // 
            this.pictureBox_Link.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.pictureBox_Link.Image = null;
            this.pictureBox_Link.Location = new System.Drawing.Point(158, 160);
            this.pictureBox_Link.Size = new System.Drawing.Size(32, 32);
            this.pictureBox_Link.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.pictureBox_Link.TabIndex = 12;
            // 
            // groupBox_Line
            // 
            this.groupBox_Line.HorizontalAlign = ABB.Robotics.Tps.Windows.Forms.HorAlign.Left;
            this.groupBox_Line.LineStyle = ABB.Robotics.Tps.Windows.Forms.LineStyle.Line1;
            this.groupBox_Line.Location = new System.Drawing.Point(0, 120);
            this.groupBox_Line.Name = "groupBox_Line";
            this.groupBox_Line.Size = new System.Drawing.Size(640, 2);
            this.groupBox_Line.Title = "";
            this.groupBox_Line.VerticalAlign = ABB.Robotics.Tps.Windows.Forms.VerAlign.Middle;
            // 
            // checkBox_AllRobots
            // 
            this.checkBox_AllRobots.Enabled = false;
            this.checkBox_AllRobots.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.checkBox_AllRobots.Location = new System.Drawing.Point(70, 305);
            this.checkBox_AllRobots.Size = new System.Drawing.Size(500, 36);
            this.checkBox_AllRobots.TabIndex = 14;
            this.checkBox_AllRobots.Text = "Use this blocking configuration for all cutting robots";
            this.checkBox_AllRobots.Visible = false;
            // 
            // menuItem_Apply
            // 
            this.menuItem_Apply.Checked = false;
            this.menuItem_Apply.DockToRight = true;
            this.menuItem_Apply.Enabled = true;
            this.menuItem_Apply.Image = null;
            this.menuItem_Apply.ImageSelected = null;
            this.menuItem_Apply.Index = 0;
            this.menuItem_Apply.Pressed = false;
            this.menuItem_Apply.Toggle = false;
            this.menuItem_Apply.Width = 128;
            this.menuItem_Apply.Click += new System.EventHandler(this.menuItem_Apply_Click);
            // 
            // menuItem_OK
            // 
            this.menuItem_OK.Checked = false;
            this.menuItem_OK.DockToRight = true;
            this.menuItem_OK.Enabled = true;
            this.menuItem_OK.Image = null;
            this.menuItem_OK.ImageSelected = null;
            this.menuItem_OK.Index = 1;
            this.menuItem_OK.Pressed = false;
            this.menuItem_OK.Toggle = false;
            this.menuItem_OK.Width = 128;
            this.menuItem_OK.Click += new System.EventHandler(this.menuItem_OK_Click);
            // 
            // TpsForm_ProcessBlock
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.checkBox_AllRobots);
            this.Controls.Add(this.pictureBox_Link);
            this.Controls.Add(this.textBox_ILC);
            this.Controls.Add(this.textBox_Fric);
            this.Controls.Add(this.textBox_Process);
            this.Controls.Add(this.textBox_deviceState);
            this.Controls.Add(this.button_ILC);
            this.Controls.Add(this.button_FricState);
            this.Controls.Add(this.button_ProcessState);
            this.Controls.Add(this.button_deviceState);
            this.Controls.Add(this.tpsLabel_SmallDesc);
            this.Controls.Add(this.tpsLabel_Desc);
            this.Controls.Add(this.groupBox_Line);
            this.MainMenu.MenuItems.Add(this.menuItem_Apply);
            this.MainMenu.MenuItems.Add(this.menuItem_OK);
            this.MainMenu.MenuItems.Add(this.menuItem_Cancel);
            this.Size = new System.Drawing.Size(640, 390);
            this.Text = "State blocking";
            this.Controls.SetChildIndex(this.groupBox_Line, 0);
            this.Controls.SetChildIndex(this.tpsLabel_Desc, 0);
            this.Controls.SetChildIndex(this.tpsLabel_SmallDesc, 0);
            this.Controls.SetChildIndex(this.button_deviceState, 0);
            this.Controls.SetChildIndex(this.button_ProcessState, 0);
            this.Controls.SetChildIndex(this.button_FricState, 0);
            this.Controls.SetChildIndex(this.button_ILC, 0);
            this.Controls.SetChildIndex(this.textBox_deviceState, 0);
            this.Controls.SetChildIndex(this.textBox_Process, 0);
            this.Controls.SetChildIndex(this.textBox_Fric, 0);
            this.Controls.SetChildIndex(this.textBox_ILC, 0);
            this.Controls.SetChildIndex(this.pictureBox_Link, 0);
            this.Controls.SetChildIndex(this.checkBox_AllRobots, 0);
            this.ResumeLayout(false);

        }
        #endregion



        /// <summary>
        /// Every button handler follows the same steps: mode check, bit change, then marking the
        /// change as pending and enabling OK and Apply.
        /// </summary>
        private void button_deviceState_Click(object sender, System.EventArgs e)
        {
            // A toggle is refused before any bits change. This keeps the local mode word the same
            // as the controller while writing is not allowed.
            if (_IsAutoOrRunning())
                return;

            _SetLaserGasMode();
            // The _Set*Mode methods return nothing, so a mode that is still negative is their only
            // sign that the first read failed. In that case nothing is marked as pending.
            if (_CW_Mode < 0)
                return;
            _bCWModeChange = true;
            // Enabling both items lets OK write and close, or lets Apply write and keep the form
            // open.
            menuItem_OK.Enabled = true;
            menuItem_Apply.Enabled = true;
        }

        /// <summary>
        /// The process toggle also moves the laser/gas bit while _bLink is true. Otherwise only the
        /// process bit changes.
        /// </summary>
        private void button_ProcessState_Click(object sender, System.EventArgs e)
        {
            if (_IsAutoOrRunning())
                return;

            _SetProcessMode();
            if (_CW_Mode < 0)
                return;
            _bCWModeChange = true;
            menuItem_OK.Enabled = true;
            menuItem_Apply.Enabled = true;
        }

        /// <summary>
        /// Only the friction-tuning bit changes. This toggle has no link to any other flag.
        /// </summary>
        private void button_FricState_Click(object sender, System.EventArgs e)
        {
            if (_IsAutoOrRunning())
                return;

            _SetFricTuneMode();
            if (_CW_Mode < 0)
                return;
            _bCWModeChange = true;
            menuItem_OK.Enabled = true;
            menuItem_Apply.Enabled = true;
        }

        /// <summary>
        /// Each press moves ILC one step through its three-state cycle.
        /// </summary>
        private void button_ILC_Click(object sender, System.EventArgs e)
        {
            if (_IsAutoOrRunning())
                return;

            _SetILCMode();
            if (_CW_Mode < 0)
                return;
            _bCWModeChange = true;
            menuItem_OK.Enabled = true;
            menuItem_Apply.Enabled = true;
        }

        /// <summary>
        /// With a pending change, OK writes and then closes the form. Without one it just closes.
        /// </summary>
        private void menuItem_OK_Click(object sender, System.EventArgs e)
        {
            // With nothing pending, OK closes at once without checking the controller mode.
            if (!_bCWModeChange)
            {
                CloseMe();
                return;
            }
            else
            {
                // The mode check is repeated at write time because the controller may have left
                // manual mode, or a program may have started, since the last toggle.
                if (_IsAutoOrRunning())
                    return;
                else
                {
                    try
                    {
                        // OK writes the full mode word at once. If the write fails, the error is
                        // shown and the form still closes, and the local change is lost.
                        _rdCW_State.Value = new Num(_CW_Mode);
                    }
                    catch (ABB.Robotics.GeneralException ex)
                    {
                        string sText = GRM.TpsRM.GetString("TXT_ERRMSG_READCWMODE");
                        FPDebug.WriteToLog(sText, DebugLevel.RapidGet);
                        GRM.ShowExceptionMsg(this, (sText + ex.Message));
                    }
                    catch (Exception ex)
                    {
                        string sText = GRM.TpsRM.GetString("TXT_ERRMSG_READCWMODE");
                        FPDebug.WriteToLog(sText, DebugLevel.RapidGet);
                        GRM.ShowExceptionMsg(this, (sText + ex.Message));
                    }
                }
            }
           
            // Reached after a successful write and after a failed one. Only a refused mode check
            // returns early and keeps the form open with the change still pending.
            CloseMe();
        }
        /// <summary>
        /// Writes the pending mode word and keeps the form open, so the operator can go on
        /// toggling.
        /// </summary>
        private void menuItem_Apply_Click(object sender, System.EventArgs e)
        {
            // Apply does nothing when nothing has changed. The menu item is also disabled in that
            // state.
            if (!_bCWModeChange)
            {
                return;
            }
            else
            {
                // A refused mode check leaves the change pending and both menu items enabled, so
                // Apply can be pressed again later.
                if (_IsAutoOrRunning())
                    return;
                else
                {
                    try
                    {
                        // The pending flag and the menu items are reset only after a successful
                        // write. After a failure the change stays pending, so it can be tried
                        // again.
                        _rdCW_State.Value = new Num(_CW_Mode);
                        _bCWModeChange = false;
                        menuItem_OK.Enabled = false;
                        menuItem_Apply.Enabled = false;
                    }
                    catch (ABB.Robotics.GeneralException ex)
                    {
                        string sText = GRM.TpsRM.GetString("TXT_ERRMSG_READCWMODE");
                        FPDebug.WriteToLog(sText, DebugLevel.RapidGet);
                        GRM.ShowExceptionMsg(this, (sText + ex.Message));
                    }
                    catch (Exception ex)
                    {
                        string sText = GRM.TpsRM.GetString("TXT_ERRMSG_READCWMODE");
                        FPDebug.WriteToLog(sText, DebugLevel.RapidGet);
                        GRM.ShowExceptionMsg(this, (sText + ex.Message));
                    }
                }
            }
        }

        /// <summary>
        /// Cancel closes without writing. The controller keeps its value, and local toggles in
        /// _CW_Mode are dropped with the form.
        /// </summary>
        private void menuItem_Cancel_Click(object sender, System.EventArgs e)
        {
            CloseMe();
        }






        /// <summary>
        /// Controller events can arrive on a thread other than the UI thread. In that case the
        /// handler posts itself to the UI thread with the same sender and arguments, and the second
        /// call repaints.
        /// </summary>
        private void _rdCW_State_ValueChanged(object sender, DataValueChangedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                // BeginInvoke does not wait for the UI thread, so the event thread returns at
                // once.
                this.BeginInvoke(new DataValueChangedEventHandler(this._rdCW_State_ValueChanged), new object[] { sender, e });
                return;
            }
            _LinkCWModeWithUI();
        }


        /// <summary>
        /// _Connect RapidData CW_State;
        /// </summary>
        private void _ConnectRapidData()
        {
            try
            {
                // The lookup can throw if the task, module or variable does not exist. The catch
                // below then leaves _rdCW_State null, as it is when the lookup returns null.
                _rdCW_State = SDKWrapper.GetController().Rapid.GetTask(SDKWrapper.T_ROB1).GetRapidData("CwInterfaceData", "CW_State");
                if (_rdCW_State != null)
                {
                    // The subscription keeps the form in step with writes from RAPID or from
                    // another client. It is removed again in Dispose.
                    _rdCW_State.ValueChanged += new DataValueChangedEventHandler(_rdCW_State_ValueChanged);
                }
            }
            catch (ABB.Robotics.GeneralException ex)
            {
                string sText = GRM.TpsRM.GetString("TXT_ERRMSG_READCWMODE");
                FPDebug.WriteToLog(sText, DebugLevel.RapidGet);
                GRM.ShowExceptionMsg(this, (sText + ": " + ex.Message));
            }
            catch (Exception ex)
            {
                string sText = GRM.TpsRM.GetString("TXT_ERRMSG_READCWMODE");
                FPDebug.WriteToLog(sText, DebugLevel.RapidGet);
                GRM.ShowExceptionMsg(this, (sText + ": " + ex.Message));
            }

        }

        /// <summary>
        /// Paints the friction-tuning indicator from one bit of cwmode. It only reads the argument
        /// and changes no field.
        /// </summary>
        private void _LinkFricState(int cwmode)
        {
            if ((cwmode & GRM._CW_FRIC_TUNE) > 0)
            {
                button_FricState.Image = GRM.GetEmbeddedImage("Fric72X72up_A.png");
                textBox_Fric.Text = GRM.TpsRM.GetString("TXT_BLOCK_FRICACTIVE");
            }
            else
            {
                button_FricState.Image = GRM.GetEmbeddedImage("Fric72X72up_DeA.png");
                textBox_Fric.Text = GRM.TpsRM.GetString("TXT_BLOCK_FRICDEACTIVE");
            }

        }

        private void _LinkILCState(int cwmode)
        {
            // Init is checked before continue, so if both bits are set the button shows init.
            if ((cwmode & GRM._CW_ILC_INIT) > 0)
            {
                button_ILC.Image = GRM.GetEmbeddedImage("ILC72X72up_A.png");
                textBox_ILC.Text = GRM.TpsRM.GetString("TXT_BLOCK_ILCINIT");
            }
            else if ((cwmode & GRM._CW_ILC_CONT) > 0)
            {
                // Continue has its own image. Neither ILC bit set shows the inactive image and
                // text.
                button_ILC.Image = GRM.GetEmbeddedImage("ILC72X72up_Cont.png");
                textBox_ILC.Text = GRM.TpsRM.GetString("TXT_BLOCK_ILCCONTINUE");
            }
            else
            {
                button_ILC.Image = GRM.GetEmbeddedImage("ILC72X72up_DeA.png");
                textBox_ILC.Text = GRM.TpsRM.GetString("TXT_BLOCK_ILCDEACTIVE");
            }
        }

        private void _LinkLaserState(int cwmode)
        {
            // The link picture and _bLink follow the laser/gas bit each time the UI is refreshed
            // from the value. A controller-side change therefore resets the linking behaviour as
            // well.
            if ((cwmode & GRM._CW_LASERGAS) > 0)
            {
                button_deviceState.Image = GRM.GetEmbeddedImage("Device72X72up_A.png");
                textBox_deviceState.Text = GRM.TpsRM.GetString("TXT_BLOCK_LASERACTIVE");
                pictureBox_Link.Visible = true;
                _bLink = true;
            }
            else
            {
                button_deviceState.Image = GRM.GetEmbeddedImage("Device72X72up_DeA.png");
                textBox_deviceState.Text = GRM.TpsRM.GetString("TXT_BLOCK_LASERDEACTIVE");
                pictureBox_Link.Visible = false;
                _bLink = false;
            }
        }

        /// <summary>
        /// The process indicator depends only on the process bit. Unlike _LinkLaserState, it leaves
        /// _bLink alone.
        /// </summary>
        private void _LinkProcessState(int cwmode)
        {
            if ((cwmode & GRM._CW_Process) > 0)
            {
                button_ProcessState.Image = GRM.GetEmbeddedImage("Process72X72up_A.png");
                textBox_Process.Text = GRM.TpsRM.GetString("TXT_BLOCK_PROCESSACTIVE");
            }
            else
            {
                button_ProcessState.Image = GRM.GetEmbeddedImage("Process72X72up_DeA.png");
                textBox_Process.Text = GRM.TpsRM.GetString("TXT_BLOCK_PROCESSDEACTIVE");
            }
        }


        private void _LinkCWModeWithUI()
        {
            // A null value here means _ConnectRapidData failed or found no variable. The form then
            // shows an error and keeps its designer defaults.
            if (_rdCW_State == null)
            {
                // Only SetUp can reach this branch, because no ValueChanged handler is subscribed
                // when the variable is missing.
                GRM.ShowErrorMsg(this, GRM.TpsRM.GetString("TXT_ERRMSG_WRONGCW"));
            }
            else
            {

                try
                {
                    // The RAPID num is parsed from its string form and rounded, so a value such as
                    // 5.0 becomes 5 before the bit tests. A value that is not numeric throws here
                    // and leaves _CW_Mode unchanged.
                    _CW_Mode = (int)Math.Round(Convert.ToDouble(_rdCW_State.Value.ToString()), 0);
                    // All four indicators are redrawn from the same snapshot of _CW_Mode. This
                    // also discards any local edits that have not been written yet, whenever the
                    // controller value changes.
                    _LinkLaserState(_CW_Mode);
                    _LinkProcessState(_CW_Mode);
                    _LinkFricState(_CW_Mode);
                    _LinkILCState(_CW_Mode);

                }
                catch (ABB.Robotics.GeneralException ex)
                {
                    // A failed read or parse leaves all four indicators showing what they showed
                    // before.
                    string sText = GRM.TpsRM.GetString("TXT_ERRMSG_READCWMODE");
                    FPDebug.WriteToLog(sText, DebugLevel.RapidGet);
                    GRM.ShowExceptionMsg(this, (sText + ex.Message));
                }
                catch (Exception ex)
                {
                    string sText = GRM.TpsRM.GetString("TXT_ERRMSG_READCWMODE");
                    FPDebug.WriteToLog(sText, DebugLevel.RapidGet);
                    GRM.ShowExceptionMsg(this, (sText + ex.Message));
                }
            }
        }



        /// <summary>
        /// CW_State for Fric tune
        /// </summary>
        private void _SetFricTuneMode()
        {
            // The lazy read sits in its own try. The bit change below runs only after the check
            // that the read produced a mode.
            try
            {
                if (_CW_Mode < 0)
                    _CW_Mode = (int)Math.Round(Convert.ToDouble(_rdCW_State.Value.ToString()), 0);

            }
            catch (ABB.Robotics.GeneralException ex)
            {
                string sText = GRM.TpsRM.GetString("TXT_ERRMSG_READCWMODE");
                FPDebug.WriteToLog(sText, DebugLevel.RapidGet);
                GRM.ShowExceptionMsg(this, (sText + ex.Message));
            }
            catch (Exception ex)
            {
                string sText = GRM.TpsRM.GetString("TXT_ERRMSG_READCWMODE");
                FPDebug.WriteToLog(sText, DebugLevel.RapidGet);
                GRM.ShowExceptionMsg(this, (sText + ex.Message));
            }

            // After a failed read _CW_Mode is still -1. The method returns without touching any
            // bit, and the caller sees the negative value.
            if (_CW_Mode < 0)
                return;
            // If the friction flag were 4, a mode of 3 would become 7, and a second press would
            // bring it back to 3.
            int cwtemp = _CW_Mode;


            // Toggling by adding or subtracting the flag is correct only because the bit test
            // comes first. Adding a flag that is already set would carry into the next bit.
            if ((cwtemp & GRM._CW_FRIC_TUNE) > 0)
            {
                cwtemp -= (GRM._CW_FRIC_TUNE);
            }
            else
            {
                cwtemp += (GRM._CW_FRIC_TUNE);
            }
            // Only the friction indicator is repainted, since no other bit has moved.
            _CW_Mode = cwtemp;
            _LinkFricState(cwtemp);

        }

        /// <summary>
        /// CW_State for ILC
        /// </summary>
        private void _SetILCMode()
        {
            // Unlike the other _Set*Mode methods, the whole toggle sits inside the try. A failed
            // read goes straight to the catch, and no bit changes.
            try
            {
                if (_CW_Mode < 0)
                    _CW_Mode = (int)Math.Round(Convert.ToDouble(_rdCW_State.Value.ToString()), 0);

                // ILC cycles through three states on each press: off, then init, then continue,
                // then off. Init wins over continue. If both bits are set, the first press clears
                // init and keeps continue.
                int cwtemp = _CW_Mode;
                // Going from init to continue adds the continue bit only if it is not already
                // present, so it is never added twice.
                if ((cwtemp & GRM._CW_ILC_INIT) > 0)//_CW_ILC_INIT
                {
                    cwtemp -= GRM._CW_ILC_INIT;
                    if ((cwtemp & GRM._CW_ILC_CONT) <= 0)
                        cwtemp += GRM._CW_ILC_CONT;

                }
                else if ((cwtemp & GRM._CW_ILC_CONT) > 0)// Cont mode, after init the ILC tuning, then adjust to cont mode.
                {
                    // Leaving continue also clears any init bit, so the cycle always returns to
                    // off with both ILC bits clear.
                    cwtemp -= GRM._CW_ILC_CONT;
                    if ((cwtemp & GRM._CW_ILC_INIT) > 0)
                        cwtemp -= GRM._CW_ILC_INIT;
                }
                else
                {
                    // If init were 8 and continue were 16, a mode of 3 would go to 11 (init), then
                    // 19 (continue), then back to 3 (off).
                    cwtemp += GRM._CW_ILC_INIT;
                }
                _CW_Mode = cwtemp;
                _LinkILCState(cwtemp);
            }
            catch (ABB.Robotics.GeneralException ex)
            {
                string sText = GRM.TpsRM.GetString("TXT_ERRMSG_READCWMODE");
                FPDebug.WriteToLog(sText, DebugLevel.RapidGet);
                GRM.ShowExceptionMsg(this, (sText + ex.Message));
            }
            catch (Exception ex)
            {
                string sText = GRM.TpsRM.GetString("TXT_ERRMSG_READCWMODE");
                FPDebug.WriteToLog(sText, DebugLevel.RapidGet);
                GRM.ShowExceptionMsg(this, (sText + ex.Message));
            }
        }
 
        /// <summary>
        /// ifBlockLink==True, LaserOn and process block; otherwise, LaserOn and process block are independent.
        /// </summary>
        private void _SetLaserGasMode()
        {
            // The lazy read is kept apart from the bit logic, so a read failure is reported here
            // and the toggle below is skipped.
            try
            {
                if (_CW_Mode < 0)
                    _CW_Mode = (int)Math.Round(Convert.ToDouble(_rdCW_State.Value.ToString()), 0);
                

            }
            catch (ABB.Robotics.GeneralException ex)
            {
                string sText = GRM.TpsRM.GetString("TXT_ERRMSG_READCWMODE");
                FPDebug.WriteToLog(sText, DebugLevel.RapidGet);
                GRM.ShowExceptionMsg(this, (sText + ex.Message));
            }
            catch (Exception ex)
            {
                string sText = GRM.TpsRM.GetString("TXT_ERRMSG_READCWMODE");
                FPDebug.WriteToLog(sText, DebugLevel.RapidGet);
                GRM.ShowExceptionMsg(this, (sText + ex.Message));
            }

            // Clearing laser/gas also clears process only while the two are linked. Setting
            // laser/gas always turns process on, so the laser never runs with process blocked.
            // Example with laser/gas = 1 and process = 2: a mode of 0 becomes 3.
            if (_CW_Mode < 0)
                return;
            int cwtemp = _CW_Mode;
            // If laser/gas were 1, process were 2 and _bLink were true, a mode of 3 would become
            // 0. With _bLink false it would become 2, leaving process on.
            if ((cwtemp & GRM._CW_LASERGAS) > 0)
            {
                cwtemp -= (GRM._CW_LASERGAS);
                if (_bLink)//link process
                {
                    if ((cwtemp & GRM._CW_Process) > 0)
                        cwtemp -= GRM._CW_Process;
                }
            }
            else
            {
                cwtemp += (GRM._CW_LASERGAS);
                // The link is set only when process was off before. If process was already on,
                // _bLink keeps its old value, and _LinkLaserState below sets it from the laser/gas
                // bit anyway.
                if ((cwtemp & GRM._CW_Process) <= 0)
                {
                    cwtemp += (GRM._CW_Process);
                    _bLink = true;
                }
            }
            _CW_Mode = cwtemp;
            // The process indicator is redrawn only when linked, because only then can this method
            // have changed the process bit.
            if (_bLink)
                _LinkProcessState(cwtemp);
            // _LinkLaserState runs last and sets _bLink from the new laser/gas bit. Clearing
            // laser/gas therefore always ends with _bLink false, and setting it always ends with
            // _bLink true.
            _LinkLaserState(cwtemp);
        }
        private void _SetProcessMode()
        {
            // The same lazy read as in the other toggles. A failure leaves _CW_Mode negative, and
            // the method returns before the bit logic.
            try
            {
                if (_CW_Mode < 0)
                    _CW_Mode = (int)Math.Round(Convert.ToDouble(_rdCW_State.Value.ToString()), 0);

            }
            catch (ABB.Robotics.GeneralException ex)
            {
                string sText = GRM.TpsRM.GetString("TXT_ERRMSG_READCWMODE");
                FPDebug.WriteToLog(sText, DebugLevel.RapidGet);
                GRM.ShowExceptionMsg(this, (sText + ex.Message));
            }
            catch (Exception ex)
            {
                string sText = GRM.TpsRM.GetString("TXT_ERRMSG_READCWMODE");
                FPDebug.WriteToLog(sText, DebugLevel.RapidGet);
                GRM.ShowExceptionMsg(this, (sText + ex.Message));
            }

            // When linked, process and laser/gas are switched on and off together. When not
            // linked, only the process bit changes.
            if (_CW_Mode < 0)
                return;
            int cwtemp = _CW_Mode;
            // If laser/gas were 1 and process were 2: when linked, 3 becomes 0 and 1 becomes 3.
            // When not linked, 0 becomes 2 and 2 becomes 0.
            if ((cwtemp & GRM._CW_Process) > 0)
            {
                cwtemp -= GRM._CW_Process;

                if (_bLink)//link laser
                {
                    if ((cwtemp & GRM._CW_LASERGAS) > 0)
                        cwtemp -= GRM._CW_LASERGAS;
                }
            }
            else
            {
                cwtemp += (GRM._CW_Process);
                if (_bLink)//link laser
                {
                    if ((cwtemp & GRM._CW_LASERGAS) <= 0)
                        cwtemp += (GRM._CW_LASERGAS);
                }
            }
            _CW_Mode = cwtemp;
            _LinkProcessState(cwtemp);
            // The laser indicator is repainted only when linked, so _bLink is left alone
            // otherwise. When linked and process was turned off, laser/gas went off too, and
            // _LinkLaserState clears _bLink.
            if (_bLink)
                _LinkLaserState(cwtemp);
        }


        /// <summary>
        /// Sets only the fixed texts and the link image. The state texts and button images come
        /// from the _Link* methods.
        /// </summary>
        private void _InitResources()
        {
            Text = GRM.TpsRM.GetString("TXT_BLOCK_TILTE");

            menuItem_Apply.Text = GRM.TpsRM.GetString("TXT_MENU_APPLY");
            menuItem_Cancel.Text = GRM.TpsRM.GetString("TXT_MENU_CANCEL");
            menuItem_OK.Text = GRM.TpsRM.GetString("TXT_MENU_OK");

            
            tpsLabel_Desc.Text = GRM.TpsRM.GetString("TXT_BLOCK_DESC");
            tpsLabel_SmallDesc.Text = GRM.TpsRM.GetString("TXT_BLOCK_SELDESC");

            // The link picture is loaded once here. After that, _LinkLaserState only shows or
            // hides it.
            pictureBox_Link.Image = GRM.GetEmbeddedImage("link.png");
        }

        /// <summary>
        /// Returns true, and warns the user, when the controller is in neither manual mode or when
        /// RAPID is running. Any other operating mode counts as automatic.
        /// </summary>
        private bool _IsAutoOrRunning()
        {
            if ((SDKWrapper.GetController().OperatingMode != ControllerOperatingMode.ManualFull)
               && (SDKWrapper.GetController().OperatingMode != ControllerOperatingMode.ManualReduced))
            {
                GRM.ShowWarningMsg(this, GRM.TpsRM.GetString("TXT_NOTMANUALMODE"));
                return true;
            }
            // The mode check comes first, so in automatic mode only that warning appears, even if
            // RAPID is also running.
            if (SDKWrapper.GetController().Rapid.ExecutionStatus == ExecutionStatus.Running)
            {
                GRM.ShowWarningMsg(this, GRM.TpsRM.GetString("TXT_PGMRUNNING"));
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Call this before showing the form. It disables OK and Apply until something is toggled
        /// and loads the current bits into the UI. It always returns true.
        /// </summary>
        public bool SetUp()
        {
            // If SetUp is called again on the same instance, this drops any toggle that was never
            // written.
            _bCWModeChange = false;
            menuItem_Apply.Enabled = false;
            menuItem_OK.Enabled = false;
            // This is normally the first read of CW_State. It sets _CW_Mode, so the _Set*Mode
            // methods skip their own read unless it failed.
            _LinkCWModeWithUI();

            return true;
        }


    }
}
