// Stand-in for the simulation host: the current selection.
namespace ABB.Robotics.RobotStudio
{
    public static class Selection
    {
        public static SelectionCollection SelectedObjects { get; } = new SelectionCollection();
    }
}
