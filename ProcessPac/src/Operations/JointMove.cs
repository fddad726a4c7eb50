/*
 * Interpolates a joint-space move between the start and end items of a path segment and steps the
 * station to any position along it. A constructor reads robot and external axis values at both
 * ends, derives a step count from the largest single-axis change divided by the caller's per-step
 * limit, and precomputes per-axis increments. JumpToIndex then sets active positioners, tracks
 * and, unless only external axes move, the robot arm to start plus Index increments. The active
 * positioner and track units are collected once at construction and reused by every later step.
 * DataValid becomes true only after the increments exist.
 */
using System;

using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio;

using ProcessPac.ppUserControls;
using ProcessPac.ObjectLogic;

namespace ProcessPac.Operations
{
	public class JointMove
	{
        /// <summary>
        /// Marker compared against axis values to tell that an external axis has no value; such
        /// axes are skipped when measuring rotation and when computing increments.
        /// </summary>
        private const double cAXIS_NOT_USED = 9e9;
        /// <summary>
        /// External arrays are indexed by logical axis minus 7, so logical axes 7 to 12 map to
        /// slots 0 to 5. The robot arrays hold the arm joints and stay null when only external axes
        /// move.
        /// </summary>
        private double[] _ExtAxValuesStart;
        private double[] _ExtAxValuesTo;
        private double[] _RobAxValuesStart;
        private double[] _RobAxValuesTo;

        /// <summary>
        /// Per-step change of each axis, rebuilt by CalcIncrement whenever Count changes; position
        /// k is start plus k times the increment.
        /// </summary>
        private double[] _RobAxIncrement;
        private double[] _ExtAxIncrement;

        private RsTask _Task;
        private System.Collections.ArrayList _ActiveExtAxMechUnits;
        private bool _MoveExtAxOnly;
        /// <summary>
        /// Number of positions including both ends, so there are Count - 1 steps; 5 is also the
        /// lower clamp the constructors apply.
        /// </summary>
        private int _Count = 5;
        public bool DataValid;

