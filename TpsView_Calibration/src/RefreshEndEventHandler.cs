/*
 * Event handler delegate that receives RefreshEndEventArgs with its sender.
 */
namespace TpsView_Calibration
{
    public delegate void RefreshEndEventHandler(object sender, RefreshEndEventArgs e);
}
