/*
 * Shows a path tuning log as four switchable charts of per-sample data, plus a row of labels that
 * give numeric readouts for one selected sample. The charts are motor speed and motor torque for
 * six axes, Tcp and reorient speed, and arm angles offset from the middle of each axis range. The
 * constructor builds the chart areas and series in code and fills the chart selector. It then
 * loads the log through UpdateLog, which clears everything, plots one point per sample in each
 * series and unlocks the click and selector handlers. Clicking a plotted point stores its index as
 * the selected sample, fills the readout and raises SelectedIndexChanged, so a host can read
 * SelectedIndex, SelectedTime or PointOnNominalPath. Private geometry helpers map nominal path
 * points or logged samples into a local frame to locate one relative to the other.
 */
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Point = System.Drawing.Point;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using System.Windows.Forms.Integration;
using System.Drawing;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.Math;
using Window = System.Windows.Window;
using UserControl = System.Windows.Forms.UserControl;
using ListBox = System.Windows.Controls.ListBox;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;

namespace ProcessPac.SimulationLog
{
    /// <summary>
    /// Host-visible state is the loaded log and the selected sample index. Everything drawn is
    /// rebuilt from the log in UpdateCharts, so the charts keep no data of their own across a
    /// reload.
    /// </summary>
    public class ucGraphTool : UserControl
    {
        private System.Drawing.Pen pRed = new System.Drawing.Pen(System.Drawing.Color.Red, 2f);
        private System.Drawing.Pen pBlue = new System.Drawing.Pen(System.Drawing.Color.Blue, 2f);
        private System.Drawing.Pen pYellow = new System.Drawing.Pen(System.Drawing.Color.Yellow, 2f);
        private System.Drawing.Pen pCyan = new System.Drawing.Pen(System.Drawing.Color.Cyan, 2f);
        private System.Drawing.Pen pGreen = new System.Drawing.Pen(System.Drawing.Color.Green, 2f);
        private System.Drawing.Pen pLightGray = new System.Drawing.Pen(System.Drawing.Color.LightGray, 2f);
        private System.Drawing.Pen pGolden = new System.Drawing.Pen(System.Drawing.Color.Goldenrod, 2f);
        /// <summary>
        /// The log currently plotted. ClearAll sets it to null, so SelectedTime and the click
        /// handlers have to cope with a null log.
        /// </summary>
        private PathTuningLog _Log;
        /// <summary>
        /// Stays false until the first UpdateLog finishes. While it is false, the chart selector
        /// handler and all four mouse-click handlers return without acting. This stops InitGraph's
        /// initial selection from toggling chart visibility during construction.
        /// </summary>
        private bool _ControlsInitiated;
        /// <summary>
        /// Sample index of the last clicked chart point. The readout, SelectedIndex, SelectedTime
        /// and PointOnNominalPath all read it. ClearAll and UpdateLog leave it unchanged, so it
        /// keeps its earlier value until the next click on a point.
        /// </summary>
        private int _SelectedDataIndex;
        private ArrayList _PathErrorList = new ArrayList();
        /// <summary>
        /// Matrices indexed by sample. PointOnNominalPath reads the one at _SelectedDataIndex.
        /// </summary>
        private ArrayList _PointOnNominalPath = new ArrayList();
        /// <summary>
        /// Nominal path points, read by FindClosestPointOnPath and GetTangent. Its indices run in
        /// step with _TangentNominalPath.
        /// </summary>
        private ArrayList _NominalPath = new ArrayList();
        /// <summary>
        /// One unit tangent per nominal point, in the same order and count as _NominalPath.
        /// FindClosestPointOnPath reads both lists at the same index.
        /// </summary>
        private ArrayList _TangentNominalPath = new ArrayList();
        /// <summary>
        /// Axis 1 to 6 whose angle and speed the readout shows. Only m_AmrAngles_MouseClick changes
        /// it; clicks on the other charts reuse the last choice. It starts at 1, matching the
        /// initial text "1" of m_SelectedAxis.
        /// </summary>
        private int _SelectedAxisNumber = 1;
        /// <summary>
        /// Order matters here. InitializeComponent creates the charts and combo box that InitCharts
        /// restyles, and InitGraph fills the selector while _ControlsInitiated is still false.
        /// UpdateLog then plots the log, sets the flag and switches the selector to motor torque.
        /// Log must not be null, because UpdateCharts reads its Result directly.
        /// </summary>
        public ucGraphTool(PathTuningLog Log)
        {
            _ControlsInitiated = false;
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            // Add any initialization after the InitializeComponent() call.
            InitCharts();
            InitGraph();
            UpdateLog(Log);
            // Once the control is disposed, its series points and readouts are emptied through
            // ClearAll.
            this.Disposed += new System.EventHandler(this.ucGraphTool_Disposed);

        }
        /// <summary>
        /// Blanks the totals and the readout, drops the log and removes every point from the four
        /// charts. The series themselves are kept, so UpdateCharts can refill them by name.
        /// </summary>
        public void ClearAll()
        {
            m_TotalTime.Text = "";
            m_ProgSpeed.Text = "";
            ClearNumericData();
            _Log = null;
            // Series are looked up by the names InitCharts gave them. Any exception from the
            // lookups or clearing goes to the application log instead of reaching the caller, so
            // disposal and reloading carry on.
            try
            {
                m_PathError.Series["Series1"].Points.Clear();
                m_PathError.Series["Series2"].Points.Clear();
                m_PathError.Series["Series3"].Points.Clear();
                m_PathError.Series["Series4"].Points.Clear();
                m_PathError.Series["Series5"].Points.Clear();
                m_PathError.Series["Series6"].Points.Clear();
                m_MotorTorque.Series["Series1"].Points.Clear();
                m_MotorTorque.Series["Series2"].Points.Clear();
                m_MotorTorque.Series["Series3"].Points.Clear();
                m_MotorTorque.Series["Series4"].Points.Clear();
                m_MotorTorque.Series["Series5"].Points.Clear();
                m_MotorTorque.Series["Series6"].Points.Clear();
                m_AmrAngles.Series["Series1"].Points.Clear();
                m_AmrAngles.Series["Series2"].Points.Clear();
                m_AmrAngles.Series["Series3"].Points.Clear();
                m_AmrAngles.Series["Series4"].Points.Clear();
                m_AmrAngles.Series["Series5"].Points.Clear();
                m_AmrAngles.Series["Series6"].Points.Clear();
                m_TcpSpeed.Series["Series1"].Points.Clear();
                m_TcpSpeed.Series["Series2"].Points.Clear();
            }
            catch (System.Exception e)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, InterfaceHelper.TextApplicationName,
                    "SetServiceDataName: " + e.Message);
            }
        }

        /// <summary>
        /// Matrix stored for the selected sample. The ArrayList indexer throws when
        /// _SelectedDataIndex is outside the list, and the cast throws when the stored item is not
        /// a Matrix4.
        /// </summary>
        public Matrix4 PointOnNominalPath
        {
            get
            {
                return (Matrix4) _PointOnNominalPath[_SelectedDataIndex];
            }
        }
        private void m_Graph_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Replaces the plotted log. ClearAll runs first, so new points never pile onto the
        /// previous log's series. The flag is set before the selector change so that this change
        /// really switches the visible chart.
        /// </summary>
        public void UpdateLog(PathTuningLog Log)
        {
            ClearAll();

            // Assigned before UpdateCharts, which reads the log only through this field.
            _Log = Log;
            UpdateCharts();
            _ControlsInitiated = true;

            // Index 1 is Motor Torque in the list InitGraph builds, so a freshly loaded log opens
            // on the torque chart.
            m_ShowInGraph.SelectedIndex = 1;

        }
        /// <summary>
        /// Sample index of the current selection; it stays 0 until a point is clicked.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return _SelectedDataIndex;
            }
        }
        /// <summary>
        /// Log time of the selected sample. If no log or result is loaded, or the index is outside
        /// the sample list, the exception is logged and 0 is returned. A caller therefore cannot
        /// tell a failure apart from a sample at time 0.
        /// </summary>
        public double SelectedTime
        {
            get
            {
                try
                {
                    return _Log.Result.List[_SelectedDataIndex].Time;
                }
                catch (System.Exception e)
                {
                    MainClass.OutputLog(LogMessageSeverity.Error, InterfaceHelper.TextApplicationName,
                        "SetServiceDataName: " + e.Message);
                }
                // Reached only after an exception has been logged.
                return 0;
            }
        }
        #region GraphToolEventHandler
        /// <summary>
        /// Raised after a click on a plotted point has changed the selection and refreshed the
        /// readout. The sender is this control and the args are an empty EventArgs. It is not
        /// raised when a click misses a point or the log has fewer than two samples.
        /// </summary>
        public event GraphToolEventHandler SelectedIndexChanged;
        public delegate void GraphToolEventHandler(object r, EventArgs e);

        #endregion
        /// <summary>
        /// Hooked to Disposed in the constructor.
        /// </summary>
        private void ucGraphTool_Disposed(object sender, System.EventArgs e)
        {
            ClearAll();
        }
        /// <summary>
        /// Shows exactly one of the four charts. Index 0 is m_PathError (motor speed), 1 is torque
        /// and 2 is Tcp speed. Any other index, including 3 and -1, shows the arm angle chart.
        /// Changes are ignored until the first load completes.
        /// </summary>
        private void m_ShowInGraph_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (_ControlsInitiated)
            {
                if (m_ShowInGraph.SelectedIndex == 0)
                {
                    m_PathError.Visible = true;
                    m_MotorTorque.Visible = false;
                    m_TcpSpeed.Visible = false;
                    m_AmrAngles.Visible = false;
                }
                else if (m_ShowInGraph.SelectedIndex == 1)
                {
                    m_PathError.Visible = false;
                    m_MotorTorque.Visible = true;
                    m_TcpSpeed.Visible = false;
                    m_AmrAngles.Visible = false;
                }
                else if (m_ShowInGraph.SelectedIndex == 2)
                {
                    m_PathError.Visible = false;
                    m_MotorTorque.Visible = false;
                    m_TcpSpeed.Visible = true;
                    m_AmrAngles.Visible = false;
                }
                else
                {
                    m_PathError.Visible = false;
                    m_MotorTorque.Visible = false;
                    m_TcpSpeed.Visible = false;
                    m_AmrAngles.Visible = true;
                }
            }
        }

        /// <summary>
        /// Wired to Load. All setup has already happened in the constructor.
        /// </summary>
        private void ucGraphTool_Load(object sender, System.EventArgs e)
        {

        }
        
        /// <summary>
        /// The item order defines the indices that m_ShowInGraph_SelectedIndexChanged maps to
        /// charts, so reordering or inserting items needs the same change there and in UpdateLog.
        /// Selecting index 0 here has no visible effect because _ControlsInitiated is still false.
        /// </summary>
        private void InitGraph()
        {
            m_ShowInGraph.Items.Clear();
            m_ShowInGraph.Items.Add("Motor Speed");
            m_ShowInGraph.Items.Add("Motor Torque");
            m_ShowInGraph.Items.Add("Tcp Speed");
            m_ShowInGraph.Items.Add("Arm angle axis 1 - 6");
            m_ShowInGraph.SelectedIndex = 0;
        }
        /// <summary>
        /// Adds one point per sample to each series with AddY, so a point's x position is the
        /// sample's place in the list. When Result is null nothing is plotted and the totals stay
        /// blank.
        /// </summary>
        private void UpdateCharts()
        {
            if(_Log.Result != null)
            {
                // Total time is shown with two decimals and the log's CutSpeed with one.
                m_TotalTime.Text = _Log.Result.TotalTime.ToString("0.00");
                m_ProgSpeed.Text = _Log.CutSpeed.ToString("0.0");

                // Both arrays need at least six entries. Each sample's MotorSpeed and MotorTorque
                // arrays need six as well, since elements 0 to 5 are always read.
                float[] Max = _Log.Result.MaxArmAngle;
                float[] Min = _Log.Result.MinArmAngle;
                float[] Mid = new float[6];
                // Mid is the middle of each axis range. With Min -30 and Max 90, Mid is -30 +
                // 120/2 = 30, so a sample angle of 45 is plotted as 15. The arm angle chart
                // therefore shows distance from mid-range, not raw angles.
                for(int i = 0; i < Mid.Length; i++)
                {
                    Mid[i] = Min[i] + ((Max[i] - Min[i]) / 2);
                }

                // SeriesN on each chart receives element N-1, or rax_N for the arm angles, so
                // series names and axis numbers stay aligned.
                foreach (DataPoint Ls in _Log.Result.List)
                {
                    m_PathError.Series["Series1"].Points.AddY(Ls.MotorSpeed[0]);
                    m_PathError.Series["Series2"].Points.AddY(Ls.MotorSpeed[1]);
                    m_PathError.Series["Series3"].Points.AddY(Ls.MotorSpeed[2]);
                    m_PathError.Series["Series4"].Points.AddY(Ls.MotorSpeed[3]);
                    m_PathError.Series["Series5"].Points.AddY(Ls.MotorSpeed[4]);
                    m_PathError.Series["Series6"].Points.AddY(Ls.MotorSpeed[5]);
                    m_MotorTorque.Series["Series1"].Points.AddY(Ls.MotorTorque[0]);
                    m_MotorTorque.Series["Series2"].Points.AddY(Ls.MotorTorque[1]);
                    m_MotorTorque.Series["Series3"].Points.AddY(Ls.MotorTorque[2]);
                    m_MotorTorque.Series["Series4"].Points.AddY(Ls.MotorTorque[3]);
                    m_MotorTorque.Series["Series5"].Points.AddY(Ls.MotorTorque[4]);
                    m_MotorTorque.Series["Series6"].Points.AddY(Ls.MotorTorque[5]);
                    m_AmrAngles.Series["Series1"].Points.AddY(Ls.ArmAngle.rax_1 - Mid[0]);
                    m_AmrAngles.Series["Series2"].Points.AddY(Ls.ArmAngle.rax_2 - Mid[1]);
                    m_AmrAngles.Series["Series3"].Points.AddY(Ls.ArmAngle.rax_3 - Mid[2]);
                    m_AmrAngles.Series["Series4"].Points.AddY(Ls.ArmAngle.rax_4 - Mid[3]);
                    m_AmrAngles.Series["Series5"].Points.AddY(Ls.ArmAngle.rax_5 - Mid[4]);
                    m_AmrAngles.Series["Series6"].Points.AddY(Ls.ArmAngle.rax_6 - Mid[5]);
                    // The Tcp chart has only two series: Speed goes to Series1 and ReorientSpeed
                    // to Series2.
                    m_TcpSpeed.Series["Series1"].Points.AddY(Ls.Speed);
                    m_TcpSpeed.Series["Series2"].Points.AddY(Ls.ReorientSpeed);
                }

            }
        }
        
        /// <summary>
        /// Walks the nominal path from index, at most 50 steps, to bracket DataPoint along the
        /// path. At each point it builds a frame with x along the tangent, z along Normal and y as
        /// Normal cross tangent, then expresses DataPoint in that frame. Positive x means DataPoint
        /// lies ahead. The walk steps by the sign of x and stops after one reversal, returning the
        /// local coordinates times 1000 and the index used.
        /// </summary>
        private Vector3 FindClosestPointOnPath(int index, Vector3 DataPoint, out int UsedIndex, Vector3 Normal)
        {
            UsedIndex = index;

            Matrix4 TFrame = new Matrix4(new Vector3(0.0, 0.0, 0.0), new Vector3(0.0, 0.0, 0.0));
            Vector3 Point = new Vector3(0.0, 0.0, 0.0);
            int Ind = 0;
            Vector3 Old = new Vector3(-100.0, 0.0, 0.0);
            Ind = index;

            int TanDir = 0;
            int TanDirOld = 0;

            // The 50-step cap bounds the walk. If DataPoint is further than that from index, the
            // method returns a zero vector and UsedIndex stays at index.
            for (int i = 0; i < 50; i += 1)
            {
                // Clamping keeps the index inside the path. An empty _NominalPath clamps to -1 and
                // the read below fails, so at least one path point is required.
                if (Ind < 0) { Ind = 0; }
                else if (Ind >= _NominalPath.Count) { Ind = _NominalPath.Count - 1; }

                Vector3 Point1 = (Vector3)_NominalPath[Ind];
                Vector3 Tan = (Vector3)_TangentNominalPath[Ind];
                // Bin is a unit vector only when Normal is unit length and perpendicular to Tan.
                // Tan, Bin and Normal act as the frame's axes with Point1 as origin, and the
                // inverse maps DataPoint into that frame.
                Vector3 Bin = Normal.Cross(Tan);
                Matrix4 TF = new Matrix4(Tan, Bin, Normal, Point1);

                Point = TF.Inverse().MultiplyPoint(DataPoint);

                //Set initial direction
                if (TanDir == 0)
                {
                    if (Point.x > 0.0) TanDir = 1;
                    else TanDir = -1;
                    TanDirOld = TanDir;
                }

                // At the last path point the search stops on either side, since there is no
                // further point to step to.
                if (Ind == _NominalPath.Count - 1)
                {
                    UsedIndex = Ind;
                    return Point.Multiply(1000.0);
                }

                // Forward trace: DataPoint is ahead of points 10 and 11 but behind 12. The walk
                // goes 10, 11, 12, finds x <= 0 at 12 and turns back. On reaching 11 with x > 0
                // the reversal test returns 11, the point just behind DataPoint.
                if (Point.x > 0.0)
                {
                    if (TanDir != TanDirOld)
                    {
                        double Dist = Math.Abs(Point.x);
                        double OldDist = Math.Abs(Old.x);
                        UsedIndex = Ind;
                        return Point.Multiply(1000.0);
                    }
                    TanDirOld = TanDir;
                    TanDir = 1;
                }
                else
                {
                    // When DataPoint is behind the first path point there is nowhere further back
                    // to go, so index 0 is returned.
                    if (Ind == 0)
                    {
                        UsedIndex = Ind;
                        return Point.Multiply(1000.0);
                    }
                    // Backward trace: DataPoint is behind points 10 and 9 but ahead of 8. The walk
                    // steps 10, 9, 8, turns forward at 8 and returns at 9, the first point that
                    // DataPoint is not ahead of.
                    if (TanDir != TanDirOld)
                    {
                        double Dist = Math.Abs(Point.x);
                        double OldDist = Math.Abs(Old.x);
                        UsedIndex = Ind;
                        return Point.Multiply(1000.0);
                    }
                    TanDirOld = TanDir;

                    TanDir = -1;
                }
                // Steps one point in the current direction, toward DataPoint.
                Ind += TanDir;

                Old = Point;
            }
            return new Vector3(0.0, 0.0, 0.0);
        }

        /// <summary>
        /// Estimates the unit tangent at path point index, with that point passed as Point. End
        /// points use their single neighbouring segment. Interior points add the normalized
        /// incoming and outgoing directions and normalize the sum, which bisects the corner. For
        /// points (0,0,0), (1,0,0), (1,1,0) the tangent at index 1 is about (0.707, 0.707, 0). At
        /// least two path points are required.
        /// </summary>
        private Vector3 GetTangent(Vector3 Point, int index)
        {
            Vector3 Tan = new Vector3(1.0, 0.0, 0.0);
            if (index == 0)
            {
                Vector3 Point1;
                Point1 = (Vector3)_NominalPath[index + 1];
                Tan = Point1.Subtract(Point);
                Tan.Normalize();
            }
            else if (index < _NominalPath.Count - 1)
            {
                Vector3 Point1 = (Vector3)_NominalPath[index - 1];
                Vector3 Tan1 = Point.Subtract(Point1);
                Tan1.Normalize();
                Point1 = (Vector3)_NominalPath[index + 1];
                Vector3 Tan2 = Point1.Subtract(Point);
                Tan2.Normalize();
                // Each segment is normalized before the sum, so both sides weigh the same whatever
                // their lengths.
                Tan = Tan1.Add(Tan2);
                Tan.Normalize();
            }
            else
            {
                Vector3 Point1;
                Point1 = (Vector3)_NominalPath[index - 1];
                Tan = Point.Subtract(Point1);
                Tan.Normalize();
            }

            return Tan;
        }
        /// <summary>
        /// Facets the edge over parameter range 0 to 1, passing the tolerance, length and angle
        /// limits through unchanged. Returns the points, and the parameter of each one through
        /// Param.
        /// </summary>
        private Vector3[] GetPoints(Edge Edge, double MaxTolerance, double Maxlength, double MaxAngle, out double[] Param)
        {
            Vector3[] Ed;
            Edge.Facet(0.0, 1.0, MaxTolerance, Maxlength, MaxAngle, out Ed, out Param);
            return Ed;
        }
        /// <summary>
        /// Scans samples from index onward for the first whose logged Distance is greater than
        /// Distance. It maps that sample's position through mLocal as given, not inverted, and
        /// returns the absolute y times 1000, with LastIndex set to that sample. If no sample
        /// passes, it returns 0 with LastIndex on the last sample. If index is at or past the end,
        /// the loop never runs and LastIndex becomes 0.
        /// </summary>
        private double FindClosestPointPastDistanceBBased(double Distance, int index, Matrix4 mLocal, out int LastIndex)
        {
            LastIndex = index;

            Matrix4 mDelta = new Matrix4(new Vector3(0.0, 0.0, 0.0), new Vector3(0.0, 0.0, 0.0));
            Vector3 DeltaPos = new Vector3(0.0, 0.0, 0.0);
            int Ind = 0;

            // Samples before index are never examined.
            for (int i = index; i < _Log.Result.List.Count; i += 1)
            {
                Ind = i;
                if (_Log.Result.List[i].Distance > Distance)
                {
                    Vector3 DataPoint = _Log.Result.List[Ind].GetTransAsVector(mDelta);
                    DeltaPos = mLocal.MultiplyPoint(DataPoint);
                    // The scan stops at the first match, so later samples beyond the same distance
                    // are not looked at.
                    break;
                }
            }
            LastIndex = Ind;
            // Math.Abs drops the sign of the offset; only its size is returned.
            return Math.Abs(DeltaPos.y * 1000);
        }

        /// <summary>
        /// Looks up to 50 samples forward from index for the first one ahead of frame mLocal,
        /// meaning positive x after mapping through its inverse. It returns y times 1000 for
        /// whichever of that sample and the one before it is nearer in x, and puts that sample's
        /// absolute x in DistanceX. LastIndex is the first sample ahead even when the earlier one
        /// is chosen. If none is found, it returns 0 with DistanceX 100 and LastIndex set to index.
        /// </summary>
        private double FindClosestPointPast(int index, Matrix4 mLocal, out int LastIndex, out double DistanceX)
        {
            DistanceX = 100.0;
            LastIndex = index;
            // The inverse is computed once, outside the loop.
            Matrix4 m = mLocal.Inverse();
            Matrix4 mDelta = new Matrix4(new Vector3(0.0, 0.0, 0.0), new Vector3(0.0, 0.0, 0.0));
            Vector3 DeltaPos = new Vector3(0.0, 0.0, 0.0);
            int Ind = 0;

            // Old starts at x -100. If the very first sample is already ahead, it is chosen
            // whenever its |x| is below 100.
            Vector3 Old = new Vector3(-100.0, 0.0, 0.0);
            for (int i = 0; i < 50; i += 1)
            {
                Ind = index + i;

                // Past the end the index clamps to the last sample, so the remaining steps reread
                // that same sample.
                if (Ind < 0) Ind = 0;
                else if (Ind >= _Log.Result.List.Count) Ind = _Log.Result.List.Count - 1;

                Vector3 DataPoint = _Log.Result.List[Ind].GetTransAsVector(mDelta);
                DeltaPos = m.MultiplyPoint(DataPoint);

                // The first sample with positive x ends the search; samples at x <= 0 only update
                // Old.
                if (DeltaPos.x > 0.0)
                {
                    // Worked case: the previous sample is at x -0.002 and the current one at
                    // 0.005. Since 0.005 is not below 0.002, the previous sample's y is returned
                    // and DistanceX is 0.002.
                    if (Math.Abs(DeltaPos.x) < Math.Abs(Old.x))
                    {
                        DistanceX = Math.Abs(DeltaPos.x);
                        LastIndex = Ind;
                        return DeltaPos.y * 1000;
                    }
                    DistanceX = Math.Abs(Old.x);
                    LastIndex = Ind;
                    return Old.y * 1000;
                }
                else Old = DeltaPos;
            }
            return 0.0;
        }

        private void m_lbMin_Click(object sender, System.EventArgs e)
        {

        }

        private void m_PathError_Click(object sender, System.EventArgs e)
        {
            
        }

        /// <summary>
        /// Runs once from the constructor, after InitializeComponent. For each chart it replaces
        /// the initial chart area with one named Default, adds a Default legend and adds the named
        /// series that UpdateCharts, ClearAll and m_AmrAngles_MouseClick address. Running it again
        /// would add the series and subscribe the mouse handlers a second time.
        /// </summary>
        private void InitCharts()
        {
            // Layout is suspended while four charts are restyled and resumed at the end.
            this.SuspendLayout();
            //
            // m_PathError
            //
            m_PathError.ChartAreas.Clear();
            ChartArea chartArea1 = new ChartArea();
            Legend legend1 = new Legend();
            Series series1 = new Series();
            Series series2 = new Series();
            Title title1 = new Title();
            m_PathError.BackColor = System.Drawing.Color.WhiteSmoke;
            m_PathError.BackGradientStyle = GradientStyle.TopBottom;
            m_PathError.BackSecondaryColor = System.Drawing.Color.White;
            m_PathError.BorderlineColor = System.Drawing.Color.FromArgb(26, 59, 105);
            m_PathError.BorderlineDashStyle = ChartDashStyle.Solid;
            m_PathError.BorderlineWidth = 2;
            m_PathError.BorderSkin.SkinStyle = BorderSkinStyle.None;

            chartArea1.Area3DStyle.Inclination = 15;
            chartArea1.Area3DStyle.IsClustered = true;
            chartArea1.Area3DStyle.IsRightAngleAxes = false;
            chartArea1.Area3DStyle.Perspective = 10;
            chartArea1.Area3DStyle.Rotation = 10;
            chartArea1.Area3DStyle.WallWidth = 0;
            chartArea1.AxisX.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont | LabelAutoFitStyles.DecreaseFont | LabelAutoFitStyles.WordWrap;
            chartArea1.AxisX.LabelStyle.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold);
            chartArea1.AxisX.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartArea1.AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartArea1.AxisX.ScrollBar.LineColor = System.Drawing.Color.Black;
            chartArea1.AxisX.ScrollBar.Size = 10D;
            chartArea1.AxisY.LabelStyle.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold);
            chartArea1.AxisY.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartArea1.AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartArea1.AxisY.MajorGrid.IntervalType = DateTimeIntervalType.Auto;
            chartArea1.AxisY.ScrollBar.LineColor = System.Drawing.Color.Black;
            chartArea1.AxisY.ScrollBar.Size = 10D;
            chartArea1.BackColor = System.Drawing.Color.Gainsboro;
            chartArea1.BackGradientStyle = GradientStyle.TopBottom;
            chartArea1.BackSecondaryColor = System.Drawing.Color.White;
            chartArea1.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartArea1.BorderDashStyle = ChartDashStyle.Solid;
            // Lets the user place cursors and drag selections on both axes of the plot.
            chartArea1.CursorX.IsUserEnabled = true;
            chartArea1.CursorX.IsUserSelectionEnabled = true;
            chartArea1.CursorY.IsUserEnabled = true;
            chartArea1.CursorY.IsUserSelectionEnabled = true;
            chartArea1.Name = "Default";
            chartArea1.ShadowColor = System.Drawing.Color.Transparent;
            // The axis title matches the Motor Speed item that InitGraph puts at index 0 for this
            // chart.
            chartArea1.AxisY.Title = "Motor Speed";
            chartArea1.AxisX.Title = "";
            m_PathError.ChartAreas.Add(chartArea1);

            legend1.BackColor = System.Drawing.Color.Transparent;
            legend1.Enabled = true;
            legend1.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold);
            legend1.IsTextAutoFit = true;
            legend1.Name = "Default";
            m_PathError.Legends.Add(legend1);

            series1.BorderColor = System.Drawing.Color.FromArgb(180, 26, 59, 105);
            series1.ChartArea = "Default";
            series1.ChartType = SeriesChartType.FastLine;
            series1.Legend = "Default";
            // The series name is the key used everywhere else in this class; renaming it means
            // changing every lookup as well.
            series1.Name = "Series1";
            series1.LegendText = "Axis 1";
            series1.ToolTip = "Motor speed";
            series1.ShadowColor = System.Drawing.Color.Black;
            m_PathError.Series.Add(series1);

            series2.BorderColor = System.Drawing.Color.FromArgb(180, 26, 59, 105);
            series2.ChartArea = "Default";
            series2.ChartType = SeriesChartType.FastLine;
            series2.Legend = "Default";
            series2.Name = "Series2";
            series2.LegendText = "Axis 2";
            series2.ToolTip = "Motor speed";
            series2.ShadowColor = System.Drawing.Color.Black;
            m_PathError.Series.Add(series2);

            Series series3 = new Series();
            series3.BorderColor = System.Drawing.Color.FromArgb(180, 26, 59, 105);
            series3.ChartArea = "Default";
            series3.ChartType = SeriesChartType.FastLine;
            series3.Legend = "Default";
            series3.Name = "Series3";
            series3.LegendText = "Axis 3";
            series3.ToolTip = "Motor speed";
            series3.ShadowColor = System.Drawing.Color.Black;
            m_PathError.Series.Add(series3);

            Series series4 = new Series();
            series4.BorderColor = System.Drawing.Color.FromArgb(180, 26, 59, 105);
            series4.ChartArea = "Default";
            series4.ChartType = SeriesChartType.FastLine;
            series4.Legend = "Default";
            series4.Name = "Series4";
            series4.LegendText = "Axis 4";
            series4.ToolTip = "Motor speed";
            series4.ShadowColor = System.Drawing.Color.Black;
            m_PathError.Series.Add(series4);

            Series series5 = new Series();
            series5.BorderColor = System.Drawing.Color.FromArgb(180, 26, 59, 105);
            series5.ChartArea = "Default";
            series5.ChartType = SeriesChartType.FastLine;
            series5.Legend = "Default";
            series5.Name = "Series5";
            series5.LegendText = "Axis 5";
            series5.ToolTip = "Motor speed";
            series5.ShadowColor = System.Drawing.Color.Black;
            m_PathError.Series.Add(series5);

            Series series6 = new Series();
            series6.BorderColor = System.Drawing.Color.FromArgb(180, 26, 59, 105);
            series6.ChartArea = "Default";
            series6.ChartType = SeriesChartType.FastLine;
            series6.Legend = "Default";
            series6.Name = "Series6";
            series6.LegendText = "Axis 6";
            series6.ToolTip = "Motor speed";
            series6.ShadowColor = System.Drawing.Color.Black;
            m_PathError.Series.Add(series6);
            //
            // m_MotorTorque
            //
            m_MotorTorque.ChartAreas.Clear();
            chartArea1 = new ChartArea();
            legend1 = new Legend();
            series1 = new Series();
            series2 = new Series();
            title1 = new Title();
            m_MotorTorque.BackColor = System.Drawing.Color.WhiteSmoke;
            m_MotorTorque.BackGradientStyle = GradientStyle.TopBottom;
            m_MotorTorque.BackSecondaryColor = System.Drawing.Color.White;
            m_MotorTorque.BorderlineColor = System.Drawing.Color.FromArgb(26, 59, 105);
            m_MotorTorque.BorderlineDashStyle = ChartDashStyle.Solid;
            m_MotorTorque.BorderlineWidth = 2;
            m_MotorTorque.BorderSkin.SkinStyle = BorderSkinStyle.None;

            chartArea1.Area3DStyle.Inclination = 15;
            chartArea1.Area3DStyle.IsClustered = true;
            chartArea1.Area3DStyle.IsRightAngleAxes = false;
            chartArea1.Area3DStyle.Perspective = 10;
            chartArea1.Area3DStyle.Rotation = 10;
            chartArea1.Area3DStyle.WallWidth = 0;
            chartArea1.AxisX.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont | LabelAutoFitStyles.DecreaseFont | LabelAutoFitStyles.WordWrap;
            chartArea1.AxisX.LabelStyle.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold);
            chartArea1.AxisX.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartArea1.AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartArea1.AxisX.ScrollBar.LineColor = System.Drawing.Color.Black;
            chartArea1.AxisX.ScrollBar.Size = 10D;
            chartArea1.AxisY.LabelStyle.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold);
            chartArea1.AxisY.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartArea1.AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartArea1.AxisY.MajorGrid.IntervalType = DateTimeIntervalType.Auto;
            chartArea1.AxisY.ScrollBar.LineColor = System.Drawing.Color.Black;
            chartArea1.AxisY.ScrollBar.Size = 10D;
            chartArea1.BackColor = System.Drawing.Color.Gainsboro;
            chartArea1.BackGradientStyle = GradientStyle.TopBottom;
            chartArea1.BackSecondaryColor = System.Drawing.Color.White;
            chartArea1.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartArea1.BorderDashStyle = ChartDashStyle.Solid;
            chartArea1.CursorX.IsUserEnabled = true;
            chartArea1.CursorX.IsUserSelectionEnabled = true;
            chartArea1.CursorY.IsUserEnabled = true;
            chartArea1.CursorY.IsUserSelectionEnabled = true;
            chartArea1.Name = "Default";
            chartArea1.ShadowColor = System.Drawing.Color.Transparent;
            // This chart is selector index 1, the view a freshly loaded log opens on.
            chartArea1.AxisY.Title = "Motor Torque";
            chartArea1.AxisX.Title = "";
            m_MotorTorque.ChartAreas.Add(chartArea1);

            legend1.BackColor = System.Drawing.Color.Transparent;
            legend1.Enabled = true;
            legend1.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold);
            legend1.IsTextAutoFit = true;
            legend1.Name = "Default";
            m_MotorTorque.Legends.Add(legend1);

            series1 = new Series();
            series1.BorderColor = System.Drawing.Color.FromArgb(180, 26, 59, 105);
            series1.ChartArea = "Default";
            series1.ChartType = SeriesChartType.FastLine;
            series1.Legend = "Default";
            series1.Name = "Series1";
            series1.LegendText = "Axis 1";
            series1.ToolTip = "Motor torque";
            series1.ShadowColor = System.Drawing.Color.Black;

            m_MotorTorque.Series.Add(series1);

            series2 = new Series();
            series2.BorderColor = System.Drawing.Color.FromArgb(180, 26, 59, 105);
            series2.ChartArea = "Default";
            series2.ChartType = SeriesChartType.FastLine;
            series2.Legend = "Default";
            series2.Name = "Series2";
            series2.LegendText = "Axis 2";
            series2.ToolTip = "Motor torque";
            series2.ShadowColor = System.Drawing.Color.Black;
            m_MotorTorque.Series.Add(series2);

            series3 = new Series();
            series3.BorderColor = System.Drawing.Color.FromArgb(180, 26, 59, 105);
            series3.ChartArea = "Default";
            series3.ChartType = SeriesChartType.FastLine;
            series3.Legend = "Default";
            series3.Name = "Series3";
            series3.LegendText = "Axis 3";
            series3.ToolTip = "Motor torque";
            series3.ShadowColor = System.Drawing.Color.Black;
            m_MotorTorque.Series.Add(series3);

            series4 = new Series();
            series4.BorderColor = System.Drawing.Color.FromArgb(180, 26, 59, 105);
            series4.ChartArea = "Default";
            series4.ChartType = SeriesChartType.FastLine;
            series4.Legend = "Default";
            series4.Name = "Series4";
            series4.LegendText = "Axis 4";
            series4.ToolTip = "Motor torque";
            series4.ShadowColor = System.Drawing.Color.Black;
            m_MotorTorque.Series.Add(series4);

            series5 = new Series();
            series5.BorderColor = System.Drawing.Color.FromArgb(180, 26, 59, 105);
            series5.ChartArea = "Default";
            series5.ChartType = SeriesChartType.FastLine;
            series5.Legend = "Default";
            series5.Name = "Series5";
            series5.LegendText = "Axis 5";
            series5.ToolTip = "Motor torque";
            series5.ShadowColor = System.Drawing.Color.Black;
            m_MotorTorque.Series.Add(series5);

            series6 = new Series();
            series6.BorderColor = System.Drawing.Color.FromArgb(180, 26, 59, 105);
            series6.ChartArea = "Default";
            series6.ChartType = SeriesChartType.FastLine;
            series6.Legend = "Default";
            series6.Name = "Series6";
            series6.LegendText = "Axis 6";
            series6.ToolTip = "Motor torque";
            series6.ShadowColor = System.Drawing.Color.Black;
            m_MotorTorque.Series.Add(series6);


            //
            // m_TcpSpeed
            //
            m_TcpSpeed.ChartAreas.Clear();
            chartArea1 = new ChartArea();
            legend1 = new Legend();
            series1 = new Series();
            series2 = new Series();
            title1 = new Title();
            m_TcpSpeed.BackColor = System.Drawing.Color.WhiteSmoke;
            m_TcpSpeed.BackGradientStyle = GradientStyle.TopBottom;
            m_TcpSpeed.BackSecondaryColor = System.Drawing.Color.White;
            m_TcpSpeed.BorderlineColor = System.Drawing.Color.FromArgb(26, 59, 105);
            m_TcpSpeed.BorderlineDashStyle = ChartDashStyle.Solid;
            m_TcpSpeed.BorderlineWidth = 2;
            m_TcpSpeed.BorderSkin.SkinStyle = BorderSkinStyle.None;

            chartArea1.Area3DStyle.Inclination = 15;
            chartArea1.Area3DStyle.IsClustered = true;
            chartArea1.Area3DStyle.IsRightAngleAxes = false;
            chartArea1.Area3DStyle.Perspective = 10;
            chartArea1.Area3DStyle.Rotation = 10;
            chartArea1.Area3DStyle.WallWidth = 0;
            chartArea1.AxisX.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont | LabelAutoFitStyles.DecreaseFont | LabelAutoFitStyles.WordWrap;
            chartArea1.AxisX.LabelStyle.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold);
            chartArea1.AxisX.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartArea1.AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartArea1.AxisX.ScrollBar.LineColor = System.Drawing.Color.Black;
            chartArea1.AxisX.ScrollBar.Size = 10D;
            chartArea1.AxisY.LabelStyle.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold);
            chartArea1.AxisY.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartArea1.AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartArea1.AxisY.MajorGrid.IntervalType = DateTimeIntervalType.Auto;
            chartArea1.AxisY.ScrollBar.LineColor = System.Drawing.Color.Black;
            chartArea1.AxisY.ScrollBar.Size = 10D;
            chartArea1.BackColor = System.Drawing.Color.Gainsboro;
            chartArea1.BackGradientStyle = GradientStyle.TopBottom;
            chartArea1.BackSecondaryColor = System.Drawing.Color.White;
            chartArea1.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartArea1.BorderDashStyle = ChartDashStyle.Solid;
            chartArea1.CursorX.IsUserEnabled = true;
            chartArea1.CursorX.IsUserSelectionEnabled = true;
            chartArea1.CursorY.IsUserEnabled = true;
            chartArea1.CursorY.IsUserSelectionEnabled = true;
            chartArea1.Name = "Default";
            chartArea1.ShadowColor = System.Drawing.Color.Transparent;
            chartArea1.AxisY.Title = "Speed (mm/s)";
            chartArea1.AxisX.Title = "";
            m_TcpSpeed.ChartAreas.Add(chartArea1);

            legend1.BackColor = System.Drawing.Color.Transparent;
            legend1.Enabled = true;
            legend1.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold);
            legend1.IsTextAutoFit = true;
            legend1.Name = "Default";
            m_TcpSpeed.Legends.Add(legend1);

            series1 = new Series();
            series1.BorderColor = System.Drawing.Color.FromArgb(180, 26, 59, 105);
            series1.ChartArea = "Default";
            series1.ChartType = SeriesChartType.FastLine;
            series1.Legend = "Default";
            series1.Name = "Series1";
            series1.LegendText = "Tcp speed";
            series1.ToolTip = "Tcp Speed in object frame";
            series1.ShadowColor = System.Drawing.Color.Black;
            m_TcpSpeed.Series.Add(series1);

            series2 = new Series();
            series2.BorderColor = System.Drawing.Color.FromArgb(180, 26, 59, 105);
            series2.ChartArea = "Default";
            series2.ChartType = SeriesChartType.FastLine;
            series2.Legend = "Default";
            series2.Name = "Series2";
            series2.LegendText = "Reorient speed";
            series2.ToolTip = "Reorient speed in object frame";
            series2.ShadowColor = System.Drawing.Color.Black;
            m_TcpSpeed.Series.Add(series2);
            //
            // m_AmrAngles
            //
            m_AmrAngles.ChartAreas.Clear();
            chartArea1 = new ChartArea();
            legend1 = new Legend();
            series1 = new Series();
            series2 = new Series();
            title1 = new Title();
            m_AmrAngles.BackColor = System.Drawing.Color.WhiteSmoke;
            m_AmrAngles.BackGradientStyle = GradientStyle.TopBottom;
            m_AmrAngles.BackSecondaryColor = System.Drawing.Color.White;
            m_AmrAngles.BorderlineColor = System.Drawing.Color.FromArgb(26, 59, 105);
            m_AmrAngles.BorderlineDashStyle = ChartDashStyle.Solid;
            m_AmrAngles.BorderlineWidth = 2;
            m_AmrAngles.BorderSkin.SkinStyle = BorderSkinStyle.None;

            chartArea1.Area3DStyle.Inclination = 15;
            chartArea1.Area3DStyle.IsClustered = true;
            chartArea1.Area3DStyle.IsRightAngleAxes = false;
            chartArea1.Area3DStyle.Perspective = 10;
            chartArea1.Area3DStyle.Rotation = 10;
            chartArea1.Area3DStyle.WallWidth = 0;
            chartArea1.AxisX.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont | LabelAutoFitStyles.DecreaseFont | LabelAutoFitStyles.WordWrap;
            chartArea1.AxisX.LabelStyle.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold);
            chartArea1.AxisX.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartArea1.AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartArea1.AxisX.ScrollBar.LineColor = System.Drawing.Color.Black;
            chartArea1.AxisX.ScrollBar.Size = 10D;
            chartArea1.AxisY.LabelStyle.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold);
            chartArea1.AxisY.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartArea1.AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartArea1.AxisY.MajorGrid.IntervalType = DateTimeIntervalType.Auto;
            chartArea1.AxisY.ScrollBar.LineColor = System.Drawing.Color.Black;
            chartArea1.AxisY.ScrollBar.Size = 10D;
            chartArea1.BackColor = System.Drawing.Color.Gainsboro;
            chartArea1.BackGradientStyle = GradientStyle.TopBottom;
            chartArea1.BackSecondaryColor = System.Drawing.Color.White;
            chartArea1.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartArea1.BorderDashStyle = ChartDashStyle.Solid;
            chartArea1.CursorX.IsUserEnabled = true;
            chartArea1.CursorX.IsUserSelectionEnabled = true;
            chartArea1.CursorY.IsUserEnabled = true;
            chartArea1.CursorY.IsUserSelectionEnabled = true;
            chartArea1.Name = "Default";
            chartArea1.ShadowColor = System.Drawing.Color.Transparent;
            // Values plotted here are each angle minus its axis's mid-range value, computed in
            // UpdateCharts.
            chartArea1.AxisY.Title = "Angle (deg)";
            chartArea1.AxisX.Title = "";
            m_AmrAngles.ChartAreas.Add(chartArea1);

            legend1.BackColor = System.Drawing.Color.Transparent;
            legend1.Enabled = true;
            legend1.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold);
            legend1.IsTextAutoFit = true;
            legend1.Name = "Default";
            m_AmrAngles.Legends.Add(legend1);

            series1 = new Series();
            series1.BorderColor = System.Drawing.Color.FromArgb(180, 26, 59, 105);
            series1.ChartArea = "Default";
            series1.ChartType = SeriesChartType.FastLine;
            series1.Legend = "Default";
            series1.Name = "Series1";
            series1.LegendText = "Axis 1";
            series1.ToolTip = "Amr Angle Axis 1";
            series1.ShadowColor = System.Drawing.Color.Black;
            m_AmrAngles.Series.Add(series1);

            series2 = new Series();
            series2.BorderColor = System.Drawing.Color.FromArgb(180, 26, 59, 105);
            series2.ChartArea = "Default";
            series2.ChartType = SeriesChartType.FastLine;
            series2.Legend = "Default";
            series2.Name = "Series2";
            series2.LegendText = "Axis 2";
            series2.ToolTip = "Amr Angle Axis 2";
            series2.ShadowColor = System.Drawing.Color.Black;
            m_AmrAngles.Series.Add(series2);

            series3 = new Series();
            series3.BorderColor = System.Drawing.Color.FromArgb(180, 26, 59, 105);
            series3.ChartArea = "Default";
            series3.ChartType = SeriesChartType.FastLine;
            series3.Legend = "Default";
            series3.Name = "Series3";
            series3.LegendText = "Axis 3";
            series3.ToolTip = "Amr Angle Axis 3";
            series3.ShadowColor = System.Drawing.Color.Black;
            m_AmrAngles.Series.Add(series3);

            series4 = new Series();
            series4.BorderColor = System.Drawing.Color.FromArgb(180, 26, 59, 105);
            series4.ChartArea = "Default";
            series4.ChartType = SeriesChartType.FastLine;
            series4.Legend = "Default";
            series4.Name = "Series4";
            series4.LegendText = "Axis 4";
            series4.ToolTip = "Amr Angle Axis 4";
            series4.ShadowColor = System.Drawing.Color.Black;
            m_AmrAngles.Series.Add(series4);

            series5 = new Series();
            series5.BorderColor = System.Drawing.Color.FromArgb(180, 26, 59, 105);
            series5.ChartArea = "Default";
            series5.ChartType = SeriesChartType.FastLine;
            series5.Legend = "Default";
            series5.Name = "Series5";
            series5.LegendText = "Axis 5";
            series5.ToolTip = "Amr Angle Axis 5";
            series5.ShadowColor = System.Drawing.Color.Black;
            m_AmrAngles.Series.Add(series5);

            series6 = new Series();
            series6.BorderColor = System.Drawing.Color.FromArgb(180, 26, 59, 105);
            series6.ChartArea = "Default";
            series6.ChartType = SeriesChartType.FastLine;
            series6.Legend = "Default";
            series6.Name = "Series6";
            series6.LegendText = "Axis 6";
            series6.ToolTip = "Amr Angle Axis 6";
            series6.ShadowColor = System.Drawing.Color.Black;
            m_AmrAngles.Series.Add(series6);

            // m_MotorTorque keeps its default visibility here. The selector change in UpdateLog
            // then decides which single chart is shown.
            m_PathError.Visible = true;
            m_TcpSpeed.Visible = false;
            m_AmrAngles.Visible = false;

            // Point selection uses MouseClick because it carries the cursor coordinates that
            // HitTest needs; the Click handlers wired in InitializeComponent do nothing.
            m_PathError.MouseClick += m_PathError_MouseClick;
            m_TcpSpeed.MouseClick += m_TcpSpeed_MouseClick;
            m_AmrAngles.MouseClick += m_AmrAngles_MouseClick;
            m_MotorTorque.MouseClick += m_MotorTorque_MouseClick;

            // Resumes layout and applies the pending layout straight away.
            this.ResumeLayout(true);
        }

        /// <summary>
        /// Chart point indices match log sample indices. A click on no point, where PointIndex is
        /// -1, clears the readout instead. The selected sample is the clicked point. Logs with
        /// fewer than two samples are ignored.
        /// </summary>
        private void m_PathError_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicks before the first load are ignored.
            if (_ControlsInitiated == false) { return; }

            HitTestResult r = m_PathError.HitTest(e.X, e.Y);
            if (r.PointIndex >= 0) //else must be that we did not click an on a point
            {
                if (_Log != null && _Log.Result != null && _Log.Result.List.Count > 1)
                {
                    // Stored before DisplayNumericData and the event, since both read
                    // _SelectedDataIndex, subscribers through SelectedIndex or SelectedTime.
                    _SelectedDataIndex = r.PointIndex;
                    DisplayNumericData();
                    EventArgs e1 = new EventArgs();
                    // The null check skips raising the event when nothing is subscribed.
                    if (SelectedIndexChanged != null)
                    {
                        SelectedIndexChanged(this, e1);
                    }
                }
            }
            else
            {
                // A miss blanks the readout but keeps _SelectedDataIndex, so SelectedIndex still
                // reports the earlier selection.
                ClearNumericData();
            }
        }

        /// <summary>
        /// Same selection rule as the motor speed chart: a hit below point index 0 clears the
        /// readout, and otherwise the sample of the clicked point is selected.
        /// </summary>
        private void m_MotorTorque_MouseClick(object sender, MouseEventArgs e)
        {
            // Nothing happens before the first load.
            if (_ControlsInitiated == false) { return; }

            HitTestResult r = m_MotorTorque.HitTest(e.X, e.Y);
            if (r.PointIndex >= 0) //else must be that we did not click an on a point
            {
                if (_Log != null && _Log.Result != null && _Log.Result.List.Count > 1)
                {
                    _SelectedDataIndex = r.PointIndex;
                    // The angle and speed fields use whichever axis the arm angle chart last
                    // chose.
                    DisplayNumericData();
                    EventArgs e1 = new EventArgs();
                    if (SelectedIndexChanged != null)
                    {
                        SelectedIndexChanged(this, e1);
                    }
                }
            }
            else
            {
                // A miss leaves the stored selection as it was.
                ClearNumericData();
            }
        }

        /// <summary>
        /// Wired to Click in InitializeComponent. Selection on this chart goes through
        /// m_MotorTorque_MouseClick.
        /// </summary>
        private void m_MotorTorque_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Follows the same steps as the other chart handlers. Clicks before loading are ignored
        /// and a miss blanks the readout. A hit on a log with at least two samples stores the
        /// index, refreshes the readout and raises SelectedIndexChanged. Either of the two series
        /// selects the same sample, because both hold one point per sample.
        /// </summary>
        private void m_TcpSpeed_MouseClick(object sender, MouseEventArgs e)
        {
            if (_ControlsInitiated == false) { return; }

            HitTestResult r = m_TcpSpeed.HitTest(e.X, e.Y);
            if (r.PointIndex >= 0) //else must be that we did not click an on a point
            {
                if (_Log != null && _Log.Result != null && _Log.Result.List.Count > 1)
                {
                    _SelectedDataIndex = r.PointIndex;
                    DisplayNumericData();
                    EventArgs e1 = new EventArgs();
                    if (SelectedIndexChanged != null)
                    {
                        SelectedIndexChanged(this, e1);
                    }
                }
            }
            else
            {
                ClearNumericData();
            }
        }

        /// <summary>
        /// Works like the other chart handlers, except that the clicked series also picks the axis
        /// shown in the readout. SeriesN sets axis N and the m_SelectedAxis label before the
        /// readout is refreshed. A series name outside Series1 to Series6 leaves the earlier axis
        /// in place.
        /// </summary>
        private void m_AmrAngles_MouseClick(object sender, MouseEventArgs e)
        {
            if (_ControlsInitiated == false) { return; }

            HitTestResult r = m_AmrAngles.HitTest(e.X, e.Y);
            if (r.PointIndex >= 0) //else must be that we did not click an on a point
            {
                if (_Log != null && _Log.Result != null && _Log.Result.List.Count > 1)
                {
                    _SelectedDataIndex = r.PointIndex;
                    switch (r.Series.Name)
                    {
                        case "Series1":
                            {
                                m_SelectedAxis.Text = "1";
                                _SelectedAxisNumber = 1;
                                break;
                            }
                        case "Series2":
                            {
                                m_SelectedAxis.Text = "2";
                                _SelectedAxisNumber = 2;
                                break;
                            }
                        case "Series3":
                            {
                                m_SelectedAxis.Text = "3";
                                _SelectedAxisNumber = 3;
                                break;
                            }
                        case "Series4":
                            {
                                m_SelectedAxis.Text = "4";
                                _SelectedAxisNumber = 4;
                                break;
                            }
                        case "Series5":
                            {
                                m_SelectedAxis.Text = "5";
                                _SelectedAxisNumber = 5;
                                break;
                            }
                        case "Series6":
                            {
                                m_SelectedAxis.Text = "6";
                                _SelectedAxisNumber = 6;
                                break;
                            }
                    }
                    // Runs after the axis switch, so the angle and speed fields describe the
                    // series that was clicked.
                    DisplayNumericData();
                    EventArgs e1 = new EventArgs();
                    if (SelectedIndexChanged != null)
                    {
                        SelectedIndexChanged(this, e1);
                    }
                }
            }
            else
            {
                // The axis choice and m_SelectedAxis stay as they were after a miss.
                ClearNumericData();
            }
        }
        /// <summary>
        /// Fills the readout from the sample at _SelectedDataIndex. Time gets three decimals,
        /// distance and speed are rounded to whole numbers, and the selected axis's angle and
        /// averaged speed get one decimal each. A loaded log with the index in range is required;
        /// the click handlers check the log before storing an index.
        /// </summary>
        private void DisplayNumericData()
        {
            m_Index.Text = _SelectedDataIndex.ToString();
            m_Time.Text = _Log.Result.List[_SelectedDataIndex].Time.ToString("0.000");
            m_Distance.Text = _Log.Result.List[_SelectedDataIndex].Distance.ToString("0");
            m_Speed.Text = _Log.Result.List[_SelectedDataIndex].Speed.ToString("0");
            // An axis number outside 1 to 6 leaves the angle and speed labels unchanged.
            switch (_SelectedAxisNumber)
            {
                case 1:
                    {
                        // This label shows the raw logged angle, not the mid-range offset plotted
                        // on the arm angle chart.
                        m_AxisAngle.Text = _Log.Result.List[_SelectedDataIndex].ArmAngle.rax_1.ToString("0.0");
                        // GetArmSpeedAverage takes the sample index and the 1-based axis number.
                        m_AxisSpeed.Text = _Log.Result.GetArmSpeedAverage(_SelectedDataIndex, 1).ToString("0.0");
                        break;
                    }
                case 2:
                    {
                        m_AxisAngle.Text = _Log.Result.List[_SelectedDataIndex].ArmAngle.rax_2.ToString("0.0");
                        m_AxisSpeed.Text = _Log.Result.GetArmSpeedAverage(_SelectedDataIndex, 2).ToString("0.0");
                        break;
                    }
                case 3:
                    {
                        m_AxisAngle.Text = _Log.Result.List[_SelectedDataIndex].ArmAngle.rax_3.ToString("0.0");
                        m_AxisSpeed.Text = _Log.Result.GetArmSpeedAverage(_SelectedDataIndex, 3).ToString("0.0");
                        break;
                    }
                case 4:
                    {
                        m_AxisAngle.Text = _Log.Result.List[_SelectedDataIndex].ArmAngle.rax_4.ToString("0.0");
                        m_AxisSpeed.Text = _Log.Result.GetArmSpeedAverage(_SelectedDataIndex, 4).ToString("0.0");
                        break;
                    }
                case 5:
                    {
                        m_AxisAngle.Text = _Log.Result.List[_SelectedDataIndex].ArmAngle.rax_5.ToString("0.0");
                        m_AxisSpeed.Text = _Log.Result.GetArmSpeedAverage(_SelectedDataIndex, 5).ToString("0.0");
                        break;
                    }
                case 6:
                    {
                        m_AxisAngle.Text = _Log.Result.List[_SelectedDataIndex].ArmAngle.rax_6.ToString("0.0");
                        m_AxisSpeed.Text = _Log.Result.GetArmSpeedAverage(_SelectedDataIndex, 6).ToString("0.0");
                        break;
                    }
            }

        }
        /// <summary>
        /// Blanks the per-sample readout, including the path error Y and Z labels. m_SelectedAxis
        /// keeps its text, so the chosen axis survives a miss or a reload.
        /// </summary>
        private void ClearNumericData()
        {
            m_Index.Text = "";
            m_Time.Text = "";
            m_Distance.Text = "";
            m_Speed.Text = "";
            m_PathError_Y.Text = "";
            m_PathError_Z.Text = "";
            m_AxisAngle.Text = "";
            m_AxisSpeed.Text = "";
        }
        /// <summary>
        /// Wired to Click of the m_Distance label.
        /// </summary>
        private void m_Distance_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when it was created. base.Dispose then releases the
            // child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea6 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea7 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea8 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea9 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            this.m_ShowInGraph = new System.Windows.Forms.ComboBox();
            this.m_ProgSpeed = new System.Windows.Forms.Label();
            this.m_lbProgSpeed = new System.Windows.Forms.Label();
            this.m_lbTotalTime = new System.Windows.Forms.Label();
            this.m_TotalTime = new System.Windows.Forms.Label();
            this.m_lbDistance = new System.Windows.Forms.Label();
            this.m_Distance = new System.Windows.Forms.Label();
            this.m_Time = new System.Windows.Forms.Label();
            this.m_lbTotTime = new System.Windows.Forms.Label();
            this.m_PathError = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.m_AmrAngles = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.m_TcpSpeed = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.m_Index = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_Speed = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.m_PathError_Y = new System.Windows.Forms.Label();
            this.m_PathError_Z = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.m_SelectedAxis = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.m_AxisAngle = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.m_AxisSpeed = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.m_MotorTorque = new System.Windows.Forms.DataVisualization.Charting.Chart();
            ((System.ComponentModel.ISupportInitialize)(this.m_PathError)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_AmrAngles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_TcpSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_MotorTorque)).BeginInit();
            this.SuspendLayout();
            // 
            // m_ShowInGraph
            // 
            this.m_ShowInGraph.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ShowInGraph.FormattingEnabled = true;
            this.m_ShowInGraph.Location = new System.Drawing.Point(3, 12);
            this.m_ShowInGraph.Name = "m_ShowInGraph";
            this.m_ShowInGraph.Size = new System.Drawing.Size(149, 21);
            this.m_ShowInGraph.TabIndex = 13;
            this.m_ShowInGraph.SelectedIndexChanged += new System.EventHandler(this.m_ShowInGraph_SelectedIndexChanged);
            // 
            // m_ProgSpeed
            // 
            this.m_ProgSpeed.BackColor = System.Drawing.SystemColors.Window;
            this.m_ProgSpeed.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_ProgSpeed.Location = new System.Drawing.Point(772, 17);
            this.m_ProgSpeed.Name = "m_ProgSpeed";
            this.m_ProgSpeed.Size = new System.Drawing.Size(44, 21);
            this.m_ProgSpeed.TabIndex = 43;
            this.m_ProgSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lbProgSpeed
            // 
            this.m_lbProgSpeed.AutoSize = true;
            this.m_lbProgSpeed.Location = new System.Drawing.Point(769, 0);
            this.m_lbProgSpeed.Name = "m_lbProgSpeed";
            this.m_lbProgSpeed.Size = new System.Drawing.Size(63, 13);
            this.m_lbProgSpeed.TabIndex = 42;
            this.m_lbProgSpeed.Text = "Prog Speed";
            // 
            // m_lbTotalTime
            // 
            this.m_lbTotalTime.AutoSize = true;
            this.m_lbTotalTime.Location = new System.Drawing.Point(713, 0);
            this.m_lbTotalTime.Name = "m_lbTotalTime";
            this.m_lbTotalTime.Size = new System.Drawing.Size(57, 13);
            this.m_lbTotalTime.TabIndex = 41;
            this.m_lbTotalTime.Text = "Total Time";
            // 
            // m_TotalTime
            // 
            this.m_TotalTime.BackColor = System.Drawing.SystemColors.Window;
            this.m_TotalTime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_TotalTime.Location = new System.Drawing.Point(716, 17);
            this.m_TotalTime.Name = "m_TotalTime";
            this.m_TotalTime.Size = new System.Drawing.Size(44, 21);
            this.m_TotalTime.TabIndex = 40;
            this.m_TotalTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_lbDistance
            // 
            this.m_lbDistance.AutoSize = true;
            this.m_lbDistance.Location = new System.Drawing.Point(255, 0);
            this.m_lbDistance.Name = "m_lbDistance";
            this.m_lbDistance.Size = new System.Drawing.Size(49, 13);
            this.m_lbDistance.TabIndex = 39;
            this.m_lbDistance.Text = "Distance";
            // 
            // m_Distance
            // 
            this.m_Distance.BackColor = System.Drawing.SystemColors.Window;
            this.m_Distance.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_Distance.Location = new System.Drawing.Point(258, 17);
            this.m_Distance.Name = "m_Distance";
            this.m_Distance.Size = new System.Drawing.Size(44, 21);
            this.m_Distance.TabIndex = 38;
            this.m_Distance.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_Distance.Click += new System.EventHandler(this.m_Distance_Click);
            // 
            // m_Time
            // 
            this.m_Time.BackColor = System.Drawing.SystemColors.Window;
            this.m_Time.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_Time.Location = new System.Drawing.Point(208, 17);
            this.m_Time.Name = "m_Time";
            this.m_Time.Size = new System.Drawing.Size(44, 21);
            this.m_Time.TabIndex = 35;
            this.m_Time.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_lbTotTime
            // 
            this.m_lbTotTime.AutoSize = true;
            this.m_lbTotTime.Location = new System.Drawing.Point(211, 0);
            this.m_lbTotTime.Name = "m_lbTotTime";
            this.m_lbTotTime.Size = new System.Drawing.Size(30, 13);
            this.m_lbTotTime.TabIndex = 34;
            this.m_lbTotTime.Text = "Time";
            // 
            // m_PathError
            // 
            this.m_PathError.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            chartArea6.Name = "ChartArea1";
            this.m_PathError.ChartAreas.Add(chartArea6);
            this.m_PathError.Location = new System.Drawing.Point(0, 40);
            this.m_PathError.Name = "m_PathError";
            this.m_PathError.Size = new System.Drawing.Size(875, 147);
            this.m_PathError.TabIndex = 52;
            this.m_PathError.Click += new System.EventHandler(this.m_PathError_Click);
            // 
            // m_AmrAngles
            // 
            this.m_AmrAngles.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            chartArea7.Name = "ChartArea1";
            this.m_AmrAngles.ChartAreas.Add(chartArea7);
            this.m_AmrAngles.Location = new System.Drawing.Point(0, 40);
            this.m_AmrAngles.Name = "m_AmrAngles";
            this.m_AmrAngles.Size = new System.Drawing.Size(875, 147);
            this.m_AmrAngles.TabIndex = 53;
            // 
            // m_TcpSpeed
            // 
            this.m_TcpSpeed.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            chartArea8.Name = "ChartArea1";
            this.m_TcpSpeed.ChartAreas.Add(chartArea8);
            this.m_TcpSpeed.Location = new System.Drawing.Point(0, 40);
            this.m_TcpSpeed.Name = "m_TcpSpeed";
            this.m_TcpSpeed.Size = new System.Drawing.Size(875, 147);
            this.m_TcpSpeed.TabIndex = 54;
            // 
            // m_Index
            // 
            this.m_Index.BackColor = System.Drawing.SystemColors.Window;
            this.m_Index.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_Index.Location = new System.Drawing.Point(158, 17);
            this.m_Index.Name = "m_Index";
            this.m_Index.Size = new System.Drawing.Size(44, 21);
            this.m_Index.TabIndex = 55;
            this.m_Index.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(158, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(33, 13);
            this.label2.TabIndex = 56;
            this.label2.Text = "Index";
            // 
            // m_Speed
            // 
            this.m_Speed.BackColor = System.Drawing.SystemColors.Window;
            this.m_Speed.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_Speed.Location = new System.Drawing.Point(308, 17);
            this.m_Speed.Name = "m_Speed";
            this.m_Speed.Size = new System.Drawing.Size(44, 21);
            this.m_Speed.TabIndex = 57;
            this.m_Speed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(310, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 58;
            this.label1.Text = "Speed";
            // 
            // m_PathError_Y
            // 
            this.m_PathError_Y.BackColor = System.Drawing.SystemColors.Window;
            this.m_PathError_Y.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_PathError_Y.Location = new System.Drawing.Point(358, 17);
            this.m_PathError_Y.Name = "m_PathError_Y";
            this.m_PathError_Y.Size = new System.Drawing.Size(44, 21);
            this.m_PathError_Y.TabIndex = 59;
            this.m_PathError_Y.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_PathError_Z
            // 
            this.m_PathError_Z.BackColor = System.Drawing.SystemColors.Window;
            this.m_PathError_Z.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_PathError_Z.Location = new System.Drawing.Point(408, 17);
            this.m_PathError_Z.Name = "m_PathError_Z";
            this.m_PathError_Z.Size = new System.Drawing.Size(44, 21);
            this.m_PathError_Z.TabIndex = 60;
            this.m_PathError_Z.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(355, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 13);
            this.label3.TabIndex = 61;
            this.label3.Text = "Path Error Y, Z";
            // 
            // m_SelectedAxis
            // 
            this.m_SelectedAxis.BackColor = System.Drawing.SystemColors.Window;
            this.m_SelectedAxis.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_SelectedAxis.Location = new System.Drawing.Point(458, 17);
            this.m_SelectedAxis.Name = "m_SelectedAxis";
            this.m_SelectedAxis.Size = new System.Drawing.Size(44, 21);
            this.m_SelectedAxis.TabIndex = 62;
            this.m_SelectedAxis.Text = "1";
            this.m_SelectedAxis.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(466, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(26, 13);
            this.label4.TabIndex = 63;
            this.label4.Text = "Axis";
            // 
            // m_AxisAngle
            // 
            this.m_AxisAngle.BackColor = System.Drawing.SystemColors.Window;
            this.m_AxisAngle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_AxisAngle.Location = new System.Drawing.Point(508, 17);
            this.m_AxisAngle.Name = "m_AxisAngle";
            this.m_AxisAngle.Size = new System.Drawing.Size(44, 21);
            this.m_AxisAngle.TabIndex = 64;
            this.m_AxisAngle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(516, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(34, 13);
            this.label6.TabIndex = 65;
            this.label6.Text = "Angle";
            // 
            // m_AxisSpeed
            // 
            this.m_AxisSpeed.BackColor = System.Drawing.SystemColors.Window;
            this.m_AxisSpeed.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_AxisSpeed.Location = new System.Drawing.Point(558, 17);
            this.m_AxisSpeed.Name = "m_AxisSpeed";
            this.m_AxisSpeed.Size = new System.Drawing.Size(44, 21);
            this.m_AxisSpeed.TabIndex = 66;
            this.m_AxisSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(556, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(68, 13);
            this.label8.TabIndex = 67;
            this.label8.Text = "Angle Speed";
            // 
            // m_MotorTorque
            // 
            this.m_MotorTorque.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            chartArea9.Name = "ChartArea1";
            this.m_MotorTorque.ChartAreas.Add(chartArea9);
            this.m_MotorTorque.Location = new System.Drawing.Point(0, 39);
            this.m_MotorTorque.Name = "m_MotorTorque";
            this.m_MotorTorque.Size = new System.Drawing.Size(875, 147);
            this.m_MotorTorque.TabIndex = 68;
            this.m_MotorTorque.Click += new System.EventHandler(this.m_MotorTorque_Click);
            // 
            // ucGraphTool
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_MotorTorque);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.m_AxisSpeed);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.m_AxisAngle);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.m_SelectedAxis);
            this.Controls.Add(this.m_PathError_Z);
            this.Controls.Add(this.m_PathError_Y);
            this.Controls.Add(this.m_Speed);
            this.Controls.Add(this.m_Index);
            this.Controls.Add(this.m_Distance);
            this.Controls.Add(this.m_Time);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_TcpSpeed);
            this.Controls.Add(this.m_AmrAngles);
            this.Controls.Add(this.m_PathError);
            this.Controls.Add(this.m_ProgSpeed);
            this.Controls.Add(this.m_lbProgSpeed);
            this.Controls.Add(this.m_lbTotalTime);
            this.Controls.Add(this.m_TotalTime);
            this.Controls.Add(this.m_lbDistance);
            this.Controls.Add(this.m_lbTotTime);
            this.Controls.Add(this.m_ShowInGraph);
            this.Name = "ucGraphTool";
            this.Size = new System.Drawing.Size(875, 190);
            this.Load += new System.EventHandler(this.ucGraphTool_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_PathError)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_AmrAngles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_TcpSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_MotorTorque)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Chart selector. InitGraph sets its item order and m_ShowInGraph_SelectedIndexChanged
        /// reads it.
        /// </summary>
        private ComboBox m_ShowInGraph;
        /// <summary>
        /// Shows the log's CutSpeed to one decimal; blanked by ClearAll.
        /// </summary>
        private Label m_ProgSpeed;
        private Label m_lbProgSpeed;
        private Label m_lbTotalTime;
        /// <summary>
        /// Shows the result's TotalTime to two decimals; blanked by ClearAll.
        /// </summary>
        private Label m_TotalTime;
        private Label m_lbDistance;
        /// <summary>
        /// Shows the selected sample's logged Distance rounded to a whole number.
        /// </summary>
        private Label m_Distance;
        /// <summary>
        /// Shows the selected sample's time to three decimals.
        /// </summary>
        private Label m_Time;
        private Label m_lbTotTime;
        #endregion
        /// <summary>
        /// Holds the six motor speed series and is the chart for selector index 0.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart m_PathError;
        /// <summary>
        /// Holds the six arm angle series and is the chart for any selector index above 2.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart m_AmrAngles;
        /// <summary>
        /// Holds the Tcp speed and reorient speed series; selector index 2.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart m_TcpSpeed;
        /// <summary>
        /// Shows _SelectedDataIndex as text.
        /// </summary>
        private Label m_Index;
        private Label label2;
        /// <summary>
        /// Shows the selected sample's Speed rounded to a whole number.
        /// </summary>
        private Label m_Speed;
        private Label label1;
        private Label m_PathError_Y;
        private Label m_PathError_Z;
        private Label label3;
        /// <summary>
        /// Shows the axis number picked on the arm angle chart; its initial text "1" matches
        /// _SelectedAxisNumber.
        /// </summary>
        private Label m_SelectedAxis;
        private Label label4;
        /// <summary>
        /// Shows the selected axis's logged angle to one decimal.
        /// </summary>
        private Label m_AxisAngle;
        private Label label6;
        /// <summary>
        /// Shows the averaged speed of the selected axis to one decimal.
        /// </summary>
        private Label m_AxisSpeed;
        private Label label8;
        /// <summary>
        /// Holds the six motor torque series; selector index 1, which is the view UpdateLog opens
        /// on.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart m_MotorTorque;
    }
}
