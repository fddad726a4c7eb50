// Stand-in for the simulation host: a display unit and its factor to SI.
using System.Globalization;

namespace ABB.Robotics.RobotStudio
{
    public class MeasuringUnit
    {
        readonly double factorToSI;

        public MeasuringUnit(string displayName, double factorToSI, int editDecimals)
        {
            DisplayName = displayName;
            this.factorToSI = factorToSI;
            EditDecimals = editDecimals;
        }

        public string DisplayName { get; }
        public int EditDecimals { get; }

        public double ConvertToSI(double value) => value * factorToSI;
        public double ConvertFromSI(double value) => value / factorToSI;

        public string ConvertFromSIToDisplayString(double value) =>
            ConvertFromSI(value).ToString("F" + EditDecimals, CultureInfo.CurrentCulture);
    }
}
