/*
 * Provides a WinForms panel for editing the RefVectX and RefVectZ reference vectors of the move
 * instruction at the active target. ActivateControl reads the vectors from the instruction's data
 * declarations and builds the display frames, and it lists in the combo box only those vectors
 * that can be read. A new direction comes from a graphic pick (a face normal, or the direction
 * from the target to the picked point) or from typing into the PosInput. Every change passes
 * through UpdateRefVector, which re-orthogonalizes the vectors, and then through
 * UpdateOutputBoxes. Apply validates the angles, and OnFinished writes the vectors back to their
 * declarations and the reference matrix back to the target.
 */
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac.CreateForms;
using ProcessPac.GenericData;
using ProcessPac.ObjectLogic;
using ProcessPac.PathViews;
using ProcessPac.ppSupport;
using ProcessPac.ppUserControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;


namespace ProcessPac.ModifyUserControls
{
    public class ucEditRefVector : CommonUCInterface
    {
        /// <summary>
        /// The values serve as indices into _AirVectPosInputData and are cast from
        /// ReferenceModifyType.SetVector, so they must stay 0 and 2 for X and Z. Empty means no
        /// vector is selected, and graphic picks are then ignored.
        /// </summary>
        private enum eRefVect
        {
            VectorX = 0,
            VectorY = 1,
            VectorZ = 2,
            Empty = 3
        }

        /// <summary>
        /// Holds per-vector PosInput settings, indexed by eRefVect. BuildControls fills only slots
        /// 0 and 2. A successful pick replaces the slot of the current vector, so the input mode is
        /// restored when that vector is selected again.
        /// </summary>
        private PosInputData[] _AirVectPosInputData = new PosInputData[3];

        /// <summary>
        /// Only the combo selection handler sets this. It survives between ActivateControl calls,
        /// which use it to reselect the same vector.
        /// </summary>
        private eRefVect _CurRefVectType = eRefVect.Empty;

        /// <summary>
        /// These coordinate systems are offered to the PosInput: World, the target's work object,
        /// UCS and Local.
        /// </summary>
        private RefCoordSys refCoordSys;

        private WorldRefCoordSys worldRefCoordSys;

        private UcsRefCoordSys ucsRefCoordSys;

        private ParentRefCoordSys parentRefCoordSys;

        private LocalRefCoordSys localRefCoordSys;

        private IndicatorObject m_IndicatorAxis;

        /// <summary>
        /// Reference X vector, unit length after UpdateRefVector and kept orthogonal to _RefVectZ.
        /// </summary>
        private Vector3 _RefVectX;

        private Vector3 _RefVectZ;

        /// <summary>
        /// Global position of the target. It is the origin of both display frames and the point
        /// from which picked positions are measured.
        /// </summary>
        private Vector3 _Translation;

        /// <summary>
        /// Set only when the vector was read from a declaration, and OnFinished writes back only
        /// flagged vectors.
        /// </summary>
        private bool _EnableRefVectX;

        private bool _EnableRefVectZ;

        private LgMoveInstruction _CurrentInstruction;

        /// <summary>
        /// Negated Z axis of the target, transformed with _matWobjFrame. Apply measures the
        /// RefVectZ angle against it.
        /// </summary>
        private Vector3 _NegZToPointInWobj;

        /// <summary>
        /// Holds the target's reference orientation while editing. Picks change it, and OnFinished
        /// pushes it back to the target.
        /// </summary>
        private LgTargetMath _lgTargetMath;

        private PathItem _curPathItem;

        /// <summary>
        /// Frame shown by the indicator axis, always placed at _Translation.
        /// </summary>
        private Matrix4 _matShowCoord;

        /// <summary>
        /// Work-object frame, derived as target global matrix times the inverse of the robtarget
        /// frame.
        /// </summary>
        private Matrix4 _matWobjFrame;

        /// <summary>
        /// Frame whose X, Y and Z axes are _RefVectX, their completing Y and _RefVectZ, at
        /// _Translation. It feeds the PosInput.
        /// </summary>
        private Matrix4 _matShowPosInput;

