/*
 * Checks a grid of robot joint solutions for collisions between the two groups of a collision set.
 * The constructor requires a robot and a collision set that belongs to a project, and clears
 * earlier collision results. CollisionCalculation then poses the robot at each statically valid
 * solution and records 9.0 wherever any pair of parts touches. Dispose clears the collision
 * results again.
 */
using System;

using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.Math;

namespace ABB.Robotics.Optimization
{
    public class RobotCollisionDetector
    {
        private Mechanism _robot;
        private CollisionSet _cs;

        /*
         * Clarify: CollisionSet is in the same Station with the target mechanism.
         */
        public RobotCollisionDetector(Mechanism mech, CollisionSet cs)
        {
            if (mech.MechanismType != MechanismType.Robot) {
                throw new ArgumentException("RobotCollisionDetector requires a robot as argument!");
            }
            this._robot = mech;
            if (cs.ContainingProject == null) {
                throw new ArgumentException("RobotCollisionDetector requires a Collision Set added into station!");
            }
            this._cs = cs;
            CollisionDetector.ResetCollisions(this._cs);
        }

        /// <summary>
        /// These switch the static CollisionDetector.AutoCheck setting, which is not tied to _cs.
        /// </summary>
        public void StartAutoCheck()
        {
            CollisionDetector.AutoCheck = true;
        }

        public void EndAutoCheck()
        {
            CollisionDetector.AutoCheck = false;
        }

        /// <summary>
        /// Requires staticErrArray to be at least x by y. Only cells with no static error and a
        /// real solution are checked; the first joint must be above -9E8, which excludes
        /// INVALID_SOLUTION. Every other cell gets 0.0, and 9.0 is the value ConvertToErrorType
        /// reads as Collision. Progress is reported per row, while cancellation is checked per
        /// cell.
        /// </summary>
        public void CollisionCalculation(double[,][] solutions, int x, int y, ref double[,] staticErrArray, out double[,] collisionErrArray)
        {
            OptimizationDataManager manager = OptimizationDataManager.OptDataManager;
            int progressVal = 0;
            int compareVal = 0;
            collisionErrArray = new double[x, y];
            if (staticErrArray == null || staticErrArray.GetLength(0) < x || staticErrArray.GetLength(1) < y) {
                throw new Exception("Error argument: staticErrArray");
            }
            for (int i2 = 0; i2 < x; i2++)
            {
                progressVal = ((i2 + 1) * 100)/x;
                if (progressVal >= (compareVal + 2)) {
                    compareVal = progressVal;
                    if (manager.ShowProgress != null) {
                        manager.ShowProgress(compareVal);
                    }
                }
                for (int j = 0; j < y; j++)
                {
                    if (manager.CancelOptimization) {
                        throw new Exception("user cancelled");
                    }
                    if (Globals.AlmostEquals(staticErrArray[i2, j], 0.0)) {//does not have static error
                        if (((solutions[i2, j][0] > -9E8) && RobotJumpToCollisionCheck(solutions[i2, j])))
                        {
                            collisionErrArray[i2, j] = 9.0;
                        }
                        else
                        {
                            collisionErrArray[i2, j] = 0.0;
                        }
                    }
                    else
                    {
                        collisionErrArray[i2, j] = 0.0;
                    }
                }
            }
        }
        
        /// <summary>
        /// Moves the robot to the first six joints, then tests each first-group part against each
        /// second-group part at zero distance, returning on the first hit. The robot stays at the
        /// last tested pose afterwards.
        /// </summary>
        public bool RobotJumpToCollisionCheck(double[] joints)
        {
            double[] jointValues = new double[6] { joints[0],joints[1],joints[2],joints[3],joints[4],joints[5] };
            this._robot.SetJointValues(jointValues, false);
            foreach (GraphicComponent g1 in this._cs.FirstGroup)
            {
                foreach (GraphicComponent g2 in this._cs.SecondGroup)
                {
                    if (CollisionDetector.CheckCollision(g1, g2, 0.0) == CollisionType.Collision) {
                        return true;
                    }
                }
            }
            return false;
        }

        public void Dispose()
        {
            CollisionDetector.ResetCollisions(this._cs);
        }
    }
}
