// Stand-in for the simulation host: the visual themes of its main window.
namespace ABB.Robotics.RobotStudio.Environment
{
    public enum Theme
    {
        NormalColor,
        ClassicWin,
        Metallic,
        Office,
        Blue,
        Silver,
        Office2007Silver,
        SilverDarkFont,
        Dark
    }
}
