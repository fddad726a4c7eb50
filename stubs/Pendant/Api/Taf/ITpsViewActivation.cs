// Stand-in for the teach pendant's view activation interface.
namespace ABB.Robotics.Tps.Taf
{
    public interface ITpsViewActivation
    {
        void Activate();
        void Deactivate();
    }
}
