// Stand-in for the simulation host: internal navigation of the station's object tree.
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;

namespace RobotStudio.API.Internal
{
    public static class ProjectObjectInternalExtensions
    {
        /// <summary>The nearest object above <paramref name="obj"/> of type T; for AssemblyRoot, the root of the station holding it.</summary>
        public static T GetInternalParentOfType<T>(this ProjectObject obj) where T : class
        {
            for (ProjectObject o = obj?.Parent; o != null; o = o.Parent)
            {
                if (o is T found) return found;
            }
            if (typeof(T) == typeof(AssemblyRoot) && obj?.ContainingProject is Station station)
                return new AssemblyRoot(station) as T;
            return null;
        }
    }
}
