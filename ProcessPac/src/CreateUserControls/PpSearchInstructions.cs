/*
 * Holds the data behind search sequences. A sequence carries a definition name and a search type,
 * and owns a typed collection of templates. Each template is built from an LgInstructionTemplate:
 * it decides whether the wire switch applies, and it replaces a default absent argument with a
 * present one for each search argument the instruction template declares. Arguments show their
 * value only when enabled, and otherwise show localized disabled text.
 */
using System;
using System.Text;
using System.Collections;

using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;

using ABB.Robotics.Math;

using ABB.Robotics.RobotStudio.Environment;

using ProcessPac.ObjectLogic;
using IntlProvider = ProcessPac.InterfaceHelper;


namespace ProcessPac.CreateUserControls
{
	public class PpSearchSequence
	{
		public string DefinitionName;
		public int SearchType;
		public bool HasResultArgument;
		public PpSearchTemplateCollection Templates;

		/// <summary>
		/// Leaves every field at its default, so Templates stays null and only the two-argument
		/// constructor creates the collection.
		/// </summary>
		public PpSearchSequence()
		{
		}

		public PpSearchSequence( string DefinitionName, int SearchType )
		{
			this.DefinitionName = DefinitionName;
			this.SearchType = SearchType;
			this.Templates = new PpSearchTemplateCollection();
		}
		
		public override string ToString()
		{
			return DefinitionName;
		}
   }


	/// <summary>
	/// Typed wrapper over an ArrayList; Add only accepts PpSearchTemplate, so the cast in the
	/// indexer holds for every element added through this class. SyncRoot is the instance itself
	/// and IsSynchronized is false, so any locking is up to callers.
	/// </summary>
	public class PpSearchTemplateCollection: ICollection
	{
		private ArrayList dataList = new ArrayList();

		public PpSearchTemplate this[int index]
		{
			get
			{
				// An index outside 0..Count-1 throws from the underlying ArrayList.
				return ( PpSearchTemplate ) ( dataList[ index ] );
			}
		}

		public void CopyTo(Array a, int index)                              
		{
			dataList.CopyTo( a, index );
		}

		public int Count
		{
			get
			{
				return dataList.Count;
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
			return dataList.GetEnumerator();
		}

		public void Add( PpSearchTemplate SearchTemplate )
		{
			dataList.Add( SearchTemplate );
		}

	}


	public class PpSearchTemplate 
	{
		public string TemplateName;
		public MotionType MotionType;
		public bool UseWire;
		/// <summary>
		/// Every argument starts as a non-present default object, so these fields are never null
		/// even when the instruction template lacks the argument.
		/// </summary>
		public PpSearchInstructionArgument SearchName = new PpSearchInstructionArgument();
		public PpSearchInstructionArgument SchSpeed = new PpSearchInstructionArgument();
		public PpSearchInstructionArgument NomWidth = new PpSearchInstructionArgument();
		public PpSearchInstructionArgument InitSchL = new PpSearchInstructionArgument();
		public PpSearchInstructionArgument SetupRadius = new PpSearchInstructionArgument();
		public LgTargetMath DataStartPoint;
		public LgTargetMath DataSearchPoint;
		public int PosInputIndex;


		public PpSearchTemplate( string ProcessTemplateName, 
			                     LgInstructionTemplate LgInstructionTemplate, 
								 MotionType MotionType,
								 int SearchType)
		{
			// Save;
			this.TemplateName = ProcessTemplateName;
			this.MotionType = MotionType;

			// Initialize;
			if ( SearchType == 0 && LgInstructionTemplate.HasArgument( "Wire" ) )
			{
				this.UseWire = LgInstructionTemplate.WireArgumentOn;  
			}
			else if ( SearchType == 0 )
			{
				if (this.TemplateName.Contains("GasCup"))            // gas cup isn't wire identifier...
				{
					this.UseWire = false;
				}
				else
				{
					this.UseWire = true;  
				}
			}
			
				
			
			this.DataStartPoint = null;
			this.DataSearchPoint = null;


			if ( LgInstructionTemplate.HasArgument( "SearchName" ) )
			{
				this.SearchName = new PpSearchInstructionArgument( "SearchName", true, false, string.Empty, 0.0 );
			}

			// Checked after SearchName, so a template declaring both ends with the MeasureName
			// argument stored in the SearchName field.
			if (LgInstructionTemplate.HasArgument("MeasureName"))
			{
				this.SearchName = new PpSearchInstructionArgument("MeasureName", true, false, string.Empty, 0.0);
			}


			if ( LgInstructionTemplate.HasArgument( "SchSpeed" ) )
			{
				// Every argument is created disabled; SchSpeed, SearchName and InitSchL are marked
				// optional, while SetupRadius and NomWidth are not.
				this.SchSpeed = new PpSearchInstructionArgument( "SchSpeed", true, false, "5", 5.0 );
			}
			
			if ( LgInstructionTemplate.HasArgument( "SetupRadius" ) )
			{
				this.SetupRadius = new PpSearchInstructionArgument( "SetupRadius", false, false, "0", 0 );
			}


			if ( LgInstructionTemplate.HasArgument( "NomWidth" ) )
			{
				this.NomWidth = new PpSearchInstructionArgument( "NomWidth", false, false, "10", 10.0 );
			}

			if ( LgInstructionTemplate.HasArgument( "InitSchL" ) )
			{
				// InitSchL shows an empty value but keeps 0.03 as its internal value.
				this.InitSchL = new PpSearchInstructionArgument( "InitSchL", true, false, string.Empty, 0.03 );
			}


			this.PosInputIndex = 0;
		}


		public override string ToString()
		{
			// Appends the " \Wire" switch when UseWire is set, so a template named "X" prints as
			// "X \Wire".
			string TempStr = string.Empty;

			if ( this.UseWire )
			{
				TempStr = " \\Wire";
			}
			return TemplateName + TempStr;
		}
	}


	public class PpSearchInstructionArgument
	{
		public string Name;
		public string Value;
		public bool Enabled;
		public bool Optional;
		public double InternalValue;
		public bool Present;


		/// <summary>
		/// Present false marks an argument the instruction template does not declare, as opposed to
		/// one created from it.
		/// </summary>
		public PpSearchInstructionArgument()
		{
			// Initialize;
			this.Name = string.Empty;
			this.Value = string.Empty;
			this.Enabled = false;
			this.Optional = false;
			this.InternalValue = 0;
			this.Present = false;
		}


		public PpSearchInstructionArgument( string Name, bool Optional, bool Enabled, string Value, double InternalValue )
		{
			this.Name = Name;
			this.Value = Value;
			this.Enabled = Enabled;
			this.Optional = Optional;
			this.InternalValue = InternalValue;
			this.Present = true;
		}


		/// <summary>
		/// Whatever Value holds, a disabled argument displays the localized FUNCTION_DISABLED text
		/// instead.
		/// </summary>
		public override string ToString()
		{
			if ( Enabled )
			{
				return Value;
			}
			else
			{
				return ResManager.GetString( "FUNCTION_DISABLED" );			
			}
		}
	}
}
