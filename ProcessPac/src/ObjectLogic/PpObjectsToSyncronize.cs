/*
 * Collects RAPID path procedures and data declarations to be synchronized. Each AddSyncObject call
 * wraps the RobotStudio object in a PpSyncObject and adds it only if no entry with the same
 * ObjectName is already listed.
 */
using System;
using System.Collections;
using ABB.Robotics.RobotStudio.Stations;

namespace ProcessPac.ObjectLogic
{
	public class PpObjectsToSyncronize
	{
		public PpSyncObjects List;
		public PpObjectsToSyncronize()
		{
			List = new PpSyncObjects();
		}

		/// <summary>
		/// Duplicates are judged by name alone, so a same-named procedure from another module is
		/// not added, and the first entry's UpdateSyncRef stays in place.
		/// </summary>
		public void AddSyncObject(RsPathProcedure Procedure, bool UpdateSyncRef)
		{
			PpSyncObject newSyncObject = new PpSyncObject(Procedure, UpdateSyncRef);
			if (!List.Contains(newSyncObject))
			{
				List.Add(newSyncObject);
			}
		}

		/// <summary>
		/// Data declarations are always stored with UpdateSyncRef and IsPathProcedure both false.
		/// </summary>
		public void AddSyncObject(RsGenericDataDeclaration GenericDataDeclaration)
		{
			PpSyncObject newSyncObject = new PpSyncObject(GenericDataDeclaration);
			if (!List.Contains(newSyncObject))
			{
				List.Add(newSyncObject);
			}
		}
	}

	public class PpSyncObjects : ICollection
	{
		private ArrayList objectArray = new ArrayList(); 

		public PpSyncObject this[int index]  
		{    
			get  {
					 return((PpSyncObject) objectArray[index]);
				 }
		}

		public void CopyTo(Array a, int index) 
		{    
			objectArray.CopyTo(a, index);  
		}

		public int Count 
		{    
			get  
			{      
				return(objectArray.Count);    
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
			return(objectArray.GetEnumerator());  
		}

		public void Add(PpSyncObject newSyncObject)
		{
			objectArray.Add(newSyncObject);
		}

		/// <summary>
		/// Compares ObjectName only, using case-sensitive string equality; ModuleName is ignored.
		/// </summary>
		public bool Contains(PpSyncObject newSyncObject)
		{
			for (int i=0;i<objectArray.Count;i++)
			{
				if (newSyncObject.ObjectName == this[i].ObjectName)
				{
					return true;
				}
			}
			return false;
		}

	}

	public class PpSyncObject
	{
		public string ModuleName;
		public string ObjectName;
		public bool UpdateSyncRef;
		public bool IsPathProcedure; 

		public PpSyncObject()
		{
		}

		public PpSyncObject(RsPathProcedure Procedure, bool UpdateSyncRef)
		{
			this.ModuleName = Procedure.ModuleName;
			this.ObjectName = Procedure.Name;
			this.UpdateSyncRef = UpdateSyncRef;
			this.IsPathProcedure = true;
		}

		public PpSyncObject(RsGenericDataDeclaration GenericDataDeclaration)
		{
			this.ModuleName = GenericDataDeclaration.ModuleName;
			this.ObjectName = GenericDataDeclaration.Name;
			this.UpdateSyncRef = false;
			this.IsPathProcedure = false;
		}


		/// <summary>
		/// Joins module and object name with a slash: "MainModule" and "Path_10" give
		/// "MainModule/Path_10". It is built for data declarations too.
		/// </summary>
		public string PathProcedureId
		{
			get
			{
				return this.ModuleName + "/" + this.ObjectName;
			}
		}

	}
}
