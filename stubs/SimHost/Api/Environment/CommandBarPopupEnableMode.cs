// Stand-in for the simulation host: how a popup's enabled state is decided.
namespace ABB.Robotics.RobotStudio.Environment
{
    public enum CommandBarPopupEnableMode
    {
        /// <summary>Enabled when one of its items is enabled.</summary>
        Popup,
        Enabled,
        DisabledByDefault
    }
}
