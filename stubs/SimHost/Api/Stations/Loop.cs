// Stand-in for the simulation host's station model: a closed loop of coedges bounding a face.
namespace ABB.Robotics.RobotStudio.Stations
{
    public class Loop : ProjectObject
    {
        public Loop(params Edge[] edges)
        {
            Coedges = new ProjectObjectCollection<Coedge>(this);
            foreach (Edge e in edges)
            {
                Coedge c = new Coedge(e);
                Coedges.Add(c);
                if (e.Parent == null) e.Parent = c;
            }
        }

        public ProjectObjectCollection<Coedge> Coedges { get; }
    }
}
