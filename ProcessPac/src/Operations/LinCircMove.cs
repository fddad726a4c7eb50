/*
 * Steps a robot tool in a RobotStudio station along one linear or circular path segment by
 * interpolating world-space frames and solving inverse kinematics for each step. The constructor
 * calls AddToSegmentList to build the start frame and one CKT_IPOMatrix for the segment, then
 * clamps the step count. It keeps that count in step with a JointMove that drives external axes.
 * Callers then call MoveToIndex with step indices from 0 to IpmCount - 1, which set the robot's
 * joints. When a circular segment is built from end to start, a flag makes MoveToIndex mirror the
 * index, so callers always count from Start.
 */
using System;
using QualeLia.AdditionalTools;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using System.Threading.Tasks;
using ABB.Robotics.Math;

namespace ProcessPac.Operations
{
    public class LinCircMove
    {
        /// <summary>
        /// Typed read-only list of CKT_IPOMatrix objects; only LinCircMove can add to it or clear
        /// it.
        /// </summary>
        private class CMM_SegmentList : System.Collections.ReadOnlyCollectionBase
        {
            internal CMM_SegmentList()
            {
                InnerList.Clear();
            }

            public CKT_IPOMatrix this[int index]
            {
                get { return ((CKT_IPOMatrix)InnerList[index]); }
            }

            internal void Add(CKT_IPOMatrix obj)
            {
                InnerList.Add(obj);
            }

            internal void Clear()
            {
                InnerList.Clear();
            }
        }


        private PathSegment _Segment;
        private CMM_SegmentList _SegList1;
        
        private CKT_IPOMatrix _Ipm;
        private CKT_KinSolver _Invkin;
        private RsTask _Task;
        private double _MaxDistPos;
        private double _MaxDistOri;
        private int _IpmCount;
        private int _Index;
        private JointMove _ExtAxes;
        private Mechanism _Mechanism;
        private bool _FirstSegReversedFlag;

        public bool ValidSegment = true;
        public string ErrorMessage = string.Empty;


        /// <summary>
        /// ValidSegment stays false unless AddToSegmentList succeeds, and _Ipm and _Invkin are set
        /// only in that case. The step count is raised to at least 5 and then cut to
        /// MaxLinIncrements, so the upper limit wins: with MaxLinIncrements 3 the count ends at 3.
        /// The external-axis JointMove gets the same count, so one index addresses the same step
        /// for both.
        /// </summary>
        public LinCircMove(PathSegment Segment, double MaxDistPos, double MaxDistOri, int MaxLinIncrements, int MaxJointIncrements)
        {
            _MaxDistPos = MaxDistPos;
            _MaxDistOri = MaxDistOri;
            ValidSegment = false;
            ErrorMessage = string.Empty;
            _Task = ProcessPac.ObjectLogic.LgTask.GetRsTask(Segment.Start.PathProcedure);
            _Mechanism = _Task.Mechanism;
            _ExtAxes = new JointMove(Segment, MaxDistOri, true, MaxJointIncrements);

            _Segment = Segment;
             _SegList1 = new CMM_SegmentList();
            if (AddToSegmentList(_Task, _Segment, _MaxDistPos, _MaxDistOri, ref _SegList1))
            {
                ValidSegment = true;
                _Invkin = new CKT_KinSolver(_Task.Mechanism);
                _Ipm = _SegList1[0];
                if (_Ipm.Count < 5)
                {
                    _Ipm.Count = 5;
                }
                if (_Ipm.Count > MaxLinIncrements)
                {
                    _Ipm.Count = MaxLinIncrements;
                }
                _IpmCount = _Ipm.Count;
                _Index = 0;
                _ExtAxes.Count = _IpmCount;
            }
        }

        public int IpmCount
        {
            get { return _IpmCount; }
            // Writes through to the active interpolation matrix so later ExecuteStep lookups use
            // the new step count; needs a valid segment, since _Ipm is only set then.
            set
            {
                _IpmCount = value;
                _Ipm.Count = _IpmCount;
            }
        }

        public int AtIndex
        {
            get { return _Index; }
        }