        /// <summary>
        /// Task whose data ValidateAngleBetweenRefVectorXZ checks in Apply.
        /// </summary>
        private RsTask _rsTask;

        private IContainer components = null;

        private Button m_Apply;

        private Button m_Cancel;

        private PosInput m_RefVectPos;

        private ComboBox m_RefVectType;

        public ucEditRefVector()
        {
            base.UserControlType = eUserControlType.EditInstruction;
            base.UserControlHeader = ResManager.GetString("PathView_Edit") + " " + ResManager.GetString("PathView_Edit_RefVect");
            this.InitializeComponent();
            this.BuildControls();
        }

        /// <summary>
        /// Stacks the combo and the PosInput from the top and places the buttons under them. It
        /// then fixes the height: minimum and maximum height are both set to the resulting height,
        /// so only the width can change. With a 79-pixel Cancel button, the minimum width would be
        /// 3*79+48=285 and the client width 333. _blockEventFlag is left set; ActivateControl
        /// clears it.
        /// </summary>
        private void BuildControls()
        {
            this.SuspendLayout();
            base._blockEventFlag = true;
            int left = 6;
            int top = 15;
            this.m_RefVectType.Location = new Point(left, top);
            top += this.m_RefVectType.Height + 4;
            this.m_RefVectPos.Location = new Point(left, top);
            // Only slots 0 and 2 are created, matching eRefVect.VectorX and VectorZ.
            this._AirVectPosInputData[0] = new PosInputData(ResManager.GetString("Label_Text_POSITION"), InterfaceHelper.TextVectorIndex(0) + " " + InterfaceHelper.Textvector, 0, 5, false, false, true);
            this._AirVectPosInputData[2] = new PosInputData(ResManager.GetString("Label_Text_POSITION"), InterfaceHelper.TextVectorIndex(2) + " " + InterfaceHelper.Textvector, 16, 0, false, false, true);
            top += this.m_RefVectPos.Height + 4;
            InterfaceHelper.DefineButton(this, this.m_Cancel, (int)eInterfaceButtonType.Cancel, -1);
            InterfaceHelper.DefineButton(this, this.m_Apply, (int)eInterfaceButtonType.Apply, -1);
            this.m_Cancel.Location = new Point(base.ClientSize.Width - this.m_Cancel.Width - 50, top);
            this.m_Apply.Location = new Point(this.m_Cancel.Left - this.m_Apply.Width - 4, this.m_Cancel.Top);
            base.MinimumSize = new Size(3 * this.m_Cancel.Width + 48, 100);
            base.MaximumSize = new Size(base.MaximumSize.Width, base.MaximumSize.Width);
            base.ClientSize = new Size(base.MinimumSize.Width + 48, this.m_Cancel.Top + this.m_Cancel.Height + InterfaceHelper.BottomBorder);
            base.MinimumSize = new Size(base.MinimumSize.Width, base.Height);
            base.MaximumSize = new Size(base.MaximumSize.Width, base.Height);
            base.Dock = DockStyle.Fill;
            this.ResumeLayout(performLayout: true);
        }