        /// <summary>
        /// With MoveExtAxOnly set, only external axes are read and the robot arrays stay null. If
        /// inverse kinematics fails for either end, the constructor returns early with DataValid
        /// still false and no increments.
        /// </summary>
        public JointMove(
            PathSegment ToolRobSegment,
            double MaxDistOri,
            bool MoveExtAxOnly,
            int MaxJointIncrements)
        {
            DataValid = false;
            _MoveExtAxOnly = MoveExtAxOnly;
            double NoInc = 5;

            _Task = LgTask.GetRsTask(ToolRobSegment.Start.PathProcedure);
            // Only active positioners
            _ActiveExtAxMechUnits = GetActiveExtAxMechUnits(_Task);

            // Position change
            if (_MoveExtAxOnly)
            {
                _ExtAxValuesTo = this.ExtAxisValues(ToolRobSegment.To);
                _ExtAxValuesStart = this.ExtAxisValues(ToolRobSegment.Start);
                // Unused start slots that belong to an active unit are filled with that unit's
                // present joint value, so the move starts from where the positioner or track is
                // now.
                ReplaceUnusedAxesWithPresent(ref _ExtAxValuesStart);
                // The step count is the largest axis change over the allowed change per step; for
                // example, 1.2 over 0.05 gives 24.
                NoInc = MaxTotRotation(ref _ExtAxValuesStart, ref _ExtAxValuesTo) / MaxDistOri;
            }
            else
            {
                _RobAxValuesTo = this.RobotAxisValues(ToolRobSegment.To);
                // A null result means inverse kinematics failed for this end and was already
                // logged.
                if (_RobAxValuesTo == null)
                    return;
                _ExtAxValuesTo = this.ExtAxisValues(ToolRobSegment.To);

                _RobAxValuesStart = this.RobotAxisValues(ToolRobSegment.Start);
                if(_RobAxValuesStart== null)
                    return;

                _ExtAxValuesStart = this.ExtAxisValues(ToolRobSegment.Start);
                ReplaceUnusedAxesWithPresent(ref _ExtAxValuesStart);

                double RobTotMaxRot = MaxTotRotation(ref _RobAxValuesStart, ref _RobAxValuesTo);
                double ExtTotMaxRot = MaxTotRotation(ref _ExtAxValuesStart, ref _ExtAxValuesTo);

                // The larger of the robot and external maximum changes drives the count, so before
                // clamping no axis of either group moves more than MaxDistOri per step.
                if (RobTotMaxRot > ExtTotMaxRot)
                    NoInc = RobTotMaxRot / MaxDistOri;
                else
                    NoInc = ExtTotMaxRot / MaxDistOri;
            }
            // Count includes both ends, so 24 steps give Count 25. It is raised to at least 5 and
            // then capped at MaxJointIncrements; the cap is applied last, so a cap below 5 wins.
            // Example: a change of 0.1 with MaxDistOri 0.05 gives 2, then Count 3, which is raised
            // to 5.
            _Count = (int)NoInc + 1;
            if (_Count < 5)
                _Count = 5;
            if (_Count > MaxJointIncrements)
                _Count = MaxJointIncrements;
            
            // Count - 1 steps make index 0 the start and index Count - 1 the end.
            CalcIncrement(_Count - 1);
            DataValid = true;
        }
        /// <summary>
        /// For a tool robot working on an object held by another robot. The object robot is jumped
        /// to each end of ObjSegment before the tool robot's values for the matching end are read,
        /// so those values are computed with the object in place. A failed object jump is only
        /// logged and reading continues. _MoveExtAxOnly stays false here, so every step also moves
        /// the arm when the task mechanism is a robot arm.
        /// </summary>
        public JointMove(
            PathSegment ObjSegment,
            PathSegment ToolRobSegment,
            double MaxDistOri,
            int MaxJointIncrements)
		{
            DataValid = false;
			_Task = LgTask.GetRsTask(ToolRobSegment.Start.PathProcedure);
            // Only active positioners
            _ActiveExtAxMechUnits = GetActiveExtAxMechUnits(_Task);

            if (!ObjSegment.To.JumpTo(false))
            {
                MainClass.OutputLog(LogMessageSeverity.Error, "JointMove", ResManager.GetString("OUTPUT_FailedToMoveObjectRobot"));
            }
            _RobAxValuesTo = this.RobotAxisValues(ToolRobSegment.To);
            if (_RobAxValuesTo == null)
                return;
            _ExtAxValuesTo = this.ExtAxisValues(ToolRobSegment.To);

            if (!ObjSegment.Start.JumpTo(false))
            {
                MainClass.OutputLog(LogMessageSeverity.Error, "JointMove", ResManager.GetString("OUTPUT_FailedToMoveObjectRobot"));
            }
            _RobAxValuesStart = this.RobotAxisValues(ToolRobSegment.Start);
            if(_RobAxValuesStart== null)
                return;
            _ExtAxValuesStart = this.ExtAxisValues(ToolRobSegment.Start);
            ReplaceUnusedAxesWithPresent(ref _ExtAxValuesStart);

            double RobTotMaxRot = MaxTotRotation(ref _RobAxValuesStart, ref _RobAxValuesTo);
            double ExtTotMaxRot = MaxTotRotation(ref _ExtAxValuesStart, ref _ExtAxValuesTo);

            double NoInc;
            if (RobTotMaxRot > ExtTotMaxRot)
                NoInc = RobTotMaxRot / MaxDistOri;
            else
                NoInc = ExtTotMaxRot / MaxDistOri;

               // Same clamping as the other constructor: at least 5, at most MaxJointIncrements.
               _Count = (int)NoInc +1;
               if (_Count < 5)
                   _Count = 5;
               if (_Count > MaxJointIncrements)
                   _Count = MaxJointIncrements;

            CalcIncrement(_Count - 1);
            DataValid = true;
		}
        /// <summary>
        /// Setting Count recomputes the increments at once, so later JumpToIndex calls spread the
        /// same start-to-end move over the new number of positions.
        /// </summary>
        public int Count
        {
            get { return _Count; }
            set
            {
                _Count = value;
                CalcIncrement(_Count - 1);
            }
        }
        public bool HasActiveExtAxMechUnits
        {
            get
            {
                if (_ActiveExtAxMechUnits.Count > 0)
                    return true;
                else
                    return false;
            }
        }

