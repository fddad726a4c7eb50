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
		
		public Int64 Weight
		{
			// Truncates Angle times ten into the high 32 bits, so Index in the low ones only breaks
			// ties. Example: Angle 0.37, Index 5 gives 3 * 2^32 + 5, below Angle 0.4 at any index.
			get { return (Int64)(Angle * 10) * 0x100000000L + Index; }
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