        public override void ActivateControl(ItemListView View)
        {
            base.ActivateControl(View);
            PathItem activePathItem = View.ActivePathItem;
            // Only a single, valid item of type Target is edited. A range selection or any other
            // item deactivates the panel.
            if (View.RangeSelected || activePathItem == null || !activePathItem.IsValid || activePathItem.ItemType == (int)PathItem.eType.WaitSyncTask || activePathItem.ItemType != (int)PathItem.eType.Target)
            {
                this.DeactivateControl();
                return;
            }
            this.m_Apply.Enabled = false;
            this._CurrentInstruction = activePathItem.GetLgMoveInstruction;
            RsTarget target = activePathItem.LgTarget.Target;
            this._Translation = target.Transform.GlobalMatrix.Translation;
            this._curPathItem = activePathItem;
            this._lgTargetMath = new LgTargetMath(target);
            RsTask rsTask = activePathItem.PathProcedure.Parent as RsTask;
            Matrix4 matrix = target.Transform.GlobalMatrix;
            // Removing the robtarget frame from the target's global matrix leaves the work-object
            // frame.
            Matrix4 matWobjFrame = matrix.Multiply(target.RobTarget.Frame.Matrix.Inverse());
            this._matWobjFrame = matWobjFrame;
            this._rsTask = rsTask;
            Matrix4 matrix2 = target.Transform.GlobalMatrix;
            matWobjFrame.Translation = matrix2.Translation;
            this._matShowCoord = matWobjFrame;
            // If the instruction yields no reference vectors, activation stops here. The combo,
            // coordinate systems and indicator are not rebuilt, and Apply stays disabled.
            if (!PpHelper.GetGlobalReferenceVectorsFromMoveInst(this._CurrentInstruction.MoveInstruction, out this._RefVectX, out this._RefVectZ))
            {
                return;
            }
            this._RefVectX = this._RefVectX.TransformVector(Matrix4.Identity, this._matWobjFrame);
            this._RefVectZ = this._RefVectZ.TransformVector(Matrix4.Identity, this._matWobjFrame);
            // Z cross X gives Y for a right-handed frame, so the three columns below form a
            // complete rotation.
            Vector3 dir = this._RefVectZ.Cross(this._RefVectX);
            dir.Normalize();
            this._matShowPosInput = new Matrix4(this._RefVectX, dir, this._RefVectZ, this._Translation);
            this._NegZToPointInWobj = new Vector3(-target.Transform.GlobalMatrix.z);
            this._NegZToPointInWobj = this._NegZToPointInWobj.TransformVector(Matrix4.Identity, this._matWobjFrame);
            // The PosInput lists World, work object, UCS and Local, with World selected first.
            this.refCoordSys = new RefCoordSys();
            this.worldRefCoordSys = new WorldRefCoordSys("World");
            this.ucsRefCoordSys = new UcsRefCoordSys("UCS");
            this.parentRefCoordSys = new ParentRefCoordSys(target.WorkObject.Name);
            this.parentRefCoordSys.Transform = target.WorkObject.ObjectFrame;
            this.localRefCoordSys = new LocalRefCoordSys("Local");
            this.localRefCoordSys.Transform = target.ReferenceFrame;
            this.refCoordSys.Items.Add(this.worldRefCoordSys);
            this.refCoordSys.Items.Add(this.parentRefCoordSys);
            this.refCoordSys.Items.Add(this.ucsRefCoordSys);
            this.refCoordSys.Items.Add(this.localRefCoordSys);
            this.refCoordSys.Current = this.refCoordSys.Items[0];
            this.SuspendLayout();
            // Events are blocked while the combo is cleared and refilled, so SelectedIndexChanged
            // does not activate the PosInput halfway through.
            base._blockEventFlag = true;
            this.DisableGraphicPick();
            this.RemoveIndicator();
            this.m_RefVectType.Items.Clear();
            this._EnableRefVectX = false;
            this._EnableRefVectZ = false;
            // A vector is listed only if its argument is enabled and its declaration reads as a
            // nonzero three-number vector. On success, GetRefVectFromInstrcution replaces the
            // vector computed above with the declaration's normalized values.
            if (this._CurrentInstruction.MoveInstruction.InstructionArguments["RefVectX"].Enabled && this.GetRefVectFromInstrcution(View.RsData, eRefVect.VectorX))
            {
                this.m_RefVectType.Items.Add(new ReferenceModifyType(activePathItem.LgTarget.TargetReferenceType, 0, -1));
            }
            if (this._CurrentInstruction.MoveInstruction.InstructionArguments["RefVectZ"].Enabled && this.GetRefVectFromInstrcution(View.RsData, eRefVect.VectorZ))
            {
                this.m_RefVectType.Items.Add(new ReferenceModifyType(activePathItem.LgTarget.TargetReferenceType, 2, -1));
            }
            // The vectors are orthogonalized before the PosInput and the indicator first show
            // them.
            this.UpdateRefVector();
            this.m_RefVectPos.InitControl(1, 0, this.refCoordSys);
            this.ResumeLayout(performLayout: true);
            // Unblocking before setting SelectedIndex lets the selection handler run, which
            // activates the PosInput and turns on graphic pick.
            base._blockEventFlag = false;
            // If the previous vector was X or none, the first item is selected. If it was Z, the
            // second item is chosen when both exist. With only one item, that item is taken,
            // whichever vector it is.
            if (this.m_RefVectType.Items.Count > 0 && (this._CurRefVectType == eRefVect.Empty || this._CurRefVectType == eRefVect.VectorX))
            {
                this.m_RefVectType.SelectedIndex = 0;
            }
            else if (this.m_RefVectType.Items.Count > 0 && this._CurRefVectType == eRefVect.VectorZ)
            {
                if (this.m_RefVectType.Items.Count == 1)
                {
                    this.m_RefVectType.SelectedIndex = 0;
                }
                else
                {
                    this.m_RefVectType.SelectedIndex = 1;
                }
            }
            // Events are unblocked now, so this call also creates or moves the indicator axis.
            this.UpdateOutputBoxes();
        }

