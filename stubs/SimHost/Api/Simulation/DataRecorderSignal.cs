// Stand-in for the simulation host: a signal the data recorder can record (a controller's motion, joint, IO or event-log value).
using System;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class DataRecorderSignal
    {
        public DataRecorderSignal(string id, string name, DataRecorderSignalInfo info)
        {
            Id = id;
            Name = name;
            Info = info;
        }

        public string Id { get; }
        public string Name { get; set; }
        public DataRecorderSignalInfo Info { get; }

        public override string ToString() => Name;
    }
}
