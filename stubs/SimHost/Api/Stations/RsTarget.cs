// Stand-in for the simulation host's station model: a target: a robtarget placed in the station through its work object.
using ABB.Robotics.Math;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsTarget : ProjectObject
    {
        public RsTarget(RsWorkObject workObject, RsRobTarget robTarget)
        {
            WorkObject = workObject;
            RobTarget = robTarget;
            Transform = new Transform(() => WorkObject == null ? Matrix4.Identity : WorkObject.ObjectFrame.GlobalMatrix,
                () => RobTarget.Frame.Matrix, m => RobTarget.Frame.Matrix = m);
            ReferenceFrame = new Transform(() => WorkObject == null ? Matrix4.Identity : WorkObject.ObjectFrame.GlobalMatrix);
        }

        public RsWorkObject WorkObject { get; set; }
        public RsRobTarget RobTarget { get; set; }

        /// <summary>The target's pose: local in the work object's object frame, global in the world.</summary>
        public Transform Transform { get; }

        /// <summary>The target's own reference frame, placed in the work object's object frame (on it until moved).</summary>
        public Transform ReferenceFrame { get; }

        public override string Name { get => RobTarget?.Name ?? base.Name; set { if (RobTarget != null) RobTarget.Name = value; else base.Name = value; } }
        public bool Visible { get; set; } = true;
        public bool ShowName { get; set; }
        public bool ShowReferenceFrame { get; set; }

        /// <summary>Moves the task's robot so that the tool's TCP lies on the target, keeping the target's configuration when it has one.</summary>
        public bool JumpTo(RsToolData tool, bool updateController)
        {
            RsTask task = Parent as RsTask ?? Station.ActiveStation?.ActiveTask;
            Mechanism robot = task?.Mechanism;
            if (robot == null || tool == null) return false;
            double[] joints = robot.GetJointValues();
            if (!robot.CalculateInverseKinematics(this, tool, true, ref joints)) return false;
            return robot.SetJointValues(joints, updateController);
        }
    }
}
