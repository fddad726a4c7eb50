/*
 * Edits the position offset and XYS angle of path targets, either as absolute values or as
 * increments added to each target's current ones. ActivateControl picks a reference item from the
 * active view, records its instruction type and whether it is a process section, and then either
 * fills the text boxes from it or zeroes them in relative mode. A checkable tree with two groups
 * of three axes drives the six flags in _Enabled, which enable the text boxes and are later passed
 * as masks. OnFinished applies the converted values and masks to each selected or marked item in
 * the view's selected range that has a target and a matching instruction type.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using static ABB.Robotics.RobotStudio.Quantity;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.Controllers.RapidDomain;
using ProcessPac.ObjectLogic;
using ProcessPac.PathViews;

using static ProcessPac.ppSupport.PpMoveInstructionGeneric;

namespace ProcessPac.EditForms
{
    public partial class ucModifyOffset : CommonUCInterface
    {
        /// <summary>
        /// Three numeric boxes for the X, Y and Z offset, shown in the active length unit and
        /// created in BuildControls.
        /// </summary>
        private NumericTextBoxArray m_Offset;
        private NumericTextBoxArray m_Angle;
        private TreeNode nXyz;
        private TreeNode nAngle;
        /// <summary>
        /// One flag per axis: indexes 0 to 2 are the offset X, Y, Z and 3 to 5 the three angle
        /// components, matching the Tag of each child node in the tree; all start enabled.
        /// </summary>
        private bool[] _Enabled = new bool[] { true, true, true, true, true, true };
        /// <summary>
        /// Captured from the reference item in ActivateControl; IsValidInstructionType compares
        /// against these when changes are applied.
        /// </summary>
        private int _InstructionType;
        private bool _IsProcessSection;
        /// <summary>
        /// Offset and angle of the reference target in SI units, read by UpdateTextBoxArrays to
        /// show absolute values.
        /// </summary>
        private LgTargetMath _Data;
        
        public ucModifyOffset()
        {
            UserControlType = eUserControlType.EditInstruction;
            UserControlHeader = ResManager.GetString("PathView_Edit") + " " + ResManager.GetString("PathView_Edit_Offset");
            // Keeps handlers such as the Relative checkbox from reacting while the designer code
            // and BuildControls set up the controls; BuildControls clears it at its end.
            _blockEventFlag = true;
            InitializeComponent();
            BuildControls();
        }

        public bool IsApplyEnabled
        {
            get
            {
                return m_OK.Enabled;
            }
        }

        public override void ActivateControl(ProcessPac.ppUserControls.ItemListView View)
        {
            base.ActivateControl(View);
            _blockEventFlag = true;
            m_Offset.LabelText = ResManager.GetString("Label_Text_OFFSET_XYZ") + " (" + Length.ActiveMeasuringUnit.DisplayName + ")";
            m_Angle.LabelText = ResManager.GetString("Label_Text_ANGLE_XYS") + " (" + Angle.ActiveMeasuringUnit.DisplayName + ")";
            ppUserControls.PathItem Item = null;
            // The active item wins when it is valid; otherwise the first valid item in the
            // selected index range becomes the reference, and if none is valid the apply button is
            // disabled.
            if (IsValidPathItem(View.ActivePathItem))
            {
                Item = View.ActivePathItem;
            }
            else
            {
                for (int i = View.SelectedIndexMin; i <= View.SelectedIndexMax; i++)
                {
                    if (IsValidPathItem((ppUserControls.PathItem)View.pnItemList.Controls[i]))
                    {
                        Item = (ppUserControls.PathItem)View.pnItemList.Controls[i];
                        break;
                    }
                }
            }
            if (Item != null)
            {
                RsTarget Target = Item.LgTarget.Target;
                _Data = new LgTargetMath(Target);
                _InstructionType = Item.LgTarget.InstructionType;
                _IsProcessSection = Item.IsProcessSection;
                if (_IsProcessSection)
                {
                    m_InfoLabel.Text = InterfaceHelper.TextApplyOnProcInst;
                }
                else
                {
                    m_InfoLabel.Text = InterfaceHelper.TextApplyOn + " " + Item.LgTarget.InstructionTypeAsText + " " + InterfaceHelper.TextInstruction;
                }
                // In relative mode the boxes hold increments, so they start at zero; in absolute
                // mode they show the reference target's current values.
                if (m_ModRelative.Checked)
                {
                    ResetTextBoxArrays();
                }
                else
                {
                    UpdateTextBoxArrays();
                }
                // An enabled OK button marks that _Data holds a reference target;
                // m_ModRelative_CheckedChanged checks this before reading it.
                m_OK.Enabled = true;
            }
            else
            {
                // With no reference, type 0 and non-process mode leave IsValidInstructionType
                // accepting only items whose instruction type is 0.
                _InstructionType = 0;
                _IsProcessSection = false;
                m_OK.Enabled = false;
            }
            _blockEventFlag = false;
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

        public Vector3 Offset
        {
            get
            {
                // Base units are meters and radians
                Vector3 V = new Vector3();
                V.x = Length.ActiveMeasuringUnit.ConvertToSI(m_Offset[0].Value);
                V.y = Length.ActiveMeasuringUnit.ConvertToSI(m_Offset[1].Value);
                V.z = Length.ActiveMeasuringUnit.ConvertToSI(m_Offset[2].Value);
                return V;
            }
        }

        /// <summary>
        /// In a process section any process start, end or spot instruction qualifies; otherwise an
        /// item must have exactly the reference's instruction type, so activating on a Move target
        /// limits changes to Move items.
        /// </summary>
        public bool IsValidInstructionType(int InstructionType)
        {
            if (_IsProcessSection)
            {
                switch (InstructionType)
                {
                    case (int)eInstructionType.ProcStart:
                    case (int)eInstructionType.ProcEnd:
                    case (int)eInstructionType.ProcSpot:
                        return true;
                    default:
                        return false;
                }
            }
            else
            {
                if (InstructionType == _InstructionType)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns a fresh array of the three offset flags, so callers cannot change _Enabled
        /// through it.
        /// </summary>
        public bool[] OffsetMask
        {
            get
            {
              return new bool[] {_Enabled[0], _Enabled[1], _Enabled[2]};
            }
        }

        public Vector3 AngleXYS
        {
            get
            {
                // Base units are meters and radians
                Vector3 V = new Vector3();
                V.x = Angle.ActiveMeasuringUnit.ConvertToSI(m_Angle[0].Value);
                V.y = Angle.ActiveMeasuringUnit.ConvertToSI(m_Angle[1].Value);
                V.z = Angle.ActiveMeasuringUnit.ConvertToSI(m_Angle[2].Value);
                return V;
            }
        }

        public bool[] AngleXYSMask
        {
            get
            {
                return new bool[] { _Enabled[3], _Enabled[4], _Enabled[5] };
            }
        }

        /// <summary>
        /// Accepts only target items that are part of a process section or are a Move instruction.
        /// </summary>
        private bool IsValidPathItem(ppUserControls.PathItem Item)
        {
            if (Item.ItemType == (int)ppUserControls.PathItem.eType.Target)
            {
                if (Item.LgTarget.IsProcessSection)
                    return true;
                else if (Item.LgTarget.InstructionType == (int)eInstructionType.Move)
                    return true;
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Converts the reference's SI values into the active display units, e.g. 0.25 m shows as
        /// 250 when millimetres are active. It leaves the event flag cleared on return, whatever
        /// its value before the call.
        /// </summary>
        private void UpdateTextBoxArrays()
        {
            _blockEventFlag = true;

            Vector3 Pos = _Data.Offset;
            m_Offset[0].Value = Length.ActiveMeasuringUnit.ConvertFromSI(Pos.x);
            m_Offset[1].Value = Length.ActiveMeasuringUnit.ConvertFromSI(Pos.y);
            m_Offset[2].Value = Length.ActiveMeasuringUnit.ConvertFromSI(Pos.z);

            Vector3 Ang = _Data.AngleXYS;
            m_Angle[0].Value = Angle.ActiveMeasuringUnit.ConvertFromSI(Ang.x);
            m_Angle[1].Value = Angle.ActiveMeasuringUnit.ConvertFromSI(Ang.y);
            m_Angle[2].Value = Angle.ActiveMeasuringUnit.ConvertFromSI(Ang.z);
            
            _blockEventFlag = false;
        }

        /// <summary>
        /// Zeroes all six boxes, the neutral increment for relative mode.
        /// </summary>
        private void ResetTextBoxArrays()
        {
            _blockEventFlag = true;

            m_Offset[0].Value = 0.0;
            m_Offset[1].Value = 0.0;
            m_Offset[2].Value = 0.0;

            m_Angle[0].Value = 0.0;
            m_Angle[1].Value = 0.0;
            m_Angle[2].Value = 0.0;

            _blockEventFlag = false;
        }

        private void m_MaskSel_AfterSelect(object sender, TreeViewEventArgs e)
        {
            
        }

        /// <summary>
        /// Replaces the designer's placeholder tree nodes and stacks the info label, Relative
        /// checkbox and tree 4 pixels apart down the left side, then adds the two text-box arrays
        /// and syncs _Enabled and their enabled state from the tree's initial all-checked nodes.
        /// </summary>
        private void BuildControls()
        {
            _blockEventFlag = true;
            this.SuspendLayout();

            this.Height = 200;
            m_InfoLabel.Location = new System.Drawing.Point(4, 8);
            m_ModRelative.Location = new System.Drawing.Point(m_InfoLabel.Left, m_InfoLabel.Top + m_InfoLabel.Height + 4);
            m_ModRelative.Text = ResManager.GetString("Label_Relative");
            m_MaskSel.Location = new System.Drawing.Point(m_ModRelative.Left, m_ModRelative.Top + m_ModRelative.Height + 4);

            // Masking
            m_MaskSel.Nodes.Clear();
            // Offset_AfterCheck reads each node's Tag: -1 and -2 mark the offset and angle groups,
            // and child Tags 0 to 5 index _Enabled directly.
            nXyz = new TreeNode(ResManager.GetString("Label_Text_OFFSET"));
            nXyz.Tag = -1; // Group Node
            nXyz.Checked = true;
            TreeNode n0 = new TreeNode("X");
            n0.Tag = 0;
            n0.Checked = true;
            nXyz.Nodes.Add(n0);
            TreeNode n1 = new TreeNode("Y");
            n1.Tag = 1;
            n1.Checked = true;
            nXyz.Nodes.Add(n1);
            TreeNode n2 = new TreeNode("Z");
            n2.Tag = 2;
            n2.Checked = true;
            nXyz.Nodes.Add(n2);
            m_MaskSel.Nodes.Add(nXyz);
            n2.EnsureVisible();

            nAngle = new TreeNode(InterfaceHelper.TextAngle);
            nAngle.Tag = -2; // Group Node
            nAngle.Checked = true;
            TreeNode n3 = new TreeNode("X");
            n3.Tag = 3;
            n3.Checked = true;
            nAngle.Nodes.Add(n3);
            TreeNode n4 = new TreeNode("Y");
            n4.Tag = 4;
            n4.Checked = true;
            nAngle.Nodes.Add(n4);
            TreeNode n5 = new TreeNode("Z");
            n5.Tag = 5;
            n5.Checked = true;
            m_MaskSel.AfterCheck += new TreeViewEventHandler(Offset_AfterCheck);
            nAngle.Nodes.Add(n5);
            m_MaskSel.Nodes.Add(nAngle);
            n5.EnsureVisible();
            m_MaskSel.Width = 100;

            // Create Offset and Angle Controls
            m_Offset = new NumericTextBoxArray() ;
            m_Offset.NumTextBoxes = 3;
            Controls.Add(m_Offset);
            m_Angle = new NumericTextBoxArray();
            m_Angle.NumTextBoxes = 3;
            Controls.Add(m_Angle);

            // Must follow the creation of m_Offset and m_Angle, since CheckStatus sets the Enabled
            // state of their boxes.
            UpdateOffsetGroup();
            UpdateAngleGroup();
            CheckStatus();

            SetControlsSize();
           
            // Cancel is right-aligned with the angle boxes and bottom-aligned with the tree, and
            // OK sits 4 pixels to its left.
            m_Cancel.Location = new System.Drawing.Point(m_Angle.Left + m_Angle.Width - m_Cancel.Width, m_MaskSel.Top + m_MaskSel.Height - m_Cancel.Height);
            m_OK.Location = new System.Drawing.Point(m_Cancel.Left - m_OK.Width - 4, m_Cancel.Top);
            this.MinimumSize = new System.Drawing.Size(3 * m_Cancel.Width, 100);
            this.MaximumSize = new System.Drawing.Size(this.MaximumSize.Width, this.MaximumSize.Width);
            // The height is fitted so the buttons end BottomBorder above the bottom edge.
            ClientSize = new System.Drawing.Size(ClientSize.Width, m_Cancel.Top + m_Cancel.Height + InterfaceHelper.BottomBorder);
            // Re-running SetControlsSize on each layout keeps the one-third/two-thirds split when
            // the control is resized.
            this.Layout += new LayoutEventHandler(FormModifyOffset_Layout);

            InterfaceHelper.DefineButton(this, m_Cancel, (int)eInterfaceButtonType.Cancel, 10);
            InterfaceHelper.DefineButton(this, m_OK, (int)eInterfaceButtonType.OK, 10);

            this.ResumeLayout(true);
            _blockEventFlag = false;
        }

        private void FormModifyOffset_Layout(object sender, LayoutEventArgs e)
        {
            SetControlsSize();
        }

        /// <summary>
        /// Splits the client width minus 12 pixels into thirds, giving the tree one third and each
        /// text-box array two; for a width of 315, itemWidth is (315 - 12) / 3 = 101, so the arrays
        /// are 202 wide. The arrays sit to the tree's right with a gap equal to the info label's
        /// left margin, and the angle array sits 4 pixels below the offset array.
        /// </summary>
        private void SetControlsSize()
        {
            int itemWidth = (this.ClientSize.Width-12) / 3;
            m_MaskSel.Height = this.ClientSize.Height - m_MaskSel.Top - InterfaceHelper.BottomBorder;
            m_MaskSel.Width = itemWidth;
            m_Offset.Width = itemWidth*2;
            m_Offset.Location = new System.Drawing.Point(m_MaskSel.Left + m_MaskSel.Width + m_InfoLabel.Left, m_MaskSel.Top);
            m_Angle.Width = m_Offset.Width;
            m_Angle.Location = new System.Drawing.Point(m_Offset.Left, m_Offset.Top + m_Offset.Height + 4);
        }

        /// <summary>
        /// Group nodes refresh all three flags of their group; a child changes its own flag only
        /// while its group is checked. A child toggled while its group is unchecked leaves the flag
        /// false, but the change takes effect when the group is re-checked, because the group
        /// update methods read each child's state.
        /// </summary>
        private void Offset_AfterCheck(object sender, TreeViewEventArgs e)
        {
            TreeNode node = e.Node;
            int Tag = (int)node.Tag;
            if (Tag == -2) // Angle group
            {
                UpdateAngleGroup();
            }
            else if (Tag == -1) // Offset group
            {
                UpdateOffsetGroup();
            }
            // If a child is selected/deselected, then enable/disable the proper value group
            else 
            {
                if ((int)node.Parent.Tag == -1)
                {
                    if(nXyz.Checked)
                        _Enabled[Tag] = node.Checked;
                }
                else
                {
                    if(nAngle.Checked)
                        _Enabled[Tag] = node.Checked;
                }
            }
            CheckStatus();
            MainClass.OutputLog("FormModifyOffset", "Offset_AfterCheck");
        }

        /// <summary>
        /// Box i of the offset array follows _Enabled[i] and box i of the angle array follows
        /// _Enabled[i + 3].
        /// </summary>
        private void CheckStatus()
        {
            for (int i = 0; i < 3; i++)
            {
                m_Offset[i].Enabled = _Enabled[i];
                m_Angle[i].Enabled = _Enabled[i + 3];
            }
        }

        /// <summary>
        /// An unchecked group disables all three offset axes regardless of the child checks; a
        /// checked group copies each child's state, with child i going to _Enabled[i].
        /// </summary>
        private void UpdateOffsetGroup()
        {
             // Check if all are checked and then enable group in CheckStatus
             if (nXyz.Checked)
             {
                 for (int i = 0; i < nXyz.Nodes.Count; i++)
                 {
                     _Enabled[i] = nXyz.Nodes[i].Checked;
                 }
             }
             else
             {
                _Enabled[0] = false;
                _Enabled[1] = false;
                _Enabled[2] = false;
             }
        }

        /// <summary>
        /// Works like UpdateOffsetGroup for the angle group, writing child i to _Enabled[i + 3].
        /// </summary>
        private void UpdateAngleGroup()
        {
            // Check if all are checked and then enable group in CheckStatus
            if (nAngle.Checked)
            {
                for (int i = 0; i < nAngle.Nodes.Count; i++)
                {
                    _Enabled[i + 3] = nAngle.Nodes[i].Checked;
                }
            }
            else
            {
                _Enabled[3] = false;
                _Enabled[4] = false;
                _Enabled[5] = false;
            }
        }

        /// <summary>
        /// Ignored during setup and while OK is disabled, which means ActivateControl found no
        /// reference target. Switching to relative zeroes the boxes; switching back reloads the
        /// reference's absolute values, replacing whatever was typed.
        /// </summary>
        private void m_ModRelative_CheckedChanged(object sender, EventArgs e)
        {
            if (_blockEventFlag == false)
            {
                if (m_OK.Enabled)
                {
                    if (m_ModRelative.Checked)
                    {
                        ResetTextBoxArrays();
                    }
                    else
                    {
                        UpdateTextBoxArrays();
                    }
                }
            }
        }

        /// <summary>
        /// Changes only items in the active view's selected index range that are selected or
        /// marked, carry a target and pass IsValidInstructionType. In relative mode the entered
        /// values are added to each item's own current offset and angle, e.g. an item at x = 0.100
        /// m plus an entered 5 mm gives 0.105 m; otherwise the entered values are set as they are.
        /// Both paths pass the axis masks with the values and then refresh the item's approach or
        /// depart point.
        /// </summary>
        public override void OnFinished()
        {
            base.OnFinished();
            for (int i = _itemLists.ActiveView.SelectedIndexMin; i <= _itemLists.ActiveView.SelectedIndexMax; i++)
            {
                ppUserControls.PathItem Item = (ppUserControls.PathItem)_itemLists.ActiveView.pnItemList.Controls[i];
                if (Item.Selected || Item.Marked)
                {
                    if (Item.HasTarget)
                    {
                        if (IsValidInstructionType(Item.InstructionType))
                        {
                            if (ModifyRelative)
                            {
                                Vector3 NewOffset = Item.LgTarget.Offset.Add(Offset);
                                Item.LgTarget.SetOffset(NewOffset, OffsetMask);
                                Vector3 NewAngle = Item.LgTarget.AngleXYS.Add(AngleXYS);
                                Item.LgTarget.SetAngleXYS(NewAngle, AngleXYSMask);
                                _itemLists.ActiveView.UpdateApproachOrDepartPoint(Item.Index);
                            }
                            else
                            {
                                Item.LgTarget.SetOffset(Offset, OffsetMask);
                                Item.LgTarget.SetAngleXYS(AngleXYS, AngleXYSMask);
                                _itemLists.ActiveView.UpdateApproachOrDepartPoint(Item.Index);
                            }
                        }
                    }
                }
            }
        }
    }
}
