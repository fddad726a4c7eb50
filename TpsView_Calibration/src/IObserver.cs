/*
 * Observer contract with a single parameterless Update method.
 */
namespace TpsView_Calibration
{
    internal interface IObserver
    {
        void Update();
    }
}
