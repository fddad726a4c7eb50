/*
 * Shows a list of calibrations read from the motion task's RAPID data and lets the user pick one
 * on the teach pendant. The constructor builds the designer controls and then replaces their texts
 * with localized strings. updateControl must be called separately to fill the list: it reads
 * calibration names from a two-dimensional RAPID array, then asks the calibration helper singleton
 * for each name's part number, errors and result date. Selecting a row enables OK, which stores
 * the chosen name on the helper, calls LoadCalib and closes the form. Back only closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Drawing;
using System.Text;
using System.Windows.Forms;


using ABB.Robotics.Tps;
using ABB.Robotics.Tps.Windows;
using ABB.Robotics.Tps.Windows.Forms;
using ABB.Robotics.Tps.Taf;
using ABB.Robotics.Tps.Resources;

using ABB.Robotics.GTPU.Windows.Forms;
using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.RapidDomain;

using MenuItem = ABB.Robotics.Tps.Windows.Forms.MenuItem;
using ListView = ABB.Robotics.Tps.Windows.Forms.ListView;
using ListViewItem = ABB.Robotics.Tps.Windows.Forms.ListViewItem;

namespace TpsView_Calibration
{
    public class TpsForm_calibrationList : TpsForm
    {
        /// <summary>
        /// Supplies the localized texts used in buildControl.
        /// </summary>
        private TpsResourceManager _tpsRM = new TpsResourceManager();

        private MenuItem menuItem_back;
        private MenuItem menuItem_ok;

        private ListView listView1;

        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Required ctor.
        /// </summary>
        public TpsForm_calibrationList()
        {
            InitializeComponent();

            //Build dynamic control
            buildControl();
        }

        /// <summary>
        /// Runs after InitializeComponent, so its localized texts replace the designer's "Back",
        /// "OK" and "Calibration List". The five column widths add up to 620 (160+140+100+100+120),
        /// which fits the list's width of 635.
        /// </summary>
        private void buildControl()
        {
            //listView is not resuable control
            //here need change it if we change the language
            
            listView1.ShowNumberOfItems = true;
            listView1.ShowSelection = true;
            listView1.Columns.Add(_tpsRM.GetString("VIEWCPSP_TXT_NAME")//name
                , 160, HorizontalAlignment.Left);
            listView1.Columns.Add(_tpsRM.GetString("VIEWJOG_TXT_WOBJ")//Wobj
                , 140, HorizontalAlignment.Left);
            listView1.Columns.Add(_tpsRM.GetString("VIEWCAL_TXT_RESULT_MAXERROR")//MaxError
                , 100, HorizontalAlignment.Left);
            listView1.Columns.Add(_tpsRM.GetString("VIEWCAL_TXT_RESULT_MEANERROR")//MeanError
                , 100, HorizontalAlignment.Left);
            listView1.Columns.Add(_tpsRM.GetString("COMMON_TXT_DATE")//date
                , 120, HorizontalAlignment.Left);            

            
            menuItem_back.Text = _tpsRM.GetString("COMMON_TXT_CANCEL");
            menuItem_ok.Text = _tpsRM.GetString("COMMON_TXT_OK");
            this.Text = _tpsRM.GetString("VIEWCAL_TXT_CALIBFILE");
        }

        /// <summary>
        /// Rows are appended to whatever the list already holds. If the RAPID variable is not an
        /// array or is not two-dimensional, no rows are added. Any exception is swallowed, so a
        /// failure leaves only the rows added before it.
        /// </summary>
        public void updateControl()
        {
            try
            {
                List<string> nameList = new List<string>();

                Task tRob = SDKWrapper.MotionTask;

                // Reads the variable "CalibrationList" from the module whose name the calibration
                // helper supplies.
                RapidData rd = tRob.GetRapidData(new string[] { CalibrationHelper.Instance().CalibrationModuleName
                    , "CalibrationList" });

                //check it is array or not
                if (rd.IsArray)
                {
                    ArrayData data = (ArrayData)rd.Value;
                    //array rank
                    int nRankCnt = data.Rank;
                    if (nRankCnt != 2)
                    {
                        //should be a two dimension array
                        return;
                    }

                    int Xindex2 = data.GetLength(1);
                    int Xindex1 = data.GetLength(0);

                    // Walks the second dimension from 1 up to its length and takes each name at
                    // first index 2. For example, a second-dimension length of 3 reads [2,1],
                    // [2,2] and [2,3].
                    for (int i = 1; i <= Xindex2; i++)
                    {
                        string ssss = (string)(ABB.Robotics.Controllers.RapidDomain.String)data[2, i];

                        nameList.Add(ssss);
                    }
                }

                //wobj,result
                foreach (string sCalibration in nameList)
                {
                    string sPartNumber = string.Empty;
                    string sSerialNumber = string.Empty;
                    string sOption = string.Empty;
                    string sCalibTargetDate = string.Empty;

                    // These start as empty strings and 0.0 before the helper reads into them by
                    // ref.
                    double fdMaxMean = 0.0;
                    double fidMean = 0.0;
                    string sResultDate = string.Empty;

                    CalibrationHelper.Instance().ReadRapidInputDate(sCalibration, ref sPartNumber
                        , ref sSerialNumber, ref sOption, ref sCalibTargetDate);

                    CalibrationHelper.Instance().ReadRapidResultDate(sCalibration, ref fdMaxMean
                        , ref fidMean, ref sResultDate);

                    // The calibration name goes in the item's first column, which
                    // menuItem_ok_Click reads back through SubItems[0].
                    ListViewItem item = new ListViewItem(sCalibration); //Column 1->item(0)
                    item.SubItems.Add(sPartNumber); //Column 2
                    item.SubItems.Add(fdMaxMean.ToString());
                    item.SubItems.Add(fidMean.ToString());
                    item.SubItems.Add(sResultDate);
                    listView1.Items.Add(item);
                }
            }
            catch (Exception)
            {
            }
        }
        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            // The IsDisposed check stops a second call from disposing again. The finally block
            // makes sure base.Dispose still runs if disposing the components throws.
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
        /// OK starts disabled here and is enabled only by listView1_SelectedIndexChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuItem_back = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
            this.menuItem_ok = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
            this.listView1 = new ABB.Robotics.Tps.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // menuItem_back
            // 
            this.menuItem_back.Checked = false;
            this.menuItem_back.DockToRight = true;
            this.menuItem_back.Enabled = true;
            this.menuItem_back.Image = null;
            this.menuItem_back.ImageSelected = null;
            this.menuItem_back.Index = 1;
            this.menuItem_back.Pressed = false;
            this.menuItem_back.Text = "Back";
            this.menuItem_back.Width = 128;
            this.menuItem_back.Click += new System.EventHandler(this.menuItem_back_Click);
            // 
            // menuItem_ok
            // 
            this.menuItem_ok.Checked = false;
            this.menuItem_ok.DockToRight = true;
            this.menuItem_ok.Enabled = false;
            this.menuItem_ok.Image = null;
            this.menuItem_ok.ImageSelected = null;
            this.menuItem_ok.Index = 0;
            this.menuItem_ok.Pressed = false;
            this.menuItem_ok.Text = "OK";
            this.menuItem_ok.Width = 128;
            this.menuItem_ok.Click += new System.EventHandler(this.menuItem_ok_Click);
            // 
            // listView1
            // 
            this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listView1.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.listView1.ListViewItemFont = 12F;
            this.listView1.Location = new System.Drawing.Point(2, 26);
            this.listView1.ScrollButtonSize = ABB.Robotics.Tps.Windows.Forms.ScrollImageSize.Medium;
            this.listView1.ShowNumberOfItems = true;
            this.listView1.Size = new System.Drawing.Size(635, 323);
            this.listView1.Sorting = ABB.Robotics.Tps.Windows.Forms.SortOrder.None;
            this.listView1.TabIndex = 2;
            this.listView1.TopItemIndex = 0;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // TpsForm_calibrationList
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.listView1);
            this.MainMenu.MenuItems.Add(this.menuItem_ok);
            this.MainMenu.MenuItems.Add(this.menuItem_back);
            this.Size = new System.Drawing.Size(640, 390);
            this.Text = "Calibration List";
            this.Controls.SetChildIndex(this.listView1, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// This runs only after a selection change has enabled OK, so a row is expected to be
        /// selected. The chosen name is stored on the helper before LoadCalib is called.
        /// </summary>
        private void menuItem_ok_Click(object sender, EventArgs e)
        {
            ListViewItem selectItem = this.listView1.SelectedItem;

            string sCalibName = selectItem.SubItems[0].Text;

            CalibrationHelper.Instance().CalibrationName = sCalibName;

            CalibrationData.Instance().LoadCalib();

            this.CloseMe();
        }

        private void menuItem_back_Click(object sender, EventArgs e)
        {
            this.CloseMe();
        }

        /// <summary>
        /// Any selection change enables OK. Nothing in this form disables it again.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.menuItem_ok.Enabled = true;
        }

    }

}
