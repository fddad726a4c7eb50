// Stand-in for the screen builder's binding source over one application variable, bindable on Value.
using System;
using System.ComponentModel;
using ABB.Robotics.ScreenMaker.Base;

namespace ABB.Robotics.ScreenMaker.Windows.Forms
{
    /// <summary>
    /// Made by the designer before the variable exists; the screen joins it to the variable on
    /// install, and from then on the bound property follows the variable both ways.
    /// </summary>
    public class ApplicationVariableBindingSource : INotifyPropertyChanged
    {
        private readonly string _name;
        private IApplicationVariable _variable;

        public ApplicationVariableBindingSource(string name)
        {
            _name = name;
        }

        public object Value
        {
            get { return _variable?.Value; }
            set
            {
                if (_variable != null)
                    _variable.Value = value;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raised with PropertyChanged, for bindings that listen to the Value's own event.</summary>
        public event EventHandler ValueChanged;

        internal void Join(ApplicationVariableCollection variables)
        {
            IApplicationVariable variable;
            if (_variable != null || !variables.TryGet(_name, out variable))
                return;
            _variable = variable;
            _variable.ValueChanged += OnVariableChanged;
            OnVariableChanged(this, EventArgs.Empty);
        }

        private void OnVariableChanged(object sender, EventArgs e)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Value"));
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
