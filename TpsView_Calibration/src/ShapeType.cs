/*
 * Shape kinds numbered 0 to 5, with End_define as 6.
 */
namespace TpsView_Calibration
{
    public enum ShapeType
    {
        Circle = 0,
        Rect = 1,
        Slot = 2,
        Hexagon = 3,
        WristCircle = 4,
        CAD = 5,
        End_define = 6
    }
}
