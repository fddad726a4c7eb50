// Stand-in for the teach pendant's message box answer callback.
namespace ABB.Robotics.Tps.Windows.Forms
{
    public delegate void MessageBoxEventHandler(object sender, MessageBoxEventArgs e);
}
