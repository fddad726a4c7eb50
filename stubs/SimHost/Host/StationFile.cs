// Stand-in for the simulation host: opens a station description file with the station model's reader.
using System.IO;
using ABB.Robotics.RobotStudio.Stations;

namespace SimHost
{
    static class StationFile
    {
        public static Station Open(string path)
        {
            if (!File.Exists(path)) throw new FileNotFoundException("Station file not found", path);
            Station station = Station.Load(Path.GetFullPath(path));
            station.FileInfo = new FileInfo(path);
            return station;
        }
    }
}
