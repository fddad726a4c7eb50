/*
 * Failure kinds numbered 0 to 3, with Undefined as 4.
 */
namespace TpsView_Calibration
{
    public enum Errors
    {
        CmdParseFailed = 0,
        ShapeParseFailed = 1,
        MidLayerFailed = 2,
        ConflictFailed = 3,
        Undefined = 4
    }
}
