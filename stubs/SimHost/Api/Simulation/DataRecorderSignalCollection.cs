// Stand-in for the simulation host: the signals a sink records.
using System.Collections;
using System.Collections.Generic;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class DataRecorderSignalCollection : IEnumerable<DataRecorderSignal>
    {
        readonly List<DataRecorderSignal> items = new List<DataRecorderSignal>();

        public int Count => items.Count;
        public DataRecorderSignal this[int index] => items[index];

        public void Add(DataRecorderSignal signal) => items.Add(signal);

        public IEnumerator<DataRecorderSignal> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