        // Jump Current View
        public bool JumpToIndex(int Index)
        {
            // Index 0 is the start and Count - 1 is the end. Active external units are moved
            // first, then the arm if the task mechanism is a robot arm. A failed set clears the
            // result, but the remaining units are still moved.
            bool Valid = true;
            if (_ActiveExtAxMechUnits.Count > 0)
            {
                double[] ExtAxValues = new double[_ExtAxValuesStart.Length];
                for (int i = 0; i < _ExtAxValuesStart.Length; i++)
                {
                    // Where either end is unused the increment is 0, so the axis holds its start
                    // value: the present value if it was filled in, otherwise the marker, which
                    // MoveActiveExtAxMechUnits logs and skips.
                    ExtAxValues[i] = _ExtAxValuesStart[i] + _ExtAxIncrement[i] * Index;
                }
                if (!MoveActiveExtAxMechUnits(ExtAxValues))
                    Valid = false;
            }

            if (!_MoveExtAxOnly)
            {
                Mechanism RobotMech = _Task.Mechanism;
                if (RobotMech.MechanismType == MechanismType.RobotArm)
                {
                    double[] RobAxValues = new double[_RobAxValuesStart.Length];
                    for (int i = 0; i < _RobAxValuesStart.Length; i++)
                    {
                        RobAxValues[i] = _RobAxValuesStart[i] + _RobAxIncrement[i] * Index;
                    }
                    if (!RobotMech.SetJointValues(RobAxValues, false))
                        Valid = false;
                }
            }
            return Valid;
        }

        // Private functions and Methods
        private bool MoveActiveExtAxMechUnits(double[] ExtAxValues)
        {
            // Reads each active unit's current joint values, replaces the joint at each of its
            // mechanism indexes with slot Axis - 7, and sets the whole array back; logical axis 8
            // at mechanism index 1 takes slot 1. Axes holding the marker keep their current value
            // and an error is logged.
            bool AllAxesMoved = true;

            for (int u = 0; u < _ActiveExtAxMechUnits.Count; u++)
            {
                RsMechanicalUnit MechUnit = (RsMechanicalUnit)_ActiveExtAxMechUnits[u];
                int[] Index = MechUnit.GetMechanismJointIndex();
                int[] Axis = MechUnit.GetLogicalAxis();
                double[] MechAxVal = MechUnit.Mechanism.GetJointValues();
                for (int i = 0; i < Index.Length; i++)
                {
                    if (ExtAxValues[Axis[i] - 7] != cAXIS_NOT_USED) 
                        MechAxVal[Index[i]] = ExtAxValues[Axis[i] - 7];
                    else
                        MainClass.OutputLog(LogMessageSeverity.Error, "JumpTo", MechUnit.Mechanism.Name + " LogicalAxis: " + Axis[i].ToString() + ResManager.GetString("OUTPUT_HasNoValue"));
                }
                if (!MechUnit.Mechanism.SetJointValues(MechAxVal, false))
                {
                    AllAxesMoved = false;
                }
            }
            return AllAxesMoved;
        }
        /// <summary>
        /// Fills marker slots with the present joint values of active units, using the same Axis -
        /// 7 mapping; slots that belong to no active unit are left unchanged.
        /// </summary>
        private void ReplaceUnusedAxesWithPresent(ref double[] ExtAxValues)
        {
            for (int i = 0; i < _ActiveExtAxMechUnits.Count; i++)
            {
                RsMechanicalUnit MechUnit = (RsMechanicalUnit)_ActiveExtAxMechUnits[i];
                int[] Index = MechUnit.GetMechanismJointIndex();
                int[] Axis = MechUnit.GetLogicalAxis();
                double[] MechAxVal = MechUnit.Mechanism.GetJointValues();
                for (int a = 0; a < Index.Length; a++)
                {
                    if (ExtAxValues[Axis[a] - 7] == cAXIS_NOT_USED)
                        ExtAxValues[Axis[a] - 7] = MechAxVal[Index[a]];
                }
            }
        }
        /// <summary>
        /// Keeps only the task's positioner and track units whose activation mode is Active; no
        /// other unit is moved by this class.
        /// </summary>
        private System.Collections.ArrayList GetActiveExtAxMechUnits(RsTask Task)
        {
            System.Collections.ArrayList ArList = new System.Collections.ArrayList();

            RsMechanicalUnit[] MechanicalUnits;
            MechanicalUnits = RsIrc5Controller.FindMechanicalUnitsByTask(Task);

            foreach (RsMechanicalUnit MechUnit in MechanicalUnits)
            {
                if (MechUnit.MechanicalUnitType == MechanicalUnitType.Positioner || MechUnit.MechanicalUnitType == MechanicalUnitType.TrackMotion)
                {
                    if (MechUnit.ActivationMode == MechanicalUnitActivationMode.Active)
                        ArList.Add(MechUnit);
                }
            }
            return ArList;
        }

