// Stand-in for the simulation host: a receiver of recorded signal values.
namespace ABB.Robotics.RobotStudio.Stations
{
    public abstract class DataRecorderSinkBase
    {
        protected DataRecorderSinkBase(string id) { Id = id; }

        public string Id { get; }
        public string DisplayName { get; set; }
        public bool Enabled { get; set; } = true;
        public DataRecorderSignalCollection Signals { get; } = new DataRecorderSignalCollection();

        /// <summary>A value of <paramref name="signal"/> at <paramref name="time"/> seconds.</summary>
        protected abstract void OnData(double time, DataRecorderSignal signal, object value);

        /// <summary>The recording starts (the recorder calls it for an enabled sink).</summary>
        public void Start() { if (Enabled) OnStart(); }

        /// <summary>The recording stops after <paramref name="duration"/> seconds.</summary>
        public void Stop(double duration) { if (Enabled) OnStop(duration); }

        protected virtual void OnStart() { }
        protected virtual void OnStop(double duration) { }
    }
}
