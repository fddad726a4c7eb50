// Stand-in for the teach pendant's view wrapper base: loads a view assembly beside the wrapper and forwards the lifecycle.
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ABB.Robotics.Tps.Taf;

namespace ABB.Robotics.Tps.SDK.Base
{
    /// <summary>
    /// Loads the named view type from an assembly in the wrapper's own folder, shows the view inside
    /// itself and forwards the setup, activation and context calls to the view's interfaces.
    /// </summary>
    public class SDKViewWrapper : Control, ITpsViewSetup, ITpsViewActivation, ITpsViewContext
    {
        private readonly object _view;

        public SDKViewWrapper(string dllFileName, string typeName)
        {
            string folder = Path.GetDirectoryName(new Uri(GetType().Assembly.CodeBase).LocalPath);
            Assembly assembly = Assembly.LoadFrom(Path.Combine(folder, dllFileName));
            _view = assembly.CreateInstance(typeName, false);
            if (_view == null)
                throw new TypeLoadException(typeName + " not found in " + dllFileName);
            Control control = _view as Control;
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                Controls.Add(control);
            }
        }

        public bool Install(object tafSite, object initData)
        {
            ITpsViewSetup setup = _view as ITpsViewSetup;
            return setup != null && setup.Install(tafSite, initData);
        }

        public void Uninstall()
        {
            (_view as ITpsViewSetup)?.Uninstall();
        }

        public void Activate()
        {
            (_view as ITpsViewActivation)?.Activate();
        }

        public void Deactivate()
        {
            (_view as ITpsViewActivation)?.Deactivate();
        }

        public void InitNewContext(object o)
        {
            (_view as ITpsViewContext)?.NewContext(o);
        }

        void ITpsViewContext.NewContext(object context)
        {
            InitNewContext(context);
        }
    }
}
