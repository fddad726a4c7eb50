// Stand-in for the simulation host's station model: reads a station description file (see SampleStation.xml).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio.Controllers.FileSystem;

namespace ABB.Robotics.RobotStudio.Stations
{
    /// <summary>
    /// Station (Name) holds Robot (Name, Model, Pos, Rot) elements with six Joint rows (A, Alpha, D,
    /// Theta, Min, Max), Controller (Name, SystemPath) elements with Task (Name, Robot, MechanicalUnit)
    /// elements holding Tool (Name, Module, Pos, Rot, Mass) and WorkObject (Name, Module, UserFrame,
    /// ObjectFrame as "x y z" or "x y z rx ry rz") elements, and Part (Name, Pos, Rot) elements with
    /// Box (Size) or Plate (Size) bodies, a plate with Hole (X, Y, Radius) children. Lengths are in
    /// millimetres and angles in degrees. The controller's system folder becomes RC_SYSTEM_DIR, the
    /// folder the controller stand-in works on.
    /// </summary>
    internal static class StationReader
    {
        public static Station Read(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlElement root = doc.DocumentElement;
            Station station = new Station(Attr(root, "Name", Path.GetFileNameWithoutExtension(path)));
            station.FileInfo = new FileInfo(Path.GetFullPath(path));
            foreach (XmlElement e in root.SelectNodes("Robot")) station.GraphicComponents.Add(ReadRobot(e));
            foreach (XmlElement e in root.SelectNodes("Controller")) station.Irc5Controllers.Add(ReadController(station, e, Path.GetDirectoryName(Path.GetFullPath(path))));
            foreach (XmlElement e in root.SelectNodes("Part")) station.GraphicComponents.Add(ReadPart(e));
            return station;
        }

        static string Attr(XmlElement e, string name, string fallback = "") => e.HasAttribute(name) ? e.GetAttribute(name) : fallback;

        static double[] Numbers(string text) =>
            text.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();

        static double Num(XmlElement e, string name, double fallback = 0) => e.HasAttribute(name) ? Numbers(e.GetAttribute(name))[0] : fallback;

        const double Deg = System.Math.PI / 180;

        /// <summary>"x y z [rx ry rz]" in mm and degrees, or Pos and Rot attributes.</summary>
        static Matrix4 Pose(string position, string rotation)
        {
            double[] p = Numbers(position ?? "0 0 0");
            double[] r = rotation != null ? Numbers(rotation) : p.Length >= 6 ? p.Skip(3).ToArray() : new double[3];
            return new Matrix4(new Vector3(p[0] / 1000, p[1] / 1000, p[2] / 1000), new Vector3(r[0] * Deg, r[1] * Deg, r[2] * Deg));
        }

        static Matrix4 Pose(XmlElement e) => Pose(Attr(e, "Pos", "0 0 0"), e.HasAttribute("Rot") ? e.GetAttribute("Rot") : null);

        static Mechanism ReadRobot(XmlElement e)
        {
            XmlElement[] joints = e.SelectNodes("Joint").Cast<XmlElement>().ToArray();
            DenavitHartenbergParameters[] rows = joints.Select(j => new DenavitHartenbergParameters
            {
                A = Num(j, "A") / 1000, Alpha = Num(j, "Alpha") * Deg, D = Num(j, "D") / 1000, Theta = Num(j, "Theta") * Deg,
            }).ToArray();
            JointType[] types = joints.Select(j => Attr(j, "Type") == "Prismatic" ? JointType.Prismatic : JointType.Revolute).ToArray();
            Mechanism robot = new Mechanism(Attr(e, "Name"), Attr(e, "Model", Attr(e, "Name")), MechanismType.Robot, rows, types,
                joints.Select(j => Num(j, "Min", -180) * Deg).ToArray(), joints.Select(j => Num(j, "Max", 180) * Deg).ToArray());
            robot.Transform.Matrix = Pose(e);
            return robot;
        }

        static RsIrc5Controller ReadController(Station station, XmlElement e, string baseDir)
        {
            RsIrc5Controller controller = new RsIrc5Controller { Name = Attr(e, "Name"), SystemPath = SystemDirectory.Open(baseDir, Attr(e, "SystemPath", "SampleSystem")) };
            foreach (XmlElement t in e.SelectNodes("Task"))
            {
                RsTask task = new RsTask { Name = Attr(t, "Name") };
                controller.Tasks.Add(task);
                Mechanism robot = station.GraphicComponents[Attr(t, "Robot")] as Mechanism;
                task.Mechanism = robot;
                if (robot != null) robot.Task = task;
                controller.MechanicalUnits.Add(new RsMechanicalUnit { Name = Attr(t, "MechanicalUnit", "ROB_1"), Mechanism = robot, Task = task });
                using (Stream s = typeof(StationReader).Assembly.GetManifestResourceStream("DefaultInstructions.xml"))
                using (XmlReader r = XmlReader.Create(s))
                    task.ImportProcessDefinitions(r);
                RsToolData tool0 = new RsToolData { Name = "tool0", ModuleName = "BASE", Synchronize = false };
                RsWorkObject wobj0 = new RsWorkObject { Name = "wobj0", ModuleName = "BASE", Synchronize = false };
                task.DataDeclarations.Add(tool0);
                task.DataDeclarations.Add(wobj0);
                task.ActiveTool = tool0;
                task.ActiveWorkObject = wobj0;
                foreach (XmlElement d in t.SelectNodes("Tool"))
                {
                    RsToolData tool = new RsToolData { Name = Attr(d, "Name"), ModuleName = Attr(d, "Module", "Module1") };
                    tool.Frame.Matrix = Pose(d);
                    tool.LoadData.Mass = Num(d, "Mass", 1);
                    task.DataDeclarations.Add(tool);
                    task.ActiveTool = tool;
                }
                foreach (XmlElement d in t.SelectNodes("WorkObject"))
                {
                    RsWorkObject wobj = new RsWorkObject { Name = Attr(d, "Name"), ModuleName = Attr(d, "Module", "Module1") };
                    wobj.UserFrame.Matrix = Pose(Attr(d, "UserFrame", "0 0 0"), null);
                    wobj.ObjectFrame.Matrix = Pose(Attr(d, "ObjectFrame", "0 0 0"), null);
                    task.DataDeclarations.Add(wobj);
                    task.ActiveWorkObject = wobj;
                }
            }
            return controller;
        }

        internal static Part ReadPart(XmlElement e)
        {
            Part part = new Part { Name = Attr(e, "Name") };
            part.Transform.Matrix = Pose(e);
            foreach (XmlElement b in e.ChildNodes.OfType<XmlElement>())
            {
                double[] size = Numbers(Attr(b, "Size", "100 100 100")).Select(v => v / 1000).ToArray();
                XmlElement[] holes = b.SelectNodes("Hole").Cast<XmlElement>().ToArray();
                Body body = Body.Plate(new Vector3(size[0], size[1], size[2]),
                    holes.Select(h => new Vector3(Num(h, "X") / 1000, Num(h, "Y") / 1000, 0)).ToArray(), holes.Select(h => Num(h, "Radius") / 1000).ToArray());
                body.Name = Attr(b, "Name", b.Name);
                part.Bodies.Add(body);
            }
            return part;
        }
    }
}
