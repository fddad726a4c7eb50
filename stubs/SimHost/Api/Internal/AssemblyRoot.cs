// Stand-in for the simulation host: the root of a station's object tree, as its internal API hands it out.
using System.Collections.Generic;
using System.Linq;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;

namespace RobotStudio.API.Internal
{
    public class AssemblyRoot
    {
        public AssemblyRoot(Station station) { Station = station; }

        public Station Station { get; }

        /// <summary>The objects placed directly in the station (its graphic components).</summary>
        public IEnumerable<ProjectObject> ChildInstances => Station.GraphicComponents.Cast<ProjectObject>();

        public static implicit operator Station(AssemblyRoot root) => root?.Station;
    }
}
