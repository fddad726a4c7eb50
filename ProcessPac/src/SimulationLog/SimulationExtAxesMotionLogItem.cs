/*
 * Holds one sampled pose of an external mechanism with up to six axes. The constructor converts
 * radian joint values to degrees and stores them in fixed fields. GetJointValues converts them
 * back to radians, JointValuesEqual compares two samples, and ToString formats them as text.
 * NumberOfAxes, taken from the input array length, decides which fields the first two methods
 * read; fields past it stay zero.
 */
namespace ProcessPac.SimulationLog
{
    using ABB.Robotics.RobotStudio;

    public class SimulationExtAxesMotionLogItem
    {
        // joint values used for simulation logging and recording
        public string MechName;
        public double TimeStamp;
        public string TaskName;
        public double ProcessTimeStamp;
        public bool ProcessOn;
        public int ProcessCount;

        public double ExtAxis_1;
        public double ExtAxis_2;
        public double ExtAxis_3;
        public double ExtAxis_4;
        public double ExtAxis_5;
        public double ExtAxis_6;

        /// <summary>
        /// Can exceed six, but only six axes are stored, so GetJointValues then returns trailing
        /// zeros; for example 7 inputs give an array of 7 whose last entry is 0.
        /// </summary>
        public int NumberOfAxes = 0;

        public SimulationExtAxesMotionLogItem(double TimeStamp, string TaskName, string MechName, double[] jv)
        {
            // A null jv throws on jv.Length before any field is set, so the exception is logged
            // and NumberOfAxes stays 0, TimeStamp 0 and both names null.
            try
            {
                NumberOfAxes = jv.Length;
                this.TimeStamp = TimeStamp;
                this.TaskName = TaskName;
                this.MechName = MechName;

                if (jv.Length > 0)
                    this.ExtAxis_1 = jv[0] * 180 / System.Math.PI;

                if (jv.Length > 1)
                    this.ExtAxis_2 = jv[1] * 180 / System.Math.PI;

                if (jv.Length > 2)
                    this.ExtAxis_3 = jv[2] * 180 / System.Math.PI;

                if (jv.Length > 3)
                    this.ExtAxis_4 = jv[3] * 180 / System.Math.PI;

                if (jv.Length > 4)
                    this.ExtAxis_5 = jv[4] * 180 / System.Math.PI;

                if (jv.Length > 5)
                    this.ExtAxis_6 = jv[5] * 180 / System.Math.PI;
            }
            catch (System.Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, InterfaceHelper.TextApplicationName, "SetServiceDataName: " + ex.Message);
            }
        }

        /// <summary>
        /// Samples with different axis counts are never equal, and two zero-axis samples are always
        /// equal; only fields below NumberOfAxes are compared, with exact double equality and no
        /// tolerance, returning false at the first difference.
        /// </summary>
        public bool JointValuesEqual(SimulationExtAxesMotionLogItem Item)
        {
            bool eq = true;

            if (Item.NumberOfAxes != this.NumberOfAxes) return false;

            if (this.NumberOfAxes > 0)
                if (Item.ExtAxis_1 != this.ExtAxis_1) return false;

            if (this.NumberOfAxes > 1)
                if (Item.ExtAxis_2 != this.ExtAxis_2) return false;

            if (this.NumberOfAxes > 2)
                if (Item.ExtAxis_3 != this.ExtAxis_3) return false;

            if (this.NumberOfAxes > 3)
                if (Item.ExtAxis_4 != this.ExtAxis_4) return false;

            if (this.NumberOfAxes > 4)
                if (Item.ExtAxis_5 != this.ExtAxis_5) return false;

            if (this.NumberOfAxes > 5)
                if (Item.ExtAxis_6 != this.ExtAxis_6) return false;

            return eq;
        }

        public double[] GetJointValues()
        {
            // Degrees back to radians, e.g. ExtAxis_1 = 90 gives π/2; the array length follows
            // NumberOfAxes, not six.
            double[] JointValues = new double[NumberOfAxes];

            if (NumberOfAxes > 0)
                JointValues[0] = ExtAxis_1 * System.Math.PI / 180;

            if (NumberOfAxes > 1)
                JointValues[1] = ExtAxis_2 * System.Math.PI / 180;

            if (NumberOfAxes > 2)
                JointValues[2] = ExtAxis_3 * System.Math.PI / 180;

            if (NumberOfAxes > 3)
                JointValues[3] = ExtAxis_4 * System.Math.PI / 180;

            if (NumberOfAxes > 4)
                JointValues[4] = ExtAxis_5 * System.Math.PI / 180;

            if (NumberOfAxes > 5)
                JointValues[5] = ExtAxis_6 * System.Math.PI / 180;

            return JointValues;
        }

        public override string ToString()
        {
            string res = string.Empty;
            string sep = "  ";
            // All six axis fields are printed whatever NumberOfAxes is, so unused axes show as
            // 0.000; the "0.000" format gives three decimals in the current culture, e.g. 90
            // becomes "90.000".
            res = "[" + TimeStamp.ToString("0.000") + "] " + sep + MechName + " ( Joint: " + ExtAxis_1.ToString("0.000") + sep + ExtAxis_2.ToString("0.000") + sep + ExtAxis_3.ToString("0.000") + sep + ExtAxis_4.ToString("0.000") + sep + ExtAxis_5.ToString("0.000") + sep + ExtAxis_6.ToString("0.000") + " )";

            return res;
        }
    }
}
