/*
 * Teach pendant form that captures three robot targets and turns them into one circle-center
 * target. Selecting a row in the list enables ModifyPos. ModifyPos reads a RobTarget from
 * MotionTask in work object wobj0 for that row, shows its translation and sets that row's flag in
 * ptStatue. Once all three flags are set, OK is enabled. OK passes the three translations to
 * CalibrationHelper.CalcCircleCenter and, on success, stores the result in CalibrationData under
 * the name set by updateControl.
 */
using static TpsView_Calibration.SDKWrapper;
using System;
using System.ComponentModel;
using System.Drawing;
using ABB.Robotics;
using ABB.Robotics.Tps.Resources;
using ABB.Robotics.Tps.Windows.Forms;
using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.ConfigurationDomain;
using ABB.Robotics.Controllers.EventLogDomain;
using ABB.Robotics.Controllers.FileSystemDomain;
using ABB.Robotics.Controllers.IOSystemDomain;
using ABB.Robotics.Controllers.MotionDomain;
using ABB.Robotics.Controllers.RapidDomain;
using ABB.Robotics.Tps.Taf;
using ABB.Robotics.Taf.Base;
namespace TpsView_Calibration
{
    public class TpsForm_CircleCenter : TpsForm
    {
        private ABB.Robotics.Tps.Windows.Forms.MenuItem menuItem_ok;
        private ABB.Robotics.Tps.Windows.Forms.MenuItem menuItem_Cancel;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel label_info;
        private ABB.Robotics.Tps.Windows.Forms.MenuItem menuItem_modifypos;
        private ABB.Robotics.Tps.Windows.Forms.ListView listView_Points;
        private ABB.Robotics.Tps.Windows.Forms.ColumnHeader ch_Point;
        private ABB.Robotics.Tps.Windows.Forms.ColumnHeader ch_Status;
        private ABB.Robotics.Tps.Windows.Forms.ListViewItem listViewItem_P1;
        private ABB.Robotics.Tps.Windows.Forms.ListViewSubItem listViewSubItem1;
        private ABB.Robotics.Tps.Windows.Forms.ListViewItem listViewItem_P2;
        private ABB.Robotics.Tps.Windows.Forms.ListViewSubItem listViewSubItem2;
        private ABB.Robotics.Tps.Windows.Forms.ListViewItem listViewItem_P3;
        private ABB.Robotics.Tps.Windows.Forms.ListViewSubItem listViewSubItem3;
        private System.ComponentModel.IContainer components;

        public TpsForm_CircleCenter()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // This must run after InitializeComponent, because it overwrites the designer texts
            // with resource strings and initial values.
            buildControl();
        }

        private void buildControl()
        {
            this.menuItem_ok.Text = _tpsRM.GetString("COMMON_TXT_OK");
            this.menuItem_Cancel.Text = _tpsRM.GetString("COMMON_TXT_CANCEL");
            this.menuItem_modifypos.Text = _tpsRM.GetString("VIEWRCO_TXT_CMDMODPOS");

            // updateControl appends the point name to this text. For example, "pCal1" gives " 3
            // Pts for Circle center pCal1".
            this.label_info.Text=" 3 Pts for Circle center ";
            ch_Point.Text = string.Empty;
            ch_Status.Text= string.Empty;
            listViewItem_P1.Text = "P1";
            listViewItem_P2.Text = "P2";
            listViewItem_P3.Text = "P3";
            // A "-" marks a point not yet captured; capturing replaces it with the point's
            // translation.
            listViewSubItem1.Text = "-";
            listViewSubItem2.Text = "-";
            listViewSubItem3.Text = "-";
        }

