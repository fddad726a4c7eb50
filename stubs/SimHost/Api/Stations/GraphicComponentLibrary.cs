// Stand-in for the simulation host's station model: a component file (a Part element of the station description form) loaded for use in a station.
using System.Xml;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class GraphicComponentLibrary
    {
        GraphicComponentLibrary(GraphicComponent root) { RootComponent = root; }

        public GraphicComponent RootComponent { get; }

        /// <summary>Reads the file's root Part element; null when the file holds none.</summary>
        public static GraphicComponentLibrary Load(string path, bool readOnly)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlElement part = doc.DocumentElement.Name == "Part" ? doc.DocumentElement : doc.DocumentElement.SelectSingleNode("Part") as XmlElement;
            return part == null ? null : new GraphicComponentLibrary(StationReader.ReadPart(part));
        }
    }
}
