/*
 * Names a local coordinate axis, with Undefined as the default zero value.
 */
namespace ProcessPac.Calibration.Common
{
    public enum LocalAxis
    {
        Undefined,
        X,
        Y,
        Z
    }
}
