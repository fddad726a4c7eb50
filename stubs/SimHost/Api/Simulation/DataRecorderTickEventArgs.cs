// Stand-in for the simulation host: a recording step of the data recorder.
using System;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class DataRecorderTickEventArgs : EventArgs
    {
        public DataRecorderTickEventArgs(double time) { Time = time; }

        /// <summary>Simulated time in seconds.</summary>
        public double Time { get; }
    }
}
