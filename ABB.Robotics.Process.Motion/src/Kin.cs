/*
 * Computes inverse kinematics for a six-joint robot arm. DefineRobotDH reads link lengths, the
 * wrist offset and joint limits from a Mechanism. The Set methods store the base, work-object and
 * tool frames as 7-element poses, and PrepareIKCalculation folds them into cached 4x4 transforms,
 * so frames changed later take effect only after it runs again. GetAllIKSolutions and
 * GetIKSolutionInConfig reduce a target to a wrist-centre pose, solve joints 1-3 from its position
 * and joints 4-6 from its rotation, and drop results outside limits or near singular poses.
 * GetJointsClose2Prev moves joints 1, 4 and 6 by whole turns towards a previous solution.
 */
using System;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.Math;
using System.Collections.Generic;

namespace ABB.Robotics.Process.Motion
{
    using Math = System.Math;

    /// <summary>
    /// Each joint solution is a 10-element row. Indices 0-5 are joint angles in radians. Where
    /// KinematicsCalculateConfigRad has run, indices 6-8 count the quarter turns of joints 1, 4 and
    /// 6. For serial arms, index 9 is 2 × (2 × shoulder + arm) plus 1 when joint 5 is negative; for
    /// parallel arms it is 0. One instance holds the geometry, frames and caches of one robot setup
    /// at a time.
    /// </summary>
    public class Kin
    {
        /// <summary>
        /// Static joint limits in radians from GetStaticJointLimits, widened by 0.00005 on each
        /// side in DefineRobotDH. Every limit check and the whole-turn alternatives of joints 4 and
        /// 6 compare against these.
        /// </summary>
        private double[] DHMaxLimitRad = new double[6];
        private double[] DHMinLimitRad = new double[6];
        /// <summary>
        /// Degree copies of the widened limits, rounded to 3 decimals. Only IsParallelArm reads
        /// them, comparing joint 3 with the limits the mechanism currently reports.
        /// </summary>
        private double[] DHMaxLimit = new double[6];
        private double[] DHMinLimit = new double[6];

        /// <summary>
        /// Z translation of joint transform 0; the position solvers subtract it from the
        /// wrist-centre z and GenerateTestMatrix adds it back.
        /// </summary>
        private double HeightJoint2;
        /// <summary>
        /// A parameters of DH entries 1, 2 and 3. DistanceJoint21 is subtracted from the radial
        /// distance of the wrist centre, DistanceJoint32 is one side of the triangle solved for
        /// joints 2 and 3, and DistanceJoint43 combines with LengthUpperArm into lengthLink3.
        /// </summary>
        private double DistanceJoint21;
        private double DistanceJoint32;
        private double DistanceJoint43;
        /// <summary>
        /// D parameter of DH entry 3; together with DistanceJoint43 it forms the other triangle
        /// side, lengthLink3.
        /// </summary>
        private double LengthUpperArm;
        /// <summary>
        /// The flange x offset left after removing the D parameter of entry 3 and the A parameter
        /// of entry 1. Every conversion between target poses and joint-6 poses applies it as a pure
        /// translation.
        /// </summary>
        private double DHWristOffset;
        /// <summary>
        /// True when joint 3's reported limits differ from its static ones. Joint 3 is then stored
        /// as its sum with joint 2 and limited relative to joint 2, and index 9 of each solution
        /// row is 0.
        /// </summary>
        private bool DHParallelArm;
        /// <summary>
        /// Joint-3 limits relative to joint 2 for parallel arms: in degrees from
        /// GetJoint3CoupleBounds and in radians for KinematicsCheckLimit3. Both are 0 for serial
        /// arms.
        /// </summary>
        private double DHCoupleBoundMaxJ3Rad;
        private double DHCoupleBoundMinJ3Rad;
        private double DHCoupleBoundMaxJ3;
        private double DHCoupleBoundMinJ3;

        /// <summary>
        /// Set by some failing checks to a value in [0, 0.99] from CalcErrorRangeData. Successful
        /// calls and the other failure paths leave the previous value in place.
        /// </summary>
        public double ErrorRangeData;
        /// <summary>
        /// Normalising ranges, indexed by the integer value of a MotionErrorType in
        /// CalcErrorRangeData. An entry of 0 makes every lookup for that type return 0.99.
        /// </summary>
        private double[] MotionErrorRange =
            { 0, 1, 3.1415926, 0, 
            0, 3.1415926, 3.1415926 };

        /// <summary>
        /// Selects the test IsSingularity applies: the wrist centre near the joint-1 axis, joint 3
        /// near −angleLink3Rad, or joint 5 near zero.
        /// </summary>
        private enum SingularityType
        {
            None = 0,
            ArmSingularity,
            ElbowSingularity,
            WristSingularity
        }
        /// <summary>
        /// Chooses the frame chain that turns a target into a joint-6 pose. It is either a TCP
        /// carried by the robot with the target in the work-object frame, or a stationary TCP with
        /// the work object carried by the robot. None makes the conversion fail with a message.
        /// </summary>
        public enum TcpType
        {
            None = 0,
            FixedTcpTargetInObjectFrame,
            MovingTcpTargetInObjectFrame
        }

        /// <summary>
        /// Set in PrepareIKCalculation from the two RobotHold flags. With the defaults below, it
        /// becomes MovingTcpTargetInObjectFrame.
        /// </summary>
        private TcpType mTcpType = TcpType.None;
        private bool bWobjRobotHold = false;
        private bool bToolRobotHold = true;

        /// <summary>
        /// Poses as [x, y, z, q1, q2, q3, q4], filled by the Set methods. They are read only when
        /// PrepareIKCalculation or KinematicsJoint6ToTarget builds transforms from them.
        /// </summary>
        private double[] mFrameBase;
        private double[] mFrameUser;
        private double[] mFrameObject;
        private double[] mFrameTool;
        /// <summary>
        /// Length and angle of one equivalent link from joint 3 to the wrist centre. PrepareIKPos
        /// builds them from DistanceJoint43 and LengthUpperArm.
        /// </summary>
        private double lengthLink3;
        private double angleLink3Rad;
        private double[] Sin_DHalpha = new double[6];
        private double[] Cos_DHalpha = new double[6];

        /// <summary>
        /// Cached 4x4 transforms from PrepareKinematicsTargetToJoint6, one pair per TcpType. The
        /// Pre matrix is multiplied before the target transform and the Pos matrix after it, giving
        /// the joint-6 pose.
        /// </summary>
        private double[] FixedTcpPre = new double[16];
        private double[] FixedTcpPos = new double[16];
        private double[] MovingTcpPre = new double[16];
        private double[] MovingTcpPos = new double[16];

        /// <summary>
        /// Starts with identity frames. DefineRobotDH, the Set methods and PrepareIKCalculation
        /// must still run before any solver call can give results.
        /// </summary>
        public Kin()
        {
            ResetFrames();
        }

        /// <summary>
        /// Replaces the four frame arrays with new ones, so arrays handed in earlier by the Set
        /// methods are no longer referenced. The cached transforms keep their old contents until
        /// PrepareIKCalculation runs again.
        /// </summary>
        public void ResetFrames()
        {
            mFrameBase = new double[7];
            mFrameUser = new double[7];
            mFrameObject = new double[7];
            mFrameTool = new double[7];

            // Index 3 is q1, so each frame becomes zero translation with the quaternion (1, 0, 0,
            // 0).
            mFrameBase[3] = 1;
            mFrameUser[3] = 1;
            mFrameObject[3] = 1;
            mFrameTool[3] = 1;
        }

        /// <summary>
        /// Reads geometry and limits from a robot mechanism. It must run before
        /// PrepareIKCalculation, because PrepareIKPos and the frame caches use the values stored
        /// here. Throws ArgumentException for non-robots and for parallel-arm models that
        /// GetJoint3CoupleBounds does not match.
        /// </summary>
        public void DefineRobotDH(Mechanism mech)
        {
            // Radian margin added to every static limit, so angles equal to a limit up to rounding
            // still pass the checks.
            double tolerance = 0.00005;

            if (mech.MechanismType != MechanismType.Robot)
            {
                throw new System.ArgumentException("Mechanism is not a robot!");
            }

            // Get the DH parameters for the robot
            DenavitHartenbergParameters[] dhp = mech.GetDenavitHartenbergParameters();

            // Get the transform from joint 1 to base	
            Matrix4 m4 = mech.GetJointTransform(0);

            // Get the height of joint 2
            HeightJoint2 = m4.Translation[2];
            DistanceJoint21 = dhp[1].A;
            DistanceJoint32 = dhp[2].A;
            DistanceJoint43 = dhp[3].A;
            LengthUpperArm = dhp[3].D;

            // Example: a flange x offset of 1.05, a D of 0.8 for entry 3 and an A of 0.15 for
            // entry 1 give a DHWristOffset of 0.1. Rounding to 5 decimals removes floating-point
            // noise left by the subtraction.
            double jnt6toflange = mech.GetFlanges()[0].Offset.Translation.x;
            DHWristOffset = Math.Round(jnt6toflange - dhp[3].D - dhp[1].A, 5);

            // The out parameters replace the arrays allocated at the fields with those the
            // mechanism returns. The loop below reads six entries from them.
            mech.GetStaticJointLimits(out DHMinLimitRad, out DHMaxLimitRad);

            for (int i = 0; i < 6; i++)
            {
                DHMaxLimitRad[i] = DHMaxLimitRad[i] + tolerance;
                DHMinLimitRad[i] = DHMinLimitRad[i] - tolerance;

                // Degree copies are taken after widening. For example, a limit of 3.14159265 rad
                // becomes 3.14164265 and then 180.003 degrees.
                DHMaxLimit[i] = Math.Round((DHMaxLimitRad[i] * 180.0) / Math.PI, 3);
                DHMinLimit[i] = Math.Round((DHMinLimitRad[i] * 180.0) / Math.PI, 3);
            }
            // IsParallelArm compares against DHMaxLimit and DHMinLimit, so it must follow the loop
            // that fills them.
            DHParallelArm = IsParallelArm(mech);
            // Cleared first so that a serial robot defined after a parallel one does not keep the
            // old coupling bounds.
            DHCoupleBoundMaxJ3 = 0;
            DHCoupleBoundMinJ3 = 0;
            if (DHParallelArm)
            {
                // For an unmatched model the exception leaves DefineRobotDH with both bounds at 0,
                // after the lengths and limits above were already stored.
                GetJoint3CoupleBounds(mech.ModelName, out DHCoupleBoundMinJ3, out DHCoupleBoundMaxJ3);
            }
            // KinematicsCheckLimit3 adds these radian forms to joint 2.
            DHCoupleBoundMaxJ3Rad = DHCoupleBoundMaxJ3 * Math.PI / 180.0;
            DHCoupleBoundMinJ3Rad = DHCoupleBoundMinJ3 * Math.PI / 180.0;
        }

