// Stand-in for the teach pendant's font set, named by pixel size and b for bold.
using System.Drawing;

namespace ABB.Robotics.Tps.Windows.Forms
{
    public static class TpsFont
    {
        public static readonly Font Font10 = Make(10, FontStyle.Regular);
        public static readonly Font Font10b = Make(10, FontStyle.Bold);
        public static readonly Font Font11 = Make(11, FontStyle.Regular);
        public static readonly Font Font11b = Make(11, FontStyle.Bold);
        public static readonly Font Font12 = Make(12, FontStyle.Regular);
        public static readonly Font Font12b = Make(12, FontStyle.Bold);
        public static readonly Font Font15b = Make(15, FontStyle.Bold);

        private static Font Make(float size, FontStyle style)
        {
            return new Font(FontFamily.GenericSansSerif, size, style, GraphicsUnit.Pixel);
        }
    }
}
