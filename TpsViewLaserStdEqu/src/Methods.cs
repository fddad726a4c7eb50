using System.Threading;

namespace SmkMethods
{
    /// <summary>
    /// Helpers the screen's handlers call between the IO handshake steps. Their results go into
    /// application variables that drive the Visible bindings of the labels and buttons.
    /// </summary>
    public static class Methods
    {
        /// <summary>
        /// Blocks the calling (UI) thread for the given milliseconds, so the controller has time to
        /// answer before the handshake signals are sampled.
        /// </summary>
        public static void Delay(double milliseconds)
        {
            if (milliseconds > 0)
                Thread.Sleep((int)milliseconds);
        }

        /// <summary>A sampled signal value as a flag: any value but 0 is true.</summary>
        public static bool Int2Bool(double value)
        {
            return value != 0;
        }

        /// <summary>The flag as the value of a Bool application variable.</summary>
        public static bool ConvertBool(bool value)
        {
            return value;
        }
    }
}
