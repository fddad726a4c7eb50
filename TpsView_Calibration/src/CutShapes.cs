/*
 * Cut shape names in L and J pairs, numbered 0 to 12; End_define equals the count of the twelve
 * shapes before it.
 */
namespace TpsView_Calibration
{
    public enum CutShapes
    {
        CutCircleL = 0,
        CutCircleJ = 1,
        CutRectL = 2,
        CutRectJ = 3,
        CutSlotL = 4,
        CutSlotJ = 5,
        CutHexL = 6,
        CutHexJ = 7,
        CutCadL = 8,
        CutCadJ = 9,
        WristCutCircleL = 10,
        WristCutCircleJ = 11,
        End_define = 12
    }
}
