/*
 * Lets the user set the arguments of a SyncMoveOn and a SyncMoveOff action instruction, then
 * inserts both instructions around the selected range of items in the active path procedure.
 * ActivateControl loads argument data for both templates from the view's controller task, and
 * FillInstArgumentControl builds one editor per argument, followed by one caption label per
 * argument, in each group box. The combo box handlers write edits back into the two argument
 * arrays and enable OK only while every required, editable argument in both arrays has a value.
 * m_OK_Click copies the final editor states into the arrays, then OnFinished builds both
 * instructions, inserts them and sets sync idents over the enclosed range. _blockEventFlag stays
 * set while controls are built or changed from code, so the handlers ignore those events.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;

using ProcessPac.GenericData;
using ProcessPac.ObjectLogic;
using ProcessPac.ppUserControls;
using ProcessPac.PathViews;
using ProcessPac.ppSupport;

namespace ProcessPac.CreateForms
{
    /// <summary>
    /// Inserts SyncMoveOn and SyncMoveOff instructions around the selected section of the path.
    /// </summary>
    public class ucCreateMultiMoveSection : CommonUCInterface
    {
        private Label m_lbInstruction;
        private Button m_Cancel;
        private Button m_OK;
        private Container components;
        private Label m_Instruction;
        /// <summary>
        /// Module of the active path procedure, set in ActivateControl, which falls back to
        /// "module1" when the procedure reports an empty module name.
        /// </summary>
        private string _ModuleName = "module1";
        /// <summary>
        /// Controller and task indices copied from the view in ActivateControl. The instruction
        /// getters, FillArgumentList and the create-data branch use them to find the RsTask;
        /// OnFinished reads the view's indices directly instead.
        /// </summary>
        private int _ControllerIndex;
        private int _TaskIndex;
        /// <summary>
        /// Name of the active path procedure. Followed by "_", it is passed to FormCreateGenData as
        /// the prefix for newly created data.
        /// </summary>
        private string _PathName;
        public bool FormVisible = false;
        /// <summary>
        /// Row height for every argument editor and caption label. BuildControls sizes the group
        /// boxes from it at _ControlHeight + 1 per row, plus 20.
        /// </summary>
        private int _ControlHeight = 20; // של רכיב הווינדוס ControlHeight זהה לגובה 
        //לשם שיפור הקריאות.
        private PpActionInstructionTemplate _TmplSyncMoveOn = new PpActionInstructionTemplate("SyncMoveOn", "Default");
        private PpActionInstructionTemplate _TmplSyncMoveOff = new PpActionInstructionTemplate("SyncMoveOff", "Default");
        /// <summary>
        /// One entry per SyncMoveOn argument. Entry i belongs to editor Controls[i] of m_SyncMoveOn
        /// and to caption Controls[i + n], where n is the array length. It stays null until
        /// ActivateControl loads it.
        /// </summary>
        private PpInstructionArgumentData[] InstArgDatasSyncMoveOn = null;
        private GroupBox m_SyncMoveOff;
        private GroupBox m_SyncMoveOn;
        /// <summary>
        /// Same layout for m_SyncMoveOff. ActivateControl returns before loading this array when
        /// the SyncMoveOn data is null, so it then keeps whatever value it had before.
        /// </summary>
        private PpInstructionArgumentData[] InstArgDatasSyncMoveOff = null;

        /// <summary>
        /// The header is two resource strings joined by a space. BuildControls runs after
        /// InitializeComponent because it moves and resizes the controls the designer code creates.
        /// </summary>
        public ucCreateMultiMoveSection()
        {
            UserControlType = eUserControlType.CreateInstruction;
            UserControlHeader = ResManager.GetString("PathView_Create")
                + " " + ResManager.GetString("PathView_Create_MultiMove");
            InitializeComponent();
            BuildControls();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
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
            this.m_lbInstruction = new System.Windows.Forms.Label();
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_OK = new System.Windows.Forms.Button();
            this.m_Instruction = new System.Windows.Forms.Label();
            this.m_SyncMoveOff = new System.Windows.Forms.GroupBox();
            this.m_SyncMoveOn = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            // 
            // m_lbInstruction
            // 
            this.m_lbInstruction.AutoSize = true;
            this.m_lbInstruction.Location = new System.Drawing.Point(8, 8);
            this.m_lbInstruction.Name = "m_lbInstruction";
            this.m_lbInstruction.Size = new System.Drawing.Size(95, 13);
            this.m_lbInstruction.TabIndex = 1;
            this.m_lbInstruction.Text = "Create Instructions";
            // 
            // m_Cancel
            // 
            this.m_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Cancel.Location = new System.Drawing.Point(335, 258);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(59, 25);
            this.m_Cancel.TabIndex = 4;
            this.m_Cancel.Text = "Cancel";
            // 
            // m_OK
            // 
            this.m_OK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.m_OK.Location = new System.Drawing.Point(270, 258);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new System.Drawing.Size(59, 25);
            this.m_OK.TabIndex = 5;
            this.m_OK.Text = "OK";
            // 
            // m_Instruction
            // 
            this.m_Instruction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Instruction.BackColor = System.Drawing.SystemColors.Window;
            this.m_Instruction.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_Instruction.Location = new System.Drawing.Point(8, 30);
            this.m_Instruction.Name = "m_Instruction";
            this.m_Instruction.Size = new System.Drawing.Size(384, 20);
            this.m_Instruction.TabIndex = 6;
            this.m_Instruction.Text = "SyncMoveOn";
            this.m_Instruction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_SyncMoveOff
            // 
            this.m_SyncMoveOff.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.m_SyncMoveOff.Location = new System.Drawing.Point(8, 137);
            this.m_SyncMoveOff.Name = "m_SyncMoveOff";
            this.m_SyncMoveOff.Size = new System.Drawing.Size(385, 115);
            this.m_SyncMoveOff.TabIndex = 9;
            this.m_SyncMoveOff.TabStop = false;
            this.m_SyncMoveOff.Text = "SyncMoveOff";
            // 
            // m_SyncMoveOn
            // 
            this.m_SyncMoveOn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.m_SyncMoveOn.Location = new System.Drawing.Point(8, 53);
            this.m_SyncMoveOn.Name = "m_SyncMoveOn";
            this.m_SyncMoveOn.Size = new System.Drawing.Size(385, 78);
            this.m_SyncMoveOn.TabIndex = 10;
            this.m_SyncMoveOn.TabStop = false;
            this.m_SyncMoveOn.Text = "SyncMoveOn";
            // 
            // ucCreateMultiMoveSection
            // 
            this.Controls.Add(this.m_SyncMoveOn);
            this.Controls.Add(this.m_SyncMoveOff);
            this.Controls.Add(this.m_Instruction);
            this.Controls.Add(this.m_OK);
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_lbInstruction);
            this.MaximumSize = new System.Drawing.Size(500, 500);
            this.MinimumSize = new System.Drawing.Size(100, 100);
            this.Name = "ucCreateMultiMoveSection";
            this.Size = new System.Drawing.Size(401, 290);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


        //* Private methods **********************************************


        private void BuildControls()
        {
            // This flag is not cleared here; only the end of ActivateControl clears it. Until then
            // the group box Layout handlers do nothing.
            _blockEventFlag = true; // כדי לבטל אירועים מיותרים
            this.SuspendLayout();
            int iTop;                       // Top-Koordinate der naechsten Controls
            int iLeftMargin = 8;            // leftes Rand fuer Controls
            int iLeft = 4;                  // für die anderen Controls
            // The child controls span the client width minus 4 pixels on each side. With the
            // designer width of 401 this gives 393.
            int iControlWidth = this.ClientSize.Width - 2 * iLeft; // Control-Breite
            int iVerticalGap = 4;           // Vertikaler Zwischenraum linker Steuerelemente

            // **************************************
            // Create Instructions

            // Label (Top)
            //--------------------
            iTop = iLeftMargin;
            // Moves the label from the designer position (8, 8) to (4, 8).
            m_lbInstruction.Location = new Point(iLeft, iTop);
            m_lbInstruction.Text = ResManager.GetString("Label_CreateInstructions");

            // TextBox-Instruction
            //-------------------
            iTop = m_lbInstruction.Top + m_lbInstruction.Height;
            // The preview box sits directly under the label, with no gap.
            m_Instruction.Location = new Point(iLeft, iTop);
            m_Instruction.Width = iControlWidth;

            // SyncMoveOn
            //---------------
            iTop = m_Instruction.Top + m_Instruction.Height + iVerticalGap;
            m_SyncMoveOn.Location = new Point(iLeft, iTop);
            // Leaves room for three rows: 3 * (20 + 1) + 20 = 83 pixels.
            m_SyncMoveOn.Size = new Size(iControlWidth, 3 * (_ControlHeight + 1) + 20);

            // SyncMoveOff
            //---------------
            iTop += m_SyncMoveOn.Height + 4;
            m_SyncMoveOff.Location = new Point(iLeft, iTop);
            m_SyncMoveOff.Width = iControlWidth;
            // Leaves room for two rows: 2 * 21 + 20 = 62 pixels.
            m_SyncMoveOff.Size = new Size(iControlWidth, 2 * (_ControlHeight + 1) + 20);

            // Buttons
            // ---------
            iTop += m_SyncMoveOff.Height + 4;
            // Cancel is right-aligned 12 pixels from the client edge, and OK sits 4 pixels to its
            // left on the same row.
            m_Cancel.Location = new Point(
                this.ClientSize.Width - m_Cancel.Width - 12, iTop);
            m_OK.Location = new Point(m_Cancel.Left - m_OK.Width - 4, m_Cancel.Top);

            // Resize Control
            //---------------
            this.ClientSize = new Size(this.ClientSize.Width,
                m_Cancel.Top + m_Cancel.Height + InterfaceHelper.BottomBorder);

            // Both buttons go to InterfaceHelper only after their final positions are set.
            InterfaceHelper.DefineButton(this, m_Cancel,
                4, -1);
            InterfaceHelper.DefineButton(this, m_OK,
                256, -1);

            // The groups are anchored left and right, so they widen with the control, and their
            // Layout events rerun the row layout.
            m_SyncMoveOn.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
                        | System.Windows.Forms.AnchorStyles.Right)));
            m_SyncMoveOff.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
                        | System.Windows.Forms.AnchorStyles.Right)));

            //Notifies the container that one of its child controls has changed its layout.
            m_SyncMoveOn.Layout += new LayoutEventHandler(m_SyncMoveOn_Layout);
            // Both handlers call AdjustInstArgumentControlLocation, which recomputes the editor
            // and caption sizes from the group's current width.
            m_SyncMoveOff.Layout += new LayoutEventHandler(m_SyncMoveOff_Layout);

            this.ResumeLayout();

        }

        // יגרום לשינוי מיקום הרכיבים בתוך של "משמאל לימין" Control הרכיב 
        private void m_SyncMoveOff_Layout(object sender, LayoutEventArgs e)
        {
            if (!(_blockEventFlag))
            {
                AdjustInstArgumentControlLocation(m_SyncMoveOff);
            }
        }

        // יגרום לשינוי מיקום הרכיבים בתוך של "משמאל לימין" Control הרכיב 
        private void m_SyncMoveOn_Layout(object sender, LayoutEventArgs e)
        {
            if (!(_blockEventFlag))
            {
                AdjustInstArgumentControlLocation(m_SyncMoveOn);
            }
        }

        /// <summary>
        /// Relies on the order FillInstArgumentControl uses: n editors first, then n captions, so
        /// Count / 2 is the row count. Each row puts the caption on the left half and the editor on
        /// the right half. For example, a client width of 393 gives a half width of (393 - 8) / 2 =
        /// 192, captions at x = 4, editors at x = 196, and rows at y = 16, 37, 58.
        /// </summary>
        private void AdjustInstArgumentControlLocation(GroupBox Group)
        {
            Group.SuspendLayout();
            // An empty group, for example when the argument data was null, is left as it is.
            if (Group.Controls.Count > 0)
            {
                int iTop = 16;     // ברכיב Top חסרים 10 היחיד שצריך להתאים
                int iLeft = 4;
                int iNumControls = Group.Controls.Count / 2;
                int iW = (Group.ClientSize.Width - 2 * iLeft) / 2;
                for (int i = 0; i < iNumControls; i++)
                {
                    Group.Controls[i].Size = new Size(iW, _ControlHeight);
                    Group.Controls[i + iNumControls].Size = Group.Controls[i].Size;

                    Group.Controls[i].Location = new Point(iLeft + iW, iTop);
                    Group.Controls[i + iNumControls].Location = new Point(iLeft, iTop);
                    // Each row is one pixel lower than the previous row's height.
                    iTop += Group.Controls[i].Height + 1;

                    if (Group.Controls[i] is ComboBox)
                    {
                        ComboBox cbx = (ComboBox)Group.Controls[i];
                        // Makes each combo's drop-down list 5 pixels wider than the box itself.
                        cbx.DropDownWidth = cbx.Width + 5;
                    }
                }
            }
            Group.ResumeLayout();
        }

        /// <summary>
        /// Each read creates a new instruction from the template in the stored task and applies
        /// only the arguments flagged Modified. It returns null when the task cannot create the
        /// instruction. It reads InstArgDatasSyncMoveOn, so ActivateControl must have loaded that
        /// array first.
        /// </summary>
        public ABB.Robotics.RobotStudio.Stations.RsActionInstruction SyncMoveOnInstruction
        {
            get
            {
                LgTask task = new LgTask(
                    ((ABB.Robotics.RobotStudio.Stations.Station)Project.ActiveProject).Irc5Controllers[_ControllerIndex].Tasks[_TaskIndex]);
                ABB.Robotics.RobotStudio.Stations.RsActionInstruction actInstruction = task.CreateActionInstruction(_TmplSyncMoveOn);

                if (actInstruction == null) return null;

                LgInstruction lgInstruction = new LgInstruction(actInstruction);

                for (int i = 0; i < InstArgDatasSyncMoveOn.Length; ++i)
                {
                    PpInstructionArgumentData I = InstArgDatasSyncMoveOn[i];
                    if (I.Modified)
                    {
                        lgInstruction.ModifyArgument(I);
                    }
                }
                return (ABB.Robotics.RobotStudio.Stations.RsActionInstruction)lgInstruction.Instruction;
            }
        }

        /// <summary>
        /// Works the same way as SyncMoveOnInstruction, except that modified arguments are applied
        /// by parameter name through ModifyArgumentByParameterName.
        /// </summary>
        public ABB.Robotics.RobotStudio.Stations.RsActionInstruction SyncMoveOffInstruction
        {
            get
            {
                LgTask task = new LgTask(
                    ((ABB.Robotics.RobotStudio.Stations.Station)Project.ActiveProject).Irc5Controllers[_ControllerIndex].Tasks[_TaskIndex]);
                ABB.Robotics.RobotStudio.Stations.RsActionInstruction actInstruction =
                    task.CreateActionInstruction(_TmplSyncMoveOff);

                if (actInstruction == null) return null;

                LgInstruction lgInstruction = new LgInstruction(actInstruction);

                for (int i = 0; i < InstArgDatasSyncMoveOff.Length; ++i)
                {
                    PpInstructionArgumentData I = InstArgDatasSyncMoveOff[i];
                    if (I.Modified)
                    {
                        lgInstruction.ModifyArgumentByParameterName(I);
                    }
                }
                return (ABB.Robotics.RobotStudio.Stations.RsActionInstruction)lgInstruction.Instruction;
            }
        }

        /// Initialisiert die Inhalte der Controls.
        private void FillInstArgumentControl(GroupBox ArgList, PpInstructionArgumentData[] ArgDatas)
        {
            ArgList.Controls.Clear();

            if (ArgDatas == null) return;

            for (int i = 0; i < ArgDatas.Length; i++)
            {
                PpInstructionArgumentData Arg = ArgDatas[i];
                if (Arg.DataType == "switch")
                {
                    ComboBox cb = new ComboBox();
                    cb.DropDownStyle = ComboBoxStyle.DropDownList;
                    ArgList.Controls.Add(cb);
                    cb.Items.Add(ResManager.GetString("FUNCTION_DISABLED"));
                    cb.Items.Add(ResManager.GetString("FUNCTION_ENABLED"));
                    if (Arg.Enabled)
                    {
                        // Index 1 is the enabled entry and index 0 the disabled one. Value
                        // receives the same "0" or "1" string that UpdateInstructionArgumentDatas
                        // compares against.
                        cb.SelectedIndex = 1;
                    }
                    else
                    {
                        cb.SelectedIndex = 0;
                    }
                    Arg.Value = cb.SelectedIndex.ToString();
                    // Tag für Callback
                    ComboBoxTagInfo Tag = new ComboBoxTagInfo(ArgList.Name, i, cb.SelectedIndex);
                    // A switch list is already complete, so ListFilled stops cb_Enter from
                    // appending data names to it.
                    Tag.ListFilled = true;
                    Tag.LastSelectedIndex = cb.SelectedIndex;
                    cb.Tag = Tag;
                    cb.Enter += new EventHandler(cb_Enter);
                    cb.SelectedIndexChanged += new EventHandler(cb_SelectedIndexChanged);
                }
                else if (Arg.ModifyEnabled == false)
                {
                    Label lb = new Label();
                    lb.TextAlign = ContentAlignment.MiddleLeft;
                    lb.BorderStyle = BorderStyle.FixedSingle;
                    ArgList.Controls.Add(lb);
                    lb.Text = Arg.Value;
                }
                else if (Arg.BaseDataType.ToLower() == "num" ||
                    Arg.BaseDataType.ToLower() == "string")
                {
                    ComboBox cb = new ComboBox();
                    cb.DropDownStyle = ComboBoxStyle.DropDown;
                    ArgList.Controls.Add(cb);
                    // Es muss mindestens ein Eintrag geben: Der Current Value.
                    if (Arg.Optional) cb.Items.Add(string.Empty);
                    if (Arg.Enabled) cb.Items.Add(Arg.Value);

                    cb.SelectedIndex = cb.Items.Count - 1;

                    // Tag für Callback
                    ComboBoxTagInfo Tag = new ComboBoxTagInfo(ArgList.Name, i, cb.SelectedIndex);
                    cb.Tag = Tag;
                    cb.Enter += new EventHandler(cb_Enter);
                    cb.SelectedIndexChanged += new EventHandler(cb_SelectedIndexChanged);
                    // Only the typed combos listen to TextChanged, so typed values reach the
                    // argument data as the user types.
                    cb.TextChanged += new EventHandler(cb_TextChanged);
                }
                else
                {
                    ComboBox cb = new ComboBox();
                    cb.DropDownStyle = ComboBoxStyle.DropDownList;
                    ArgList.Controls.Add(cb);
                    // Es muss mindestens ein Eintrag geben: Der Current Value.
                    if (Arg.Optional)
                    {
                        cb.Items.Add(string.Empty);
                        if (Arg.Enabled) cb.Items.Add(Arg.Value);
                        if (Arg.IsDataReferenced)
                        {
                            cb.Items.Add(ResManager.GetString("CREATE_NEW_GEN_DATA"));
                        }
                    }
                    else
                    {
                        cb.Items.Add(Arg.Value);
                        if (Arg.IsDataReferenced)
                        {
                            cb.Items.Add(ResManager.GetString("CREATE_NEW_GEN_DATA"));
                        }
                    }
                    // When a create-new entry was appended, the item before it is selected. In the
                    // examples above that is index 1, the value, and index 0, the value, so
                    // create-new is never the starting selection.
                    if (Arg.IsDataReferenced)
                    {
                        cb.SelectedIndex = cb.Items.Count - 2;
                    }
                    else
                    {
                        cb.SelectedIndex = cb.Items.Count - 1;
                    }
                    // Tag für Callback
                    ComboBoxTagInfo Tag = new ComboBoxTagInfo(ArgList.Name, i, cb.SelectedIndex);
                    cb.Tag = Tag;
                    cb.Enter += new EventHandler(cb_Enter);
                    cb.SelectedIndexChanged += new EventHandler(cb_SelectedIndexChanged);
                }
            }
            // Captions are added after all editors, so caption i lands at Controls[i + n], on the
            // same row as editor i.
            for (int i = 0; i < ArgDatas.Length; i++)
            {
                Label lb = new Label();
                lb.TextAlign = ContentAlignment.MiddleLeft;
                lb.BorderStyle = BorderStyle.FixedSingle;
                ArgList.Controls.Add(lb);
                lb.Text = ArgDatas[i].ParameterText;
            }
        }

        /// <summary>
        /// Any group not named m_SyncMoveOn maps to the SyncMoveOff array.
        /// </summary>
        private PpInstructionArgumentData[] GetInstructionArgumentDatas(GroupBox ArgList)
        {
            if (ArgList.Name == "m_SyncMoveOn") return InstArgDatasSyncMoveOn;
            return InstArgDatasSyncMoveOff;
        }

        /// <summary>
        /// Walks the first n controls, which are the editors, and skips the labels of locked
        /// arguments. Typed combos take the selected item, or else their normalised text, and
        /// Enabled follows whether the new value is non-empty. Switch lists store the selected
        /// index as a string. Other lists copy the selected item. A value counts as a change, and
        /// sets Modified, only when it differs from the stored Value.
        /// </summary>
        private void UpdateInstructionArgumentDatas(GroupBox ArgList)
        {
            PpInstructionArgumentData[] InstArgDatas = GetInstructionArgumentDatas(ArgList);
            for (int i = 0; i < InstArgDatas.Length; ++i)
            {
                if (ArgList.Controls[i] is ComboBox)
                {
                    ComboBox cb = (ComboBox)ArgList.Controls[i];
                    ComboBoxTagInfo Tag = (ComboBoxTagInfo)cb.Tag;
                    PpInstructionArgumentData InstArgData = InstArgDatas[i];
                    if (cb.DropDownStyle == ComboBoxStyle.DropDown)
                    {
                        string newValue = string.Empty;
                        object obj = cb.SelectedItem;
                        if (obj != null)
                        {
                            newValue = obj.ToString();
                        }
                        else
                        {
                            // No list item matches, so the typed text is used. num text goes
                            // through PpHelper.RapidNumValue with the argument's InitValue, and
                            // string text through PpHelper.RapidStringValue.
                            newValue = cb.Text.Trim();
                            if (newValue.Length > 0)
                            {
                                if (InstArgData.BaseDataType == "num")
                                {
                                    newValue = PpHelper.RapidNumValue(newValue,
                                        InstArgData.InitValue, false);
                                }
                                else if (InstArgData.BaseDataType == "string")
                                {
                                    newValue = PpHelper.RapidStringValue(newValue);
                                }
                            }
                            else
                            {
                                newValue = string.Empty;
                            }
                        }
                        if (newValue != InstArgData.Value)
                        {
                            InstArgData.Value = newValue;
                            InstArgData.Modified = true;

                            if (InstArgData.Value.Length > 0)
                            {
                                InstArgData.Enabled = true;
                            }
                            else
                            {
                                InstArgData.Enabled = false;
                            }
                        }
                    }
                    else
                    {
                        if (InstArgData.DataType.ToLower() == "switch")
                        {
                            if (cb.SelectedIndex.ToString() != InstArgData.Value)
                            {
                                InstArgData.Value = cb.SelectedIndex.ToString();
                                InstArgData.Modified = true;
                                // Index 1 of a switch list means enabled, so Enabled is true only
                                // for "1".
                                if (InstArgData.Value == "1")
                                {
                                    InstArgData.Enabled = true;
                                }
                                else
                                {
                                    InstArgData.Enabled = false;
                                }
                            }
                        }
                        else
                        {
                            // Selecting a fixed-list item never changes Enabled here, only Value
                            // and Modified.
                            object obj = cb.SelectedItem;
                            if (obj != null)
                            {
                                if (obj.ToString() != InstArgData.Value)
                                {
                                    InstArgData.Value = obj.ToString();
                                    InstArgData.Modified = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Data names are loaded lazily the first time a combo gets focus. ListFilled makes sure
        /// FillArgumentList appends them only once per combo.
        /// </summary>
        private void cb_Enter(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            GroupBox ArgList = (GroupBox)cb.Parent;
            PpInstructionArgumentData[] InstArgDatas = GetInstructionArgumentDatas(ArgList);

            ComboBoxTagInfo Tag = (ComboBoxTagInfo)cb.Tag;
            if (!Tag.ListFilled)
            {
                PpInstructionArgumentData InstArgData = InstArgDatas[Tag.Index];
                FillArgumentList(cb, InstArgData);
                Tag.ListFilled = true;
            }
        }

        /// Liefert true, wenn alle Parameter geuellt sind.
        private bool InstructionArgumentsComplete(PpInstructionArgumentData[] ArgumentData)
        {
            bool InstructionOk = true;
            for (int i = 0; i < ArgumentData.Length; ++i)
            {
                PpInstructionArgumentData Arg = ArgumentData[i];
                if ((Arg.Optional == false) && (Arg.ModifyEnabled == true))
                {
                    if (Arg.Value == string.Empty) InstructionOk = false;
                }
            }
            return InstructionOk;
        }

        /// Fuehrt die Liste für eine ComboBox.
        private void FillArgumentList(ComboBox cb, PpInstructionArgumentData ArgumentData)
        {
            ComboBox MyCombo = new ComboBox();
            MyCombo.Sorted = true;
            MyCombo.DropDownStyle = ComboBoxStyle.DropDownList;

            ABB.Robotics.RobotStudio.Stations.RsTask task = ((ABB.Robotics.RobotStudio.Stations.Station)Project.ActiveProject).Irc5Controllers[_ControllerIndex].Tasks[_TaskIndex];

            string ItemVal = cb.Text.Trim();
            // For a fixed list the first item is excluded instead of the text; for an optional
            // argument that first item is the empty entry.
            if (cb.DropDownStyle == ComboBoxStyle.DropDownList && cb.Items.Count > 0)
            {
                ItemVal = (string)cb.Items[0];
            }

            // Tooldata names come from the task's RsToolData declarations. Every other type is
            // looked up by type name through LgTask, and the dictionary values are taken as the
            // names.
            if (ArgumentData.DataType == "tooldata")
            {
                RsDataDeclarationCollection col =
                    task.FindDataDeclarationsByType(typeof(RsToolData));
                foreach (RsDataDeclaration D in col)
                {
                    if (ItemVal != D.Name) MyCombo.Items.Add(D.Name);
                }
            }
            else
            {
                LgTask lgtask = new LgTask(task);
                IDictionaryEnumerator enu = lgtask.GetDataNamesByTypeName(ArgumentData.DataType,
                    true, ArgumentData.IsDataReferenced).GetEnumerator();
                while (enu.MoveNext())
                {
                    if (ItemVal != (string)enu.Value) MyCombo.Items.Add((string)enu.Value);
                }
            }
            for (int i = 0; i < MyCombo.Items.Count; i++)
            {
                // RS-Combo füllen
                cb.Items.Add((string)MyCombo.Items[i]);
            }
        }

        /// <summary>
        /// Sets the flag and detaches itself so that the SelectedIndex changes made below, such as
        /// restoring, selecting new data or resetting a parameter group, do not run this handler
        /// again. Both are restored at the end.
        /// </summary>
        private void cb_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Nicht auf die Events reagieren, die waehrend der Dialog initialisiert wird auftreten.
            if (!(_blockEventFlag))
            {
                _blockEventFlag = true; // כדי לבטל אירועים מיותרים
                ComboBox cb = (ComboBox)sender;
                GroupBox ArgList = (GroupBox)cb.Parent;
                PpInstructionArgumentData[] InstArgDatas = GetInstructionArgumentDatas(ArgList);

                cb.SelectedIndexChanged -= new EventHandler(cb_SelectedIndexChanged);
                ComboBoxTagInfo Tag = (ComboBoxTagInfo)cb.Tag;
                PpInstructionArgumentData InstArgData = InstArgDatas[Tag.Index];

                // The create-new entry opens FormCreateGenData at the mouse position. After OK the
                // new data is created and selected. After Cancel, or if creation fails, the
                // previous selection is restored.
                if ((cb.DropDownStyle == ComboBoxStyle.DropDownList) &&
                    (string)cb.SelectedItem == ResManager.GetString("CREATE_NEW_GEN_DATA"))
                {
                    RsTask task = ((ABB.Robotics.RobotStudio.Stations.Station)Project.ActiveProject).Irc5Controllers[_ControllerIndex].Tasks[_TaskIndex];
                    // ***************************
                    // Hier muessen Variable / Constant / Persistant erzeugt werden.
                    FormCreateGenData Dlg = new ProcessPac.GenericData.FormCreateGenData(
                        task, ResManager.GetString("CREATE_NEW_GEN_DATA"), InstArgData,
                        _PathName + "_", new Point(Control.MousePosition.X, Control.MousePosition.Y));
                    if (Dlg.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
                    {
                        // Event senden.
                        CreateGenDataEventData = new PathViewEventData(
                            (int)PathViews.PathViewEventData.eAction.Start,
                            UserControlHeader + " " + "Create" + ": " + Dlg.DataName);
                        SendCreateGenDataEvent();

                        if (Dlg.CreateData())
                        {
                            cb.Items.Add(Dlg.DataName);
                            cb.SelectedIndex = cb.Items.Count - 1;
                        }
                        else
                        {
                            cb.SelectedIndex = Tag.LastSelectedIndex;
                        }
                        CreateGenDataEventData.Action = (int)PathViews.PathViewEventData.eAction.End;
                        SendCreateGenDataEvent();
                    }
                    else
                    {
                        cb.SelectedIndex = Tag.LastSelectedIndex;
                    }
                }


                // Compose-Instruction muss aktualisiert werden, wenn das Combobox den Focus hat 
                // und der der SelectedIndex sich geaendert hat.
                if (cb.Focused && (cb.SelectedIndex != Tag.LastSelectedIndex))
                {
                    if (InstArgData.Optional && (InstArgData.ParameterGroupCount > 1))
                    {
                        // An optional argument that belongs to a group of more than one parameter
                        // resets the other members of its group before the arrays are refreshed.
                        UpdateParameterGroup(ArgList, InstArgData);
                    }

                    UpdateInstructionArgumentDatas(ArgList);

                    if (InstructionArgumentsComplete(InstArgDatasSyncMoveOn) &&
                        InstructionArgumentsComplete(InstArgDatasSyncMoveOff))
                    {
                        m_OK.Enabled = true;
                    }
                    else
                    {
                        m_OK.Enabled = false;
                    }
                }

                // The handler is attached again with a new delegate; removing it earlier worked
                // because delegates on the same target and method compare equal.
                Tag.LastSelectedIndex = cb.SelectedIndex;
                cb.SelectedIndexChanged += new EventHandler(cb_SelectedIndexChanged);
                _blockEventFlag = false; // כדי לבטל אירועים מיותרים
            }
        }

        /// ComboBoxen, die zur Parametergruppe gehoeren, werden auf den ersten Wert geschaltet.
        private void UpdateParameterGroup(GroupBox ArgList, PpInstructionArgumentData InstArgData)
        {
            int Start = InstArgData.ArgumentIndex - InstArgData.ParameterGroupIndex;
            int End = Start + InstArgData.ParameterGroupCount - 1;

            for (int index = Start; index <= End; ++index)
            {
                if (index != InstArgData.ArgumentIndex)
                {
                    ComboBox cb = (ComboBox)ArgList.Controls[index];
                    ComboBoxTagInfo Tag = (ComboBoxTagInfo)cb.Tag;
                    cb.SelectedIndex = 0;
                    // Runs while _blockEventFlag is set, so these resets raise no handler work,
                    // and LastSelectedIndex is synced by hand.
                    Tag.LastSelectedIndex = cb.SelectedIndex;
                }
            }
        }

        /// <summary>
        /// num text is normalised at once through PpHelper.RapidNumValue, marks the argument as
        /// modified and enabled, and is written back into the box. string text is stored as typed
        /// without changing Modified or Enabled; m_OK_Click settles those. Empty text clears Value.
        /// OK is re-evaluated after each change.
        /// </summary>
        private void cb_TextChanged(object sender, EventArgs e)
        {
            if (!(_blockEventFlag))
            {
                ComboBox cb = (ComboBox)sender;
                ComboBoxTagInfo Tag = (ComboBoxTagInfo)cb.Tag;
                GroupBox ArgList = (GroupBox)cb.Parent;
                PpInstructionArgumentData InstArgData = GetInstructionArgumentDatas(ArgList)[Tag.Index];

                string newValue = cb.Text.Trim();
                if (newValue.Length > 0)
                {
                    if (InstArgData.BaseDataType == "num")
                    {
                        InstArgData.Value = PpHelper.RapidNumValue(newValue,
                            InstArgData.InitValue, true);
                        InstArgData.Modified = true;
                        InstArgData.Enabled = true;
                        cb.Text = InstArgData.Value;
                    }
                    else if (InstArgData.BaseDataType == "string")
                    {
                        InstArgData.Value = newValue;
                    }
                }
                else
                {
                    InstArgData.Value = string.Empty;
                }
                if (InstructionArgumentsComplete(InstArgDatasSyncMoveOn) &&
                    InstructionArgumentsComplete(InstArgDatasSyncMoveOff))
                {
                    m_OK.Enabled = true;
                }
                else
                {
                    m_OK.Enabled = false;
                }
            }
        }


        /// <summary>
        /// The start number and step, both 10, are passed to LgPath.SetSyncIdent in OnFinished.
        /// </summary>
        public float IdentNoStart
        {
            get { return 10.0f; }
        }

        public float IdentNoIncrement
        {
            get { return 10.0f; }
        }

        //* Event handler ************************************************

        public override void ActivateControl(ItemListView View)
        {
            // The flag stays set while the groups are rebuilt. If either array comes back null,
            // the method returns before clearing the flag, so the handlers then stay inactive and
            // OK stays disabled.
            base.ActivateControl(View);
            _blockEventFlag = true; // כדי לבטל אירועים מיותרים
            m_SyncMoveOn.Controls.Clear();
            m_SyncMoveOff.Controls.Clear();

            m_OK.Enabled = false;

            _ControllerIndex = View.ControllerIndex;
            _TaskIndex = View.TaskIndex;

            LgTask task = new LgTask(
                    ((ABB.Robotics.RobotStudio.Stations.Station)Project.ActiveProject).Irc5Controllers[_ControllerIndex].Tasks[_TaskIndex]);
            if (View.ActivePathItem.PathProcedure.ModuleName.Length > 0)
            {
                _ModuleName = View.ActivePathItem.PathProcedure.ModuleName;
            }
            else
            {
                _ModuleName = "module1";
            }
            _PathName = View.ActivePathItem.PathProcedure.Name;
            // For example, this shows "SyncMoveOn ... SyncMoveOff" when the templates print their
            // names.
            m_Instruction.Text = _TmplSyncMoveOn.ToString() + " ... " + _TmplSyncMoveOff.ToString();

            //SyncMoveOn
            InstArgDatasSyncMoveOn =
                task.GetPpActionInstructionArgumentDatas(_TmplSyncMoveOn);
            if (InstArgDatasSyncMoveOn == null) return;

            FillInstArgumentControl(m_SyncMoveOn, InstArgDatasSyncMoveOn);
            // Layout has to follow filling, because the row layout counts the controls that
            // filling added.
            AdjustInstArgumentControlLocation(m_SyncMoveOn);

            //SyncMoveOff
            InstArgDatasSyncMoveOff =
                task.GetPpActionInstructionArgumentDatas(_TmplSyncMoveOff);
            if (InstArgDatasSyncMoveOff == null) return;

            FillInstArgumentControl(m_SyncMoveOff, InstArgDatasSyncMoveOff);
            AdjustInstArgumentControlLocation(m_SyncMoveOff);

            // Arguments loaded with values may already satisfy every required field, so OK can be
            // enabled without any edit.
            if (InstructionArgumentsComplete(InstArgDatasSyncMoveOn)
                && (InstructionArgumentsComplete(InstArgDatasSyncMoveOff)))
            {
                m_OK.Enabled = true;
            }
            else
            {
                m_OK.Enabled = false;
            }
            _blockEventFlag = false; // כדי לבטל אירועים מיותרים
        }

        //* Override public UCInterface ********************************** 

        public override void m_OK_Click(object sender, EventArgs e)
        {
            // Copies every editor's final state into the arrays, because typed strings and
            // selections made without focus reach them only here. The instruction getters read
            // these arrays in OnFinished.
            UpdateInstructionArgumentDatas(m_SyncMoveOn);
            UpdateInstructionArgumentDatas(m_SyncMoveOff);
            base.m_OK_Click(sender, e);
        }

        /// <summary>
        /// Inserts SyncMoveOn before the first selected instruction and SyncMoveOff after the last
        /// one, then sets sync idents from the SyncMoveOn instruction through the SyncMoveOff
        /// instruction. Here each Add places the new instruction after its reference instruction.
        /// Nothing is inserted unless both instructions were created.
        /// </summary>
        public override void OnFinished()
        {
            base.OnFinished();

            if (_itemLists.ActiveView.ActivePathItem == null) return;

            bool InsertActive = false;
            PathItem FirstPathItem = _itemLists.ActiveView.GetPathItemByIndex(
                _itemLists.ActiveView.SelectedIndexMin);
            PathItem LastPathItem = _itemLists.ActiveView.GetPathItemByIndex(
                _itemLists.ActiveView.SelectedIndexMax);

            // InstructionIndex positions are used for insertion, while Index, the item's position
            // in the view, is used only for the refresh.
            int iStartInstruction = FirstPathItem.InstructionIndex;
            int iEndInstruction = LastPathItem.Index;
            int iEndInsert = LastPathItem.InstructionIndex;

            Station station = (Station)Project.ActiveProject;
            RsTask task = station.Irc5Controllers[_itemLists.ActiveView.ControllerIndex].Tasks[_itemLists.ActiveView.TaskIndex];
            station.ActiveTask = task;

            station.ActiveTask.ActivePathProcedure =
                _itemLists.ActiveView.ActivePathItem.PathProcedure;

            ABB.Robotics.RobotStudio.Stations.RsActionInstruction
                SyncMoveOnInstructionVar = SyncMoveOnInstruction;

            if (SyncMoveOnInstructionVar == null) return;

            ABB.Robotics.RobotStudio.Stations.RsActionInstruction
                SyncMoveOffInstructionVar = SyncMoveOffInstruction;

            if (SyncMoveOffInstructionVar == null) return;

            LgPath path = new LgPath(FirstPathItem.PathProcedure);
            RsInstruction instruction = null;
            // The first instruction has no predecessor to insert after. A copy of it is added
            // behind it, SyncMoveOn after the original, and then the original at index 0 is
            // removed. [A, B] becomes [A, A', B], then [A, On, A', B], then [On, A', B].
            if (iStartInstruction == 0)
            {
                instruction = path.Path.Instructions[iStartInstruction];

                RsInstruction instructionCopy =
                    (RsInstruction)instruction.Copy();
                path.Path.Instructions.Add(instructionCopy, instruction);
                InsertActive = true;
            }
            else
            {
                instruction = path.Path.Instructions[iStartInstruction - 1];
            }

            path.Path.Instructions.Add(SyncMoveOnInstructionVar, instruction);

            if (InsertActive)
            {
                RsInstruction rem = path.Path.Instructions[iStartInstruction];
                path.Path.Instructions.Remove(rem);
            }

            // SyncMoveOff Instruction
            iEndInsert = iEndInsert + 1;
            instruction = path.Path.Instructions[iEndInsert];
            path.Path.Instructions.Add(SyncMoveOffInstructionVar, instruction);

            iEndInsert = iEndInsert + 1;
            // In that example the ident range runs from 3 to 7, covering both sync instructions
            // and the enclosed moves.
            path.SetSyncIdent(iStartInstruction, iEndInsert, IdentNoStart, IdentNoIncrement);
            // The refresh index is the last selected item's view index plus the two inserted
            // instructions.
            _itemLists.ActiveView.RefreshItemList(iEndInstruction + 2, false);
        }
    }
}
