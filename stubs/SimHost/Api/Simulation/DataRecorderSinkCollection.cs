// Stand-in for the simulation host: the sinks of the data recorder, by id.
using System.Collections;
using System.Collections.Generic;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class DataRecorderSinkCollection : IEnumerable<DataRecorderSinkBase>
    {
        readonly List<DataRecorderSinkBase> items = new List<DataRecorderSinkBase>();

        /// <summary>The sink with this id, or null.</summary>
        public DataRecorderSinkBase this[string id] => items.Find(s => s.Id == id);

        public bool Contains(string id) => this[id] != null;

        public void Add(DataRecorderSinkBase sink) => items.Add(sink);

        public IEnumerator<DataRecorderSinkBase> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
