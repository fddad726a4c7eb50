/*
 * Wraps an ArrayList of PpSurfaceNormal items behind ICollection, adding typed indexing and Add,
 * and sorts them in place.
 */
using System;
using System.Collections;
using ABB.Robotics.Math;

namespace ProcessPac.CreateForms
{
	public class PpSurfaceNormals : ICollection
	{
		ArrayList List = new ArrayList();

		public PpSurfaceNormal this[int index]  
		{
			get  { return ((PpSurfaceNormal)(List[index]));  }
		}
		public void CopyTo(Array a, int index)
		{
			List.CopyTo(a, index);    
		}
		public int Count
		{
			get  { return List.Count;  }
		}
		public Object SyncRoot
		{
			get  { return this;  }
		}
		public Boolean IsSynchronized
		{
			get  { return false;  }
		}
		public IEnumerator GetEnumerator()
		{
			return List.GetEnumerator();    
		}
		public void Add(PpSurfaceNormal SurfaceNormal)
		{
			List.Add(SurfaceNormal);  // must be of type PpSurfaceNormal!
		}
		public void Sort()
		{
			// ArrayList.Sort calls each item's CompareTo, so items end up ordered by Weight: angle
			// in truncated tenths first, then Index.
			List.Sort();
		}
	}
}
