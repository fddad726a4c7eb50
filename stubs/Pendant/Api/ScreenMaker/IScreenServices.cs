// Stand-in for the screen builder's services handed to a screen on install.
namespace ABB.Robotics.ScreenMaker.Base
{
    public interface IScreenServices
    {
        ApplicationVariableCollection ApplicationVariables { get; }
    }
}
