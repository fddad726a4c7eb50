/*
 * Searches, at each path point, for a tool spin about the tool's own Z axis that the robot can
 * reach smoothly and without collision. ParsePath sweeps every point over the configured angle
 * range and solves inverse kinematics into a points-by-angles grid of static (reachability) and
 * dynamic (joint continuity) error codes. It then commits each point's chosen angle from the
 * shared curve into the result list, chaining previous joints from point to point. CheckCollision
 * adds a collision grid, UpdateDynamicError reruns the continuity check after the chosen angles
 * change, and PrepareResultState turns any grid into per-type point lists for plotting.
 * NewKinmetic must configure the shared Kin model before any pass runs.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.Process.Motion;
using ABB.Robotics.Math;
using ProcessPac.Operations;
using ProcessPac.ObjectLogic;
using ProcessPac;

namespace ABB.Robotics.Optimization
{
    public class OptimizationToolOrientation
    {
        // max row & col size.
        private int x, y;
        /// <summary>
        /// Grid indexed [point, angle column] holding the raw inverse kinematics solution per cell,
        /// or INVALID_SOLUTION where solving failed. It is kept so later passes can reuse it
        /// without solving again.
        /// </summary>
        private double[,][] baseSolutions;
        /// <summary>
        /// Holds solutions adjusted toward prevJoints. A cell is INVALID_SOLUTION where that
        /// adjustment failed, and null where inverse kinematics already failed.
        /// </summary>
        private double[,][] jointAngleArray;
        /// <summary>
        /// Error grids hold 0 for success and otherwise the error code plus myKin.ErrorRangeData.
        /// ConvertToErrorType truncates to int, so only the integer part chooses the displayed
        /// type. collisionErrArray holds 9.0 for a collision and survives ParsePath until
        /// ClearCollisionResult is called.
        /// </summary>
        private double[,] staticErrArray;
        private double[,] dynamicErrArray;
        private double[,] collisionErrArray;
        private Mechanism _mech;
        /// <summary>
        /// Has ten entries so GetReferenceConfigData can read indices 6 to 9 as well as the six
        /// joints. RobotCollisionDetector skips any cell whose first joint is not above -9E8. Every
        /// failed cell shares this one array instance.
        /// </summary>
        private double[] INVALID_SOLUTION = new double[] {-9E9, -9E9, -9E9, -9E9, -9E9, -9E9, -9E9, -9E9, -9E9, -9E9};

        public OptimizationToolOrientation(Mechanism robot)
        {
            this._mech = robot;
        }

        /// <summary>
        /// Prepares the cached model for this tool and work object, and must run before the path
        /// passes, which reuse the same Kin instance. Without a programmed user frame, the external
        /// axis mechanisms are first moved to preExtAxis, so the work object is expressed relative
        /// to the robot base at that pose.
        /// </summary>
        public void NewKinmetic(RsToolData tool, RsWorkObject wobj, ExternalAxisValues preExtAxis)
        {
            Kin kin = OptimizationDataManager.OptDataManager.GetKinameticModel(this._mech);
            kin.SetBase(this._mech.ModelBaseFrame);
            kin.SetTool(tool);
            if (wobj.UserFrameProgrammed) {
                kin.SetWorkObject(wobj);
            }
            else
            {
                JumpToHelper.MoveAllExtAxesMechs(_mech.Task, preExtAxis, true);
                kin.SetWorkObjectToRobotBase(wobj, this._mech);
            }
            kin.PrepareIKCalculation();
        }

        /// <summary>
        /// Solves each point at its current pose, with no sweep and no collision flag. It rebuilds
        /// outPoints with one entry per point and advances prevJoints as it goes.
        /// </summary>
        public void ValidatePath()
        {
            OptimizationDataManager manager = OptimizationDataManager.OptDataManager;
            OperationData data = manager.OpData;
            if (data == null) {
                throw new ArgumentNullException("Operation Path is Null!");
            }
            this.x = data.inPoints.Count;
            
            Kin myKin = manager.GetKinameticModel(this._mech);
            Matrix4 mat = new Matrix4();
            data.outPoints.Clear();
            for (int i = 0; i < this.x; i++) {
                mat = data.inPoints[i].CurrMatrix;
                UpdateSolution(myKin, mat, data.inPoints[i].CurrExtAxis, false);
            }
        }

        /// <summary>
        /// Requires NewKinmetic, manager.config and manager.prevJoints to be set. It rebuilds every
        /// grid except the collision grid, and rebuilds outPoints.
        /// </summary>
        public void ParsePath()
        {
            OptimizationDataManager manager = OptimizationDataManager.OptDataManager;
            OptimizationSetting setting = manager.TO_Setting;
            OperationData data = manager.OpData;
            if (data == null) {
                throw new ArgumentNullException("Operation Path is Null!");
            }
            this.x = data.inPoints.Count;
            // With the default setting this gives (180 - (-180)) / 5 + 1 = 73 columns and _half_y
            // = 36, the column with zero rotation.
            this.y = (setting.Max - setting.Min) / setting.Step + 1;
            int _half_y = (y-1) / 2;
            if (manager.TO_Curve == null || manager.TO_Curve.DeltaAngles.Length != this.x) {
                throw new ArgumentNullException("Curve is invalid!");
            }
            this.baseSolutions = new double[this.x, this.y][];
            this.staticErrArray = new double[this.x, this.y];
            this.dynamicErrArray = new double[this.x, this.y];
            this.jointAngleArray = new double[this.x, this.y][];
            data.outPoints.Clear();
            
            Kin myKin;
            myKin = manager.GetKinameticModel(this._mech);
            int itemCnts = this.x * this.y;
            int progressVal = 0;
            int compareVal = 0;
            double step = setting.Step * System.Math.PI / 180;
            MotionErrorType error;
            Matrix4 mat = new Matrix4();
            Matrix4 newMat = new Matrix4();
            double[] j;
            double[] adjustedJoints = null;
            string str;

            for (int i = 0; i < this.x; i++)
            {
                // The sweep runs around the current pose, corrected back to the original spin.
                mat = GetCurrMatrixWithInitSpinAngle(data.inPoints[i]);

                for (int j2 = 0; j2 < this.y; j2++)
                {
                    if (manager.CancelOptimization) {
                        throw new Exception("user cancelled");
                    }
                    // Percentage over all x*y cells. For example, 10 points and 73 columns give
                    // 730 cells, and cell 15 gives 1500 / 730 = 2, the first value reported.
                    progressVal = (((i * this.y + j2 + 1) * 100) / itemCnts);
                    if (progressVal >= compareVal + 2) {
                        compareVal = progressVal;
                        if (manager.ShowProgress != null) {
                            manager.ShowProgress(compareVal);
                        }
                    }
                    newMat = mat;
                    // Rotates about the pose's own Z axis through its origin by -step*(j2-_half_y)
                    // radians. With the defaults, column 0 turns by +180 degrees, column 36 by 0
                    // and column 72 by -180.
                    newMat.Rotate(mat.Translation, mat.GetAxisVector(Axis.Z), -step * (j2 - _half_y));

                    // The configuration stays fixed to manager.config, so a cell succeeds only if
                    // the pose is reachable in that configuration.
                    error = myKin.GetIKSolutionInConfig(newMat, manager.config, out j, out str);
                    if (error == MotionErrorType.None)
                    {
                        this.baseSolutions[i, j2] = j;
                        this.staticErrArray[i, j2] = 0.0;
                        // prevJoints does not change inside the sweep; it advances only when
                        // UpdateSolution commits the row's chosen angle. Row i is therefore judged
                        // against the solution chosen for row i-1, or against the incoming
                        // prevJoints for the first row.
                        error = myKin.GetJointsClose2Prev(j, manager.prevJoints, out adjustedJoints, out str);
                        if (error == MotionErrorType.None)
                        {
                            this.jointAngleArray[i, j2] = adjustedJoints;
                            this.dynamicErrArray[i, j2] = 0;
                        }
                        else
                        {
                            this.jointAngleArray[i, j2] = INVALID_SOLUTION;
                            this.dynamicErrArray[i, j2] = ((double)error) + myKin.ErrorRangeData;
                        }
                    }
                    else
                    {
                        // Cells with a static error leave jointAngleArray null and dynamicErrArray
                        // at 0.
                        this.baseSolutions[i, j2] = INVALID_SOLUTION;
                        this.staticErrArray[i, j2] = ((double)error) + myKin.ErrorRangeData;
                    }
                }

                // After the sweep, the point is solved at its chosen angle. The collision flag
                // comes from the last CheckCollision result, if any, and this call moves
                // prevJoints on for the next row.
                newMat = mat;
                newMat.Rotate(mat.Translation, mat.GetAxisVector(Axis.Z), -manager.TO_Curve.DeltaAngles[i] * System.Math.PI / 180);
                UpdateSolution(myKin, newMat, manager.OpData.inPoints[i].CurrExtAxis, IsCurrentPointCollisionError(i, manager.TO_Curve.DeltaAngles[i]));
            }
        }

        /// <summary>
        /// Reruns only the continuity step, for cells with no static error, and then recommits
        /// every point. A change to DeltaAngles or prevJoints is thus reflected without solving the
        /// sweep again. It starts from whatever prevJoints holds on entry.
        /// </summary>
        public void UpdateDynamicError()
        {
            OptimizationDataManager manager = OptimizationDataManager.OptDataManager;
            OperationData data = manager.OpData;
            if (data == null) {
                throw new ArgumentNullException("Operation Path is Null!");
            }
            if (this.baseSolutions == null) {
                throw new ArgumentNullException("ParsePath must be called before UpdateDynamicError!");
            }
            data.outPoints.Clear();
            
            Kin myKin;
            myKin = manager.GetKinameticModel(this._mech);
            MotionErrorType error;
            Matrix4 mat = new Matrix4();
            double[] adjustedJoints = null;
            string str = null;

            for (int i = 0; i < this.x; i++)
            {
                for (int j = 0; j < this.y; j++)
                {
                    // An exact comparison works here because success is stored as a literal 0.0.
                    if (0.0 == this.staticErrArray[i, j])
                    {
                        error = myKin.GetJointsClose2Prev(this.baseSolutions[i, j], manager.prevJoints, out adjustedJoints, out str);
                        if (error == MotionErrorType.None)
                        {
                            this.jointAngleArray[i, j] = adjustedJoints;
                            this.dynamicErrArray[i, j] = 0;
                        }
                        else
                        {
                            this.jointAngleArray[i, j] = INVALID_SOLUTION;
                            this.dynamicErrArray[i, j] = ((double)error) + myKin.ErrorRangeData;
                        }
                    }
                }
                
                // Applies the same chosen-angle rotation as the end of ParsePath.
                mat = GetCurrMatrixWithInitSpinAngle(manager.OpData.inPoints[i]);
                mat.Rotate(mat.Translation, mat.GetAxisVector(Axis.Z), -manager.TO_Curve.DeltaAngles[i] * System.Math.PI / 180);
                UpdateSolution(myKin, mat, manager.OpData.inPoints[i].CurrExtAxis, IsCurrentPointCollisionError(i, manager.TO_Curve.DeltaAngles[i]));
            }
        }

        /// <summary>
        /// Commits one point to outPoints: solve in manager.config, pull the joints toward
        /// prevJoints, and mark Collision only when the point is otherwise error free, so a
        /// kinematic error takes precedence.
        /// </summary>
        private void UpdateSolution(Kin myKin, Matrix4 inMatrix, ExternalAxisValues eav, bool bCollision)
        {
            OptimizationDataManager manager = OptimizationDataManager.OptDataManager;
            MotionErrorType error;
            double[] j, finalj = null;
            string str;

            error = myKin.GetIKSolutionInConfig(inMatrix, manager.config, out j, out str);
            if (error == MotionErrorType.None)
            {
                error = myKin.GetJointsClose2Prev(j, manager.prevJoints, out finalj, out str);
                if (error == MotionErrorType.None && bCollision)
                {
                    error = MotionErrorType.Collision;
                }
                manager.OpData.outPoints.Add(new ResultPoint(inMatrix, finalj, GetReferenceConfigData(finalj), eav, error));
                // The next point's continuity check uses these joints. This step is skipped when
                // inverse kinematics fails, so a failed point leaves prevJoints at the last solved
                // point.
                for (int i = 0; i < 6; i++) {
                    manager.prevJoints[i] = finalj[i];
                }
            }
            else
            {
               manager.OpData.outPoints.Add(new ResultPoint(inMatrix, error));
            }
        }

        /// <summary>
        /// Returns InitMatrix when no current pose was set or the tool Z direction is unchanged
        /// (angle under 0.0005). Otherwise it returns the current pose. If the current spin and the
        /// initial spin, both measured against RcsMatrix, differ by 0.0005 or more, that pose is
        /// first rotated about its own Z axis by their difference.
        /// </summary>
        private Matrix4 GetCurrMatrixWithInitSpinAngle(OperationPoint op)
        {
            if (op.CurrMatrix.AlmostEquals(new Matrix4())) {
                return op.InitMatrix;
            }
            Vector3 curZ = op.CurrMatrix.GetAxisVector(Axis.Z);
            Vector3 initZ = op.InitMatrix.GetAxisVector(Axis.Z);
            if (System.Math.Abs(curZ.Angle(initZ)) < 0.0005) {
                return op.InitMatrix;
            }

            LgTargetMath lgMath = new LgTargetMath();
            double initSpinAngle = lgMath.SpinAngleToRCS(op.RcsMatrix, op.InitMatrix);
            double currSpinAngle = lgMath.SpinAngleToRCS(op.RcsMatrix, op.CurrMatrix);
            if (System.Math.Abs(currSpinAngle - initSpinAngle) < 0.0005) {
                return op.CurrMatrix;
            }
            Matrix4 newMat = op.CurrMatrix;
            newMat.Rotate(newMat.Translation, newMat.GetAxisVector(Axis.Z), currSpinAngle - initSpinAngle);
            return newMat;
        }

        /// <summary>
        /// Expects a solution of at least ten entries. The mechanism's configuration for joints 0
        /// to 5 is overwritten with the four values at indices 6 to 9. Any exception, such as one
        /// from a shorter or null array, is logged and a default configuration is returned.
        /// </summary>
        private ConfigurationData GetReferenceConfigData(double[] solution)
        {
            ConfigurationData preferredConfigInTargetMasking = new ConfigurationData();
            try
            {
                int[] configList = new int[4];
                for (int i = 0; i < 4; i++)
                {
                    configList[i] = (int)solution[i + 6];
                }
                preferredConfigInTargetMasking = this._mech.GetConfiguration(new double[] { solution[0], solution[1], solution[2], solution[3], solution[4], solution[5] });
                ConfigurationData.SetConfigurationData(ref preferredConfigInTargetMasking, configList);
            }
            catch (Exception ex)
            {
                MainClass.OutputLog("Exception occured: ", ex.Message);
            }
            return preferredConfigInTargetMasking;
        }

        /// <summary>
        /// Looks up the collision cell for the point's chosen angle. Having no collision grid, or a
        /// row or column past its end, counts as no collision.
        /// </summary>
        private bool IsCurrentPointCollisionError(int pointIndex, double curDeltaAngleInDegree)
        {
            bool bCollision = false;
            if (this.collisionErrArray != null && this.collisionErrArray.GetLength(0) > pointIndex)
            {
                int colIndex = GetRoundIndexBySpecifiedValue(curDeltaAngleInDegree);
                if (this.collisionErrArray.GetLength(1) > colIndex)
                {
                    bCollision = ConvertToErrorType(this.collisionErrArray[pointIndex, colIndex]) == MotionErrorType.Collision;
                }
            }
            return bCollision;
        }

        /// <summary>
        /// Maps a chosen angle in degrees to its sweep column using floor, matching the ParsePath
        /// column order. With step 5 and 73 columns, 12.5 gives floor(2.5) + 36 = 38, and -2 gives
        /// -1 + 36 = 35.
        /// </summary>
        private int GetRoundIndexBySpecifiedValue(double degreeValue)
        {
            int _half_y = (this.y - 1) / 2;
            double baseStepDegree = OptimizationDataManager.OptDataManager.TO_Setting.Step;
            return (int)System.Math.Floor(degreeValue / baseStepDegree) + _half_y;
        }

        /// <summary>
        /// Must follow ParsePath. It fills collisionErrArray for every cell without a static error,
        /// and the detector moves the robot through the sampled poses while doing so.
        /// </summary>
        public void CheckCollision(CollisionSet cs)
        {
            if (this.baseSolutions == null) {
                throw new ArgumentNullException("ParsePath must be called before CheckCollision!");
            }
            RobotCollisionDetector detector = new RobotCollisionDetector(this._mech, cs);
            detector.CollisionCalculation(this.baseSolutions, this.x, this.y, ref this.staticErrArray, out this.collisionErrArray);
        }
        
        public void ClearCollisionResult()
        {
            this.collisionErrArray = null;
        }
        
        /// <summary>
        /// Uses throwaway point lists, so the caller's cut path and point lists are not changed.
        /// </summary>
        public void GetCollisionResultState(out List<ToolOrientOptResultViewData> listCollision)
        {
            List<System.Drawing.Point> m_ListCutPath = new List<System.Drawing.Point>();
            List<System.Drawing.Point> m_listAllActualPoints = new List<System.Drawing.Point>();

            listCollision = this.PrepareResultState(m_ListCutPath, m_listAllActualPoints, this.collisionErrArray);
        }

        /// <summary>
        /// Both calls share the lists, and only the first call fills them, so they end up with one
        /// entry per point and one per cell.
        /// </summary>
        public void GetOptResultState(List<System.Drawing.Point> m_ListCutPath, List<System.Drawing.Point> m_listAllActualPoints, out List<ToolOrientOptResultViewData> listStatic, out List<ToolOrientOptResultViewData> listDynamic)
        {
            listStatic = this.PrepareResultState(m_ListCutPath, m_listAllActualPoints, this.staticErrArray);
            listDynamic = this.PrepareResultState(m_ListCutPath, m_listAllActualPoints, this.dynamicErrArray);
        }

        private List<ToolOrientOptResultViewData> PrepareResultState(List<System.Drawing.Point> m_ListCutPath, List<System.Drawing.Point> m_listAllActualPoints, double[,] resArr)
        {
            List<ToolOrientOptResultViewData> list = new List<ToolOrientOptResultViewData>();
            if (resArr == null || resArr.Length == 0) {
                return list;
            }
            
            OptimizationDataManager manager = OptimizationDataManager.OptDataManager;
            OptimizationSetting setting = manager.TO_Setting;
            int baseStep = setting.Step;
            int arrColCount = resArr.GetLength(1);
            int _half_y = (arrColCount - 1) / 2;
            // Points are added only when the list holds fewer than rows*columns-1 entries, which
            // stops the second call from GetOptResultState adding them again.
            bool bFixAddedPoints = (m_listAllActualPoints.Count >= arrColCount * resArr.GetLength(0) - 1) ? false : true;

            for (int i = 0; i < resArr.GetLength(0); i++)
            {
                ToolOrientOptResultViewData drawPointList = new ToolOrientOptResultViewData();
                drawPointList.InitDeltaAngle = manager.TO_Curve.DeltaAngles[i];
                // Adds one cut-path marker (i+1, 0) per row, only while the list is shorter than
                // the row count.
                if (m_ListCutPath.Count < resArr.GetLength(0)) {
                    m_ListCutPath.Add(new System.Drawing.Point(i + 1, 0));
                }
                for (int j = 0; j < arrColCount; j++)
                {
                    MotionErrorType res = ConvertToErrorType(resArr[i, j]);
                    // Column j is labelled (j-_half_y)*Step degrees, so column 0 is -180 with the
                    // defaults. This is the opposite sign of the rotation ParsePath applied in
                    // that column. X is the 1-based point number.
                    double angleVal = (j - _half_y) * baseStep;
                    System.Drawing.Point pointOptResult = new System.Drawing.Point(i + 1, (int)angleVal);
                    drawPointList.Add(pointOptResult, res);
                    if (bFixAddedPoints) {
                        m_listAllActualPoints.Add(pointOptResult);
                    }
                }
                list.Add(drawPointList);
            }
            return list;
        }
        
        /// <summary>
        /// Turns a stored cell value into a type by truncating it to int: 0 None, 1 OutsideReach, 2
        /// OutOfRange, 3 Singularity, 5 WristFlip, 6 LargeJointChange, 9 Collision (the value
        /// CollisionCalculation writes), and anything else Other.
        /// </summary>
        private MotionErrorType ConvertToErrorType(double val)
        {
            if (((int)val).Equals(0)) {
                return MotionErrorType.None;
            }
            if (((int)val).Equals(1)) {
                return MotionErrorType.OutsideReach;
            }
            if (((int)val).Equals(2)) {
                return MotionErrorType.OutOfRange;
            }
            if (((int)val).Equals(3)) {
                return MotionErrorType.Singularity;
            }
            if (((int)val).Equals(9)) {
                return MotionErrorType.Collision;
            }
            if (((int)val).Equals(5)) {
                return MotionErrorType.WristFlip;
            }
            if (((int)val).Equals(6)) {
                return MotionErrorType.LargeJointChange;
            }
            else {
                return MotionErrorType.Other;
            }
        }
    }

    /// <summary>
    /// Bundles one plotted point with its error type and range value.
    /// </summary>
    public struct ToolOrientOptResultViewList
    {
        private System.Drawing.Point pointOptResult;
        private MotionErrorType errorType;
        private double errorRange;

        public ToolOrientOptResultViewList(System.Drawing.Point pointResult, MotionErrorType errType, double errRange)
        {
            this.pointOptResult = pointResult;
            this.errorType = errType;
            this.errorRange = errRange;
        }
    }

    /// <summary>
    /// Holds one point's plotted results. InitDeltaAngle is the point's chosen angle, and each list
    /// holds the (point number, angle) positions that fell into that error type.
    /// </summary>
    public class ToolOrientOptResultViewData
    {
        public double InitDeltaAngle;
        public List<System.Drawing.Point> List_Other;
        public List<System.Drawing.Point> List_None;
        public List<System.Drawing.Point> List_OutsideReach;
        public List<System.Drawing.Point> List_OutOfRange;
        public List<System.Drawing.Point> List_Singularity;
        public List<System.Drawing.Point> List_Collision;
        public List<System.Drawing.Point> List_WristFlip;
        public List<System.Drawing.Point> List_LargeJointChange;

        public ToolOrientOptResultViewData()
        {
            this.List_Other = new List<System.Drawing.Point>();
            this.List_None = new List<System.Drawing.Point>();
            this.List_OutsideReach = new List<System.Drawing.Point>();
            this.List_OutOfRange = new List<System.Drawing.Point>();
            this.List_Singularity = new List<System.Drawing.Point>();
            this.List_Collision = new List<System.Drawing.Point>();
            this.List_WristFlip = new List<System.Drawing.Point>();
            this.List_LargeJointChange = new List<System.Drawing.Point>();
        }
        
        /// <summary>
        /// Sorts a point into the list for its type. A type that casts to -1 goes to List_Other,
        /// and a type matching none of the checks is not stored.
        /// </summary>
        public void Add(System.Drawing.Point errorPoint, MotionErrorType type)
        {
            if ((int)type == -1) {
                this.List_Other.Add(errorPoint);
            }
            else if (type == MotionErrorType.None) {
                this.List_None.Add(errorPoint);
            }
            else if (type == MotionErrorType.OutsideReach) { 
                this.List_OutsideReach.Add(errorPoint);
            }
            else if (type == MotionErrorType.OutOfRange) { 
                this.List_OutOfRange.Add(errorPoint);
            }
            else if (type == MotionErrorType.Singularity) { 
                this.List_Singularity.Add(errorPoint);
            }
            else if (type == MotionErrorType.Collision) { 
                this.List_Collision.Add(errorPoint);
            }
            else if (type == MotionErrorType.WristFlip) { 
                this.List_WristFlip.Add(errorPoint);
            }
            else if (type == MotionErrorType.LargeJointChange) { 
                this.List_LargeJointChange.Add(errorPoint);
            }
        }
    }
}
