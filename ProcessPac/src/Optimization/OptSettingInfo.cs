/*
 * Holds four public optimization setting fields and converts an instance to a string and back
 * through PpHelper's generic serialization helpers.
 */
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.ppSupport;
using System.Xml.Serialization;

namespace ProcessPac.Optimization
{
	public sealed class OptSettingInfo
	{
		public double[] PreJointArr;

		public bool UsePathBefore;

		public int[] ConfigArr;

		public int StepAngle;

		public static string GetAttriubteString(OptSettingInfo obj)
		{
			return PpHelper.GetSerializationString<OptSettingInfo>(obj);
		}

		public static OptSettingInfo GetObjectFromAttrString(string attrStr)
		{
			return PpHelper.GetObjectFromString<OptSettingInfo>(attrStr);
		}
	}
}
