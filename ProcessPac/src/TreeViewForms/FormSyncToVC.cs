/*
 * The constructor stores the keep flag and the header, creates the designer controls, lays them
 * out with resource texts, and then ticks the four check boxes from the incoming mask. Callers
 * read the result through SyncAsInlineDataSetting and UpdateSyncRefOnly. InitializeComponent must
 * run before BuildControls and pvActivateControls, since both use the controls it creates.
 */
namespace ProcessPac.TreeViewForms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    using ProcessPac.ObjectLogic;
    using ProcessPac.PathViews;
    using ProcessPac.ppSupport;

    /// <summary>
    /// Chooses which kinds of targets are synchronised to the controller as inline data. The choice
    /// is exchanged as a bit mask through SyncAsInlineDataSetting.
    /// </summary>
    public class FormSyncToVC : CommonFormInterface
    {
        private bool m_KeepSyncAsInlineSetting;
        private IContainer components;
        private Button m_OK;
        private Button m_Cancel;
        private ToolTip m_ToolTip;
        private CheckBox m_UpdateSyncRefOnly;
        private GroupBox m_grInlineSetting;
        private CheckBox m_AirAsInline;
        private CheckBox m_AppDepAsInline;
        private CheckBox m_SearchAsInline;
        private CheckBox m_ProcessAsInline;

        /// <summary>
        /// When KeepSyncAsInlineSetting is true, SyncAsInlineDataSetting returns -1 whatever the
        /// check boxes show.
        /// </summary>
        public FormSyncToVC(string Header, Point StartLocation, LgController LgContr, int SyncAsInlineDataSetting, bool ShowKeepPresentCheckBox, bool KeepSyncAsInlineSetting)
        {
            // FormHeader and StartLocation are set before BuildControls, which reads them for the
            // title and the final location.
            FormHeader = Header;
            this.StartLocation = StartLocation;
            m_KeepSyncAsInlineSetting = KeepSyncAsInlineSetting;
            InitializeComponent();
            BuildControls();
            // This runs after layout, so the check states it sets replace the designer defaults.
            pvActivateControls(LgContr, SyncAsInlineDataSetting, ShowKeepPresentCheckBox);
        }

        private void BuildControls()
        {
            SuspendLayout();

            this.Text = FormHeader;
            // Clears the designer tooltips before the resource texts are attached.
            m_ToolTip.RemoveAll();

            InterfaceHelper.FormSettings(this);
            // The client width is fixed at 300 px. The height is recomputed below from the group
            // box contents.
            ClientSize = new Size(300, 130);

            int Left = 4;
            int Top = 4;
            // Left and Top are form coordinates here. They are reused below as coordinates inside
            // the group box.
            m_grInlineSetting.Location = new Point(Left, Top);
            m_grInlineSetting.Text = ResManager.GetString("Label_InlineSetting");
            // The group box spans the client width less its left offset on each side: 300 - 2*4 =
            // 292 px.
            m_grInlineSetting.Width = ClientSize.Width - 2*m_grInlineSetting.Left;
            m_ToolTip.SetToolTip(m_grInlineSetting, ResManager.GetString("Tooltip_InlineSetting"));

            // Check box positions are relative to the group box. They start at y = 14, each 4 px
            // below the previous one.
            Top = 14;
            // Left is still 4, so each check box sits 4 px in from the group box edge instead of
            // the designer's 6.
            m_AirAsInline.Location = new Point(Left, Top);
            m_AirAsInline.Text = ResManager.GetString("Label_AirAsInline");
            m_ToolTip.SetToolTip(m_AirAsInline, ResManager.GetString("Tooltip_AirAsInline") + "\r\n" +
                ResManager.GetString("Tooltip_OnlyAffectsDataDefinedAsProgramData"));
            // Top advances by each box's actual height, so a taller AutoSize box pushes the next
            // one down instead of overlapping it.
            Top += m_AirAsInline.Height + 4;

            m_SearchAsInline.Location = new Point(Left, Top);
            m_SearchAsInline.Text = ResManager.GetString("Label_SearchAsInline");
            m_ToolTip.SetToolTip(m_SearchAsInline, ResManager.GetString("Tooltip_SearchAsInline") + "\r\n" +
                ResManager.GetString("Tooltip_OnlyAffectsDataDefinedAsProgramData"));
            Top += m_SearchAsInline.Height + 4;

            m_AppDepAsInline.Location = new Point(Left, Top);
            m_AppDepAsInline.Text = ResManager.GetString("Label_AppDepAsInline");
            m_ToolTip.SetToolTip(m_AppDepAsInline, ResManager.GetString("Tooltip_AppDepAsInline") + "\r\n" +
                ResManager.GetString("Tooltip_OnlyAffectsDataDefinedAsProgramData"));
            Top += m_AppDepAsInline.Height + 4;

            m_ProcessAsInline.Location = new Point(Left, Top);
            m_ProcessAsInline.Text = ResManager.GetString("Label_ProcessAsInline");
            m_ToolTip.SetToolTip(m_ProcessAsInline, ResManager.GetString("Tooltip_ProcessAsInline") + "\r\n" +
                ResManager.GetString("Tooltip_OnlyAffectsDataDefinedAsProgramData"));
            Top += m_ProcessAsInline.Height + 4;

            // The group box ends 4 px below the last check box. With 17 px boxes, Top is 14 + 4*21
            // = 98.
            m_grInlineSetting.Height = Top;

            // The buttons start 4 px below the group box. A 98 px box placed at y = 4 puts them at
            // 106.
            Top = m_grInlineSetting.Top + m_grInlineSetting.Height + 4;

            // With the designer widths of 66 and 70, Cancel is placed at 300 - 66 - 12 = 222 and
            // OK at 222 - 70 - 4 = 148.
            m_Cancel.Location = new Point(ClientSize.Width - m_Cancel.Width - 12, Top);
            m_OK.Location = new Point(m_Cancel.Left - m_OK.Width - 4, m_Cancel.Top);

            // The client height ends BottomBorder below Cancel, e.g. 106 + 27 + BottomBorder.
            ClientSize = new Size(ClientSize.Width, m_Cancel.Top + m_Cancel.Height + InterfaceHelper.BottomBorder);
            // The minimum and maximum heights both equal the fitted height, so the user can only
            // change the width, up to 1600 px.
            MinimumSize = new Size(m_OK.Width + m_Cancel.Width + 10, Height);
            // The minimum width above is 70 + 66 + 10 = 146 px with the designer widths. Height
            // here is the outer form height, not the client height.
            MaximumSize = new Size(1600, Height);
            // This runs after the final size is known, because the offset uses a quarter of Width
            // and Height.
            Location = PpHelper.AdjustedFormStartLocation(StartLocation.X - this.Width/4, StartLocation.Y - this.Height/4, Width, Height);

            // Both buttons are defined after their positions are computed, so those positions use
            // the widths they had before these calls.
            InterfaceHelper.DefineButton(this, m_Cancel, (int)eInterfaceButtonType.Cancel, 10);
            InterfaceHelper.DefineButton(this, m_OK, (int)eInterfaceButtonType.OK, 10);

            // Applies the layout that was suspended at the start, once all bounds are set.
            ResumeLayout(true);        
        }

        /// <summary>
        /// Maps the mask onto the check boxes. A value of zero or less leaves them at their
        /// designer state. Approach/departure is checked by 0x08 or 0x10, and process by any of
        /// 0x20, 0x40 or 0x80. Bit 0x04 is not read. Example: 0x41 checks air and process.
        /// </summary>
        private void pvActivateControls(LgController LgContr, int SyncAsInlineDataSetting, bool ShowKeepPresentCheckBox)
        {
            // LgContr is dereferenced and must not be null.
            m_UpdateSyncRefOnly.Checked = LgContr.UpdateSyncRefOnly;
            // Zero and negative values, -1 included, leave all four boxes unchecked, as the
            // designer creates them.
            if(SyncAsInlineDataSetting > 0)
            {
                // Air and search each map one bit directly, so a mask of 0x03 ticks both.
                m_AirAsInline.Checked = (SyncAsInlineDataSetting & 0x01) != 0;
                m_SearchAsInline.Checked = (SyncAsInlineDataSetting & 0x02) != 0;
                // These else-if chains act as a single test of the combined bits, 0x18 here and
                // 0xE0 below. For example, 0x10 alone still ticks approach/departure.
                if((SyncAsInlineDataSetting & 0x08) != 0)
                {
                    m_AppDepAsInline.Checked = true;
                }
                else if((SyncAsInlineDataSetting & 0x10) != 0)
                {
                    m_AppDepAsInline.Checked = true;
                }
                else
                {
                    m_AppDepAsInline.Checked = false;
                }
                if((SyncAsInlineDataSetting & 0x20) != 0)
                {
                    m_ProcessAsInline.Checked = true;
                }
                else if((SyncAsInlineDataSetting & 0x40) != 0)
                {
                    m_ProcessAsInline.Checked = true;
                }
                else if((SyncAsInlineDataSetting & 0x80) != 0)
                {
                    m_ProcessAsInline.Checked = true;
                }
                else
                {
                    // Reached only when none of 0xE0 is set. A mask of 0x1B, for example, leaves
                    // process unticked.
                    m_ProcessAsInline.Checked = false;
                }
            }
        }


        /// <summary>
        /// Returns -1 when the present setting is kept. Otherwise each ticked box adds all of its
        /// bits: approach/departure adds 0x18, process adds 0xE0. All four ticked gives
        /// 0x01+0x02+0x18+0xE0 = 0xFB. A mask read with only 0x08 is returned as 0x18.
        /// </summary>
        public int SyncAsInlineDataSetting
        {
            get
            {
                // The flag is set only in the constructor, so the result is -1 for the whole life
                // of the form or never.
                if(m_KeepSyncAsInlineSetting)
                {
                    return -1;
                }
                else
                {
                    // The groups of bits are disjoint, so adding them gives the same value as
                    // OR-ing them. The result ranges from 0 to 0xFB.
                    int Setting = 0;
                    if(m_AirAsInline.Checked) Setting += 0x01;
                    if(m_SearchAsInline.Checked) Setting += 0x02;
                    if(m_AppDepAsInline.Checked) Setting += 0x18; 
                    if(m_ProcessAsInline.Checked) Setting += 0xE0;
                    return Setting;
                }
            }
        }

        public bool UpdateSyncRefOnly
        {
            get
            {
                // The box is read even while hidden. It is seeded from LgContr.UpdateSyncRefOnly,
                // so leaving it alone returns the controller's value.
                if(m_UpdateSyncRefOnly.Checked) return true;
                else return false;
            }
        }

        /// <summary>
        /// These handlers are attached to CheckedChanged in InitializeComponent. Ticking a box has
        /// no immediate effect; its state is read only through SyncAsInlineDataSetting.
        /// </summary>
        private void m_AirAsInline_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void m_SearchAsInline_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void m_AppDepAsInline_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void m_ProcessAsInline_CheckedChanged(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// m_ToolTip is created inside components, so disposing the container also disposes the
        /// tooltip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The positions, sizes and most texts set here are replaced by BuildControls. The
        /// m_UpdateSyncRefOnly text and its hidden state stay as set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_OK = new System.Windows.Forms.Button();
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_UpdateSyncRefOnly = new System.Windows.Forms.CheckBox();
            this.m_grInlineSetting = new System.Windows.Forms.GroupBox();
            this.m_ProcessAsInline = new System.Windows.Forms.CheckBox();
            this.m_AppDepAsInline = new System.Windows.Forms.CheckBox();
            this.m_SearchAsInline = new System.Windows.Forms.CheckBox();
            this.m_AirAsInline = new System.Windows.Forms.CheckBox();
            this.m_grInlineSetting.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_OK
            // 
            this.m_OK.Location = new System.Drawing.Point(138, 158);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new System.Drawing.Size(70, 27);
            this.m_OK.TabIndex = 0;
            this.m_OK.Text = "OK";
            this.m_OK.UseVisualStyleBackColor = true;
            // 
            // m_Cancel
            // 
            this.m_Cancel.Location = new System.Drawing.Point(214, 158);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(66, 27);
            this.m_Cancel.TabIndex = 1;
            this.m_Cancel.Text = "Cancel";
            this.m_Cancel.UseVisualStyleBackColor = true;
            // 
            // m_UpdateSyncRefOnly
            // 
            this.m_UpdateSyncRefOnly.AutoSize = true;
            this.m_UpdateSyncRefOnly.Location = new System.Drawing.Point(12, 12);
            this.m_UpdateSyncRefOnly.Name = "m_UpdateSyncRefOnly";
            this.m_UpdateSyncRefOnly.Size = new System.Drawing.Size(161, 17);
            this.m_UpdateSyncRefOnly.TabIndex = 3;
            this.m_UpdateSyncRefOnly.Text = "Update sync references only";
            this.m_UpdateSyncRefOnly.UseVisualStyleBackColor = true;
            this.m_UpdateSyncRefOnly.Visible = false;
            // 
            // m_grInlineSetting
            // 
            this.m_grInlineSetting.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_grInlineSetting.Controls.Add(this.m_ProcessAsInline);
            this.m_grInlineSetting.Controls.Add(this.m_AppDepAsInline);
            this.m_grInlineSetting.Controls.Add(this.m_SearchAsInline);
            this.m_grInlineSetting.Controls.Add(this.m_AirAsInline);
            this.m_grInlineSetting.Location = new System.Drawing.Point(12, 35);
            this.m_grInlineSetting.Name = "m_grInlineSetting";
            this.m_grInlineSetting.Size = new System.Drawing.Size(269, 117);
            this.m_grInlineSetting.TabIndex = 4;
            this.m_grInlineSetting.TabStop = false;
            this.m_grInlineSetting.Text = "Sync as Inline Setting";
            // 
            // m_ProcessAsInline
            // 
            this.m_ProcessAsInline.AutoSize = true;
            this.m_ProcessAsInline.Location = new System.Drawing.Point(6, 88);
            this.m_ProcessAsInline.Name = "m_ProcessAsInline";
            this.m_ProcessAsInline.Size = new System.Drawing.Size(103, 17);
            this.m_ProcessAsInline.TabIndex = 3;
            this.m_ProcessAsInline.Text = "Process Targets";
            this.m_ProcessAsInline.UseVisualStyleBackColor = true;
            this.m_ProcessAsInline.CheckedChanged += new System.EventHandler(this.m_ProcessAsInline_CheckedChanged);
            // 
            // m_AppDepAsInline
            // 
            this.m_AppDepAsInline.AutoSize = true;
            this.m_AppDepAsInline.Location = new System.Drawing.Point(6, 65);
            this.m_AppDepAsInline.Name = "m_AppDepAsInline";
            this.m_AppDepAsInline.Size = new System.Drawing.Size(151, 17);
            this.m_AppDepAsInline.TabIndex = 2;
            this.m_AppDepAsInline.Text = "Approach/ Deaprt Targets";
            this.m_AppDepAsInline.UseVisualStyleBackColor = true;
            this.m_AppDepAsInline.CheckedChanged += new System.EventHandler(this.m_AppDepAsInline_CheckedChanged);
            // 
            // m_SearchAsInline
            // 
            this.m_SearchAsInline.AutoSize = true;
            this.m_SearchAsInline.Location = new System.Drawing.Point(6, 42);
            this.m_SearchAsInline.Name = "m_SearchAsInline";
            this.m_SearchAsInline.Size = new System.Drawing.Size(99, 17);
            this.m_SearchAsInline.TabIndex = 1;
            this.m_SearchAsInline.Text = "Search Targets";
            this.m_SearchAsInline.UseVisualStyleBackColor = true;
            this.m_SearchAsInline.CheckedChanged += new System.EventHandler(this.m_SearchAsInline_CheckedChanged);
            // 
            // m_AirAsInline
            // 
            this.m_AirAsInline.AutoSize = true;
            this.m_AirAsInline.Location = new System.Drawing.Point(6, 19);
            this.m_AirAsInline.Name = "m_AirAsInline";
            this.m_AirAsInline.Size = new System.Drawing.Size(143, 17);
            this.m_AirAsInline.TabIndex = 0;
            this.m_AirAsInline.Text = "Air Targets/ JointTargets";
            this.m_AirAsInline.UseVisualStyleBackColor = true;
            this.m_AirAsInline.CheckedChanged += new System.EventHandler(this.m_AirAsInline_CheckedChanged);
            // 
            // FormSyncToVC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 195);
            this.ControlBox = false;
            this.Controls.Add(this.m_grInlineSetting);
            this.Controls.Add(this.m_UpdateSyncRefOnly);
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_OK);
            this.MaximizeBox = false;
            this.Name = "FormSyncToVC";
            this.Text = "FormSyncToVC";
            this.m_grInlineSetting.ResumeLayout(false);
            this.m_grInlineSetting.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
