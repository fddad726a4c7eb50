/*
 * Dialog that creates a RAPID work object in the active task from three points entered in
 * PositionControls. The radio buttons choose between two IWobjTool strategies, three-point
 * (FromThreePoint) or position (FromTwoPointXY), and the chosen tool supplies the point labels and
 * builds the user frame matrix. Edits read the three inputs into pts and enable OK when the
 * current tool accepts them, while bCheck suppresses that check while RefreshControlValue writes
 * values itself. BuildWobj then creates the work object inside an undo step, adds it to the task's
 * data declarations and makes it the active work object, rolling back if an exception is thrown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;

using WorkObject = ABB.Robotics.RobotStudio.Stations.RsWorkObject;
using Station = ABB.Robotics.RobotStudio.Stations.Station;
using Project = ABB.Robotics.RobotStudio.Project;

using ProcessPac.OtherForms;
using ProcessPac.PathViews;

namespace ProcessPac.TreeViewForms
{
    public partial class FormWobj : CommonFormInterface
    {
        /// <summary>
        /// Name given to the created work object and used in the undo step name; set by GoodName or
        /// from an existing work object.
        /// </summary>
        String _strWobjName = String.Empty;
        /// <summary>
        /// Shared buffer: UpdateControl(List) fills it before RefreshControlValue pushes it to the
        /// inputs, and GetSelectPoints overwrites it from the inputs.
        /// </summary>
        List<Vector3> pts = new List<Vector3>();//pts[0]:Position1, pts[1]:Position2, pts[2]:Position3
        /// <summary>
        /// Matches the designer, where radioButton_3pts starts checked.
        /// </summary>
        wobjType _type = wobjType.Points;
        /// <summary>
        /// False while RefreshControlValue assigns input values, so the ValueChanged handlers skip
        /// validation on partly updated points.
        /// </summary>
        bool bCheck = true;
        public enum wobjType
        {
            Position = 1,
            Points = 2
        }

        /// <summary>
        /// Returns a new tool on every call; neither tool holds state.
        /// </summary>
        private IWobjTool GetWobjTool()
        {
            if (_type == wobjType.Points)
            {
                return new wobjPtsTool();
            }
            else
            {
                return new wobjPositionTool();
            }
        }

        public FormWobj()
        {
            InitializeComponent();

            BuildControls();
        }

        /// <summary>
        /// Takes only the name; the points and the OK state are left as they are, and a null object
        /// changes nothing.
        /// </summary>
        public void UpdateControl(WorkObject obj)
        {
            if (obj != null)
            {
                _strWobjName = obj.Name;

                this.textBox_wobjName.Text = _strWobjName;
            }
        }

        /// <summary>
        /// Replaces the name with a freshly generated one. Only a list of exactly three points
        /// replaces pts; it is shown in the inputs and then validated, which reads the inputs back
        /// into pts.
        /// </summary>
        public void UpdateControl(List<Vector3> calibPts)
        {
            _strWobjName = GoodName();

            this.textBox_wobjName.Text = _strWobjName;

            if (calibPts != null && calibPts.Count == 3)
            {
                pts.Clear();

                pts.Add(calibPts[0]);

                pts.Add(calibPts[1]);

                pts.Add(calibPts[2]);
            }

            this.RefreshControlValue();

            this.ValidWobjPtsChecking();
        }

        /// <summary>
        /// Asks LgTask for a name that is valid as a RAPID name in the active task, built from the
        /// base "myWobj".
        /// </summary>
        private String GoodName()
        {
            return new ProcessPac.ObjectLogic.LgTask((Project.ActiveProject as Station).ActiveTask).GetValidRapidName("myWobj", "_", 1);
        }
        private bool IsValidName(string testName)
        {
            return (Project.ActiveProject as Station).ActiveTask.IsValidRapidNameInTaskScope(testName);
        }
        /// <summary>
        /// pts is still empty here, so RefreshControlValue only sets the labels; OK stays disabled
        /// until a validation enables it.
        /// </summary>
        private void BuildControls()
        {
            RefreshControlValue();

            _strWobjName = GoodName();

            this.textBox_wobjName.Text = _strWobjName;

            this.radioButton_position.Text = ResManager.GetString("WObj_position");
            this.radioButton_3pts.Text = ResManager.GetString("WObj_3pt");

            InterfaceHelper.DefineButton(this, this.m_Cancel, 4, 10);
            InterfaceHelper.DefineButton(this, this.m_OK, 256, 6);

            this.m_OK.Enabled = false;
        }

        /// <summary>
        /// Assigning Value raises ValueChanged on each input; with bCheck false those handlers do
        /// nothing, and the callers validate once afterwards.
        /// </summary>
        private void RefreshControlValue()
        {
            bCheck = false;

            this.posInput1.LabelText = GetWobjTool().GetPtlables(1);
            this.posInput2.LabelText = GetWobjTool().GetPtlables(2);
            this.posInput3.LabelText = GetWobjTool().GetPtlables(3);

            if (pts.Count == 3)
            {
                posInput1.Value = pts[0];
                posInput2.Value = pts[1];
                posInput3.Value = pts[2];
            }

            bCheck = true;
        }

        /// <summary>
        /// Both tools reject only a null list or one without three points, and GetSelectPoints
        /// always supplies three, so OK is enabled unless an exception occurs; then the message is
        /// logged and OK keeps its previous state.
        /// </summary>
        private void ValidWobjPtsChecking()
        {
            try
            {
                GetSelectPoints();

                if (GetWobjTool().BuildMatrix(pts, out Matrix4 matrix))
                {
                    this.m_OK.Enabled = (true);
                }
                else
                {
                    this.m_OK.Enabled = (false);
                }
            }
            catch (Exception ex)
            {
                MainClass.OutputLog("Exception occured: ", ex.Message);

            }
        }
        /// <summary>
        /// Order matches the index note on pts: input 1 goes to pts[0], and so on.
        /// </summary>
        private void GetSelectPoints()
        {
            this.pts.Clear();

            this.pts.Add(this.posInput1.Value);

            this.pts.Add(this.posInput2.Value);

            this.pts.Add(this.posInput3.Value);
        }

        /// <summary>
        /// Returns null when the name is invalid or an exception is thrown; bWarning only controls
        /// whether the failure is logged.
        /// </summary>
        public RsWorkObject BuildWobj(bool bWarning)
        {
            RsWorkObject inst_wobj = null;

            Station station = Project.ActiveProject as Station;
            //UndoStep
            string strUndoStepName = UserMessage.GetUndoStepName(station.ActiveTask.Name, "BuildWobj", _strWobjName);
            // With appendIfPossible false, a new named undo step starts unless one is already
            // open, in which case the changes join it.
            UndoStepStart(strUndoStepName, false);
            // An invalid name creates nothing and logs nothing, but the undo step is still ended
            // in finally.
            try
            {
                //check name
                if (IsValidName(_strWobjName))
                {
                    //create wobj
                    inst_wobj = new RsWorkObject();

                    inst_wobj.Name = _strWobjName;

                    // Doubles the default frame size.
                    inst_wobj.FrameSize *= 2;

                    inst_wobj.UserFrameProgrammed = true;

                    GetSelectPoints();

                    // The return value is not checked; pts holds three points here, so both tools
                    // return true.
                    GetWobjTool().BuildMatrix(pts, out Matrix4 matrix);

                    inst_wobj.UserFrame.GlobalMatrix = matrix;

                    inst_wobj.Visible = true; // Make the WorkObject visible in the 3D environment

                    inst_wobj.ShowName = true; // Show its name in the 3D environment

                    inst_wobj.RobotHold = false; // Hold the robot? No it has to work...

                    //add wobj
                    station.ActiveTask.DataDeclarations.Add(inst_wobj);

                    // Looks the declaration up again by name in its module; the as-cast yields
                    // null if the found declaration is not an RsWorkObject.
                    station.ActiveTask.ActiveWorkObject = station.ActiveTask.FindDataDeclarationFromModuleScope(inst_wobj.Name, inst_wobj.ModuleName) as RsWorkObject;
                }
            }
            catch (Exception ex)
            {
                // Makes the method return null after a failure.
                if (inst_wobj != null)
                    inst_wobj = null;

                //cancel undo
                UndoStepRollback();

                if (bWarning)
                {
                    MainClass.OutputLog(LogMessageSeverity.Error, strUndoStepName, ResManager.GetString("_FAILED") + ex.Message);
                }
            }
            finally
            {
                // Runs on every path, closing the undo step and restoring the cursor set by
                // UndoStepStart.
                UndoStepEnd();
            }
            return inst_wobj;

        }




        /// <summary>
        /// Sets the wait cursor, which only UndoStepEnd restores, so each call must be paired with
        /// UndoStepEnd. An open step is appended to; otherwise, when appendIfPossible is set and
        /// history exists, the changes are appended to the last step; otherwise a new step named
        /// undoStepName begins.
        /// </summary>
        public static void UndoStepStart(string undoStepName, bool appendIfPossible)
        {

            Cursor.Current = Cursors.WaitCursor;

            if (Project.UndoContext.IsInUndoStep)
            {
                Project.UndoContext.AppendToUndoStep(null);
            }
            else if (appendIfPossible && Project.UndoContext.NumUndoSteps > 0)
            {
                Project.UndoContext.AppendToUndoStep(null);
            }
            else
            {
                Project.UndoContext.BeginUndoStep(undoStepName);
            }
        }

        public static void UndoStepEnd()
        {

            Project.UndoContext.EndUndoStep();

            Cursor.Current = Cursors.Default;

        }

        public static void UndoStepCLear()
        {

            Project.UndoContext.Clear();

        }

        /// <summary>
        /// Rolls back the changes made in the current undo step.
        /// </summary>
        public static void UndoStepRollback()
        {

            Project.UndoContext.CancelUndoStep(CancelUndoStepType.Rollback);

        }

        /// <summary>
        /// Setting the other button fires its handler too, which leaves _type alone because that
        /// button is now unchecked, so the refresh and the validation run twice per click.
        /// </summary>
        private void radioButton_position_CheckedChanged(object sender, EventArgs e)
        {
            radioButton_3pts.Checked = !radioButton_position.Checked;

            if (radioButton_position.Checked)
            {
                _type = wobjType.Position;
            }

            this.RefreshControlValue();

            ValidWobjPtsChecking();
        }

        private void radioButton_3pts_CheckedChanged(object sender, EventArgs e)
        {
            radioButton_position.Checked = !radioButton_3pts.Checked;

            if (radioButton_3pts.Checked)
            {
                _type = wobjType.Points;
            }

            this.RefreshControlValue();

            ValidWobjPtsChecking();
        }

        /// <summary>
        /// The same guard is used for all three inputs.
        /// </summary>
        private void posInput1_ValueChanged(object sender, EventArgs e)
        {
            if (bCheck)
                ValidWobjPtsChecking();
        }

        private void posInput2_ValueChanged(object sender, EventArgs e)
        {
            if (bCheck)
                ValidWobjPtsChecking();
        }

        private void posInput3_ValueChanged(object sender, EventArgs e)
        {
            if (bCheck)
                ValidWobjPtsChecking();
        }

        /// <summary>
        /// Labels are asked for indexes 1 to 3; BuildMatrix returns false and an empty matrix when
        /// the list is null or does not hold exactly three points.
        /// </summary>
        public interface IWobjTool
        {
            string GetPtlables(int index);
            bool BuildMatrix(List<Vector3> pts, out Matrix4 outMatrix);
        }
        public class wobjPositionTool : IWobjTool
        {
            public string GetPtlables(int index)
            {
                if (index == 1)
                {
                    return ResManager.GetString("WObj_position_pt1");
                }
                if (index == 2)
                {
                    return ResManager.GetString("WObj_position_pt2");
                }
                if (index == 3)
                {
                    return ResManager.GetString("WObj_position_pt3");
                }
                // Any index outside 1 to 3 gets an empty label.
                return string.Empty;
            }

            public bool BuildMatrix(List<Vector3> pts, out Matrix4 outMatrix)
            {
                bool bRet = false;
                outMatrix = new Matrix4();

                if (pts == null || pts.Count != 3)
                    return bRet;

                outMatrix = Matrix4.FromTwoPointXY(pts[0], pts[1], pts[2]);

                bRet = true;
                return bRet;
            }
        }
        /// <summary>
        /// Same contract as wobjPositionTool, but it builds the frame with Matrix4.FromThreePoint
        /// and uses the WObj_3pt label resources.
        /// </summary>
        public class wobjPtsTool : IWobjTool
        {
            public string GetPtlables(int index)
            {
                if (index == 1)
                {
                    return ResManager.GetString("WObj_3pt_pt1");
                }
                if (index == 2)
                {
                    return ResManager.GetString("WObj_3pt_pt2");
                }
                if (index == 3)
                {
                    return ResManager.GetString("WObj_3pt_pt3");
                }
                return string.Empty;
            }

            public bool BuildMatrix(List<Vector3> pts, out Matrix4 outMatrix)
            {
                bool bRet = false;
                outMatrix = new Matrix4();

                if (pts == null || pts.Count != 3)
                    return bRet;

                outMatrix = Matrix4.FromThreePoint(pts[0], pts[1], pts[2]);

                bRet = true;
                return bRet;
            }
        }
    }
}
