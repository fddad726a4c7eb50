// Stand-in for the simulation host: its simulator. It executes no programs: a start runs and ends at once.
using System;

namespace ABB.Robotics.RobotStudio.Stations
{
    public static class Simulator
    {
        static SimulationState state = SimulationState.Stopped;

        public static event EventHandler StateChanged;

        public static SimulationState State => state;

        /// <summary>Simulated time in milliseconds since the last start.</summary>
        public static double CurrentTime { get; private set; }

        /// <summary>The recorder that the simulation's signal values go to.</summary>
        public static DataRecorderBase DataRecorder { get; } = new DataRecorderBase();

        /// <summary>Time step in milliseconds.</summary>
        public static double Resolution { get; set; } = 24;

        /// <summary>Runs the simulation: Running; as nothing is executed here, the run reaches its end at once (StoppedAtTime), then Stopped.</summary>
        public static void Start()
        {
            CurrentTime = 0;
            DataRecorder.Start();
            SetState(SimulationState.Running);
            DataRecorder.Stop(CurrentTime / 1000.0);
            SetState(SimulationState.StoppedAtTime);
            SetState(SimulationState.Stopped);
        }

        public static void Stop()
        {
            if (state == SimulationState.Stopped) return;
            DataRecorder.Stop(CurrentTime / 1000.0);
            SetState(SimulationState.Stopped);
        }

        static void SetState(SimulationState value)
        {
            if (state == value) return;
            state = value;
            StateChanged?.Invoke(null, EventArgs.Empty);
        }
    }
}
