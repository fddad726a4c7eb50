/*
 * A WinForms panel for editing the X, Y, Z position of robot path targets picked in a path item
 * list view. On activation it takes the first usable target (a process-section or Air target) and
 * builds four reference frames: world, the target's work object, UCS and local. It then fills
 * three numeric boxes with the target's translation as expressed through the chosen frame, or with
 * zeros in relative or local mode. The user picks a frame, toggles Relative and masks axes with a
 * checkbox tree. OnFinished writes the position into every selected or marked target of a valid
 * instruction type and refreshes its approach or depart point. _blockEventFlag keeps handlers from
 * reacting while values are set in code.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac.ObjectLogic;
using ProcessPac.PathViews;
using ProcessPac.ppUserControls;
using System.ComponentModel;

using Path = System.IO.Path;
using static ABB.Robotics.RobotStudio.Quantity;


using static ProcessPac.ppSupport.PpMoveInstructionGeneric;

namespace ProcessPac.ModifyUserControls
{
    public class ucModifyTargetPos : CommonUCInterface
    {
        #region class variable declarations
        
        /// <summary>
        /// Three numeric boxes for X, Y and Z in the active length unit. BuildControls creates
        /// them, so they do not exist until the constructor has run it.
        /// </summary>
        private NumericTextBoxArray 
            m_RcsPosition;
        /// <summary>
        /// Holds the four frames built in ActivateControl. It stays null until a usable target has
        /// been found, which UpdateNumTextBoxes checks before reading Current.
        /// </summary>
        private RefCoordSys 
            refCoordSys;
        private WorldRefCoordSys 
            worldRefCoordSys;
        private UcsRefCoordSys 
            ucsRefCoordSys;
        private ParentRefCoordSys 
            parentRefCoordSys;
        private LocalRefCoordSys 
            localRefCoordSys;
        /// <summary>
        /// Index into refCoordSys.Items, kept between activations and restored into the combo box.
        /// ActivateControl adds world as 0, parent as 1, UCS as 2 and local as 3.
        /// </summary>
        private int 
            _SelectedRefCoordIndex;
        /// <summary>
        /// Must match the position at which localRefCoordSys is added in ActivateControl; changing
        /// that add order changes what UseLocalReference reports.
        /// </summary>
        private const int 
            cLOCAL_REFERENCE = 3;

        private int 
            _InstructionType;
        private bool 
            _IsProcessSection;
        /// <summary>
        /// Per-axis enable flags indexed by the mask node Tag; all start true to match the three
        /// nodes checked in BuildControls.
        /// </summary>
        private bool[] 
            _Enabled = new bool[] { true, true, true };
        private bool 
            _ValidSelection = false;
        private LgTargetMath 
            Data;
        /// <summary>
        /// Inverse of the current frame matrix, set by UpdateNumTextBoxes in world, parent and UCS
        /// modes and passed to SetTargetPosition. The local branch leaves it unchanged.
        /// </summary>
        public Matrix4
            Reference;
        private System.ComponentModel.IContainer components;
        #endregion
        
        #region constructor and destructor
        public ucModifyTargetPos()
        {
            UserControlType = eUserControlType.EditTarget;
            UserControlHeader = ResManager.GetString("PathView_Edit") + " " + ResManager.GetString("PathView_Edit_target_Pos", "PathView_Edit_target_Pos");
            // InitializeComponent must run first, because BuildControls positions, relabels and
            // wires the controls it creates.
            InitializeComponent();
            BuildControls();
        }
        #endregion

        #region class overrides
        public override void ActivateControl(ItemListView View)
        {
            base.ActivateControl(View);
            // disables event handling on setting initial values
            _blockEventFlag = true;
            // solves culture awareness issue
            m_RcsPosition.LabelText = ResManager.GetString("Label_Text_POSITION") + " (" + Length.ActiveMeasuringUnit.DisplayName + ")";
            PathItem SelItem = null;
            // Uses the active item if it qualifies; otherwise scans the selection range and takes
            // the first item that does.
            if (IsValidPathItem(View.ActivePathItem))
            {
                SelItem = View.ActivePathItem;
            }
            else
            {
                for (int i = View.SelectedIndexMin; i <= View.SelectedIndexMax; i++)
                {
                    if (IsValidPathItem((PathItem)View.pnItemList.Controls[i]))
                    {
                        SelItem = (PathItem)View.pnItemList.Controls[i];
                        break;
                    }
                }
            }
            if (SelItem != null)
            {
                // The frames are rebuilt on each activation, so the parent and local frames come
                // from the chosen target's current work object and reference frame.
                Data = new LgTargetMath(SelItem.LgTarget.Target);
                refCoordSys = new RefCoordSys();
                worldRefCoordSys = new WorldRefCoordSys("World");
                ucsRefCoordSys = new UcsRefCoordSys("UCS");
                parentRefCoordSys = new ParentRefCoordSys(Data.RsTarget.WorkObject.Name);
                parentRefCoordSys.Transform = Data.RsTarget.WorkObject.ObjectFrame;
                localRefCoordSys = new LocalRefCoordSys("Local");
                localRefCoordSys.Transform = Data.RsTarget.ReferenceFrame;
                refCoordSys.Items.Add(worldRefCoordSys);
                refCoordSys.Items.Add(parentRefCoordSys);
                refCoordSys.Items.Add(ucsRefCoordSys);
                refCoordSys.Items.Add(localRefCoordSys);
                m_RefCoordSystem.RefCoordSys = refCoordSys;
                // Restores the frame chosen last time. The SelectionChanged handler ignores this
                // change because _blockEventFlag is set.
                m_RefCoordSystem.SelectedIndex = _SelectedRefCoordIndex;

                _InstructionType = SelItem.LgTarget.InstructionType;
                _IsProcessSection = SelItem.IsProcessSection;
                _ValidSelection = true;
            }
            else
            {
                // With no usable item, OK is disabled below, so no edit can be applied.
                Data = new LgTargetMath();
                _InstructionType = 0;
                _IsProcessSection = false;
                _ValidSelection = false;
            }
            UpdateNumTextBoxes();
            m_OK.Enabled = ValidSelection;
            // enables event handling after setting initial values
            _blockEventFlag = false;
        }

        public override void DeactivateControl()
        {
            base.DeactivateControl();
        }
        #endregion

        #region class properties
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
                else
                    return false;
            }
        }

        public bool ModifyTargetMatrix { get { return true; } }

        /// <summary>
        /// True only for the local frame; OnFinished then skips SetTargetPosition for every item.
        /// </summary>
        public bool UseLocalReference { get { return _SelectedRefCoordIndex == cLOCAL_REFERENCE; } }

        /// <summary>
        /// Converts each box from the display unit to SI; for example, with millimetres active, 250
        /// becomes 0.25.
        /// </summary>
        public Vector3 Position
        {
            get
            {
                return new Vector3(Length.ActiveMeasuringUnit.ConvertToSI(m_RcsPosition[0].Value),
                    Length.ActiveMeasuringUnit.ConvertToSI(m_RcsPosition[1].Value),
                    Length.ActiveMeasuringUnit.ConvertToSI(m_RcsPosition[2].Value));
            }
        }
        #endregion

        /// <summary>
        /// Returns a fresh array, so callers cannot change _Enabled through it.
        /// </summary>
        public bool[] Mask
        {
            get { return new bool[] { _Enabled[0], _Enabled[1], _Enabled[2] }; }
        }

        /// <summary>
        /// Check if the instruction type is movc, then return false,
        /// otherwise returns true.
        /// </summary>
        /// <param name="InstructionType"></param>
        /// <returns></returns>
        public bool IsValidInstructionType(int InstructionType)
        {
            // Circle points and items with instruction type None give false; any other type gives
            // true.
            if (InstructionType == (int)eInstructionType.CirclePoint ||
                InstructionType == (int)LgTarget.e_InstructionType.None)
                return false;
            else
                return true;
        }

        public override void OnFinished()
        {
            base.OnFinished();
            // Walks the active view's selection range; items in it that are neither selected nor
            // marked are skipped.
            for (int i = _itemLists.ActiveView.SelectedIndexMin; i <= _itemLists.ActiveView.SelectedIndexMax; i++)
            {
                PathItem t1 = (PathItem)_itemLists.ActiveView.pnItemList.Controls[i];
                if (t1.Selected || t1.Marked)
                {
                    if (t1.HasTarget && IsValidInstructionType(t1.InstructionType))
                    {
                        // In local mode no position is written, but the approach or depart point
                        // is still refreshed below.
                        if (!UseLocalReference)
                        {
                            t1.LgTarget.SetTargetPosition(Reference, Position, Mask, ModifyRelative);
                        }
                        _itemLists.ActiveView.UpdateApproachOrDepartPoint(t1.Index);
                    }
                }
            }
        }

        #region private methods
        /// <summary>
        /// Stacks the label, frame combo and Relative checkbox from (0, 0) downward, with t holding
        /// the running top. The mask tree and the position boxes then sit side by side.
        /// </summary>
        private void BuildControls()
        {
            int l = 0;
            int t = 0;

            m_lbRefCoordSystem.Location = new Point(l, t);
            t = m_lbRefCoordSystem.Top + m_lbRefCoordSystem.Height;

            m_RefCoordSystem.Location = new Point(l, t);
            t = m_RefCoordSystem.Top + m_RefCoordSystem.Height + 4;

            m_ModRelative.Location = new Point(l, t);
            m_ModRelative.Text = ResManager.GetString("Label_Relative");

            t = m_ModRelative.Top + m_ModRelative.Height + 4;
            
            m_MaskSel.Location = new Point(l, t);
            m_MaskSel.Width = 70;
            
            m_lbRefCoordSystem.Text = ResManager.GetString("Label_Text_REFERENCE");

            m_RcsPosition = new NumericTextBoxArray();
            m_RcsPosition.NumTextBoxes = 3;
            this.Controls.Add(m_RcsPosition);
            m_RcsPosition.Top = m_MaskSel.Top;
            m_RcsPosition.LabelText = InterfaceHelper.TextPositionXYZ + "" +
                " (" + Length.ActiveMeasuringUnit.DisplayName + ")";

            // The height comes from the position boxes plus 30, and the mask tree is stretched to
            // reach the bottom.
            this.Height = m_RcsPosition.Top + m_RcsPosition.Height + 30;
            m_MaskSel.Height = this.Height - m_MaskSel.Top;

            m_RcsPosition.Left = m_MaskSel.Left + m_MaskSel.Width + 4;
            m_RcsPosition.Width = this.Width - m_RcsPosition.Left;
            m_RcsPosition.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            // The designer's X, Y and Z nodes are cleared and added again with Tag set to the axis
            // index, which m_MaskSel_AfterCheck casts to int.
            m_MaskSel.Nodes.Clear();

            //Add nodes 0, 1 and 2 where (node index == Mask index)
            TreeNode Node0 = new TreeNode("X");
            Node0.Tag = 0;
            Node0.Checked = true;
            m_MaskSel.Nodes.Add(Node0);

            TreeNode Node1 = new TreeNode("Y");
            Node1.Tag = 1;
            Node1.Checked = true;
            m_MaskSel.Nodes.Add(Node1);

            TreeNode Node2 = new TreeNode("Z");
            Node2.Tag = 2;
            Node2.Checked = true;
            m_MaskSel.Nodes.Add(Node2);

            Node2.EnsureVisible();
            // Right-aligns Cancel with a 12-pixel margin below the mask tree and puts OK to its
            // left. The client height is then shrunk to end just under them.
            m_Cancel.Location = new Point(this.ClientSize.Width - m_Cancel.Width - 12, m_MaskSel.Bottom + 4);
            m_OK.Location = new Point(m_Cancel.Left - m_OK.Width - 4, m_Cancel.Top);
            this.ClientSize = new Size(this.ClientSize.Width, m_Cancel.Bottom + InterfaceHelper.BottomBorder);
            InterfaceHelper.DefineButton(this, m_Cancel, 4, 10);
            InterfaceHelper.DefineButton(this, m_OK, 256, 10);
            // The handlers are attached only after the nodes are checked, so those initial checks
            // never reach m_MaskSel_AfterCheck.
            m_MaskSel.AfterCheck += new TreeViewEventHandler(m_MaskSel_AfterCheck);
            m_RefCoordSystem.SelectionChanged += new EventHandler(m_RefCoordSystem_SelectionChanged);
            m_RefCoordSystem.ShowGraphicalFrame = false;
        }

        private void m_MaskSel_AfterCheck(object sender, TreeViewEventArgs e)
        {
            TreeNode Node = e.Node;
            // Tag is the axis index 0 to 2 given in BuildControls, so Node X updates _Enabled[0].
            int Index = (int)Node.Tag;
            //Set the status of the respective enable array based on the checked/unchecked node status
            _Enabled[Index] = Node.Checked;
            CheckStatus();
        }

        private void CheckStatus()
        {
            //Enable /Disable individual textboxes based on the mask setting
            for (int i = 0; i < 3; i++)
            {
                // Only enables or disables editing of each box; the mask itself goes to
                // SetTargetPosition through Mask.
                m_RcsPosition[i].Enabled = _Enabled[i];
            }
        }

        private void m_RefCoordSystem_SelectionChanged(object sender, EventArgs e)
        {
            //For initial updating of position data, no need of updating the 
            //user-interface when control activated.
            if (!_blockEventFlag)
            {
                // The index is stored only for user changes; during activation the flag is set, so
                // the restored index is not overwritten.
                _SelectedRefCoordIndex = m_RefCoordSystem.SelectedIndex;
                UpdateNumTextBoxes();
            }
        }

        private void m_ModRelative_CheckedChanged(object sender, EventArgs e)
        {
            //For initial updating of position data, no need of updating the 
            //user-interface when control activated.
            if (!_blockEventFlag)
            {
                UpdateNumTextBoxes();
            }
        }

        private void ucModifyRCS_Layout(object sender, LayoutEventArgs e)
        {
            SetControlsSize();
        }

        private void SetControlsSize()
        {
            // For a width of 288: (288 − 8) / 3 = 93, so the boxes start at x = 101 and are 186
            // wide, about two thirds of the panel.
            int width = (this.Width - 2 * 4) / 3;
            m_RcsPosition.Left = width + 2*4;
            m_RcsPosition.Width = width * 2;
        }

        private void UpdateNumTextBoxes()
        {
            // Set so the frame and Relative handlers do nothing while this method writes values,
            // and cleared at the end.
            _blockEventFlag = true;
            // Local frame: the boxes show zeros and the Relative option is hidden.
            if (_SelectedRefCoordIndex == cLOCAL_REFERENCE)
            {
                m_ModRelative.Visible = false;
                m_RcsPosition[0].Value = 0;
                m_RcsPosition[1].Value = 0;
                m_RcsPosition[2].Value = 0;
            }
            else
            {
                // Relative mode: the boxes start at zero as an offset, and only Reference is
                // recomputed.
                if (m_ModRelative.Checked)
                {
                    m_ModRelative.Visible = true;
                    m_RcsPosition[0].Value = 0;
                    m_RcsPosition[1].Value = 0;
                    m_RcsPosition[2].Value = 0;

                    Matrix4 ReferenceMatrix = new Matrix4();
                    if (refCoordSys != null)
                    {
                        // Passes a matrix with zero translation and zero rotation through the
                        // current frame; its inverse becomes Reference for SetTargetPosition.
                        ReferenceMatrix = refCoordSys.Current.GetMatrixInReference(null, new Matrix4(new Vector3(), new Vector3(0, 0, 0)));
                        Reference = ReferenceMatrix.Inverse();
                    }
                }
                else
                {
                    m_ModRelative.Visible = true;
                    Matrix4 DataMatrix = Data.TargetMatrix;
                    Matrix4 ReferenceMatrix = new Matrix4();
                    if (refCoordSys != null)
                    {
                        // Absolute mode: the target matrix is passed through the current frame,
                        // and its translation is shown in the display unit, so 0.25 shows as 250
                        // with millimetres.
                        DataMatrix = refCoordSys.Current .GetMatrixInReference(null, DataMatrix);
                        ReferenceMatrix = refCoordSys.Current.GetMatrixInReference(null, new Matrix4(new Vector3(), new Vector3(0, 0, 0)));
                        Reference = ReferenceMatrix.Inverse();
                    }
                    m_RcsPosition[0].Value = Length.ActiveMeasuringUnit.ConvertFromSI(DataMatrix.Translation.x);
                    m_RcsPosition[1].Value = Length.ActiveMeasuringUnit.ConvertFromSI(DataMatrix.Translation.y);
                    m_RcsPosition[2].Value = Length.ActiveMeasuringUnit.ConvertFromSI(DataMatrix.Translation.z);
                }
            }
            _blockEventFlag = false;
        }

        /// <summary>
        /// Accepts only target items that are in a process section or use the Air instruction type;
        /// every other item gives false.
        /// </summary>
        private bool IsValidPathItem(PathItem Item)
        {
            if (Item.ItemType == (int)PathItem.eType.Target)
            {
                if (Item.LgTarget.IsProcessSection)
                {
                    return true;
                }
                else if (Item.LgTarget.InstructionType == (int)LgTarget.e_InstructionType.Air)
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }
        #endregion
        
        #region component designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which holds m_ImageList, before the base disposal.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        // Defining the controls
        private ReferenceComboBox m_RefCoordSystem;
        private Label m_lbRefCoordSystem;
        private TreeView m_MaskSel;
        private ImageList m_ImageList;
        private CheckBox m_ModRelative;
        private Button m_Cancel;
        private Button m_OK;
        
        /// <summary>
        /// Creates the controls with fixed designer positions; BuildControls later moves most of
        /// them and rebuilds the mask nodes.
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
            this.m_RefCoordSystem.GraphicalFrameSize = 0.25D;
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
