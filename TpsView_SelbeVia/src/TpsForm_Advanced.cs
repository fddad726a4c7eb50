/*
 * Edits friction tuning settings held in RAPID data on the robot controller, through a teach
 * pendant form. SetUp fills three areas using SDKWrapper: a list of friction data sets with their
 * value and module, two numeric editors for the max and min friction limits, and a check-box list
 * of five tuned flags read from an array in the CW_Base2 module. Clicking a data set opens an
 * FpRapidData editor, and that editor's Closing handler reloads the list; clicking a flag row
 * changes its label. OK writes the flags and then the limits before closing, and Back closes
 * without writing. The fricLimitRead flag links the limit read to the limit write, so limits that
 * were never read cannot be written back.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using ABB.Robotics.Tps.Windows.Forms;
using ABB.Robotics.Tps;
using ABB.Robotics.GTPU;
using ABB.Robotics.GTPU.Windows.Forms;
using ABB.Robotics.Controllers.RapidDomain;
using ABB.Robotics.Controllers.ConfigurationDomain;
using ABB.Robotics.Controllers.FileSystemDomain;

namespace TpsView_SelbeVia
{
	/// <summary>
	/// Screen for the friction data sets, the min and max friction limits, and the five tuned
	/// flags. Nothing is read from the controller until SetUp runs.
	/// </summary>
	public class TpsForm_Advanced : ABB.Robotics.Tps.Windows.Forms.TpsForm
	{
		private ABB.Robotics.Tps.Windows.Forms.MenuItem menuItem_Back;
		private ABB.Robotics.Tps.Windows.Forms.MenuItem menuItem_OK;
		/// <summary>
		/// Each row holds three texts: the data name, its value string and its module name. Sorting
		/// is Ascending, so rows are ordered by name rather than by the order SDKWrapper returns
		/// them.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.ListView listView_FricDataList;
		private ABB.Robotics.Tps.Windows.Forms.ColumnHeader columnHeader4;
		private ABB.Robotics.Tps.Windows.Forms.ColumnHeader columnHeader5;
		private ABB.Robotics.Tps.Windows.Forms.ListViewItem listViewItem3;
		private ABB.Robotics.Tps.Windows.Forms.ListViewSubItem listViewSubItem1;
		private ABB.Robotics.Tps.Windows.Forms.ListViewItem listViewItem4;
		private ABB.Robotics.Tps.Windows.Forms.ListViewSubItem listViewSubItem3;
		private ABB.Robotics.Tps.Windows.Forms.ListViewItem listViewItem5;
		private ABB.Robotics.Tps.Windows.Forms.ListViewItem listViewItem6;
		private ABB.Robotics.Tps.Windows.Forms.ListViewItem listViewItem7;
		private ABB.Robotics.Tps.Windows.Forms.ListViewSubItem listViewSubItem5;
		private ABB.Robotics.Tps.Windows.Forms.ListViewSubItem listViewSubItem7;
		private ABB.Robotics.Tps.Windows.Forms.ListViewSubItem listViewSubItem9;
		/// <summary>
		/// The one open data editor, if any. It is replaced on each list click and disposed in
		/// Dispose.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.FpRapidData fp_fricdate;
		/// <summary>
		/// Row i - 1 stands for element i of the status array. Sorting is None, so the rows keep
		/// their positions and this pairing holds.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.ListView listView_fricdataStatus;
		private ABB.Robotics.Tps.Windows.Forms.ColumnHeader columnHeader7;
		private ABB.Robotics.Tps.Windows.Forms.ListViewItem listViewItem8;
		private ABB.Robotics.Tps.Windows.Forms.ListViewSubItem listViewSubItem2;
		private ABB.Robotics.Tps.Windows.Forms.ListViewItem listViewItem9;
		private ABB.Robotics.Tps.Windows.Forms.ListViewSubItem listViewSubItem4;
		private ABB.Robotics.Tps.Windows.Forms.ListViewItem listViewItem10;
		private ABB.Robotics.Tps.Windows.Forms.ListViewSubItem listViewSubItem6;
		private ABB.Robotics.Tps.Windows.Forms.ListViewItem listViewItem11;
		private ABB.Robotics.Tps.Windows.Forms.ListViewSubItem listViewSubItem8;
		private ABB.Robotics.Tps.Windows.Forms.ListViewItem listViewItem12;
		private ABB.Robotics.Tps.Windows.Forms.ListViewSubItem listViewSubItem10;
	
        /// <summary>
        /// Module searched for the status array in both the read and the write of the tuned flags.
        /// </summary>
        private const string strCW_Base2 = "CW_Base2";
        /// <summary>
        /// Row label for a false flag, and for a row that is checked when clicked.
        /// </summary>
        private const string strNoTuned = "NoTuned";
        /// <summary>
        /// Row label for a true flag, and for a row that is unchecked when clicked.
        /// </summary>
        private const string strTuned = "Tuned";
		private ABB.Robotics.Tps.Windows.Forms.GroupBox GP_limit;
		/// <summary>
		/// Both editors take whole values from 30 to 300. The designer starts the min editor at 30
		/// and the max editor at 300.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.NumEditor textBox_minNum;
		private ABB.Robotics.Tps.Windows.Forms.NumEditor textBox_maxNum;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel label4;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel label3;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel label1;
		/// <summary>
		/// Set to true only after both limits have been read and parsed. set_fricLimit does nothing
		/// while it is false, so the designer defaults 300 and 30 are never written over controller
		/// values that could not be read.
		/// </summary>
		private bool fricLimitRead = false;
		
		
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Texts are set after InitializeComponent, because the controls must exist first. They
		/// replace the designer strings with the current locale's.
		/// </summary>
		public TpsForm_Advanced()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            //call resource manager to set texts into current locale language!
            this.label3.Text = GRM.TpsRM.GetString("TXT_MAX_FRIC_LEVEL");
            // label3 sits beside the max editor and label4 beside the min editor, so these keys
            // must stay paired with those controls.
            this.label4.Text = GRM.TpsRM.GetString("TXT_MIN_FRIC_LEVEL");

            // Only two column headers exist, so the module sub-item that UpdateFricDataList adds
            // has no column of its own.
            this.columnHeader4.Text = GRM.TpsRM.GetString("TXT_TUNE_RESULT_FD");
            this.columnHeader5.Text = GRM.TpsRM.GetString("TXT_TUNING_VALUE");
            this.columnHeader7.Text = GRM.TpsRM.GetString("TXT_TUNE_LVSTATUS");

            // OK is menu index 0 and Back is index 1.
            this.menuItem_Back.Text = GRM.TpsRM.GetString("TXT_MENU_BACK");
            this.menuItem_OK.Text = GRM.TpsRM.GetString("TXT_TABLE_OK");

            this.Text = GRM.TpsRM.GetString("TXT_FRIC_PARAM_SETTING");
		}

        /// <summary>
        /// Call this before showing the form. Until then both lists hold the designer's placeholder
        /// rows, which have no module sub-item.
        /// </summary>
        public void SetUp()
        {
            // UpdateFricDataList has no try block, so an exception from it leaves SetUp before the
            // limits and flags are read.
            UpdateFricDataList();
            // Catches every exception itself, so a failure here never stops the status read that
            // follows.
            update_fricLimit();
            // Reports its own errors in a message box.
            update_listView_fricdataStatus();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Makes a repeated Dispose call do nothing.
			if (IsDisposed) return;
			try
			{
				if ( disposing )
				{
                    // The data editor is not added to components, so it is disposed here by hand.
                    if (this.fp_fricdate != null)
                    {
                        this.fp_fricdate.Dispose();
                        this.fp_fricdate = null;
                    }
					// Handlers are removed before disposal so a late click cannot reach a
					// half-disposed form.
					if (menuItem_Back != null)
					{
						menuItem_Back.Click -= new System.EventHandler(this.menuItem_Back_Click);
						menuItem_Back.Dispose();
						menuItem_Back = null;
					}
					if (menuItem_OK != null)
					{
						menuItem_OK.Click -= new System.EventHandler(this.menuItem_OK_Click);
						menuItem_OK.Dispose();
						menuItem_OK = null;
					}
					// Column headers, the designer placeholder items and their sub-items are
					// disposed one by one.
					if (columnHeader4 != null)
					{
						columnHeader4.Dispose();
						columnHeader4 = null;
					}
					if (columnHeader5 != null)
					{
						columnHeader5.Dispose();
						columnHeader5 = null;
					}
					if (columnHeader7 != null)
					{
						columnHeader7.Dispose();
						columnHeader7 = null;
					}
					// UpdateFricDataList clears the placeholder rows from the list, but these
					// fields still refer to them, so they are disposed here.
					if (listViewItem3 != null)
					{
						listViewItem3.Dispose();
						listViewItem3 = null;
					}
					if (listViewItem4 != null)
					{
						listViewItem4.Dispose();
						listViewItem4 = null;
					}
					if (listViewItem5 != null)
					{
						listViewItem5.Dispose();
						listViewItem5 = null;
					}
					if (listViewItem6 != null)
					{
						listViewItem6.Dispose();
						listViewItem6 = null;
					}
					if (listViewItem7 != null)
					{
						listViewItem7.Dispose();
						listViewItem7 = null;
					}
					if (listViewSubItem9 != null)
					{
						listViewSubItem9.Dispose();
						listViewSubItem9 = null;
					}
					if (listViewItem8 != null)
					{
						listViewItem8.Dispose();
						listViewItem8 = null;
					}
					if (listViewSubItem2 != null)
					{
						listViewSubItem2.Dispose();
						listViewSubItem2 = null;
					}
					if (listViewItem8 != null)
					{
						listViewItem8.Dispose();
						listViewItem8 = null;
					}
					if (listViewItem9 != null)
					{
						listViewItem9.Dispose();
						listViewItem9 = null;
					}
					if (listViewSubItem1 != null)
					{
						listViewSubItem1.Dispose();
						listViewSubItem1 = null;
					}
					if (listViewSubItem3 != null)
					{
						listViewSubItem3.Dispose();
						listViewSubItem3 = null;
					}
					if (listViewSubItem5 != null)
					{
						listViewSubItem5.Dispose();
						listViewSubItem5 = null;
					}
					if (listViewItem10 != null)
					{
						listViewItem10.Dispose();
						listViewItem10 = null;
					}
					if (listViewSubItem6 != null)
					{
						listViewSubItem6.Dispose();
						listViewSubItem6 = null;
					}
					if (listViewSubItem7 != null)
					{
						listViewSubItem7.Dispose();
						listViewSubItem7 = null;
					}
					if (listViewSubItem4 != null)
					{
						listViewSubItem4.Dispose();
						listViewSubItem4 = null;
					}
					if (listViewSubItem8 != null)
					{
						listViewSubItem8.Dispose();
						listViewSubItem8 = null;
					}
					if (listViewItem11 != null)
					{
						listViewItem11.Dispose();
						listViewItem11 = null;
					}
					if (listViewItem12 != null)
					{
						listViewItem12.Dispose();
						listViewItem12 = null;
					}
					if (this.label4 != null)
					{
						this.label4.Dispose();
						this.label4 = null;
					}
					if (this.label3 != null)
					{
						this.label3.Dispose();
						this.label3 = null;
					}
					if (this.label1 != null)
					{
						this.label1.Dispose();
						this.label1 = null;
					}
					if (GP_limit != null)
					{
						GP_limit.Dispose();
						GP_limit = null;
					}
					if (textBox_maxNum != null)
					{
						textBox_maxNum.Dispose();
						textBox_maxNum = null;
					}
					if (textBox_minNum != null)
					{
						textBox_minNum.Dispose();
						textBox_minNum = null;
					}
					if (listViewSubItem10 != null)
					{
						listViewSubItem10.Dispose();
						listViewSubItem10 = null;
					}
					// Like the menu items, the list loses its Click handler before it is disposed.
					if (listView_FricDataList != null)
					{
						listView_FricDataList.Click -= new System.EventHandler(this.listView_FricDataList_Click);
						listView_FricDataList.Dispose();
						listView_FricDataList = null;
					}
					if (listView_fricdataStatus != null)
					{
						listView_fricdataStatus.Dispose();
						listView_fricdataStatus = null;
					}
					// Disposed after the child controls. The fields above are nulled, but
					// components is not.
					if (components != null) 
					{
						components.Dispose();
					}
				}
			}
			finally
			{
				// Runs even if disposing a child control throws, so the base form is always
				// cleaned up.
				base.Dispose( disposing );
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.menuItem_Back = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
            this.menuItem_OK = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
            this.listView_FricDataList = new ABB.Robotics.Tps.Windows.Forms.ListView();
            this.columnHeader4 = new ABB.Robotics.Tps.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new ABB.Robotics.Tps.Windows.Forms.ColumnHeader();
            this.listViewItem3 = new ABB.Robotics.Tps.Windows.Forms.ListViewItem();
            this.listViewSubItem1 = new ABB.Robotics.Tps.Windows.Forms.ListViewSubItem();
            this.listViewItem4 = new ABB.Robotics.Tps.Windows.Forms.ListViewItem();
            this.listViewSubItem3 = new ABB.Robotics.Tps.Windows.Forms.ListViewSubItem();
            this.listViewItem5 = new ABB.Robotics.Tps.Windows.Forms.ListViewItem();
            this.listViewSubItem5 = new ABB.Robotics.Tps.Windows.Forms.ListViewSubItem();
            this.listViewItem6 = new ABB.Robotics.Tps.Windows.Forms.ListViewItem();
            this.listViewSubItem7 = new ABB.Robotics.Tps.Windows.Forms.ListViewSubItem();
            this.listViewItem7 = new ABB.Robotics.Tps.Windows.Forms.ListViewItem();
            this.listViewSubItem9 = new ABB.Robotics.Tps.Windows.Forms.ListViewSubItem();
            this.listView_fricdataStatus = new ABB.Robotics.Tps.Windows.Forms.ListView();
            this.columnHeader7 = new ABB.Robotics.Tps.Windows.Forms.ColumnHeader();
            this.listViewItem8 = new ABB.Robotics.Tps.Windows.Forms.ListViewItem();
            this.listViewSubItem2 = new ABB.Robotics.Tps.Windows.Forms.ListViewSubItem();
            this.listViewItem9 = new ABB.Robotics.Tps.Windows.Forms.ListViewItem();
            this.listViewSubItem4 = new ABB.Robotics.Tps.Windows.Forms.ListViewSubItem();
            this.listViewItem10 = new ABB.Robotics.Tps.Windows.Forms.ListViewItem();
            this.listViewSubItem6 = new ABB.Robotics.Tps.Windows.Forms.ListViewSubItem();
            this.listViewItem11 = new ABB.Robotics.Tps.Windows.Forms.ListViewItem();
            this.listViewSubItem8 = new ABB.Robotics.Tps.Windows.Forms.ListViewSubItem();
            this.listViewItem12 = new ABB.Robotics.Tps.Windows.Forms.ListViewItem();
            this.listViewSubItem10 = new ABB.Robotics.Tps.Windows.Forms.ListViewSubItem();
            this.GP_limit = new ABB.Robotics.Tps.Windows.Forms.GroupBox();
            this.textBox_minNum = new ABB.Robotics.Tps.Windows.Forms.NumEditor();
            this.textBox_maxNum = new ABB.Robotics.Tps.Windows.Forms.NumEditor();
            this.label4 = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.label3 = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.label1 = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.GP_limit.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuItem_Back
            // 
            this.menuItem_Back.Checked = false;
            this.menuItem_Back.DockToRight = true;
            this.menuItem_Back.Enabled = true;
            this.menuItem_Back.Image = null;
            this.menuItem_Back.ImageSelected = null;
            this.menuItem_Back.Index = 1;
            this.menuItem_Back.Pressed = false;
            this.menuItem_Back.Text = "Back";
            this.menuItem_Back.Width = 128;
            this.menuItem_Back.Click += new System.EventHandler(this.menuItem_Back_Click);
            // 
            // menuItem_OK
            // 
            this.menuItem_OK.Checked = false;
            this.menuItem_OK.DockToRight = true;
            this.menuItem_OK.Enabled = true;
            this.menuItem_OK.Image = null;
            this.menuItem_OK.ImageSelected = null;
            this.menuItem_OK.Index = 0;
            this.menuItem_OK.Pressed = false;
            this.menuItem_OK.Text = "OK";
            this.menuItem_OK.Width = 128;
            this.menuItem_OK.Click += new System.EventHandler(this.menuItem_OK_Click);
            // 
            // listView_FricDataList
            // 
            this.listView_FricDataList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listView_FricDataList.Columns.Add(this.columnHeader4);
            this.listView_FricDataList.Columns.Add(this.columnHeader5);
            this.listView_FricDataList.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.listView_FricDataList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.listView_FricDataList.Items.Add(this.listViewItem3);
            this.listView_FricDataList.Items.Add(this.listViewItem4);
            this.listView_FricDataList.Items.Add(this.listViewItem5);
            this.listView_FricDataList.Items.Add(this.listViewItem6);
            this.listView_FricDataList.Items.Add(this.listViewItem7);
            this.listView_FricDataList.ListViewItemFont = 12F;
            this.listView_FricDataList.Location = new System.Drawing.Point(3, 147);
            this.listView_FricDataList.MultiSelect = true;
            this.listView_FricDataList.ScrollButtonSize = ABB.Robotics.Tps.Windows.Forms.ScrollImageSize.Small;
            this.listView_FricDataList.SelectionEnabledOverScrollbuttons = true;
            this.listView_FricDataList.Size = new System.Drawing.Size(502, 197);
            this.listView_FricDataList.Sorting = ABB.Robotics.Tps.Windows.Forms.SortOrder.Ascending;
            this.listView_FricDataList.TabIndex = 14;
            this.listView_FricDataList.TopItemIndex = 0;
            this.listView_FricDataList.View = System.Windows.Forms.View.Details;
            this.listView_FricDataList.Click += new System.EventHandler(this.listView_FricDataList_Click);
            // 
            // columnHeader4
            // 
            this.columnHeader4.HeaderSorter = null;
            this.columnHeader4.Text = "Frilc Object";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.columnHeader4.Width = 200;
            // 
            // columnHeader5
            // 
            this.columnHeader5.HeaderSorter = null;
            this.columnHeader5.Text = "Value";
            this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.columnHeader5.Width = 300;
            // 
            // listViewItem3
            // 
            this.listViewItem3.ItemName = "LVItem";
            this.listViewItem3.ListView = this.listView_FricDataList;
            this.listViewItem3.SubItems.Add(this.listViewSubItem1);
            this.listViewItem3.Text = "GlobalFricData_1";
            // 
            // listViewSubItem1
            // 
            this.listViewSubItem1.ForeColor = System.Drawing.Color.Black;
            this.listViewSubItem1.ImageIndex = -1;
            this.listViewSubItem1.Text = "[100,100,100,100,100,100]";
            // 
            // listViewItem4
            // 
            this.listViewItem4.ItemName = "LVItem";
            this.listViewItem4.ListView = this.listView_FricDataList;
            this.listViewItem4.SubItems.Add(this.listViewSubItem3);
            this.listViewItem4.Text = "GlobalFricData_2";
            // 
            // listViewSubItem3
            // 
            this.listViewSubItem3.ForeColor = System.Drawing.Color.Black;
            this.listViewSubItem3.ImageIndex = -1;
            this.listViewSubItem3.Text = "[100,100,100,100,100,100]";
            // 
            // listViewItem5
            // 
            this.listViewItem5.ItemName = "LVItem";
            this.listViewItem5.ListView = this.listView_FricDataList;
            this.listViewItem5.SubItems.Add(this.listViewSubItem5);
            this.listViewItem5.Text = "GlobalFricData_3";
            // 
            // listViewSubItem5
            // 
            this.listViewSubItem5.ForeColor = System.Drawing.Color.Black;
            this.listViewSubItem5.ImageIndex = -1;
            this.listViewSubItem5.Text = "[100,100,100,100,100,100]";
            // 
            // listViewItem6
            // 
            this.listViewItem6.ItemName = "LVItem";
            this.listViewItem6.ListView = this.listView_FricDataList;
            this.listViewItem6.SubItems.Add(this.listViewSubItem7);
            this.listViewItem6.Text = "GlobalFricData_4";
            // 
            // listViewSubItem7
            // 
            this.listViewSubItem7.ForeColor = System.Drawing.Color.Black;
            this.listViewSubItem7.ImageIndex = -1;
            this.listViewSubItem7.Text = "[100,100,100,100,100,100]";
            // 
            // listViewItem7
            // 
            this.listViewItem7.ItemName = "LVItem";
            this.listViewItem7.ListView = this.listView_FricDataList;
            this.listViewItem7.SubItems.Add(this.listViewSubItem9);
            this.listViewItem7.Text = "GlobalFricData_5";
            // 
            // listViewSubItem9
            // 
            this.listViewSubItem9.ForeColor = System.Drawing.Color.Black;
            this.listViewSubItem9.ImageIndex = -1;
            this.listViewSubItem9.Text = "[100,100,100,100,100,100]";
            // 
            // listView_fricdataStatus
            // 
            this.listView_fricdataStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listView_fricdataStatus.CheckBoxes = true;
            this.listView_fricdataStatus.Columns.Add(this.columnHeader7);
            this.listView_fricdataStatus.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.listView_fricdataStatus.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.listView_fricdataStatus.Items.Add(this.listViewItem8);
            this.listView_fricdataStatus.Items.Add(this.listViewItem9);
            this.listView_fricdataStatus.Items.Add(this.listViewItem10);
            this.listView_fricdataStatus.Items.Add(this.listViewItem11);
            this.listView_fricdataStatus.Items.Add(this.listViewItem12);
            this.listView_fricdataStatus.ListViewItemFont = 12F;
            this.listView_fricdataStatus.Location = new System.Drawing.Point(505, 147);
            this.listView_fricdataStatus.MultiSelect = true;
            this.listView_fricdataStatus.ScrollButtonSize = ABB.Robotics.Tps.Windows.Forms.ScrollImageSize.Small;
            this.listView_fricdataStatus.SelectionEnabledOverScrollbuttons = true;
            this.listView_fricdataStatus.Size = new System.Drawing.Size(132, 197);
            this.listView_fricdataStatus.Sorting = ABB.Robotics.Tps.Windows.Forms.SortOrder.None;
            this.listView_fricdataStatus.TabIndex = 15;
            this.listView_fricdataStatus.TopItemIndex = 0;
            this.listView_fricdataStatus.View = System.Windows.Forms.View.Details;
            this.listView_fricdataStatus.Click += new System.EventHandler(this.listView_fricdataStatus_Click);
            // 
            // columnHeader7
            // 
            this.columnHeader7.HeaderSorter = null;
            this.columnHeader7.Text = "Status";
            this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.columnHeader7.Width = 300;
            // 
            // listViewItem8
            // 
            this.listViewItem8.ItemName = "LVItem";
            this.listViewItem8.ListView = this.listView_fricdataStatus;
            this.listViewItem8.SubItems.Add(this.listViewSubItem2);
            this.listViewItem8.Text = "NoTuned";
            // 
            // listViewSubItem2
            // 
            this.listViewSubItem2.ForeColor = System.Drawing.Color.Black;
            this.listViewSubItem2.ImageIndex = -1;
            this.listViewSubItem2.Text = "[100,100,100,100,100,100]";
            // 
            // listViewItem9
            // 
            this.listViewItem9.ItemName = "LVItem";
            this.listViewItem9.ListView = this.listView_fricdataStatus;
            this.listViewItem9.SubItems.Add(this.listViewSubItem4);
            this.listViewItem9.Text = "NoTuned";
            // 
            // listViewSubItem4
            // 
            this.listViewSubItem4.ForeColor = System.Drawing.Color.Black;
            this.listViewSubItem4.ImageIndex = -1;
            this.listViewSubItem4.Text = "[100,100,100,100,100,100]";
            // 
            // listViewItem10
            // 
            this.listViewItem10.ItemName = "LVItem";
            this.listViewItem10.ListView = this.listView_fricdataStatus;
            this.listViewItem10.SubItems.Add(this.listViewSubItem6);
            this.listViewItem10.Text = "NoTuned";
            // 
            // listViewSubItem6
            // 
            this.listViewSubItem6.ForeColor = System.Drawing.Color.Black;
            this.listViewSubItem6.ImageIndex = -1;
            this.listViewSubItem6.Text = "[100,100,100,100,100,100]";
            // 
            // listViewItem11
            // 
            this.listViewItem11.ItemName = "LVItem";
            this.listViewItem11.ListView = this.listView_fricdataStatus;
            this.listViewItem11.SubItems.Add(this.listViewSubItem8);
            this.listViewItem11.Text = "NoTuned";
            // 
            // listViewSubItem8
            // 
            this.listViewSubItem8.ForeColor = System.Drawing.Color.Black;
            this.listViewSubItem8.ImageIndex = -1;
            this.listViewSubItem8.Text = "[100,100,100,100,100,100]";
            // 
            // listViewItem12
            // 
            this.listViewItem12.ItemName = "LVItem";
            this.listViewItem12.ListView = this.listView_fricdataStatus;
            this.listViewItem12.SubItems.Add(this.listViewSubItem10);
            this.listViewItem12.Text = "NoTuned";
            // 
            // listViewSubItem10
            // 
            this.listViewSubItem10.ForeColor = System.Drawing.Color.Black;
            this.listViewSubItem10.ImageIndex = -1;
            this.listViewSubItem10.Text = "[100,100,100,100,100,100]";
            // 
            // GP_limit
            // 
            this.GP_limit.Controls.Add(this.textBox_minNum);
            this.GP_limit.Controls.Add(this.textBox_maxNum);
            this.GP_limit.Controls.Add(this.label4);
            this.GP_limit.Controls.Add(this.label3);
            this.GP_limit.Controls.Add(this.label1);
            this.GP_limit.HorizontalAlign = ABB.Robotics.Tps.Windows.Forms.HorAlign.Left;
            this.GP_limit.LineStyle = ABB.Robotics.Tps.Windows.Forms.LineStyle.Engraved;
            this.GP_limit.Location = new System.Drawing.Point(3, 24);
            this.GP_limit.Name = "GP_limit";
            this.GP_limit.Size = new System.Drawing.Size(634, 117);
            this.GP_limit.Title = "";
            this.GP_limit.VerticalAlign = ABB.Robotics.Tps.Windows.Forms.VerAlign.Top;
            // 
            // textBox_minNum
            // 
            this.textBox_minNum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox_minNum.CaretVisible = false;
            this.textBox_minNum.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.textBox_minNum.Location = new System.Drawing.Point(259, 79);
            this.textBox_minNum.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.textBox_minNum.Minimum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.textBox_minNum.Multiline = true;
            this.textBox_minNum.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.textBox_minNum.SelectionLength = 0;
            this.textBox_minNum.SelectionStart = 0;
            this.textBox_minNum.SelectionVisible = false;
            this.textBox_minNum.Size = new System.Drawing.Size(159, 27);
            this.textBox_minNum.TabIndex = 9;
            this.textBox_minNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.textBox_minNum.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // textBox_maxNum
            // 
            this.textBox_maxNum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox_maxNum.CaretVisible = false;
            this.textBox_maxNum.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.textBox_maxNum.Location = new System.Drawing.Point(259, 38);
            this.textBox_maxNum.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.textBox_maxNum.Minimum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.textBox_maxNum.Multiline = true;
            this.textBox_maxNum.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.textBox_maxNum.SelectionLength = 0;
            this.textBox_maxNum.SelectionStart = 0;
            this.textBox_maxNum.SelectionVisible = false;
            this.textBox_maxNum.Size = new System.Drawing.Size(159, 27);
            this.textBox_maxNum.TabIndex = 7;
            this.textBox_maxNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.textBox_maxNum.Value = new decimal(new int[] {
            300,
            0,
            0,
            0});
            // 
            // label4
            // 
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.label4.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.label4.Location = new System.Drawing.Point(3, 80);
            this.label4.Multiline = true;
            this.label4.Size = new System.Drawing.Size(204, 28);
            this.label4.TabIndex = 11;
            this.label4.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.label4.Title = "Min Fric";
            // 
            // label3
            // 
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.label3.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.label3.Location = new System.Drawing.Point(3, 37);
            this.label3.Multiline = true;
            this.label3.Size = new System.Drawing.Size(204, 28);
            this.label3.TabIndex = 12;
            this.label3.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.label3.Title = "Max Fric";
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.label1.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.label1.Location = new System.Drawing.Point(168, 11);
            this.label1.Multiline = true;
            this.label1.Size = new System.Drawing.Size(154, 28);
            this.label1.TabIndex = 14;
            this.label1.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.label1.Title = "";
            // 
            // TpsForm_Advanced
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.GP_limit);
            this.Controls.Add(this.listView_fricdataStatus);
            this.Controls.Add(this.listView_FricDataList);
            this.MainMenu.MenuItems.Add(this.menuItem_OK);
            this.MainMenu.MenuItems.Add(this.menuItem_Back);
            this.Size = new System.Drawing.Size(640, 390);
            this.Text = "Tuning Setting";
            this.Controls.SetChildIndex(this.listView_FricDataList, 0);
            this.Controls.SetChildIndex(this.listView_fricdataStatus, 0);
            this.Controls.SetChildIndex(this.GP_limit, 0);
            this.GP_limit.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Opens an editor for the chosen friction data set. When it closes, the list is refreshed
		/// from the controller.
		/// </summary>
		private void listView_FricDataList_Click(object sender, System.EventArgs e)
		{
            // Stays null once it is handed to an editor, so the finally block disposes it only
            // when no editor took it.
            RapidData rd = null;

            try
            {
                ListViewItem selectedLVItem = listView_FricDataList.SelectedItem;
                // With no selection nothing is looked up; the finally block still runs, with rd
                // null.
                if (selectedLVItem == null) return;
                string rdName = selectedLVItem.Text;
                // Index 2 is the module name that UpdateFricDataList adds after the value, with
                // the item text at index 0. A designer placeholder row has no index 2, so clicking
                // one goes to the SystemException handler.
                string moduleName = selectedLVItem.SubItems[2].Text;

                // The lookup uses both module and name. If it yields null, no editor opens and no
                // message is shown.
                SDKWrapper.GetRdWithName(moduleName, rdName, out rd);
                if (rd != null)
                {
                    // The previous editor is unhooked before disposal so its Closing handler
                    // cannot refresh the list again.
                    if (this.fp_fricdate != null)
                    {
                        this.fp_fricdate.Closing -= new System.ComponentModel.CancelEventHandler(this.fp_FricData_Closing);
                        this.fp_fricdate.Dispose();
                        this.fp_fricdate = null;
                    }
                    // The editor title is the data name, not the list row text.
                    this.fp_fricdate = new ABB.Robotics.Tps.Windows.Forms.FpRapidData(rd);
                    this.fp_fricdate.Text = rd.Name;
                    this.fp_fricdate.Closing += new System.ComponentModel.CancelEventHandler(this.fp_FricData_Closing);
                    // The list is refreshed only later, by fp_FricData_Closing, not here after
                    // ShowMe.
                    this.fp_fricdate.ShowMe(this);
                    // The open editor keeps using rd, so it is not disposed here.
                    rd = null;
                }
            }
            catch (LsCut_Exception cutex)
            {
                // The error is logged and then shown to the user.
                FPDebug.WriteToLog("LsCut_Exception with listView_FricDataList_DoubleClick ", DebugLevel.General);
                GRM.ShowExceptionMsg(this, cutex.Message);
            }
            catch (SystemException ex)
            {
                FPDebug.WriteToLog("SystemException with listView_FricDataList_DoubleClick ", DebugLevel.General);
                GRM.ShowExceptionMsg(this, ex.Message);
            }
            finally
            {
                // Reached with rd set only if something between the lookup and the hand-over
                // failed.
                if (rd != null) { rd.Dispose(); rd = null; }
            }
            return;
		}

        /// <summary>
        /// Rebuilds the list from the controller. Clear drops the designer placeholders and any
        /// earlier rows.
        /// </summary>
        private void UpdateFricDataList()
        {
            // Clearing first means a failure inside the loop leaves only the rows added before it.
            listView_FricDataList.Items.Clear();
            // ListFricDataName and ListFricDataModule are read in parallel by index, so the module
            // list must be at least as long as the name list.
            for (int i = 0; i < SDKWrapper.ListFricDataName.Count; i++)
            {
                string rdName = SDKWrapper.ListFricDataName[i];
                ListViewItem lvItem = new ListViewItem(rdName);
                string rdValue = string.Empty;
                // The value is looked up by name alone, while the click handler passes the module
                // as well.
                SDKWrapper.GetRdWithName(rdName, out rdValue);
                lvItem.SubItems.Add(rdValue);
                // Module name for this row, read from the same index i as the name.
                lvItem.SubItems.Add(SDKWrapper.ListFricDataModule[i]);
                // Name and module are stored on the same item, so the ascending sort does not
                // break the pairing the click handler relies on.
                listView_FricDataList.Items.Add(lvItem);
            }
        }

        /// <summary>
        /// Errors are only logged, not shown. e.Cancel is never set, so the editor always closes
        /// even if the refresh fails.
        /// </summary>
        private void fp_FricData_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // A general exception, a cut exception or a system exception from the rebuild is
                // logged. Any other exception type is not caught here.
                UpdateFricDataList();
            }
            catch (ABB.Robotics.GeneralException ex1)
            {
                FPDebug.WriteToLog("GeneralException with fp_FricData_Closing " + ex1.Message, DebugLevel.General);
            }
            catch (LsCut_Exception ex2)
            {
                FPDebug.WriteToLog("LsCut_Exception with fp_FricData_Closing " + ex2.Message, DebugLevel.General);
            }
            catch (SystemException ex3)
            {
                FPDebug.WriteToLog("SystemException with fp_FricData_Closing " + ex3.Message, DebugLevel.General);
            }
            return;
        }

        /// <summary>
        /// Both values are parsed as whole numbers. Any exception is swallowed and ends the method,
        /// so if the max read fails the min is not read either. Editors that are not updated keep
        /// their earlier values, 300 and 30 from the designer.
        /// </summary>
        private void update_fricLimit()
        {
            // Reused for both limits; each lookup overwrites it.
            string rdValue = string.Empty;
            try
            {
                SDKWrapper.GetRdWithName(SDKWrapper.MaxFricLimitNum, out rdValue);
                // int.Parse takes only a whole-number string, for example "120" gives 120. A
                // string such as "45.5" throws FormatException, which the catch below logs.
                textBox_maxNum.Value = Convert.ToDecimal(int.Parse(rdValue));
                SDKWrapper.GetRdWithName(SDKWrapper.MinFricLimitNum, out rdValue);
                textBox_minNum.Value = Convert.ToDecimal(int.Parse(rdValue));
                // Reached only when both limits parsed; if the min parse fails, the max editor has
                // already been updated.
                fricLimitRead = true;
            }
            catch (Exception ex)
            {
                FPDebug.WriteToLog("Exception with update_fricLimit " + ex.Message, DebugLevel.General);
            }
        }

        /// <summary>
        /// Writes the max limit, then the min, from the editors. No check is made that min is below
        /// max. If the max write throws, the min is not written.
        /// </summary>
        private void set_fricLimit()
        {
            RapidData rd = null;
            // Returns before any controller access when the limits were never read.
            if (!fricLimitRead) return;

            try
            {
                // The lookups here name the FricDataModle module, unlike the name-only read in
                // update_fricLimit.
                SDKWrapper.GetRdWithName(SDKWrapper.FricDataModle, SDKWrapper.MaxFricLimitNum, out rd);
                if (rd != null)
                {
                    Num num = new Num();
                    // The editor's decimal is turned into a string and parsed into a Num, for
                    // example 120 becomes "120".
                    num.FillFromString(textBox_maxNum.Value.ToString());
                    rd.Value = num;
                    // rd is reused for the min lookup, so it is disposed here before being
                    // overwritten. The finally block covers only the last instance.
                    if (rd != null) { rd.Dispose(); rd = null; }
                }
                // Runs even if the max lookup returned null, so the min can be written without the
                // max.
                SDKWrapper.GetRdWithName(SDKWrapper.FricDataModle, SDKWrapper.MinFricLimitNum, out rd);
                if (rd != null)
                {
                    Num num = new Num();
                    num.FillFromString(textBox_minNum.Value.ToString());
                    rd.Value = num;
                    if (rd != null) { rd.Dispose(); rd = null; }
                }
            }
            catch (LsCut_Exception ex)
            {
                // Logged and shown. The form still closes afterward, since menuItem_OK_Click calls
                // CloseMe regardless.
                FPDebug.WriteToLog("LsCut_Exception with set_fricLimit ", DebugLevel.General);
                GRM.ShowExceptionMsg(this, ex.Message);
            }
            catch (SystemException ex)
            {
                FPDebug.WriteToLog("SystemException with set_fricLimit ", DebugLevel.General);
                GRM.ShowExceptionMsg(this, ex.Message);
            }
            finally
            {
                if (rd != null) { rd.Dispose(); rd = null; }
            }
            return;
        }

        /// <summary>
        /// The text is display only, since set_fricdataStatus writes the Checked state and not the
        /// text. A checked item gets NoTuned and an unchecked one gets Tuned.
        /// </summary>
        private void listView_fricdataStatus_Click(object sender, System.EventArgs e)
        {
            // With no selected row, nothing changes.
            ListViewItem selectedLVItem = listView_fricdataStatus.SelectedItem;
            if (selectedLVItem != null)
            {
                if (selectedLVItem.Checked)
                {
                    selectedLVItem.Text = strNoTuned;
                }
                else
                {
                    selectedLVItem.Text = strTuned;
                }
            }
            return;
        }

        /// <summary>
        /// Writes the five check boxes into the status array in the CW_Base2 module. If the data is
        /// not an array of exactly 5 elements, nothing is written and no message is shown.
        /// </summary>
        private void set_fricdataStatus()
        {
            RapidData rd = null;
            try
            {
                // Same lookup as update_listView_fricdataStatus, so both read and write the same
                // array.
                SDKWrapper.GetRdWithName(strCW_Base2, SDKWrapper.GlobalFricDataStatus, out rd);
                if (rd != null)
                {
                    // Data that is not an array is skipped without a message; only a null lookup
                    // gets the info message below.
                    if (rd.IsArray)
                    {
                        ArrayData arrData = (ArrayData)rd.Value;
                        if (arrData.Length == 5)
                        {
                            // RAPID array indices start at 1, so element i pairs with list row i -
                            // 1. Example: i = 1 is row 0 and i = 5 is row 4.
                            for (int i = 1; i <= 5; i++)
                            {
                                // Relies on the list having at least five rows, which the
                                // designer's five placeholders provide.
                                bool bChecked = listView_fricdataStatus.Items[i - 1].Checked;
                                // The element is read first to get a Bool value object, then
                                // filled and written back, so each element is written in its own
                                // call. A failure partway leaves the earlier elements already
                                // written.
                                Bool b = (Bool)rd.ReadItem(new int[1] { (i) });
                                b.FillFromBool(bChecked);
                                rd.WriteItem(b, new int[1] {i});
                            }
                        }
                    }
                }
                else
                {
                    // Shows the localized unknown-reference text followed by the data name.
                    GRM.ShowInfoMsg(this, GRM.TpsRM.GetString("TXT_TUNE_REFERUNKNOWN") + " " +
                        SDKWrapper.GlobalFricDataStatus);
                }
            }
            catch (LsCut_Exception ex)
            {
                FPDebug.WriteToLog("LsCut_Exception with listView_FricDataList_DoubleClick ", DebugLevel.General);
                GRM.ShowExceptionMsg(this, ex.Message);
            }
            catch (SystemException ex)
            {
                FPDebug.WriteToLog("SystemException with listView_FricDataList_DoubleClick ", DebugLevel.General);
                GRM.ShowExceptionMsg(this, ex.Message);
            }
            finally
            {
                if (rd != null) { rd.Dispose(); rd = null; }
            }
            return;
        }

        /// <summary>
        /// Loads the five tuned flags into the status list, setting both the text and the check
        /// box. An array of any length other than 5 leaves the list as it was, without a message.
        /// </summary>
        private void update_listView_fricdataStatus()
        {
            RapidData rd = null;
            try
            {
                // If this read fails, the designer placeholders stay, all five labelled NoTuned
                // and unchecked.
                SDKWrapper.GetRdWithName(strCW_Base2, SDKWrapper.GlobalFricDataStatus, out rd);
                if (rd != null)
                {
                    if (rd.IsArray)
                    {
                        ArrayData arrData = (ArrayData)rd.Value;
                        if (arrData.Length == 5)
                        {
                            bool isRdChecked;
                            for (int i = 1; i <= 5; i++)
                            {
                                // Each element is read separately and converted from Bool to bool.
                                // Example: a true element 3 makes row 2 read Tuned and be checked.
                                isRdChecked = (bool)(Bool)rd.ReadItem(new int[] { i });
                                if (isRdChecked)
                                {
                                    listView_fricdataStatus.Items[i - 1].Text = strTuned;
                                    listView_fricdataStatus.Items[i - 1].Checked = isRdChecked;
                                }
                                else
                                {
                                    listView_fricdataStatus.Items[i - 1].Text = strNoTuned;
                                    listView_fricdataStatus.Items[i - 1].Checked = isRdChecked;
                                }
                            }
                        }
                    }
                }
                else
                {
                    GRM.ShowInfoMsg(this, GRM.TpsRM.GetString("TXT_TUNE_REFERUNKNOWN") + " " +
                        SDKWrapper.GlobalFricDataStatus);
                }
            }
            catch (LsCut_Exception ex)
            {
                FPDebug.WriteToLog("LsCut_Exception with listView_FricDataList_DoubleClick ", DebugLevel.General);
                GRM.ShowExceptionMsg(this, ex.Message);
            }
            catch (SystemException ex)
            {
                FPDebug.WriteToLog("SystemException with listView_FricDataList_DoubleClick ", DebugLevel.General);
                GRM.ShowExceptionMsg(this, ex.Message);
            }
            finally
            {
                if (rd != null) { rd.Dispose(); rd = null; }
            }
            return;
        }

		/// <summary>
		/// The status is written before the limits. Each step shows its own error, but the form
		/// closes even if either write failed.
		/// </summary>
		private void menuItem_OK_Click(object sender, System.EventArgs e)
		{
            // Flags are written first, so a failure in the limit write leaves the flags already
            // written.
            set_fricdataStatus();
            // Does nothing if the limits were never read successfully.
            set_fricLimit();
			CloseMe();		
		}

		private void menuItem_Back_Click(object sender, System.EventArgs e)
		{
			// Back discards check-box and limit edits, since only the OK handler calls the set
			// methods.
			CloseMe();
		}
	}
}
