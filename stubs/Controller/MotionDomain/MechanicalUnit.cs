// Stand-in for the robot controller's PC API: a mechanical unit with its task, active tool and work object, and current position.
using System;
using ABB.Robotics.Controllers.RapidDomain;

namespace ABB.Robotics.Controllers.MotionDomain
{
    /// <summary>
    /// controller.cfg gives, per unit, its task (Unit.ROB_1 = T_ROB1), its tool and work object
    /// (Tool.ROB_1, WorkObject.ROB_1; default tool0 and wobj0) and its tool position in the world
    /// frame (Position.ROB_1 = robtarget literal).
    /// </summary>
    public class MechanicalUnit : IDisposable
    {
        private readonly ControllerSystem _system;
        private readonly string _name;
        private readonly string _task;
        private CoordinateSystemType _coordinateSystem = CoordinateSystemType.World;

        internal MechanicalUnit(ControllerSystem system, string name, string task)
        {
            _system = system;
            _name = name;
            _task = task;
        }

        public string Name
        {
            get { return _name; }
        }

        public string Task
        {
            get { return _task; }
        }

        public string Tool
        {
            get { return Setting("Tool", "tool0"); }
        }

        public string WorkObjectName
        {
            get { return Setting("WorkObject", "wobj0"); }
        }

        public CoordinateSystemType CoordinateSystem
        {
            get { return _coordinateSystem; }
            set { _coordinateSystem = value; }
        }

        private string Setting(string key, string fallback)
        {
            string value;
            return _system.Settings.TryGetValue(key + "." + _name, out value) ? value : fallback;
        }

        /// <summary>
        /// The tool position in the world frame, or in the active work object's frame
        /// (user frame then object frame) for WorkObject.
        /// </summary>
        public RobTarget GetPosition(CoordinateSystemType coordinateSystem)
        {
            return coordinateSystem == CoordinateSystemType.WorkObject ? PositionIn(WorkObjectName) : PositionIn(null);
        }

        /// <summary>The tool position in the frame of the named work object, or in the world frame for null.</summary>
        internal RobTarget PositionIn(string workObject)
        {
            RobTarget world = new RobTarget();
            world.FillFromString(Setting("Position", "[[0,0,0],[1,0,0,0],[0,0,0,0],[9E+09,9E+09,9E+09,9E+09,9E+09,9E+09]]"));
            if (workObject == null)
            {
                return world;
            }
            Task task = _system.FindTask(_task);
            WobjData wobj = new WobjData();
            wobj.FillFromString("[FALSE,TRUE,\"\",[[0,0,0],[1,0,0,0]],[[0,0,0],[1,0,0,0]]]");
            if (task != null)
            {
                foreach (Module m in task.GetModules())
                {
                    RapidData d = m.FindData(workObject);
                    if (d != null && string.Equals(d.RapidType, "wobjdata", StringComparison.OrdinalIgnoreCase))
                    {
                        wobj = (WobjData)d.Value;
                        break;
                    }
                }
            }
            Frame frame = Frame.Of(wobj.Uframe).Then(Frame.Of(wobj.Oframe));
            Frame local = frame.Inverse().Then(Frame.Of(new Pose { Trans = world.Trans, Rot = world.Rot }));
            world.Trans = local.Position();
            world.Rot = local.Orientation();
            return world;
        }

        public void Dispose()
        {
        }

        /// <summary>A rigid transform: translation and unit quaternion (w, x, y, z).</summary>
        private struct Frame
        {
            private double _x, _y, _z, _qw, _qx, _qy, _qz;

            public static Frame Of(Pose p)
            {
                double n = Math.Sqrt(p.Rot.Q1 * p.Rot.Q1 + p.Rot.Q2 * p.Rot.Q2 + p.Rot.Q3 * p.Rot.Q3 + p.Rot.Q4 * p.Rot.Q4);
                if (n == 0)
                {
                    n = 1;
                }
                return new Frame { _x = p.Trans.X, _y = p.Trans.Y, _z = p.Trans.Z, _qw = p.Rot.Q1 / n, _qx = p.Rot.Q2 / n, _qy = p.Rot.Q3 / n, _qz = p.Rot.Q4 / n };
            }

            /// <summary>This frame followed by the other, which is given relative to this one.</summary>
            public Frame Then(Frame o)
            {
                double rx, ry, rz;
                Rotate(o._x, o._y, o._z, out rx, out ry, out rz);
                return new Frame
                {
                    _x = _x + rx, _y = _y + ry, _z = _z + rz,
                    _qw = _qw * o._qw - _qx * o._qx - _qy * o._qy - _qz * o._qz,
                    _qx = _qw * o._qx + _qx * o._qw + _qy * o._qz - _qz * o._qy,
                    _qy = _qw * o._qy - _qx * o._qz + _qy * o._qw + _qz * o._qx,
                    _qz = _qw * o._qz + _qx * o._qy - _qy * o._qx + _qz * o._qw
                };
            }

            public Frame Inverse()
            {
                Frame inv = new Frame { _qw = _qw, _qx = -_qx, _qy = -_qy, _qz = -_qz };
                double rx, ry, rz;
                inv.Rotate(_x, _y, _z, out rx, out ry, out rz);
                inv._x = -rx;
                inv._y = -ry;
                inv._z = -rz;
                return inv;
            }

            private void Rotate(double x, double y, double z, out double rx, out double ry, out double rz)
            {
                // v' = v + 2w(q x v) + 2 q x (q x v)
                double cx = _qy * z - _qz * y, cy = _qz * x - _qx * z, cz = _qx * y - _qy * x;
                rx = x + 2 * (_qw * cx + _qy * cz - _qz * cy);
                ry = y + 2 * (_qw * cy + _qz * cx - _qx * cz);
                rz = z + 2 * (_qw * cz + _qx * cy - _qy * cx);
            }

            public Pos Position()
            {
                return new Pos { X = (float)_x, Y = (float)_y, Z = (float)_z };
            }

            public Orient Orientation()
            {
                return new Orient { Q1 = _qw, Q2 = _qx, Q3 = _qy, Q4 = _qz };
            }
        }
    }
}
