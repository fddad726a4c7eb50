/*
 * A WinForms user control that edits the position of path targets, expressed in a reference frame
 * chosen from a combo box. On activation it picks one valid target, rebuilds the frame list
 * (World, work object, UCS, Local) and fills three numeric boxes with that target's position in
 * the active length unit. A check-box tree masks which axes are applied, and Relative mode clears
 * the boxes so they act as an offset. On finish, each selected or marked item in the selection
 * range that has a target and is not Approach or Depart gets the position through SetRcsPosition,
 * and its approach/depart point is refreshed. UpdateNumTextBoxes also recomputes the Reference
 * matrix, so the frame list must exist before it can supply a frame.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.Math;
using ProcessPac.ppUserControls;

namespace ProcessPac.ModifyUserControls
{
	public class ucModifyRcsPos : ProcessPac.PathViews.CommonUCInterface
	{
		/// <summary>
		/// Three boxes for X, Y and Z. Their indices match the mask indices and the node tags.
		/// </summary>
		private NumericTextBoxArray m_RcsPosition;
		private RefCoordSys refCoordSys;
		private WorldRefCoordSys worldRefCoordSys;
		private UcsRefCoordSys ucsRefCoordSys;
		private ParentRefCoordSys parentRefCoordSys;
		private LocalRefCoordSys localRefCoordSys;
		int _SelectedRefCoordIndex = 0;
		/// <summary>
		/// Index of the Local frame in refCoordSys.Items, which are added in the order World 0,
		/// work object 1, UCS 2, Local 3.
		/// </summary>
		const int cLOCAL_REFERENCE = 3;
		/// <summary>
		/// Per-axis apply mask. It is toggled through the tree nodes, whose Tag holds the axis
		/// index.
		/// </summary>
		private bool[] _Enabled = { true, true, true };
		private int _InstructionType = 0;
		private bool _IsProcessSection = false;

		/// <summary>
		/// True only when ActivateControl found a usable item. It enables the OK button.
		/// </summary>
		bool _ValidSelection = false;

		ProcessPac.ObjectLogic.LgTargetMath Data = null;
		/// <summary>
		/// Inverse of the selected frame's matrix. It is recomputed only when a frame list exists,
		/// so it can keep a value from an earlier activation.
		/// </summary>
		public Matrix4 Reference;
		private ReferenceComboBox m_RefCoordSystem;
		private Label m_lbRefCoordSystem;
		private TreeView m_MaskSel;
		private CheckBox m_LinkToTarget;
		private ImageList m_ImageList;
		private CheckBox m_ModRelative;
		private Button m_Cancel;
		private Button m_OK;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ucModifyRcsPos() 
		{
			UserControlType = ProcessPac.PathViews.eUserControlType.EditTarget;
			UserControlHeader = ResManager.GetString("PathView_Edit") + " " +
				ResManager.GetString("PathView_Edit_RCS_Pos");

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			BuildControls();
		}

		public override void ActivateControl(ProcessPac.ppUserControls.ItemListView View)
		{
			base.ActivateControl (View);

			// Keeps the SelectedIndex assignment below from running the selection handler while
			// the frame list is being rebuilt.
			_blockEventFlag = true;

            m_RcsPosition.LabelText = ResManager.GetString("Label_Text_POSITION") +
                " (" + ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.DisplayName + ")";

			//
			// Find the selected pathitem
			//
			ProcessPac.ppUserControls.PathItem Item = null;
			// The active item is preferred. Otherwise the first valid item in the selected range
			// is used.
			if (IsValidPathItem(View.ActivePathItem))
				Item = View.ActivePathItem;
			else
			{
				for (int i = View.SelectedIndexMin; i <= View.SelectedIndexMax; i++)
				{
					if (IsValidPathItem((ProcessPac.ppUserControls.PathItem)View.pnItemList.Controls[i]))
					{
						Item = (ProcessPac.ppUserControls.PathItem)View.pnItemList.Controls[i];
						break;
					}
				}
			}
			if (Item != null)
			{
				RsTarget Target = Item.LgTarget.Target;

				Data = new ProcessPac.ObjectLogic.LgTargetMath(Target);

				// The list is rebuilt on every activation, but _SelectedRefCoordIndex is kept, so
				// the previously chosen frame is selected again.
				refCoordSys = new RefCoordSys();
				worldRefCoordSys = new WorldRefCoordSys("World");
				ucsRefCoordSys = new UcsRefCoordSys("UCS");
				// The work-object entry takes the work object's name and object frame. The Local
				// entry uses the target's own reference frame.
				parentRefCoordSys = new ParentRefCoordSys(Target.WorkObject.Name);
				parentRefCoordSys.Transform = Target.WorkObject.ObjectFrame;
				localRefCoordSys = new LocalRefCoordSys("Local");
				localRefCoordSys.Transform = Target.ReferenceFrame;

				refCoordSys.Items.Add(worldRefCoordSys);
				refCoordSys.Items.Add(parentRefCoordSys);
				refCoordSys.Items.Add(ucsRefCoordSys);
				refCoordSys.Items.Add(localRefCoordSys);

				m_RefCoordSystem.RefCoordSys = refCoordSys;
				m_RefCoordSystem.SelectedIndex = _SelectedRefCoordIndex;

				_InstructionType = Item.LgTarget.InstructionType;
				_IsProcessSection = Item.IsProcessSection;
				_ValidSelection = true;
			}
			else
			{
				// With no usable item, an empty math object keeps UpdateNumTextBoxes working and
				// OK is disabled.
				Data = new ProcessPac.ObjectLogic.LgTargetMath();
				_InstructionType = 0;
				_IsProcessSection = false;
				_ValidSelection = false;
			}

			//
			// Initialize the controls
			//
			UpdateNumTextBoxes();
			m_OK.Enabled = ValidSelection;

			_blockEventFlag = false;

			return;
		}

		public override void DeactivateControl()
		{
			base.DeactivateControl();
			
		}

		//
		// Expose properties for the process data
		//
		public bool ValidSelection
		{
			get
			{
				return _ValidSelection;
			}
		}

		public bool ModifyRelative
		{
			get
			{
				if (m_ModRelative.Checked)
					return true;
				return false;
			}
		}

		public bool ModifyTargetMatrix
		{
			get
			{
				if (m_LinkToTarget.Checked)
					return true;
				return false;
			}
		}

		/// <summary>
		/// True when the Local frame (index 3) is selected. It switches OnFinished to the overload
		/// without Reference and the relative flag.
		/// </summary>
		public bool UseLocalReference
		{
			get
			{
				if (_SelectedRefCoordIndex == cLOCAL_REFERENCE)
					return true;
				return false;
			}
		}

		/// <summary>
		/// Converts the boxes from the display unit to SI. For example, with millimetres active a
		/// typed 250 becomes 0.25.
		/// </summary>
		public Vector3 Position
		{
			get
			{
				return new Vector3(ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_RcsPosition[0].Value),
					ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_RcsPosition[1].Value),
					ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_RcsPosition[2].Value));
			}
		}

		/// <summary>
		/// Returns a new array each time, so callers cannot change _Enabled.
		/// </summary>
		public bool[] Mask
		{
			get
			{ 
				return new bool[] { _Enabled[0], _Enabled[1], _Enabled[2] }; 
			}
		}

		/// <summary>
		/// Approach and Depart targets are skipped. They are updated through
		/// UpdateApproachOrDepartPoint after their main target moves.
		/// </summary>
		public bool IsValidInstructionType(int InstructionType)
		{
			if (InstructionType == (int)ObjectLogic.LgTarget.e_InstructionType.Approach ||
				InstructionType == (int)ObjectLogic.LgTarget.e_InstructionType.Depart)
				return false;

			return true;
		}

		public override void OnFinished()
		{
			base.OnFinished();

			// Walks the whole selected index range but acts only on items that are selected or
			// marked.
			for (int i = _itemLists.ActiveView.SelectedIndexMin; i <= _itemLists.ActiveView.SelectedIndexMax; i++)
			{
				ProcessPac.ppUserControls.PathItem Item = (ProcessPac.ppUserControls.PathItem)
					_itemLists.ActiveView.pnItemList.Controls[i];

				if (Item.Selected || Item.Marked)
				{
					if (Item.HasTarget && IsValidInstructionType(Item.InstructionType))
					{
						if (UseLocalReference)
						{
							Item.LgTarget.SetRcsPosition(Position, Mask, ModifyTargetMatrix);
						}
						else
						{
							Item.LgTarget.SetRcsPosition(Reference, Position, Mask, ModifyRelative, ModifyTargetMatrix);
						}

						// Refreshes the dependent approach/depart point after each target is
						// moved.
						_itemLists.ActiveView.UpdateApproachOrDepartPoint(Item.Index);
					}
				}
			}

			return;
		}

		/// <summary>
		/// Stacks the controls from the top: label, frame combo, Relative and Link boxes in one
		/// row, then the mask tree beside the position boxes.
		/// </summary>
		private void BuildControls()
		{
			int Left = 0;
			int Top = 0;

			m_lbRefCoordSystem.Location = new Point(Left, Top);
			Top = m_lbRefCoordSystem.Top + m_lbRefCoordSystem.Height;
			m_RefCoordSystem.Location = new Point(Left, Top);
			Top = m_RefCoordSystem.Top + m_RefCoordSystem.Height + Constants.cGAP;
			m_ModRelative.Location = new Point(Left, Top);
			m_ModRelative.Text = ResManager.GetString("Label_Relative");
			m_LinkToTarget.Location = new Point(m_ModRelative.Left + m_ModRelative.Width + Constants.cGAP, Top);

			Top = m_ModRelative.Top + m_ModRelative.Height + Constants.cGAP;

			m_MaskSel.Location = new Point(Left, Top);
			m_MaskSel.Width = 70;
			
			m_lbRefCoordSystem.Text = ResManager.GetString("Label_Text_REFERENCE");
			m_LinkToTarget.Text = ResManager.GetString("Label_Text_LINK_TO_TARGET");
			m_LinkToTarget.Checked = true;

			//
			// Add the RcsPosition
			//
			m_RcsPosition = new NumericTextBoxArray();
			m_RcsPosition.NumTextBoxes = 3;
			// Add the NumericTextBimap variable to the controls array
			this.Controls.Add(m_RcsPosition);
			// Position the NumericTextBox
			m_RcsPosition.Top = m_MaskSel.Top;
			m_RcsPosition.LabelText = InterfaceHelper.TextPositionXYZ + 
                " (" + ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.DisplayName + ")";
			// The control height follows the position array plus a 30-pixel margin, and the mask
			// tree is stretched down to that height.
			Height = m_RcsPosition.Top + m_RcsPosition.Height + 30;
			m_MaskSel.Height = Height - m_MaskSel.Top;
			m_RcsPosition.Left = m_MaskSel.Left + m_MaskSel.Width + Constants.cGAP;
			m_RcsPosition.Width = Width - m_RcsPosition.Left;
			m_RcsPosition.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			// Replaces the designer's nodes with nodes that carry the axis index in Tag, which the
			// AfterCheck handler reads.
			m_MaskSel.Nodes.Clear();
			TreeNode Node = new TreeNode("X");
			Node.Tag = 0;
			Node.Checked = true;
			m_MaskSel.Nodes.Add(Node);
			Node = new TreeNode("Y");
			Node.Tag = 1;
			Node.Checked = true;
			m_MaskSel.Nodes.Add(Node);
			Node = new TreeNode("Z");
			Node.Tag = 2;
			Node.Checked = true;
			m_MaskSel.Nodes.Add(Node);
			Node.EnsureVisible();

			// Buttons go below the mask tree, right-aligned, and the client height is trimmed to
			// end just under them.
			m_Cancel.Location = new Point(ClientSize.Width - m_Cancel.Width - 12, m_MaskSel.Bottom + Constants.cGAP);
			m_OK.Location = new Point(m_Cancel.Left - m_OK.Width - Constants.cGAP, m_Cancel.Top);

			ClientSize = new Size(ClientSize.Width, m_Cancel.Bottom + InterfaceHelper.BottomBorder);
			InterfaceHelper.DefineButton(this, m_Cancel, 
				4, 10);
			InterfaceHelper.DefineButton(this, m_OK, 
				256, 10);

			// Handlers are attached only after the nodes are checked, so the initial setup does
			// not run them.
			m_MaskSel.AfterCheck += new TreeViewEventHandler(m_MaskSel_AfterCheck);
			m_RefCoordSystem.SelectionChanged += new System.EventHandler(this.m_RefCoordSystem_SelectionChanged);
			m_RefCoordSystem.ShowGraphicalFrame = false;

			return;
		}

		/// <summary>
		/// Unchecking Y, for example, sets _Enabled[1] to false and disables box 1.
		/// </summary>
		private void m_MaskSel_AfterCheck(object sender, TreeViewEventArgs e)
		{
			TreeNode Node = e.Node;
			int Index = (int)Node.Tag;

			_Enabled[Index] = Node.Checked;
			CheckStatus();
		}

		private void CheckStatus()
		{
			for (int i = 0; i < 3; i++)
				m_RcsPosition[i].Enabled = _Enabled[i];

			return;
		}

		/// <summary>
		/// Stores the new index, which UseLocalReference and later activations read, then refills
		/// the boxes for that frame.
		/// </summary>
		private void m_RefCoordSystem_SelectionChanged(object sender, System.EventArgs e)
		{
			if (!_blockEventFlag)
			{
				_SelectedRefCoordIndex = m_RefCoordSystem.SelectedIndex;
				UpdateNumTextBoxes();
			}

			return;
		}

		/// <summary>
		/// Toggling Relative switches the boxes between offset zeros and the absolute position.
		/// </summary>
		private void m_ModRelative_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!_blockEventFlag)
			{
				UpdateNumTextBoxes();
			}

			return;
		}

		private void ucModifyRCS_Layout(object sender, LayoutEventArgs e)
		{
			SetControlsSize();
		}

		/// <summary>
		/// Gives the position array two thirds of the width left after two gaps, to the right of a
		/// one-third column.
		/// </summary>
		private void SetControlsSize()
		{
			int Width = (this.Width - Constants.cGAP * 2) / 3;

			m_RcsPosition.Left = Width + Constants.cGAP * 2;
			m_RcsPosition.Width = Width * 2;
		}

		/// <summary>
		/// Fills the boxes in one of three modes (Local, relative, absolute), with events blocked
		/// while the values are written.
		/// </summary>
		private void UpdateNumTextBoxes()
		{
			_blockEventFlag = true;

			// Local frame: Relative is hidden and the boxes start at zero. OnFinished passes them
			// without Reference.
			if (_SelectedRefCoordIndex == cLOCAL_REFERENCE)
			{
				m_ModRelative.Visible = false;
				m_RcsPosition[0].Value = 0;
				m_RcsPosition[1].Value = 0;
				m_RcsPosition[2].Value = 0;
			}
			else
			{
				// Relative mode: zeros mean no movement until the user types an offset.
				if (m_ModRelative.Checked)
				{
					m_ModRelative.Visible = true;
					m_RcsPosition[0].Value = 0.0;
					m_RcsPosition[1].Value = 0.0;
					m_RcsPosition[2].Value = 0.0;

					//
					// Get the matrix that describes the frame:
					// The movement should be relative to this
					//
					if (refCoordSys != null)
					{
						// Takes the matrix the selected frame gives for an identity pose, then
						// inverts it for SetRcsPosition.
						Reference = refCoordSys.Current.GetMatrixInReference(null, new Matrix4(new Vector3(0, 0, 0), new Vector3(0.0, 0.0, 0.0)));
						Reference = Reference.Inverse();
					}
				}
				else
				{
					m_ModRelative.Visible = true;
					// Absolute mode: the target's RefMatrix is expressed in the selected frame,
					// and its translation is shown in display units.
					Matrix4 Target = Data.RefMatrix;

					if (refCoordSys != null)
					{
						Target = refCoordSys.Current.GetMatrixInReference(null, Target);
						//
						// Get the matrix that describes the frame:
						// The movement should be relative to this
						//
						Reference = refCoordSys.Current.GetMatrixInReference(null, new Matrix4(new Vector3(0, 0, 0), new Vector3(0.0, 0.0, 0.0)));
						Reference = Reference.Inverse();
					}

					m_RcsPosition[0].Value = ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(Target.Translation.x);
					m_RcsPosition[1].Value = ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(Target.Translation.y);
					m_RcsPosition[2].Value = ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(Target.Translation.z);
				}
			}
				
			_blockEventFlag = false;
		}

		/// <summary>
		/// Accepts only target items that are in a process section or use the Air instruction type.
		/// </summary>
		private bool IsValidPathItem(ProcessPac.ppUserControls.PathItem Item)
		{
			if (Item.ItemType == (int)ProcessPac.ppUserControls.PathItem.eType.Target)
			{
				if (Item.LgTarget.IsProcessSection)
					return true;

				if (Item.LgTarget.InstructionType == (int)ObjectLogic.LgTarget.e_InstructionType.Air)
					return true;

				return false;
			}

			return false;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container only on explicit disposal, then lets the base class
			// clean up.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("X");
			System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Y");
			System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Z");
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucModifyRcsPos));
			this.m_RefCoordSystem = new ABB.Robotics.RobotStudio.Stations.Forms.ReferenceComboBox();
			this.m_lbRefCoordSystem = new System.Windows.Forms.Label();
			this.m_MaskSel = new System.Windows.Forms.TreeView();
			this.m_LinkToTarget = new System.Windows.Forms.CheckBox();
			this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
			this.m_ModRelative = new System.Windows.Forms.CheckBox();
			this.m_Cancel = new System.Windows.Forms.Button();
			this.m_OK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_RefCoordSystem
			// 
			this.m_RefCoordSystem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_RefCoordSystem.GraphicalFrameSize = 0.25;
			this.m_RefCoordSystem.GraphicalFrameWidth = 5;
			this.m_RefCoordSystem.Location = new System.Drawing.Point(0, 16);
			this.m_RefCoordSystem.Name = "m_RefCoordSystem";
			this.m_RefCoordSystem.RefCoordSys = null;
			this.m_RefCoordSystem.ShowGraphicalFrame = true;
			this.m_RefCoordSystem.Size = new System.Drawing.Size(288, 21);
			this.m_RefCoordSystem.TabIndex = 0;
			this.m_RefCoordSystem.Text = "referenceComboBox1";
			// 
			// m_lbRefCoordSystem
			// 
			this.m_lbRefCoordSystem.AutoSize = true;
			this.m_lbRefCoordSystem.Location = new System.Drawing.Point(-3, 0);
			this.m_lbRefCoordSystem.Name = "m_lbRefCoordSystem";
			this.m_lbRefCoordSystem.Size = new System.Drawing.Size(57, 13);
			this.m_lbRefCoordSystem.TabIndex = 1;
			this.m_lbRefCoordSystem.Text = "Reference";
			// 
			// m_MaskSel
			// 
			this.m_MaskSel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.m_MaskSel.CheckBoxes = true;
			this.m_MaskSel.Location = new System.Drawing.Point(0, 66);
			this.m_MaskSel.Name = "m_MaskSel";
			treeNode1.Name = "Node0";
			treeNode1.Text = "X";
			treeNode2.Name = "Node1";
			treeNode2.Text = "Y";
			treeNode3.Name = "Node2";
			treeNode3.Text = "Z";
			this.m_MaskSel.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3});
			this.m_MaskSel.Size = new System.Drawing.Size(65, 80);
			this.m_MaskSel.TabIndex = 2;
			// 
			// m_LinkToTarget
			// 
			this.m_LinkToTarget.AutoSize = true;
			this.m_LinkToTarget.Location = new System.Drawing.Point(102, 43);
			this.m_LinkToTarget.Name = "m_LinkToTarget";
			this.m_LinkToTarget.Size = new System.Drawing.Size(90, 17);
			this.m_LinkToTarget.TabIndex = 4;
			this.m_LinkToTarget.Text = "LinkToTarget";
			this.m_LinkToTarget.UseVisualStyleBackColor = true;
			// 
			// m_ImageList
			// 
			this.m_ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ImageList.ImageStream")));
			this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.m_ImageList.Images.SetKeyName(0, "NotSelected.ico");
			this.m_ImageList.Images.SetKeyName(1, "Selected.ico");
			// 
			// m_ModRelative
			// 
			this.m_ModRelative.AutoSize = true;
			this.m_ModRelative.Location = new System.Drawing.Point(0, 43);
			this.m_ModRelative.Name = "m_ModRelative";
			this.m_ModRelative.Size = new System.Drawing.Size(65, 17);
			this.m_ModRelative.TabIndex = 9;
			this.m_ModRelative.Text = "Relative";
			this.m_ModRelative.UseVisualStyleBackColor = true;
			this.m_ModRelative.CheckedChanged += new System.EventHandler(this.m_ModRelative_CheckedChanged);
			// 
			// m_Cancel
			// 
			this.m_Cancel.Location = new System.Drawing.Point(223, 222);
			this.m_Cancel.Name = "m_Cancel";
			this.m_Cancel.Size = new System.Drawing.Size(59, 25);
			this.m_Cancel.TabIndex = 11;
			this.m_Cancel.Text = "Cancel";
			this.m_Cancel.UseVisualStyleBackColor = true;
			// 
			// m_OK
			// 
			this.m_OK.Location = new System.Drawing.Point(161, 222);
			this.m_OK.Name = "m_OK";
			this.m_OK.Size = new System.Drawing.Size(59, 25);
			this.m_OK.TabIndex = 10;
			this.m_OK.Text = "OK";
			this.m_OK.UseVisualStyleBackColor = true;
			// 
			// ucModifyRcsPos
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_Cancel);
			this.Controls.Add(this.m_OK);
			this.Controls.Add(this.m_ModRelative);
			this.Controls.Add(this.m_LinkToTarget);
			this.Controls.Add(this.m_MaskSel);
			this.Controls.Add(this.m_lbRefCoordSystem);
			this.Controls.Add(this.m_RefCoordSystem);
			this.Name = "ucModifyRcsPos";
			this.Size = new System.Drawing.Size(288, 250);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
