using System;
using System.Collections.Generic;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac.ObjectLogic;
using ProcessPac.PathViews;
using ProcessPac.ppSupport;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace ProcessPac.TreeViewForms
{
    /// <summary>
    /// This forms class is a little overly complicated but I want to keep it that way
    /// because I want to reuse this dialog for a number of tools.   So necessary
    /// to pull apart a lot of well understood routines from the well understood class.
    /// </summary>
    public class FormCircleCenterFr3pts : CommonFormInterface
    {

        #region Public Data Members
        /// <summary>
        /// Reference back to the target math class to get end result.
        /// </summary>
        public LgTargetMath lgTargetMath;
        /// <summary>
        /// This is the same as the cut radius.   Seems a strange name.
        /// </summary>
        private double radius;
        #endregion

        #region Protected Data Members
        protected GraphicControl graphicControl;
        protected Vector3 center;
        protected Vector3 normal;
        protected string msgErrorWarning = string.Empty;
        protected enum eInfoLevel { OK, WARNING, ERROR };
        protected eInfoLevel infoLevel = eInfoLevel.OK;

        /// <summary>
        /// Stays true until the first UpdateControl, so value changes raised while the form is
        /// built are ignored.
        /// </summary>
        private bool bBlockEvent = true;
        #endregion

        #region private data declarationss
        /// <summary>
        /// Holds each point index 1 to 3 at most once, so a count of 3 means every input was edited
        /// at least once.
        /// </summary>
        private List<int> done = new List<int>();
        /// <summary>
        /// Slot 0 holds the circle graphic and slots 1 to 3 hold the spheres for points 1 to 3,
        /// matching the indices kept in done.
        /// </summary>
        private TemporaryGraphic[] tgs = new TemporaryGraphic[4];
        /// <summary>
        /// Pointer to main ProcessPac object, lgTask.   Used to check target names 
        /// exist and a few other things.
        /// </summary>
        private LgTask _lgtask;
        #endregion

        #region UI Controls
        private System.ComponentModel.IContainer components;
        private Button m_OK;
        private Button m_Cancel;
        private PositionControl posInput2;
        private PositionControl posInput1;
        private PositionControl posInput3;
        /// <summary>
        /// This size represents the circles in terms of diameter so the larger
        /// the value the larger the object.
        /// Updated in UpdateMatrix()
        /// </summary>
        protected double geometrySize = -1;
        #endregion

        /// <summary>
        /// Init the form.  Builds controls programaticly not with drag and drop.
        /// </summary>
        public FormCircleCenterFr3pts(string name)
        {
            FormHeader = name;
            this.InitializeComponent();
            BuildControls();
        }

        /// <summary>
        /// Called before dialog represented reinitializes it.
        /// </summary>
        /// <param name="lgtask">Assuming this is a copy of the object.</param>
        public void UpdateControl(LgTask lgtask)
        {
            _lgtask = lgtask;
            posInput1.Value = new Vector3(0, 0, 0);
            posInput2.Value = new Vector3(0, 0, 0);
            posInput3.Value = new Vector3(0, 0, 0);
            m_OK.Enabled = false;
            // Cleared after the inputs are zeroed, so any index marked by those resets is dropped
            // and the user must enter all three points again.
            done.Clear();
            posInput1.Select();
            bBlockEvent = false;
        }

        /// <summary>
        /// Every time we leave dialog we have to remove temp graphics.
        /// </summary>
        public void removeTempGraphics()
        {
            // Clears all four slots, including the circle in slot 0.
            for (int i = 0; i < tgs.Count(); i++)
            {
                if (tgs[i] != null)
                {
                    GraphicHelper.GetGraphicControl().TemporaryGraphics.Remove(tgs[i]);
                    tgs[i] = null;
                }
            }
        }

        /// <summary>
        /// Top level function to build out all the controls.
        /// </summary>
        private void BuildControls()
        {
            this.SuspendLayout();

            //This function turns on all the MarkerStyle(s) and allows them to be picked in the GraphicControl
            graphicControl = GraphicHelper.GetGraphicControl();
            graphicControl.Picker.SelectionMode = SelectionModes.Frame;
            graphicControl.Picker.SnapMode = SnapMode.Closest;
            posInput1.LabelText = ResManager.GetString("CirclePt") + " 1";
            posInput2.LabelText = ResManager.GetString("CirclePt") + " 2";
            posInput3.LabelText = ResManager.GetString("CirclePt") + " 3";
            InterfaceHelper.DefineButton(this, m_Cancel, (int)eInterfaceButtonType.Cancel, -1);
            InterfaceHelper.DefineButton(this, m_OK, (int)eInterfaceButtonType.OK, -1);
            done.Clear();
            this.ResumeLayout(true);
        }

        /// <summary>
        /// Takes the results of the three points calc and makes a target.
        /// </summary>
        public void createTarget()
        {
            // GlobalMatrix is set in world coordinates, so the target lands at the circle center
            // whatever the frame of wobj0. This needs lgTargetMath, which is only created once
            // UpdateMatrix runs with three non-collinear points.
            RsTarget new_target = new RsTarget(_lgtask.FindWorkObject("wobj0"), new RsRobTarget());
            new_target.RobTarget.Frame.GlobalMatrix = lgTargetMath.TargetMatrix;
            string name_current = _lgtask.GetValidRapidName("CirclePoint", "_", 1);
            // The target and its RobTarget share one name.
            new_target.Name = name_current;
            new_target.RobTarget.Name = name_current;
            _lgtask.Task.DataDeclarations.Add(new_target.RobTarget);
            _lgtask.Task.Targets.Add(new_target);
        }

        /// <summary>
        /// Lets the backend look at the end result.
        /// </summary>
        public Vector3 GetPosition()
        {
            // Throws if no valid circle has been computed yet, because lgTargetMath is still null.
            return lgTargetMath.TargetMatrix.Translation;
        }

        #region Event Logic for Widget

        /// <summary>
        /// Turns on graphic picking when the validity of a position input changes.
        /// </summary>
        protected void PosInput_SelectPosInput(object r, EventArgs e)
        {
            EnableGraphicPick();
        }

        /// <summary>
        /// React yo the data entered into the widget.
        /// </summary>
        protected void PosInput_ValueChanged(object r, EventArgs e)
        {
            if (bBlockEvent) return;
            PositionControl posin = (r as PositionControl);
            if (posin != null)
            {
                // Zero means the sender is none of the three inputs; slot 0 is never used for a
                // point.
                int dex = 0;
                if (posin == posInput1) dex = 1;
                else if (posin == posInput2) dex = 2;
                else if (posin == posInput3) dex = 3;
                if (dex != 0)
                {
                    // The old sphere is removed first, so each point shows only one marker.
                    if (tgs[dex] != null) GraphicHelper.GetGraphicControl().TemporaryGraphics.Remove(tgs[dex]);
                    PpHelper.DrawSphere(posin.Value, ref tgs[dex]);
                    if (!done.Contains(dex)) done.Add(dex);
                }
            }
            UpdateOnInput();
            // OK is enabled only while all three points are entered and not collinear.
            if (pvAllDataEntered()) m_OK.Enabled = true;
            else m_OK.Enabled = false;
        }
        #endregion
        #region Numeric Calc Functions

        /// <summary>
        /// Just some numeric checks on collinearlity.
        /// Lengths are scaled by 1000 so the zero check is done in mm.
        /// </summary>
        protected bool IsThreePointsCollinear(Vector3 p1, Vector3 p2, Vector3 p3)
        {
            Vector3 v1 = p1 - p2;
            Vector3 v2 = p1 - p3;
            // Coincident points count as collinear, since no circle passes through them.
            if (Globals.AlmostEquals(v1.Length() * 1000.0, 0.0) || Globals.AlmostEquals(v2.Length() * 1000.0, 0.0)) return true;
            v1.Normalize();
            v2.Normalize();
            // Both checks are needed because the vectors are opposite when p1 lies between p2 and
            // p3.
            if (v1.AlmostEquals(v2) || v1.AlmostEquals(-v2)) return true;
            return false;
        }
        #endregion

        /// <summary>
        /// More code for rapid widget interactions.
        /// </summary>
        private void UpdateOnInput()
        {
            if (pvAllDataEntered()) UpdateMatrix();
        }

        /// <summary>
        /// True when all three points are entered and not collinear.
        /// </summary>
        private bool pvAllDataEntered()
        {
            if (done.Count() != 3 || IsThreePointsCollinear(posInput1.Value, posInput2.Value, posInput3.Value)) return false;
            return true;
        }

        /// <summary>
        /// More code for rapid widget interactions.
        /// </summary>
        protected void ClearInfo()
        {
            infoLevel = eInfoLevel.OK;
            msgErrorWarning = string.Empty;
        }

        /// <summary>
        /// The real work.  Find a matrix for this circle based on three input points.
        /// </summary>
        protected void UpdateMatrix()
        {
            // Resets a stale error from an earlier collinear set before rechecking.
            ClearInfo();
            if (IsThreePointsCollinear(posInput1.Value, posInput2.Value, posInput3.Value))
            {
                infoLevel = eInfoLevel.ERROR;
                msgErrorWarning = ResManager.GetString("MSG_CreateCut_Collinear");
                return;
            }
            if (lgTargetMath == null) lgTargetMath = new LgTargetMath();
            // Fills radius, center and normal through the ref arguments.
            MathFunctions.ThreePointCircle(posInput1.Value, posInput2.Value, posInput3.Value, ref radius, ref center, ref normal);
            // Radius doubled and scaled by 1000, e.g. radius 0.05 gives 100.
            geometrySize = radius * 2000;
            Matrix4 m;
            // The x axis points from the center toward point 1, and the cross product gives a y
            // axis in the circle plane. Normalizing afterwards keeps the directions unchanged.
            Vector3 xaxis = posInput1.Value - center;
            Vector3 yaxis = normal.Cross(xaxis);
            xaxis.Normalize();
            yaxis.Normalize();
            normal.Normalize();
            // Since x cross y points along the normal, negating x and z keeps the frame
            // right-handed while z points against the normal.
            m = new Matrix4(-xaxis, yaxis, -normal, center);
            lgTargetMath.TargetMatrix = m;
            // Draw as a cirlce
            if (tgs[0] != null) GraphicHelper.GetGraphicControl().TemporaryGraphics.Remove(tgs[0]);
            // The circle is drawn with the same matrix, so the preview matches the target frame.
            PpHelper.DrawCircle(m, radius, ref tgs[0]);
        }

        #region  Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
        private void InitializeComponent()
        {
            m_OK = new Button();
            m_Cancel = new Button();
            posInput2 = new PositionControl();
            posInput1 = new PositionControl();
            posInput3 = new PositionControl();
            SuspendLayout();
            // 
            // m_OK
            // 
            m_OK.Location = new Point(81, 161);
            m_OK.Name = "m_OK";
            m_OK.Size = new Size(70, 25);
            m_OK.TabIndex = 3;
            m_OK.Text = "OK";
            m_OK.UseVisualStyleBackColor = true;
            // 
            // m_Cancel
            // 
            m_Cancel.Location = new Point(176, 161);
            m_Cancel.Name = "m_Cancel";
            m_Cancel.Size = new Size(68, 24);
            m_Cancel.TabIndex = 4;
            m_Cancel.Text = "Cancel";
            m_Cancel.UseVisualStyleBackColor = true;
            // 
            // posInput2
            // 
            posInput2.ErrorProviderControl = null;
            posInput2.ExpressionErrorString = "Bad Expression";
            posInput2.LabelQuantity = BuiltinQuantity.Length;
            posInput2.LabelText = null;
            posInput2.Location = new Point(12, 57);
            posInput2.MaxValueErrorString = "Value exceeds maximum";
            posInput2.MinValueErrorString = "Value is below minimum";
            posInput2.Name = "posInput2";
            posInput2.NumTextBoxes = 3;
            posInput2.ReadOnly = false;
            posInput2.RefCoordSys = null;
            posInput2.ShowLabel = true;
            posInput2.Size = new Size(240, 39);
            posInput2.TabIndex = 1;
            posInput2.VerticalLayout = false;
            posInput2.IsValidChanged += PosInput_SelectPosInput;
            posInput2.ValueChanged += PosInput_ValueChanged;
            // 
            // posInput1
            // 
            posInput1.ErrorProviderControl = null;
            posInput1.ExpressionErrorString = "Bad Expression";
            posInput1.LabelQuantity = BuiltinQuantity.Length;
            posInput1.LabelText = "Position";
            posInput1.Location = new Point(12, 12);
            posInput1.MaxValueErrorString = "Value exceeds maximum";
            posInput1.MinValueErrorString = "Value is below minimum";
            posInput1.Name = "posInput1";
            posInput1.NumTextBoxes = 3;
            posInput1.ReadOnly = false;
            posInput1.RefCoordSys = null;
            posInput1.ShowLabel = true;
            posInput1.Size = new Size(240, 39);
            posInput1.TabIndex = 0;
            posInput1.Text = "Position";
            posInput1.VerticalLayout = false;
            posInput1.IsValidChanged += PosInput_SelectPosInput;
            posInput1.ValueChanged += PosInput_ValueChanged;
            // 
            // posInput3
            // 
            posInput3.ErrorProviderControl = null;
            posInput3.ExpressionErrorString = "Bad Expression";
            posInput3.LabelQuantity = BuiltinQuantity.Length;
            posInput3.LabelText = null;
            posInput3.Location = new Point(12, 102);
            posInput3.MaxValueErrorString = "Value exceeds maximum";
            posInput3.MinValueErrorString = "Value is below minimum";
            posInput3.Name = "posInput3";
            posInput3.NumTextBoxes = 3;
            posInput3.ReadOnly = false;
            posInput3.RefCoordSys = null;
            posInput3.ShowLabel = true;
            posInput3.Size = new Size(240, 39);
            posInput3.TabIndex = 2;
            posInput3.VerticalLayout = false;
            posInput3.IsValidChanged += PosInput_SelectPosInput;
            posInput3.ValueChanged += PosInput_ValueChanged;
            // 
            // FormCircleCenterFr3pts
            // 
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(261, 197);
            Controls.Add(posInput3);
            Controls.Add(posInput2);
            Controls.Add(posInput1);
            Controls.Add(m_Cancel);
            Controls.Add(m_OK);
            Name = "FormCircleCenterFr3pts";
            Text = "FormCircleCenterFr3pts";
            ResumeLayout(false);
        }

        #endregion
    }
}
