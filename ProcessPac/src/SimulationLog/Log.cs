/*
 * Holds the log of one simulated cut feature: the planned path of targets and the path the robot
 * actually followed, both as lists of DataPoint carrying position, orientation, joint angles and
 * tool-center-point (TCP) extension. ResultPath derives cumulative distance, speed, joint-angle
 * and extension ranges from its points, with a fixed sample period of 0.004032 s for the
 * time-based values. Each ResultPath fills in distance at most once, because the first call to
 * either update method sets a flag that makes later calls return at once. PlotTool takes a
 * PathTuningLog and draws its targets and result path as temporary graphics in the active graphic
 * view. It keeps a handle to every graphic it creates so ClearPath can delete them, and
 * ShowIndicator draws arrows for a single chosen result point.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.RobotStudio.Environment;
using System.Windows.Forms;
using ABB.Robotics.Math;
using System.Drawing;
using ProcessPac.ObjectLogic;
using System.IO;

namespace ProcessPac.SimulationLog
{
	//****************************************************************************
	//************************* Log ***************************
	//****************************************************************************
	public class PathTuningLog
	{
		public int FeatureId;
		/// <summary>
		/// PlotTool.ShowIndicator checks this for 0 to draw a tool-direction arrow; any other value
		/// draws an arrow toward the point mapped through the shape-center matrix.
		/// </summary>
		public int FeatureType;
		public float CutSpeed;
		public float height;
		public float width;
		public float radius;
		public float cutRadius;
		public string FeatureName = "";
		public int CutDir = 1;
		public string WorkObjectName = "";
		/// <summary>
		/// ShowResult wraps this task in LgTask to look up each point's work object by name.
		/// </summary>
		public RsTask Task;


		/// <summary>
		/// Both start as empty instances, so the parameterless and one-argument constructors never
		/// leave Path or Result null.
		/// </summary>
		public RobotPath Path = new RobotPath();
		public ResultPath Result = new ResultPath();

		public PathTuningLog()
		{
		}
		public PathTuningLog(RobotPath Path)
		{
			this.Path = Path;
		}
		public PathTuningLog(RobotPath Path, ResultPath Result)
		{
			this.Path = Path;
			this.Result = Result;
		}

		/// <summary>
		/// Built from FeatureId alone, e.g. FeatureId 12 gives "NominalPath_FeatureID_12".
		/// </summary>
		public string NominalPathPartName
		{
			get { return "NominalPath_FeatureID_" + FeatureId.ToString(); }
		}
	}



	//****************************************************************************
	//*************************  RobotPath  ***************************
	//****************************************************************************
	public class RobotPath
	{
		public DataPointList List = new DataPointList();
		public int IndexEndOfData = 0;

		public RobotPath()
		{
		}

		public RobotPath(DataPointList List)
		{
			this.List = List;
		}

		/// <summary>
		/// Largest absolute x or y over all points, with z ignored and 0 for an empty list; points
		/// (3,-7,50) and (5,2,0) give 7.
		/// </summary>
		public double MaxCoordinate
		{
			get
			{
				double Max = 0;
				foreach (DataPoint Point in List)
				{
					if (Math.Abs(Point.trans.x) > Max) Max = Math.Abs(Point.trans.x);
					if (Math.Abs(Point.trans.y) > Max) Max = Math.Abs(Point.trans.y);
				}
				return (Max);
			}
		}

		/// <summary>
		/// Counts from index 1, so the first point is never counted. A Type with bit 0 set counts
		/// once; otherwise bit 1 set counts once and skips the next point. Types [0,1,2,x,1] give
		/// 3, and Type 3 counts as bit 0 without a skip.
		/// </summary>
		public int SegementCount
		{
			get
			{
				int Count = 0;
				for (int i = 1; i < List.Count; i++)
				{
					DataPoint Point = List[i];
					if ((Point.Type & 1) == 1)
						Count++;
					else if ((Point.Type & 2) == 2)
					{
						Count++;
						i++;
					}
				}

				return (Count);
			}
		}
	}



	//****************************************************************************
	//*************************  ResultPath  ***************************
	//****************************************************************************
	public class ResultPath
	{
		public DataPointList List = new DataPointList();		//The data sent from the robot during a cut simulation
		public fricdata FricLevels = new fricdata();    // to save the friclevels during the cut
		public int StartIndex;							//Start index in the list of log points					
		public int EndIndex;							//End index in the list of log points					
		public int IndexEndOfData = 0;

		/// <summary>
		/// Set by either update method; once true, both return immediately, so points added
		/// afterwards get no distance.
		/// </summary>
		private bool SpeedTimeUpdated = false;

		public ResultPath()
		{
		}
		public ResultPath(DataPointList List)
		{
			this.List = List;
		}

		//****************************************************************************
		//Update the accumulated distance along the path
		//
		//****************************************************************************
		public void UpdateSpeedAndTime()
		{
			if (SpeedTimeUpdated == true) return;
			DataPoint PreviousPoint = null;
			double DistanceTotal = 0;

			// Only Distance is written, as the running sum of point-to-point lengths; points at x
			// = 0, 3, 7 get 0, 3, 7, and the first point always gets 0.
			for (int i = 0; i < List.Count; i++)
			{
				DataPoint datd3 = List[i];

				double Distance = 0;
				if (PreviousPoint != null)
					Distance = datd3.trans.Distance(PreviousPoint.trans);

				PreviousPoint = datd3;
				DistanceTotal += Distance;
				datd3.Distance = DistanceTotal;
			}
			SpeedTimeUpdated = true;
		}
		/// <summary>
		/// Mean of a backward and a forward speed, each over up to five sample intervals at the
		/// fixed period. For Index 10 the backward loop sums segments 5..10 over 0.02016 s. At
		/// Index 0 only the forward side is computed, and the result is half of it.
		/// </summary>
		private double GetTcpSpeedAverage(int Index)
		{
			double TimePerSample = 0.004032;

			double DistanceSum = 0;
			double TimeSum = 0;
			double Speed1 = 0;
			double Speed2 = 0;
			int Range = 6;
			if (Index > 0)
			{
				for (int i = Index - 1; i > Index - Range; i--)
				{
					// Stops the window at the list start near the beginning of the log.
					if (i < 0) break;
					TimeSum += TimePerSample;
					DataPoint datd1 = List[i + 1];
					DataPoint datd2 = List[i];
					DistanceSum += datd1.trans.Distance(datd2.trans);
				}
				Speed1 = DistanceSum / TimeSum;
			}

			DistanceSum = 0;
			TimeSum = 0;
			Speed2 = 0;
			if (Index < List.Count - 1)
			{
				for (int i = Index + 1; i < Index + Range; i++)
				{
					if (i >= List.Count) break;
					TimeSum += TimePerSample;
					DataPoint datd1 = List[i - 1];
					DataPoint datd2 = List[i];
					DistanceSum += datd1.trans.Distance(datd2.trans);
				}
				Speed2 = DistanceSum / TimeSum;
			}
			return (Speed1 + Speed2) / 2;
		}

		/// <summary>
		/// Uses one interval on each side (Range 1), the recorded Time values and the signed angle
		/// change of the axis. Angles 10, 12, 15 at times 0, 0.004, 0.008 around Index 4 give (500
		/// + 750) / 2 = 625 per second. Axis values 1 to 5 select those axes; any other value reads
		/// axis 6.
		/// </summary>
		public double GetArmSpeedAverage(int Index, int Axis)
		{
			double DistanceSum = 0;
			double TimeSum = 0;
			double Speed1 = 0;
			double Speed2 = 0;
			int Range = 1;  //use average of 2 samples
			if (Index > 0)
			{
				for (int i = Index - 1; i >= Index - Range; i--)
				{
					if (i < 0) break;
					DataPoint datd1 = List[i + 1];
					DataPoint datd2 = List[i];
					double t = datd1.Time - datd2.Time;
					TimeSum += t;
					DistanceSum += datd1.ArmAngle.rax_Value(Axis) - datd2.ArmAngle.rax_Value(Axis);
				}
				Speed1 = DistanceSum / TimeSum;
			}

			DistanceSum = 0;
			TimeSum = 0;
			Speed2 = 0;
			if (Index < List.Count - 1)
			{
				for (int i = Index + 1; i <= Index + Range; i++)
				{
					if (i >= List.Count) break;
					DataPoint datd1 = List[i - 1];
					DataPoint datd2 = List[i];
					double t = datd2.Time - datd1.Time;
					TimeSum += t;
					DistanceSum += datd2.ArmAngle.rax_Value(Axis) - datd1.ArmAngle.rax_Value(Axis);
				}
				Speed2 = DistanceSum / TimeSum;
			}
			return (Speed1 + Speed2) / 2;
		}

		/// <summary>
		/// Sets Distance, Time and Speed. Time grows by 0.004032 per point. Speed is a moving
		/// average of the last five instantaneous speeds. The first segment seeds all five slots
		/// with its own speed, so early averages are not pulled toward zero.
		/// </summary>
		public void UpdateSpeedAndTimeOld()
		{
			if (SpeedTimeUpdated == true) return;
			double num = 0.004032;
			DataPoint datd = null;	//previous point
			double DistanceTotal = 0;
			int c = -1;
			double[] MSD = new double[5];
			foreach (DataPoint datd2 in List)
			{

				if (datd == null)
				{
					datd2.Distance = 0.0;
					datd2.Speed = 0.0;
					datd2.Time = 0.0;
				}
				else
				{
					double Distance = datd2.trans.Distance(datd.trans);
					DistanceTotal += Distance;
					datd2.Distance = DistanceTotal;
					double num5 = ((double)Distance) / num;
					if (c < 0)
					{
						MSD[1] = num5;
						MSD[2] = num5;
						MSD[3] = num5;
						MSD[4] = num5;
						c = 0;
					}
					else if (c == MSD.Length)
					{
						c = 0;
					}
					MSD[c] = num5;
					datd2.Speed = (((((MSD[0] + MSD[1]) + MSD[2]) + MSD[3]) + MSD[4]) / 5.0);
					datd2.Time = datd.Time + num;
					c++;
				}
				datd = datd2;
			}
			SpeedTimeUpdated = true;
		}

		/// <summary>
		/// Sample count minus one times the period; 251 points give 250 × 0.004032 = 1.008 s.
		/// </summary>
		public double TotalTime
		{
			get
			{
				if (this.List.Count > 0)
				{
					return ((this.List.Count - 1) * 0.004032);
				}
				return 0.0;
			}
		}

		/// <summary>
		/// Skips points within 0.1 s of either end by their Time value and rounds to one decimal.
		/// Returns 0 when no point qualifies.
		/// </summary>
		public double MaxSpeed
		{
			get
			{
				if (!this.SpeedTimeUpdated)
				{
					this.UpdateSpeedAndTime();
				}
				double num = 0;

				foreach (DataPoint datd in List)
				{
					if ((datd.Time > 0.1) && (datd.Time < (this.TotalTime - 0.1)))
					{
						if (datd.Speed > num)
						{
							num = datd.Speed;
						}
					}
				}
				return Math.Round(num, 1);
			}
		}

		/// <summary>
		/// Starts at 99999 and then caps the result at MaxSpeed − 10; a minimum of 95 with a
		/// maximum of 100 returns 90.
		/// </summary>
		public double MinSpeed
		{
			get
			{
				if (!this.SpeedTimeUpdated)
				{
					this.UpdateSpeedAndTime();
				}
				double num = 99999;
				foreach (DataPoint datd in List)
				{
					if ((datd.Time > 0.1) && (datd.Time < (this.TotalTime - 0.1)))
					{
						if (datd.Speed < num)
						{
							num = datd.Speed;
						}
					}
				}
				double MaxSpeed = this.MaxSpeed;
				if ((MaxSpeed - 10.0) < num)
				{
					num = MaxSpeed - 10.0;
				}
				return num;
			}
		}

		/// <summary>
		/// Signed maximum starting from 0, unlike RobotPath's absolute version, so paths with only
		/// negative x and y return 0.
		/// </summary>
		public double MaxCoordinate
		{
			get
			{
				double Max = 0;
				foreach (DataPoint Point in List)
				{
					if (Point.trans.x > Max) Max = Point.trans.x;
					if (Point.trans.y > Max) Max = Point.trans.y;
				}
				return (Max);
			}
		}
		/// <summary>
		/// Array index 0..5 holds axes 1..6; axes never seen keep −9999, and points without
		/// ArmAngle are skipped.
		/// </summary>
		public float[] MaxArmAngle
		{
			get
			{
				float[] num = new float[6];
				int num2;
				for (num2 = 0; num2 < 6; num2++)
				{
					num[num2] = -9999f;
				}
				foreach (DataPoint datd in List)
				{
					if (datd.ArmAngle != null)
					{
						for (num2 = 0; num2 < 6; num2++)
						{
							if (datd.ArmAngle.rax_Value(num2 + 1) > num[num2])
							{
								num[num2] = datd.ArmAngle.rax_Value(num2 + 1);
							}
						}
					}
				}
				return num;
			}
		}
		/// <summary>
		/// Same scan as MaxArmAngle with 9999 as the start, which is returned for axes with no
		/// data.
		/// </summary>
		public float[] MinArmAngle
		{
			get
			{
				float[] num = new float[6];
				int num2;
				for (num2 = 0; num2 < 6; num2++)
				{
					num[num2] = 9999f;
				}
				foreach (DataPoint datd in List)
				{
					if (datd.ArmAngle != null)
					{
						for (num2 = 0; num2 < 6; num2++)
						{
							if (datd.ArmAngle.rax_Value(num2 + 1) < num[num2])
							{
								num[num2] = datd.ArmAngle.rax_Value(num2 + 1);
							}
						}
					}
				}
				return num;
			}
		}


		/// <summary>
		/// Looks only at the first point; true when the list is non-empty and that point carries
		/// TcpExt.
		/// </summary>
		public bool IsWristShape
		{
			get
			{
				bool num = false;
				if ((this.List.Count > 0) && (List[0].TcpExt != null))
				{
					num = true;
				}
				return num;
			}
		}
		
		/// <summary>
		/// Returns −10000 when no point has TcpExt; any exception during the scan makes the result
		/// 0.
		/// </summary>
		public float MaxTcpExtension
		{
			get
			{
				float TcpExtMax = -10000;
				try
				{
					foreach (DataPoint datd in List)
					{
						if (datd.TcpExt != null)
						{
							if (datd.TcpExt.Value > TcpExtMax)
							{
								TcpExtMax = datd.TcpExt.Value;
							}
						}
					}
				}
				catch 
				{
					TcpExtMax = 0;
				}
				return TcpExtMax;
			}
		}

		/// <summary>
		/// Returns 1000 when no point has TcpExt, and 0 if the scan throws.
		/// </summary>
		public float MinTcpExtension
		{
			get
			{
				float TcpExtMin = 1000;
				try
				{
					foreach (DataPoint datd in List)
					{
						if (datd.TcpExt != null)
						{
							if (datd.TcpExt.Value < TcpExtMin)
							{
								TcpExtMin = datd.TcpExt.Value;
							}
						}
					}

				}
				catch
				{
					TcpExtMin = 0;
				}
				return TcpExtMin;
			}
		}
	}



	/// <summary>
	/// Wraps an ArrayList that can be filled only through Add, so the indexer's cast to DataPoint
	/// holds; the indexer has no setter. SyncRoot is the list itself and IsSynchronized is false.
	/// </summary>
	public class DataPointList : ICollection, IEnumerable
	{
		private ArrayList List = new ArrayList();
		public DataPoint this[int index]
		{
			get
			{
				return (DataPoint)(List[index]);
			}
		}

		public void CopyTo(Array a, int index)
		{
			List.CopyTo(a, index);
		}
		public int Count
		{
			get
			{
				return List.Count;
			}
		}
		public object SyncRoot
		{
			get
			{
				return this;
			}
		}
		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return List.GetEnumerator();
		}
		public void Add(DataPoint NewDataPoint)
		{
			List.Add(NewDataPoint);
		}
		public void Clear()
		{
			List.Clear();
		}
	}

	/// <summary>
	/// A datapoint in the path
	/// </summary>
	/// 
	public class DataPoint
	{
		private double _Distance;
		private double _Speed;
		private double _ReorientSpeed;
		private double _Time;

		/// <summary>
		/// May be null; the vector helpers then use the origin before transforming.
		/// </summary>
		public pos trans = null;
		public Quaternion Quaternion;
		public bool ProcessOn = false;
		public int ProcessCount = 0;
		public pos ToolVector;
		/// <summary>
		/// Bit flags read by SegementCount; ShowRobTargets colors by value: 9 and up yellow, 3 to 8
		/// blue, lower cyan.
		/// </summary>
		public int Type = 0;

		/// <summary>
		/// When set, ShowRobTargets draws a green arrow from the scaled offset point to the target.
		/// </summary>
		public pos offset = null;
		public robjoint ArmAngle = null;
		public tcpextension TcpExt = null;
		public double[] MotorTorque = new double[6];
		public double[] MotorSpeed = new double[6];
		/// <summary>
		/// ShowResult draws only points where this is non-null, and uses its WorkObjectName to pick
		/// the frame.
		/// </summary>
		public TargetChangedData TargetData = null; //Inform that data is changed in the path table

		public DataPoint()
		{
		}

		public DataPoint(pos trans, int Type)
		{
			this.trans = trans;
			this.Type = Type;
			this.offset = null;
		}
		public DataPoint(pos trans, Quaternion quaternion)
		{
			this.trans = trans;
			this.Type = 0;
			this.offset = null;
			this.Quaternion = quaternion;
		}

		public DataPoint(pos trans)
		{
			this.trans = trans;
			this.Type = 0;
			this.offset = null;
		}

		/// <summary>
		/// Applies no unit scaling; a null trans returns the matrix applied to the origin, i.e. its
		/// translation.
		/// </summary>
		public Vector3 GetTransAsVector(Matrix4 ShapeCenter)
		{
			Vector3 retval = new Vector3();
			if (this.trans != null)
			{
				retval = new Vector3(Convert.ToDouble(this.trans.x), Convert.ToDouble(this.trans.y), Convert.ToDouble(this.trans.z));
			}
			return ShapeCenter.MultiplyPoint(retval);
		}
		public Vector3 GetTransAsVectorInWorld(Matrix4 ObjectFrame)
		{
			Vector3 retval = new Vector3();
			if (this.trans != null)
			{
				retval = new Vector3(Convert.ToDouble(this.trans.x), Convert.ToDouble(this.trans.y), Convert.ToDouble(this.trans.z));
			}
			return ObjectFrame.MultiplyPoint(retval);
		}

		/// <summary>
		/// Builds a frame from trans and Quaternion, takes its negative z axis, normalizes it and
		/// scales it to VectorSize. With VectorSize 5 and the identity rotation, the origin maps to
		/// (0,0,−5) before the transform. A null trans returns the zero vector without applying the
		/// transform.
		/// </summary>
		public Vector3 GetToolVectorAsVector(Matrix4 ShapeCenter, double VectorSize)
		{
			Vector3 TransV3 = new Vector3();
			Vector3 VectorV3 = new Vector3();
			if (this.trans != null)
			{
				TransV3 = new Vector3(this.trans.x, this.trans.y, this.trans.z);
				Matrix4 ToolEndPointTransform = new Matrix4(TransV3, this.Quaternion);

				VectorV3 = new Vector3(-ToolEndPointTransform.z);  //use -z so that vector becomes pointing in the direction of the tool (from nose to wrist)
				VectorV3.Normalize();
				Vector3 mlV3 = VectorV3.Multiply(VectorSize);

				return ShapeCenter.MultiplyPoint(TransV3 + mlV3);
			}
			return TransV3;
		}

		/// <summary>
		/// Divides trans and offset by 1000 before adding; trans (1000,0,0) with offset (0,0,500)
		/// gives (1,0,0.5) before the transform.
		/// </summary>
		public Vector3 GetOffsetPointAsVector(Matrix4 ShapeCenter)
		{
			Vector3 TransV3 = new Vector3();
			Vector3 OffsetV3 = new Vector3();
			if (this.trans != null)
			{
				TransV3 = new Vector3(Convert.ToDouble(this.trans.x / 1000), Convert.ToDouble(this.trans.y / 1000), Convert.ToDouble(this.trans.z / 1000));
			}
			if (this.offset != null)
			{
				OffsetV3 = new Vector3(Convert.ToDouble(this.offset.x / 1000), Convert.ToDouble(this.offset.y / 1000), Convert.ToDouble(this.offset.z / 1000));
			}
			return ShapeCenter.MultiplyPoint(TransV3 + OffsetV3);
		}

		public DataPoint(pos trans, int Type, pos offset)
		{
			this.trans = trans;
			this.Type = Type;
			this.offset = offset;
		}

		public double Distance
		{
			get
			{
				return _Distance;
			}
			set
			{
				_Distance = value;
			}
		}
		public double Speed
		{
			get
			{
				return _Speed;
			}
			set
			{
				_Speed = value;
			}
		}
		public double ReorientSpeed
		{
			get
			{
				return _ReorientSpeed;
			}
			set
			{
				_ReorientSpeed = value;
			}
		}
		public double Time
		{
			get
			{
				return _Time;
			}
			set
			{
				_Time = value;
			}
		}
	}
	public class pos
	{
		//position
		public double x;
		public double y;
		public double z;

		public pos()
		{
		}
		public pos(double x, double y, double z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public double Distance(pos Pos)
		{
			double x = (Pos.x - this.x);
			double y = (Pos.y - this.y);
			double z = (Pos.z - this.z);
			return Math.Sqrt((((x * x) + (y * y)) + (z * z)));
		}

		public pos Copy()
		{
			return new pos(x, y, z);
		}
	}
	public class robjoint
	{
		public float rax_1;
		public float rax_2;
		public float rax_3;
		public float rax_4;
		public float rax_5;
		public float rax_6;

		public robjoint()
		{
		}
		public robjoint(float rax_1, float rax_2, float rax_3, float rax_4, float rax_5, float rax_6)
		{
			this.rax_1 = rax_1;
			this.rax_2 = rax_2;
			this.rax_3 = rax_3;
			this.rax_4 = rax_4;
			this.rax_5 = rax_5;
			this.rax_6 = rax_6;
		}
		/// <summary>
		/// Values 1 to 5 select those axes; every other value, including 0 and negatives, returns
		/// rax_6.
		/// </summary>
		public float rax_Value(int AxisNumber)
		{
			switch (AxisNumber)
			{
				case 1:
					return this.rax_1;

				case 2:
					return this.rax_2;

				case 3:
					return this.rax_3;

				case 4:
					return this.rax_4;

				case 5:
					return this.rax_5;

			}
			return this.rax_6;
		}
	}
	public class fricdata
	{
		/// <summary>
		/// Every axis defaults to 100 unless the six-value constructor is used.
		/// </summary>
		public float FricLev_Ax1 = 100;
		public float FricLev_Ax2 = 100;
		public float FricLev_Ax3 = 100;
		public float FricLev_Ax4 = 100;
		public float FricLev_Ax5 = 100;
		public float FricLev_Ax6 = 100;

		public fricdata()
		{
		}
		public fricdata(float FricLev_Ax1, float FricLev_Ax2, float FricLev_Ax3, float FricLev_Ax4, float FricLev_Ax5, float FricLev_Ax6)
		{
			this.FricLev_Ax1 = FricLev_Ax1;
			this.FricLev_Ax2 = FricLev_Ax2;
			this.FricLev_Ax3 = FricLev_Ax3;
			this.FricLev_Ax4 = FricLev_Ax4;
			this.FricLev_Ax5 = FricLev_Ax5;
			this.FricLev_Ax6 = FricLev_Ax6;
		}
	}





	public class tcpextension
	{
		public float Value;
		public tcpextension()
		{
		}
		public tcpextension(float Value)
		{
			this.Value = Value;
		}
	}

	/// <summary>
	/// The constructor draws at once, so the active graphic control must exist when it runs. Path
	/// graphics go into _gfPath and the two indicators into their own fields; ClearPath deletes all
	/// three groups. Both matrices are new Matrix4 instances and are not reassigned here.
	/// </summary>
	internal class PlotTool
	{
		//Draw the path
		//Draw an indicator if cursor is moved to a line in the event list
		TemporaryGraphic _gfIndicator = null;
		TemporaryGraphic _gfNomPathIndicator = null;
		List<TemporaryGraphic> _gfPath = new List<TemporaryGraphic>();

		PathTuningLog _Log;
		Matrix4 _ObjectFrame;
		Matrix4 _ShapeCenterUpZ;

		public PlotTool(PathTuningLog Log, bool ShowTargets, Color PathColor)
		{
			_Log = Log;
			_ObjectFrame = new Matrix4();
			_ShapeCenterUpZ = new Matrix4();

			// Targets are drawn before the result path.
			if (ShowTargets == true) ShowRobTargets(_Log);
			ShowResult(_Log, PathColor, 1);
		}

		/// <summary>
		/// Deletes this tool's graphics; Log returns null afterward.
		/// </summary>
		public void Dispose()
		{
			ClearPath();
			_Log = null;
		}
		public PathTuningLog Log
		{
			get { return _Log; }
		}

		public void ClearPath()
		{
			foreach (TemporaryGraphic gf in _gfPath)
			{
				gf.Delete();
			}
			_gfPath.Clear();
			
			if (_gfIndicator != null) _gfIndicator.Delete();
			_gfIndicator = null;

			if (_gfNomPathIndicator != null) _gfNomPathIndicator.Delete();
			_gfNomPathIndicator = null;
		}

		/// <summary>
		/// Removes every temporary graphic in the view, not only this tool's, and leaves _gfPath
		/// holding the old handles; failures are logged, not thrown.
		/// </summary>
		public void ClearPreview()
		{
			try
			{
				GraphicControl.ActiveGraphicControl.TemporaryGraphics.RemoveAll();
			}
			catch (Exception s)
			{
				MainClass.OutputLog(LogMessageSeverity.Error, InterfaceHelper.TextApplicationName, "SetServiceDataName: " + s.Message);
			}
		}
		//****************************************************************************
		//Show Indicator = arrows in Graphic Window
		//
		//****************************************************************************
		public void ShowIndicator(int Index, Matrix4 PointOnNominalPath)
		{
			// Index addresses Result.List, so it must be in range; each call replaces the previous
			// red and blue arrows.
			if (_gfIndicator != null) _gfIndicator.Delete();

			DataPoint DP = _Log.Result.List[Index];
			if (_Log.FeatureType == 0)
			{
				Vector3 V3 = DP.GetTransAsVector(_ObjectFrame);
				Vector3 V4 = DP.GetToolVectorAsVector(_ObjectFrame, 5);  //5 mm vectorsize
				DrawIndicator(V3, V4, Color.Red);
			}
			else
			{
				DrawIndicator(DP.GetTransAsVector(_ObjectFrame), DP.GetTransAsVector(this._ShapeCenterUpZ), Color.Red);
			}

			if (_gfNomPathIndicator != null) _gfNomPathIndicator.Delete();
			// PointOnNominalPath is taken relative to the object frame.
			Matrix4 NomTarget = _ObjectFrame.Multiply(PointOnNominalPath);
			Vector3 offsetX = new Vector3(NomTarget.x);
			// The blue arrow starts 0.002 along the target's x axis and points at the target; the
			// view is then centered on it.
			DrawNomPathIndicator(NomTarget.Translation + offsetX.Multiply(0.002), NomTarget.Translation, Color.Blue);

			GraphicControl.ActiveGraphicControl.ViewCenter(NomTarget.Translation, 1);

		}


		//****************************************************************************
		//*************************  ShowRobTargets  ***********************************
		//Draw blue dots where the path is generated. Green lines towards position to interpolate to
		//(only for startpoint in normal Arc path blocks)
		//****************************************************************************
		private void ShowRobTargets(PathTuningLog Log)
		{
			for (int i = 0; i < Log.Path.List.Count; i++)
			{
				DataPoint DP = Log.Path.List[i];
				System.Drawing.Color Blue = Color.Cyan;
				// Target markers are drawn at alpha 50, so they stay faint beside the result path.
				if (DP.Type >= 9) Blue = Color.Yellow;
				else if (DP.Type > 2) Blue = Color.Blue;

				DrawPoint(DP.GetTransAsVector(_ObjectFrame), System.Drawing.Color.FromArgb(50, Blue));
				if (DP.offset != null)
				{
					DrawArrow(DP.GetOffsetPointAsVector(_ObjectFrame), DP.GetTransAsVector(_ObjectFrame), Color.Green);
				}
			}
		}

		//****************************************************************************
		//*************************  ShowLog  ***********************************
		//Draw result for the Log
		//
		//****************************************************************************
		private void ShowResult(PathTuningLog Log, Color PathColor, int ShowProcesSection)
		{
			Project project = Project.ActiveProject;
			DataPoint DPLast = null;

			this._Log.Result.UpdateSpeedAndTime();
			LgTask CurrentgTask = new LgTask(Log.Task);
			Matrix4 PointUnderCalcObjectFrame = new Matrix4();
			Matrix4 LastObjectFrame = new Matrix4();
			string WorkObjectLast = string.Empty;
			double SpeedMax = 0;
			bool ProcessSectionDone = false;

			//find max speed for ProcessSectionId
			for (int i = 0; i < Log.Result.List.Count; i++)
			{
				DataPoint DP = Log.Result.List[i];
				if (DP.TargetData != null)   //Exclude times = 0 (movel to VAC, or such)
				{
					if (DP.ProcessOn == true && DP.ProcessCount == ShowProcesSection)
					{
						if (DP.Speed > SpeedMax) SpeedMax = DP.Speed;
					}
					else if (DP.ProcessOn == false && ProcessSectionDone == true) break;
				}
			}

			//draw path, update object frame if wobj has been changed
			for (int i = 0; i < Log.Result.List.Count; i++)
			{
				DataPoint DP = Log.Result.List[i];
				// Connects consecutive qualifying points and adds a tool-direction line whose
				// length is 0.003 × Speed / SpeedMax; a point at half the top speed gets 0.0015.
				if (DP.TargetData != null && DP.ProcessOn == true && DP.ProcessCount == ShowProcesSection)  //exclude null targets (compensation movements to VAC-area and similar)
				{
					if (DP.TargetData.WorkObjectName != WorkObjectLast)
					{
						// Resolves the point's work object through the task and uses its global
						// matrix as this point's frame.
						PointUnderCalcObjectFrame = CurrentgTask.FindWorkObject(DP.TargetData.WorkObjectName).ObjectFrame.GlobalMatrix;
					}

					if (DPLast != null)
					{ 
						// The segment starts in the frame the previous point was drawn with, so a
						// work-object change does not move the earlier point.
						DrawLine(DPLast.GetTransAsVectorInWorld(LastObjectFrame), DP.GetTransAsVectorInWorld(PointUnderCalcObjectFrame), System.Drawing.Color.FromArgb(255, PathColor));
					}

					double VectorSize = 0.003 * (DP.Speed / SpeedMax);

					DrawLine(DP.GetTransAsVectorInWorld(PointUnderCalcObjectFrame), DP.GetToolVectorAsVector(PointUnderCalcObjectFrame, VectorSize), System.Drawing.Color.FromArgb(255, PathColor));

					DPLast = DP;
					LastObjectFrame = PointUnderCalcObjectFrame;
				}
			}

		}

		private void DrawLine(Vector3 StartPoint, Vector3 EndPoint, System.Drawing.Color Color)
		{
			TemporaryGraphicCollection collection = GraphicControl.ActiveGraphicControl.TemporaryGraphics;
			// Zero-length lines are skipped; drawn lines have width 4 and are kept for ClearPath.
			if (StartPoint.Subtract(EndPoint).Length() > 0)  //Line can not be zero length
			{
				_gfPath.Add(collection.DrawLine(StartPoint, EndPoint, 4, Color));
			}
		}

		private void DrawPoint(Vector3 Point, System.Drawing.Color Color)
		{
			TemporaryGraphicCollection collection = GraphicControl.ActiveGraphicControl.TemporaryGraphics;
			// Spheres of radius 0.0003, kept in _gfPath.
			_gfPath.Add(collection.DrawSphere(Point, 0.0003, Color));
		}

		private void DrawArrow(Vector3 StartPoint, Vector3 EndPoint, System.Drawing.Color Color)
		{
			TemporaryGraphicCollection collection = GraphicControl.ActiveGraphicControl.TemporaryGraphics;
			_gfPath.Add(collection.DrawArrow(StartPoint, EndPoint, 0.00003, 3, Color));
		}
		private void DrawIndicator(Vector3 StartPoint, Vector3 EndPoint, System.Drawing.Color Color)
		{
			TemporaryGraphicCollection collection = GraphicControl.ActiveGraphicControl.TemporaryGraphics;
			// The indicator is stored in its own field, not _gfPath, and the view is refreshed so
			// it shows at once.
			_gfIndicator = collection.DrawArrow(StartPoint, EndPoint, 0.0004, 5, Color);
			GraphicControl.ActiveGraphicControl.Refresh();
		}
		private void DrawNomPathIndicator(Vector3 StartPoint, Vector3 EndPoint, System.Drawing.Color Color)
		{
			TemporaryGraphicCollection collection = GraphicControl.ActiveGraphicControl.TemporaryGraphics;
			_gfNomPathIndicator = collection.DrawArrow(StartPoint, EndPoint, 0.0004, 5, Color);
			GraphicControl.ActiveGraphicControl.Refresh();
		}
	}
}
