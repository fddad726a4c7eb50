/*
 * List names matching CutShapes values 0 to 9 without the Cut prefix, with End_define as 10.
 */
namespace TpsView_Calibration
{
    public enum ShowListName
    {
        CircleL = 0,
        CircleJ = 1,
        RectL = 2,
        RectJ = 3,
        SlotL = 4,
        SlotJ = 5,
        HexL = 6,
        HexJ = 7,
        CadL = 8,
        CadJ = 9,
        End_define = 10
    }
}
