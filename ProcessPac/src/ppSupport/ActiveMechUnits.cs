/*
 * Tracks active mechanical units as a list of sets. PpActiveMechUnitsList holds PpActiveMechUnits
 * collections, and each set lists PpActiveMechUnit entries carrying a name, a deactivation flag
 * and a parent task name. Both collections wrap an ArrayList with a typed indexer and report
 * themselves as not synchronized. Name lookups use exact, case-sensitive string equality, and the
 * outer Contains searches every set.
 */
using System;
using System.Collections;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Environment;

namespace ProcessPac.ppSupport
{
    public class PpActiveMechUnitsList: ICollection
    {
	    private ArrayList List = new ArrayList();
       
        public PpActiveMechUnits this[int index]
        {
            get
            {
                return ( PpActiveMechUnits ) List[index];
            }
        }

        /// <summary>
        /// Removes from the end until only the first set remains; for example, 4 sets lead to 3
        /// removals, keeping index 0. Lists of 0 or 1 are left untouched.
        /// </summary>
        public void ClearKeepFisrt()
        {
            if (List.Count > 1)
            {
                int OriginalCount = List.Count;
                for ( int Counter = 0; Counter < OriginalCount-1; Counter++ )
                {
                     List.RemoveAt(List.Count-1);
                }        
            }        
        }

        
        public bool Contains ( string MechUnitName )
        {
			for (int Count = 0; Count < List.Count; Count ++)
			{
				if (this[Count].Contains(MechUnitName))
					return true;
			}

			return false;
		}

        /// <summary>
        /// The most recently added set, or null when the list is empty.
        /// </summary>
        public PpActiveMechUnits LastActiveMechUnits
        {
            get
            {
                if ( List.Count > 0 )
                {
                    return ( PpActiveMechUnits ) List[List.Count-1];
                }
                else
                {
                    return null;
                }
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

		public void Add(PpActiveMechUnits NewList)
		{
			List.Add(NewList);
		}
		
		public void Clear()
		{
			List.Clear();
		}
    }

    /// <summary>
    /// Summary description for ActiveMechUnits.
    /// </summary>
    public class PpActiveMechUnits: ICollection
    {
	    private ArrayList List = new ArrayList();
       
        /// <summary>
        /// Casts the stored object; an index outside 0..Count-1 throws from the ArrayList.
        /// </summary>
        public PpActiveMechUnit this[int index]
        {
            get
            {
                return ( PpActiveMechUnit ) List[index];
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

		/// <summary>
		/// Removes only the first unit with that name, and any duplicates stay.
		/// </summary>
		public void Remove( string MechUnitName )
		{
			for ( int Counter = 0; Counter < List.Count; Counter++ )
			{
				if ( this[Counter].MechUnitName == MechUnitName )
				{
					List.RemoveAt( Counter );	
					return;
				}
			}
		}

		public void Add(PpActiveMechUnit ActiveMechUnit)
		{
			List.Add(ActiveMechUnit);
		}


        public bool Contains ( string MechUnitName )
        {
			for (int Count = 0; Count < List.Count; Count ++)
			{
				if (this[Count].MechUnitName == MechUnitName)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Builds new unit objects, but copies only MechUnitName and DeactivationAllowed, so
		/// ParentTaskName is empty in every copied unit.
		/// </summary>
		public PpActiveMechUnits Copy()
		{
			// Make a new empty object;
			PpActiveMechUnits CopyActiveMechUnits = new PpActiveMechUnits();
			
			// Copy data collection;
			for (int Counter = 0; Counter < List.Count; Counter++ )
			{
				// make a new object;
				PpActiveMechUnit i = new PpActiveMechUnit(this[Counter].MechUnitName, this[Counter].DeactivationAllowed);
				// Add to the collection;
				CopyActiveMechUnits.Add(i);
			}

			// return the new object;
			return CopyActiveMechUnits;
		}

		public void Clear()
		{
			List.Clear();
		}
    }

    public class PpActiveMechUnit
    {
        public string MechUnitName;        
        public bool DeactivationAllowed;

		/// <summary>
		/// Stays empty unless the three-argument constructor supplies a task name.
		/// </summary>
		public string ParentTaskName = string.Empty;

		public PpActiveMechUnit( string MechUnitName, bool DeactivationAllowed )
		{
			this.MechUnitName = MechUnitName;
			this.DeactivationAllowed = DeactivationAllowed;
			this.ParentTaskName = string.Empty;
		}
		
		public PpActiveMechUnit( string MechUnitName, bool DeactivationAllowed, string ParentTaskName )
		{
			this.MechUnitName = MechUnitName;
			this.DeactivationAllowed = DeactivationAllowed;
			this.ParentTaskName = ParentTaskName;
		}
    }
}
