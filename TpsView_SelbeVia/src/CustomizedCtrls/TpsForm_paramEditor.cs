/*
 * Edits one table parameter: three labels show the table, group and parameter names, and a data
 * editor holds the value. The caller calls updateControl, puts the target ListViewItem in Tag,
 * then shows the form. OK copies the editor text into sub-item 1 of that item and closes. Undo
 * resets the editor to the value passed to updateControl, and Cancel closes without writing
 * anything back.
 */
using System;
using System.Text;

using System.Windows.Forms;

using GRM = TpsView_Calibration.GRM;
using ABB.Robotics.Controllers.RapidDomain;

using System.Drawing;


namespace TpsView_SelbeVia.CustomizedCtrls
{
    /// <summary>
    /// Modal editor for one table parameter; OK writes the edited text back into the list item
    /// passed through Tag.
    /// </summary>
    public class TpsForm_paramEditor : ABB.Robotics.Tps.Windows.Forms.TpsForm
    {
        /// <summary>
        /// tpsLabel1, tpsLabel2 and tpsLabel4 sit in the right column (x = 282) and receive values
        /// in updateControl; tpsLabel3, tpsLabel5, tpsLabel6 and tpsLabel7 are the left-column
        /// captions.
        /// </summary>
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel1;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel2;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel4;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel3;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel5;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel6;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel7;
        private ABB.Robotics.Tps.Windows.Forms.DataEditor dataEditor1;
        private ABB.Robotics.Tps.Windows.Forms.MenuItem menuItem_ok;
        private ABB.Robotics.Tps.Windows.Forms.MenuItem menuItem_undo;
        private ABB.Robotics.Tps.Windows.Forms.MenuItem menuItem_cancel;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Reads every caption and menu text from GRM.TpsRM by key; it dereferences controls that
        /// InitializeComponent creates, so it must run after it.
        /// </summary>
        private void UpdateUIText()
        {
            this.Text = GRM.TpsRM.GetString("TXT_TABLE_PARAM");

            this.tpsLabel3.Text = GRM.TpsRM.GetString("TXT_TABLE_TABLENAME");
            this.tpsLabel5.Text = GRM.TpsRM.GetString("TXT_TABLE_GROUPNAME");      
            this.tpsLabel6.Text = GRM.TpsRM.GetString("TXT_TABLE_PARAMNAME");          
            this.tpsLabel7.Text = GRM.TpsRM.GetString("TXT_TABLE_VALUE");          

            this.menuItem_ok.Text = GRM.TpsRM.GetString("TXT_TABLE_OK");
            this.menuItem_undo.Text = GRM.TpsRM.GetString("TXT_TABLE_UNDO");
            this.menuItem_cancel.Text = GRM.TpsRM.GetString("TXT_TABLE_CANCEL");            
        }

        /// <summary>
        /// Stays empty until updateControl runs, so Undo before that clears the editor.
        /// </summary>
        string strOldValue = string.Empty;
        public TpsForm_paramEditor()
        {
            InitializeComponent();
           
            // Must follow InitializeComponent, otherwise the label and menu fields are still null
            // and this call throws.
            UpdateUIText();
        }

        /// <summary>
        /// Keeps strValue so Undo can restore it; call before showing the form.
        /// </summary>
        public void updateControl(string tableName, string groupName, string attName, string strValue)
        {
            this.tpsLabel1.Text = tableName;
            this.tpsLabel2.Text = groupName;
            this.tpsLabel4.Text = attName;
            // Replaces the designer's placeholder text "dataEditor1" with the value to edit.
            this.dataEditor1.Text = strValue;
            strOldValue = strValue;
        }

