/*
 * Path-view panel that shows the selected path item's instruction text together with angle and
 * stick-out readings for its target. ActivateControl chooses a branch: a process section reads the
 * nominal stick-out from its tool and calls pvUpdateProcessTargetInfo, another item with a target
 * calls pvUpdateTargetInfo, and anything else resets the display. Both update methods start a 500
 * ms timer, and each tick reruns the same method, chosen by _ProcessTargetSelected, so the
 * readings follow the target while it moves. pvResetTargetInfo stops the timer and clears _Target.
 * The constructor runs the designer InitializeComponent before BuildControls, which relabels the
 * controls and lays them out again in code.
 */
using ABB.Robotics.RobotStudio.Stations;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using PathViews = ProcessPac.PathViews;
using ppUserControls = ProcessPac.ppUserControls;


namespace ProcessPac.OtherForms
{
    public class ucItemInfo : PathViews.CommonUCInterface
    {
        #region Local Data

        /// <summary>
        /// Target currently displayed; null after a reset, and the update methods treat null as
        /// nothing to show.
        /// </summary>
        RsTarget        _Target;            
        /// <summary>
        /// Read from the tool geometry only in the process-section branch; it keeps its last value
        /// otherwise.
        /// </summary>
        double          _NominalStickOut;
        private Button m_Cancel;
        private Label m_PathAngle;
        private Label m_ToolAngle;
        private Label m_lbPathAngle;
        private Label m_lbToolAngle;
        private System.Windows.Forms.Timer tiAutoUpdate;
        private Label m_lbStickOut;
        private Label m_lbOffset;
        private Label m_StickOut;
        private Label m_Offset;
        private Label m_lbItemToolTipText;
        private Label m_ItemToolTipText;
        private ToolTip m_ToolTip;
        /// <summary>
        /// Tells the timer tick which of the two update methods to rerun.
        /// </summary>
        bool            _ProcessTargetSelected;
        #endregion  // Local Data

        #region Construction

        public ucItemInfo()
        {
            // Type and header are set before InitializeComponent so that BuildControls can use
            // UserControlHeader as the panel text.
            this.UserControlType    = ProcessPac.PathViews.eUserControlType.ShowInfo;
            this.UserControlHeader  = ResManager.GetString("PathView_Show_ItemInfo");
            InitializeComponent();
            BuildControls();
        }
        #endregion  // Construction

        #region CommonUCInterface Implementation

        public override void ActivateControl(ProcessPac.ppUserControls.ItemListView View)
        {
            // The base class handles activation before this item-specific display is filled in.
            base.ActivateControl(View);

            ppUserControls.PathItem Item = View.ActivePathItem;
            // A null, invalid or divider item returns early without a reset, so the previous
            // readings and the timer stay as they were.
            if( Item == null )
                return;

            if( Item.IsValid == false )
                return;

            if( Item.ItemType == (int)ppUserControls.PathItem.eType.PathDivider )
                return;

            m_ItemToolTipText.Text = Item.ToolTipText;

            if (Item.IsProcessSection)
            {
                _Target = Item.LgTarget.Target;
                // A target with no parent is handled as if there were no target.
                if (_Target.Parent != null)
                {
                    // The nominal stick-out must be stored before the update, because
                    // pvUpdateProcessTargetInfo passes it to GetStickOut.
                    ProcessPac.ObjectLogic.ProcessPacToolGeometryProperties prop = new ProcessPac.ObjectLogic.LgPpTool(Item.Tool).Properties;
                    _NominalStickOut = prop.NominalStickOut;
                    pvUpdateProcessTargetInfo();
                }
                else
                {
                    pvResetTargetInfo(); // No target  => Reset GUI
                }
            }
            else if (Item.HasTarget) // 3D target is available
            {
                _Target = Item.LgTarget.Target;
                if (_Target.Parent != null)
                {
                    pvUpdateTargetInfo();
                }
                else
                {
                    pvResetTargetInfo(); // No target  => Reset GUI
                }
            }
            else
            {
                pvResetTargetInfo(); // No target  => Reset GUI
            }
        }

