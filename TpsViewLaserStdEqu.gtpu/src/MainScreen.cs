/*
 * Wraps the LaserStdEqu.MainScreen view from TpsViewLaserStdEqu.dll and forwards each lifecycle
 * call straight to the SDKViewWrapper base.
 */
using ABB.Robotics.Tps.SDK.Base;
using System;

namespace ABB.Robotics.SDK.Views
{
    public class MainScreen : SDKViewWrapper
    {
        /// <summary>
        /// Hands the base wrapper the assembly file name and full type name of the wrapped view.
        /// </summary>
        public MainScreen() : base("TpsViewLaserStdEqu.dll", "LaserStdEqu.MainScreen")
        {
        }

        public void Uninstall()
        {
            base.Uninstall();
        }

        public bool Install(Object tafSite, Object initData)
        {
            // Returns the base result unchanged.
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

        public void InitNewContext(Object o)
        {
            base.InitNewContext(o);
        }
    }
}