        /// <summary>
        /// Decides "parallel arm" from joint 3 alone: it returns true if GetJointLimits reports a
        /// max or min more than 1 degree away from the stored static limit. Example: a static max
        /// of 70.003 and a reported max of 85.0 differ by 14.997, giving true. The 0.003-degree
        /// widening alone never reaches the threshold.
        /// </summary>
        private bool IsParallelArm(Mechanism mech)
        {
            double[] min = new double[6];
            double[] max = new double[6];
            double[] minABB = new double[6];
            double[] maxABB = new double[6];

            mech.GetJointLimits(out min, out max);
            for (int i = 0; i < 6; i++)
            {
                maxABB[i] = Math.Round((max[i] * 180.0) / Math.PI, 3);
                minABB[i] = Math.Round((min[i] * 180.0) / Math.PI, 3);
            }
            if (Math.Abs(DHMaxLimit[2] - maxABB[2]) > 1 ||
                Math.Abs(minABB[2] - DHMinLimit[2]) > 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Looks up joint-3 limits relative to joint 2, in degrees, by substring of the model name.
        /// The branches are tried in order, so the first contained text wins, and an unmatched name
        /// throws.
        /// </summary>
        private void GetJoint3CoupleBounds(string type, out double minBound, out double maxBound)
        {
            if (type.Contains("1410"))
            {
                minBound = -65.0;
                maxBound = 70.0;
            }
            else if (type.Contains("2400"))
            {
                minBound = -60.0;
                maxBound = 65.0;
            }
            else if (type.Contains("4400") || type.Contains("4450"))
            {
                minBound = -60.0;
                maxBound = 60.0;
            }
            else if (type.Contains("6400"))
            {
                minBound = -65.0;
                maxBound = 67.0;
            }
            else if (type.Contains("6660"))
            {
                minBound = -70.0;
                maxBound = 70.0;
            }
            else
            {
                // The out parameters must be assigned before the throw for the method to compile.
                minBound = 0.0;
                maxBound = 0.0;
                throw new System.ArgumentException("unsupport robot type:" + type);
            }
        }
        #region interface

        /// <summary>
        /// Must run after DefineRobotDH and after every change of base, work-object or tool frame,
        /// because the solvers read only the transforms and link values computed here. Throws when
        /// the tool and the work object are both, or neither, held by the robot.
        /// </summary>
        public void PrepareIKCalculation()
        {
            if (bToolRobotHold == bWobjRobotHold)
                throw new System.ArgumentException("RobotHold of ToolData and Wobj should not be same.");

            // A robot-held tool moves with the flange, so targets go through the moving chain.
            // Otherwise the work object is robot-held and the fixed chain is used.
            if (bToolRobotHold)
                mTcpType = TcpType.MovingTcpTargetInObjectFrame;
            else
                mTcpType = TcpType.FixedTcpTargetInObjectFrame;

            //step 1, 预计算工具坐标与工件坐标到关节6的相对位姿
            PrepareKinematicsTargetToJoint6();

            //step 2，预计算位置求解中的驱动量
            PrepareIKPos();
        }

        /// <summary>
        /// Replaces DistanceJoint43 and LengthUpperArm with one link from joint 3 to the wrist
        /// centre, plus that link's angle from the DistanceJoint43 direction. Example: 0.2 and 1.0
        /// give a lengthLink3 of about 1.0198 and an angleLink3Rad of about 1.3734.
        /// </summary>
        private void PrepareIKPos()
        {
            lengthLink3 = Math.Sqrt((DistanceJoint43 * DistanceJoint43) + (LengthUpperArm * LengthUpperArm));
            angleLink3Rad = Math.Atan2(LengthUpperArm, DistanceJoint43);
        }

        /// <summary>
        /// Fills indices 6-8 of a solution row with the quarter-turn counts of joints 1, 4 and 6,
        /// and zeroes index 9 for parallel arms; the row needs at least 10 entries. All six joint
        /// values within 0.00005 of zero are first snapped to 0 in the row itself.
        /// </summary>
        private void KinematicsCalculateConfigRad(ref double[] inOutSolution)
        {
            double tolerance = 0.00005;
            double RAD90 = 1.5707963; //90 deg
            double RAD180 = 3.1415926; //180 deg
            double TMP270 = 4.71238898; // 270 dge
            double TwoPI = 6.28318531; //360 deg
            int[] quandrant = new int[6];

            for (int i = 0; i < 6; i++)
            {
                if (Math.Abs(inOutSolution[i]) < tolerance)
                {
                    inOutSolution[i] = 0;
                }

                switch (i)
                {
                    case 0:
                    case 3:
                    case 5:
                        // Near a positive multiple of 90 degrees, the angle is nudged up by 0.009
                        // before truncation, so a value just below the multiple still counts the
                        // full quarter turn. Example: 1.57078 alone gives 0.99999, which truncates
                        // to 0; nudged it gives 1.00573, which truncates to 1.
                        if (Math.Abs(inOutSolution[i] - RAD90) < tolerance ||
                            Math.Abs(inOutSolution[i] - RAD180) < tolerance ||
                            Math.Abs(inOutSolution[i] - TMP270) < tolerance ||
                            Math.Abs(inOutSolution[i] - TwoPI) < tolerance)
                        {
                            quandrant[i] = (int)((inOutSolution[i] + 0.009) / RAD90);
                        }
                        else if (Math.Abs(inOutSolution[i] + RAD90) < tolerance ||
                            Math.Abs(inOutSolution[i] + RAD180) < tolerance ||
                            Math.Abs(inOutSolution[i] + TMP270) < tolerance)
                        {
                            // Mirror case for negative multiples of 90 degrees: the nudge is
                            // downward, so truncation towards zero still reaches the full count.
                            quandrant[i] = (int)((inOutSolution[i] - 0.009) / RAD90);
                        }
                        else if (Math.Abs(inOutSolution[i] + TwoPI) < 0.00175)
                        {
                            // Within 0.00175 of −2π, the count is set directly to −3 instead of
                            // coming from the division.
                            quandrant[i] = -3;
                        }
                        else
                        {
                            // Otherwise the count is the quotient truncated towards zero; for
                            // example, 2.0 gives 1 and −0.5 gives 0.
                            quandrant[i] = (int)(inOutSolution[i] / RAD90);
                        }
                        break;
                }
            }
            // Truncation towards zero gives small negative angles the same count as small positive
            // ones, so angles below −0.00175 are moved down by one. Example: −0.5 gives a count of
            // 0 and stores −1; 2.0 stores 1.
            inOutSolution[6] = inOutSolution[0] >= -0.00175 ? quandrant[0] : quandrant[0] - 1;

            inOutSolution[7] = inOutSolution[3] >= -0.00175 ? quandrant[3] : quandrant[3] - 1;

            inOutSolution[8] = inOutSolution[5] >= -0.00175 ? quandrant[5] : quandrant[5] - 1;

            // Parallel arms carry no branch number.
            if (DHParallelArm)
            {
                inOutSolution[9] = 0.0;
            }
        }

        /// <summary>
        /// Reorders the first inOutSolutionListLength rows by the Euclidean distance of joints 1-6
        /// to inPreviousJoints, nearest first, swapping whole 10-element rows. Any exception is
        /// reported through msg instead of being thrown.
        /// </summary>
        private void KinematicsSortSolutions(double[] inPreviousJoints,
            ref double[][] inOutSolutionList, ref int inOutSolutionListLength, ref string msg)
        {
            msg = null;
            try
            {
                int i, j, k;
                double[] tmp = new double[10];
                double inPreviousJointsDistance = -1.0, inOutSolutionListDistance = -1.0;

                // For each position k, every later row that is closer than the current row at k is
                // swapped in, and the reference distance is updated. Position k therefore ends up
                // holding the nearest of the remaining rows.
                for (k = 0; k < inOutSolutionListLength; k++)
                {
                    inPreviousJointsDistance = 0;
                    for (i = 0; i < 6; i++)
                    {
                        inPreviousJointsDistance +=
                            (inOutSolutionList[k][i] - inPreviousJoints[i]) *
                            (inOutSolutionList[k][i] - inPreviousJoints[i]);
                    }
                    inPreviousJointsDistance = Math.Sqrt(inPreviousJointsDistance);
                    for (j = k + 1; j < inOutSolutionListLength; j++)
                    {
                        inOutSolutionListDistance = 0.0;
                        for (i = 0; i < 6; i++)
                        {
                            inOutSolutionListDistance +=
                                (inOutSolutionList[j][i] - inPreviousJoints[i]) *
                                (inOutSolutionList[j][i] - inPreviousJoints[i]);
                        }
                        inOutSolutionListDistance = Math.Sqrt(inOutSolutionListDistance);
                        if (inOutSolutionListDistance < inPreviousJointsDistance)
                        {//swap
                            for (i = 0; i < 10; i++)
                            {
                                tmp[i] = inOutSolutionList[k][i];
                                inOutSolutionList[k][i] = inOutSolutionList[j][i];
                                inOutSolutionList[j][i] = tmp[i];
                            }
                            inPreviousJointsDistance = inOutSolutionListDistance;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                msg = "Kin - KinematicsSortSolutions, error " + e.Message;
            }
        }

        /// <summary>
        /// Maps a joint-6 pose back to a target pose for the given TcpType, inverting the chain
        /// used by CalcKinematicsTargetToWristCenter. Both poses are 7-element arrays. An unknown
        /// type returns without writing outTarget.
        /// </summary>
        private void KinematicsJoint6ToTarget(TcpType inTcpType, double[] inPointAtJoint6, ref double[] outTarget)
        {
            double[][] res = new double[6][];
            double[] targetXform = new double[16];
            double[] tmp = new double[16];
            double[] tmp2 = new double[16];

            for (int i = 0; i < 6; i++)
            {
                res[i] = new double[16];
                BasicMath.XFormMakeIdentity(ref res[i]);
            }

            // Fixed TCP: with B the base, U the user frame, O the object frame, W the wrist
            // offset, P the joint-6 pose and T the tool, the target is
            // inv(O)·inv(U)·inv(W)·inv(P)·inv(B)·T.
            if (inTcpType == TcpType.FixedTcpTargetInObjectFrame)
            {
                BasicMath.QuaternionToXForm(mFrameBase, ref res[1]);
                BasicMath.QuaternionToXForm(inPointAtJoint6, ref res[0]);
                res[2][11] = DHWristOffset;
                BasicMath.QuaternionToXForm(mFrameUser, ref res[4]);
                BasicMath.QuaternionToXForm(mFrameObject, ref res[5]);
                BasicMath.QuaternionToXForm(mFrameTool, ref res[3]);
                BasicMath.XFormInverse(res[5], ref res[5]);
                BasicMath.XFormInverse(res[4], ref res[4]);
                BasicMath.XFormInverse(res[2], ref res[2]);
                BasicMath.XFormInverse(res[0], ref res[0]);
                BasicMath.XFormInverse(res[1], ref res[1]);
                BasicMath.XFormMultiply(res[5], res[4], ref tmp);
                BasicMath.XFormMultiply(tmp, res[2], ref tmp2);
                BasicMath.XFormMultiply(tmp2, res[0], ref tmp);
                BasicMath.XFormMultiply(tmp, res[1], ref tmp2);
                BasicMath.XFormMultiply(tmp2, res[3], ref targetXform);
            }
            else if (inTcpType == TcpType.MovingTcpTargetInObjectFrame)
            {
                // Moving TCP: using the same letters, the target is inv(O)·inv(U)·B·P·W·T.
                BasicMath.QuaternionToXForm(mFrameObject, ref res[5]);
                BasicMath.QuaternionToXForm(mFrameUser, ref res[4]);
                BasicMath.QuaternionToXForm(mFrameBase, ref res[1]);
                BasicMath.QuaternionToXForm(inPointAtJoint6, ref res[0]);
                res[2][11] = DHWristOffset;
                BasicMath.QuaternionToXForm(mFrameTool, ref res[3]);
                BasicMath.XFormInverse(res[5], ref res[5]);
                BasicMath.XFormInverse(res[4], ref res[4]);
                BasicMath.XFormMultiply(res[5], res[4], ref tmp);
                BasicMath.XFormMultiply(tmp, res[1], ref tmp2);
                BasicMath.XFormMultiply(tmp2, res[0], ref tmp);
                BasicMath.XFormMultiply(tmp, res[2], ref tmp2);
                BasicMath.XFormMultiply(tmp2, res[3], ref targetXform);
            }
            else
                return;
            BasicMath.XFormToQuaternion(targetXform, ref outTarget);
        }

        /// <summary>
        /// Caches the frame products that do not depend on the target, so each target needs only
        /// two multiplications. With B, U, O, W and T as in KinematicsJoint6ToTarget, it stores
        /// MovingTcpPre = inv(B)·U·O, MovingTcpPos = inv(T)·inv(W), FixedTcpPre = inv(B)·T and
        /// FixedTcpPos = inv(O)·inv(U)·inv(W).
        /// </summary>
        private void PrepareKinematicsTargetToJoint6()
        {
            double[] tmpD = new double[16];
            double[] res = new double[16];
            double[] matR = new double[16];
            double[] matU = new double[16];
            double[] DHWristOffsetXform = new double[16];
            double[] matrixXform = new double[16];
            BasicMath.QuaternionToXForm(mFrameBase, ref matrixXform);
            BasicMath.QuaternionToXForm(mFrameUser, ref matR);
            BasicMath.QuaternionToXForm(mFrameObject, ref matU);
            BasicMath.XFormMakeIdentity(ref DHWristOffsetXform);
            DHWristOffsetXform[11] = DHWristOffset;
            BasicMath.QuaternionToXForm(mFrameTool, ref tmpD);
            // From here on, matrixXform holds inv(B) and DHWristOffsetXform holds inv(W); the
            // products below reuse both.
            BasicMath.XFormInverse(matrixXform, ref matrixXform);
            BasicMath.XFormInverse(DHWristOffsetXform, ref DHWristOffsetXform);
            BasicMath.XFormMultiply(matrixXform, matR, ref res);
            BasicMath.XFormMultiply(res, matU, ref MovingTcpPre);

            // U and O are inverted only after MovingTcpPre has used them in forward form.
            BasicMath.XFormInverse(matU, ref matU);
            BasicMath.XFormInverse(matR, ref matR);
            BasicMath.XFormMultiply(matrixXform, tmpD, ref FixedTcpPre);
            BasicMath.XFormMultiply(matU, matR, ref res);
            BasicMath.XFormMultiply(res, DHWristOffsetXform, ref FixedTcpPos);

            // The tool transform is inverted last, because FixedTcpPre above needs it un-inverted.
            BasicMath.XFormInverse(tmpD, ref tmpD);
            BasicMath.XFormMultiply(tmpD, DHWristOffsetXform, ref MovingTcpPos);
        }

        /// <summary>
        /// Turns a 7-element target pose into the joint-6 pose in the robot base frame. It returns
        /// the result both as a 4x4 transform for the orientation step and as a 7-element pose for
        /// the position step. Errors, including an unset TcpType, come back in msg; callers test
        /// msg for null before using the outputs.
        /// </summary>
        private void CalcKinematicsTargetToWristCenter(TcpType inTcpType, double[] inTarget, ref double[] outPointAtJoint6, ref double[] outMatrixAtJoint6, ref string msg)
        {
            msg = null;
            try
            {
                double[] tmp = new double[16];
                double[] targetXform = new double[16];

                BasicMath.QuaternionToXForm(inTarget, ref targetXform);

                if (inTcpType == TcpType.FixedTcpTargetInObjectFrame)
                {
                    // Fixed TCP: the joint-6 transform is inv(B)·T·inv(X)·inv(O)·inv(U)·inv(W),
                    // where X is the target.
                    BasicMath.XFormInverse(targetXform, ref targetXform);
                    BasicMath.XFormMultiply(FixedTcpPre, targetXform, ref tmp);
                    BasicMath.XFormMultiply(tmp, FixedTcpPos, ref outMatrixAtJoint6);
                }
                else if (inTcpType == TcpType.MovingTcpTargetInObjectFrame)
                {
                    // Moving TCP: the joint-6 transform is inv(B)·U·O·X·inv(T)·inv(W).
                    BasicMath.XFormMultiply(MovingTcpPre, targetXform, ref tmp);
                    BasicMath.XFormMultiply(tmp, MovingTcpPos, ref outMatrixAtJoint6);
                }
                else
                {
                    msg = "Kin - KinematicsTargetToJoint6, error: Unknown inTcpType";
                    return;
                }
                // Indices 0-2 of the resulting pose are the wrist-centre position that the
                // position solvers read.
                BasicMath.XFormToQuaternion(outMatrixAtJoint6, ref outPointAtJoint6);
            }
            catch (Exception e)
            {
                msg = "Kin - KinematicsTargetToJoint6, error: " + e.Message;
            }
        }

        /// <summary>
        /// Solves joints 1-3 from the wrist-centre position for up to four shoulder/arm
        /// combinations. It keeps those within limits and, for serial arms, away from the elbow
        /// singularity, and packs them into outPosList. Returns OutsideReach, Singularity or
        /// OutOfRange with numPosSolution 0, or Other with −1 after an exception.
        /// </summary>
        private MotionErrorType KinematicsInversePos(double[] inPointAtJoint6,
            ref int numPosSolution, ref double[][] outPosList, ref string msg)
        {
            msg = null;
            numPosSolution = 0;
            try
            {
                int i, j;
                double x2y2, ztemp, s1sol;
                double tmpD = 0.0;
                double[] cosIndrive = new double[2];
                double[] angle = new double[7];
                // s holds the two candidate values for joints 1, 2 and 3 of the current branch.
                // jtemp holds the four combined candidates, row 2i+j for joint-1 choice i and
                // joint-2 choice j. The value 9999.9 marks a failed branch.
                double[][] s = new double[3][];
                double[][] jtemp = new double[4][];
                double PI = 3.1415926;

                for (i = 0; i < 3; i++)
                {
                    s[i] = new double[2];
                }

                for (i = 0; i < 4; i++)
                {
                    jtemp[i] = new double[6];
                }

                //求解关节角2,3，3个解
                s[0][0] = Math.Atan2(inPointAtJoint6[1], inPointAtJoint6[0]);
                // Rows 0-1 face the wrist centre. Rows 2-3 use joint 1 turned by half a turn,
                // which reaches the same point by bending backwards.
                jtemp[0][0] = s[0][0];
                jtemp[1][0] = s[0][0];
                if (s[0][0] > 0)
                    s[0][1] = s[0][0] - PI;
                else
                    s[0][1] = s[0][0] + PI;
                jtemp[2][0] = s[0][1];
                jtemp[3][0] = s[0][1];

                for (i = 0; i < 2; i++)
                {
                    // Within 0.05 rad of ±90 degrees the cosine is near zero, so the radial
                    // distance is taken from y and the sine instead. Either way, s1sol is the
                    // signed horizontal distance from joint 2, and it is negative for the
                    // turned-back joint 1.
                    if (Math.Abs(Math.Abs(s[0][i]) - (PI / 2)) < 0.05)
                    {
                        s1sol = inPointAtJoint6[1] / Math.Sin(s[0][i]) - DistanceJoint21;
                    }
                    else
                    {
                        s1sol = inPointAtJoint6[0] / Math.Cos(s[0][i]) - DistanceJoint21;
                    }
                    ztemp = inPointAtJoint6[2] - HeightJoint2;
                    cosIndrive[0] = Math.Atan2(ztemp, s1sol);
                    // Law of cosines in the arm plane: with r the distance from joint 2 to the
                    // wrist centre, tmpD = (r² + DistanceJoint32² − lengthLink3²) /
                    // (2·DistanceJoint32·r). Example: r = 1.0, DistanceJoint32 = 0.7 and
                    // lengthLink3 = 1.0 give 0.35; r = 2.0 gives about 1.246, which is out of
                    // reach.
                    tmpD = -(lengthLink3 * lengthLink3 - s1sol * s1sol - ztemp * ztemp
                        - DistanceJoint32 * DistanceJoint32) / (2 * DistanceJoint32) / Math.Sqrt(s1sol * s1sol + ztemp * ztemp);

                    if (tmpD > 1 || tmpD < -1)
                    {
                        jtemp[2 * i][1] = 9999.9;
                        jtemp[2 * i + 1][1] = 9999.9;
                    }
                    else
                    {
                        // The two elbow branches place joint 2 on either side of the line to the
                        // wrist centre, offset by the same angle.
                        double acosTmp = Math.Acos(tmpD);
                        s[1][0] = (-acosTmp) - cosIndrive[0];
                        jtemp[2 * i][1] = s[1][0];
                        s[1][1] = acosTmp - cosIndrive[0];
                        jtemp[2 * i + 1][1] = s[1][1];

                        for (j = 0; j < 2; j++)
                        {
                            // The horizontal distance left after link 2, divided by lengthLink3,
                            // is the cosine of the equivalent link's direction. Outside [−1, 1],
                            // joint 3 of this branch gets the 9999.9 marker.
                            x2y2 = (s1sol - DistanceJoint32 * Math.Cos(s[1][j])) / lengthLink3;

                            if (x2y2 > 1 || x2y2 < -1)
                            {
                                jtemp[2 * i + j][2] = 9999.9;
                            }
                            else
                            {
                                acosTmp = Math.Acos(x2y2);
                                // acos gives only the magnitude, so both signs are formed, and the
                                // vertical test below keeps the one whose height matches ztemp.
                                // angleLink3Rad converts the equivalent-link angle into the
                                // joint-3 angle.
                                s[2][0] = acosTmp - s[1][j] - angleLink3Rad;
                                s[2][1] = (-acosTmp) - s[1][j] - angleLink3Rad;

                                if ((DistanceJoint32 * Math.Sin(s[1][j]) + ztemp) < 0.0)
                                {
                                    jtemp[2 * i + j][2] = s[2][0];
                                }
                                else
                                {
                                    jtemp[2 * i + j][2] = s[2][1];
                                }

                                // One full turn keeps joint 2 at or below π/2 and joint 3 at or
                                // above −2π.
                                if (jtemp[2 * i + j][1] > PI / 2.0)
                                {
                                    jtemp[2 * i + j][1] = jtemp[2 * i + j][1] - 2 * PI;
                                }
                                if (jtemp[2 * i + j][2] < -2 * PI)
                                {
                                    jtemp[2 * i + j][2] = jtemp[2 * i + j][2] + 2 * PI;
                                }
                                // Counts the branches that passed both acos steps. This count only
                                // decides OutsideReach and is recounted after the limit check.
                                numPosSolution = numPosSolution + 1;
                            }
                        }
                    }
                }

                if (numPosSolution == 0)
                {
                    numPosSolution = 0;
                    return MotionErrorType.OutsideReach;
                }

                // A wrist centre within 0.0005 of the joint-1 axis leaves joint 1 undefined. This
                // is tested only after at least one branch has reached the point.
                if (IsSingularity(inPointAtJoint6, angle, SingularityType.ArmSingularity))
                {
                    numPosSolution = 0;
                    return MotionErrorType.Singularity;
                }

                numPosSolution = 0;
                for (i = 0; i < 4; i++)
                {
                    if (jtemp[i][1] != 9999.9 && jtemp[i][2] != 9999.9)
                    {
                        // Shifts joint 2 by π/2 into the angle that the limits use. For parallel
                        // arms, joint 3 is then stored as its sum with joint 2, so the limit check
                        // and the outputs see the coupled value.
                        jtemp[i][1] = jtemp[i][1] + (PI / 2.0);
                        if (DHParallelArm)
                        {
                            jtemp[i][2] = jtemp[i][2] + jtemp[i][1];
                        }
                        // 检查3轴角度
                        double[] outOfLimit3 = new double[6];
                        // Only branches with joints 1-3 inside the limits, including the coupling
                        // band for parallel arms, are kept, packed to the front of outPosList.
                        if (KinematicsCheckLimit3(jtemp[i], ref outOfLimit3) == -1)
                        {
                            for (j = 0; j < 3; j++)
                            {
                                outPosList[numPosSolution][j] = jtemp[i][j];
                            }
                            if (!DHParallelArm)
                            {
                                // Stores 2i as the base of the branch number: 0, 2, 4 or 6 for
                                // rows 0-3. The orientation solver adds 1 when joint 5 is
                                // negative.
                                outPosList[numPosSolution][3] = i + i;
                            }
                            numPosSolution = numPosSolution + 1;
                        }
                    }
                }

                if (numPosSolution == 0)
                {
                    return MotionErrorType.OutOfRange;
                }

                // Serial arms only: branches with joint 3 near −angleLink3Rad are dropped, and the
                // result is Singularity if all of them are.
                if (!DHParallelArm)
                {
                    int[] singularIdx = new int[8];
                    int idxCount = 0;

                    for (i = 0; i < numPosSolution; i++)
                    {
                        if (IsSingularity(inPointAtJoint6, outPosList[i], SingularityType.ElbowSingularity))
                        {
                            singularIdx[idxCount++] = i;
                        }
                    }

                    if (idxCount > 0)
                    {
                        if (idxCount == numPosSolution)
                        {
                            numPosSolution = 0;
                            return MotionErrorType.Singularity;
                        }
                        else
                        {
                            // remove the singular points
                            List<double[]> tmpList = new List<double[]>();
                            // singularIdx is ascending, so pointer j walks it while i walks the
                            // list. After the last singular index, j reaches an unused slot
                            // holding 0, which no later i can equal. Example: with three branches
                            // and index 1 singular, rows 0 and 2 are kept as rows 0 and 1.
                            for (i = 0, j = 0; i < numPosSolution; i++)
                            {
                                if (i == singularIdx[j])
                                {
                                    j++;
                                }
                                else
                                {
                                    tmpList.Add(outPosList[i]);
                                }
                            }
                            // Rows beyond the new count are ignored by callers, because they stop
                            // at numPosSolution.
                            numPosSolution -= idxCount;
                            for (i = 0; i < numPosSolution; i++)
                            {
                                outPosList[i] = tmpList[i];
                            }
                        }
                    }


                }

                return MotionErrorType.None;
            }
            catch (Exception e)
            {
                // −1 signals an exception to KinematicsInverse, which passes it on as the solution
                // count.
                numPosSolution = -1;
                msg = "Kin - KinematicsInversePos: " + e.Message.ToString();
            }
            return MotionErrorType.Other;
        }

        /// <summary>
        /// For each position branch, computes two wrist solutions for joints 4-6 from the joint-6
        /// rotation and wraps them towards [−π, π]. It drops those outside limits or near the wrist
        /// singularity and expands the rest through KinematicsCalculateMoreSolutions into
        /// outSolutionList. The rows of inPosList are modified in place.
        /// </summary>
        private MotionErrorType KinematicsInverseOrientation(double[] inMatrixJoint6, int inNumPosSolution, double[][] inPosList,
            ref int outNumFinalSolution, ref double[][] outSolutionList, ref string msg)
        {
            msg = null;
            outNumFinalSolution = 0;

            try
            {
                int i, j, k;
                double inP2 = 0.0;
                double inP1 = 0.0;
                double[] tmp = new double[6];
                double[] s12 = new double[2];
                double[][] inTheta6AndTheta5 = new double[2][];
                double[][] inaaAndss = new double[2][];
                // Alias, not a copy; the matrix is only read.
                double[] inOutMatrixAtJoint6 = inMatrixJoint6;
                // Up to 4 position branches × 2 wrist solutions = 8 rows.
                double[][] outSolutionListTemp = new double[8][];
                double PI = 3.1415926;
                double pos2, pos3, s2, s23, c2, c23;
                double tolerance = 0.00005;
                int solvedOrientation = 0;
                for (i = 0; i < 2; i++)
                {
                    inTheta6AndTheta5[i] = new double[6];
                }
                for (i = 0; i < 2; i++)
                {
                    inaaAndss[i] = new double[2];
                }
                for (i = 0; i < 8; i++)
                {
                    outSolutionListTemp[i] = new double[10];
                }

                for (i = 0; i < inNumPosSolution; i++)
                {
                    if (DHParallelArm)
                    {
                        // Undoes the coupling and the π/2 shift applied in KinematicsInversePos,
                        // so the trigonometry below works on the solver's internal joint-2 and
                        // joint-3 angles.
                        inPosList[i][2] = inPosList[i][2] - inPosList[i][1];
                    }
                    inPosList[i][1] = inPosList[i][1] - (PI / 2.0);
                    inTheta6AndTheta5[0][0] = inPosList[i][0];
                    inTheta6AndTheta5[0][1] = inPosList[i][1];
                    inTheta6AndTheta5[0][2] = inPosList[i][2];
                    s2 = Math.Sin(inTheta6AndTheta5[0][0]); //Joint3关节角解的计算，2个解
                    c2 = Math.Cos(inTheta6AndTheta5[0][0]);
                    s23 = Math.Sin(inTheta6AndTheta5[0][1] + inTheta6AndTheta5[0][2]);
                    c23 = Math.Cos(inTheta6AndTheta5[0][1] + inTheta6AndTheta5[0][2]);
                    // Joint 4 comes from elements 2, 6 and 10 of the joint-6 rotation, combined
                    // with the sine and cosine of joint 1 and of joints 2+3. The second wrist
                    // solution adds π.
                    inP1 = s2 * inOutMatrixAtJoint6[2] - c2 * inOutMatrixAtJoint6[6];
                    inP2 = c2 * c23 * inOutMatrixAtJoint6[2] + s2 * c23 * inOutMatrixAtJoint6[6] - s23 * inOutMatrixAtJoint6[10];
                    inTheta6AndTheta5[0][3] = Math.Atan2(inP1, inP2);
                    inTheta6AndTheta5[1][3] = inTheta6AndTheta5[0][3] + PI;
                    pos3 = Math.Sin(inTheta6AndTheta5[0][3]);
                    pos2 = Math.Cos(inTheta6AndTheta5[0][3]);
                    // Joint 5 comes from the same three elements, projected with joint 4's sine
                    // and cosine. Adding π places the first value roughly in (0, 2π], and the
                    // second wrist solution negates it.
                    tmp[0] = -c2 * c23 * pos2 * inOutMatrixAtJoint6[2] - s2 * pos3 * inOutMatrixAtJoint6[2];
                    tmp[1] = -s2 * c23 * pos2 * inOutMatrixAtJoint6[6] + c2 * pos3 * inOutMatrixAtJoint6[6];
                    tmp[2] = pos2 * s23 * inOutMatrixAtJoint6[10];
                    inP1 = 0.0;
                    for (j = 0; j < 3; j++)
                    {
                        inP1 += tmp[j];
                    }
                    tmp[3] = c2 * s23 * inOutMatrixAtJoint6[2];
                    tmp[4] = s2 * s23 * inOutMatrixAtJoint6[6];
                    tmp[5] = c23 * inOutMatrixAtJoint6[10];
                    inP2 = 0;
                    for (j = 3; j < 6; j++)
                    {
                        inP2 += tmp[j];
                    }
                    inTheta6AndTheta5[0][4] = Math.Atan2(inP1, inP2) + PI;
                    inTheta6AndTheta5[1][4] = -inTheta6AndTheta5[0][4];

                    //Joint6关节角解的计算，2个解
                    if (Math.Abs(inOutMatrixAtJoint6[8]) < tolerance && Math.Abs(inOutMatrixAtJoint6[9]) < tolerance)
                    {
                        // When elements 8 and 9 are both within 0.00005 of zero, the general
                        // formula further down would evaluate atan2(0, 0). Joint 6 is then taken
                        // from elements 1 and 5 together with joint 1. The branches depend on the
                        // sign of element 10 and on whether the reported joint 2 is positive, and
                        // the two solutions differ by π.
                        if (inOutMatrixAtJoint6[10] > 0)
                        {
                            // inTheta6AndTheta5[0][1] has π/2 removed, so adding it back tests the
                            // reported joint-2 angle.
                            if (inTheta6AndTheta5[0][1] + PI / 2.0 > 0)
                            {
                                inTheta6AndTheta5[0][5] = (-Math.Atan2(inOutMatrixAtJoint6[1], inOutMatrixAtJoint6[5])) - inTheta6AndTheta5[0][0] + PI;
                                inTheta6AndTheta5[1][5] = inTheta6AndTheta5[0][5] - PI;
                            }
                            else
                            {
                                inTheta6AndTheta5[0][5] = (-Math.Atan2(inOutMatrixAtJoint6[1], inOutMatrixAtJoint6[5])) - inTheta6AndTheta5[0][0];
                                inTheta6AndTheta5[1][5] = inTheta6AndTheta5[0][5] + PI;
                            }
                        }
                        else
                        {
                            if (inTheta6AndTheta5[0][1] + PI / 2.0 > 0)
                            {
                                inTheta6AndTheta5[0][5] = Math.Atan2(inOutMatrixAtJoint6[1], inOutMatrixAtJoint6[5]) + inTheta6AndTheta5[0][0];
                                inTheta6AndTheta5[1][5] = inTheta6AndTheta5[0][5] + PI;
                            }
                            else
                            {
                                inTheta6AndTheta5[0][5] = Math.Atan2(inOutMatrixAtJoint6[1], inOutMatrixAtJoint6[5]) + inTheta6AndTheta5[0][0] + PI;
                                inTheta6AndTheta5[1][5] = inTheta6AndTheta5[0][5] - PI;
                            }
                        }
                    }
                    else
                    {
                        // General case: joint 6 comes from elements 8 and 9, weighted by terms of
                        // joint 5, joints 2+3 and joint 4. The second solution negates both
                        // arguments, which moves the angle by π.
                        s12[0] = Math.Sin(inTheta6AndTheta5[0][4]);
                        s12[1] = Math.Cos(inTheta6AndTheta5[0][4]);
                        inaaAndss[0][0] = (-s23 * pos2 * s12[1]) + (c23 * s12[0]);
                        inaaAndss[0][1] = s23 * pos3;
                        inaaAndss[1][0] = inaaAndss[0][1];
                        inaaAndss[1][1] = -inaaAndss[0][0];
                        inP1 = (inaaAndss[0][0] * inOutMatrixAtJoint6[9]) - (inaaAndss[1][0] * inOutMatrixAtJoint6[8]);
                        inP2 = (inaaAndss[1][1] * inOutMatrixAtJoint6[8]) - (inaaAndss[0][1] * inOutMatrixAtJoint6[9]);
                        inTheta6AndTheta5[0][5] = Math.Atan2(inP1, inP2) - PI;
                        inTheta6AndTheta5[1][5] = Math.Atan2(-inP1, -inP2) - PI;
                    }
                    // Each position branch yields two rows: j = 0 takes the first wrist solution,
                    // and j = 1 takes the twin with joint 4 + π, joint 5 negated and the second
                    // joint-6 value.
                    for (j = 0; j < 2; j++)
                    {
                        outSolutionListTemp[solvedOrientation][0] = inTheta6AndTheta5[0][0];
                        // Restores the π/2 shift and, for parallel arms, the coupled joint 3,
                        // matching the convention of the limit checks.
                        outSolutionListTemp[solvedOrientation][1] = inTheta6AndTheta5[0][1] + PI / 2.0;
                        outSolutionListTemp[solvedOrientation][2] = inTheta6AndTheta5[0][2];
                        if (DHParallelArm)
                        {
                            outSolutionListTemp[solvedOrientation][2] = outSolutionListTemp[solvedOrientation][2] + outSolutionListTemp[solvedOrientation][1];
                        }
                        // j = 0 gets atan2 − π and j = 1 gets the atan2 value itself, because the
                        // twin was built by adding π.
                        outSolutionListTemp[solvedOrientation][3] = inTheta6AndTheta5[j][3] - PI;
                        outSolutionListTemp[solvedOrientation][4] = inTheta6AndTheta5[j][4];
                        outSolutionListTemp[solvedOrientation][5] = inTheta6AndTheta5[j][5];

                        // Tested before the wrap below: a negative joint 5 makes the branch number
                        // odd.
                        if (inTheta6AndTheta5[j][4] < 0)
                        {
                            outSolutionListTemp[solvedOrientation][9] = inPosList[i][3] + 1;
                        }
                        else
                        {
                            outSolutionListTemp[solvedOrientation][9] = inPosList[i][3];
                        }
                        solvedOrientation++;
                    }
                }

                double[] outOfLimit = new double[6];
                bool outOfLimit6 = false;
                bool outOfLimitWrist = false;
                // Each of joints 4-6 is moved by at most one full turn towards [−π, π] before the
                // wrist checks.
                for (i = 0; i < solvedOrientation; i++)
                {
                    for (j = 3; j < 6; j++)
                    {
                        if (outSolutionListTemp[i][j] > PI)
                        {
                            outSolutionListTemp[i][j] -= PI + PI;
                        }
                        else if (outSolutionListTemp[i][j] < -PI)
                        {
                            outSolutionListTemp[i][j] += PI + PI;
                        }
                    }
                    outOfLimit6 = false;
                    outOfLimitWrist = false;
                    // Wrist limits are checked first. Only rows within limits are tested for the
                    // wrist singularity, and only rows passing both are expanded.
                    if (KinematicsCheckLimitWrist3(outSolutionListTemp[i], ref outOfLimit) != -1)
                    {
                        outOfLimit6 = true;
                    }
                    if (!outOfLimit6 && IsSingularity(null, outSolutionListTemp[i], SingularityType.WristSingularity))
                    {
                        outOfLimitWrist = true;
                    }
                    if (!outOfLimit6 && !outOfLimitWrist)
                    {
                        KinematicsCalculateMoreSolutions(outSolutionListTemp[i], ref outSolutionList, ref outNumFinalSolution, ref msg);
                    }
                }

                // The flags are reset for each row, so when nothing survives, the reason follows
                // the last row examined: Singularity if that row was near the wrist singularity,
                // OutOfRange otherwise.
                if (outNumFinalSolution == 0)
                {
                    if (outOfLimitWrist)
                    {
                        return MotionErrorType.Singularity;
                    }
                    else
                    {
                        return MotionErrorType.OutOfRange;
                    }
                }

                return MotionErrorType.None;
            }
            catch (Exception e)
            {
                outNumFinalSolution = -1;
                msg = "Kin - KinematicsInverseOrientation: " + e.Message.ToString();
            }
            return MotionErrorType.Other;
        }

        /// <summary>
        /// Runs the position and orientation solvers in sequence. outSolutionList is replaced by 48
        /// zeroed rows of 10, enough for 8 wrist rows × at most 6 whole-turn variants. If the
        /// position step fails, its count (0, or −1 after an exception) becomes the final count.
        /// </summary>
        private MotionErrorType KinematicsInverse(double[] inPointAtJoint6, double[] inMatrixAtJoint6,
            ref int outNumFinalSolution, ref double[][] outSolutionList, ref string msg)
        {
            MotionErrorType err;
            int i;
            int numPosSolution = 0;
            msg = null;
            // Four columns: joints 1-3 and the base of the branch number.
            double[][] outPosList = new double[8][];
            for (i = 0; i < 8; i++)
            {
                outPosList[i] = new double[4];
            }
            outSolutionList = new double[48][];
            for (i = 0; i < 48; i++)
            {
                outSolutionList[i] = new double[10];
            }

            err = KinematicsInversePos(inPointAtJoint6, ref numPosSolution, ref outPosList, ref msg);
            if (err == MotionErrorType.None)
            {
                err = KinematicsInverseOrientation(inMatrixAtJoint6, numPosSolution, outPosList,
                    ref outNumFinalSolution, ref outSolutionList, ref msg);
            }
            else
            {
                outNumFinalSolution = numPosSolution;
            }

            return err;
        }

        /// <summary>
        /// Checks joints 1-3 against their limits and returns the index of the joint with the
        /// largest excess, or −1 when all pass. outOfLimit receives each joint's excess in radians,
        /// or 0 when it is inside. On ties, the lower index is kept.
        /// </summary>
        private int KinematicsCheckLimit3(double[] inJoints, ref double[] outOfLimit)
        {
            int i, idx;
            double maxBound, minBound;
            double tmpD, tmpD2;
            double max = 0;
            idx = -1;
            for (i = 0; i < 3; i++)
            {
                if (i == 2 && DHParallelArm) // D vs D+E 角度耦合检查
                {
                    // For parallel arms, joint 3 must also lie within the coupling band around
                    // joint 2. Example: joint 2 = 0.3 with a band of −1.1 to +1.2 allows [−0.8,
                    // 1.5], further clipped by the static limits.
                    maxBound = (inJoints[1] + DHCoupleBoundMaxJ3Rad) < DHMaxLimitRad[i] ? (inJoints[1] + DHCoupleBoundMaxJ3Rad) : DHMaxLimitRad[i];
                    minBound = (DHMinLimitRad[i] > (inJoints[1] + DHCoupleBoundMinJ3Rad)) ? DHMinLimitRad[i] : (inJoints[1] + DHCoupleBoundMinJ3Rad);
                }
                else
                {
                    maxBound = DHMaxLimitRad[i];
                    minBound = DHMinLimitRad[i];
                }


                outOfLimit[i] = 0;
                // Only the violated side gives a positive difference, so the larger of the two
                // differences is the excess. Example: limits [−1, 1] and an angle of 1.2 give −2.2
                // and 0.2, so the excess is 0.2.
                if (inJoints[i] < minBound || inJoints[i] > maxBound)
                {
                    tmpD = minBound - inJoints[i];
                    tmpD2 = inJoints[i] - maxBound;
                    outOfLimit[i] = tmpD > tmpD2 ? tmpD : tmpD2;
                    if (outOfLimit[i] > max)
                    {
                        max = outOfLimit[i];
                        idx = i;
                    }
                }
            }
            return idx;
        }

        /// <summary>
        /// Same check for joints 4-6 against the static limits only; returns 3, 4 or 5, or −1.
        /// </summary>
        private int KinematicsCheckLimitWrist3(double[] inJoints, ref double[] outOfLimit)
        {
            int i, idx;
            double tmpD, tmpD2;
            double max = 0;
            idx = -1;
            for (i = 3; i < 6; i++)
            {
                outOfLimit[i] = 0;
                if (inJoints[i] < DHMinLimitRad[i] || inJoints[i] > DHMaxLimitRad[i])
                {
                    tmpD = DHMinLimitRad[i] - inJoints[i];
                    tmpD2 = inJoints[i] - DHMaxLimitRad[i];
                    outOfLimit[i] = tmpD > tmpD2 ? tmpD : tmpD2;
                    if (outOfLimit[i] > max)
                    {
                        max = outOfLimit[i];
                        idx = i;
                    }
                }
            }
            return idx;
        }

        /// <summary>
        /// ptJoint6 is read only for the arm test, and inJoints only for the elbow and wrist tests,
        /// so callers pass null for whichever is unused.
        /// </summary>
        private bool IsSingularity(double[] ptJoint6, double[] inJoints, SingularityType type)
        {
            switch (type)
            {
                case SingularityType.ArmSingularity:
                    // Squared horizontal distance of the wrist centre from the joint-1 axis;
                    // 0.00000025 is 0.0005 squared.
                    if ((ptJoint6[0] * ptJoint6[0] + ptJoint6[1] * ptJoint6[1]) <= 0.00000025)
                        return true;
                    break;
                case SingularityType.ElbowSingularity:
                    // Flags joint 3 within 0.0172 rad of −angleLink3Rad. Only serial arms reach
                    // this test, so joint 3 here is not coupled to joint 2.
                    if (Math.Abs(inJoints[2] + angleLink3Rad) < 0.0172)
                        return true;
                    break;
                case SingularityType.WristSingularity:
                    // Flags joint 5 within 0.0122 rad of zero.
                    if (Math.Abs(inJoints[4]) < 0.0122)
                        return true;
                    break;
            }
            return false;
        }

        /// <summary>
        /// Appends every combination of joint 4 and joint 6 that differs from the given row by
        /// whole turns and stays inside the widened limits: up to 2 joint-4 values and 3 joint-6
        /// values, so at most 6 rows. Example: limits of ±7.0 with joints 4 and 6 at 0.5 give joint
        /// 4 in {0.5, 6.78} and joint 6 in {0.5, 6.78, −5.78}. Each appended row gets its
        /// quarter-turn counts, and the input row is overwritten.
        /// </summary>
        private void KinematicsCalculateMoreSolutions(double[] inCurrentJoints,
            ref double[][] inOutSolutionList, ref int inOutListLength, ref string msg)
        {
            msg = null;
            try
            {
                double TwoPI = 6.2831853;
                double[] alt_j4 = new double[2];
                double[] alt_j6 = new double[3];
                int j6Count = 1;

                // 9999.9999 marks an empty slot.
                alt_j4[0] = inCurrentJoints[3];
                alt_j4[1] = 9999.9999;
                alt_j6[0] = inCurrentJoints[5];
                alt_j6[1] = 9999.9999;
                alt_j6[2] = 9999.9999;
                // At most one extra joint-4 value is taken, and the upward turn is preferred.
                if ((inCurrentJoints[3] + TwoPI) < DHMaxLimitRad[3])
                {
                    alt_j4[1] = inCurrentJoints[3] + TwoPI;
                }
                else if ((inCurrentJoints[3] - TwoPI) > DHMinLimitRad[3])
                {
                    alt_j4[1] = inCurrentJoints[3] - TwoPI;
                }

                // Joint 6 may gain both neighbouring turns; the counter puts the downward turn in
                // slot 1 when the upward one was not added.
                if ((inCurrentJoints[5] + TwoPI) < DHMaxLimitRad[5])
                {
                    alt_j6[j6Count++] = inCurrentJoints[5] + TwoPI;
                }
                if ((inCurrentJoints[5] - TwoPI) > DHMinLimitRad[5])
                {
                    alt_j6[j6Count] = inCurrentJoints[5] - TwoPI;
                }

                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        // The base angles are not rechecked here; the caller has already passed
                        // them through KinematicsCheckLimitWrist3.
                        if (alt_j4[i] != 9999.9999 && alt_j6[j] != 9999.9999)
                        {
                            inCurrentJoints[3] = alt_j4[i];
                            inCurrentJoints[5] = alt_j6[j];

                            for (int k = 0; k < 6; k++)
                            {
                                inOutSolutionList[inOutListLength][k] = inCurrentJoints[k];
                            }
                            // Serial arms copy the branch number; parallel arms get 0 from
                            // KinematicsCalculateConfigRad.
                            if (!DHParallelArm)
                            {
                                inOutSolutionList[inOutListLength][9] = inCurrentJoints[9];
                            }
                            KinematicsCalculateConfigRad(ref inOutSolutionList[inOutListLength]);
                            // The destination from KinematicsInverse has 48 rows, enough for 8
                            // input rows × 6.
                            inOutListLength++;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                inOutListLength = -1;
                msg = "Kin - KinematicsCalculateMoreSolutions, error: " + e.Message.ToString();
            }
            return;
        }

        /// <summary>
        /// Returns baseAngle or baseAngle ± 2π, whichever is nearest prevAngle among the values
        /// strictly inside (min, max). baseAngle itself is kept even if it lies outside the range.
        /// With equal distances, the later candidate wins because of the &lt;= test. Example: base
        /// 3.0, previous −3.0 and limits ±5 give 3.0 − 2π = −3.283, which is 0.283 away and inside,
        /// so it is returned.
        /// </summary>
        private double Close2Prev(double baseAngle, double prevAngle, double max, double min)
        {
            double twoPI = 6.2831853;
            double offAngle;
            double outAngle = baseAngle;
            double minOffset;
            double curOffset;

            minOffset = Math.Abs(baseAngle - prevAngle);
            for (int i = -1; i < 2; i += 2)
            {
                offAngle = baseAngle + twoPI * i;
                curOffset = Math.Abs(offAngle - prevAngle);
                if (offAngle < max && offAngle > min &&
                    curOffset <= minOffset)
                {
                    minOffset = curOffset;
                    outAngle = offAngle;
                }
            }

            return outAngle;
        }

        /// <summary>
        /// Checks joints 1, 4 and 6 in that order and returns true at the first whose change
        /// exceeds 1.57079 rad, leaving that change in changeAngle. Otherwise changeAngle is reset
        /// to 0.
        /// </summary>
        private bool CheckJointChange(double[] jointAngle, double[] prevAngle, ref double changeAngle)
        {
            double jointChangeMax = 1.57079;
            int[] checkIndex = { 0, 3, 5 };//only check j1,j4,j6
            for (int i = 0; i < 3; i++)
            {
                changeAngle = Math.Abs(prevAngle[checkIndex[i]] - jointAngle[checkIndex[i]]);
                if (changeAngle > jointChangeMax)
                    return true;
            }
            changeAngle = 0.0;
            return false;
        }

        /// <summary>
        /// Scales |data| by the range stored for the error type, giving a value in [0, 0.99].
        /// Example: a range of 3.1415926 with data 1.0 gives about 0.318, and data 4.0 gives 0.99.
        /// </summary>
        private double CalcErrorRangeData(MotionErrorType type, double data)
        {
            double range = MotionErrorRange[(int)type];
            double dataAbs = Math.Abs(data);
            if (dataAbs >= range)
            {
                return 0.99;
            }
            return dataAbs / range;
        }

        /// <summary>
        /// Solves one configuration directly instead of enumerating them. config[0] = 1 selects the
        /// turned-back joint 1; config[1] = 0 takes −acos for joint 2; any other value +acos;
        /// config[2] ≠ 0 selects the twin wrist. outJoints needs at least 10 entries, and indices
        /// 6-8 are not written. Each failure returns at once, with ErrorRangeData set for reach and
        /// limit failures.
        /// </summary>
        private MotionErrorType KinematicsInverseInConfig(double[] inPointAtJoint6, double[] inMatrixAtJoint6, int[] config,
            ref double[] outJoints, ref string msg)
        {
            msg = null;
            double PI = 3.1415926;
            int idx;
            double[] outOfLimit3 = new double[6];
            // calculate position
            try
            {
                double c2, c3;
                double x2y2, ztemp, s1sol;
                double tmpD = 0.0;

                outJoints[0] = Math.Atan2(inPointAtJoint6[1], inPointAtJoint6[0]);
                if (config[0] == 1) //Shoulder
                {
                    if (outJoints[0] > 0)
                        outJoints[0] -= PI;
                    else
                        outJoints[0] += PI;
                }

                // Same near-±90-degree switch to y and the sine as in KinematicsInversePos.
                if (Math.Abs(Math.Abs(outJoints[0]) - (PI / 2)) < 0.05)
                {
                    s1sol = inPointAtJoint6[1] / Math.Sin(outJoints[0]) - DistanceJoint21;
                }
                else
                {
                    s1sol = inPointAtJoint6[0] / Math.Cos(outJoints[0]) - DistanceJoint21;
                }
                ztemp = inPointAtJoint6[2] - HeightJoint2;

                c2 = Math.Atan2(ztemp, s1sol);
                tmpD = -(lengthLink3 * lengthLink3 - s1sol * s1sol - ztemp * ztemp - DistanceJoint32 * DistanceJoint32) / (2 * DistanceJoint32) / Math.Sqrt(s1sol * s1sol + ztemp * ztemp);
                if (tmpD > 1 || tmpD < -1)
                {
                    // |tmpD|, which is above 1 here, is scaled by the OutsideReach range.
                    ErrorRangeData = CalcErrorRangeData(MotionErrorType.OutsideReach, tmpD);
                    return MotionErrorType.OutsideReach;
                }
                c3 = Math.Acos(tmpD);
                if (config[1] == 0) //Lower arm
                {
                    outJoints[1] = -c3 - c2;
                }
                else
                {
                    outJoints[1] = c3 - c2;
                }

                // Same recovery of joint 3 as in KinematicsInversePos, with the vertical test
                // choosing the sign of acos.
                x2y2 = (s1sol - DistanceJoint32 * Math.Cos(outJoints[1])) / lengthLink3;
                if (x2y2 > 1 || x2y2 < -1)
                {
                    ErrorRangeData = CalcErrorRangeData(MotionErrorType.OutsideReach, x2y2);
                    return MotionErrorType.OutsideReach;
                }

                c3 = Math.Acos(x2y2);
                if ((DistanceJoint32 * Math.Sin(outJoints[1]) + ztemp) < 0.0)
                {
                    outJoints[2] = c3 - outJoints[1] - angleLink3Rad;
                }
                else
                {
                    outJoints[2] = -c3 - outJoints[1] - angleLink3Rad;
                }

                if (outJoints[1] > PI / 2.0)
                {
                    outJoints[1] = outJoints[1] - 2 * PI;
                }
                if (outJoints[2] < -2 * PI)
                {
                    outJoints[2] = outJoints[2] + 2 * PI;
                }

                // Checked after the joint-2 and joint-3 wraps but before the π/2 shift, because
                // only the wrist-centre position matters for this test.
                if (IsSingularity(inPointAtJoint6, outJoints, SingularityType.ArmSingularity))
                    return MotionErrorType.Singularity;

                // Same π/2 shift and coupling as in KinematicsInversePos, applied before the limit
                // check.
                outJoints[1] = outJoints[1] + (PI / 2.0);
                if (DHParallelArm)
                {
                    outJoints[2] = outJoints[2] + outJoints[1];
                }

                // 检查3轴角度
                if ((idx = KinematicsCheckLimit3(outJoints, ref outOfLimit3)) != -1)
                {
                    ErrorRangeData = CalcErrorRangeData(MotionErrorType.OutOfRange, outOfLimit3[idx]);
                    return MotionErrorType.OutOfRange;
                }



                if (!DHParallelArm)
                {
                    // Base of the branch number, 2 × (2 × config[0] + config[1]). This matches the
                    // 2i stored by KinematicsInversePos for row i = 2 × shoulder + arm. Example:
                    // config {1, 0, ·} gives 4, or 5 if joint 5 ends up negative.
                    outJoints[9] = (config[0] + config[0] + config[1]) * 2; //Wrist
                }

                if (!DHParallelArm && IsSingularity(inPointAtJoint6, outJoints, SingularityType.ElbowSingularity))
                {
                    return MotionErrorType.Singularity;
                }
            }
            catch (Exception e)
            {
                msg = "Kin - KinematicsInverseInConfig - posistion: " + e.Message.ToString();
                return MotionErrorType.Other;
            }

            try
            {
                double inP2 = 0.0;
                double inP1 = 0.0;
                double[] tmp = new double[6];
                double[] inMatrixAtJoint63 = inMatrixAtJoint6;
                double s2, s3, s23, c2, c3, c23;
                double tolerance = 0.00005;

                // Removes the coupling and the π/2 shift again, so the orientation formulas see
                // internal angles; both are restored after joint 6 is found.
                if (DHParallelArm)
                {
                    outJoints[2] = outJoints[2] - outJoints[1];
                }
                outJoints[1] = outJoints[1] - (PI / 2.0);

                s2 = Math.Sin(outJoints[0]);
                c2 = Math.Cos(outJoints[0]);
                s23 = Math.Sin(outJoints[1] + outJoints[2]);
                c23 = Math.Cos(outJoints[1] + outJoints[2]);
                inP1 = s2 * inMatrixAtJoint63[2] - c2 * inMatrixAtJoint63[6];
                inP2 = c2 * c23 * inMatrixAtJoint63[2] + s2 * c23 * inMatrixAtJoint63[6] - s23 * inMatrixAtJoint63[10];
                // Joint 4 from elements 2, 6 and 10, as in KinematicsInverseOrientation. s3 and c3
                // below hold joint 4's sine and cosine.
                outJoints[3] = Math.Atan2(inP1, inP2);
                s3 = Math.Sin(outJoints[3]);
                c3 = Math.Cos(outJoints[3]);
                tmp[0] = -c2 * c23 * c3 * inMatrixAtJoint63[2] - s2 * s3 * inMatrixAtJoint63[2];
                tmp[1] = -s2 * c23 * c3 * inMatrixAtJoint63[6] + c2 * s3 * inMatrixAtJoint63[6];
                tmp[2] = c3 * s23 * inMatrixAtJoint63[10];
                inP1 = 0;
                for (int j = 0; j < 3; j++)
                {
                    inP1 = inP1 + tmp[j];
                }
                tmp[3] = c2 * s23 * inMatrixAtJoint63[2];
                tmp[4] = s2 * s23 * inMatrixAtJoint63[6];
                tmp[5] = c23 * inMatrixAtJoint63[10];
                inP2 = 0;
                for (int j = 3; j < 6; j++)
                {
                    inP2 = inP2 + tmp[j];
                }
                // Joint 5, with the same +π offset as in KinematicsInverseOrientation.
                outJoints[4] = Math.Atan2(inP1, inP2) + PI;

                double[] angle5As6 = new double[2];
                // Degenerate case in which elements 8 and 9 vanish: joint 6 comes from elements 1
                // and 5 and joint 1, as in KinematicsInverseOrientation.
                if (Math.Abs(inMatrixAtJoint63[8]) < tolerance && Math.Abs(inMatrixAtJoint63[9]) < tolerance)
                {
                    if (inMatrixAtJoint63[10] > 0)
                    {
                        if (outJoints[1] + PI / 2.0 > 0)
                        {
                            angle5As6[0] = (-Math.Atan2(inMatrixAtJoint63[1], inMatrixAtJoint63[5])) - outJoints[0] + PI;
                            angle5As6[1] = angle5As6[0] - PI;
                        }
                        else
                        {
                            angle5As6[0] = (-Math.Atan2(inMatrixAtJoint63[1], inMatrixAtJoint63[5])) - outJoints[0];
                            angle5As6[1] = angle5As6[0] + PI;
                        }
                    }
                    else
                    {
                        if (outJoints[1] + PI / 2.0 > 0)
                        {
                            angle5As6[0] = Math.Atan2(inMatrixAtJoint63[1], inMatrixAtJoint63[5]) + outJoints[0];
                            angle5As6[1] = angle5As6[0] + PI;
                        }
                        else
                        {
                            angle5As6[0] = Math.Atan2(inMatrixAtJoint63[1], inMatrixAtJoint63[5]) + outJoints[0] + PI;
                            angle5As6[1] = angle5As6[0] - PI;
                        }
                    }
                }
                else
                {
                    // General case for joint 6, with s4 and c4 as the sine and cosine of joint 5.
                    double[] inaaAndss = new double[4];
                    double s4, c4;

                    s4 = Math.Sin(outJoints[4]);
                    c4 = Math.Cos(outJoints[4]);

                    //	calculate values
                    inaaAndss[0] = -s23 * c3 * c4 + c23 * s4;
                    inaaAndss[1] = s23 * s3;
                    inaaAndss[2] = inaaAndss[1];
                    inaaAndss[3] = -inaaAndss[0];

                    //	calculate solutions
                    inP1 = (inaaAndss[0] * inMatrixAtJoint6[9]) - (inaaAndss[2] * inMatrixAtJoint6[8]);
                    inP2 = (inaaAndss[3] * inMatrixAtJoint6[8]) - (inaaAndss[1] * inMatrixAtJoint6[9]);
                    angle5As6[0] = Math.Atan2(inP1, inP2) - PI;
                    angle5As6[1] = Math.Atan2(-inP1, -inP2) - PI;
                }
                // config[2] = 0 keeps the wrist as computed. Any other value takes the twin wrist:
                // joint 4 + π, joint 5 negated and the second joint-6 value.
                if (config[2] == 0)
                {
                    outJoints[5] = angle5As6[0];
                }
                else
                {
                    outJoints[3] = outJoints[3] + PI;
                    outJoints[4] = -outJoints[4];
                    outJoints[5] = angle5As6[1];
                }
                outJoints[1] = outJoints[1] + (PI / 2.0);
                if (DHParallelArm)
                {
                    outJoints[2] = outJoints[2] + outJoints[1];
                }
                // Offsets joint 4 by −π, as the enumerating solver does at the same step.
                outJoints[3] = outJoints[3] - PI;
                // Tested before the wrap, as in KinematicsInverseOrientation.
                if (!DHParallelArm && outJoints[4] < 0)
                {
                    outJoints[9] = outJoints[9] + 1.0;
                }

                // Each of joints 4-6 is moved by at most one full turn towards [−π, π] before the
                // wrist limits are checked.
                for (int j = 3; j < 6; j++)
                {
                    if (outJoints[j] > PI)
                    {
                        outJoints[j] -= PI + PI;
                    }
                    else if (outJoints[j] < -PI)
                    {
                        outJoints[j] += PI + PI;
                    }
                }

                // 检查J4 J5 J6角度
                if ((idx = KinematicsCheckLimitWrist3(outJoints, ref outOfLimit3)) != -1)
                {
                    ErrorRangeData = CalcErrorRangeData(MotionErrorType.OutOfRange, outOfLimit3[idx]);
                    return MotionErrorType.OutOfRange;
                }

                // Checked after the limits, so a wrist that is out of limits reports OutOfRange
                // even when it is also singular.
                if (IsSingularity(null, outJoints, SingularityType.WristSingularity))
                    return MotionErrorType.Singularity;
            }
            catch (Exception e)
            {
                msg = "Kin - KinematicsInverseInConfig - orientation: " + e.Message.ToString();
                return MotionErrorType.Other;
            }
            return MotionErrorType.None;
        }
        /// <summary>
        /// Stores the caller's array itself; the public Set methods pass newly built arrays.
        /// </summary>
        private void KinematicsSetBase(double[] inFrameBase)
        {
            mFrameBase = inFrameBase;
        }

        private void KinematicsSetWorkObject(double[] inFrameUser, double[] inFrameObject)
        {
            mFrameUser = inFrameUser;
            mFrameObject = inFrameObject;
        }

        private void KinematicsSetTool(double[] inFrameTool)
        {
            mFrameTool = inFrameTool;
        }

        /// <summary>
        /// Packs the base transform into the [x, y, z, q1..q4] layout; it takes effect at the next
        /// PrepareIKCalculation.
        /// </summary>
        public void SetBase(Matrix4 baseMatrix)
        {
            double[] pData = new double[] {
                baseMatrix.Translation.x,
                baseMatrix.Translation.y,
                baseMatrix.Translation.z,
                baseMatrix.Quaternion.q1,
                baseMatrix.Quaternion.q2,
                baseMatrix.Quaternion.q3,
                baseMatrix.Quaternion.q4,
            };
            this.KinematicsSetBase(pData);
        }

        /// <summary>
        /// Stores the user and object frames from their local Matrix properties and records whether
        /// the robot holds the work object; PrepareIKCalculation checks this flag against the
        /// tool's.
        /// </summary>
        public void SetWorkObject(RsWorkObject rsWobj)
        {
            double[] pDataWobj = new double[] {
                      rsWobj.UserFrame.Matrix.Translation.x,
                      rsWobj.UserFrame.Matrix.Translation.y,
                      rsWobj.UserFrame.Matrix.Translation.z,
                      rsWobj.UserFrame.Matrix.Quaternion.q1,
                      rsWobj.UserFrame.Matrix.Quaternion.q2,
                      rsWobj.UserFrame.Matrix.Quaternion.q3,
                      rsWobj.UserFrame.Matrix.Quaternion.q4,
                  };
            double[] pDataObject = new double[] {
                      rsWobj.ObjectFrame.Matrix.Translation.x,
                      rsWobj.ObjectFrame.Matrix.Translation.y,
                      rsWobj.ObjectFrame.Matrix.Translation.z,
                      rsWobj.ObjectFrame.Matrix.Quaternion.q1,
                      rsWobj.ObjectFrame.Matrix.Quaternion.q2,
                      rsWobj.ObjectFrame.Matrix.Quaternion.q3,
                      rsWobj.ObjectFrame.Matrix.Quaternion.q4,
                  };
            this.KinematicsSetWorkObject(pDataWobj, pDataObject);
            bWobjRobotHold = rsWobj.RobotHold;
        }
        // 供示教器上机械臂（浮动工具）使用
        public void SetWorkObjectToRobotBase(RsWorkObject rsWobj, Mechanism robot)
        {
            // Uses the user frame's global matrix expressed relative to the robot's global
            // transform instead of its local Matrix. The object frame still comes from its local
            // Matrix.
            Matrix4 uLocal = robot.Transform.GlobalMatrix.Inverse() * rsWobj.UserFrame.GlobalMatrix;
            double[] pDataWobj = new double[] {
                      uLocal.Translation.x,
                      uLocal.Translation.y,
                      uLocal.Translation.z,
                      uLocal.Quaternion.q1,
                      uLocal.Quaternion.q2,
                      uLocal.Quaternion.q3,
                      uLocal.Quaternion.q4,
                  };
            double[] pDataObject = new double[] {
                      rsWobj.ObjectFrame.Matrix.Translation.x,
                      rsWobj.ObjectFrame.Matrix.Translation.y,
                      rsWobj.ObjectFrame.Matrix.Translation.z,
                      rsWobj.ObjectFrame.Matrix.Quaternion.q1,
                      rsWobj.ObjectFrame.Matrix.Quaternion.q2,
                      rsWobj.ObjectFrame.Matrix.Quaternion.q3,
                      rsWobj.ObjectFrame.Matrix.Quaternion.q4,
                  };
            this.KinematicsSetWorkObject(pDataWobj, pDataObject);
            bWobjRobotHold = rsWobj.RobotHold;
        }

        /// <summary>
        /// Stores the tool frame and records whether the robot holds the tool.
        /// </summary>
        public void SetTool(RsToolData rsTool)
        {
            double[] pDataTool = new double[] {
                    rsTool.Frame.Matrix.Translation.x,
                    rsTool.Frame.Matrix.Translation.y,
                    rsTool.Frame.Matrix.Translation.z,
                    rsTool.Frame.Matrix.Quaternion.q1,
                    rsTool.Frame.Matrix.Quaternion.q2,
                    rsTool.Frame.Matrix.Quaternion.q3,
                    rsTool.Frame.Matrix.Quaternion.q4,
                };
            KinematicsSetTool(pDataTool);
            bToolRobotHold = rsTool.RobotHold;
        }

        /// <summary>
        /// Returns the number of full solutions for a target pose, with outSolutionList holding
        /// them in its first rows, or −1 when msg reports an error. Reach, limit and singularity
        /// failures return 0 with msg null, because the MotionErrorType from KinematicsInverse is
        /// not passed on. Only IndexOutOfRangeException is caught here.
        /// </summary>
        public int GetAllIKSolutions(Matrix4 iM, out double[][] outSolutionList, out string msg)
        {
            msg = null;
            int numSolutions = 0;
            outSolutionList = null;
            try
            {

                // The target is packed as [x, y, z, q1..q4], the layout that the frame helpers
                // read.
                double[] iM2 = new double[7];
                iM2[0] = iM.Translation.x;
                iM2[1] = iM.Translation.y;
                iM2[2] = iM.Translation.z;
                iM2[3] = iM.Quaternion.q1;
                iM2[4] = iM.Quaternion.q2;
                iM2[5] = iM.Quaternion.q3;
                iM2[6] = iM.Quaternion.q4;

                double[] jointPoint = new double[7];
                double[] matj6 = new double[16];
                CalcKinematicsTargetToWristCenter(mTcpType, iM2, ref jointPoint, ref matj6, ref msg);
                if (msg == null)
                {
                    KinematicsInverse(jointPoint, matj6, ref numSolutions, ref outSolutionList, ref msg);
                    // The solvers catch their own exceptions and report them through msg, so a
                    // non-null msg turns the count into −1.
                    if (msg != null)
                        numSolutions = -1;
                }
                else
                    numSolutions = -1;
            }
            catch (System.IndexOutOfRangeException e)
            {
                numSolutions = -1;
                msg = "Kin - GetIKSolutions, error: " + e.Message;
            }

            return numSolutions;
        }

        /// <summary>
        /// Solves a single configuration. Returns the MotionErrorType from
        /// KinematicsInverseInConfig, or Other when the joint-6 conversion sets msg or an index is
        /// out of range. outSolution has 10 entries even on failure.
        /// </summary>
        public MotionErrorType GetIKSolutionInConfig(Matrix4 iM, int[] config, out double[] outSolution, out string msg)
        {
            msg = null;
            outSolution = new double[10];

            try
            {
                double[] iM2 = new double[7];
                iM2[0] = iM.Translation.x;
                iM2[1] = iM.Translation.y;
                iM2[2] = iM.Translation.z;
                iM2[3] = iM.Quaternion.q1;
                iM2[4] = iM.Quaternion.q2;
                iM2[5] = iM.Quaternion.q3;
                iM2[6] = iM.Quaternion.q4;

                double[] jointPoint = new double[7];
                double[] matj6 = new double[16];
                CalcKinematicsTargetToWristCenter(mTcpType, iM2, ref jointPoint, ref matj6, ref msg);
                if (msg == null)
                {
                    return KinematicsInverseInConfig(jointPoint, matj6, config, ref outSolution, ref msg);
                }
            }
            catch (System.IndexOutOfRangeException e)
            {
                msg = "Kin - GetIKSolutions, error: " + e.Message;
            }

            return MotionErrorType.Other;
        }

        /// <summary>
        /// Moves joints 1, 4 and 6 of baseSolution by whole turns to lie nearest prevJoints within
        /// limits, and recomputes indices 6-9. It then reports WristFlip when joint 5 changes sign,
        /// or LargeJointChange when joint 1, 4 or 6 moves more than 1.57079 rad. outSolution is
        /// filled even when an error is returned.
        /// </summary>
        public MotionErrorType GetJointsClose2Prev(double[] baseSolution, double[] prevJoints, out double[] outSolution, out string msg)
        {
            msg = null;
            outSolution = new double[10];

            outSolution[0] = Close2Prev(baseSolution[0], prevJoints[0], DHMaxLimitRad[0], DHMinLimitRad[0]);
            outSolution[1] = baseSolution[1];
            outSolution[2] = baseSolution[2];
            outSolution[3] = Close2Prev(baseSolution[3], prevJoints[3], DHMaxLimitRad[3], DHMinLimitRad[3]);
            outSolution[4] = baseSolution[4];
            outSolution[5] = Close2Prev(baseSolution[5], prevJoints[5], DHMaxLimitRad[5], DHMinLimitRad[5]);
            // Parallel arms leave index 9 at 0, which KinematicsCalculateConfigRad also enforces.
            if (!DHParallelArm)
                outSolution[9] = baseSolution[9];
            KinematicsCalculateConfigRad(ref outSolution);

            // 检查
            if (outSolution[4] * prevJoints[4] < 0.0)
            {
                // A negative product means joint 5 changed sign; a zero on either side does not
                // count. The square root of the product's magnitude, the geometric mean of the two
                // joint-5 magnitudes, feeds ErrorRangeData. Example: 0.2 and −0.05 give √0.01 =
                // 0.1.
                ErrorRangeData = CalcErrorRangeData(MotionErrorType.WristFlip, Math.Sqrt(-outSolution[4] * prevJoints[4]));
                return MotionErrorType.WristFlip; // 判断wrist换向
            }
            double changeAngle = 0;
            // Compared after the whole-turn adjustment, so a full turn that fits within the limits
            // is not reported as a jump.
            if (CheckJointChange(outSolution, prevJoints, ref changeAngle))
            {
                ErrorRangeData = CalcErrorRangeData(MotionErrorType.LargeJointChange, changeAngle);
                return MotionErrorType.LargeJointChange;
            }

            return MotionErrorType.None;
        }

        /// <summary>
        /// Builds a target pose on a grid around the robot: 13 azimuths from 0 to π in steps of
        /// π/12, and 11 elevations from −π/2 to π/2 in steps of π/10. The radius is 0.9 × lengthNS
        /// for indices 0-142 and 1.1 × lengthNb from 143 on. The tool rotation follows the grid
        /// angles.
        /// </summary>
        internal Matrix4 GenerateTestMatrix(int index, Matrix4 m4BaseInGlobal)
        {
            Matrix4 toolInBase = new Matrix4();

            // lengthNS adds DistanceJoint32, the equivalent joint-3 link and the wrist offset.
            // lengthNb is the straight distance across the legs DistanceJoint32 + DistanceJoint43
            // and LengthUpperArm + DHWristOffset.
            double lengthNS = DistanceJoint32 + lengthLink3 + DHWristOffset;
            double lengthNb = Math.Sqrt((DistanceJoint32 + DistanceJoint43) * (DistanceJoint32 + DistanceJoint43) +
                (LengthUpperArm + DHWristOffset) * (LengthUpperArm + DHWristOffset));
            double height = HeightJoint2;
            double lengthNt = lengthNS * 0.9;

            // Example: index 150 gives modX 7 (azimuth 7π/12) and modY 0 (elevation −π/2), and
            // because 150 / 143 = 1 it uses the 1.1 × lengthNb radius. Indices from 286 on repeat
            // the outer grid.
            int modX = index % 13;
            int modY = (index % 143) / 13;
            if (index / 143 > 0)
            {
                lengthNt = lengthNb * 1.1;
            }

            double angleX = modX * Math.PI / 12.0;
            double angleY = (modY - 5) * Math.PI / 10.0;
            double z = lengthNt * Math.Sin(angleY);
            // Distances are measured from joint 2, which sits DistanceJoint21 out from the joint-1
            // axis and HeightJoint2 up, the same offsets the position solvers subtract.
            double r = lengthNt * Math.Cos(angleY) + DistanceJoint21;
            Vector3 toolPos = new Vector3(r * Math.Cos(angleX), r * Math.Sin(angleX), height + z);
            // The y rotation is π/2 − elevation: a quarter turn at elevation 0 and zero at +π/2.
            Vector3 toolRot = new Vector3(0, Math.PI / 2.0 - angleY, angleX);//zyx
            toolInBase.Translation = toolPos;
            toolInBase.EulerZYX = toolRot;

            // The pose is built in the robot base frame and moved into global coordinates by
            // left-multiplying the base transform.
            return m4BaseInGlobal * toolInBase;
        }

        #endregion
    }

}
