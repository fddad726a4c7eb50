/*
 * A dialog where the operator redefines one direction vector of a cutting frame by teaching two
 * robot positions. SetUp receives a MiddleLayer and fills the form in three steps. Parameter 2
 * gives point 1, parameters 11 and 12 give the tool and work object names, and parameters 3 and 4
 * give the frame data offered in the combo box. Modify Position captures the robot's current
 * target into point 1 or point 2. OK then writes the unit vector from point 1 to point 2 into the
 * RAPID data behind parameter 3 or 4 and closes the form. SetUp must run before the menus are
 * used, because _midLayer, _robTarget1, _currentVect, _tool and _wobj are all loaded by it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using ABB.Robotics;
using ABB.Robotics.Tps.Windows.Forms;
using ABB.Robotics.Tps.Taf;

using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.RapidDomain;
using ABB.Robotics.GTPU;
using ABB.Robotics.GTPU.Windows.Forms;
using String = System.String;

namespace TpsView_SelbeVia
{
	/// <summary>
	/// After the form closes, the caller reads IsFrameChanged to learn whether OK wrote a new
	/// vector.
	/// </summary>
	internal class TpsForm_Frame : ABB.Robotics.Tps.Windows.Forms.TpsForm
	{
		#region Private Fields
		private ABB.Robotics.Tps.Windows.Forms.MenuItem menuItem_ModifyPos;
		private ABB.Robotics.Tps.Windows.Forms.MenuItem menuItem_OK;
		private ABB.Robotics.Tps.Windows.Forms.MenuItem menuItem_Cancel;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_DesCFD;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_DesFrame;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_TCP;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_DesTool;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_Wobj;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_DescWobj;
		private ABB.Robotics.Tps.Windows.Forms.TextBox textBox_DescFrameDefine;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_VVect;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_Shape;		
		/// <summary>
		/// True only when parameter 3 names RAPID data and was added to the combo box first, so
		/// combo index 0 means the x entry only while this is set.
		/// </summary>
		private bool _flagVectX;
		/// <summary>
		/// Holds "x" or "y", and OK uses it to choose parameter 3 or 4 as the write target; with
		/// any other value OK writes nothing but still marks the frame changed and closes.
		/// </summary>
		private string _currentVect = string.Empty;
		/// <summary>
		/// Filled from parameter 11; Modify Position refuses to capture unless this matches the
		/// controller's active tool, ignoring case.
		/// </summary>
		private string _tool = string.Empty;
		/// <summary>
		/// Filled from parameter 12, or "wobj0" when that parameter is absent; it is compared with
		/// the active work object the same way as _tool.
		/// </summary>
		private string _wobj = string.Empty;
		/// <summary>
		/// Set to true only by a completed OK, or from outside through IsFrameChanged.
		/// </summary>
		private bool _bChanged;
		private ABB.Robotics.Tps.Windows.Forms.ListView listView_Points;
		private ABB.Robotics.Tps.Windows.Forms.ColumnHeader ch_Point;
		private ABB.Robotics.Tps.Windows.Forms.ColumnHeader ch_Status;
		private ABB.Robotics.Tps.Windows.Forms.ListViewItem listViewItem_P1;
		private ABB.Robotics.Tps.Windows.Forms.ListViewItem listViewItem_P2;
		private ABB.Robotics.Tps.Windows.Forms.ListViewSubItem listViewSubItem1;
		private ABB.Robotics.Tps.Windows.Forms.ListViewSubItem listViewSubItem2;
		private ABB.Robotics.Tps.Windows.Forms.ComboBox comboBox_Frame;
		private ABB.Robotics.Tps.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.ImageList imgs_shape;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_DescShape;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The start point: loaded from parameter 2 in SetUp, or re-captured by Modify Position on
		/// the first row.
		/// </summary>
		private RobTarget _robTarget1;
		/// <summary>
		/// The end point, which only Modify Position on the second row sets.
		/// </summary>
		private RobTarget _robTarget2;

		/// <summary>
		/// Set by SetUp. The fill methods return false while it is null, but _SetImagePicture and
		/// the OK handler dereference it without a check.
		/// </summary>
		private MiddleLayer _midLayer;

		//frame img enum for convenience.
		enum FrameImgEnum
		{
			CircleX,
			RectX,
			SlotX,
			HexX,
			CadX,
			CircleZ,
			RectZ,
			SlotZ,
			HexZ,
			CadZ,
		}
		#endregion Private Fields

		#region Constructors

		/// <summary>
		/// The controls must exist before their texts and images are assigned, so
		/// InitializeComponent runs first; the form still needs SetUp before it is shown.
		/// </summary>
		public TpsForm_Frame()
		{
			InitializeComponent();
			_InitTextResources();
			_InitImgResources();
		}
		#endregion Constructors

		#region Properties and indexers
		public bool IsFrameChanged
		{
			get
			{
				return _bChanged;
			}
			set
			{
				_bChanged = value;
			}
		}
		#endregion

		#region Methods
        /// <summary>
        /// Dispose all resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The IsDisposed guard lets a second Dispose do nothing. Handlers are unhooked before
            // each control is disposed, and base.Dispose sits in finally so it runs even if a
            // dispose throws.
            if (! base.IsDisposed)
            {
                try
                {
                    if (disposing)
                    {
                        // The MiddleLayer comes from the caller through SetUp, so it is only
                        // released here and not disposed.
                        _midLayer = null;
                        if (menuItem_ModifyPos != null)
                        {
                            menuItem_ModifyPos.Click -= new EventHandler(this.menuItem_ModifyPos_Click);
                            menuItem_ModifyPos.Dispose();
                            menuItem_ModifyPos = null;
                        }
                        if (menuItem_OK != null)
                        {
                            menuItem_OK.Click -= new EventHandler(this.menuItem_OK_Click);
                            menuItem_OK.Dispose();
                            menuItem_OK = null;
                        }
                        if (menuItem_Cancel != null)
                        {
                            menuItem_Cancel.Click -= new EventHandler(this.menuItem_Cancel_Click);
                            menuItem_Cancel.Dispose();
                            menuItem_Cancel = null;
                        }
                        if (listView_Points != null)
                        {
                            listView_Points.SelectedIndexChanged -= new EventHandler(this.listView_Points_SelectedIndexChanged);
                            listView_Points.Dispose();
                            listView_Points = null;
                        }
                        if (imgs_shape != null)
                        {
                            imgs_shape.Dispose();
                            imgs_shape = null;
                        }
                        if (pictureBox != null)
                        {
                            pictureBox.Dispose();
                            pictureBox = null;
                        }
                        if (components != null)
                        {
                            components.Dispose();
                        }
                    }//if (disposing is true)
                }
                finally
                {
                    base.Dispose (disposing);
                }
            }//if (! IsDisposed)
        }
        
		/// <summary>
		/// Both list rows carry their status text in SubItems[1]. The second row starts as "-", the
		/// marker Modify Position checks and a frame change restores. OK and Modify Position start
		/// disabled, while Cancel stays enabled.
		/// </summary>
		private void InitializeComponent()
		{
			this.menuItem_ModifyPos = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
			this.menuItem_OK = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
			this.menuItem_Cancel = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
			this.tpsLabel_DesCFD = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
			this.tpsLabel_DesFrame = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
			this.tpsLabel_TCP = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
			this.tpsLabel_DesTool = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
			this.tpsLabel_Wobj = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
			this.tpsLabel_DescWobj = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
			this.textBox_DescFrameDefine = new ABB.Robotics.Tps.Windows.Forms.TextBox();
			this.tpsLabel_VVect = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
			this.tpsLabel_Shape = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
			this.listView_Points = new ABB.Robotics.Tps.Windows.Forms.ListView();
			this.ch_Point = new ABB.Robotics.Tps.Windows.Forms.ColumnHeader();
			this.ch_Status = new ABB.Robotics.Tps.Windows.Forms.ColumnHeader();
			this.listViewItem_P1 = new ABB.Robotics.Tps.Windows.Forms.ListViewItem();
			listViewSubItem2 = new ABB.Robotics.Tps.Windows.Forms.ListViewSubItem();
			this.listViewItem_P2 = new ABB.Robotics.Tps.Windows.Forms.ListViewItem();
			listViewSubItem1 = new ABB.Robotics.Tps.Windows.Forms.ListViewSubItem();
			this.comboBox_Frame = new ABB.Robotics.Tps.Windows.Forms.ComboBox();
			this.pictureBox = new ABB.Robotics.Tps.Windows.Forms.PictureBox();
			this.imgs_shape = new System.Windows.Forms.ImageList();
			this.tpsLabel_DescShape = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.SuspendLayout();
            // 
            // menuItem_ModifyPos
            // 
            this.menuItem_ModifyPos.Checked = false;
            this.menuItem_ModifyPos.DockToRight = true;
            this.menuItem_ModifyPos.Enabled = false;
            this.menuItem_ModifyPos.Image = null;
            this.menuItem_ModifyPos.ImageSelected = null;
            this.menuItem_ModifyPos.Index = 0;
            this.menuItem_ModifyPos.Pressed = false;
            this.menuItem_ModifyPos.Toggle = false;
            this.menuItem_ModifyPos.Width = 128;
            this.menuItem_ModifyPos.Click += new System.EventHandler(this.menuItem_ModifyPos_Click);
            // 
            // menuItem_OK
            // 
            this.menuItem_OK.Checked = false;
            this.menuItem_OK.DockToRight = true;
            this.menuItem_OK.Enabled = false;
            this.menuItem_OK.Image = null;
            this.menuItem_OK.ImageSelected = null;
            this.menuItem_OK.Index = 1;
            this.menuItem_OK.Pressed = false;
            this.menuItem_OK.Toggle = false;
            this.menuItem_OK.Width = 128;
            this.menuItem_OK.Click += new System.EventHandler(this.menuItem_OK_Click);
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
            // tpsLabel_DesCFD
            // 
            this.tpsLabel_DesCFD.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel_DesCFD.Location = new System.Drawing.Point(10, 30);
            this.tpsLabel_DesCFD.Size = new System.Drawing.Size(260, 24);
            this.tpsLabel_DesCFD.TabIndex = 3;
            this.tpsLabel_DesCFD.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_DesCFD.Title = "";
            // 
            // tpsLabel_DesFrame
            // 
            this.tpsLabel_DesFrame.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel_DesFrame.Location = new System.Drawing.Point(10, 174);
            this.tpsLabel_DesFrame.Size = new System.Drawing.Size(103, 24);
            this.tpsLabel_DesFrame.TabIndex = 4;
            this.tpsLabel_DesFrame.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_DesFrame.Title = "Frame:";
            // 
            // tpsLabel_TCP
            // 
            this.tpsLabel_TCP.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel_TCP.Location = new System.Drawing.Point(119, 60);
            this.tpsLabel_TCP.Size = new System.Drawing.Size(199, 24);
            this.tpsLabel_TCP.TabIndex = 7;
            this.tpsLabel_TCP.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_TCP.Title = "tool1";
            // 
            // tpsLabel_DesTool
            // 
            this.tpsLabel_DesTool.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel_DesTool.Location = new System.Drawing.Point(10, 60);
            this.tpsLabel_DesTool.Size = new System.Drawing.Size(103, 24);
            this.tpsLabel_DesTool.TabIndex = 6;
            this.tpsLabel_DesTool.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_DesTool.Title = "";
            // 
            // tpsLabel_Wobj
            // 
            this.tpsLabel_Wobj.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel_Wobj.Location = new System.Drawing.Point(119, 90);
            this.tpsLabel_Wobj.Size = new System.Drawing.Size(199, 24);
            this.tpsLabel_Wobj.TabIndex = 9;
            this.tpsLabel_Wobj.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_Wobj.Title = "wobj1";
            // 
            // tpsLabel_DescWobj
            // 
            this.tpsLabel_DescWobj.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel_DescWobj.Location = new System.Drawing.Point(10, 90);
            this.tpsLabel_DescWobj.Size = new System.Drawing.Size(103, 24);
            this.tpsLabel_DescWobj.TabIndex = 8;
            this.tpsLabel_DescWobj.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_DescWobj.Title = "";
            // 
            // textBox_DescFrameDefine
            // 
            this.textBox_DescFrameDefine.CaretVisible = false;
            this.textBox_DescFrameDefine.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font10b;
            this.textBox_DescFrameDefine.Location = new System.Drawing.Point(330, 80);
            this.textBox_DescFrameDefine.Multiline = true;
            this.textBox_DescFrameDefine.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.textBox_DescFrameDefine.SelectionLength = 0;
            this.textBox_DescFrameDefine.SelectionStart = 0;
            this.textBox_DescFrameDefine.SelectionVisible = false;
            this.textBox_DescFrameDefine.Size = new System.Drawing.Size(300, 50);
            this.textBox_DescFrameDefine.TabIndex = 11;
            this.textBox_DescFrameDefine.Text = "";
            this.textBox_DescFrameDefine.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.textBox_DescFrameDefine.WordWrap = true;
            // 
            // tpsLabel_VVect
            // 
            this.tpsLabel_VVect.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel_VVect.Location = new System.Drawing.Point(119, 207);
            this.tpsLabel_VVect.Size = new System.Drawing.Size(290, 24);
            this.tpsLabel_VVect.TabIndex = 14;
            this.tpsLabel_VVect.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_VVect.Title = "";
            // 
            // tpsLabel_Shape
            // 
            this.tpsLabel_Shape.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel_Shape.Location = new System.Drawing.Point(119, 120);
            this.tpsLabel_Shape.Size = new System.Drawing.Size(199, 24);
            this.tpsLabel_Shape.TabIndex = 15;
            this.tpsLabel_Shape.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_Shape.Title = "";
            // 
            // listView_Points
            // 
            this.listView_Points.Columns.Add(this.ch_Point);
            this.listView_Points.Columns.Add(this.ch_Status);
            this.listView_Points.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.listView_Points.ForeColor = System.Drawing.Color.Green;
            this.listView_Points.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.listView_Points.Items.Add(this.listViewItem_P1);
            this.listView_Points.Items.Add(this.listViewItem_P2);
            this.listView_Points.Location = new System.Drawing.Point(0, 240);
            this.listView_Points.ShowNumberOfItems = true;
            this.listView_Points.ShowSelection = true;
            this.listView_Points.Size = new System.Drawing.Size(640, 110);
            this.listView_Points.Sorting = ABB.Robotics.Tps.Windows.Forms.SortOrder.None;
            this.listView_Points.TabIndex = 17;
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
            this.listViewItem_P1.SubItems.Add(listViewSubItem2);
            // 
            // listViewSubItem2
            // 
            listViewSubItem2.ForeColor = System.Drawing.Color.Black;
            listViewSubItem2.ImageIndex = -1;
            // 
            // listViewItem_P2
            // 
            this.listViewItem_P2.ItemName = "LVItem";
            this.listViewItem_P2.ListView = this.listView_Points;
            this.listViewItem_P2.SubItems.Add(listViewSubItem1);
            // 
            // listViewSubItem1
            // 
            listViewSubItem1.ForeColor = System.Drawing.Color.Black;
            listViewSubItem1.ImageIndex = -1;
            listViewSubItem1.Text = "-";
            // 
            // comboBox_Frame
            // 
            this.comboBox_Frame.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.comboBox_Frame.Location = new System.Drawing.Point(119, 171);
            this.comboBox_Frame.Size = new System.Drawing.Size(199, 30);
            
            this.comboBox_Frame.TabIndex = 18;
            this.comboBox_Frame.Text = "";
            this.comboBox_Frame.SelectedIndexChanged += new System.EventHandler(this.comboBox_Frame_SelectedIndexChanged);
            // 
            // pictureBox
            // 
            this.pictureBox.AllowMultipleStates = true;
            this.pictureBox.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.pictureBox.Image = null;
            this.pictureBox.Location = new System.Drawing.Point(410, 133);
            this.pictureBox.Size = new System.Drawing.Size(200, 100);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.pictureBox.TabIndex = 19;
            // 
            // imgs_shape
            // 
            this.imgs_shape.ImageSize = new System.Drawing.Size(200, 100);
            // 
            // tpsLabel_DescShape
            // 
            this.tpsLabel_DescShape.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel_DescShape.Location = new System.Drawing.Point(10, 120);
            this.tpsLabel_DescShape.Size = new System.Drawing.Size(103, 24);
            this.tpsLabel_DescShape.TabIndex = 20;
            this.tpsLabel_DescShape.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_DescShape.Title = "";
            // 
            // TpsForm_Frame
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tpsLabel_DescShape);
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.comboBox_Frame);
            this.Controls.Add(this.listView_Points);
            this.Controls.Add(this.tpsLabel_Shape);
            this.Controls.Add(this.tpsLabel_VVect);
            this.Controls.Add(this.textBox_DescFrameDefine);
            this.Controls.Add(this.tpsLabel_Wobj);
            this.Controls.Add(this.tpsLabel_DescWobj);
            this.Controls.Add(this.tpsLabel_TCP);
            this.Controls.Add(this.tpsLabel_DesTool);
            this.Controls.Add(this.tpsLabel_DesFrame);
            this.Controls.Add(this.tpsLabel_DesCFD);

            this.MainMenu.MenuItems.Add(this.menuItem_ModifyPos);
            this.MainMenu.MenuItems.Add(this.menuItem_OK);
            this.MainMenu.MenuItems.Add(this.menuItem_Cancel);
            this.Size = new System.Drawing.Size(640, 390);
            this.Text = "Define Frame";

            this.Controls.SetChildIndex(this.tpsLabel_DesCFD, 0);
            this.Controls.SetChildIndex(this.tpsLabel_DesFrame, 0);
            this.Controls.SetChildIndex(this.tpsLabel_DesTool, 0);
            this.Controls.SetChildIndex(this.tpsLabel_TCP, 0);
            this.Controls.SetChildIndex(this.tpsLabel_DescWobj, 0);
            this.Controls.SetChildIndex(this.tpsLabel_Wobj, 0);
            this.Controls.SetChildIndex(this.textBox_DescFrameDefine, 0);
            this.Controls.SetChildIndex(this.tpsLabel_VVect, 0);
            this.Controls.SetChildIndex(this.tpsLabel_Shape, 0);
            this.Controls.SetChildIndex(this.listView_Points, 0);
            this.Controls.SetChildIndex(this.comboBox_Frame, 0);
            this.Controls.SetChildIndex(this.pictureBox, 0);
            this.Controls.SetChildIndex(this.tpsLabel_DescShape, 0);
            this.ResumeLayout(false);

		}

		/// <summary>
		/// Any failed check or failed write returns early and leaves the form open, so the operator
		/// can re-teach a point and press OK again.
		/// </summary>
		private void menuItem_OK_Click(object sender, System.EventArgs e)
		{
			if (_IsAutoOrRunning())
			{
				return;
			}

			if (_currentVect == "x")
			{
				// Parameter 3 refers to the x-vector frame data.
				RDScopeItem rdSI = _midLayer.GetParam(3);
				// Point 2 is only ever set by Modify Position. OK is enabled only once point 2 has
				// been captured for the selected frame.
				bool success = _PosCalculate(_robTarget2.Trans, ref rdSI);

				if (!success)
				{
					return;
				}
			}
			else if (_currentVect == "y")
			{
				// Parameter 4 refers to the other frame data, which the "y" label selects.
				RDScopeItem rdSI = _midLayer.GetParam(4);

				bool success = _PosCalculate(_robTarget2.Trans, ref rdSI);

				if (!success)
				{
					return;
				}
			}

			// This is reached only after a successful write, or when _currentVect is neither "x"
			// nor "y".
			_bChanged = true;
			CloseMe();
		}
		/// <summary>
		/// Closes the form without touching _bChanged, so IsFrameChanged keeps its earlier value.
		/// </summary>
		private void menuItem_Cancel_Click(object sender, System.EventArgs e)
		{
			CloseMe();
		}

		/// <summary>
		/// A SelectedIndex of -1, which _EmptyRelatedGUI sets, disables Modify Position until a row
		/// is picked again.
		/// </summary>
		private void listView_Points_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			menuItem_ModifyPos.Enabled = (listView_Points.SelectedIndex >= 0);
		}

		private void menuItem_ModifyPos_Click(object sender, System.EventArgs e)
		{
			if (_IsAutoOrRunning())
			{
				return;
			}

			// The selected row decides which point is overwritten: 0 means point 1 and any other
			// index means point 2.
			int selectIndex = listView_Points.SelectedIndex;
			// Positions are only taken under the tool named by the instruction. The comparison is
			// case-insensitive, so "Tool1" matches "tool1".
			if (_tool.ToLower() != SDKWrapper.GetCurrentToolName().ToLower())
			{
				GRM.ShowWarningMsg(this, GRM.TpsRM.GetString("TXT_TUNE_WRONGTCP"));
				return;
			}
			if (_wobj.ToLower() != SDKWrapper.GetCurrentWorkObjectName().ToLower())
			{
				GRM.ShowWarningMsg(this, GRM.TpsRM.GetString("TXT_TUNE_WRONWOBJ"));
				return;
			}
			// SubItems[1] is the status column, and it shows the captured position as text.
			ListViewSubItem status = listView_Points.SelectedItem.SubItems[1];

			//select point1
			if (selectIndex == 0)
			{
                _robTarget1 = SDKWrapper.GetCurrentRobotTarget();
				status.Text = _robTarget1.Trans.ToString();
                // Re-capturing point 1 enables OK only if point 2 is already shown, meaning its
                // status is no longer "-".
                menuItem_OK.Enabled = listViewItem_P2.SubItems[1].Text != "-";
			}
			else
			{
                // Capturing point 2 always enables OK, because point 1 was already loaded from
                // parameter 2 in SetUp.
                _robTarget2 = SDKWrapper.GetCurrentRobotTarget();
				menuItem_OK.Enabled = true;
				status.Text = _robTarget2.Trans.ToString();
			}
		}

        /// <summary>
        /// Each selection clears the menus and the list selection, picks the vector from the index
        /// and _flagVectX, shows the chosen data's current value and resets the point 2 display.
        /// </summary>
        private void comboBox_Frame_SelectedIndexChanged(object sender, System.EventArgs e)//here is gui selection
		{
			_EmptyRelatedGUI();


			// Index 0 is the x data only when _flagVectX is set; otherwise it is parameter 4's
			// entry. An index of 1 exists only when both entries were added, and it is then
			// parameter 4.
			if (comboBox_Frame.SelectedIndex == 0)
			{
				if (_flagVectX)//ObjFrame:--x
				{
					_SetImagePicture(true);
					tpsLabel_DesFrame.Text = ((ArgEnum)(int)ArgEnum.RefVectX).ToString();
                    _currentVect = "x";
				}
				else//ObFrame: --z
				{
					_SetImagePicture(false);
					tpsLabel_DesFrame.Text = ((ArgEnum)(int)ArgEnum.RefVectZ).ToString();
					// The z-vector choice is stored as "y", which OK maps to parameter 4.
					_currentVect = "y";
				}
			}
			else
			{
				_SetImagePicture(false);
				tpsLabel_DesFrame.Text = ((ArgEnum)(int)ArgEnum.RefVectZ).ToString();
				_currentVect = "y";
			}

			string distStr = comboBox_Frame.Text;
			string vectValueStr = String.Empty;
			
			try
			{
                // A failed lookup is only logged; the label then shows whatever vectValueStr
                // holds, which starts out empty.
                SDKWrapper.GetRdWithName(distStr, out vectValueStr);
			}
			catch (LsCut_Exception)
			{
				FPDebug.WriteToLog("LsCut_Exception with GetRdWithName: " + distStr,
					DebugLevel.General);
			}
			catch (System.SystemException)
			{
				FPDebug.WriteToLog("SystemException with GetRdWithName: " + distStr,
					DebugLevel.General);
			}

			tpsLabel_VVect.Text = vectValueStr;
			ListViewSubItem status1 = listView_Points.Items[0].SubItems[1];
			ListViewSubItem status2 = listView_Points.Items[1].SubItems[1];
			// Point 2 is reset to "-" so that OK stays disabled until a new end point is captured
			// for this frame.
			status1.Text = _robTarget1.Trans.ToString();
			status2.Text = "-";
		}

		/// <summary>
		/// Every visible text comes from the resource manager, which overwrites the designer titles
		/// set in InitializeComponent.
		/// </summary>
		private void _InitTextResources()
		{
			//Form_Base
			this.Text = GRM.TpsRM.GetString("TXT_TUNE_DEFINEFRAME");
			this.textBox_DescFrameDefine.Text = GRM.TpsRM.GetString("TXT_TUNE_FRAMEDEFINE");
			//
			this.tpsLabel_DesCFD.Text = GRM.TpsRM.GetString("TXT_TUNE_DESCCFD");
			this.tpsLabel_DesTool.Text = GRM.TpsRM.GetString("TXT_TUNE_DESCTOOL");
			this.tpsLabel_DescWobj.Text = GRM.TpsRM.GetString("TXT_TUNE_DESCWOBJ");
			this.tpsLabel_DesFrame.Text = GRM.TpsRM.GetString("TXT_TUNE_FRAME");
			this.tpsLabel_DescShape.Text = GRM.TpsRM.GetString("TXT_TUNE_SHAPETYPE");
			//
			ch_Point.Text = GRM.TpsRM.GetString("TXT_TUNE_LVPOINT");
			ch_Status.Text = GRM.TpsRM.GetString("TXT_TUNE_LVSTATUS");
			listViewItem_P1.Text = GRM.TpsRM.GetString("TXT_TUNE_LVP0");
            listViewItem_P2.Text = GRM.TpsRM.GetString("TXT_TUNE_LVP1");

			menuItem_ModifyPos.Text = GRM.TpsRM.GetString("TXT_MENU_MODIFYPT");
			menuItem_OK.Text = GRM.TpsRM.GetString("TXT_MENU_OK");
			menuItem_Cancel.Text = GRM.TpsRM.GetString("TXT_MENU_CANCEL");
		}

		/// <summary>
		/// Images are added in FrameImgEnum order. A load failure is logged and shown, but
		/// construction of the form continues.
		/// </summary>
		private void _InitImgResources()
		{
			try
			{
				//ObjFrame with Different shapes
				imgs_shape.Images.Add(GRM.GetEmbeddedImage("XFrame_Circle.png"));
				imgs_shape.Images.Add(GRM.GetEmbeddedImage("XFrame_Rect.png"));
				imgs_shape.Images.Add(GRM.GetEmbeddedImage("XFrame_Slot.png"));
				imgs_shape.Images.Add(GRM.GetEmbeddedImage("XFrame_Hex.png"));
				imgs_shape.Images.Add(GRM.GetEmbeddedImage("XFrame_CAD.png"));
				//
				//ObFrame with different shapes
				imgs_shape.Images.Add(GRM.GetEmbeddedImage("ZFrame_Circle.png"));
				imgs_shape.Images.Add(GRM.GetEmbeddedImage("ZFrame_Rect.png"));
				imgs_shape.Images.Add(GRM.GetEmbeddedImage("ZFrame_Slot.png"));
				imgs_shape.Images.Add(GRM.GetEmbeddedImage("ZFrame_Hex.png"));
				imgs_shape.Images.Add(GRM.GetEmbeddedImage("ZFrame_CAD.png"));
			}
			catch (LsCut_Exception ex)
			{
				FPDebug.WriteToLog("LsCut_Exception with _InitImgResources GetEmbeddedImage ", DebugLevel.General);
				GRM.ShowExceptionMsg(this.Parent, ex.Message);
			}
			catch (System.SystemException ex)
			{
				FPDebug.WriteToLog("SystemException with _InitImgResources GetEmbeddedImage ", DebugLevel.General);
				GRM.ShowExceptionMsg(this.Parent, ex.Message);
			}
		}
		/// <summary>
		/// Returns true, after showing a warning, when the controller is in neither manual mode,
		/// or when RAPID is running. Callers then abort.
		/// </summary>
		private bool _IsAutoOrRunning()
		{
			// Only the two manual modes pass. The controller is fetched again for each check.
			if (SDKWrapper.GetController().OperatingMode != ControllerOperatingMode.ManualFull && SDKWrapper.GetController().OperatingMode != ControllerOperatingMode.ManualReduced)
			{
				GRM.ShowWarningMsg(this, GRM.TpsRM.GetString("TXT_NOTMANUALMODE"));
				return true;
			}
			if (SDKWrapper.GetController().Rapid.ExecutionStatus == ExecutionStatus.Running)
			{
				GRM.ShowWarningMsg(this, GRM.TpsRM.GetString("TXT_PGMRUNNING"));
				return true;
			}
			return false;
		}
		private void _EmptyRelatedGUI()
		{
			// After this, the operator must select a row again before Modify Position becomes
			// available, and OK waits for a new point.
			menuItem_OK.Enabled = false;
			menuItem_ModifyPos.Enabled = false;
			listView_Points.SelectedIndex = -1;
		}
		/// <summary>
		/// Normalises p2 minus point 1. For example, point 1 (0,0,0) and p2 (3,4,0) give a length
		/// of 5 and the vector (0.6,0.8,0). Lengths of 0.1 or less are rejected, which also avoids
		/// dividing by zero.
		/// </summary>
		private bool _PosCalculate(Pos p2, ref RDScopeItem rdSI)
		{
			Pos p1 = _robTarget1.Trans;
			double valX = p2.X - p1.X;
			double valY = p2.Y - p1.Y;
			double valZ = p2.Z - p1.Z;
			double module = Math.Sqrt(valX * valX + valY * valY + valZ * valZ);

			if (module <= 0.1)
			{
				GRM.ShowWarningMsg(this, GRM.TpsRM.GetString("TXT_TUNE_SAMEPOINTS"));
				return false;
			}

			valX /= module;
			valY /= module;
			valZ /= module;

			// Each component is rounded to four decimals before the float cast, so 0.123456 is
			// stored as 0.1235.
			valX = Math.Round(valX, 4);
			valY = Math.Round(valY, 4);
			valZ = Math.Round(valZ, 4);

			// The finally block disposes rd on every exit, including the early returns for
			// unknown, constant or array data.
			RapidData rd = null;
			try
			{
				SDKWrapper.GetRDFromRDSI(ref rdSI, out rd, String.Empty);

				if (rd == null)
				{
					GRM.ShowInfoMsg(this, GRM.TpsRM.GetString("TXT_TUNE_REFERUNKNOWN") + " " + rdSI.ARGRDNAME);
					return false;
				}

				// Constants and arrays are refused, and nothing is written to them.
				if (rd.Type == SymbolTypes.Constant)
				{
					GRM.ShowExceptionMsg(this, GRM.TpsRM.GetString("TXT_TUNE_CONSTFRAME"));
					return false;
				}

				if (rd.IsArray == true)
				{
					GRM.ShowExceptionMsg(this, GRM.TpsRM.GetString("TXT_TUNE_ARRAYFRAME"));
					return false;
				}

				// Only X, Y and Z are replaced. The text form of p is parsed back into irdPos, and
				// assigning rd.Value sends it to the controller.
				IRapidData irdPos = rd.Value;
				Pos p = (Pos)irdPos;
				p.X = (float)valX;
				p.Y = (float)valY;
				p.Z = (float)valZ;

				irdPos.FillFromString(p.ToString());

				rd.Value = irdPos;
			}
			catch (RapidDataFormatException ex)
			{
				FPDebug.WriteToLog("RapidDataFormatException with _PosCalculate ", DebugLevel.General);
				GRM.ShowExceptionMsg(this, ex.Message);
				return false;
			}
			catch (GeneralException ex)
			{
				FPDebug.WriteToLog("RapidDataFormatException with _PosCalculate ", DebugLevel.General);
				GRM.ShowExceptionMsg(this, ex.Message);
				return false;
			}
			finally
			{
				if (rd != null)
				{
                    rd.Dispose();
					rd = null;
				}
			}

			return true;
		}

		/// <summary>
		/// Fill the rob target
		/// </summary>
		private bool _FillRobTarget()
		{
			if (_midLayer == null)
			{
				return false;
			}

			RapidData rd = null;
			try
			{
				RDScopeItem rdSI = _midLayer.GetParam(2);
				if (rdSI == null)
				{
					return false;
				}

				// For an input value, ARGRDNAME holds the robtarget text itself, and it is parsed
				// directly without a controller lookup.
				if (rdSI.ISINPUTVALUE)
				{
					_robTarget1.FillFromString(rdSI.ARGRDNAME);
				
				}
				else
				{
                    IRapidData irdRobTarget;
                    SDKWrapper.GetRDFromRDSI(ref rdSI, out rd, String.Empty);

					if (rd == null)
					{
						GRM.ShowInfoMsg(this.Parent, GRM.TpsRM.GetString("TXT_TUNE_REFERUNKNOWN") + " " + rdSI.ARGRDNAME);
						return false;
					}
					
					irdRobTarget = rd.Value;
					_robTarget1 = (RobTarget)irdRobTarget;
				}

				// Shows point 1 on the first row, so the operator sees the start point before
				// capturing anything.
				listViewItem_P1.SubItems[1].Text = _robTarget1.Trans.ToString();
			}
			catch (LsCut_Exception ex)
			{
				FPDebug.WriteToLog("LsCut_Exception with _FillRobTarget error",
					DebugLevel.General);

				GRM.ShowErrorMsg(this.Parent, "_FillRobTarget" + ex.Message);
				return false;
			}
			catch (Exception ex)
			{
				FPDebug.WriteToLog("SystemException with _FillRobTarget error",
					DebugLevel.General);
				GRM.ShowErrorMsg(this.Parent, "_FillRobTarget" + ex.Message);
				return false;
			}
			finally
			{
				if (rd != null)
				{
                    rd.Dispose();
					rd = null;
				}
			}

			return true;
		}
		/// <summary>
		/// The tool parameter is required and its absence is an error; the work object falls back
		/// to "wobj0".
		/// </summary>
		private bool _FillToolAndWobj()
		{
			if (_midLayer == null)
			{
				return false;
			}

			RDScopeItem rdSI = _midLayer.GetParam(11);
			if (rdSI == null)
			{
				GRM.ShowErrorMsg(this.Parent, GRM.TpsRM.GetString("TXT_TUNE_NOTCP"));
				return false;
			}
			//filled the tcp label
			_tool = rdSI.ARGRDNAME;

			RDScopeItem rdSI1 = _midLayer.GetParam(12);
			if (rdSI1 == null)
			{
				_wobj = "wobj0";
			}
			else
			{
				_wobj = rdSI1.ARGRDNAME;
			}
            tpsLabel_TCP.Text = _tool;
            tpsLabel_Wobj.Text = _wobj;

			return true;
		}
		/// <summary>
		/// The combo box gets at most two entries, parameter 3 then parameter 4, and each is
		/// skipped when it is a literal input value. The method returns false when neither is
		/// added.
		/// </summary>
		private bool _FillFrame()
		{
			comboBox_Frame.Items.Clear();

			if (_midLayer == null)
			{
				return false;
			}
			RapidData rd = null;
			try
			{
				RDScopeItem rdSIX = _midLayer.GetParam(3);
				RDScopeItem rdSIY = _midLayer.GetParam(4);
				if ((rdSIX != null) && (!rdSIX.ISINPUTVALUE))//ObjFrame
				{
					comboBox_Frame.Items.Add(rdSIX.ARGRDNAME);
					_flagVectX = true;
				}
				else
				{
					_flagVectX = false;
				}

				if ((rdSIY != null) && (!rdSIY.ISINPUTVALUE))//ObFrame
				{
					comboBox_Frame.Items.Add(rdSIY.ARGRDNAME);
				}

				if (comboBox_Frame.Items.Count <= 0)
				{
					return false;
				}

				// When the x entry exists it is preselected, even if the parameter 4 entry exists
				// too.
				if (_flagVectX == true)
				{
					// A numeric name has no data to look up, so the value label is cleared.
					if (SDKWrapper.IsNum(rdSIX.ARGRDNAME))
					{
						tpsLabel_VVect.Text = string.Empty;
					}
					else
					{
                        comboBox_Frame.Text = rdSIX.ARGRDNAME;
						SDKWrapper.GetRDFromRDSI(ref rdSIX, out rd, String.Empty);

						if (rd == null)
						{
							GRM.ShowInfoMsg(this.Parent, GRM.TpsRM.GetString("TXT_TUNE_REFERUNKNOWN") + " " + rdSIX.ARGRDNAME);
							return false;
						}

						tpsLabel_VVect.Text = rd.Value.ToString();
					}

					_currentVect = "x";
				}
				else
				{
				
                    // rdSIY is non-null here: the combo box has items but the x entry was not
                    // added, so the one item came from parameter 4.
                    if (!SDKWrapper.IsNum(rdSIY.ARGRDNAME))
					{
                        comboBox_Frame.Text = rdSIY.ARGRDNAME;
						SDKWrapper.GetRDFromRDSI(ref rdSIY, out rd, String.Empty);

						if (rd == null)
						{
							GRM.ShowInfoMsg(this.Parent, GRM.TpsRM.GetString("TXT_TUNE_REFERUNKNOWN") + " " + rdSIY.ARGRDNAME);
							return false;
						}

						tpsLabel_VVect.Text = rd.Value.ToString();
					}
					else
					{
						tpsLabel_VVect.Text = string.Empty;
					}
                    
					_currentVect = "y";
				}//else
			}
			catch (GeneralException ex)
			{
				FPDebug.WriteToLog("LsCut_Exception with _FillFrame error",
					DebugLevel.General);

				GRM.ShowExceptionMsg(this.Parent, "_FillFrame error " + ex.Message);
				return false;
			}
			catch (LsCut_Exception ex)
			{
				FPDebug.WriteToLog("LsCut_Exception with _FillFrame error",
					DebugLevel.General);

				GRM.ShowExceptionMsg(this.Parent, "_FillFrame error " + ex.Message);
				return false;
			}
			catch (Exception ex)
			{
				FPDebug.WriteToLog("SystemException with _FillFrame error",
					DebugLevel.General);
				GRM.ShowExceptionMsg(this.Parent, "_FillFrame error " + ex.Message);
				return false;
			}
			finally
			{
				if (rd != null)
				{
                    rd.Dispose();
					rd = null;
				}
			}

			return true;
		}
		/// <summary>
		/// The X images sit at indexes 0 to 4 and the Z images at 5 to 9. Circle and WristCircle
		/// share an image, and every shape not listed falls to the CAD image.
		/// </summary>
		private void _SetImagePicture(bool isX)
		{
			if (isX == true)//ObjFrame
			{
				tpsLabel_DesFrame.Text = ((ArgEnum)(int)ArgEnum.RefVectX).ToString();
				this.textBox_DescFrameDefine.Text = GRM.TpsRM.GetString("TXT_TUNE_FRAMEDEFINE");

				if (_midLayer.SHAPETYPE == ShapeType.Circle ||
					_midLayer.SHAPETYPE == ShapeType.WristCircle)
				{
					this.pictureBox.Image = imgs_shape.Images[(int)FrameImgEnum.CircleX];
				}
				else if (_midLayer.SHAPETYPE == ShapeType.Rect)
				{
					this.pictureBox.Image = imgs_shape.Images[(int)FrameImgEnum.RectX];
				}
				else if (_midLayer.SHAPETYPE == ShapeType.Slot)
				{
					this.pictureBox.Image = imgs_shape.Images[(int)FrameImgEnum.SlotX];
				}
				else if (_midLayer.SHAPETYPE == ShapeType.Hexagon)
				{
					this.pictureBox.Image = imgs_shape.Images[(int)FrameImgEnum.HexX];
				}
				else
				{
					this.pictureBox.Image = imgs_shape.Images[(int)FrameImgEnum.CadX];
				}
			}
			else//ObFrame
			{
				this.tpsLabel_DesFrame.Text = ((ArgEnum)(int)ArgEnum.RefVectZ).ToString();
				this.textBox_DescFrameDefine.Text = GRM.TpsRM.GetString("TXT_TUNE_ZFRAMEDEFINE");

				if (_midLayer.SHAPETYPE == ShapeType.Circle ||
					_midLayer.SHAPETYPE == ShapeType.WristCircle)
				{
					this.pictureBox.Image = imgs_shape.Images[(int)FrameImgEnum.CircleZ];
				}
				else if (_midLayer.SHAPETYPE == ShapeType.Rect)
				{
					this.pictureBox.Image = imgs_shape.Images[(int)FrameImgEnum.RectZ];
				}
				else if (_midLayer.SHAPETYPE == ShapeType.Slot)
				{
					this.pictureBox.Image = imgs_shape.Images[(int)FrameImgEnum.SlotZ];
				}
				else if (_midLayer.SHAPETYPE == ShapeType.Hexagon)
				{
					this.pictureBox.Image = imgs_shape.Images[(int)FrameImgEnum.HexZ];
				}
				else
				{
					this.pictureBox.Image = imgs_shape.Images[(int)FrameImgEnum.CadZ];
				}
			}
		}
		/// <summary>
		/// Call this before showing the form. It stops at the first fill that fails, leaving later
		/// parts empty, and it never reassigns ml even though it takes it by ref.
		/// </summary>
		public bool SetUp(ref MiddleLayer ml)
		{

			_EmptyRelatedGUI();

			if (ml == null)
			{
				return false;
			}

			bool bRes = false;

			_midLayer = ml;

            // The shape name here is the same SHAPETYPE that later picks the picture in
            // _SetImagePicture.
            this.tpsLabel_Shape.Text = ml.SHAPETYPE.ToString();

			bRes = _FillRobTarget();

			if (!bRes)
			{
				return false;
			}

			bRes = _FillToolAndWobj();

			if (!bRes)
			{
				return false;
			}

			bRes = _FillFrame();

			if (!bRes)
			{
				return false;
			}
            
			return true;
		}
		#endregion
    }
}
