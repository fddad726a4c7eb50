// Stand-in for the screen builder's data manager: finds controller objects by their path.
using System;
using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.IOSystemDomain;

namespace ABB.Robotics.ScreenMaker.Windows.Forms
{
    public static class DataManager
    {
        private const string SignalsPath = "IOSYSTEM/SIGNALS/";

        /// <summary>The controller's signal at "IOSYSTEM/SIGNALS/&lt;name&gt;".</summary>
        public static Signal GetSignal(object owner, string path)
        {
            if (!path.StartsWith(SignalsPath, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Not a signal path: " + path);
            string name = path.Substring(SignalsPath.Length);
            Signal signal;
            using (Controller controller = new Controller())
                signal = controller.IOSystem.GetSignal(name);
            if (signal == null)
                throw new GeneralException("No signal " + name + " on the controller");
            return signal;
        }
    }
}
