/*
 * Exposes a view through the SDK view wrapper, forwarding each lifecycle call unchanged to the
 * base wrapper without added logic.
 */
namespace ABB.Robotics.SDK.Views
{
    public class TpsForm_calibration : ABB.Robotics.Tps.SDK.Base.SDKViewWrapper
    {

        /// <summary>
        /// Hands the base wrapper a DLL file name and a type name; nothing else is set up here.
        /// </summary>
        public TpsForm_calibration() : base("TpsView_Calibration.dll", "TpsView_Calibration.TpsForm_calibration")
        {
        }
        public void Uninstall()
        {
            base.Uninstall();
        }

        /// <summary>
        /// Returns the base install result unchanged.
        /// </summary>
        public bool Install(object tafSite, object initData)
        {
            return base.Install(tafSite, initData);
        }
        public void Deactivate()
        {
            base.Deactivate();
        }
        public void Activate()
        {
            base.Activate();
        }
        public void InitNewContext(object o)
        {
            base.InitNewContext(o);
        }
    }
}
