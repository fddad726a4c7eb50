/*
 * Holds the same five static size settings as Metrics, with identical values, but is visible only
 * inside the assembly.
 */
using Xml = System.Xml;
using System.Windows.Forms;

namespace ProcessPac.UI
{
    internal class SliderMetrics
    {
        public static int SliderHeight = 18;
        public static int SliderMinWidth = 50;
        public static int SliderGripperWidth = 35;
        public static int SliderButtonWidth = 22;
        public static int SliderButtonHeight = 18;
    }
}
