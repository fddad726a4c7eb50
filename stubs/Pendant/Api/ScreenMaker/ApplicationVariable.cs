// Stand-in for the screen builder's application variable: a named value kept for the screen.
using System;

namespace ABB.Robotics.ScreenMaker.Base
{
    public class ApplicationVariable : IApplicationVariable
    {
        private object _value;

        /// <param name="name">Variable name.</param>
        /// <param name="initialValue">Start value as text; the binding formatter converts it.</param>
        /// <param name="dataType">The RAPID data type the value stands for.</param>
        public ApplicationVariable(string name, string initialValue, Type dataType)
        {
            _value = initialValue;
        }

        public object Value
        {
            get { return _value; }
            set
            {
                if (Equals(_value, value))
                    return;
                _value = value;
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler ValueChanged;
    }
}
