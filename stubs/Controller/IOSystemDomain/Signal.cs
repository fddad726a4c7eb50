// Stand-in for the robot controller's PC API: an IO signal of the controller; its value is kept in signals.cfg.
using System;

namespace ABB.Robotics.Controllers.IOSystemDomain
{
    public class Signal : IDisposable
    {
        private readonly IOSystem _io;
        private readonly string _name;
        private readonly string _kind;
        private float _value;

        internal Signal(IOSystem io, string name, string kind, float value)
        {
            _io = io;
            _name = name;
            _kind = kind;
            _value = value;
        }

        public event SignalChangedEventHandler Changed;

        public string Name
        {
            get { return _name; }
        }

        /// <summary>The kind as written in signals.cfg: DI, DO, GI, GO, AI or AO.</summary>
        internal string Kind
        {
            get { return _kind; }
        }

        public float Value
        {
            get { return _value; }
            set
            {
                if (_value == value)
                {
                    return;
                }
                _value = value;
                _io.Save();
                SignalChangedEventHandler handler = Changed;
                if (handler != null)
                {
                    handler(this, new SignalChangedEventArgs(value));
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
