/*
 * Geometry data for judging the elbow position from two joint angles; the default constructor
 * instead marks the data as using Cfx.
 */
using System;

namespace ProcessPac.ObjectLogic
{
	public class LgPpMechData
	{
		private bool _UsesCfx;
		private double _OffsetAxis_2;
		private double _LengthAxis_2;
		private double _OffsetAxis_3;
		private double _LengthAxis_3;

		public LgPpMechData()
		{
			_UsesCfx = true;
			_OffsetAxis_2 = 0.0;
			_LengthAxis_2 = 0.0;
			_OffsetAxis_3 = 0.0;
			_LengthAxis_3 = 0.0;
		}

		public LgPpMechData(double OffsetAxis_2, double LengthAxis_2, double OffsetAxis_3, double LengthAxis_3)
		{
			_UsesCfx = false;
			_OffsetAxis_2 = OffsetAxis_2;
			_LengthAxis_2 = LengthAxis_2;
			_OffsetAxis_3 = OffsetAxis_3;
			_LengthAxis_3 = LengthAxis_3;
		}

		public bool UsesCfx
		{
			get
			{
				return _UsesCfx;
			}
		}

		public bool ElbowUpInfront(double AngleAxes2, double AngleAxes3)
		{
			// Angles are in radians; e.g. with (100, 855, 150, 870) and both angles 0, the sum is
			// 100 + 870 = 970, which is at least 0, so the result is true.
			double ag2 = (Math.Sin(AngleAxes2) * _LengthAxis_2) + _OffsetAxis_2;
			double ag3 = (Math.Cos(AngleAxes3) * _LengthAxis_3) - (Math.Sin(-AngleAxes3) * _OffsetAxis_3);

			if (ag2 + ag3 >= 0.0) return true;

			return false;
		}
	}

}
