using System;
using ABB.Robotics.Math;

namespace ProcessPac.CreateForms
{
	public class PpSurfaceNormal : IComparable
	{
		#region Declaration

		public Vector3 OrgPoint;
		public Vector3 OrgNormal;
		public Vector3 Normal;
		public Vector3 HitPoint;
		public Double Angle;				// Angle between original normal and found normal
		public Double DistAnce;
		public Int32 Index;

		#endregion

		public PpSurfaceNormal()
		{
			OrgNormal = new Vector3();
			Normal = new Vector3();
		}

		public PpSurfaceNormal(Int32 Index, Vector3 OrgPoint, Vector3 OrgNormal, Vector3 HitPoint, Vector3 Normal)
		{
			this.Index = Index;
			this.OrgPoint = OrgPoint;
			this.OrgNormal = OrgNormal;
			this.Normal = Normal;
			this.HitPoint = HitPoint;
			// Angle and DistAnce are computed once here; changing the vectors later does not
			// update them or Weight.
			Angle = OrgNormal.Angle(Normal);
			DistAnce = HitPoint.Subtract(OrgPoint).Length();
		}
		
		public Int32 Weight
		{
			// Truncates Angle times ten, then adds Index to break ties. Example: Angle 0.37, Index
			// 5 gives 3 + 5 = 8, so a larger index can outweigh a small angle difference.
			get { return (Int32)(Angle * 10) + Index; }
		}

		// Is used when a PpSurfaceNormals is sorted
		public Int32 CompareTo(Object obj)
		{
			if(obj is PpSurfaceNormal) 
			{
				PpSurfaceNormal Cmp = (PpSurfaceNormal)obj;
				return this.Weight.CompareTo(Cmp.Weight);
			}
			// Comparing against null or another type throws rather than ordering it.
			throw new ArgumentException("object is not a PpSurfaceNormal");
		}
	}
}
