/*
 * Names for the argument kinds, numbered 0 through 13, with Undefined as the last value.
 */
namespace TpsView_Calibration
{
    public enum ArgEnum
    {
        FricData = 0,
        FeatureID = 1,
        ToPoint = 2,
        RefVectX = 3,
        RefVectZ = 4,
        CutParam = 5,
        udLSTableConf = 6,
        udCutParams = 7,
        Offset = 8,
        LeadParam = 9,
        CutDirection = 10,
        Tool = 11,
        WObj = 12,
        Undefined = 13
    }
}