        public override void DeactivateControl()
        {
            // Restores the header text and clears the item text, so nothing from the last item
            // stays visible.
            this.Text = this.UserControlHeader;
            m_ItemToolTipText.Text = string.Empty;
            pvResetTargetInfo(); 
        }
        #endregion // CommonUCInterface Implementation

        #region Private Methods
        //
        // Display information regarding the Process Section Target
        // The stick-out is not calculated on the TCP but on the nominal stick-out.
        //
        void pvUpdateProcessTargetInfo()
        {
            // Guards timer ticks and direct calls that run after _Target has been cleared.
            if (_Target == null)
            {
                pvResetTargetInfo(); // No target  => Reset GUI
                return;
            }

            if (_Target.Parent != null)
            {
                ProcessPac.ObjectLogic.LgTargetMath tm = new ProcessPac.ObjectLogic.LgTargetMath(_Target);

                // Angles come back in SI units and are converted to the active display unit; with
                // degrees active, 0.5236 shows as "30.00".
                double pAngle = ABB.Robotics.RobotStudio.Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(tm.GetPathAngle());
                double tAngle = ABB.Robotics.RobotStudio.Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(tm.GetToolAngleInYZ_Plane());
                m_PathAngle.Text = pAngle.ToString("0.00");
                m_ToolAngle.Text = tAngle.ToString("0.00");

                // The y component is shown as the offset and the z component as the stick-out.
                // Both are converted to the active length unit, so a z of 0.015 shows as "15.00"
                // when millimetres are active.
                ABB.Robotics.Math.Vector3 pos = tm.GetStickOut(_NominalStickOut);
                double Offset = ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(pos.y);
                double stckOut = ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(pos.z);
                m_StickOut.Text = stckOut.ToString("0.00");
                m_Offset.Text = Offset.ToString("0.00");

                tiAutoUpdate.Enabled = true;
                // Setting the flag makes the next tick call back into this method; enabling the
                // timer while it already runs keeps it running.
                _ProcessTargetSelected = true;
                tiAutoUpdate.Start();
            }
            else
            {
                pvResetTargetInfo(); // No target  => Reset GUI
            }
        }

