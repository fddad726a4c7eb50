/*
 * Event handler delegate that takes a sender and plain EventArgs.
 */
using System;

namespace TpsView_Calibration
{
    public delegate void ExceptionEventHandler(object sender, EventArgs e);
}
