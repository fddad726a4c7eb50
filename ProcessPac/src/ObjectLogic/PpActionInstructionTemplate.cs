/*
 * Holds action instruction templates, each with a description name, a template name and optional
 * information text, in an ArrayList-backed collection. Sort orders them by DescriptionName through
 * CompareTo, and ToString builds the text shown for each template.
 */
using System;
using System.Collections;

namespace ProcessPac.ObjectLogic
{
	/// <summary>
	/// Non-generic collection; SyncRoot is the collection itself and IsSynchronized is false, so
	/// callers must do their own locking.
	/// </summary>
	public class PpActionInstructionTemplates:ICollection
	{

		private ArrayList TemplatesArray = new ArrayList(); 
	
		public PpActionInstructionTemplate this[int index]  
		{    
			get  
			{
				return((PpActionInstructionTemplate)TemplatesArray[index]);
			}

		}


		public void CopyTo(Array a, int index)  
		{   
			TemplatesArray.CopyTo(a, index);
		}


		public int Count  
		{    
			get  
			{      
				return(TemplatesArray.Count);    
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
			return(TemplatesArray.GetEnumerator());  
		}

		public void Add(PpActionInstructionTemplate Template)
		{
			TemplatesArray.Add(Template);
		}

		/// <summary>
		/// ArrayList.Sort is not stable, so templates with equal DescriptionName can end up in any
		/// order relative to each other.
		/// </summary>
		public void Sort()
		{
			TemplatesArray.Sort();
		}
    
        
	}
	public class PpActionInstructionTemplate:IComparable
	{
		public string DescriptionName{get;set;}
		public string TemplateName{get;set;}
		public string InformationText { get; set; }

		/// <summary>
		/// InformationText is left null.
		/// </summary>
		public PpActionInstructionTemplate()
		{
			DescriptionName = string.Empty;
			TemplateName =  string.Empty;
		}
		public PpActionInstructionTemplate(string descriptionName, string templateName)
		{
			this.DescriptionName = descriptionName;
			this.TemplateName = templateName;
		}
		public PpActionInstructionTemplate(string descriptionName, string templateName, string informationText)
		{
			this.DescriptionName = descriptionName;
			this.TemplateName = templateName;
			this.InformationText = informationText;
		}



		/// <summary>
		/// A TemplateName of "default" in any letter case shows only the description; otherwise
		/// "Cut" and "Fast" give "Cut Fast".
		/// </summary>
		public override string ToString()
		{
			if (TemplateName.ToLower() == "default")
			{
				return DescriptionName;
			}
			else
			{
				return DescriptionName + " " + TemplateName;
			}
		}

		/// <summary>
		/// Compares DescriptionName only, using culture-sensitive string comparison; any other
		/// object type throws ArgumentException.
		/// </summary>
		public int CompareTo(object obj)
		{
			if(obj is PpActionInstructionTemplate)
			{
				PpActionInstructionTemplate Templates = (PpActionInstructionTemplate)obj;
				return DescriptionName.CompareTo(Templates.DescriptionName);
			}
			throw new ArgumentException("object is not a PpActionInstructionTemplate");

		}
	}

}