        void pvUpdateTargetInfo()
        {
            if (_Target == null)
            {
                pvResetTargetInfo(); // No target  => Reset GUI
                return;
            }

            if (_Target.Parent != null)
            {
                ProcessPac.ObjectLogic.LgTargetMath tm = new ProcessPac.ObjectLogic.LgTargetMath(_Target);

                // Only the angle between the tool Z and the reference Z is computed for a
                // non-process target.
                double tAngle = ABB.Robotics.RobotStudio.Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(tm.TargetMatrixAngleToolZandRefZ());
                // A single "-" marks a value that does not apply to this target type, while "---"
                // marks that no target is shown.
                m_PathAngle.Text = "-";
                m_ToolAngle.Text = tAngle.ToString("0.00");

                m_StickOut.Text = "-";
                m_Offset.Text = "-";

                tiAutoUpdate.Enabled = true;
                // Clearing the flag makes ticks call this method instead of the process-section
                // update.
                _ProcessTargetSelected = false;
                tiAutoUpdate.Start();
            }
            else
            {
                pvResetTargetInfo(); // No target  => Reset GUI
            }
        }
        void pvResetTargetInfo()
        {
            //
            // Reset all target info
            //
            this.tiAutoUpdate.Stop();
            // The timer is stopped before the fields are cleared, so no later tick fills the
            // labels again.
            this.tiAutoUpdate.Enabled = false;
            _Target    = null;
            this.m_PathAngle.Text   = "---";
            this.m_ToolAngle.Text   = "---";
            this.m_StickOut.Text    = "---";
            this.m_Offset.Text      = "---";
        }
        #endregion // Private Methods 
        #region Implementation
        private void BuildControls()
        {
            this.SuspendLayout();

            this.Text = UserControlHeader;
            // The 1000 px height is temporary; it is replaced by the computed height near the end
            // of this method. The 300 px width sets the ClientSize.Width used below.
            this.Size = new System.Drawing.Size(300, 1000);

            // px is a fixed left margin; py is a running vertical cursor that grows as each row is
            // placed, with an 8 px gap between groups.
            int px = 4;
            int py = 4;

            m_lbItemToolTipText.Text = ResManager.GetString("Label_Instruction");
            // Each value label carries the active unit's display name in parentheses, matching the
            // converted numbers.
            m_lbPathAngle.Text = ResManager.GetString("Label_PathAngle") + " (" + ABB.Robotics.RobotStudio.Quantity.Angle.ActiveMeasuringUnit.DisplayName + ")";
            m_lbToolAngle.Text = ResManager.GetString("Label_ToolAngle") + " (" + ABB.Robotics.RobotStudio.Quantity.Angle.ActiveMeasuringUnit.DisplayName + ")";
            m_lbStickOut.Text =  ResManager.GetString("Label_StickOut")  + " (" + ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.DisplayName + ")";
            m_lbOffset.Text =    ResManager.GetString("Label_ToolOffset")  + " (" + ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.DisplayName + ")";

            // Move Label m_lbItemToolTipText to location
            m_lbItemToolTipText.Location = new System.Drawing.Point(px, py);
            py += m_lbItemToolTipText.Height;

            // Move member
            m_ItemToolTipText.Location = new System.Drawing.Point(px, py);
            // The instruction box spans the client width with a 4 px margin on each side.
            m_ItemToolTipText.Width = ClientSize.Width - 2 * px;
            py += m_ItemToolTipText.Height + 8;

            // Sets the x distance of the second column. With a path-angle label 59 px wide and a
            // stick-out label 51 px wide, maxw is 89, so the second column starts at x = 93. A
            // wider stick-out label is used as it is, without the 30 px.
            int maxw = m_lbPathAngle.Width + 30;
            if (m_lbStickOut.Width > m_lbPathAngle.Width) maxw = m_lbStickOut.Width;

            // Move Label m_lbPathAngle to location
            m_lbPathAngle.Location = new System.Drawing.Point(px, py);
            py += m_lbPathAngle.Height;

            // Move member
            m_PathAngle.Location = new System.Drawing.Point(px, py);

            // Move member
            m_ToolAngle.Location = new System.Drawing.Point(m_PathAngle.Left + maxw, m_PathAngle.Top);

            // Move Label m_lbToolAngle to location
            m_lbToolAngle.Location = new System.Drawing.Point(m_ToolAngle.Left, m_lbPathAngle.Top);


            py += m_PathAngle.Height + 8;

            // Move Label m_lbStickOut to location
            m_lbStickOut.Location = new System.Drawing.Point(px, py);
            py += m_lbStickOut.Height;

            // Move member
            m_StickOut.Location = new System.Drawing.Point(px, py);

            // Move member
            m_Offset.Location = new System.Drawing.Point(m_ToolAngle.Left, m_StickOut.Top);

            // Move Label m_lbOffset to location
            m_lbOffset.Location = new System.Drawing.Point(m_ToolAngle.Left, m_lbStickOut.Top);


            maxw = m_lbToolAngle.Width;
            if (m_lbOffset.Width > m_lbToolAngle.Width) maxw = m_lbOffset.Width;

            py += m_StickOut.Height + 8;

            InterfaceHelper.DefineButton(this, m_Cancel, (int)eInterfaceButtonType.Cancel, -1);
            // Right-aligns the button with the instruction box's right edge, less 4 px.
            m_Cancel.Location = new System.Drawing.Point(m_ItemToolTipText.Left + m_ItemToolTipText.Width - m_Cancel.Width - 4, py);

            py += m_Cancel.Height + 8;
            // The height ends just below the button, so the panel holds the rows laid out above
            // and no more.
            this.ClientSize = new System.Drawing.Size(ClientSize.Width, py);
            // The minimum width keeps the second column visible; both limits fix the height at its
            // current value.
            this.MinimumSize = new System.Drawing.Size(m_ToolAngle.Left + m_ToolAngle.Width + 20, this.Height);
            this.MaximumSize = new System.Drawing.Size(5 * this.Width, this.Height);
            // The button is anchored only after it is placed, so later resizing keeps it at the
            // bottom-right.
            m_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            // Clears the designer tooltips before the resource-based texts are assigned.
            this.m_ToolTip.RemoveAll();
            this.m_ToolTip.ToolTipTitle = string.Empty;
            m_ToolTip.SetToolTip(m_ItemToolTipText,  ResManager.GetString("Tooltip_ItemText"));
            m_ToolTip.SetToolTip(m_PathAngle, ResManager.GetString("Tooltip_PathAngle"));
            m_ToolTip.SetToolTip(m_ToolAngle, ResManager.GetString("Tooltip_ToolAngle"));
            m_ToolTip.SetToolTip(m_StickOut, ResManager.GetString("Tooltip_StickOut"));
            m_ToolTip.SetToolTip(m_Offset, ResManager.GetString("Tooltip_Offset"));

            this.ResumeLayout(true);
        }
        #endregion // Implementation



