/*
 * Tuning states numbered 0 to 3, with NotDefined as 4.
 */
namespace TpsView_Calibration
{
    public enum TuningState
    {
        NotTune = 0,
        OKTune = 1,
        ErrTune = 2,
        ConflictTune = 3,
        NotDefined = 4
    }
}
