/*
 * Exception type the parser helpers throw, carrying only a message.
 */
using System;

namespace TpsView_Calibration
{
    internal class LsCut_Exception : Exception
    {
        public LsCut_Exception(string ex_message)
            : base(ex_message)
        {
        }
    }
}
