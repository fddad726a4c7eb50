/*
 * Holds per-item interpolation data for a run of path items and spreads axis values along the run
 * in proportion to cumulative segment length. PpInterpolateInfoList adds up TotalLength as entries
 * come in through Add. Its interpolate methods keep the first entry's values and the first-to-last
 * difference, and rewrite every later entry. Each entry's axis arrays must be filled before any
 * interpolate or getter is called.
 */
using ABB.Robotics.RobotStudio.Stations;
using System;
using System.Collections;

namespace ProcessPac.ppUserControls
{
    public class PpInterpolateInfoList
    {
        public ArrayList List = new ArrayList();
        /// <summary>
        /// Sum of the SegmentLength of entries passed to Add; adding straight to List leaves it out
        /// of step.
        /// </summary>
        public double TotalLength;

        public PpInterpolateInfo this[int index] => (PpInterpolateInfo)List[index];

        public int Count => List.Count;

        public void Add(PpInterpolateInfo NewInterpolateInfo)
        {
            TotalLength += NewInterpolateInfo.SegmentLength;
            List.Add(NewInterpolateInfo);
        }

        public void Clear()
        {
            TotalLength = 0.0;
            List.Clear();
        }

        /// <summary>
        /// Rewrites only the wrist axes (indices 3 to 5), and only when the first entry holds six
        /// values. Otherwise it returns false and changes nothing. Entry j gets the fraction
        /// sum(SegmentLength of entries 1..j) / TotalLength. For example, with lengths 0, 10 and 30
        /// (total 40) and an axis going from 0 to 80, entry 1 gets 0.25 → 20 and entry 2 gets 1.0 →
        /// 80.
        /// </summary>
        public bool InterpolateRobotWristAxes()
        {
            bool Result = false;
            if (this[0].RobotAxesValuesArray.Length == 6)
            {
                double[] array = new double[this[0].RobotAxesValuesArray.Length];
                for (int i = 3; i < array.Length; i++)
                {
                    double num = this[Count - 1].RobotAxesValuesArray[i] - this[0].RobotAxesValuesArray[i];
                    // A difference of 0.001 or less counts as no change, so that axis is set to
                    // the first entry's value throughout.
                    array[i] = ((!(Math.Abs(num) > 0.001)) ? 0.0 : num);
                }

                double num2 = 0.0;
                for (int j = 1; j < Count; j++)
                {
                    num2 += this[j].SegmentLength / TotalLength;
                    for (int k = 3; k < array.Length; k++)
                    {
                        this[j].RobotAxesValuesArray[k] = ((array[k] != 0.0) ? (this[0].RobotAxesValuesArray[k] + num2 * array[k]) : this[0].RobotAxesValuesArray[k]);
                    }
                }

                Result = true;
            }

            return Result;
        }

        /// <summary>
        /// Works like InterpolateRobotWristAxes but covers all six external axes, and needs the
        /// first entry to hold exactly six values.
        /// </summary>
        public bool InterpolateExtAxesValues()
        {
            bool Result = false;
            if (this[0].ExternalAxesValuesArray.Length == 6)
            {
                double[] array = new double[this[0].ExternalAxesValuesArray.Length];
                for (int i = 0; i < array.Length; i++)
                {
                    double num = this[Count - 1].ExternalAxesValuesArray[i] - this[0].ExternalAxesValuesArray[i];
                    array[i] = ((!(Math.Abs(num) > 0.001)) ? 0.0 : num);
                }

                double num2 = 0.0;
                for (int j = 1; j < Count; j++)
                {
                    num2 += this[j].SegmentLength / TotalLength;
                    for (int k = 0; k < array.Length; k++)
                    {
                        this[j].ExternalAxesValuesArray[k] = ((array[k] != 0.0) ? (this[0].ExternalAxesValuesArray[k] + num2 * array[k]) : this[0].ExternalAxesValuesArray[k]);
                    }
                }

                Result = true;
            }

            return Result;
        }

        /// <summary>
        /// Index must be at least 1. Each axis that differs from the previous entry takes the
        /// midpoint, so 10 and 20 give 15. Equal values are kept. At least six values are needed.
        /// </summary>
        public ExternalAxisValues GetCircPointExternalAxisValues(int Index)
        {
            double[] array = new double[this[Index].ExternalAxesValuesArray.Length];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = ((this[Index].ExternalAxesValuesArray[i] != this[Index - 1].ExternalAxesValuesArray[i]) ? ((this[Index].ExternalAxesValuesArray[i] + this[Index - 1].ExternalAxesValuesArray[i]) / 2.0) : this[Index].ExternalAxesValuesArray[i]);
            }

            return new ExternalAxisValues
            {
                Eax_a = array[0],
                Eax_b = array[1],
                Eax_c = array[2],
                Eax_d = array[3],
                Eax_e = array[4],
                Eax_f = array[5]
            };
        }
    }
    public class PpInterpolateInfo
    {
        public double[] ExternalAxesValuesArray;

        public int ItemIndex;

        public double[] RobotAxesValuesArray;

        public double SegmentLength;

        public double Factor;

        public PpInterpolateInfo(int ItemIndex)
        {
            this.ItemIndex = ItemIndex;
            SegmentLength = 0.0;
        }

        /// <summary>
        /// Builds a new value object on every read from the first six array slots; the array must
        /// hold at least six values.
        /// </summary>
        public RobotAxisValues GetRobotAxisValues => new RobotAxisValues
        {
            Rax_1 = RobotAxesValuesArray[0],
            Rax_2 = RobotAxesValuesArray[1],
            Rax_3 = RobotAxesValuesArray[2],
            Rax_4 = RobotAxesValuesArray[3],
            Rax_5 = RobotAxesValuesArray[4],
            Rax_6 = RobotAxesValuesArray[5]
        };

        public ExternalAxisValues GetExternalAxisValues => new ExternalAxisValues
        {
            Eax_a = ExternalAxesValuesArray[0],
            Eax_b = ExternalAxesValuesArray[1],
            Eax_c = ExternalAxesValuesArray[2],
            Eax_d = ExternalAxesValuesArray[3],
            Eax_e = ExternalAxesValuesArray[4],
            Eax_f = ExternalAxesValuesArray[5]
        };
    }
}