        /// <summary>
        /// Each increment is the end-to-start difference divided by the step count: a robot axis
        /// going from 0 to 1.2 over 24 steps moves 0.05 per step. External slots where either end
        /// holds the marker keep increment 0.
        /// </summary>
        public void CalcIncrement(int NoIncerements)
        {
            if (!_MoveExtAxOnly)
            {
                _RobAxIncrement = new double[_RobAxValuesStart.Length];
                for (int i = 0; i < _RobAxValuesStart.Length; i++)
                {
                    _RobAxIncrement[i] = (_RobAxValuesTo[i] - _RobAxValuesStart[i]) / NoIncerements;
                }
            }
            _ExtAxIncrement = new double[_ExtAxValuesStart.Length];
            for (int i = 0; i < _ExtAxValuesStart.Length; i++)
            {
                if (_ExtAxValuesStart[i] != cAXIS_NOT_USED && _ExtAxValuesTo[i] != cAXIS_NOT_USED)
                    _ExtAxIncrement[i] = (_ExtAxValuesTo[i] - _ExtAxValuesStart[i]) / NoIncerements;
            }
        }
        /// <summary>
        /// Uses inverse kinematics for a target and the stored robot axes for a joint target; other
        /// item types give six zeros. When external units are active, Item.JumpTo(true) is called
        /// before the inverse kinematics. Null means inverse kinematics failed.
        /// </summary>
        private double[] RobotAxisValues(PathItem Item)     
        {
            double[] RobAxesValues = new double[6];
            if (Item.ItemType == (int)PathItem.eType.Target)
            {
                if (_ActiveExtAxMechUnits.Count > 0)
                    Item.JumpTo(true);
                // If this fails a message is logged and null is returned.
                if (!_Task.Mechanism.CalculateInverseKinematics(Item.LgTarget.Target, Item.Tool, true, ref RobAxesValues))
                {
                    MainClass.OutputLog("CalculateInverseKinematics failed");
                    return null;
                }
            }
            else if (Item.ItemType == (int)PathItem.eType.JointTarget)
            {
                RobotAxisValues Axval = Item.JointTarget.GetRobotAxes(true);
                RobAxesValues = Axval.GetAxisValues();
            }
            return RobAxesValues;
        }
        private double[] ExtAxisValues(PathItem Item)
        {
            // Comes from a target's robtarget or from a joint target; other item types give six
            // zeros.
            double[] ExtAxesValues = new double[6];
            if (Item.ItemType == (int)PathItem.eType.Target)
            {
                ExternalAxisValues Axval = Item.LgTarget.Target.RobTarget.GetExternalAxes(true);
                ExtAxesValues = Axval.GetAxisValues();
            }
            else if (Item.ItemType == (int)PathItem.eType.JointTarget)
            {
                ExternalAxisValues Axval = Item.JointTarget.GetExternalAxes(true);
                ExtAxesValues = Axval.GetAxisValues();
            }
            return ExtAxesValues;
        }
        /// <summary>
        /// Returns the largest absolute change among axes that have a value at both ends, or 0 when
        /// none do. Going from 10 to 40 on one axis and from 5 to 0 on another gives 30. Any
        /// exception, such as To being shorter than Start, yields 0 and so the minimum Count of 5.
        /// </summary>
        private double MaxTotRotation(ref double[] Start, ref double[] To)
        {
            double MaxTot = 0;
            try
            {
                for (int i = 0; i < Start.Length; i++)
                {
                    if (Start[i] != cAXIS_NOT_USED && To[i] != cAXIS_NOT_USED)
                    {
                        double Tot = Math.Abs(To[i] - Start[i]);
                        if (Tot > MaxTot)
                            MaxTot = Tot;
                    }
                }
                return MaxTot;
            }
            catch
            {
                return 0;
            }
        }
	}
}
