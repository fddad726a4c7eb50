/*
 * Loads instruction descriptions from XML files into a controller task and keeps a name-to-kind
 * table of the descriptions the task already had. The constructor copies the task's action and
 * move instruction descriptions into that table. Later imports go straight to the task through
 * ImportProcessDefinitionFile and do not update the table. Directory imports take every .xml file,
 * and move imports can filter files by a marker read from the file text. Each imported instruction
 * is named after its file name without the extension.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.ObjectLogic;
using ProcessPac.InstTemplates;


namespace ProcessPac.InstTemplates
{
	/// <summary>
	/// Imports and lists the instruction descriptions of a task.
	/// </summary>
	class ControllerInstructions
	{
		/// <summary>
		/// Keys are lowercased instruction names and values are cActionInstruction or
		/// cMoveInstruction; the table is filled only by FillRoutineList.
		/// </summary>
		private Hashtable _VcInstructionList;
		private RsTask    _Task;

		private const string cActionInstruction = "ActionInstruction";
		private const string cMoveInstruction   = "MoveInstruction";

		public ControllerInstructions(RsTask Task)
		{
			_Task = Task;
			_VcInstructionList = new Hashtable();
			// The table is built only here, so ListAllProcedures shows the task as it was when
			// this object was created.
			FillRoutineList();
		}

		public void ListAllProcedures()
		{
			IDictionaryEnumerator enumerator = _VcInstructionList.GetEnumerator();
			while (enumerator.MoveNext())
			{
				// Only move instructions are logged; action entries in the table are passed over.
				if (enumerator.Value.ToString() == cMoveInstruction)
				{
					MainClass.OutputLog(LogMessageSeverity.Information, _Task.Name, enumerator.Value.ToString() + ": " + enumerator.Key.ToString());
				}
			}
		}

		public void ImportActionInstructionsFromDir(string DirectoryName)
		{
			if( Directory.Exists(DirectoryName ) )
			{
				DirectoryInfo Dirinfo = new DirectoryInfo(DirectoryName );
				FileInfo[] files = Dirinfo.GetFiles("*.xml");
				foreach (FileInfo fi in files)
				{
					string Filename = Path.GetFileNameWithoutExtension(fi.FullName);
					this.ImportActionInstruction(fi.FullName);
				}
			}
		}

		public bool ImportActionInstruction(string Filename)
		{
			bool retVal = false;

			LgTask _lgTask = new ObjectLogic.LgTask(_Task);
			string InstructionName = Path.GetFileNameWithoutExtension(Filename);
			// The existing description of the same name is removed before the import, so when the
			// import or the validity check fails, the task has no description under that name.
			_lgTask.DeleteInstructionDescription(InstructionName);

			// The validity check runs only if the file imported; an action that imports but fails
			// the check still returns false.
			if (ImportProcessDefinitionFile(Filename) && _lgTask.ActionInstructionValid(InstructionName))
			{
				MainClass.OutputLog(LogMessageSeverity.Information, _Task.Name, ResManager.GetString("OUTPUT_ImportedActionInstruction") + ": " + InstructionName.ToString() );
				retVal = true;
			}

			return retVal;
		}

		public void ImportMoveInstructionsFromDir(string DirectoryName, string[] ExcludeInstructionOfType, bool bForce )
		{
			if( Directory.Exists(DirectoryName ) )
			{
				DirectoryInfo Dirinfo = new DirectoryInfo(DirectoryName );
				FileInfo[] files = Dirinfo.GetFiles("*.xml");
				foreach (FileInfo fi in files)
				{
					string Filename = Path.GetFileNameWithoutExtension(fi.FullName);
					// Unless bForce is set, files of an excluded instruction type are skipped.
					if (bForce || IncludeFile(fi.FullName, ExcludeInstructionOfType))
						this.ImportMoveInstruction(fi.FullName);
				}
			}
		}

		/// <summary>
		/// Reads the file line by line up to the first line holding informationText=, and excludes
		/// the file if that line contains any of the given strings. Reaching
		/// InstructionParameterGroups or the end of the file first keeps the file. Example:
		/// exclusions {"Arc"} and the line informationText="ArcL" give false.
		/// </summary>
		private bool IncludeFile( string Filename, string[] ExcludeInstructionOfType )
		{
			bool foundIt = true;
			try
			{
				using( StreamReader sr = new StreamReader( Filename ) )
				{
					string line;
					while ( (line=sr.ReadLine()) != null )
					{
						if(line.Contains("informationText="))
						{
							for( int i=0; i<ExcludeInstructionOfType.Length; i++)
							{
								if( line.Contains( ExcludeInstructionOfType[i] ) )
								{
									foundIt = false;
									break;
								}
							}
							// Only the first informationText line is checked, whether or not it
							// matched.
							break;
						}
						else if( line.Contains("InstructionParameterGroups") )
							break;
					}
				}
			}
			catch
			{
				// A file that can't be opened or read is excluded, not imported.
				foundIt = false;
			}
			return foundIt;
		}

		public bool ImportMoveInstruction(string Filename)
		{
			bool retVal = false;
			LgTask _lgTask = new ObjectLogic.LgTask(_Task);
			string InstructionName = Path.GetFileNameWithoutExtension(Filename);

			try
			{
				// The delete is inside the try, so a failure while deleting is logged as an error
				// and returns false, like a failed import.
				_lgTask.DeleteInstructionDescription(InstructionName);
				if (ImportProcessDefinitionFile(Filename) )
				{
					MainClass.OutputLog(LogMessageSeverity.Information, _Task.Name, ResManager.GetString("OUTPUT_ImportedMoveInstruction") + ": " + InstructionName.ToString() );
					retVal = true;
				}
			}
			catch (Exception error)
			{
				MainClass.OutputLog(LogMessageSeverity.Error, _Task.Name, ResManager.GetString("OUTPUT_MoveInstruction") + ": " + InstructionName.ToString() + " " + ResManager.GetString("OUPUT_NotFoundInVC") + ". " + error.Message );
			}

			return retVal;
		}

		private void FillRoutineList()
		{

			_VcInstructionList.Clear();
			if(_Task != null)
			{
				RsRapidModule mod = _Task.Parent as RsRapidModule;
				foreach( RsInstructionDescription RsInstruction in _Task.InstructionDescriptions )
				{
					if (RsInstruction is RsActionInstructionDescription)
						{
						RsActionInstructionDescription RsAction = RsInstruction as RsActionInstructionDescription;
						// Names are compared lowercased, so for two descriptions that differ only
						// in case, the first one seen keeps the entry and Add never meets a
						// duplicate key.
						if (_VcInstructionList.Contains(RsAction.Name.ToLower()) == false)
							_VcInstructionList.Add( RsAction.Name.ToLower(), cActionInstruction );
					}
					else if (RsInstruction is RsMoveInstructionDescription)
					{
						RsMoveInstructionDescription RsAction = RsInstruction as RsMoveInstructionDescription;
						if (_VcInstructionList.Contains(RsAction.Name.ToLower()) == false)
							_VcInstructionList.Add( RsAction.Name.ToLower(), cMoveInstruction );
					}
				}

			}
		}

		private bool ImportProcessDefinitionFile(String FileName)
		{
			TextReader tr = null;


			try
			{

				tr = new StreamReader(FileName);

				XmlTextReader xmlreader = new XmlTextReader(tr);
				// With no resolver, external entities or DTD references named in the file are not
				// fetched.
				xmlreader.XmlResolver = null;

				_Task.ImportProcessDefinitions(xmlreader);
				
				tr.Close();
				return true;				
			}
			catch (Exception error)
			{
				if (tr != null)
				{
					tr.Close();
				}			
				// Any failure, from opening the file to the task rejecting its content, is logged
				// as a warning and reported as false; callers add their own log lines on top.
				MainClass.OutputLog(LogMessageSeverity.Warning, _Task.Name + " ImportInstructionDescriptionFile: ", error.Message);
				return false;
			}
		}
	}
}
