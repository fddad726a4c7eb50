/*
 * Gives each argument a fixed integer code, numbered 0 to 31 without gaps.
 */
namespace TpsView_Calibration
{
    /// <summary>
    /// Argument names; End_define is the count of named entries (32) and must stay last.
    /// </summary>
    public enum ArgNames
    {
        /// <summary>
        /// Codes are set explicitly, so reordering lines keeps each value; a new argument takes the
        /// next free code, and End_define must rise with it.
        /// </summary>
        FeatureId = 0,
        NoMotion = 1,
        ToPoint = 2,
        RefVectX = 3,
        RefVectZ = 4,
        NoAlign = 5,
        Speed = 6,
        Diameter = 7,
        CutParam = 8,
        udLSTableConf = 9,
        udCutParams = 10,
        ShapeParam = 11,
        FrcL = 12,
        Ilc = 13,
        Offset = 14,
        Tool = 15,
        WObj = 16,
        FeatureName = 17,
        X = 18,
        Y = 19,
        Radius = 20,
        Wrist = 21,
        CadShapeName = 22,
        RevCutDir = 23,
        BiasCut = 24,
        LeadParam = 25,
        CutDirection = 26,
        SizeX = 27,
        SizeY = 28,
        ExFocusState = 29,
        ExILCState = 30,
        RetractDist = 31,
        /// <summary>
        /// One past the highest code, 31, because codes start at 0.
        /// </summary>
        End_define = 32
    }
}