        public void updateControl(string selectedPtUIName)
        {
            // This name is the key that menuItem_ok_Click passes to CalibrationData.ModifyPt; it
            // stays empty if this method is never called.
            _selectedPtUIName = selectedPtUIName;
            // The name is appended with +=, so a second call adds another name after the first
            // instead of replacing it.
            this.label_info.Text+=selectedPtUIName;
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Returns early so a second Dispose call does nothing.
            if (IsDisposed) return;
            try
            {
                if (disposing && components != null) components.Dispose();
            }
            finally
            {
                // Runs in finally so the base form is disposed even if components.Dispose throws.
                base.Dispose(disposing);
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuItem_ok = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
            this.menuItem_Cancel = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
            this.label_info = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.menuItem_modifypos = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
            this.listView_Points = new ABB.Robotics.Tps.Windows.Forms.ListView();
            this.ch_Point = new ABB.Robotics.Tps.Windows.Forms.ColumnHeader();
            this.ch_Status = new ABB.Robotics.Tps.Windows.Forms.ColumnHeader();
            this.listViewItem_P1 = new ABB.Robotics.Tps.Windows.Forms.ListViewItem();
            this.listViewSubItem1 = new ABB.Robotics.Tps.Windows.Forms.ListViewSubItem();
            this.listViewItem_P2 = new ABB.Robotics.Tps.Windows.Forms.ListViewItem();
            this.listViewSubItem2 = new ABB.Robotics.Tps.Windows.Forms.ListViewSubItem();
            this.listViewItem_P3 = new ABB.Robotics.Tps.Windows.Forms.ListViewItem();
            this.listViewSubItem3 = new ABB.Robotics.Tps.Windows.Forms.ListViewSubItem();
            this.SuspendLayout();
            //
            // menuItem_ok
            //
            this.menuItem_ok.Checked = false;
            this.menuItem_ok.DockToRight = true;
            this.menuItem_ok.Enabled = false;
            this.menuItem_ok.Image = null;
            this.menuItem_ok.ImageSelected = null;
            this.menuItem_ok.Index = 1;
            this.menuItem_ok.Pressed = false;
            this.menuItem_ok.Text = "OK";
            this.menuItem_ok.Width = 128;
            this.menuItem_ok.Click += new System.EventHandler(this.menuItem_ok_Click);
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
            this.menuItem_Cancel.Text = "Cancel";
            this.menuItem_Cancel.Width = 128;
            this.menuItem_Cancel.Click += new System.EventHandler(this.menuItem_Cancel_Click);
            //
            // label_info
            //
            this.label_info.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.label_info.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.label_info.Location = new System.Drawing.Point(16, 32);
            this.label_info.Multiline = true;
            this.label_info.Size = new System.Drawing.Size(464, 26);
            this.label_info.TabIndex = 22;
            this.label_info.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.label_info.Title = "Please select 3 circle points for Calibration Point 1";
            //
            // menuItem_modifypos
            //
            this.menuItem_modifypos.Checked = false;
            this.menuItem_modifypos.DockToRight = true;
            this.menuItem_modifypos.Enabled = false;
            this.menuItem_modifypos.Image = null;
            this.menuItem_modifypos.ImageSelected = null;
            this.menuItem_modifypos.Index = 0;
            this.menuItem_modifypos.Pressed = false;
            this.menuItem_modifypos.Text = "ModifyPos";
            this.menuItem_modifypos.Width = 128;
            this.menuItem_modifypos.Click += new System.EventHandler(this.menuItem_modifypos_Click);
            //
            // listView_Points
            //
            listView_Points.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listView_Points.Columns.Add(this.ch_Point);
            this.listView_Points.Columns.Add(this.ch_Status);
            this.listView_Points.Font = TpsFont.Font12b;
            this.listView_Points.ForeColor = System.Drawing.Color.Green;
            this.listView_Points.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.listView_Points.Items.Add(this.listViewItem_P1);
            this.listView_Points.Items.Add(this.listViewItem_P2);
            this.listView_Points.Items.Add(this.listViewItem_P3);
            this.listView_Points.ListViewItemFont = 12F;
            this.listView_Points.Location = new System.Drawing.Point(0, 214);
            this.listView_Points.ScrollButtonSize = ABB.Robotics.Tps.Windows.Forms.ScrollImageSize.Large;
            this.listView_Points.ShowNumberOfItems = true;
            this.listView_Points.ShowSelection = true;
            this.listView_Points.Size = new System.Drawing.Size(640, 132);
            this.listView_Points.Sorting = ABB.Robotics.Tps.Windows.Forms.SortOrder.None;
            this.listView_Points.TabIndex = 23;
            this.listView_Points.TopItemIndex = 0;
            this.listView_Points.View = System.Windows.Forms.View.Details;
            this.listView_Points.SelectedIndexChanged += new System.EventHandler(this.listView_Points_SelectedIndexChanged);
            //
            // ch_Point
            //
            this.ch_Point.HeaderSorter = null;
            this.ch_Point.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ch_Point.Width = 200;
            //
            // ch_Status
            //
            this.ch_Status.HeaderSorter = null;
            this.ch_Status.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ch_Status.Width = 440;
            //
            // listViewItem_P1
            //
            this.listViewItem_P1.ItemName = "LVItem";
            this.listViewItem_P1.ListView = this.listView_Points;
            this.listViewItem_P1.SubItems.Add(this.listViewSubItem1);
            //
            // listViewSubItem1
            //
            this.listViewSubItem1.ForeColor = System.Drawing.Color.Black;
            this.listViewSubItem1.ImageIndex = -1;
            this.listViewSubItem1.Text = "-";
            //
            // listViewItem_P2
            //
            this.listViewItem_P2.ItemName = "LVItem";
            this.listViewItem_P2.ListView = this.listView_Points;
            this.listViewItem_P2.SubItems.Add(this.listViewSubItem2);
            //
            // listViewSubItem2
            //
            this.listViewSubItem2.ForeColor = System.Drawing.Color.Black;
            this.listViewSubItem2.ImageIndex = -1;
            this.listViewSubItem2.Text = "-";
            //
            // listViewItem_P3
            //
            this.listViewItem_P3.ItemName = "LVItem";
            this.listViewItem_P3.ListView = this.listView_Points;
            this.listViewItem_P3.SubItems.Add(this.listViewSubItem3);
            //
            // listViewSubItem3
            //
            this.listViewSubItem3.ForeColor = System.Drawing.Color.Black;
            this.listViewSubItem3.ImageIndex = -1;
            this.listViewSubItem3.Text = "-";
            //
            // TpsForm_CircleCenter
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.listView_Points);
            this.Controls.Add(this.label_info);
            this.MainMenu.MenuItems.Add(menuItem_modifypos);
            this.MainMenu.MenuItems.Add(menuItem_ok);
            this.MainMenu.MenuItems.Add(menuItem_Cancel);
            this.Size = new System.Drawing.Size(640, 390);
            this.Text = "Circle Center";
            this.Controls.SetChildIndex(this.label_info, 0);
            this.Controls.SetChildIndex(this.listView_Points, 0);
            this.ResumeLayout(false);
        }
        #endregion Windows Form Designer generated code

