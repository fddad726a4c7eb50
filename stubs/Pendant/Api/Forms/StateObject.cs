// Stand-in for the teach pendant's button state: the properties (such as Image) a button takes in one state.
using System.Collections.Generic;

namespace ABB.Robotics.Tps.Windows.Forms
{
    public class StateObject : Dictionary<string, object>
    {
        private readonly int _state;

        public StateObject(int state)
        {
            _state = state;
        }
    }
}
