/*
 * Shows the result of a frame calibration on a pendant form. The constructor builds the designer
 * controls, then sets localized captions and blank gray value boxes. updateControl must be called
 * afterwards to fill them. It reads the targets, errors and frame names from the shared
 * CalibrationData.Instance(), and reads per-point errors and frame text through
 * CalibrationHelper.Instance(). The Back menu item closes the form.
 */
using System;
using System.Text;
using System.Windows.Forms;

using System.ComponentModel;
using System.Drawing;

using ABB.Robotics.Tps;
using ABB.Robotics.Tps.Windows;
using ABB.Robotics.Tps.Windows.Forms;
using ABB.Robotics.Tps.Taf;
using ABB.Robotics.Tps.Resources;

using MenuItem = ABB.Robotics.Tps.Windows.Forms.MenuItem;
using ListView = ABB.Robotics.Tps.Windows.Forms.ListView;
using ListViewItem = ABB.Robotics.Tps.Windows.Forms.ListViewItem;

namespace TpsView_Calibration
{
    /// <summary>
    /// Result screen showing per-point errors, the max and mean error, and the frame before
    /// calibration (MidWobj) and after it (NewWobj).
    /// </summary>
    public class TpsForm_calibrationResultDetals : TpsForm
    {
        /// <summary>
        /// Looks up the captions set in buildControl by their resource key.
        /// </summary>
        private TpsResourceManager _tpsRM = new TpsResourceManager();

        private MenuItem menuItem_Back;

        private ListView listView_pointErr;
        private TpsLabel label_oldwobj;
        private TpsLabel label_oldwobjvalue;
        private TpsLabel label_newwobjvalue;
        private TpsLabel label_newwobj;
        private TpsLabel label_maxError;
        private TpsLabel label_maxErrValue;
        private TpsLabel label_meanErrValue;
        private TpsLabel label_meanError;
        private TpsLabel tpsLabel1;
        private TpsLabel tpsLabel2;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Constructor
        /// </summary>
        public TpsForm_calibrationResultDetals()
        {
            // Must run before buildControl, which sets properties on the controls created here; in
            // the other order every control field would still be null.
            InitializeComponent();

            //Build dynamic control
            buildControl();
        }

        /// <summary>
        /// Runs once, from the constructor, so the two list columns are added only once. Captions
        /// come from resource keys, and each value box starts empty until updateControl fills it.
        /// </summary>
        private void buildControl()
        {
            //listview is not resuable control
            //here need change it if we change the language
            listView_pointErr.ShowNumberOfItems = true;
            listView_pointErr.ShowSelection = true;
            // These two headers are fixed literals and are not localized, unlike the other texts
            // on this screen.
            listView_pointErr.Columns.Add("Point", 80, HorizontalAlignment.Left);
            listView_pointErr.Columns.Add("Err", 120, HorizontalAlignment.Left);

            //1. label
            this.label_oldwobj.Text = _tpsRM.GetString("VIEWJOG_TXT_WOBJ");//wobj
            this.label_oldwobjvalue.Text = string.Empty;

            this.label_newwobj.Text = _tpsRM.GetString("VIEWCAL_TXT_CALIBRATED");
            this.label_newwobjvalue.Text = string.Empty;

            this.label_maxError.Text = _tpsRM.GetString("VIEWCAL_TXT_RESULT_MAXERROR");
            this.label_maxErrValue.Text = string.Empty;

            this.label_meanError.Text = _tpsRM.GetString("VIEWCAL_TXT_RESULT_MEANERROR");
            this.label_meanErrValue.Text = string.Empty;

            // Replaces the "Calibration Result" title set in InitializeComponent; updateControl
            // later appends the new frame name to whatever text is here.
            this.Text =_tpsRM.GetString("VIEWCAL_TXT_RESULT_CALCULATION");

            //-----------------------
            //set color
            //-----------------------
            label_maxErrValue.BackColor = System.Drawing.Color.LightGray;
            label_meanErrValue.BackColor = System.Drawing.Color.LightGray;
            label_oldwobjvalue.BackColor = System.Drawing.Color.LightGray;
            this.label_oldwobjvalue.Font = TpsFont.Font11b;
            label_newwobjvalue.BackColor = System.Drawing.Color.LightGray;
            this.label_newwobjvalue.Font = TpsFont.Font11b;

            // The two value labels show the second bracketed part of each frame: tpsLabel2 under
            // the old frame, tpsLabel1 under the new one.
            this.tpsLabel1.Text = string.Empty;
            this.tpsLabel1.BackColor = System.Drawing.Color.LightGray;
            this.tpsLabel1.Font = TpsFont.Font11b;

            this.tpsLabel2.Text = string.Empty;
            this.tpsLabel2.BackColor = System.Drawing.Color.LightGray;
            this.tpsLabel2.Font = TpsFont.Font11b;
        }

