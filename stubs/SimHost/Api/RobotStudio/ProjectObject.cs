// Stand-in for the simulation host's station model: the base of every station object (name, parent, attributes, change events).
using System;

namespace ABB.Robotics.RobotStudio
{
    public class ProjectObject
    {
        string name;

        /// <summary>Raised for every change on any object (rename, delete, reorder, value change).</summary>
        public static event ProjectObjectChangedEventHandler ProjectObjectChanged;

        public virtual string Name
        {
            get => name;
            set
            {
                if (name == value) return;
                if (name != null) RaiseChanged(this, ProjectObjectChangeType.BeforeRename);
                name = value;
                RaiseChanged(this, ProjectObjectChangeType.Changed);
            }
        }

        public virtual string DisplayName => Name;
        public virtual string TypeDisplayName => GetType().Name;
        public string UniqueId { get; } = Guid.NewGuid().ToString();
        public ProjectObjectAttributeCollection Attributes { get; } = new ProjectObjectAttributeCollection();

        /// <summary>The object holding this one (the station for its top-level objects); null when not placed.</summary>
        public ProjectObject Parent { get; internal set; }

        public Project ContainingProject
        {
            get
            {
                ProjectObject o = this;
                while (o != null && !(o is Project)) o = o.Parent;
                return o as Project;
            }
        }

        protected internal static void RaiseChanged(ProjectObject obj, ProjectObjectChangeType type)
        {
            ProjectObjectChanged?.Invoke(obj, new ProjectObjectChangedEventArgs(obj, type));
        }

        public override string ToString() => Name ?? base.ToString();
    }
}