        public override void DeactivateControl()
        {
            base.DeactivateControl();
            this.DisableControls();
            if (this.m_RefVectPos != null)
            {
                // A null check guards the PosInput reset, since this path also runs from
                // ActivateControl's early exit.
                this.m_RefVectPos.ResetControl();
            }
        }

        public override void DisableGraphicPick()
        {
            // The PosInput arrow is hidden only if pick mode was active.
            if (base._GraphicPickModeActive && this.m_RefVectPos.ShowArrow)
            {
                this.m_RefVectPos.ShowArrow = false;
            }
            base.DisableGraphicPick();
        }

        /// <summary>
        /// Turns a pick into a new direction for the selected vector. Nothing happens when no
        /// vector is selected, or in face mode when no face was picked.
        /// </summary>
        protected override void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {
            if (this._CurRefVectType == eRefVect.Empty)
            {
                return;
            }
            if (this.m_RefVectPos.SelectFace && e.PickedObject == null)
            {
                return;
            }
            if (this.m_RefVectPos.SelectFace && !(e.PickedObject is Face))
            {
                return;
            }
            Vector3 dir = Vector3.ZeroVector;
            if (e.PickedObject is Face)
            {
                LgPpFace lgPpFace = new LgPpFace((Face)e.PickedObject);
                // If the normal cannot be computed at the picked point, dir stays zero and the
                // pick is ignored.
                if (lgPpFace.UpdateNormalVector(e.PickedPosition))
                {
                    this._AirVectPosInputData[(int)this._CurRefVectType] = this.m_RefVectPos.GetActivePosInputData();
                    dir = lgPpFace.NormalVector;
                }
            }
            else
            {
                this._AirVectPosInputData[(int)this._CurRefVectType] = this.m_RefVectPos.GetActivePosInputData();
                // For any non-face pick, the direction runs from the target position to the picked
                // point. A pick exactly at the target gives length 0 and is ignored.
                Vector3 vector = e.PickedPosition.Subtract(this._Translation);
                if (vector.Length() > 0.0)
                {
                    dir = vector;
                    dir.Normalize();
                }
            }
            // A zero direction leaves pick mode on, so the user can simply pick again.
            if (!(dir == Vector3.ZeroVector))
            {
                // The target's reference orientation takes the direction before it is transformed;
                // the stored vector below takes the transformed one.
                this.UpdateTargetRefOrient(dir, this._CurRefVectType);
                dir = dir.TransformVector(Matrix4.Identity, this._matWobjFrame);
                switch (this._CurRefVectType)
                {
                    case eRefVect.VectorX:
                        this._RefVectX = dir;
                        break;
                    case eRefVect.VectorZ:
                        this._RefVectZ = dir;
                        break;
                }
                this.UpdateRefVector();
                this.UpdateOutputBoxes();
                if (!this.m_Apply.Enabled)
                {
                    this.m_Apply.Enabled = true;
                }
                // One successful pick ends pick mode.
                this.DisableGraphicPick();
            }
        }

