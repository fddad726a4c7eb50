// Stand-in for the screen builder's binding source over one controller object, bindable on Value.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.IOSystemDomain;
using ABB.Robotics.DataBinding;

namespace ABB.Robotics.ScreenMaker.Windows.Forms
{
    /// <summary>
    /// Value is the signal's value (null while the controller has no such signal); a change of
    /// the signal, from any thread, is passed on to the bound control on the thread that made
    /// this source.
    /// </summary>
    public class SingleBindingSource : INotifyPropertyChanged
    {
        private readonly Signal _signal;
        private readonly WindowsFormsSynchronizationContext _context;

        public SingleBindingSource(SignalObject signalObject)
        {
            using (Controller controller = new Controller())
                _signal = controller.IOSystem.GetSignal(signalObject.SignalName);
            _context = System.Threading.SynchronizationContext.Current as WindowsFormsSynchronizationContext;
            if (_signal != null)
                _signal.Changed += OnSignalChanged;
        }

        public object Value
        {
            get { return _signal?.Value; }
            set
            {
                if (_signal != null)
                    _signal.Value = Convert.ToSingle(value);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raised with PropertyChanged, for bindings that listen to the Value's own event.</summary>
        public event EventHandler ValueChanged;

        private void OnSignalChanged(object sender, SignalChangedEventArgs e)
        {
            if (_context != null)
                _context.Post(delegate { Raise(); }, null);
            else
                Raise();
        }

        private void Raise()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Value"));
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
