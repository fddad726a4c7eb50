/*
 * Eleven debug levels, numbered 0 for Exception up to 10 for Debug.
 */
namespace TpsView_Calibration
{
    public enum DebugLevel
    {
        Exception = 0,
        Assertion = 1,
        XMLHandle = 2,
        FileCopy = 3,
        CmdParse = 4,
        RapidGet = 5,
        CutCommandParse = 6,
        SingleCmdOper = 7,
        General = 8,
        FunctionCheck = 9,
        Debug = 10
    }
}
