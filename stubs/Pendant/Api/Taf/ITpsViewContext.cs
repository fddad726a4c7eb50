// Stand-in for the teach pendant's view context interface (a new context handed to an open view).
namespace ABB.Robotics.Tps.Taf
{
    public interface ITpsViewContext
    {
        void NewContext(object context);
    }
}
