using ABB.Robotics.Tps.SDK.Base;

namespace ABB.Robotics.SDK.Views
{
    /// <summary>
    /// Defines a 'wrapper' class meant to act as an interface between TPS and the DLL-file that
    /// contains all resources associated with the view that is to be added. For further details,
    /// please see the ABB document 'TPU Options 4 SDK Programmer's Manual'.
    /// </summary>
    public class MainScreen : SDKViewWrapper
    {
        /// <summary>
        /// Contructs a MainScreen object (SDKViewWrapper extension) that is to represent the
        /// wrapper of the view that is to be added, i.e. the 'TpsViewLaserEqu.dll' assembly contains
        /// all associated views, while 'LaserEqu.MainScreen' is used when constructing the actual object.
        /// </summary>
        public MainScreen() : base("TpsViewLaserEqu.dll", "LaserEqu.MainScreen")
        {
        }

        /// <summary>
        /// These members hide the base ones with 'new' rather than overriding them, so they run
        /// only when called through a MainScreen reference; a caller holding an SDKViewWrapper
        /// reference reaches the base method directly.
        /// </summary>
        public new void Uninstall()
        {
            base.Uninstall();
        }

        /// <summary>
        /// The base result is passed back unchanged, so the host sees the same success value as the
        /// base.
        /// </summary>
        public new bool Install(object tafSite, object initData)
        {
            return base.Install(tafSite, initData);
        }

        public new void Deactivate()
        {
            base.Deactivate();
        }

        public new void Activate()
        {
            base.Activate();
        }

        /// <summary>
        /// The context object is forwarded as given, including null.
        /// </summary>
        public new void InitNewContext(object o)
        {
            base.InitNewContext(o);
        }
    }
}
