// Stand-in for the simulation host's station model: the data declarations of a task.
namespace ABB.Robotics.RobotStudio.Stations
{
    public class RsDataDeclarationCollection : ProjectObjectCollection<RsDataDeclaration>
    {
        public RsDataDeclarationCollection(ProjectObject owner) : base(owner) { }

        public static implicit operator RsDataDeclaration[](RsDataDeclarationCollection collection) => collection.ToArray();
    }
}