        #region private method
        private void button_pt1_Click(object sender, System.EventArgs e)
        {
            // The whole target is kept in pt1, because OK uses pt1 as the base of the stored
            // result, not just its translation.
            pt1 = MotionTask.GetRobTarget(string.Empty, "wobj0");
            listViewSubItem1.Text = pt1.Trans.ToString();
        }

        private void button_pt2_Click(object sender, System.EventArgs e)
        {
            pt2 = MotionTask.GetRobTarget(string.Empty, "wobj0");
            listViewSubItem2.Text = pt2.Trans.ToString();
        }

        private void button_pt3_Click(object sender, System.EventArgs e)
        {
            pt3 = MotionTask.GetRobTarget(string.Empty, "wobj0");
            listViewSubItem3.Text = pt3.Trans.ToString();
        }

        private void menuItem_ok_Click(object sender, System.EventArgs e)
        {
            RobTarget selectPt;
            selectPt = new RobTarget();
            // selectPt starts from pt1; when CalcCircleCenter returns true it has written the
            // center into selectPt.Trans through ref.
            selectPt=pt1;
            // On false, a warning is shown and the form stays open, so the points can be captured
            // again.
            if (CalibrationHelper.Instance().CalcCircleCenter(pt1.Trans, pt2.Trans, pt3.Trans, ref selectPt.Trans))
            {
                CalibrationData.Instance().ModifyPt(this._selectedPtUIName, selectPt);
                this.CloseMe();
            }
            else
            {
                GRM.ShowErrorMsg(this.Parent,GRM.TpsRM.GetString("TXT_CALIB_CC_WARNING"));
            }
        }
        #endregion private method

        #region protected variable

        /// <summary>
        /// Set by updateControl and used as the key when OK stores the computed target.
        /// </summary>
        private string _selectedPtUIName = string.Empty;

        private RobTarget pt1 = new RobTarget();
        private RobTarget pt2 = new RobTarget();
        private RobTarget pt3 = new RobTarget();
        /// <summary>
        /// One flag per list row, indexes 0 to 2 matching P1 to P3; ModifyPos sets a flag and
        /// nothing clears it.
        /// </summary>
        private bool [] ptStatue = new bool [3];
        private TpsResourceManager _tpsRM = new TpsResourceManager();
        #endregion protected variable

        /// <summary>
        /// Closes the form without writing anything to CalibrationData.
        /// </summary>
        private void menuItem_Cancel_Click(object sender, System.EventArgs e)
        {
            this.CloseMe();
        }

        private void listView_Points_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // ModifyPos stays disabled until the first selection and stays enabled after it.
            menuItem_modifypos.Enabled = true;
        }

        private void menuItem_modifypos_Click(object sender, System.EventArgs e)
        {
            int selectIndex = this.listView_Points.SelectedIndex;
            // A negative index means no row is selected, so nothing is captured; the list holds
            // exactly three rows, so other indexes fit ptStatue.
            if(selectIndex>=0)
            {
                // The flag is set before the capture call that fills the matching pt field and
                // status text.
                ptStatue[selectIndex]=true;
                switch(selectIndex)
                {
                    case 0:
                        button_pt1_Click(sender,e);
                        break;
                    case 1:
                        button_pt2_Click(sender,e);
                        break;
                    case 2:
                        button_pt3_Click(sender,e);
                        break;
                }
                // OK is enabled only when every row has been captured. For example, capturing P1
                // twice and then P3 leaves P2 unset and OK disabled.
                if(ptStatue[0] && ptStatue[1] && ptStatue[2])
                {
                    this.menuItem_ok.Enabled = true;
                }
            }
        }
    }
}
