/*
 * Plain data holders for part cycles: a task name with a list of cycles, where each cycle names a
 * part and lists procedure names. The lists are ArrayList wrappers with a typed Add and a
 * read-only indexer; they are not synchronized and return themselves as SyncRoot. Constructors
 * keep the passed lists by reference, so holders sharing a list see each other's changes.
 */
using System;
using System.Collections;

namespace ProcessPac.ObjectLogic
{
	public class PpPartCycles
	{
		public string TaskName;
		public PpCycles Cycles;

		public PpPartCycles()
		{
		}

		public PpPartCycles(PpCycles PpCycles)
		{
			this.Cycles = PpCycles;
		}
	}

	public class PpCycles:ICollection
	{

		private ArrayList cyclesArray = new ArrayList(); 
	
		public PpCycle this[int index]  
		{    
			get  
			{
				return((PpCycle)cyclesArray[index]);
		    }
		}


		public void CopyTo(Array a, int index)  
		{    
			cyclesArray.CopyTo(a, index);
		}


		public int Count  
		{    
			get  
			{      
				return(cyclesArray.Count);    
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
			return(cyclesArray.GetEnumerator());  
		}

		public void Add(PpCycle newPpCycle)
		{
			cyclesArray.Add(newPpCycle);
		}
    
	}

	
	public class PpCycle
	{
		public string PartName;
		public PpCycleProcNames ProcNames;

		public PpCycle()
		{
		}

		public PpCycle(PpCycleProcNames PpCycleProcNames)
		{
			this.ProcNames = PpCycleProcNames;
		}
	}

	/// <summary>
	/// The indexer casts entries back to string, and an index out of range throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public class PpCycleProcNames:ICollection
	{

		private ArrayList nameArray = new ArrayList(); 
	
		public string this[int index]  
		{    
			get  
			{
				return(string)nameArray[index];
			}

		}


		public void CopyTo(Array a, int index)  
		{   
			nameArray.CopyTo(a, index);
		}


		public int Count  
		{    
			get  
			{      
				return(nameArray.Count);    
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
			return(nameArray.GetEnumerator());  
		}

		public void Add(string newPartProcName)
		{
			nameArray.Add(newPartProcName);
		}
    
        
	}
}
