/*
 * A view class that gives its base wrapper a library file name and a full type name at
 * construction. Each public lifecycle method then forwards its call and any arguments, unchanged,
 * to the base method of the same name.
 */
using ABB.Robotics.Tps.SDK.Base;

namespace ABB.Robotics.SDK.Views
{
    /// <summary>
    /// Dispatched TPS based view
    /// </summary>
    public class TpsView_SelbeVia : SDKViewWrapper
    {
        /// <summary>
        /// Standard contructor for TPS SDK view
        /// </summary>
        public TpsView_SelbeVia()
            : base("TpsView_SelbeVia.dll", "TpsView_SelbeVia.TpsView_SelbeVia")
        { }

        public void Uninstall()
        {
            base.Uninstall();
        }
        
        /// <summary>
        /// Both arguments and the returned flag pass through unchanged.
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
