/*
 * Shows a five-line message with up to five answer buttons on the teach pendant for a RAPID
 * program, and writes the operator's choice into the RAPID variable UnicodeMsgBox.nUIAnswer of
 * task T_ROB1. Setup parses a bracketed, comma-separated command, looks up its second field in a
 * dictionary of localized texts, and splits that text on '/' into the five labels. The other
 * fields set the header and the button captions. While an answer is pending, the form listens to
 * the controller's ExecutionStatusChanged event. A button click, a Ready status or disposal ends
 * the wait, and each writes one answer code: "0" when setup succeeds, "1" to "5" per button, "6"
 * for no response and "7" when setup fails.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using System.Collections.Generic;

using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.ConfigurationDomain;
using ABB.Robotics.Controllers.FileSystemDomain;
using ABB.Robotics.Controllers.IOSystemDomain;
using ABB.Robotics.Controllers.MotionDomain;
using ABB.Robotics.Controllers.RapidDomain;
using ABB.Robotics.Controllers.EventLogDomain;
using String = System.String;

using ABB.Robotics.Tps.Windows.Forms;
using ABB.Robotics.Tps.Taf;

namespace TpsView_SelbeVia
{
    /// <summary>
    /// Summary description for UiMsgBox.
    /// </summary>
    public class UiMsgBox : TpsForm
    {
        private ABB.Robotics.Tps.Windows.Forms.MenuItem menuItem1;
        private ABB.Robotics.Tps.Windows.Forms.MenuItem menuItem2;
        private ABB.Robotics.Tps.Windows.Forms.MenuItem menuItem3;
        private ABB.Robotics.Tps.Windows.Forms.MenuItem menuItem4;
        private ABB.Robotics.Tps.Windows.Forms.MenuItem menuItem5;
        private TpsLabel tpsLabel1;
        private TpsLabel tpsLabel2;
        private TpsLabel tpsLabel3;
        private TpsLabel tpsLabel4;
        private TpsLabel tpsLabel5;
        private ABB.Robotics.Tps.Windows.Forms.PictureBox pictureBox1;
        private TpsLabel tpsLabel_Head;
        /// <summary>
        /// Maps the command keys GC_ACT1, GC_ACT2, LC_ACT1, LC_ACT2 and LC_ACT3 to localized texts
        /// of five '/'-separated lines. It is filled by the constructor, and filled again by
        /// _GetContentResource if it is still empty.
        /// </summary>
        private Dictionary<string, string> m_textList = new Dictionary<string, string>(); 
        /// <summary>
        /// True from a successful Setup until _HideMySelf runs; Dispose uses it to decide whether
        /// an answer is still owed to RAPID and a handler still needs removing.
        /// </summary>
        private bool bWaitingInput;

        #region Public Methods
        /**get one command string from controller and parse it
        call a method to fill in up to 5 buttons
        and head text, 5 prompt name lines */
        public bool Setup(string context)
        {
            bool bOK = _GetContentResource(context);
            if (bOK)
            {
                // Writing "0" before waiting overwrites any button code left from an earlier
                // display.
                _SetUiAnswer("0");
                bWaitingInput = true;
                // Each successful Setup adds one handler, and _HideMySelf removes one, so Setup
                // and hiding must stay paired.
                SDKWrapper.GetController().Rapid.ExecutionStatusChanged += new ExecutionStatusChangedEventHandler(Rapid_ExecutionStatusChanged);
            }
            else
            {
                // A parse failure reports "7" without subscribing or setting bWaitingInput, so the
                // form never waits in this case.
                _SetUiAnswer("7");
            }

            return bOK;
        }
        #endregion

        public UiMsgBox()
        {
            // InitializeComponent must run first because _InitResources assigns pictureBox1.Image.
            InitializeComponent();
            _InitResources();
            _FillAllResource();
        }

        #region destroy

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // Returns at once on a second Dispose, so "6" is not written twice.
            if (IsDisposed)
            {
                return;
            }

            try
            {
                if (disposing)
                {
                    // Disposal while an answer is pending writes "6" and detaches the status
                    // handler, so no event arrives at a disposed form.
                    if (bWaitingInput)
                    {
                        _SetUiAnswer("6");//no response, set internal error
                        SDKWrapper.GetController().Rapid.ExecutionStatusChanged -= new ExecutionStatusChangedEventHandler(Rapid_ExecutionStatusChanged);
                    }

                    // Each menu item has its Click handler detached before it is disposed and set
                    // to null, so later calls skip it.
                    if (menuItem1 != null)
                    {
                        menuItem1.Click -= new EventHandler(menuItem1_Click);
                        menuItem1.Dispose();
                        menuItem1 = null;
                    }
                    if (menuItem2 != null)
                    {
                        menuItem2.Click -= new EventHandler(menuItem2_Click);
                        menuItem2.Dispose();
                        menuItem2 = null;
                    }
                    if (menuItem3 != null)
                    {
                        menuItem3.Click -= new EventHandler(menuItem3_Click);
                        menuItem3.Dispose();
                        menuItem3 = null;
                    }
                    if (menuItem4 != null)
                    {
                        menuItem4.Click -= new EventHandler(menuItem4_Click);
                        menuItem4.Dispose();
                        menuItem4 = null;
                    }
                    if (menuItem5 != null)
                    {
                        menuItem5.Click -= new EventHandler(menuItem5_Click);
                        menuItem5.Dispose();
                        menuItem5 = null;
                    }

                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
            }
            finally
            {
                // Runs even if a cleanup step above throws, so the base form is always disposed.
                base.Dispose(disposing);
            }
        }
        #endregion destroy

        #region Designer generated code

        /// <summary>
        /// Lays out the five message labels at y = 100, 140, 180, 220 and 260, 40 pixels apart,
        /// with the header to the right of the 32x32 icon.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuItem1 = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
            this.menuItem2 = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
            this.menuItem3 = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
            this.menuItem4 = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
            this.menuItem5 = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
            this.tpsLabel1 = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel2 = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel3 = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel4 = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel5 = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.pictureBox1 = new ABB.Robotics.Tps.Windows.Forms.PictureBox();
            this.tpsLabel_Head = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.SuspendLayout();
            // 
            // menuItem1
            // 
            this.menuItem1.Checked = false;
            this.menuItem1.DockToRight = false;
            this.menuItem1.Enabled = true;
            this.menuItem1.Image = null;
            this.menuItem1.ImageSelected = null;
            this.menuItem1.Index = 0;
            this.menuItem1.Pressed = false;
            this.menuItem1.Toggle = false;
            this.menuItem1.Width = 128;
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Checked = false;
            this.menuItem2.DockToRight = false;
            this.menuItem2.Enabled = true;
            this.menuItem2.Image = null;
            this.menuItem2.ImageSelected = null;
            this.menuItem2.Index = 1;
            this.menuItem2.Pressed = false;
            this.menuItem2.Toggle = false;
            this.menuItem2.Width = 128;
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Checked = false;
            this.menuItem3.DockToRight = false;
            this.menuItem3.Enabled = true;
            this.menuItem3.Image = null;
            this.menuItem3.ImageSelected = null;
            this.menuItem3.Index = 2;
            this.menuItem3.Pressed = false;
            this.menuItem3.Toggle = false;
            this.menuItem3.Width = 128;
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Checked = false;
            this.menuItem4.DockToRight = false;
            this.menuItem4.Enabled = true;
            this.menuItem4.Image = null;
            this.menuItem4.ImageSelected = null;
            this.menuItem4.Index = 3;
            this.menuItem4.Pressed = false;
            this.menuItem4.Toggle = false;
            this.menuItem4.Width = 128;
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Checked = false;
            this.menuItem5.DockToRight = false;
            this.menuItem5.Enabled = true;
            this.menuItem5.Image = null;
            this.menuItem5.ImageSelected = null;
            this.menuItem5.Index = 4;
            this.menuItem5.Pressed = false;
            this.menuItem5.Toggle = false;
            this.menuItem5.Width = 128;
            this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
            // 
            // tpsLabel1
            // 
            this.tpsLabel1.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel1.Location = new System.Drawing.Point(20, 100);
            this.tpsLabel1.Size = new System.Drawing.Size(599, 24);
            this.tpsLabel1.TabIndex = 2;
            this.tpsLabel1.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel1.Title = "";
            // 
            // tpsLabel2
            // 
            this.tpsLabel2.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel2.Location = new System.Drawing.Point(20, 140);
            this.tpsLabel2.Size = new System.Drawing.Size(599, 24);
            this.tpsLabel2.TabIndex = 3;
            this.tpsLabel2.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel2.Title = "";
            // 
            // tpsLabel3
            // 
            this.tpsLabel3.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel3.Location = new System.Drawing.Point(20, 180);
            this.tpsLabel3.Size = new System.Drawing.Size(599, 24);
            this.tpsLabel3.TabIndex = 4;
            this.tpsLabel3.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel3.Title = "";
            // 
            // tpsLabel4
            // 
            this.tpsLabel4.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel4.Location = new System.Drawing.Point(20, 220);
            this.tpsLabel4.Size = new System.Drawing.Size(599, 24);
            this.tpsLabel4.TabIndex = 5;
            this.tpsLabel4.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel4.Title = "";
            // 
            // tpsLabel5
            // 
            this.tpsLabel5.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel5.Location = new System.Drawing.Point(20, 260);
            this.tpsLabel5.Size = new System.Drawing.Size(599, 24);
            this.tpsLabel5.TabIndex = 6;
            this.tpsLabel5.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel5.Title = "";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.pictureBox1.Image = null;
            this.pictureBox1.Location = new System.Drawing.Point(20, 43);
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.pictureBox1.TabIndex = 7;
            // 
            // tpsLabel_Head
            // 
            this.tpsLabel_Head.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel_Head.Location = new System.Drawing.Point(58, 43);
            this.tpsLabel_Head.Size = new System.Drawing.Size(561, 24);
            this.tpsLabel_Head.TabIndex = 8;
            this.tpsLabel_Head.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_Head.Title = "UIMessageBox Header";
            // 
            // UiMsgBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tpsLabel_Head);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.tpsLabel5);
            this.Controls.Add(this.tpsLabel4);
            this.Controls.Add(this.tpsLabel3);
            this.Controls.Add(this.tpsLabel2);
            this.Controls.Add(this.tpsLabel1);
            this.MainMenu.MenuItems.Add(this.menuItem1);
            this.MainMenu.MenuItems.Add(this.menuItem2);
            this.MainMenu.MenuItems.Add(this.menuItem3);
            this.MainMenu.MenuItems.Add(this.menuItem4);
            this.MainMenu.MenuItems.Add(this.menuItem5);
            this.Size = new System.Drawing.Size(640, 390);
            this.Text = "UIMessageBox";
            this.Controls.SetChildIndex(this.tpsLabel1, 0);
            this.Controls.SetChildIndex(this.tpsLabel2, 0);
            this.Controls.SetChildIndex(this.tpsLabel3, 0);
            this.Controls.SetChildIndex(this.tpsLabel4, 0);
            this.Controls.SetChildIndex(this.tpsLabel5, 0);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.tpsLabel_Head, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region Event Handler

        private void menuItem4_Click(object sender, EventArgs e)
        {
            // Each button writes its own 1-based position ("1" to "5") and then ends the wait.
            _SetUiAnswer("4");
            _HideMySelf();
        }

        private void menuItem3_Click(object sender, EventArgs e)
        {
            _SetUiAnswer("3");
            _HideMySelf();
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            _SetUiAnswer("2");
            _HideMySelf();
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            _SetUiAnswer("1");
            _HideMySelf();
        }

        private void menuItem5_Click(object sender, EventArgs e)
        {
            _SetUiAnswer("5");
            _HideMySelf();
        }
        #endregion

        //make it invisible and clear status données
        private void _HideMySelf()
        {
            // Hides the form instead of closing it. Clearing bWaitingInput stops Dispose from
            // later overwriting the chosen answer with "6".
            SendToBack();
            Visible = false;
            bWaitingInput = false;
            SDKWrapper.GetController().Rapid.ExecutionStatusChanged -= new ExecutionStatusChangedEventHandler(Rapid_ExecutionStatusChanged);
        }

        private void _InitResources()
        {
            try
            {
                // If the image cannot be loaded the icon stays empty and the form still opens.
                pictureBox1.Image = GRM.GetEmbeddedImage("MsgInformation32.GIF");
            }
            catch (Exception)
            {
            }
        }

        /** write answer to RAPID, let UiMsgBox wait
         * get writing right from pg & get answer & write to rapide
        */
        private void _SetUiAnswer(string answer)
        {
            RapidData rapiddata = null;
            try
            {
                // Reads the current value, fills it from the answer text and assigns it back;
                // FillFromString parses the text as the variable's RAPID value.
                rapiddata = SDKWrapper.GetController().Rapid.GetTask(SDKWrapper.T_ROB1).GetRapidData(new string[] { "UnicodeMsgBox", "nUIAnswer" });
                IRapidData value = rapiddata.Value;
                value.FillFromString(answer);
                rapiddata.Value = value;
            }
            catch (Exception exc)
            {
                // The error is shown and not rethrown, so callers such as the click handlers still
                // go on to hide the form.
                GRM.ShowExceptionMsg(this, "Error with set value nUIAnswer" + exc.Message);
            }
            finally
            {
                // The RapidData is disposed on every path, including after a failed read or write.
                if (rapiddata != null)
                {
                    rapiddata.Dispose();
                }

                rapiddata = null;
            }
        }

        /**parse the incoming string from RAPID
         convert key to value by getting local string from resource, then call _PassCommand
         to display*/
        private bool _GetContentResource(string content)
        {
            // An empty or all-whitespace command returns false, so Setup answers "7".
            if (content.Trim().Length <= 0)
            {
                return false;
            }
            string fullCommand = content.Trim();
            String[] commandPartByReplace;
            // Removes all leading '[' and trailing ']' characters, then splits on commas. For
            // example "[x,GC_ACT2,OK,Continue,Stop,,]" gives seven parts: x, GC_ACT2, OK,
            // Continue, Stop, "" and "". Part 0 is never read.
            String finalCommand = fullCommand.TrimEnd(']').TrimStart('[');
            commandPartByReplace = finalCommand.Split(',');

            // Parts 1 to 6 are read below, so GRM._UNICODEMSG_LENGTH has to be at least seven for
            // those reads to stay in range.
            if (commandPartByReplace.Length != GRM._UNICODEMSG_LENGTH)
            {
                GRM.ShowErrorMsg(this, GRM.TpsRM.GetString("TXT_UNICODEMSG_LENGTH"));
                return false;
            }
            if (m_textList.Count <= 0)
            {
                // Only refilled when empty, so _FillAllResource never meets a key that is already
                // present on this path.
                _FillAllResource();
            }

            // The key is matched without trimming, so " GC_ACT2" with a leading space is not
            // found. An unknown key returns false without showing a message.
            if (m_textList.ContainsKey(commandPartByReplace[1]))
            {
                _PassCommand(m_textList[commandPartByReplace[1]]);
                //head prompt changes according to command key
                if ((commandPartByReplace[1] == "GC_ACT1")  || (commandPartByReplace[1] == "LC_ACT1") || (commandPartByReplace[1] == "LC_ACT2"))
                {
                    // Keys outside these two groups leave the header text unchanged from its
                    // previous value.
                    tpsLabel_Head.Text = GRM.TpsRM.GetString("TXT_UNICODEMSG_HEAD_PROCESSSTART");
                }
                else if ((commandPartByReplace[1] == "GC_ACT2") || (commandPartByReplace[1] == "LC_ACT3"))
                {
                    tpsLabel_Head.Text = GRM.TpsRM.GetString("TXT_UNICODEMSG_HEAD_RESTARTCUT");
                }
                // Parts 2 to 6 map to buttons 1 to 5. "OK" and "Continue" are replaced by
                // localized captions, and any other text is shown as is. In the example, button 3
                // reads "Stop" and buttons 4 and 5 get empty captions.
                if (commandPartByReplace[2].Trim() == "OK")
                {
                    menuItem1.Text = GRM.TpsRM.GetString("TXT_UNICODEMSG_BTN_OK");
                }
                else if (commandPartByReplace[2].Trim() == "Continue")
                {
                    menuItem1.Text = GRM.TpsRM.GetString("TXT_UNICODEMSG_BTN_CONT");
                }
                else
                {
                    menuItem1.Text = commandPartByReplace[2].Trim();
                }
                if (commandPartByReplace[3].Trim() == "OK")
                {
                    menuItem2.Text = GRM.TpsRM.GetString("TXT_UNICODEMSG_BTN_OK");
                }
                else if (commandPartByReplace[3].Trim() == "Continue")
                {
                    menuItem2.Text = GRM.TpsRM.GetString("TXT_UNICODEMSG_BTN_CONT");
                }
                else
                {
                    menuItem2.Text = commandPartByReplace[3].Trim();
                }
                if (commandPartByReplace[4].Trim() == "OK")
                {
                    menuItem3.Text = GRM.TpsRM.GetString("TXT_UNICODEMSG_BTN_OK");
                }
                else if (commandPartByReplace[4].Trim() == "Continue")
                {
                    menuItem3.Text = GRM.TpsRM.GetString("TXT_UNICODEMSG_BTN_CONT");
                }
                else
                {
                    menuItem3.Text = commandPartByReplace[4].Trim();
                }
                if (commandPartByReplace[5].Trim() == "OK")
                {
                    menuItem4.Text = GRM.TpsRM.GetString("TXT_UNICODEMSG_BTN_OK");
                }
                else if (commandPartByReplace[5].Trim() == "Continue")
                {
                    menuItem4.Text = GRM.TpsRM.GetString("TXT_UNICODEMSG_BTN_CONT");
                }
                else
                {
                    menuItem4.Text = commandPartByReplace[5].Trim();
                }
                if (commandPartByReplace[6].Trim() == "OK")
                {
                    menuItem5.Text = GRM.TpsRM.GetString("TXT_UNICODEMSG_BTN_OK");
                }
                else if (commandPartByReplace[6].Trim() == "Continue")
                {
                    menuItem5.Text = GRM.TpsRM.GetString("TXT_UNICODEMSG_BTN_CONT");
                }
                else
                {
                    menuItem5.Text = commandPartByReplace[6].Trim();
                }

            }
            else
            {
                return false;
            }
            return true;

        }

        private void _PassCommand(string command)
        {
            string commandSendToProcess = command;
            //split into five strings on/ point
            string[] commandPart;
            // The text must split into exactly five parts. For example "A/B/C/D/E" fills labels 1
            // to 5 in order, and "A//C/D/E" leaves label 2 blank. Any other count shows an error
            // and leaves the labels unchanged.
            commandPart = commandSendToProcess.Split('/');
            if (commandPart.Length != 5)
            {
                GRM.ShowErrorMsg(this, GRM.TpsRM.GetString("TXT_UNICODEMSG_LENGTH"));
                return;
            }
            tpsLabel1.Text = commandPart[0];
            tpsLabel2.Text = commandPart[1];
            tpsLabel3.Text = commandPart[2];
            tpsLabel4.Text = commandPart[3];
            tpsLabel5.Text = commandPart[4];

        }

        /**
         * fill up the dictionary with message keys getting keys form resx file
         * */
        private void _FillAllResource()
        {
            try
            {
                // Dictionary.Add throws if a key is already present. The empty catch then stops at
                // that key, and any keys after it are not added.
                string sKey = "GC_ACT1";
                string sValue = GRM.TpsRM.GetString(sKey);
                m_textList.Add(sKey, sValue);
                sKey = "GC_ACT2";
                sValue = GRM.TpsRM.GetString(sKey);
                m_textList.Add(sKey, sValue);
                sKey = "LC_ACT1";
                sValue = GRM.TpsRM.GetString(sKey);
                m_textList.Add(sKey, sValue);
                sKey = "LC_ACT2";
                sValue = GRM.TpsRM.GetString(sKey);
                m_textList.Add(sKey, sValue);
                sKey = "LC_ACT3";
                sValue = GRM.TpsRM.GetString(sKey);
                m_textList.Add(sKey, sValue);
            }
            catch 
            {}
        }

        private void Rapid_ExecutionStatusChanged(object sender, EventArgs e)
        {
            //write execution abort to rapid variable -- let rapid know it is canceled in gui
            if (this.InvokeRequired)
            {
                // The event can arrive off the UI thread, so the call is posted back to the form's
                // thread with the same arguments, and the second pass runs the else branch.
                this.BeginInvoke(new EventHandler(this.Rapid_ExecutionStatusChanged), new Object[] { sender, e });
            }
            else
            {
                ExecutionStatus thisStatus = ((ExecutionStatusChangedEventArgs)e).NewStatus;
                // Only Ready ends the wait; any other status leaves the box showing and still
                // waiting for a button.
                if (thisStatus == ExecutionStatus.Ready)// task finished due to restart signals sent;
                    { _SetUiAnswer("6");
                          // no response, set internal error and hide self due to ready = program wait restart
                                _HideMySelf();
                    }
            }
        }
    }
}