        public bool AtCircPoint
        {
            // True only for circular segments at the step halfway through the count, using integer
            // division: with 10 steps that is index 5, and with 9 steps index 4.
            get
            {
                if (_Segment.Circ != null)
                {
                    if (_Index == (_IpmCount / 2))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// The external axes move first, and if they fail the robot is not touched. With Recalc the
        /// segment frames are rebuilt from the current station state while the existing step count
        /// is kept, so indices stay valid. The interpolated frame for the step goes through inverse
        /// kinematics seeded with the robot's current joints. Joints and _Index change only on a
        /// result within limits. Any exception returns false.
        /// </summary>
        public async Task<bool> MoveToIndex(int Index, bool Recalc)
        {
            if (_ExtAxes.HasActiveExtAxMechUnits && !_ExtAxes.JumpToIndex(Index))
            {
                return false;
            }

            if (Recalc)
            {
                if (AddToSegmentList(_Task, _Segment, _MaxDistPos, _MaxDistOri, ref _SegList1))
                {
                    _Invkin = new CKT_KinSolver(_Task.Mechanism);
                    _Ipm = _SegList1[0];
                    _Ipm.Count = _IpmCount;
                }
                else
                {
                    return false;
                }
            }

            try
            {
                RsToolData TestTool = _Segment.To.Tool;
                // Mirrors the index when the circular path was built from end to start: with 10
                // steps, Index 0 reads step 9 and Index 9 reads step 0.
                int IdxLookup = _FirstSegReversedFlag ? _IpmCount - Index - 1 : Index;

                CKT_KinResult KinResults = await _Invkin.KinInverseAsync(TestTool, _Invkin.ParentMechanismRobot.GetJointValues(), _Ipm.ExecuteStep(IdxLookup));
                // A null result leaves the joints and _Index unchanged and still returns true.
                if (KinResults != null)
                {
                    if (KinResults.OutsideLimits)
                    {
                        ErrorMessage = _Invkin.ParentMechanismRobot.Name + " " + ResManager.GetString("MSG_OutsideJointLimits");
                        return false;
                    }
                    _Invkin.ParentMechanismRobot.SetJointValues(KinResults.Joints, false);
                    _Index = Index;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the world frame of the segment's start, then one interpolation matrix from it
        /// through the optional circ point to the To point. It returns false only when forward
        /// kinematics on a start joint target fails. It also resets _FirstSegReversedFlag before
        /// deciding again whether the circle runs backwards.
        /// </summary>
        private bool AddToSegmentList(RsTask Task, PathSegment Segment, double MaxDistPos, double MaxDistOri, ref CMM_SegmentList seglist)
        {
            seglist.Clear();
            _FirstSegReversedFlag = false;
            Matrix4 SrcWorldCoor;
            ForwardKinematicsResult fkr = default;

            // With a joint target, the start frame is the mechanism's world transform times the
            // forward-kinematics flange frame, times the To tool's frame.
            if (Segment.Start.HasJointTarget)
            {
                RobotAxisValues rAV = Segment.Start.JointTarget.GetRobotAxes(true);
                double[] jointValues = rAV.GetAxisValues();
                Matrix4 currV_sgp0 = Task.Mechanism.CalculateForwardKinematics(jointValues, out fkr);

                Matrix4 mV_MD1 = Task.Mechanism.Transform.GlobalMatrix;
                if (fkr == ForwardKinematicsResult.Success)
                {
                    Matrix4 v_MD1_coor = mV_MD1.Multiply(currV_sgp0);
                    Matrix4 mV_T1 = Segment.To.Tool.Frame.Matrix;
                    SrcWorldCoor = v_MD1_coor.Multiply(mV_T1);
                }
                else
                {
                    return false;
                }
            }
            else // Related with HoleHold mode.. for the start position.
            {
                // Start tool robot-held but To tool not: the To tool's global frame is expressed
                // relative to the To target's object frame and then re-placed in that work
                // object's user and object frames.
                if (Segment.Start.Tool.RobotHold && !Segment.To.Tool.RobotHold)
                {
                    Matrix4 MatToTarget = Segment.To.LgTarget.Target.WorkObject.ObjectFrame.GlobalMatrix.Inverse();
                    Matrix4 MatToOffsetPos = MatToTarget.Multiply(Segment.To.Tool.Frame.GlobalMatrix);
                    SrcWorldCoor = Segment.To.LgTarget.Target.WorkObject.UserFrame.Matrix * Segment.To.LgTarget.Target.WorkObject.ObjectFrame.Matrix * MatToOffsetPos;
                }
                else if (Segment.Start.Tool.RobotHold)
                {
                    // Both start branches without a joint target compose the user frame, the
                    // object frame and the target's local matrix, unless the start tool is
                    // robot-held, which takes the target's global matrix directly.
                    SrcWorldCoor = Segment.Start.LgTarget.Target.Transform.GlobalMatrix;
                }
                else
                {
                    SrcWorldCoor = Segment.Start.LgTarget.Target.WorkObject.UserFrame.Matrix * Segment.Start.LgTarget.Target.WorkObject.ObjectFrame.Matrix * Segment.Start.LgTarget.Target.Transform.Matrix;
                }
            }

            // A robot-held To tool uses the targets' global matrices and the interpolation
            // constructors that take no tools; otherwise targets are built from their work-object
            // frames and both tools are passed so the interpolation can account for the tool
            // change.
            if (Segment.To.Tool.RobotHold)
            {
                if (Segment.IsCircular)
                {
                    Matrix4 CircWorldCoor = Segment.Circ.LgTarget.Target.Transform.GlobalMatrix;
                    Matrix4 TargWorldCoor = Segment.To.LgTarget.Target.Transform.GlobalMatrix;
                    CKT_IPOMatrix ipowc = new CKT_IPOMatrix(SrcWorldCoor, CircWorldCoor, TargWorldCoor, MaxDistPos, MaxDistOri);
                    if (seglist.Count == 0)
                    {
                        // If the circle's orientations flip, the matrix is rebuilt from To to
                        // Start and the flag tells MoveToIndex to read it backwards.
                        bool bReversed = NeedReverseDirection(ipowc);
                        if (bReversed)
                        {
                            _FirstSegReversedFlag = bReversed;
                            ipowc = new CKT_IPOMatrix(TargWorldCoor, CircWorldCoor, SrcWorldCoor, MaxDistPos, MaxDistOri);
                        }
                    }

                    seglist.Add(ipowc);
                }
                else
                {
                    CKT_IPOMatrix ipomlin;
                    Matrix4 MatrixTo;
                    MatrixTo = Segment.To.LgTarget.Target.Transform.GlobalMatrix;
                    ipomlin = new CKT_IPOMatrix(SrcWorldCoor, MatrixTo, MaxDistPos, MaxDistOri);
                    seglist.Add(ipomlin);
                }
            }
            else
            {
                if (Segment.IsCircular)
                {
                    Matrix4 CircWorldCoor = Segment.Circ.LgTarget.Target.WorkObject.UserFrame.Matrix * Segment.Circ.LgTarget.Target.WorkObject.ObjectFrame.Matrix * Segment.Circ.LgTarget.Target.Transform.Matrix;
                    Matrix4 TargWorldCoor = Segment.To.LgTarget.Target.WorkObject.UserFrame.Matrix * Segment.To.LgTarget.Target.WorkObject.ObjectFrame.Matrix * Segment.To.LgTarget.Target.Transform.Matrix;

                    CKT_IPOMatrix ipowc = new CKT_IPOMatrix(Segment.Start.Tool, Segment.To.Tool, SrcWorldCoor, CircWorldCoor, TargWorldCoor, MaxDistPos, MaxDistOri);
                    if (seglist.Count == 0)
                    {
                        bool bReversed = NeedReverseDirection(ipowc);
                        if (bReversed)
                        {
                            _FirstSegReversedFlag = bReversed;
                            ipowc = new CKT_IPOMatrix(Segment.To.Tool, Segment.Start.Tool, TargWorldCoor, CircWorldCoor, SrcWorldCoor, MaxDistPos, MaxDistOri);
                        }
                    }

                    seglist.Add(ipowc);
                }
                else
                {
                    CKT_IPOMatrix ipomlin;
                    Matrix4 MatrixTo;
                    MatrixTo = Segment.To.LgTarget.Target.WorkObject.UserFrame.Matrix * Segment.To.LgTarget.Target.WorkObject.ObjectFrame.Matrix * Segment.To.LgTarget.Target.Transform.Matrix;
                    ipomlin = new CKT_IPOMatrix(Segment.Start.Tool, Segment.To.Tool, SrcWorldCoor, MatrixTo, MaxDistPos, MaxDistOri);
                    seglist.Add(ipomlin);

                }
            }
            return true;
        }

        /// <summary>
        /// Returns true when any of the start or end orientations has a negative quaternion dot
        /// product with either middle step. Matrices with 2 or fewer steps are never reversed. An
        /// exception is logged and reported as no reversal.
        /// </summary>
        private bool NeedReverseDirection(CKT_IPOMatrix ipom)
        {
            if (ipom == null || ipom.Count <= 2)
            {
                return false;
            }

            bool bNeedRev = false;
            try
            {
                // This function will find out if the direction of the circ movement needs to be reversed...
                // If the roation from from a middle point to start point is > 180 deg, the direction will be reversed.
                int mappedIdx_Mid1 = (ipom.Count - 1) / 2;  // Find the middle point
                // Both middle indices match for an odd count and differ for an even one: 7 steps
                // give 3 and 3, while 8 steps give 3 and 4.
                int mappedIdx_Mid2 = ipom.Count / 2;    // Find the middle point (for EVEN num)
                Matrix4 mapMidVal1 = ipom.ExecuteStep(mappedIdx_Mid1);
                Matrix4 mapMidVal2 = ipom.ExecuteStep(mappedIdx_Mid2);

                Matrix4 mapStartVal = ipom.ExecuteStep(0);
                Matrix4 mapEndVal = ipom.ExecuteStep(ipom.Count - 1);

                double dDotProduct1_Start = mapStartVal.Quaternion.Dot(mapMidVal1.Quaternion);
                double dDotProduct1_End = mapEndVal.Quaternion.Dot(mapMidVal1.Quaternion);

                double dDotProduct2_Start = mapStartVal.Quaternion.Dot(mapMidVal2.Quaternion);
                double dDotProduct2_End = mapEndVal.Quaternion.Dot(mapMidVal2.Quaternion);

                bNeedRev = dDotProduct1_Start < 0 || dDotProduct1_End < 0 || dDotProduct2_Start < 0 || dDotProduct2_End < 0;
            }
            catch (Exception e)
            {
                MainClass.OutputLog("Exception occured: ", e.Message);
            }

            return bNeedRev;
        }
    }
}
