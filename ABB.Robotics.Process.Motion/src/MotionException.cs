/*
 * Two enums classify motion errors, one by broad group and one by specific kind, both numbered
 * from -1.
 */
using System.Security;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;

namespace ABB.Robotics.Process.Motion
{
	public enum MotionErrorGroupType
	{
		Undefined = -1,
		None,
		Static,
		Dynamic,
		Collision,
	}

	public enum MotionErrorType
	{
		Other = -1,
		None,
		OutsideReach,
		OutOfRange,
		Singularity,
		/// <summary>
		/// The explicit values leave 4, 7 and 8 unused, so LargeJointChange takes 6.
		/// </summary>
		WristFlip = 5,
		LargeJointChange,
		Collision = 9,
	}
}
