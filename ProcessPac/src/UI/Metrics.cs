/*
 * Static size settings for the slider's height, minimum width, gripper and buttons.
 */
namespace ProcessPac.UI
{
    public class Metrics
    {
        public static int SliderHeight = 18;
        public static int SliderMinWidth = 50;
        public static int SliderGripperWidth = 35;
        public static int SliderButtonWidth = 22;
        public static int SliderButtonHeight = 18;
    }



}
