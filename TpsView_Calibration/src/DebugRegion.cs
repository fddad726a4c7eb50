/*
 * Two debug regions: General is 0 and Rule is 1.
 */
namespace TpsView_Calibration
{
    public enum DebugRegion
    {
        General = 0,
        Rule = 1
    }
}