        private void tiAutoUpdate_Tick(object sender, EventArgs e)
        {
            // Runs every 500 ms while a target is shown and refreshes the same kind of readings.
            if (_ProcessTargetSelected)
            {
                pvUpdateProcessTargetInfo();
            }
            else
            {
                pvUpdateTargetInfo();
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container owns the timer and the tooltip, so disposing it releases
            // both.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Most positions and texts set here are replaced by BuildControls; the timer interval and
        /// its Tick hookup stay in effect.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_PathAngle = new System.Windows.Forms.Label();
            this.m_ToolAngle = new System.Windows.Forms.Label();
            this.m_lbPathAngle = new System.Windows.Forms.Label();
            this.m_lbToolAngle = new System.Windows.Forms.Label();
            this.tiAutoUpdate = new System.Windows.Forms.Timer(this.components);
            this.m_lbStickOut = new System.Windows.Forms.Label();
            this.m_lbOffset = new System.Windows.Forms.Label();
            this.m_StickOut = new System.Windows.Forms.Label();
            this.m_Offset = new System.Windows.Forms.Label();
            this.m_lbItemToolTipText = new System.Windows.Forms.Label();
            this.m_ItemToolTipText = new System.Windows.Forms.Label();
            this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // m_Cancel
            // 
            this.m_Cancel.Location = new System.Drawing.Point(207, 176);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(73, 25);
            this.m_Cancel.TabIndex = 0;
            this.m_Cancel.Text = "Cancel";
            this.m_Cancel.UseVisualStyleBackColor = true;
            // 
            // m_PathAngle
            // 
            this.m_PathAngle.BackColor = System.Drawing.SystemColors.Window;
            this.m_PathAngle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_PathAngle.Enabled = false;
            this.m_PathAngle.Location = new System.Drawing.Point(5, 109);
            this.m_PathAngle.Name = "m_PathAngle";
            this.m_PathAngle.Size = new System.Drawing.Size(50, 20);
            this.m_PathAngle.TabIndex = 1;
            this.m_PathAngle.Text = "0.00";
            this.m_PathAngle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_ToolAngle
            // 
            this.m_ToolAngle.BackColor = System.Drawing.SystemColors.Window;
            this.m_ToolAngle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_ToolAngle.Enabled = false;
            this.m_ToolAngle.Location = new System.Drawing.Point(102, 109);
            this.m_ToolAngle.Name = "m_ToolAngle";
            this.m_ToolAngle.Size = new System.Drawing.Size(50, 20);
            this.m_ToolAngle.TabIndex = 2;
            this.m_ToolAngle.Text = "0.00";
            this.m_ToolAngle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lbPathAngle
            // 
            this.m_lbPathAngle.AutoSize = true;
            this.m_lbPathAngle.Location = new System.Drawing.Point(2, 94);
            this.m_lbPathAngle.Name = "m_lbPathAngle";
            this.m_lbPathAngle.Size = new System.Drawing.Size(59, 13);
            this.m_lbPathAngle.TabIndex = 3;
            this.m_lbPathAngle.Text = "Path Angle";
            // 
            // m_lbToolAngle
            // 
            this.m_lbToolAngle.AutoSize = true;
            this.m_lbToolAngle.Location = new System.Drawing.Point(99, 94);
            this.m_lbToolAngle.Name = "m_lbToolAngle";
            this.m_lbToolAngle.Size = new System.Drawing.Size(58, 13);
            this.m_lbToolAngle.TabIndex = 4;
            this.m_lbToolAngle.Text = "Tool Angle";
            // 
            // tiAutoUpdate
            // 
            this.tiAutoUpdate.Interval = 500;
            this.tiAutoUpdate.Tick += new System.EventHandler(this.tiAutoUpdate_Tick);
            // 
            // m_lbStickOut
            // 
            this.m_lbStickOut.AutoSize = true;
            this.m_lbStickOut.Location = new System.Drawing.Point(4, 129);
            this.m_lbStickOut.Name = "m_lbStickOut";
            this.m_lbStickOut.Size = new System.Drawing.Size(51, 13);
            this.m_lbStickOut.TabIndex = 5;
            this.m_lbStickOut.Text = "Stick-Out";
            // 
            // m_lbOffset
            // 
            this.m_lbOffset.AutoSize = true;
            this.m_lbOffset.Location = new System.Drawing.Point(103, 129);
            this.m_lbOffset.Name = "m_lbOffset";
            this.m_lbOffset.Size = new System.Drawing.Size(35, 13);
            this.m_lbOffset.TabIndex = 6;
            this.m_lbOffset.Text = "Offset";
            // 
            // m_StickOut
            // 
            this.m_StickOut.BackColor = System.Drawing.SystemColors.Window;
            this.m_StickOut.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_StickOut.Enabled = false;
            this.m_StickOut.Location = new System.Drawing.Point(5, 154);
            this.m_StickOut.Name = "m_StickOut";
            this.m_StickOut.Size = new System.Drawing.Size(50, 20);
            this.m_StickOut.TabIndex = 7;
            this.m_StickOut.Text = "0.00";
            this.m_StickOut.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_Offset
            // 
            this.m_Offset.BackColor = System.Drawing.SystemColors.Window;
            this.m_Offset.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_Offset.Enabled = false;
            this.m_Offset.Location = new System.Drawing.Point(102, 154);
            this.m_Offset.Name = "m_Offset";
            this.m_Offset.Size = new System.Drawing.Size(50, 20);
            this.m_Offset.TabIndex = 8;
            this.m_Offset.Text = "0.00";
            this.m_Offset.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lbItemToolTipText
            // 
            this.m_lbItemToolTipText.AutoSize = true;
            this.m_lbItemToolTipText.Location = new System.Drawing.Point(-1, -1);
            this.m_lbItemToolTipText.Name = "m_lbItemToolTipText";
            this.m_lbItemToolTipText.Size = new System.Drawing.Size(56, 13);
            this.m_lbItemToolTipText.TabIndex = 9;
            this.m_lbItemToolTipText.Text = "Instruction";
            // 
            // m_ItemToolTipText
            // 
            this.m_ItemToolTipText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ItemToolTipText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_ItemToolTipText.Location = new System.Drawing.Point(2, 18);
            this.m_ItemToolTipText.Name = "m_ItemToolTipText";
            this.m_ItemToolTipText.Size = new System.Drawing.Size(278, 76);
            this.m_ItemToolTipText.TabIndex = 10;
            this.m_ItemToolTipText.Text = "Line 1\r\nLine 2";
            this.m_ItemToolTipText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ItemInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.m_ItemToolTipText);
            this.Controls.Add(this.m_lbItemToolTipText);
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_Offset);
            this.Controls.Add(this.m_StickOut);
            this.Controls.Add(this.m_lbOffset);
            this.Controls.Add(this.m_lbStickOut);
            this.Controls.Add(this.m_lbToolAngle);
            this.Controls.Add(this.m_lbPathAngle);
            this.Controls.Add(this.m_ToolAngle);
            this.Controls.Add(this.m_PathAngle);
            this.Name = "ItemInfo";
            this.Size = new System.Drawing.Size(292, 214);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