        /// <summary>
        /// This function updates the TPS GUI with info from Calibration
        /// </summary>
        public void updateControl()
        {
            // One row is added per target, in list order, showing the UI name and the error for
            // that point.
            foreach (TargetData Tdata in CalibrationData.Instance().targetList)
            {
                // The first column comes from the constructor text; only the error is added as a
                // sub-item below.
                ListViewItem item = new ListViewItem(Tdata.sUIName); //Column 1->item(0)

                double fErr = 0.0;
                // The helper fills fErr by ref. It stays 0.0 if the helper does not set it.
                CalibrationHelper.Instance().CalcPtErr(Tdata.sCADTargetName, Tdata.sTargetName, ref fErr);

                // ToString() without a format uses the current culture, so the decimal separator
                // and digit count follow the controller's locale.
                item.SubItems.Add(fErr.ToString()); //Column 2
                listView_pointErr.Items.Add(item);
            }

            // The title gets another suffix on every call. Calling this more than once repeats the
            // suffix, and the point rows are added again as well.
            this.Text = this.Text + " - " + CalibrationData.Instance().NewWobj;

            // Both values are read as they are when this runs; nothing here recalculates them from
            // the per-point errors listed above.
            this.label_maxErrValue.Text = CalibrationData.Instance().ErrMax.ToString();
            this.label_meanErrValue.Text = CalibrationData.Instance().ErrMean.ToString();
         
            string sWobjValue = string.Empty;
            // Fills sWobjValue by ref with the text of the frame before calibration, which is then
            // split for the two old-frame boxes.
            CalibrationHelper.Instance().ReadWobj(CalibrationData.Instance().MidWobj, ref sWobjValue);
            // The frame text is split at the first "],[" into two bracketed parts. If it is
            // missing, IndexOf returns -1 and Substring throws.
            int iIndex = sWobjValue.IndexOf("],[");
            // The first part starts after the leading bracket and keeps the closing bracket. For
            // "[[1,2,3],[1,0,0,0]]" it gives "[1,2,3]".
            this.label_oldwobjvalue.Text = sWobjValue.Substring(1, iIndex);
            // The second part starts at the "[" after the comma and drops the final bracket. For
            // the same input it gives "[1,0,0,0]".
            this.tpsLabel2.Text = sWobjValue.Substring(iIndex + 2, sWobjValue.Length - iIndex - 3);

            // The same string is reused by ref, so the new frame overwrites the old text before it
            // is split.
            CalibrationHelper.Instance().ReadWobj(CalibrationData.Instance().NewWobj, ref sWobjValue);
            // Same split as for the old frame: the first part goes to label_newwobjvalue and the
            // second to tpsLabel1, so the new frame must have the same "[..],[..]" shape.
            iIndex = sWobjValue.IndexOf("],[");
            this.label_newwobjvalue.Text = sWobjValue.Substring(1, iIndex);
            this.tpsLabel1.Text = sWobjValue.Substring(iIndex + 2, sWobjValue.Length - iIndex - 3);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The IsDisposed check makes a second call do nothing. The finally block makes
        /// base.Dispose run even if disposing the components throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!this.IsDisposed)
            {
                try
                {
                    if (disposing && components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    // Call the Dispose method of the base class.
                    base.Dispose(disposing);
                }
            }
        }
        /// <summary>
        /// Places the point list on the right (x 421) and the labels in a left column, with the old
        /// frame at y 64 and 88 and the new frame at y 166 and 191. It also wires the Back item to
        /// menuItem_Back_Click. Each SetChildIndex call moves a control to index 0, so the control
        /// set last, tpsLabel2, ends up at the front.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuItem_Back = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
            this.listView_pointErr = new ABB.Robotics.Tps.Windows.Forms.ListView();
            this.label_oldwobj = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.label_oldwobjvalue = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.label_newwobjvalue = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.label_newwobj = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.label_maxError = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.label_maxErrValue = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.label_meanErrValue = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.label_meanError = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel1 = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel2 = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.SuspendLayout();
            // 
            // menuItem_Back
            // 
            this.menuItem_Back.Checked = false;
            this.menuItem_Back.DockToRight = true;
            this.menuItem_Back.Enabled = true;
            this.menuItem_Back.Image = null;
            this.menuItem_Back.ImageSelected = null;
            this.menuItem_Back.Index = 0;
            this.menuItem_Back.Pressed = false;
            this.menuItem_Back.Text = "Back";
            this.menuItem_Back.Width = 128;
            this.menuItem_Back.Click += new System.EventHandler(this.menuItem_Back_Click);
            // 
            // listView_pointErr
            // 
            this.listView_pointErr.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listView_pointErr.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.listView_pointErr.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.listView_pointErr.ListViewItemFont = 12F;
            this.listView_pointErr.Location = new System.Drawing.Point(421, 31);
            this.listView_pointErr.ScrollButtonSize = ABB.Robotics.Tps.Windows.Forms.ScrollImageSize.Medium;
            this.listView_pointErr.Size = new System.Drawing.Size(216, 310);
            this.listView_pointErr.Sorting = ABB.Robotics.Tps.Windows.Forms.SortOrder.None;
            this.listView_pointErr.TabIndex = 2;
            this.listView_pointErr.TopItemIndex = 0;
            this.listView_pointErr.View = System.Windows.Forms.View.Details;
            // 
            // label_oldwobj
            // 
            this.label_oldwobj.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.label_oldwobj.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.label_oldwobj.Location = new System.Drawing.Point(11, 36);
            this.label_oldwobj.Multiline = true;
            this.label_oldwobj.Size = new System.Drawing.Size(252, 28);
            this.label_oldwobj.TabIndex = 11;
            this.label_oldwobj.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.label_oldwobj.Title = "label1";
            // 
            // label_oldwobjvalue
            // 
            this.label_oldwobjvalue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.label_oldwobjvalue.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.label_oldwobjvalue.Location = new System.Drawing.Point(11, 64);
            this.label_oldwobjvalue.Multiline = true;
            this.label_oldwobjvalue.Size = new System.Drawing.Size(381, 29);
            this.label_oldwobjvalue.TabIndex = 9;
            this.label_oldwobjvalue.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.label_oldwobjvalue.Title = "label3";
            // 
            // label_newwobjvalue
            // 
            this.label_newwobjvalue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.label_newwobjvalue.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.label_newwobjvalue.Location = new System.Drawing.Point(11, 166);
            this.label_newwobjvalue.Multiline = true;
            this.label_newwobjvalue.Size = new System.Drawing.Size(382, 29);
            this.label_newwobjvalue.TabIndex = 6;
            this.label_newwobjvalue.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.label_newwobjvalue.Title = "label4";
            // 
            // label_newwobj
            // 
            this.label_newwobj.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.label_newwobj.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.label_newwobj.Location = new System.Drawing.Point(11, 137);
            this.label_newwobj.Multiline = true;
            this.label_newwobj.Size = new System.Drawing.Size(272, 28);
            this.label_newwobj.TabIndex = 8;
            this.label_newwobj.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.label_newwobj.Title = "label6";
            // 
            // label_maxError
            // 
            this.label_maxError.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.label_maxError.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.label_maxError.Location = new System.Drawing.Point(10, 254);
            this.label_maxError.Multiline = true;
            this.label_maxError.Size = new System.Drawing.Size(121, 29);
            this.label_maxError.TabIndex = 5;
            this.label_maxError.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.label_maxError.Title = "label1";
            // 
            // label_maxErrValue
            // 
            this.label_maxErrValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.label_maxErrValue.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.label_maxErrValue.Location = new System.Drawing.Point(146, 254);
            this.label_maxErrValue.Multiline = true;
            this.label_maxErrValue.Size = new System.Drawing.Size(248, 29);
            this.label_maxErrValue.TabIndex = 4;
            this.label_maxErrValue.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.label_maxErrValue.Title = "label5";
            // 
            // label_meanErrValue
            // 
            this.label_meanErrValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.label_meanErrValue.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.label_meanErrValue.Location = new System.Drawing.Point(147, 307);
            this.label_meanErrValue.Multiline = true;
            this.label_meanErrValue.Size = new System.Drawing.Size(248, 29);
            this.label_meanErrValue.TabIndex = 2;
            this.label_meanErrValue.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.label_meanErrValue.Title = "label5";
            // 
            // label_meanError
            // 
            this.label_meanError.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.label_meanError.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.label_meanError.Location = new System.Drawing.Point(11, 307);
            this.label_meanError.Multiline = true;
            this.label_meanError.Size = new System.Drawing.Size(120, 29);
            this.label_meanError.TabIndex = 3;
            this.label_meanError.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.label_meanError.Title = "label4";
            // 
            // tpsLabel1
            // 
            this.tpsLabel1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tpsLabel1.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel1.Location = new System.Drawing.Point(11, 191);
            this.tpsLabel1.Multiline = true;
            this.tpsLabel1.Size = new System.Drawing.Size(382, 29);
            this.tpsLabel1.TabIndex = 12;
            this.tpsLabel1.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel1.Title = "label4";
            // 
            // tpsLabel2
            // 
            this.tpsLabel2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tpsLabel2.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel2.Location = new System.Drawing.Point(12, 88);
            this.tpsLabel2.Multiline = true;
            this.tpsLabel2.Size = new System.Drawing.Size(381, 29);
            this.tpsLabel2.TabIndex = 13;
            this.tpsLabel2.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel2.Title = "label3";
            // 
            // TpsForm_calibrationResultDetals
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tpsLabel2);
            this.Controls.Add(this.tpsLabel1);
            this.Controls.Add(this.label_meanErrValue);
            this.Controls.Add(this.label_meanError);
            this.Controls.Add(this.label_maxErrValue);
            this.Controls.Add(this.label_maxError);
            this.Controls.Add(this.label_newwobjvalue);
            this.Controls.Add(this.label_newwobj);
            this.Controls.Add(this.label_oldwobjvalue);
            this.Controls.Add(this.label_oldwobj);
            this.Controls.Add(this.listView_pointErr);
            this.MainMenu.MenuItems.Add(this.menuItem_Back);
            this.Size = new System.Drawing.Size(640, 390);
            this.Text = "Calibration Result";
            this.Controls.SetChildIndex(this.listView_pointErr, 0);
            this.Controls.SetChildIndex(this.label_oldwobj, 0);
            this.Controls.SetChildIndex(this.label_oldwobjvalue, 0);
            this.Controls.SetChildIndex(this.label_newwobj, 0);
            this.Controls.SetChildIndex(this.label_newwobjvalue, 0);
            this.Controls.SetChildIndex(this.label_maxError, 0);
            this.Controls.SetChildIndex(this.label_maxErrValue, 0);
            this.Controls.SetChildIndex(this.label_meanError, 0);
            this.Controls.SetChildIndex(this.label_meanErrValue, 0);
            this.Controls.SetChildIndex(this.tpsLabel1, 0);
            this.Controls.SetChildIndex(this.tpsLabel2, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Back is the only menu item. It closes the form without clearing the list or the title.
        /// </summary>
        private void menuItem_Back_Click(object sender, EventArgs e)
        {
            this.CloseMe();
        }
    }
}
