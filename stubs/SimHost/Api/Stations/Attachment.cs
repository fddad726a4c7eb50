// Stand-in for the simulation host's station model: one object attached to another (a tool to a flange, a work object to a part).
namespace ABB.Robotics.RobotStudio.Stations
{
    public class Attachment
    {
        public Attachment(ProjectObject parent, ProjectObject child)
        {
            AttachmentParent = parent;
            AttachmentChild = child;
        }

        public ProjectObject AttachmentParent { get; }
        public ProjectObject AttachmentChild { get; }
    }
}
