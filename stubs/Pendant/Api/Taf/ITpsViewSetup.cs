// Stand-in for the teach pendant's view setup interface (install with the host as site, uninstall).
namespace ABB.Robotics.Tps.Taf
{
    public interface ITpsViewSetup
    {
        bool Install(object sender, object data);
        void Uninstall();
    }
}
