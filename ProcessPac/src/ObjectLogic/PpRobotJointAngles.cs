/*
 * Scores candidate robot joint solutions against a set of initial joint values and keeps them in a
 * sortable list. PpRobotJointAnglesData holds the initial joints, per-axis weights and an axis 5
 * minimum, and its AddItem builds a candidate and stores it only when IsValid passes. IsValid sums
 * the weighted absolute joint changes, caches that sum times 1000 as the magnitude, and rejects
 * candidates whose axis 5 flips sign or falls below the minimum. Sorting the list orders
 * candidates by magnitude, smallest change first.
 */
using ABB.Robotics.RobotStudio;
using ProcessPac;
using System;
using System.Collections;

namespace ProcessPac.ObjectLogic
{
	internal class PpRobotJointAnglesData
	{
		public PpRobotJointAngles List = new PpRobotJointAngles();

		public double[] InitJointAngles;

		/// <summary>
		/// One weight per axis; IsValid indexes this by the initial joint count, so it must have at
		/// least that many entries.
		/// </summary>
		public double[] JointAnglesWeight = new double[6] { 1.0, 1.0, 1.0, 1.0, 1.0, 1.0 };

		public double Axis5_MinAngle = 0.0;

		public PpRobotJointAnglesData()
		{
		}

		public PpRobotJointAnglesData(double[] InitJointAngles)
		{
			this.InitJointAngles = InitJointAngles;
		}

		public PpRobotJointAnglesData(double[] InitJointAngles, double[] JointAnglesWeight, double MinAngleAxis_5)
		{
			this.InitJointAngles = InitJointAngles;
			this.JointAnglesWeight = JointAnglesWeight;
			Axis5_MinAngle = MinAngleAxis_5;
		}

		public PpRobotJointAngle AddItem(PpRobotJointAngle NewItem)
		{
			List.Add(NewItem);
			return NewItem;
		}

		public PpRobotJointAngle AddItem(double SpinAngle, double[] JointAngles, bool CheckAxis5_Sign, bool CheckAxis5_MinAngle)
		{
			// InitJointAngles, JointAnglesWeight and Axis5_MinAngle are shared by reference with
			// every candidate built here.
			PpRobotJointAngle ppRobotJointAngle = new PpRobotJointAngle(SpinAngle, InitJointAngles, JointAngles, JointAnglesWeight, CheckAxis5_Sign, CheckAxis5_MinAngle, Axis5_MinAngle);
			if (ppRobotJointAngle.IsValid())
			{
				List.Add(ppRobotJointAngle);
				return ppRobotJointAngle;
			}
			// Returns null for a rejected candidate, which is not stored.
			return null;
		}
	}

	public class PpRobotJointAngles : ICollection, IEnumerable
	{
		private ArrayList RobotJointAngles = new ArrayList();

		public PpRobotJointAngle this[int index] => (PpRobotJointAngle)RobotJointAngles[index];

		public void CopyTo(Array a, int index)
		{
			RobotJointAngles.CopyTo(a, index);
		}

		public int Count => RobotJointAngles.Count;

		public object SyncRoot => this;

		public bool IsSynchronized => false;

		public IEnumerator GetEnumerator()
		{
			return RobotJointAngles.GetEnumerator();
		}

		public void Add(PpRobotJointAngle RobotJointAngle)
		{
			RobotJointAngles.Add(RobotJointAngle);
		}

		public void Sort()
		{
			RobotJointAngles.Sort();
		}

		public void Clear()
		{
			RobotJointAngles = new ArrayList();
		}
	}

	public class PpRobotJointAngle : IComparable
	{
		public double SpinAngle;

		private double[] InitJointAngles;

		public double[] JointAngles;

		private double[] JointAnglesWeight = new double[6] { 1.0, 1.0, 1.0, 1.0, 1.0, 1.0 };

		public bool CheckJointAxis5_MinAngle;

		public double JointAxis5_MinAngle;

		public bool CheckJointAxis5_Sign;

		/// <summary>
		/// -1 until IsValid runs; then the weighted change times 1000, or 999999 when Magnitude
		/// found the candidate invalid.
		/// </summary>
		private int _Magnitude = -1;

		public PpRobotJointAngle()
		{
		}

		public PpRobotJointAngle(double[] InitJointAngles, double[] JointAngles)
		{
			this.InitJointAngles = InitJointAngles;
			this.JointAngles = JointAngles;
		}

		public PpRobotJointAngle(double SpinAngle, double[] InitJointAngles, double[] JointAngles, double[] JointAnglesWeight, bool CheckSignAxis_5, bool CheckMinAngleAxis_5, double MinAngleAxis_5)
		{
			this.SpinAngle = SpinAngle;
			this.InitJointAngles = InitJointAngles;
			this.JointAngles = JointAngles;
			this.JointAnglesWeight = JointAnglesWeight;
			CheckJointAxis5_MinAngle = CheckMinAngleAxis_5;
			JointAxis5_MinAngle = MinAngleAxis_5;
			CheckJointAxis5_Sign = CheckSignAxis_5;
		}

		public int Magnitude
		{
			get
			{
				// Only when nothing was computed yet does this run IsValid; an invalid candidate
				// then gets 999999 so it sorts last, while a candidate already checked keeps its
				// computed value even if invalid.
				if (_Magnitude == -1 && !IsValid())
				{
					_Magnitude = 999999;
				}
				return _Magnitude;
			}
		}

		public override string ToString()
		{
			double num = SpinAngle * 180.0 / Math.PI;
			string text = " Test Angle: " + num.ToString("0.00") + "  Value: " + _Magnitude.ToString() + " joint(";
			for (int i = 0; i < InitJointAngles.Length; i++)
			{
				double num2 = JointAngles[i] * 180.0 / 3.1415;
				text = text + ", " + num2.ToString("0.0");
			}
			text += ") change(";
			for (int j = 0; j < InitJointAngles.Length; j++)
			{
				double num3 = Math.Abs(InitJointAngles[j] - JointAngles[j]) * 180.0 / 3.1415;
				text = text + ", " + num3.ToString("0.0");
			}
			return text + ")";
		}

		public int CompareTo(object obj)
		{
			if (obj is PpRobotJointAngle)
			{
				PpRobotJointAngle ppRobotJointAngle = (PpRobotJointAngle)obj;
				return Magnitude.CompareTo(ppRobotJointAngle.Magnitude);
			}
			throw new ArgumentException("object is not a PpRobotJointAngle");
		}

		public bool IsValid()
		{
			bool result = true;
			double num = 0.0;
			// The loop length comes from InitJointAngles, so JointAngles and the weights need at
			// least as many entries.
			for (int i = 0; i < InitJointAngles.Length; i++)
			{
				num += Math.Abs(InitJointAngles[i] - JointAngles[i]) * JointAnglesWeight[i];
				// Index 4 is axis 5; a product below zero means opposite signs, while zero on
				// either side passes, e.g. 0.3 to -0.1 fails the sign check.
				if (i == 4)
				{
					if (CheckJointAxis5_Sign && InitJointAngles[i] * JointAngles[i] < 0.0)
					{
						result = false;
					}
					if (CheckJointAxis5_MinAngle && Math.Abs(JointAngles[i]) < JointAxis5_MinAngle)
					{
						result = false;
					}
				}
			}
			// E.g. initial [0,0,0,0,0.5,0], candidate [0.1,0,0,0,0.4,0] and unit weights give a
			// sum of 0.2 and a magnitude of 200.
			_Magnitude = Convert.ToInt32(num * 1000.0);
			return result;
		}
	}
}
