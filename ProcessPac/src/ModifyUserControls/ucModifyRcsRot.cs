/*
 * Lets the user reorient the reference frame of path targets, either as a relative XYZ rotation
 * about the local frame or by setting one frame axis from a typed vector or a picked face or
 * point. ActivateControl takes the first valid item from the active view, builds an LgTargetMath
 * working copy and the list of reference frames, and sets the control up for a process section or
 * an air target. The event handlers and the graphic pick edit only that working copy,
 * Data.RefMatrix, while UpdateNumTextBoxes refreshes the inputs. OnFinished applies the result to
 * every selected or marked item that passes the instruction check. _blockEventFlag stops handlers
 * from reacting to changes made by the code itself.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;

using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac.ObjectLogic;

using static ProcessPac.ppSupport.PpMoveInstructionGeneric;

namespace ProcessPac.ModifyUserControls
{
    public partial class ucModifyRcsRot : ProcessPac.PathViews.CommonUCInterface
    {
        /// <summary>
        /// Three numeric boxes for X, Y and Z rotation in the active angle unit. They are built in
        /// BuildControls rather than the designer, and ShowControls shows them only in relative
        /// mode.
        /// </summary>
        NumericTextBoxArray m_Rotation;

        /// <summary>
        /// Vector input whose FaceNormal drives the axis edits on Data.RefMatrix. It is created and
        /// wired up in BuildControls.
        /// </summary>
        ProcessPac.ppUserControls.PosInput m_RefOrientVector;
        /// <summary>
        /// These frames stay null until ActivateControl finds a valid item, which is why
        /// UpdateNumTextBoxes checks refCoordSys for null.
        /// </summary>
        RefCoordSys refCoordSys;
        WorldRefCoordSys worldRefCoordSys;
        UcsRefCoordSys ucsRefCoordSys;
        ParentRefCoordSys parentRefCoordSys;
        LocalRefCoordSys localRefCoordSys;

        /// <summary>
        /// Holds the user's last frame choice made outside relative mode, so that unchecking
        /// Relative can restore it after the combo was forced to Local.
        /// </summary>
        int _SelectedRefCoordIndex = 0;
        /// <summary>
        /// Index of localRefCoordSys in the frame list, which is the fourth item added in
        /// ActivateControl (World 0, work object 1, UCS 2, Local 3). Changing the order in which
        /// frames are added breaks this value.
        /// </summary>
        const int cLOCAL_REFERENCE = 3;

        /// <summary>
        /// Outside a process section, IsValidInstructionType accepts only this instruction type,
        /// taken from the item found in ActivateControl.
        /// </summary>
        int _InstructionType = (int)eInstructionType.Default;
        bool _IsProcessSection = false;
        bool _ValidSelection = false;

        /// <summary>
        /// Input state for the single process mode and for the three air modes. The air array is
        /// indexed by the modify-type index (x, y, z). The pick handler stores the active input
        /// data back here so that each mode keeps its own settings.
        /// </summary>
        ProcessPac.ppUserControls.PosInputData _ProcessVectPosInputData = new ProcessPac.ppUserControls.PosInputData();
        ProcessPac.ppUserControls.PosInputData[] _AirVectPosInputData = new ProcessPac.ppUserControls.PosInputData[3];

        /// <summary>
        /// Working copy of the first valid target. The handlers change its RefMatrix, and
        /// OnFinished reads the chosen axis back through the Vector property.
        /// </summary>
        LgTargetMath Data;
        /// <summary>
        /// Snapshot of the target's frame taken at activation. It is written back into
        /// Data.RefMatrix when the modify type or Relative changes, which drops any edit not yet
        /// applied.
        /// </summary>
        Matrix4 _InitialRefMatrix;

        /// <summary>
        /// Stays Default until a valid item has been activated. It is also the index into
        /// _RefModifyTypeSelIndex, whose length of 3 matches the enum values 0 to 2.
        /// </summary>
        int _TargetType = (int)eTargetType.Default;
        /// <summary>
        /// Last modify-type selection for each target type, so switching between process and air
        /// items brings back the earlier choice.
        /// </summary>
        private int[] _RefModifyTypeSelIndex = new int[3];

        /// <summary>
        /// Recomputed by UpdateNumTextBoxes as the inverse of the current reference frame's matrix.
        /// </summary>
        public Matrix4 Reference;

        /// <summary>
        /// InitializeComponent has to run before BuildControls, because BuildControls moves the
        /// designer controls and reads their sizes.
        /// </summary>
        public ucModifyRcsRot()
        {
            base.UserControlType = PathViews.eUserControlType.EditTarget;
            base.UserControlHeader = ResManager.GetString("PathView_Edit") + " " + ResManager.GetString("PathView_Edit_RCS_Rot");

            InitializeComponent();

            BuildControls();
        }

        #region Overridden methods

        /// <summary>
        /// Event handling is blocked for the whole setup. Otherwise setting combo indexes and
        /// checkbox states here would fire the handlers against half-initialised state.
        /// </summary>
        public override void ActivateControl(ppUserControls.ItemListView View)
        {
            base.ActivateControl(View);

            this._blockEventFlag = true;

            ppUserControls.PathItem Item = null;
            // The active item is preferred. Failing that, the selection is scanned from min to max
            // and the first valid item wins. Every item in that range is assumed to be a PathItem.
            if (IsValidPathItem(View.ActivePathItem))
                Item = View.ActivePathItem;
            else
                for (int i = View.SelectedIndexMin; i <= View.SelectedIndexMax; i++)
                    if (IsValidPathItem((ppUserControls.PathItem)View.pnItemList.Controls[i]))
                    {
                        Item = (ppUserControls.PathItem)View.pnItemList.Controls[i];
                        break;
                    }

            if (Item != null)
            {

                RsTarget Target = Item.LgTarget.Target;
                // Every later edit goes to this copy, not to Target. The copy of RefMatrix taken
                // at the same time is the restore point.
                this.Data = new LgTargetMath(Target);
                this._InitialRefMatrix = this.Data.RefMatrix;

                //Define reference frames:
                refCoordSys = new RefCoordSys();
                worldRefCoordSys = new WorldRefCoordSys("World");
                ucsRefCoordSys = new UcsRefCoordSys("UCS");
                // The work-object frame uses the object frame, and the Local frame uses the
                // target's own reference frame.
                parentRefCoordSys = new ParentRefCoordSys(Target.WorkObject.Name);
                parentRefCoordSys.Transform = Target.WorkObject.ObjectFrame;
                localRefCoordSys = new LocalRefCoordSys("Local");
                localRefCoordSys.Transform = Target.ReferenceFrame;

                // The order of these Add calls sets the indexes that cLOCAL_REFERENCE depends on.
                refCoordSys.Items.Add(worldRefCoordSys);
                refCoordSys.Items.Add(parentRefCoordSys);
                refCoordSys.Items.Add(ucsRefCoordSys);
                refCoordSys.Items.Add(localRefCoordSys);
                this.m_RefCoordSystem.RefCoordSys = refCoordSys;
                // Gives the vector input the same frame list as the reference combo.
                this.m_RefOrientVector.InitControl(0, 3, refCoordSys);

                this._InstructionType = Item.LgTarget.InstructionType;
                this._IsProcessSection = Item.IsProcessSection;

                // A process section edits only the X rotation, which matches the rotate-around-X
                // operation used for it elsewhere. Its vector input always shows the Z axis (index
                // 2) with the process input data.
                if (this._IsProcessSection)
                {
                    this.m_Rotation[1].Enabled = false;
                    this.m_Rotation[2].Enabled = false;

                    // Relative mode always works in the Local frame, so the combo is locked.
                    // Otherwise the user's last choice is restored.
                    if (this.m_ModRelative.Checked)
                    {
                        this.m_RefCoordSystem.SelectedIndex = cLOCAL_REFERENCE;
                        this.m_RefCoordSystem.Enabled = false;
                    }
                    else
                    {
                        this.m_RefCoordSystem.SelectedIndex = this._SelectedRefCoordIndex;
                        this.m_RefCoordSystem.Enabled = true;
                    }

                    this.m_InfoLabel.Text = InterfaceHelper.TextApplyOnProcInst;

                    this._TargetType = (int)eTargetType.Process;
                    this.m_RefOrientVector.ActivateControl(this._ProcessVectPosInputData, ProcessPac.ppSupport.AppSettings.Global.TemporaryObjectSizes.SphereRadius, this.Data.RefMatrix, 2 /*Z-Vector*/, false);
                }
                else
                {
                    this.m_Rotation[1].Enabled = true;
                    this.m_Rotation[2].Enabled = true;

                    if (this.m_ModRelative.Checked)
                    {
                        this.m_RefCoordSystem.SelectedIndex = cLOCAL_REFERENCE;
                        this.m_RefCoordSystem.Enabled = false;
                    }
                    else
                    {
                        this.m_RefCoordSystem.SelectedIndex = this._SelectedRefCoordIndex;
                        this.m_RefCoordSystem.Enabled = true;
                    }

                    this.m_InfoLabel.Text = InterfaceHelper.TextApplyOn + " " + Item.LgTarget.InstructionTypeAsText + " " + InterfaceHelper.TextInstruction;

                    this._TargetType = (int)eTargetType.Air;
                    // The air input data and the axis shown both come from the stored modify type.
                    // For example, if "Set y vector" (index 1) was chosen earlier, the second data
                    // entry is used and the Y axis is shown.
                    this.m_RefOrientVector.ActivateControl(this._AirVectPosInputData[_RefModifyTypeSelIndex[(int)eTargetType.Air]], ProcessPac.ppSupport.AppSettings.Global.TemporaryObjectSizes.SphereRadius, this.Data.RefMatrix, this._RefModifyTypeSelIndex[(int)eTargetType.Air], false);
                }

                // The SelectedIndex set inside EnableControls happens while events are blocked, so
                // m_RefModifyType_SelectedIndexChanged returns at once.
                this.EnableControls();

                this._ValidSelection = true;

            }
            else
            {
                // No usable item: an empty working copy, and _ValidSelection false so that
                // ShowControls disables the inputs.
                this.Data = new LgTargetMath();
                this._InstructionType = (int)eInstructionType.Default;
                this._IsProcessSection = false;
                this._ValidSelection = false;
            }

            // UpdateNumTextBoxes sets the block flag and clears it itself, so the flag is already
            // false once this call returns.
            this.UpdateNumTextBoxes();

            this._blockEventFlag = false;
        }

        public override void DeactivateControl()
        {
            // Clears the vector input when the control is left.
            this.m_RefOrientVector.ResetControl();
        }

        #endregion

        #region Properties
        public bool ValidSelection { get { return this._ValidSelection; } }


        public bool IsProcessSection { get { return this._IsProcessSection; } }

        public bool ModifyRelative
        {
            get
            {
                if (this.m_ModRelative.Checked) return true;
                else return false;
            }
        }

        /// <summary>
        /// Passed as the link flag to the LgTarget frame operations in OnFinished. BuildControls
        /// checks it by default.
        /// </summary>
        public bool ModifyTargetMatrix
        {
            get
            {
                if (this.m_LinkToTarget.Checked) return true;
                else return false;
            }
        }

        /// <summary>
        /// True only when the Local frame (index 3) is selected. OnFinished applies the relative
        /// rotation only in that case.
        /// </summary>
        public bool UseLocalReference
        {
            get
            {
                if (this.m_RefCoordSystem.SelectedIndex == cLOCAL_REFERENCE) return true;
                else return false;
            }
        }

        /// <summary>
        /// Each box value is converted from the display unit to SI. For example, with degrees
        /// active, 90 becomes about 1.5708 radians.
        /// </summary>
        public Vector3 Rotation
        {
            get
            {
                Vector3 Rotation = new Vector3();
                Rotation.x = ABB.Robotics.RobotStudio.Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(this.m_Rotation[0].Value);
                Rotation.y = ABB.Robotics.RobotStudio.Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(this.m_Rotation[1].Value);
                Rotation.z = ABB.Robotics.RobotStudio.Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(this.m_Rotation[2].Value);
                return Rotation;
            }
        }


        /// <summary>
        /// The axis the vector input currently shows. OnFinished passes it on so the same axis is
        /// set on every item.
        /// </summary>
        public int ShowVector
        {
            get { return this.m_RefOrientVector.ShowVector; }
        }

        /// <summary>
        /// Returns the edited axis of the working frame, which is the value applied to all items.
        /// Any value other than the X or Y constant falls through to Z, and that covers the process
        /// case, which shows Z.
        /// </summary>
        public Vector3 Vector
        {
            get
            {
                Vector3 Vector = new Vector3();
                switch (this.ShowVector)
                {
                    case ppUserControls.PosInput.XVECTOR:
                        Vector = new Vector3(Data.RefMatrix.x);
                        break;
                    case ppUserControls.PosInput.YVECTOR:
                        Vector = new Vector3(Data.RefMatrix.y);
                        break;
                    default:
                        Vector = new Vector3(Data.RefMatrix.z);
                        break;
                }
                return Vector;
            }
        }

        /// <summary>
        /// In a process section only Stop, Spot and SpotLin are accepted. Otherwise an item must
        /// have the same instruction type as the one activated, so a mixed selection changes only
        /// the matching items.
        /// </summary>
        public bool IsValidInstructionType(int InstructionType)
        {
            if (this._IsProcessSection)
            {
                if ((InstructionType == (int)eInstructionType.Stop) || (InstructionType == (int)eInstructionType.Spot) || (InstructionType == (int)eInstructionType.SpotLin))
                    return true;
                else
                    return false;
            }
            else
            {
                if (InstructionType == this._InstructionType)
                    return true;
                else
                    return false;
            }
        }

        #endregion

        /// <summary>
        /// Lays the controls out top-down from (0,0), overriding the designer positions. A 4-pixel
        /// gap separates most rows, and Top always holds the bottom of the row just placed. It also
        /// creates the rotation boxes and the vector input, subscribes the handlers, and sizes the
        /// control to its contents plus InterfaceHelper.BottomBorder.
        /// </summary>
        private void BuildControls()
        {
            int Left = 0;
            int Top = 0;
            this.m_InfoLabel.Location = new Point(Left, Top);
            Top = this.m_InfoLabel.Top + this.m_InfoLabel.Height + 4;

            this.m_lbRefCoordSystem.Location = new Point(Left, Top);
            Top = this.m_lbRefCoordSystem.Top + this.m_lbRefCoordSystem.Height;

            this.m_RefCoordSystem.Location = new Point(Left, Top);

            Top = this.m_RefCoordSystem.Top + this.m_RefCoordSystem.Height + 4;
            this.m_ModRelative.Location = new Point(Left, Top);
            this.m_ModRelative.Text = ResManager.GetString("Label_Relative");
            this.m_LinkToTarget.Location = new Point(this.m_ModRelative.Left + this.m_ModRelative.Width + 4, Top);
            this.m_LinkToTarget.Checked = true;
            this.m_LinkToTarget.Text = ResManager.GetString("Label_Text_LINK_TO_TARGET");
            this.m_lbRefCoordSystem.Text = ResManager.GetString("Label_Text_REFERENCE");

            Top = this.m_ModRelative.Top + this.m_ModRelative.Height + 4;

            this.m_Rotation = new NumericTextBoxArray();
            this.m_Rotation.NumTextBoxes = 3;
            this.Controls.Add(this.m_Rotation);
            this.m_Rotation.Location = new Point(Left, Top);
            // Uses the control's width at this point to stretch the boxes across, and the anchor
            // keeps them stretched on resize.
            this.m_Rotation.Width = this.Width - this.m_Rotation.Left;
            this.m_Rotation.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.m_Rotation.LabelText = InterfaceHelper.TextRotationXYS + " (" + ABB.Robotics.RobotStudio.Quantity.Angle.ActiveMeasuringUnit.DisplayName + ")";

            // One input set for the process base plate normal and three for the air x, y and z
            // vectors, stored at the same index as the modify-type combo entry.
            this._ProcessVectPosInputData = new ProcessPac.ppUserControls.PosInputData(ResManager.GetString("Label_Text_POSITION"), InterfaceHelper.TextBasePlateNormal, 16, 0, true, false, true);
            this._AirVectPosInputData[0] = new ProcessPac.ppUserControls.PosInputData(ResManager.GetString("Label_Text_POSITION"), "x " + InterfaceHelper.Textvector, 0, 5, false, false, true);
            this._AirVectPosInputData[1] = new ProcessPac.ppUserControls.PosInputData(ResManager.GetString("Label_Text_POSITION"), "y " + InterfaceHelper.Textvector, 0, 5, false, false, true);
            this._AirVectPosInputData[2] = new ProcessPac.ppUserControls.PosInputData(ResManager.GetString("Label_Text_POSITION"), "z " + InterfaceHelper.Textvector, 16, 0, false, false, true);

            this.m_RefModifyType.Location = new Point(Left, Top);
            this.m_RefModifyType.Width = this.m_Rotation.Width;
            Top = this.m_RefModifyType.Top + this.m_RefModifyType.Height + 4;
            // Subscribed here, not in the designer. Any SelectedIndex change made in code while
            // the block flag is set is ignored by the handler.
            this.m_RefModifyType.SelectedIndexChanged += new EventHandler(this.m_RefModifyType_SelectedIndexChanged);

            this.m_RefOrientVector = new ProcessPac.ppUserControls.PosInput(1, 2);
            this.m_RefOrientVector.Location = new Point(Left, Top);
            this.m_RefOrientVector.Width = this.m_Rotation.Width;
            this.m_RefOrientVector.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.m_RefOrientVector.AutoViewCenter = false;
            this.m_RefOrientVector.SelectPosInput += new ppUserControls.PosInput.PosInputEventHandler(m_RefOrientVector_SelectPosInput);
            this.m_RefOrientVector.ValueChanged += new ppUserControls.PosInput.PosInputEventHandler(m_RefOrientVector_ValueChanged);
            this.Controls.Add(this.m_RefOrientVector);
            Top = this.m_RefOrientVector.Bottom;

            // Cancel sits 12 pixels from the right edge, and OK sits 4 pixels to its left on the
            // same row.
            this.m_Cancel.Location = new Point(this.ClientSize.Width - this.m_Cancel.Width - 12, Top + 4);
            this.m_OK.Location = new Point(this.m_Cancel.Left - this.m_OK.Width - 4, this.m_Cancel.Top);
            Top = this.m_Cancel.Bottom;

            this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, Top + InterfaceHelper.BottomBorder);

            InterfaceHelper.DefineButton(this, this.m_Cancel, (int)eInterfaceButtonType.Cancel, 10);
            InterfaceHelper.DefineButton(this, this.m_OK, (int)eInterfaceButtonType.OK, 10);

            this.m_RefCoordSystem.SelectionChanged += new EventHandler(m_RefCoordSystem_SelectionChanged);
            // Turns off the frame graphic that the designer turns on.
            this.m_RefCoordSystem.ShowGraphicalFrame = false;

}

        /// <summary>
        /// Enables or disables the inputs from _ValidSelection. The reference combo is only ever
        /// disabled here, because ActivateControl and the Relative handler decide when it is
        /// enabled. Relative mode shows the rotation boxes, and the other mode shows the
        /// modify-type combo and the vector input.
        /// </summary>
        private void ShowControls()
        {
            if (this._ValidSelection)
            {
                this.m_ModRelative.Enabled = true;
                this.m_LinkToTarget.Enabled = true;
                this.m_Rotation.Enabled = true;
                this.m_RefModifyType.Enabled = true;
                this.m_RefOrientVector.Enabled = true;
            }
            else
            {
                this.m_RefCoordSystem.Enabled = false;
                this.m_ModRelative.Enabled = false;
                this.m_LinkToTarget.Enabled = false;
                this.m_Rotation.Enabled = false;
                this.m_RefModifyType.Enabled = false;
                this.m_RefOrientVector.Enabled = false;
            }

            if (this.m_ModRelative.Checked)
            {
                this.m_Rotation.Visible = true;
                this.m_RefModifyType.Visible = false;
                this.m_RefOrientVector.Visible = false;
            }
            else
            {
                this.m_Rotation.Visible = false;
                this.m_RefModifyType.Visible = true;
                this.m_RefOrientVector.Visible = true;
            }
        }

        /// <summary>
        /// The choice is stored only when the user makes it. When the Relative handler forces Local
        /// under the block flag, the earlier choice is kept.
        /// </summary>
        private void m_RefCoordSystem_SelectionChanged(object sender, EventArgs e)
        {
            if (!this._blockEventFlag)
            {
                this._SelectedRefCoordIndex = this.m_RefCoordSystem.SelectedIndex;
                this.UpdateNumTextBoxes();
            }
        }


        /// <summary>
        /// Ignored before a valid activation (Default target type). A new mode first throws away
        /// unapplied frame edits, remembers the choice for this target type, and turns picking off
        /// while the vector input is reactivated for the new axis. Picking is turned back on
        /// afterwards.
        /// </summary>
        private void m_RefModifyType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this._blockEventFlag && (this._TargetType != (int)eTargetType.Default))
            {
                Data.RefMatrix = _InitialRefMatrix;
                this._blockEventFlag = true;
                _RefModifyTypeSelIndex[_TargetType] = this.m_RefModifyType.SelectedIndex;
                this.DisableGraphicPick();

                if (this._TargetType == (int)eTargetType.Process)
                {
                    this.m_RefOrientVector.ActivateControl(this._ProcessVectPosInputData, ProcessPac.ppSupport.AppSettings.Global.TemporaryObjectSizes.SphereRadius, this.Data.RefMatrix, 2/*Z-Vector*/, false);
                }

                else if (this._TargetType == (int)eTargetType.Air)
                {
                    // The combo index is used both to pick the air input data and as the vector
                    // selector passed to PosInput.
                    this.m_RefOrientVector.ActivateControl(this._AirVectPosInputData[_RefModifyTypeSelIndex[_TargetType]], ProcessPac.ppSupport.AppSettings.Global.TemporaryObjectSizes.SphereRadius, this.Data.RefMatrix, this._RefModifyTypeSelIndex[_TargetType], false);
                }

                this.UpdateNumTextBoxes();
                this.EnableGraphicPick();

                this._blockEventFlag = false;
            }
        }

        /// <summary>
        /// Either way Data.RefMatrix goes back to its snapshot, so vector edits do not carry over
        /// into relative mode or back out of it.
        /// </summary>
        private void m_ModRelative_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._blockEventFlag)
            {
                Data.RefMatrix = _InitialRefMatrix;

                if (this.m_ModRelative.Checked)
                {
                    // Blocking here keeps the forced Local index out of _SelectedRefCoordIndex.
                    this._blockEventFlag = true;
                    this.m_RefCoordSystem.SelectedIndex = cLOCAL_REFERENCE;
                    this.m_RefCoordSystem.Enabled = false;
                    this._blockEventFlag = false;
                }
                else
                {
                    this.m_RefCoordSystem.SelectedIndex = this._SelectedRefCoordIndex;
                    this.m_RefCoordSystem.Enabled = true;
                }

                this.UpdateNumTextBoxes();
            }
        }

        /// <summary>
        /// DisableGraphicPick hides the arrow and EnableGraphicPick shows it, so each event of this
        /// kind switches picking to the opposite state.
        /// </summary>
        private void m_RefOrientVector_SelectPosInput(Object r, EventArgs e)
        {
            if (m_RefOrientVector.ShowArrow)
                this.DisableGraphicPick();
            else
                this.EnableGraphicPick();
        }

        /// <summary>
        /// Applies a typed vector to the working frame and passes the Link to target state along. A
        /// process target is rotated about X toward the vector, and an air target has the selected
        /// axis set to it.
        /// </summary>
        private void m_RefOrientVector_ValueChanged(object r, EventArgs e)
        {
            if (this._TargetType == (int)eTargetType.Process)
            {
                Data.RefMatrix_RotateAround_X_To_Vector(this.m_RefOrientVector.FaceNormal, this.m_LinkToTarget.Checked);
            }

            else if (this._TargetType == (int)eTargetType.Air)
            {
                switch (this._RefModifyTypeSelIndex[this._TargetType])
                {
                    case ppUserControls.PosInput.XVECTOR:  
                        Data.RefMatrix_SetX(this.m_RefOrientVector.FaceNormal, this.m_LinkToTarget.Checked);
                        break;
                    case ppUserControls.PosInput.YVECTOR:
                        Data.RefMatrix_SetY(this.m_RefOrientVector.FaceNormal, this.m_LinkToTarget.Checked);
                        break;
                    case ppUserControls.PosInput.ZVECTOR:
                        Data.RefMatrix_SetZ(this.m_RefOrientVector.FaceNormal, this.m_LinkToTarget.Checked);
                        break;
                }

            }
            UpdateNumTextBoxes();
        }


        /// <summary>
        /// Rebuilds the combo for the kind of item: one base-plate-normal entry for a process
        /// section, or x, y and z entries for air. The air entry order must match the PosInput
        /// XVECTOR, YVECTOR and ZVECTOR values, because the index is compared with those constants.
        /// </summary>
        private void EnableControls()
        {
            if (this._IsProcessSection)
            {
                this.m_RefModifyType.Items.Clear();
                this.m_RefModifyType.Items.Add(InterfaceHelper.TextSet + " " + InterfaceHelper.TextBasePlateNormal);
                this.m_RefModifyType.SelectedIndex = this._RefModifyTypeSelIndex[_TargetType];
                this.m_RefModifyType.Enabled = true;
            }
            else
            {
                this.m_RefModifyType.Items.Clear();
                this.m_RefModifyType.Items.Add(InterfaceHelper.TextSet + " x " + InterfaceHelper.Textvector);
                this.m_RefModifyType.Items.Add(InterfaceHelper.TextSet + " y " + InterfaceHelper.Textvector);
                this.m_RefModifyType.Items.Add(InterfaceHelper.TextSet + " z " + InterfaceHelper.Textvector);
                this.m_RefModifyType.SelectedIndex = this._RefModifyTypeSelIndex[_TargetType];
                this.m_RefModifyType.Enabled = true;
            }
        }

        /// <summary>
        /// Picking and arrow visibility are kept in step, and m_RefOrientVector_SelectPosInput
        /// relies on that when it reads ShowArrow.
        /// </summary>
        public override void DisableGraphicPick()
        {
            base.DisableGraphicPick();

            this.m_RefOrientVector.ShowArrow = false;

        }

        public override void EnableGraphicPick()
        {
            base.EnableGraphicPick();

            this.m_RefOrientVector.ShowArrow = true;
        }

        /// <summary>
        /// When face selection is required, a pick that hits nothing or hits something other than a
        /// face is ignored. On a face, the normal at the picked point is used only if
        /// UpdateNormalVector succeeds. Each accepted pick stores the active input data, updates
        /// the working frame with link set to false, and turns picking off, so a pick applies once.
        /// </summary>
        protected override void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {
            if (this.m_RefOrientVector.SelectFace && e.PickedObject == null)
                return;

            if (this.m_RefOrientVector.SelectFace && (!(e.PickedObject is Face)))
                return;


            if ((e.PickedObject is Face))
            {
                LgPpFace ppFace = new LgPpFace((Face)e.PickedObject);
                if (ppFace.UpdateNormalVector(e.PickedPosition))
                {
                    if (this._TargetType == (int)eTargetType.Process)
                    {
                        this._ProcessVectPosInputData = this.m_RefOrientVector.GetActivePosInputData();
                        Data.RefMatrix_RotateAround_X_To_Vector(ppFace.NormalVector, false);
                        this.DisableGraphicPick();
                        this.UpdateNumTextBoxes();
                    }

                    else if (this._TargetType == (int)eTargetType.Air)
                    {
                        this._AirVectPosInputData[_RefModifyTypeSelIndex[_TargetType]] = this.m_RefOrientVector.GetActivePosInputData();

                        switch (this._RefModifyTypeSelIndex[this._TargetType])
                        {
                            case ppUserControls.PosInput.XVECTOR:
                                Data.RefMatrix_SetX(ppFace.NormalVector, false);
                                break;
                            case ppUserControls.PosInput.YVECTOR:
                                Data.RefMatrix_SetY(ppFace.NormalVector, false);
                                break;
                            case ppUserControls.PosInput.ZVECTOR:
                                Data.RefMatrix_SetZ(ppFace.NormalVector, false);
                                break;
                        }

                        this.DisableGraphicPick();
                        this.UpdateNumTextBoxes();
                    }

                }
            }
            else
            {
                MainClass.OutputLog("Modify Target", "Not face"); // debug output
                this._AirVectPosInputData[_RefModifyTypeSelIndex[_TargetType]] = this.m_RefOrientVector.GetActivePosInputData();

                //create vector using the position of the mouse
                Vector3 pickPosition = e.PickedPosition;
                Vector3 Vector = pickPosition.Subtract(Data.RefMatrix.Translation);
                if (Vector.Length() > 0)
                {
                    Vector.Normalize();
                    switch (this._RefModifyTypeSelIndex[this._TargetType])
                    {
                        case ppUserControls.PosInput.XVECTOR:
                            Data.RefMatrix_SetX(Vector, false);
                            break;
                        case ppUserControls.PosInput.YVECTOR:
                            Data.RefMatrix_SetY(Vector, false);
                            break;
                        case ppUserControls.PosInput.ZVECTOR:
                            Data.RefMatrix_SetZ(Vector, false);
                            break;
                    }
                    this.DisableGraphicPick();
                    this.UpdateNumTextBoxes();
                }
            }
        }


        /// <summary>
        /// Blocks events while refreshing. Relative mode clears the rotation boxes, so each
        /// relative rotation starts from zero. The other mode pushes the working frame into the
        /// vector input. The control's visibility is updated last.
        /// </summary>
        private void UpdateNumTextBoxes()
        {
            _blockEventFlag = true;

            // Recomputes the inverse of the current frame's matrix, which needs the frames built
            // in ActivateControl.
            if (this.refCoordSys != null)
                this.Reference = this.refCoordSys.Current.GetMatrixInReference(null, new Matrix4(new Vector3(), new Vector3(0, 0, 0))).Inverse();

            if (m_ModRelative.Checked)
            {
                this.m_Rotation[0].Value = 0;
                this.m_Rotation[1].Value = 0;
                this.m_Rotation[2].Value = 0;
            }
            else
            {
                this.m_RefOrientVector.MatrixUpdate(Data.RefMatrix);
            }

            this.ShowControls();

            this._blockEventFlag = false;
        }

        /// <summary>
        /// Only target items count. Process-section targets are always accepted, and any other
        /// target only if its instruction is Move.
        /// </summary>
        private bool IsValidPathItem(ppUserControls.PathItem Item)
        {
            if (Item.ItemType == (int)ppUserControls.PathItem.eType.Target)
                if (Item.LgTarget.IsProcessSection)
                    return true;
                else
                    if (Item.LgTarget.InstructionType == (int)eInstructionType.Move)
                    return true;
                else
                    return false;
            else
                return false;
        }

        private void m_LinkToTarget_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Goes through the active view's selection range and changes only items that are selected
        /// or marked, have a target, and pass IsValidInstructionType. Relative mode with the Local
        /// frame rotates each item by the XYZ angles. The other mode gives each item the working
        /// frame's chosen axis, rotating about X for process sections. The approach or depart point
        /// of each item is updated in every case.
        /// </summary>
        public override void OnFinished()
        {
            base.OnFinished();

            for (int i = this._itemLists.ActiveView.SelectedIndexMin; i <= this._itemLists.ActiveView.SelectedIndexMax; i++)
            {
                ProcessPac.ppUserControls.PathItem Item = (ProcessPac.ppUserControls.PathItem)this._itemLists.ActiveView.pnItemList.Controls[i];
                if (Item.Selected || Item.Marked)
                {
                    if (Item.HasTarget && this.IsValidInstructionType(Item.InstructionType))
                    {
                        if (this.ModifyRelative && this.UseLocalReference)
                        {
                            Item.LgTarget.RefMatrixRotateXYZ_Local(this.Rotation, this.ModifyTargetMatrix);
                        }
                        else if (!this.ModifyRelative)
                        {
                            if (this.IsProcessSection)
                            {
                                Item.LgTarget.RefMatrix_RotateAround_X_To_Vector(this.Vector, this.ModifyTargetMatrix);
                            }
                            else
                            {
                                Item.LgTarget.RefMatrixSet_Vector(this.Vector, this.ModifyTargetMatrix, this.ShowVector);
                            }
                        }

                        this._itemLists.ActiveView.UpdateApproachOrDepartPoint(Item.Index);
                    }
                }
            }
        }

        /// <summary>
        /// The values double as indexes into _RefModifyTypeSelIndex, which has three entries.
        /// </summary>
        private enum eTargetType : int
        {
            Default = 0,
            Process = 1,
            Air = 2,
        }
    }
}