        protected override void Dispose(bool disposing)
        {
            // The IsDisposed check makes a second Dispose skip both the component cleanup and the
            // base call; finally still runs base.Dispose if components.Dispose throws.
            if (this.IsDisposed == false)
            {
                try
                {
                    if (disposing)
                    {
                        if (components != null)
                            components.Dispose();
                    }
                }
                finally
                {
                    // Call base class
                    base.Dispose(disposing);
                }
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        { 
            this.tpsLabel1 = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel2 = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel4 = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel3 = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel5 = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel6 = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel7 = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.dataEditor1 = new ABB.Robotics.Tps.Windows.Forms.DataEditor();
            this.menuItem_ok = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
            this.menuItem_undo = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
            this.menuItem_cancel = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
            this.SuspendLayout();
           
            this.tpsLabel1.BackColor = System.Drawing.SystemColors.Window;
            this.tpsLabel1.BorderStyle = BorderStyle.None;
            this.tpsLabel1.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel1.Location = new System.Drawing.Point(282, 43);
            this.tpsLabel1.Size = new System.Drawing.Size(341, 34);
            this.tpsLabel1.TabIndex = 2;
            this.tpsLabel1.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel1.Title = "tpsLabel1";

            this.tpsLabel2.BorderStyle = BorderStyle.None;
            this.tpsLabel2.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel2.Location = new System.Drawing.Point(282, 92);
            this.tpsLabel2.Size = new System.Drawing.Size(341, 35);
            this.tpsLabel2.TabIndex = 3;
            this.tpsLabel2.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel2.Title = "tpsLabel2";

            this.tpsLabel4.BorderStyle = BorderStyle.None;
            this.tpsLabel4.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel4.Location = new System.Drawing.Point(282, 158);
            this.tpsLabel4.Size = new System.Drawing.Size(341, 28);
            this.tpsLabel4.TabIndex = 5;
            this.tpsLabel4.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel4.Title = "tpsLabel4";

            this.tpsLabel3.BorderStyle = BorderStyle.None;
            this.tpsLabel3.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel3.Location = new System.Drawing.Point(3, 43);
            this.tpsLabel3.Size = new System.Drawing.Size(203, 34);
            this.tpsLabel3.TabIndex = 10;
            this.tpsLabel3.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel3.Title = "Table Name";

            this.tpsLabel5.BorderStyle = BorderStyle.None;
            this.tpsLabel5.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel5.Location = new System.Drawing.Point(3, 93);
            this.tpsLabel5.Size = new System.Drawing.Size(203, 34);
            this.tpsLabel5.TabIndex = 11;
            this.tpsLabel5.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel5.Title = "Group Name";

            this.tpsLabel6.BorderStyle = BorderStyle.None;
            this.tpsLabel6.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel6.Location = new System.Drawing.Point(3, 152);
            this.tpsLabel6.Size = new System.Drawing.Size(203, 34);
            this.tpsLabel6.TabIndex = 12;
            this.tpsLabel6.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel6.Title = "Parameter Name";

            this.tpsLabel7.BorderStyle = BorderStyle.None;
            this.tpsLabel7.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel7.Location = new System.Drawing.Point(3, 222);
            this.tpsLabel7.Size = new System.Drawing.Size(203, 34);
            this.tpsLabel7.TabIndex = 13;
            this.tpsLabel7.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel7.Title = "Value";

            this.dataEditor1.BorderStyle = BorderStyle.FixedSingle;
            this.dataEditor1.CaretVisible = false;
            this.dataEditor1.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.dataEditor1.Location = new System.Drawing.Point(282, 224);
            this.dataEditor1.ScrollBars = ScrollBars.None;
            this.dataEditor1.SelectionLength = 0;
            this.dataEditor1.SelectionStart = 0;
            this.dataEditor1.SelectionVisible = false;
            this.dataEditor1.Size = new System.Drawing.Size(341, 32);
            this.dataEditor1.TabIndex = 14;
            this.dataEditor1.Text = "dataEditor1";
            this.dataEditor1.TextAlign = HorizontalAlignment.Left;

            this.menuItem_ok.Checked = false;
            this.menuItem_ok.DockToRight = true;
            this.menuItem_ok.Enabled = true;
            this.menuItem_ok.Image = null;
            this.menuItem_ok.ImageSelected = null;
            this.menuItem_ok.Index = 0;
            this.menuItem_ok.Pressed = false;
            this.menuItem_ok.Width = 128;
            this.menuItem_ok.Click += new EventHandler(menuItem_ok_Click);

            this.menuItem_undo.Checked = false;
            this.menuItem_undo.DockToRight = false;
            this.menuItem_undo.Enabled = true;
            this.menuItem_undo.Image = null;
            this.menuItem_undo.ImageSelected = null;
            this.menuItem_undo.Index = 1;
            this.menuItem_undo.Pressed = false;
            this.menuItem_undo.Width = 128;
            this.menuItem_undo.Click += new EventHandler(menuItem_undo_Click);

            this.menuItem_cancel.Checked = false;
            this.menuItem_cancel.DockToRight = true;
            this.menuItem_cancel.Enabled = true;
            this.menuItem_cancel.Image = null;
            this.menuItem_cancel.ImageSelected = null;
            this.menuItem_cancel.Index = 2;
            this.menuItem_cancel.Pressed = false;
            this.menuItem_cancel.Width = 128;
            this.menuItem_cancel.Click += new EventHandler(menuItem_cancel_Click);

            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.dataEditor1);
            this.Controls.Add(this.tpsLabel7);
            this.Controls.Add(this.tpsLabel6);
            this.Controls.Add(this.tpsLabel5);
            this.Controls.Add(this.tpsLabel3);
            this.Controls.Add(this.tpsLabel4);
            this.Controls.Add(this.tpsLabel2);
            this.Controls.Add(this.tpsLabel1);
            this.MainMenu.MenuItems.Add(this.menuItem_ok);
            this.MainMenu.MenuItems.Add(this.menuItem_undo);
            this.MainMenu.MenuItems.Add(this.menuItem_cancel);
            this.Size = new System.Drawing.Size(640, 390);
            this.Text = "Parameter Editor";
            this.Controls.SetChildIndex(this.tpsLabel1, 0);
            this.Controls.SetChildIndex(this.tpsLabel2, 0);
            this.Controls.SetChildIndex(this.tpsLabel4, 0);
            this.Controls.SetChildIndex(this.tpsLabel3, 0);
            this.Controls.SetChildIndex(this.tpsLabel5, 0);
            this.Controls.SetChildIndex(this.tpsLabel6, 0);
            this.Controls.SetChildIndex(this.tpsLabel7, 0);
            this.Controls.SetChildIndex(this.dataEditor1, 0);
            this.ResumeLayout(false);
        }

        #endregion

        #region Event handling

        /// <summary>
        /// Closes without touching the Tag item, so the list keeps its previous value.
        /// </summary>
        private void menuItem_cancel_Click(object sender, EventArgs e)
        {
            base.CloseMe();
        }

        private void menuItem_ok_Click(object sender, EventArgs e)
        {
            // Tag must hold a ListViewItem with at least two sub-items; column 1 receives the
            // value.
            ABB.Robotics.Tps.Windows.Forms.ListViewItem item = this.Tag as ABB.Robotics.Tps.Windows.Forms.ListViewItem;
            // If Tag is not a ListViewItem, the as-cast yields null, this line throws, and CloseMe
            // is not reached.
            item.SubItems[1].Text = dataEditor1.Text;
            base.CloseMe();
        }

        private void menuItem_undo_Click(object sender, EventArgs e)
        {
            // Undo restores the value given to updateControl, not the last value confirmed.
            dataEditor1.Text = strOldValue;
        }        

        #endregion
    }
}
