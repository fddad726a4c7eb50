// Stand-in for the simulation host's station model: the open station (controllers, parts, UCS, collision sets).
using System;
using ABB.Robotics.Math;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class Station : Project, IHasGraphicComponents
    {
        RsTask activeTask;
        static Station open;

        // A station is closed when another project (or none) takes its place as the active one.
        static Station()
        {
            ActiveProjectChanged += (s, e) =>
            {
                Station previous = open;
                open = ActiveProject as Station;
                if (previous != null && previous != open) previous.Closed?.Invoke(previous, EventArgs.Empty);
            };
        }

        /// <summary>A station of its own (a preview); with activate it becomes the open project.</summary>
        public Station(bool activate) : this("Station")
        {
            if (activate) ActiveProject = this;
        }

        internal Station(string name)
        {
            Name = name;
            Irc5Controllers = new ProjectObjectCollection<RsIrc5Controller>(this);
            GraphicComponents = new ProjectObjectCollection<GraphicComponent>(this);
            CollisionSets = new ProjectObjectCollection<CollisionSet>(this);
        }

        /// <summary>The open station.</summary>
        public static Station ActiveStation => ActiveProject as Station;

        /// <summary>Reads a station description file (see StationReader) into a new station.</summary>
        public static Station Load(string path) => StationReader.Read(path);

        public ProjectObjectCollection<RsIrc5Controller> Irc5Controllers { get; }
        public ProjectObjectCollection<GraphicComponent> GraphicComponents { get; }
        public ProjectObjectCollection<CollisionSet> CollisionSets { get; }
        public TemporaryGraphicCollection TemporaryGraphics { get; } = new TemporaryGraphicCollection();
        public BuiltInDataRecorderSignals BuiltInDataRecorderSignals { get; } = new BuiltInDataRecorderSignals();
        public System.Collections.Generic.List<Attachment> Attachments { get; } = new System.Collections.Generic.List<Attachment>();
        public System.Collections.Generic.List<Markup> Markups { get; } = new System.Collections.Generic.List<Markup>();

        /// <summary>Raised when the station is closed.</summary>
        public event EventHandler Closed;

        /// <summary>The station's own frame (the world).</summary>
        public Transform Transform { get; } = new Transform();

        /// <summary>The user coordinate system.</summary>
        public Transform UCS { get; set; } = new Transform();

        /// <summary>The task the station works on; the first task of the first controller until set.</summary>
        public RsTask ActiveTask
        {
            get
            {
                if (activeTask == null && Irc5Controllers.Count > 0 && Irc5Controllers[0].Tasks.Count > 0) activeTask = Irc5Controllers[0].Tasks[0];
                return activeTask;
            }
            set => activeTask = value;
        }

        public GraphicComponent[] FindGraphicComponentsByType(Type type)
        {
            System.Collections.Generic.List<GraphicComponent> found = new System.Collections.Generic.List<GraphicComponent>();
            foreach (GraphicComponent g in GraphicComponents) if (type.IsInstanceOfType(g)) found.Add(g);
            return found.ToArray();
        }

        public override string ToString() => Name;
    }
}
