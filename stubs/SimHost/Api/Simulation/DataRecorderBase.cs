// Stand-in for the simulation host: the simulator's data recorder; it starts and stops its sinks with each simulation.

namespace ABB.Robotics.RobotStudio.Stations
{
    public class DataRecorderBase
    {
        public DataRecorderSinkCollection Sinks { get; } = new DataRecorderSinkCollection();

        /// <summary>A simulation starts: every sink starts recording.</summary>
        public void Start()
        {
            foreach (DataRecorderSinkBase sink in Sinks) sink.Start();
        }

        /// <summary>A simulation has stopped after <paramref name="duration"/> seconds.</summary>
        public void Stop(double duration)
        {
            foreach (DataRecorderSinkBase sink in Sinks) sink.Stop(duration);
        }
    }
}
