// Stand-in for the simulation host's station model: a mechanism's flange, where tools and parts are attached.
using System.Collections.Generic;
using ABB.Robotics.Math;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class Flange
    {
        readonly List<IAttachableChild> children = new List<IAttachableChild>();

        readonly Mechanism mechanism;

        internal Flange(Mechanism mechanism, Matrix4 offset)
        {
            this.mechanism = mechanism;
            Offset = offset;
        }

        /// <summary>The flange frame in the world at the mechanism's present joint values.</summary>
        public Matrix4 GlobalMatrix => mechanism.FlangeGlobalMatrix;

        /// <summary>The flange frame relative to the mechanism's base at zero joint values.</summary>
        public Matrix4 Offset { get; }

        public void Attach(IAttachableChild child, bool mount)
        {
            if (children.Contains(child)) return;
            children.Add(child);
            (mechanism.ContainingProject as Station)?.Attachments.Add(new Attachment(mechanism, (ProjectObject)child));
        }
        public void Detach(IAttachableChild child)
        {
            children.Remove(child);
            (mechanism.ContainingProject as Station)?.Attachments.RemoveAll(a => a.AttachmentParent == mechanism && a.AttachmentChild == child);
        }
        internal IEnumerable<IAttachableChild> Children => children;
    }
}
