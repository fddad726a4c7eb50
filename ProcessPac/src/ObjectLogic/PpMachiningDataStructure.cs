/*
 * Plain data holders for calibration information. A structure names a task and holds a list of
 * calibration data, and each entry carries a name, part and picture names, a target list, work
 * object names and procedure names. Each list is a thin ArrayList wrapper with a typed Add and
 * indexer; none is synchronized, and each returns itself as SyncRoot. Nothing here validates or
 * links entries.
 */
using System;
using System.Collections;

namespace ProcessPac.ObjectLogic
{
	public class PpMachiningDataStructure
	{
		public string TaskName;
		public PpCalibDatas CalibDatas;

		public PpMachiningDataStructure()
		{
		}

		/// <summary>
		/// Keeps the given list by reference, so later changes to it are visible here.
		/// </summary>
		public PpMachiningDataStructure(PpCalibDatas CalibDatas)
		{
			this.CalibDatas = CalibDatas;
		}
	}

	public class PpCalibDatas:ICollection
	{
		
		private ArrayList _CalibDataArray = new ArrayList(); 
	
		public PpCalibData this[int index]  
		{    
			get  
			{
				return((PpCalibData)_CalibDataArray[index]);
		    }
		}


		public void CopyTo(Array a, int index)  
		{    
			_CalibDataArray.CopyTo(a, index);
		}


		public int Count  
		{    
			get  
			{      
				return(_CalibDataArray.Count);    
			}  
		}


		public object SyncRoot  
		{    
			get  
			{      
				return(this);    
			}  
		}
    
	
		public bool IsSynchronized  
		{    
			get  
			{      
				return(false);    
			}  
		}
    
	
		public IEnumerator GetEnumerator()  
		{    
			return(_CalibDataArray.GetEnumerator());  
		}

		public void Add(PpCalibData newCalibData)
		{
			_CalibDataArray.Add(newCalibData);
		}
		/// <summary>
		/// ArrayList.Remove drops only the first entry equal to oldCalibData. PpCalibData has no
		/// Equals override here, so that means the same instance; a missing entry is ignored.
		/// </summary>
		public void Remove(PpCalibData oldCalibData)
		{
			_CalibDataArray.Remove(oldCalibData);
		}
    
	}
	
	
	public class PpCalibData
	{
		public string partName;
		public string pictureName;
		public string CalibDataName;
		public PpCalibTargets Targets;
		public PpCalibWorkObjectNames WObjNames;
		public System.Collections.Generic.List<string> ProcNames;

		public PpCalibData()
		{
		}

		/// <summary>
		/// Targets and work object names are kept by reference, but procedure names are copied into
		/// a new list, so later changes to Procs are not seen. Procs must not be null, and partName
		/// and pictureName stay null.
		/// </summary>
		public PpCalibData(PpCalibTargets targets, PpCalibWorkObjectNames WOBJs, System.Collections.Generic.List<string> Procs, string calibName)
		{
			this.CalibDataName = calibName;
			this.Targets = targets;
			this.WObjNames = WOBJs;
			this.ProcNames = new System.Collections.Generic.List<string>();
			foreach(string proc in Procs)
			{
				ProcNames.Add(proc);
			}
		}
	}
	
	
	public class PpCalibTarget
	{
		public string TargetName;
		public int TargetType;

		public PpCalibTarget()
		{
		}
		public PpCalibTarget(string name, int type)
		{
			this.TargetName = name;
			this.TargetType = type;
		}
	}

	public class PpCalibTargets:ICollection
	{
		
		private ArrayList _TargetArray = new ArrayList(); 
	
		/// <summary>
		/// The setter replaces an entry in place; the index must already exist or
		/// ArgumentOutOfRangeException is thrown.
		/// </summary>
		public PpCalibTarget this[int index]  
		{    
			get  
			{
				return((PpCalibTarget)_TargetArray[index]);
			}

			set  
			{      
				_TargetArray[index] = value;    
			}  

		}


		public void CopyTo(Array a, int index)  
		{    
			_TargetArray.CopyTo(a, index);
		}


		public int Count  
		{    
			get  
			{      
				return(_TargetArray.Count);    
			}  
		}


		public object SyncRoot  
		{    
			get  
			{      
				return(this);    
			}  
		}
    
	
		public bool IsSynchronized  
		{    
			get  
			{      
				return(false);    
			}  
		}
    
	
		public IEnumerator GetEnumerator()  
		{    
			return(_TargetArray.GetEnumerator());  
		}

		public void Add(PpCalibTarget newTarget)
		{
			_TargetArray.Add(newTarget);
		}
    
	}

	
	
	public class PpCalibWorkObjectNames:ICollection
	{
		
		private ArrayList _NameArray = new ArrayList(); 
	
		/// <summary>
		/// Each entry is cast back to string, so only strings may be stored.
		/// </summary>
		public string this[int index]  
		{    
			get  
			{
				return((string)_NameArray[index]);
			}
		}


		public void CopyTo(Array a, int index)  
		{    
			_NameArray.CopyTo(a, index);
		}


		public int Count  
		{    
			get  
			{      
				return(_NameArray.Count);    
			}  
		}


		public object SyncRoot  
		{    
			get  
			{      
				return(this);    
			}  
		}
    
	
		public bool IsSynchronized  
		{    
			get  
			{      
				return(false);    
			}  
		}
    
	
		public IEnumerator GetEnumerator()  
		{    
			return(_NameArray.GetEnumerator());  
		}

		public void Add(string newWorkObjectName)
		{
			_NameArray.Add(newWorkObjectName);
		}
    
	}
}
