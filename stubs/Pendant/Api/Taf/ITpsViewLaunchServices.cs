// Stand-in for the teach pendant's launch services, implemented by the pendant host program.
namespace ABB.Robotics.Tps.Taf
{
    public interface ITpsViewLaunchServices
    {
        bool LaunchView(string assemblyName, string typeName, object initData, bool reuse, out object cookie);
        bool LaunchView(FpStandardView view, object initData, bool reuse, out object cookie);
        void CloseView(object cookie);
    }
}
