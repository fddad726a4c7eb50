using System;

namespace ProcessPac.ppSupport
{
    public enum DebugLevel
    {	Exception,
        Assertion,
        FunctionCheck,
        General
    }

    /// <summary>
    /// Defines types of update operations that are used to ensure continuous data among different 
    /// instructions and targets in Update Min Max Data operation.
    /// </summary>
    public enum eUpdateDataRangeType
    {
        /// <summary>
        /// Overwrite is 0, the default when no type is chosen.
        /// </summary>
        Overwrite = 0,
		SelectMin,
		SelectMax
	}
}
