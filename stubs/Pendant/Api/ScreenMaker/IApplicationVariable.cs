// Stand-in for the screen builder's application variable interface.
using System;

namespace ABB.Robotics.ScreenMaker.Base
{
    public interface IApplicationVariable
    {
        object Value { get; set; }
        event EventHandler ValueChanged;
    }
}