        /// <summary>
        /// Commits the edit: it writes back the vectors that were read, applies the edited
        /// reference matrix to the target, and refreshes the path coordinate system at the active
        /// index.
        /// </summary>
        public override void OnFinished()
        {
            base.OnFinished();
            if (this._EnableRefVectX)
            {
                this.SetRefVectToInstruction(eRefVect.VectorX);
            }
            if (this._EnableRefVectZ)
            {
                this.SetRefVectToInstruction(eRefVect.VectorZ);
            }
            this._curPathItem.LgTarget.SetTargetMatrix(this._lgTargetMath);
            base._itemLists.ActiveView.UpdatePathCoordinateSystem(base._itemLists.ActiveView.ActiveIndex);
        }

        /// <summary>
        /// The base apply runs only if both checks pass. A failed check shows its message and keeps
        /// the panel open.
        /// </summary>
        public override void m_Apply_Click(object sender, EventArgs e)
        {
            string text = string.Empty;
            if (this._CurrentInstruction.MoveInstruction.InstructionArguments["RefVectZ"].Enabled)
            {
                CutInstructionDataChecker cutInstDataChecker = AppSettings.CutInstDataChecker;
                if (cutInstDataChecker.StartCheck(this._CurrentInstruction.MoveInstruction.Name) && cutInstDataChecker.NeedCheckParameter("RefVectZ"))
                {
                    ParamCheckItem paramCheckItem = new ParamCheckItem();
                    paramCheckItem.ParamName = "RefVectZ";
                    // The dot product is clamped to [-1, 1] so that rounding cannot push Acos out
                    // of its domain. Parallel unit vectors give 0 degrees, and perpendicular ones
                    // give 90.
                    paramCheckItem.ToCheckValue = Globals.RadToDeg(Math.Acos(Math.Max(-1.0, Math.Min(1.0, this._RefVectZ.Dot(this._NegZToPointInWobj)))));
                    cutInstDataChecker.AddParamCheckItem(paramCheckItem, false);
                    bool num = cutInstDataChecker.Check(out text);
                    // EndCheck runs before the result is tested, so the checker is closed on both
                    // paths.
                    cutInstDataChecker.EndCheck();
                    if (!num)
                    {
                        MessageBox.Show(text, ResManager.GetString("PathView_Edit") + " " + ResManager.GetString("PathView_Edit_RefVect"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                }
            }
            // This check reads the instruction's argument data through the task, not the _RefVectX
            // and _RefVectZ fields.
            if (!CuttingHelper.ValidateAngleBetweenRefVectorXZ(new LgTask(this._rsTask), this._CurrentInstruction.GetPpInstructionArgumentDatas(), out text))
            {
                MessageBox.Show(text, ResManager.GetString("PathView_Edit") + " " + ResManager.GetString("PathView_Edit_RefVect"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            base.m_Apply_Click(sender, e);
        }

        private void DisableControls()
        {
            this.DisableGraphicPick();
            this.RemoveIndicator();
            this.Text = base.UserControlHeader;
            this.m_Apply.Enabled = false;
        }

        /// <summary>
        /// The indicator is updated only when events are not blocked. The flag guards MatrixUpdate
        /// and is always cleared afterwards, even if it was set on entry.
        /// </summary>
        private void UpdateOutputBoxes()
        {
            if (!base._blockEventFlag)
            {
                this.UpdateIndicator();
            }
            base._blockEventFlag = true;
            this.m_RefVectPos.MatrixUpdate(this._matShowPosInput);
            base._blockEventFlag = false;
        }

        /// <summary>
        /// Creates the indicator lazily at twice the reference-frame size, and only moves it after
        /// that.
        /// </summary>
        private void UpdateIndicator()
        {
            if (this.m_IndicatorAxis == null)
            {
                this.m_IndicatorAxis = new IndicatorObject(4, false, _matShowCoord, 2.0 * AppSettings.Global.TemporaryObjectSizes.RefFrame, 1);
                return;
            }
            this.m_IndicatorAxis.Position = this._matShowCoord;
        }

        private void RemoveIndicator()
        {
            if (this.m_IndicatorAxis != null)
            {
                this.m_IndicatorAxis.Remove();
                // Clearing the reference lets UpdateIndicator create a fresh indicator next time.
                this.m_IndicatorAxis = null;
            }
        }

        /// <summary>
        /// Loads one vector from the data declaration named by the matching argument, normalizes it
        /// and sets its enable flag. It returns false for VectorY or Empty, when no argument
        /// matches, when the declaration is missing, or when the data is not a usable vector.
        /// </summary>
        private bool GetRefVectFromInstrcution(PpRsData rsData, eRefVect vectType)
        {
            string text;
            if (vectType == eRefVect.VectorX)
            {
                text = "RefVectX";
            }
            else
            {
                if (vectType != eRefVect.VectorZ)
                {
                    return false;
                }
                text = "RefVectZ";
            }
            PpInstructionArgumentData[] ppInstructionArgumentDatas = this._CurrentInstruction.GetPpInstructionArgumentDatas();
            foreach (PpInstructionArgumentData ppInstructionArgumentData in ppInstructionArgumentDatas)
            {
                if (ppInstructionArgumentData.ParameterName.CompareTo(text) == 0)
                {
                    LgTask lgTask = new LgTask(rsData);
                    // The argument's Value is the declaration name, looked up together with its
                    // data type.
                    RsGenericDataDeclaration rsGenericDataDeclaration = lgTask.FindGenericDataByTypeAndName(ppInstructionArgumentData.DataType, ppInstructionArgumentData.Value);
                    if (rsGenericDataDeclaration == null)
                    {
                        return false;
                    }
                    List<double> list = new List<double>();
                    PpRapidExpressionEditor ppRapidExpressionEditor = new PpRapidExpressionEditor(rsGenericDataDeclaration);
                    for (int j = 0; j < ppRapidExpressionEditor.ComponentCount; j++)
                    {
                        PpRapidDataComponent dataComponent = ppRapidExpressionEditor.GetDataComponent(j);
                        if (dataComponent.IsNum)
                        {
                            // Only numeric components are collected, and the first three are taken
                            // as x, y and z. double.Parse uses the invariant culture.
                            list.Add(double.Parse(dataComponent.ComponentValue, CultureInfo.InvariantCulture));
                        }
                    }
                    // Fewer than three numbers leaves the vector and its flag unchanged.
                    if (list.Count < 3)
                    {
                        return false;
                    }
                    // A zero vector is rejected because it cannot be normalized.
                    if (new Vector3(list[0], list[1], list[2]) == Vector3.ZeroVector)
                    {
                        return false;
                    }
                    if (vectType == eRefVect.VectorX)
                    {
                        this._RefVectX.x = list[0];
                        this._RefVectX.y = list[1];
                        this._RefVectX.z = list[2];
                        this._RefVectX.Normalize();
                        this._EnableRefVectX = true;
                    }
                    else
                    {
                        this._RefVectZ.x = list[0];
                        this._RefVectZ.y = list[1];
                        this._RefVectZ.z = list[2];
                        this._RefVectZ.Normalize();
                        this._EnableRefVectZ = true;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes the current vector as the initial expression of the declaration named by the
        /// argument. If no argument or declaration matches, nothing is written.
        /// </summary>
        private void SetRefVectToInstruction(eRefVect vectType)
        {
            string text;
            Vector3 vector;
            if (vectType == eRefVect.VectorX)
            {
                text = "RefVectX";
                vector = this._RefVectX;
            }
            else
            {
                if (vectType != eRefVect.VectorZ)
                {
                    return;
                }
                text = "RefVectZ";
                vector = this._RefVectZ;
            }
            string value = CuttingHelper.ConvertVectorToString(vector);
            PpInstructionArgumentData[] ppInstructionArgumentDatas = this._CurrentInstruction.GetPpInstructionArgumentDatas();
            foreach (PpInstructionArgumentData ppInstructionArgumentData in ppInstructionArgumentDatas)
            {
                if (ppInstructionArgumentData.ParameterName.CompareTo(text) == 0)
                {
                    LgTask lgTask = new LgTask(base._itemLists.ActiveView.RsData);
                    RsGenericDataDeclaration rsGenericDataDeclaration = lgTask.FindGenericDataByTypeAndName(ppInstructionArgumentData.DataType, ppInstructionArgumentData.Value);
                    if (rsGenericDataDeclaration == null)
                    {
                        break;
                    }
                    rsGenericDataDeclaration.InitialExpression = value;
                    break;
                }
            }
        }

        /// <summary>
        /// Keeps Z fixed and rebuilds an orthonormal X and Y, then recomputes both display frames.
        /// In the parallel case, X = oldY×Z; for example, X=Z=(0,0,1) with Y=(0,1,0) gives
        /// X=(1,0,0), then Y=Z×X=(0,1,0).
        /// </summary>
        private void UpdateRefVector()
        {
            Vector3 dir = this._RefVectX;
            Vector3 dir2 = this._matShowPosInput.GetAxisVector(Axis.Y);
            Vector3 vector = this._RefVectZ;
            if (dir.AlmostEquals(vector) || dir.AlmostEquals(-vector))
            {
                dir = dir2.Cross(vector);
                dir.Normalize();
                dir2 = vector.Cross(dir);
                dir2.Normalize();
                vector.Normalize();
            }
            else if (Math.Abs(dir.Dot(vector)) > 1E-06)
            {
                dir2 = vector.Cross(dir);
                dir2.Normalize();
                dir = dir2.Cross(vector);
                dir.Normalize();
                vector.Normalize();
            }
            else
            {
                // Here the vectors are already orthogonal within 1e-6, so only Y is derived. The
                // dot product is taken before normalizing, so the tolerance scales with vector
                // length.
                dir2 = vector.Cross(dir);
                dir.Normalize();
                dir2.Normalize();
                vector.Normalize();
            }
            this._RefVectX = dir;
            this._RefVectZ = vector;
            this._matShowPosInput = new Matrix4(dir, dir2, vector, this._Translation);
            // The display frame is mapped through the work-object frame and then placed back at
            // the target position.
            this._matShowCoord = this._matWobjFrame.Multiply(this._matShowPosInput);
            this._matShowCoord.Translation = this._Translation;
        }

        /// <summary>
        /// Applies a picked global direction to the target's reference matrix. For X, the Z axis
        /// read beforehand is reapplied after setting X; for Z, only Z is set.
        /// </summary>
        private void UpdateTargetRefOrient(Vector3 vec, eRefVect vectType)
        {
            vec.Normalize();
            if (vectType == eRefVect.VectorX)
            {
                Vector3 axisVector = this._lgTargetMath.RefMatrix.GetAxisVector(Axis.Z);
                this._lgTargetMath.RefMatrix_SetX(vec, false);
                this._lgTargetMath.RefMatrix_SetZ(axisVector, false);
            }
            else if (vectType == eRefVect.VectorZ)
            {
                this._lgTargetMath.RefMatrix_SetZ(vec, false);
            }
        }

        /// <summary>
        /// Toggles pick mode. If the arrow is showing, pick is turned off; otherwise the arrow and
        /// pick are turned on.
        /// </summary>
        private void m_RefVectPos_SelectPosInput(object r, EventArgs e)
        {
            if (this.m_RefVectPos.ShowArrow)
            {
                this.DisableGraphicPick();
                return;
            }
            this.DisableGraphicPick();
            this.m_RefVectPos.ShowArrow = true;
            base.EnableGraphicPick();
            this.UpdateOutputBoxes();
        }

        /// <summary>
        /// Takes the PosInput value as the new direction. Any type other than VectorX updates
        /// _RefVectZ. The vectors are then re-orthogonalized and Apply is enabled.
        /// </summary>
        private void m_RefVectPos_ValueChanged(object r, EventArgs e)
        {
            if (this._CurRefVectType == eRefVect.VectorX)
            {
                this._RefVectX = this.m_RefVectPos.FaceNormal;
            }
            else
            {
                this._RefVectZ = this.m_RefVectPos.FaceNormal;
            }
            this.m_Apply.Enabled = true;
            this.UpdateRefVector();
            this.UpdateOutputBoxes();
        }

        private void m_RefVectType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!base._blockEventFlag && this.m_RefVectType.Items.Count > 0)
            {
                // SetVector is cast to eRefVect and also used as the index into
                // _AirVectPosInputData.
                int setVector = ((ReferenceModifyType)this.m_RefVectType.SelectedItem).SetVector;
                this._CurRefVectType = (eRefVect)setVector;
                this.m_RefVectPos.ActivateControl(this._AirVectPosInputData[setVector], AppSettings.Global.TemporaryObjectSizes.SphereRadius, this._matShowPosInput, setVector, false);
                this.m_RefVectPos.ShowArrow = true;
                // Picking starts as soon as a vector is selected.
                base.EnableGraphicPick();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the designer's initial layout. BuildControls later moves the combo, PosInput and
        /// buttons and resizes the control.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_Apply = new System.Windows.Forms.Button();
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_RefVectPos = new ProcessPac.ppUserControls.PosInput();
            this.m_RefVectType = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // m_Apply
            // 
            this.m_Apply.Location = new System.Drawing.Point(67, 178);
            this.m_Apply.Name = "m_Apply";
            this.m_Apply.Size = new System.Drawing.Size(75, 33);
            this.m_Apply.TabIndex = 4;
            this.m_Apply.Text = "Apply";
            this.m_Apply.UseVisualStyleBackColor = true;
            // 
            // m_Cancel
            // 
            this.m_Cancel.Location = new System.Drawing.Point(190, 178);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(79, 33);
            this.m_Cancel.TabIndex = 5;
            this.m_Cancel.Text = "Cancel";
            this.m_Cancel.UseVisualStyleBackColor = true;
            // 
            // m_RefVectPos
            // 
            this.m_RefVectPos.Index = 0;
            this.m_RefVectPos.IsActive = false;
            this.m_RefVectPos.Location = new System.Drawing.Point(12, 76);
            this.m_RefVectPos.Name = "m_RefVectPos";
            this.m_RefVectPos.ShowArrow = false;
            this.m_RefVectPos.Size = new System.Drawing.Size(257, 53);
            this.m_RefVectPos.TabIndex = 2;
            this.m_RefVectPos.SelectPosInput += new ProcessPac.ppUserControls.PosInput.PosInputEventHandler(this.m_RefVectPos_SelectPosInput);
            this.m_RefVectPos.ValueChanged += new ProcessPac.ppUserControls.PosInput.PosInputEventHandler(this.m_RefVectPos_ValueChanged);
            // 
            // m_RefVectType
            // 
            this.m_RefVectType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_RefVectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_RefVectType.FormattingEnabled = true;
            this.m_RefVectType.Location = new System.Drawing.Point(12, 32);
            this.m_RefVectType.Name = "m_RefVectType";
            this.m_RefVectType.Size = new System.Drawing.Size(257, 24);
            this.m_RefVectType.TabIndex = 6;
            this.m_RefVectType.SelectedIndexChanged += new System.EventHandler(this.m_RefVectType_SelectedIndexChanged);
            // 
            // ucEditRefVector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_RefVectType);
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_Apply);
            this.Controls.Add(this.m_RefVectPos);
            this.MaximumSize = new System.Drawing.Size(500, 1000);
            this.MinimumSize = new System.Drawing.Size(150, 500);
            this.Name = "ucEditRefVector";
            this.Size = new System.Drawing.Size(304, 500);
            this.ResumeLayout(false);

        }

    }
}
