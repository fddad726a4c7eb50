// Stand-in for the screen builder's screen base: a pendant view with application variables and bindings.
using System.Windows.Forms;
using ABB.Robotics.ScreenMaker.Base;
using ABB.Robotics.Tps.Taf;
using ABB.Robotics.Tps.Windows.Forms;

namespace ABB.Robotics.ScreenMaker.Windows.Forms
{
    /// <summary>
    /// A screen is its own set of services: its application variables live as long as the screen,
    /// so a second install finds the ones registered by the first.
    /// </summary>
    public class ScreenForm : TpsForm, ITpsViewSetup, ITpsViewActivation, IScreenServices
    {
        private readonly ApplicationVariableCollection _applicationVariables = new ApplicationVariableCollection();

        public IScreenServices ScreenServices
        {
            get { return this; }
        }

        ApplicationVariableCollection IScreenServices.ApplicationVariables
        {
            get { return _applicationVariables; }
        }

        bool ITpsViewSetup.Install(object sender, object data)
        {
            OnInstall(this);
            return true;
        }

        void ITpsViewSetup.Uninstall()
        {
        }

        void ITpsViewActivation.Activate()
        {
        }

        void ITpsViewActivation.Deactivate()
        {
        }

        /// <summary>
        /// Called on install once the screen has registered its variables: joins the bindings made
        /// by the designer to the variables of the same name.
        /// </summary>
        protected virtual void OnInstall(IScreenServices services)
        {
            Join(this, services.ApplicationVariables);
        }

        private static void Join(Control control, ApplicationVariableCollection variables)
        {
            foreach (Binding binding in control.DataBindings)
                (binding.DataSource as ApplicationVariableBindingSource)?.Join(variables);
            foreach (Control child in control.Controls)
                Join(child, variables);
        }
    }
}
