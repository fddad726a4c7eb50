/*
 * Wraps one named process built from six process definitions in an RsTask (air, approach, start,
 * via, end and depart), each reached through a Definition object made from the process name and an
 * instruction type code of 1, 8, 32, 64, 128 or 16. The process settings, an ArcProcessProperties
 * object, live as an XML string attribute on the start definition's RsProcessDefinition. The
 * constructors or Init load that string, SaveToStationObject writes it back, and Save exports it
 * to a file. Validate, Copy and Rename walk the six definitions in order, and the argument methods
 * read or write instruction template arguments against the station's move instruction
 * descriptions. Failures are reported through the four-part ErrorMessage array or the output log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio;
using ProcessPac.GenericData;
using ProcessPac.ObjectLogic;
using ProcessPac.ppSupport;

namespace ProcessPac.InstTemplates
{
    public class Process
	{
		/// <summary>
		/// Base process name without the "_0" to "_5" suffix that Copy and Rename give each
		/// definition.
		/// </summary>
		public string Name;
		/// <summary>
		/// The six definitions below are null until a constructor with a task, or Init, creates
		/// them.
		/// </summary>
		public Definition Air;
		public Definition Approach;
		public Definition Start;
		public Definition Via;
		public Definition End;
		public Definition Depart;
		/// <summary>
		/// Four message parts filled by Init, the argument methods and validation. Callers read
		/// them after a false or null result to learn which step failed and why.
		/// </summary>
		public string[] ErrorMessage = new string[] { string.Empty, string.Empty, string.Empty, string.Empty };
		/// <summary>
		/// Settings read from or written to the start definition's attribute. It stays null with
		/// the name-only constructor until Init runs.
		/// </summary>
		private ArcProcessProperties _ArcProcessProperties;
		/// <summary>
		/// Set by InitObject or Init and read through Valid. Copy and Validate depend on it being
		/// true.
		/// </summary>
		private bool _Valid;
		/// <summary>
		/// Attribute key written as true on a process template once its arguments pass validation.
		/// </summary>
		private const string cKeyInstArgVerified = "ppInstArgVerified";
		/// <summary>
		/// Attribute key under which the serialized ArcProcessProperties XML is stored on the start
		/// definition.
		/// </summary>
		private const string cKeyArcProcessProperties = "ppArcProcessProperties";
		/// <summary>
		/// Attribute key whose int value 1 marks a process definition as private.
		/// </summary>
		private const string cKeyPrivate = "Private";

		//
		// Constructors
		//

		public Process(RsProcessDefinition ProcessDefinition)
		{
			// A definition without a parent, a name lacking a valid suffix, or a parent that is
			// not an RsTask leaves every Definition null and Valid false.
			if (ProcessDefinition.Parent != null)
			{
				// GetProcessName turns a definition name such as "Weld_3" into "Weld", so any one
				// of the six definitions can rebuild the whole process.
				Name = Process.GetProcessName(ProcessDefinition.Name);
				if (Name != string.Empty)
				{
					if (ProcessDefinition.Parent is RsTask)
					{
						RsTask RsTask = (RsTask)ProcessDefinition.Parent;
						InitObject(RsTask, Name);
					}
				}
			}
		}

		/// <summary>
		/// Loads all six definitions and the settings at once, logging every invalid definition
		/// instead of stopping at the first.
		/// </summary>
		public Process(RsTask Task, string PpProcessName)
		{
			Name = PpProcessName;
			InitObject(Task, Name);
		}

		/// <summary>
		/// Holds only the name. Init must be called before the definitions or settings are used.
		/// </summary>
		public Process(string PpProcessName)
		{
			_Valid = false;
			Name = PpProcessName;
		}

		public override string ToString()
		{
			return Name;
		}

		//
		// Properties
		//

		public string ToolTipText
		{
			get
			{
				// Reads the settings field directly, so the settings must already be loaded.
				string text = _ArcProcessProperties.Description;
				ArcProcessParameters ProcessParameters = this.ArcProcessProperties.ProcessParameters;
				if (ProcessParameters.Enabled)
				{
					text = text + "\r\n" + ProcessParameters.ToString();
				}
				else
				{
					text = text + "\r\n" + ResManager.GetString("Tooltip_ProcessParametersNOTEnabled");
				}
				return text;
			}
		}

		/// <summary>
		/// Loads the definitions one by one and stops at the first invalid one. ErrorMessage[0]
		/// then names that definition's FullName and ErrorMessage[1] holds the "not present" text.
		/// On that path _Valid is not changed.
		/// </summary>
		public bool Init(RsTask Task)
		{
			LgTask CurLgTask = new LgTask(Task);

			ErrorMessage[0] = "ProcessTemplate: ";
			ErrorMessage[1] = ResManager.GetString("MSG_NotPresentInTheStation");

			// The code passed selects which of the six definitions is built.
			// GetDefinitionByInstructionType maps the same codes back to these fields.
			Air = new Definition(Task, Name, 1);
			if (!Air.Valid)
			{
				ErrorMessage[0] = ErrorMessage[0] + Air.FullName;
				return false;
			}

			Approach = new Definition(Task, Name, 8);
			if (!Approach.Valid)
			{
				ErrorMessage[0] = ErrorMessage[0] + Approach.FullName;
				return false;
			}

			Start = new Definition(Task, Name, 32);
			if (!Start.Valid)
			{
				ErrorMessage[0] = ErrorMessage[0] + Start.FullName;
				return false;
			}

			// Settings are read as soon as Start is known valid. They are therefore loaded even if
			// Via, End or Depart fails later. An empty attribute gives the default settings.
			string PropertiesData = ObjAttributes.ReadString(CurLgTask.FindProcessDefinition(Start.DefinitionName), Process.cKeyArcProcessProperties);
			if (PropertiesData != string.Empty)
			{
				_ArcProcessProperties = ReadArcProcessProperties(Task, PropertiesData);
			}
			else
			{
				_ArcProcessProperties = DefaultArcProcessProperties();
			}

			Via = new Definition(Task, Name, 64);
			if (!Via.Valid)
			{
				ErrorMessage[0] = ErrorMessage[0] + Via.FullName;
				return false;
			}

			End = new Definition(Task, Name, 128);
			if (!End.Valid)
			{
				ErrorMessage[0] = ErrorMessage[0] + End.FullName;
				return false;
			}

			Depart = new Definition(Task, Name, 16);
			if (!Depart.Valid)
			{
				ErrorMessage[0] = ErrorMessage[0] + Depart.FullName;
				return false;
			}

			// Only reached when all six definitions are valid.
			_Valid = true;

			return _Valid;
		}

		//
		// Support Methods
		//

		private void InitObject(RsTask Task, string PpProcessName)
		{
			// All six are built before any check, so every invalid one is logged. That differs
			// from Init, which stops at the first.
			Air = new Definition(Task, PpProcessName, 1);
			Approach = new Definition(Task, PpProcessName, 8);
			Start = new Definition(Task, PpProcessName, 32);
			Via = new Definition(Task, PpProcessName, 64);
			End = new Definition(Task, PpProcessName, 128);
			Depart = new Definition(Task, PpProcessName, 16);
			_Valid = true;
			// pvErrorMessage logs and returns false, so each failing check both writes a log line
			// and clears _Valid.
			if (!Air.Valid)
			{
				_Valid = pvErrorMessage(Task.Name + " " + Name, Air.TemplateName + " " + ResManager.GetString("OUTPUT_NotValid"));
			}
			if (!Approach.Valid)
			{
				_Valid = pvErrorMessage(Task.Name + " " + Name, Approach.TemplateName + " " + ResManager.GetString("OUTPUT_NotValid"));
			}
			if (!Start.Valid)
			{
				_Valid = pvErrorMessage(Task.Name + " " + Name, Start.TemplateName + " " + ResManager.GetString("OUTPUT_NotValid"));
			}
			if (!Via.Valid)
			{
				_Valid = pvErrorMessage(Task.Name + " " + Name, Via.TemplateName + " " + ResManager.GetString("OUTPUT_NotValid"));
			}
			if (!End.Valid)
			{
				_Valid = pvErrorMessage(Task.Name + " " + Name, End.TemplateName + " " + ResManager.GetString("OUTPUT_NotValid"));
			}
			if (!Depart.Valid)
			{
				_Valid = pvErrorMessage(Task.Name + " " + Name, Depart.TemplateName + " " + ResManager.GetString("OUTPUT_NotValid"));
			}
			// Settings are only loaded when every definition is valid. Otherwise
			// _ArcProcessProperties stays unset.
			if (_Valid)
			{
				LgTask lgTask = new LgTask(Task);
				string PropertiesData = ObjAttributes.ReadString(lgTask.FindProcessDefinition(Start.DefinitionName), cKeyArcProcessProperties);
				if (PropertiesData != string.Empty)
				{
					_ArcProcessProperties = ReadArcProcessProperties(lgTask.Task, PropertiesData);
				}
				else
				{
					_ArcProcessProperties = DefaultArcProcessProperties();
				}
			}
		}

		/// <summary>
		/// Returns false so callers can log and clear a flag in one assignment.
		/// </summary>
		private bool pvErrorMessage(string Header, string Message)
		{
			MainClass.OutputLog(LogMessageSeverity.Error, Header, Message);
			return false;
		}

		public bool Valid
		{
			get
			{
				return _Valid;
			}
		}

		/// <summary>
		/// Marks Approach, Start, Via, End and Depart private. Air is left as it is, which matches
		/// Validate, where only Air has its private flag removed. Does nothing when the process is
		/// not valid.
		/// </summary>
		public void SetRsProcessDefinitionsToPrivate(RsTask Task)
		{
			if (_Valid)
			{
				pvSetRsProcessDefinitionToPrivate(Task, Approach.DefinitionName);
				pvSetRsProcessDefinitionToPrivate(Task, Start.DefinitionName);
				pvSetRsProcessDefinitionToPrivate(Task, Via.DefinitionName);
				pvSetRsProcessDefinitionToPrivate(Task, End.DefinitionName);
				pvSetRsProcessDefinitionToPrivate(Task, Depart.DefinitionName);
			}
		}

		public ArcProcessProperties ArcProcessProperties
		{
			get
			{
				return _ArcProcessProperties;
			}
		}

		/// <summary>
		/// Turns the stored XML string back into settings. On any parse or type error it logs a
		/// warning naming the task and process and returns the defaults, so it never returns null.
		/// </summary>
		private ArcProcessProperties ReadArcProcessProperties(RsTask Task, string sProcessProperties)
		{
			ArcProcessProperties ArcProcessProperties = null;
			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(ArcProcessProperties));
				StringReader stringReader = new StringReader(sProcessProperties);
				// DTDs are refused and no resolver is set, so the stored string cannot pull in
				// external entities or documents.
				XmlReaderSettings readerSettings = new XmlReaderSettings();
				readerSettings.DtdProcessing = DtdProcessing.Prohibit;
				readerSettings.XmlResolver = null;
				ArcProcessProperties = (ArcProcessProperties)serializer.Deserialize(XmlReader.Create(stringReader, readerSettings));
				return ArcProcessProperties;
			}
			catch (Exception ex)
			{
				MainClass.OutputLog(LogMessageSeverity.Warning, Task.Name + " " + Name + ": " + ResManager.GetString("OUTPUT_LoadedDefaultProperties"), ex.Message);
				ArcProcessProperties = DefaultArcProcessProperties();
				return ArcProcessProperties;
			}
		}

		/// <summary>
		/// Replaces the held settings object (by reference) and then stores it on the start
		/// definition.
		/// </summary>
		public void SaveToStationObject(RsTask Task, ArcProcessProperties ArcProcessProperties)
		{
			_ArcProcessProperties = ArcProcessProperties;
			SaveToStationObject(Task);
		}

		/// <summary>
		/// Serializes the current settings to XML in memory and writes them as a string attribute
		/// on the start definition, where the constructors and Init read them back.
		/// </summary>
		public void SaveToStationObject(RsTask Task)
		{
			LgTask lgTask = new LgTask(Task);
			RsProcessDefinition ProcessDefinition = lgTask.FindProcessDefinition(Start.DefinitionName);
			XmlSerializer serializer = new XmlSerializer(typeof(ArcProcessProperties));
			StringBuilder stringBuilder = new StringBuilder();
			StringWriter stringWriter = new StringWriter(stringBuilder);
			// Serialize writes into stringBuilder through stringWriter, so
			// stringBuilder.ToString() below holds the full XML.
			serializer.Serialize(stringWriter, _ArcProcessProperties);
			// Set the Generic Process Description data
			ObjAttributes.WriteString(ProcessDefinition, Process.cKeyArcProcessProperties, stringBuilder.ToString());
		}

		/// <summary>
		/// Exports the settings to an XML file. The settings name is set to the file name for the
		/// export only. For "Weld1.xml" the file stores the name "Weld1", and the in-memory name is
		/// restored afterwards on both the success and the failure path.
		/// </summary>
		public void Save(RsTask Task, string FileName)
		{
			// Refreshes each generic data expression from the station first, so the file carries
			// the task's current initial values.
			UpdateGenericData(Task);
			TextWriter streamWriter = null;
			string Name = _ArcProcessProperties.Name;
			try
			{
				_ArcProcessProperties.Name = Path.GetFileNameWithoutExtension(FileName);
				streamWriter = new StreamWriter(FileName);
				XmlSerializer serializer = new XmlSerializer(typeof(ArcProcessProperties));
				serializer.Serialize(streamWriter, _ArcProcessProperties);
				streamWriter.Close();
				_ArcProcessProperties.Name = Name;
			}
			catch (Exception ex)
			{
				// The writer may be null if the StreamWriter constructor threw, for example on a
				// bad path. The error is only logged, not rethrown.
				if (streamWriter != null)
				{
					streamWriter.Close();
				}
				_ArcProcessProperties.Name = Name;
				MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_SaveProcessTemplate"), ex.Message);
			}
		}

		/// <summary>
		/// For every generic data description, copies the InitialExpression of the task's matching
		/// declaration, found by type and name. Descriptions with no matching declaration keep
		/// their stored expression.
		/// </summary>
		private void UpdateGenericData(RsTask Task)
		{
			LgTask lgTask = new LgTask(Task);
			PpGenericDataDescriptionList List = _ArcProcessProperties.GenericDataDescriptions.List;
			for (int Index = 0; Index < List.Count; ++Index)
			{
				PpGenericDataDescription PpGenericDataDescription = List[Index];
				RsGenericDataDeclaration RsGenericData = lgTask.FindGenericData(PpGenericDataDescription.DataType, PpGenericDataDescription.DataName);
				if (RsGenericData != null)
				{
					PpGenericDataDescription.Expression = RsGenericData.InitialExpression;
				}
			}
		}

		/// <summary>
		/// Maps an instruction type code to its definition, the inverse of the codes passed to
		/// Definition. Any other code returns null.
		/// </summary>
		public Definition GetDefinitionByInstructionType(int InstructionType)
		{
			switch (InstructionType)
			{
				case 1:
					return Air;
				case 8:
					return Approach;
				case 16:
					return Depart;
				case 32:
					return Start;
				case 64:
					return Via;
				case 128:
					return End;
				default:
					break;
			}
			return null;
		}

		/// <summary>
		/// Strips a trailing underscore and digit from "0" to "5". "Weld_2" gives "Weld", while
		/// "Weld_7", "Weld" and "_1" give an empty string; "_1" fails because the name must be
		/// longer than two characters. An empty result makes the first constructor skip loading.
		/// </summary>
		public static string GetProcessName(string FullName)
		{
			string result = string.Empty;
			if (FullName.Length > 2)
			{
				// Takes the last two characters, the expected "_" and suffix digit.
				char[] chars = FullName.ToCharArray(FullName.Length - 2, 2);
				if (chars[0] == '_' && chars[1] >= '0' && chars[1] <= '5')
				{
					result = FullName.Substring(0, FullName.Length - 2);
				}
			}
			return result;
		}

		/// <summary>
		/// Checks the six definitions in order and stops at the first failure, leaving ErrorMessage
		/// describing it. Earlier definitions may already have been modified or marked private by
		/// then.
		/// </summary>
		public bool Validate(RsTask Task)
		{
			// Validate if the Process and it's instruction templates can be accessed and modified
			if (pvValidateInstructionArguments(Task, Air.DefinitionName, Air.TemplateName, false))
			{
				if (pvValidateInstructionArguments(Task, Approach.DefinitionName, Approach.TemplateName, true))
				{
					if (pvValidateInstructionArguments(Task, Start.DefinitionName, Start.TemplateName, true))
					{
						if (pvValidateInstructionArguments(Task, Via.DefinitionName, Via.TemplateName, true))
						{
							if (pvValidateInstructionArguments(Task, End.DefinitionName, End.TemplateName, true))
							{
								if (pvValidateInstructionArguments(Task, Depart.DefinitionName, Depart.TemplateName, true))
								{
									return true;
								}
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Makes deep copies of the six definitions, names them NewName_0 to NewName_5 and adds
		/// them to the task. A definition whose copy fails (CreateCopy returns null) is skipped,
		/// which makes the new process invalid and the method return null.
		/// </summary>
		public Process Copy(RsTask Task, string NewName, string Description)
		{
			LgTask lgTask = new LgTask(Task);
			RsProcessDefinition ProcessDefinition = CreateCopy(lgTask.FindProcessDefinition(Air.DefinitionName));
			if (ProcessDefinition != null)
			{
				ProcessDefinition.Name = NewName + "_0";
				Task.ProcessDefinitions.Add(ProcessDefinition);
			}
			ProcessDefinition = CreateCopy(lgTask.FindProcessDefinition(Approach.DefinitionName));
			if (ProcessDefinition != null)
			{
				ProcessDefinition.Name = NewName + "_1";
				Task.ProcessDefinitions.Add(ProcessDefinition);
			}
			ProcessDefinition = CreateCopy(lgTask.FindProcessDefinition(Start.DefinitionName));
			if (ProcessDefinition != null)
			{
				ProcessDefinition.Name = NewName + "_2";
				Task.ProcessDefinitions.Add(ProcessDefinition);
			}
			ProcessDefinition = CreateCopy(lgTask.FindProcessDefinition(Via.DefinitionName));
			if (ProcessDefinition != null)
			{
				ProcessDefinition.Name = NewName + "_3";
				Task.ProcessDefinitions.Add(ProcessDefinition);
			}
			ProcessDefinition = CreateCopy(lgTask.FindProcessDefinition(End.DefinitionName));
			if (ProcessDefinition != null)
			{
				ProcessDefinition.Name = NewName + "_4";
				Task.ProcessDefinitions.Add(ProcessDefinition);
			}
			ProcessDefinition = CreateCopy(lgTask.FindProcessDefinition(Depart.DefinitionName));
			if (ProcessDefinition != null)
			{
				ProcessDefinition.Name = NewName + "_5";
				Task.ProcessDefinitions.Add(ProcessDefinition);
			}

			// The definitions now exist, so this process can resolve them. Its settings are not
			// loaded yet because the attribute on the new start definition is still empty, giving
			// defaults.
			Process NewProcess = new Process(Task, NewName);

			// The Name and Description are set on this process's own settings object while it is
			// saved under the new process, and put back afterwards.
			string OldName = ArcProcessProperties.Name;
			// Before saving, this object temporarily carries NewName and Description, so the new
			// process's XML gets them, and it is restored after the write.
			string OldDescription = ArcProcessProperties.Description;
			ArcProcessProperties.Name = NewName;
			ArcProcessProperties.Description = Description;
			NewProcess.SaveToStationObject(Task, this.ArcProcessProperties);
			ArcProcessProperties.Name = OldName;
			ArcProcessProperties.Description = OldDescription;

			// Constructing the process again reloads its settings from the XML just written, so
			// the returned process no longer shares this process's settings object.
			NewProcess = new Process(Task, NewName);
			if (NewProcess.Valid)
			{
				return NewProcess;
			}
			return null;
		}

		/// <summary>
		/// Renames all six station definitions and the in-memory names together. All six are found
		/// before anything changes, so a missing one or a name refused by PpProcessValidNewName
		/// returns false with nothing renamed.
		/// </summary>
		public bool Rename(RsTask Task, string NewName)
		{
			LgTask lgTask = new LgTask(Task);
			if (lgTask.PpProcessValidNewName(NewName))
			{
				RsProcessDefinition ProcessDefinition = lgTask.FindProcessDefinition(Air.DefinitionName);
				if (ProcessDefinition == null)
				{
					return false;
				}
				RsProcessDefinition rsProcessDefinition = lgTask.FindProcessDefinition(Approach.DefinitionName);
				if (rsProcessDefinition == null)
				{
					return false;
				}
				RsProcessDefinition rsProcessDefinition2 = lgTask.FindProcessDefinition(Start.DefinitionName);
				if (rsProcessDefinition2 == null)
				{
					return false;
				}
				RsProcessDefinition rsProcessDefinition3 = lgTask.FindProcessDefinition(Via.DefinitionName);
				if (rsProcessDefinition3 == null)
				{
					return false;
				}
				RsProcessDefinition rsProcessDefinition4 = lgTask.FindProcessDefinition(End.DefinitionName);
				if (rsProcessDefinition4 == null)
				{
					return false;
				}
				RsProcessDefinition rsProcessDefinition5 = lgTask.FindProcessDefinition(Depart.DefinitionName);
				if (rsProcessDefinition5 == null)
				{
					return false;
				}
				// Definition names follow the "_0" to "_5" order used by Copy and parsed by
				// GetProcessName.
				Name = NewName;
				Air.DefinitionName = NewName + "_0";
				Approach.DefinitionName = NewName + "_1";
				Start.DefinitionName = NewName + "_2";
				Via.DefinitionName = NewName + "_3";
				End.DefinitionName = NewName + "_4";
				Depart.DefinitionName = NewName + "_5";
				ProcessDefinition.Name = Air.DefinitionName;
				rsProcessDefinition.Name = Approach.DefinitionName;
				rsProcessDefinition2.Name = Start.DefinitionName;
				rsProcessDefinition3.Name = Via.DefinitionName;
				rsProcessDefinition4.Name = End.DefinitionName;
				rsProcessDefinition5.Name = Depart.DefinitionName;
				// The stored settings name is updated too and then written back to the renamed
				// start definition.
				this.ArcProcessProperties.Name = NewName;
				// Set the Generic Process Description data
				SaveToStationObject(Task);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Builds argument data for one definition's active-motion instruction template. The type
		/// must be one of the six codes, since the definition is dereferenced directly.
		/// ErrorMessage is filled before each lookup so a null result leaves a message naming the
		/// step that failed.
		/// </summary>
		public PpInstructionArgumentData[] GetPpInstructionArgumentDatas(RsTask Task, int InstructionType)
		{
			Definition definition = GetDefinitionByInstructionType(InstructionType);
			ErrorMessage[0] = "ProcessTemplate: " + definition.ToString() + " ";
			ErrorMessage[1] = ResManager.GetString("MSG_NotPresentInTheStation");
			ErrorMessage[2] = string.Empty;
			ErrorMessage[3] = string.Empty;
			LgTask lgTask = new LgTask(Task);
			RsProcessTemplate ProcessTemplate = lgTask.GetRsProcessTemplate(definition.DefinitionName, definition.TemplateName);
			if (ProcessTemplate == null)
			{
				return null;
			}
			// The template is chosen by the process template's current ActiveMotionType.
			RsInstructionTemplate instructionTemplate = LgTask.GetRsInstructionTemplateAnyMotionType(ProcessTemplate, ProcessTemplate.ActiveMotionType);

			if (instructionTemplate == null)
			{
				return null;
			}
			// The station must hold a move instruction description with the template's instruction
			// name. Without one, ErrorMessage names that instruction.
			RsMoveInstructionDescription MoveInstructionDescription = lgTask.GetRsMoveInstructionDescription(instructionTemplate.Name);
			if (MoveInstructionDescription == null)
			{
				ErrorMessage[1] = ResManager.GetString("MSG_Instruction") + ": " + instructionTemplate.Name;
				ErrorMessage[2] = ResManager.GetString("MSG_NotPresentInTheStation");
				return null;
			}
			return GetPpInstructionArgumentDatas(instructionTemplate, MoveInstructionDescription);
		}

		/// <summary>
		/// Sets the active motion type and then applies the same argument data to each of the
		/// joint, linear and multimove instruction templates that exist. A missing definition or
		/// template ends the call without changes.
		/// </summary>
		public void UpdateRsProcessTemplate(RsTask Task, int InstructionType, PpInstructionArgumentData[] ArgumentDatas, MotionType ActiveMotionType)
		{
			Definition definition = GetDefinitionByInstructionType(InstructionType);
			// Get Process Definition and Template List
			LgTask lgTask = new LgTask(Task);
			RsProcessDefinition ProcessDefinition = lgTask.FindProcessDefinition(definition.DefinitionName);
			if (ProcessDefinition == null)
			{
				return;
			}
			RsProcessTemplate ProcessTemplate = LgTask.GetRsProcessTemplate(ProcessDefinition, definition.TemplateName);
			if (ProcessTemplate == null)
			{
				return;
			}
			ProcessTemplate.ActiveMotionType = ActiveMotionType;
			RsInstructionTemplate template = ProcessTemplate.GetTemplate(MotionType.Joint);
			if (template != null)
			{
				UpdateRsInstructionTemplate(template, ArgumentDatas);
			}
			template = ProcessTemplate.GetTemplate(MotionType.Linear);
			if (template != null)
			{
				UpdateRsInstructionTemplate(template, ArgumentDatas);
			}
			template = ProcessTemplate.GetTemplate(MotionType.MultiMove);
			if (template != null)
			{
				UpdateRsInstructionTemplate(template, ArgumentDatas);
			}
		}

		/// <summary>
		/// Defaults used when no stored XML exists or it fails to parse: this process's name, the
		/// description "New process", an empty generic data list and two empty action instruction
		/// lists.
		/// </summary>
		private ArcProcessProperties DefaultArcProcessProperties()
		{
			PpGenericDataDescriptionList GenericDataDescriptionList = new PpGenericDataDescriptionList();
			PpGenericDataDescriptions GenericDataDescriptions = new PpGenericDataDescriptions(GenericDataDescriptionList);

			ArcProcessProperties ArcProcessProperties = new ArcProcessProperties(this.Name, "New process", GenericDataDescriptions, new PpActionInstructions(), new PpActionInstructions());

			return ArcProcessProperties;
		}

		/// <summary>
		/// Builds a detached copy of a process definition from its first process template only.
		/// Each existing instruction template is copied and its name is passed to the
		/// RsProcessDefinition constructor. On any exception, including a null input, it logs a
		/// warning and returns null.
		/// </summary>
		private ABB.Robotics.RobotStudio.Stations.RsProcessDefinition CreateCopy(RsProcessDefinition ProcessDefinition)
		{
			try
			{
				string ArgumentList_IP_CleanProgram = string.Empty;
				string ArgumentList_IP_CommonProgram = string.Empty;
				string ArgumentList_IP_Script = string.Empty;

				// Only ProcessTemplates[0] is copied. Any further process templates on the
				// definition are not carried over.
				RsProcessTemplate ProcessTemplate = ProcessDefinition.ProcessTemplates[0];

				RsInstructionTemplate JointTemplate = ProcessTemplate.GetTemplate(MotionType.Joint);
				if (JointTemplate != null)
				{
					JointTemplate = CreateRsInstructionTemplateCopy(JointTemplate);
					ArgumentList_IP_CleanProgram = JointTemplate.Name;
				}

				RsInstructionTemplate LinearTemplate = ProcessTemplate.GetTemplate(MotionType.Linear);
				if (LinearTemplate != null)
				{
					LinearTemplate = CreateRsInstructionTemplateCopy(LinearTemplate);
					ArgumentList_IP_CommonProgram = LinearTemplate.Name;
				}

				RsInstructionTemplate MMTemplate = ProcessTemplate.GetTemplate(MotionType.MultiMove);
				if (MMTemplate != null)
				{
					MMTemplate = CreateRsInstructionTemplateCopy(MMTemplate);
					ArgumentList_IP_Script = MMTemplate.Name;
				}

				// A motion type with no template passes an empty string here and a null template
				// below.
				RsProcessDefinition ProcessDefinitionCopy = new RsProcessDefinition(ArgumentList_IP_CleanProgram, ArgumentList_IP_CommonProgram, ArgumentList_IP_Script);

				RsProcessTemplate TemplateCopy = new RsProcessTemplate(JointTemplate, LinearTemplate, MMTemplate);
				TemplateCopy.ActiveMotionType = ProcessTemplate.ActiveMotionType;
				TemplateCopy.Name = ProcessTemplate.Name;
				ProcessDefinitionCopy.ProcessTemplates.Add(TemplateCopy);

				return ProcessDefinitionCopy;
			}
			catch (Exception ex)
			{
				MainClass.OutputLog(LogMessageSeverity.Warning, "Process " + ResManager.GetString("OUTPUT_CreateCopy") + ": ", ex.Message);
				return null;
			}
		}

		/// <summary>
		/// Copies the template name and each argument's name, value and enabled flag into new
		/// objects, so edits to the copy do not touch the source template.
		/// </summary>
		private RsInstructionTemplate CreateRsInstructionTemplateCopy(RsInstructionTemplate template)
		{
			RsInstructionTemplate templateCopy = new RsInstructionTemplate();
			templateCopy.Name = template.Name;
			for (int Index = 0; Index < template.InstructionArguments.Count; ++Index)
			{
				RsInstructionArgument Argument = template.InstructionArguments[Index];
				RsInstructionArgument argumentCopy = new RsInstructionArgument(Argument.Name, Argument.Value);
				argumentCopy.Enabled = Argument.Enabled;
				templateCopy.InstructionArguments.Add(argumentCopy);
			}
			return templateCopy;
		}

		/// <summary>
		/// Same as the two-argument overload, except the instruction template is chosen by the
		/// given motion type instead of the active one, and ErrorMessage[3] is not cleared.
		/// </summary>
		public PpInstructionArgumentData[] GetPpInstructionArgumentDatas(RsTask Task, int InstructionType, MotionType MotionType)
		{
			Definition definition = this.GetDefinitionByInstructionType(InstructionType);
			ErrorMessage[0] = "ProcessTemplate: " + definition.ToString() + " ";
			ErrorMessage[1] = "Not present in the Station";
			ErrorMessage[2] = string.Empty;
			LgTask lgTask = new LgTask(Task);
			RsProcessTemplate ProcessTemplate = lgTask.GetRsProcessTemplate(definition.DefinitionName, definition.TemplateName);
			if (ProcessTemplate == null)
			{
				return null;
			}
			RsInstructionTemplate instructionTemplate = LgTask.GetRsInstructionTemplateAnyMotionType(ProcessTemplate, MotionType);
			if (instructionTemplate == null)
			{
				return null;
			}
			RsMoveInstructionDescription MoveInstructionDescription = lgTask.GetRsMoveInstructionDescription(instructionTemplate.Name);
			if (MoveInstructionDescription == null)
			{
				ErrorMessage[1] = ResManager.GetString("Instruction") + ": " + instructionTemplate.Name;
				ErrorMessage[2] = ResManager.GetString("MSG_NotPresentInTheStation");
				return null;
			}
			return GetPpInstructionArgumentDatas(instructionTemplate, MoveInstructionDescription);
		}

		/// <summary>
		/// Matches a template's arguments against the instruction description. ErrorMessage[1] and
		/// [2] are preset to the argument count mismatch text for when the call returns null. If a
		/// null result comes with a parameter IP, the failure was a name mismatch at Index, which
		/// rewrites the message and logs it.
		/// </summary>
		private PpInstructionArgumentData[] GetPpInstructionArgumentDatas(RsInstructionTemplate InstTmpl, RsMoveInstructionDescription InstDec)
		{
			ErrorMessage[1] = ResManager.GetString("MSG_AndInstruction") + ": " + InstDec.Name;
			ErrorMessage[2] = ResManager.GetString("MSG_NotHaveSameNumberOfArguments");
			// Do not verify arguments of type switch
			int Index;
			RsInstructionParameter IP;
			PpInstructionArgumentData[] ppInstructionArgumentDatas = LgTask.GetPpInstructionArgumentDatas(InstTmpl.InstructionArguments, InstDec, 256, false, out Index, out IP);
			if (ppInstructionArgumentDatas == null && IP != null)
			{
				ErrorMessage[1] = ResManager.GetString("MSG_AndInstruction") + " " + InstDec.Name + " ";
				ErrorMessage[2] = ResManager.GetString("MSG_HasArgumentNameMissMatch") + ". Index: " + Index.ToString() + ", Name: " + IP.Name;
				ErrorMessage[3] = ResManager.GetString("MSG_ImportNewInstructionDescriptionToCorrectTheProblem");
				MainClass.OutputLog(LogMessageSeverity.Error, "", ErrorMessage[0] + ErrorMessage[1] + ErrorMessage[2] + " " + ErrorMessage[3]);
			}
			return ppInstructionArgumentDatas;
		}

		/// <summary>
		/// Like the overload above, but a first failure triggers ImportMoveInstructionOnlyOnce and,
		/// if that reports true, a retry against the newly loaded description. The mismatch message
		/// is only built when a description is still available.
		/// </summary>
		private PpInstructionArgumentData[] GetPpInstructionArgumentDatas(RsInstructionTemplate InstTmpl, RsMoveInstructionDescription InstDec, LgTask CurLgTask)
		{
			ErrorMessage[1] = ResManager.GetString("MSG_AndInstruction") + ": " + InstDec.Name;
			ErrorMessage[2] = ResManager.GetString("MSG_NotHaveSameNumberOfArguments");
			// Do not verify arguments of type switch
			int Index;
			RsInstructionParameter IP;
			PpInstructionArgumentData[] ppInstructionArgumentDatas = LgTask.GetPpInstructionArgumentDatas(InstTmpl.InstructionArguments, InstDec, 256, false, out Index, out IP);
			if (ppInstructionArgumentDatas == null && CurLgTask.ImportMoveInstructionOnlyOnce(InstTmpl))
			{
				// The description is re-read after import. If it is still missing, InstDec becomes
				// null and the mismatch block below is skipped.
				InstDec = CurLgTask.GetRsMoveInstructionDescription(InstTmpl.Name);
				if (InstDec != null)
				{
					ppInstructionArgumentDatas = LgTask.GetPpInstructionArgumentDatas(InstTmpl.InstructionArguments, InstDec, 256, false, out Index, out IP);
				}
			}
			if (ppInstructionArgumentDatas == null && IP != null && InstDec != null)
			{
				ErrorMessage[1] = ResManager.GetString("MSG_AndInstruction") + " " + InstDec.Name + " ";
				ErrorMessage[2] = ResManager.GetString("MSG_HasArgumentNameMissMatch") + ". Index: " + Index.ToString() + ", Name: " + IP.Name;
				ErrorMessage[3] = ResManager.GetString("MSG_ImportNewInstructionDescriptionToCorrectTheProblem");
				MainClass.OutputLog(LogMessageSeverity.Error, "", ErrorMessage[0] + ErrorMessage[1] + ErrorMessage[2] + " " + ErrorMessage[3]);
			}
			return ppInstructionArgumentDatas;
		}

		/// <summary>
		/// Writes edited argument data back into a template by parameter name. Entries not marked
		/// Modified, or whose name the template lacks, are ignored.
		/// </summary>
		public static void UpdateRsInstructionTemplate(RsInstructionTemplate Template, PpInstructionArgumentData[] ArgumentDatas)
		{
			for (int Index = 0; Index < ArgumentDatas.Length; ++Index)
			{
				PpInstructionArgumentData ArgumentData = ArgumentDatas[Index];
				if (ArgumentData.Modified && Template.InstructionArguments.Contains(ArgumentData.ParameterName))
				{
					RsInstructionArgument InstructionArgument = Template.InstructionArguments[ArgumentData.ParameterName];
					// For a switch argument only its presence counts, so only Enabled is copied.
					// For other optional arguments both Enabled and Value are copied, and for
					// required ones only Value.
					if (ArgumentData.DataType.ToLower() == "switch")
					{
						InstructionArgument.Enabled = ArgumentData.Enabled;
					}
					else
					{
						if (ArgumentData.Optional)
						{
							InstructionArgument.Enabled = ArgumentData.Enabled;
							InstructionArgument.Value = ArgumentData.Value;
						}
						else
						{
							InstructionArgument.Value = ArgumentData.Value;
						}
					}
				}
			}
		}

		//
		// Private methods
		//

		private void pvSetRsProcessDefinitionToPrivate(RsTask Task, string DefinitionName)
		{
			// Writes Private = 1 only when the definition exists and is not private already. A
			// missing definition is silently skipped.
			LgTask lgTask = new LgTask(Task);
			RsProcessDefinition ProcessDefinition = lgTask.FindProcessDefinition(DefinitionName);
			if (ProcessDefinition != null)
			{
				if (!ObjAttributes.RsProcessDefinitionIsPrivate(ProcessDefinition))
				{
					ObjAttributes.WriteInt(ProcessDefinition, cKeyPrivate, 1);
				}
			}
		}

		/// <summary>
		/// Validates every instruction template of one definition's process template, importing
		/// missing move instructions first. On success it marks the template verified and then sets
		/// or removes the private flag. The ErrorMessage[1] texts below distinguish a missing
		/// definition from a missing template.
		/// </summary>
		private bool pvValidateInstructionArguments(RsTask Task, string DefinitionName, string TemplateName, bool SetToPrivate)
		{
			// The definition and template names are joined without a separator.
			ErrorMessage[0] = "ProcessTemplate: " + DefinitionName + TemplateName + " ";

			LgTask lgTask = new LgTask(Task);
			RsProcessDefinition ProcessDefinition = lgTask.FindProcessDefinition(DefinitionName);
			if (ProcessDefinition != null)
			{
				RsProcessTemplate ProcessTemplate = LgTask.GetRsProcessTemplate(ProcessDefinition, TemplateName);
				if (ProcessTemplate != null)
				{
					// Common template data from the settings decides the active motion type before
					// any template is checked.
					PpRsProcessTemplateCommonData commonProcessTemplateData = this.ArcProcessProperties.GetCommonProcessTemplateData(ProcessTemplate.Name);
					ProcessTemplate.ActiveMotionType = commonProcessTemplateData.ActiveMotionType;

					RsInstructionTemplate InstructionTemplate = ProcessTemplate.GetTemplate(MotionType.Joint);
					if (InstructionTemplate != null)
					{
						// The instruction is imported if absent, so pvValidateInstructionTemplate
						// can find its description.
						lgTask.ImportMoveInstructionIfNotPresent(InstructionTemplate, true);
						if (!pvValidateInstructionTemplate(Task, InstructionTemplate, commonProcessTemplateData))
						{
							return false;
						}
					}

					InstructionTemplate = ProcessTemplate.GetTemplate(MotionType.Linear);
					if (InstructionTemplate != null)
					{
						lgTask.ImportMoveInstructionIfNotPresent(InstructionTemplate, true);
						if (!pvValidateInstructionTemplate(Task, InstructionTemplate, commonProcessTemplateData))
						{
							return false;
						}
					}

					InstructionTemplate = ProcessTemplate.GetTemplate(MotionType.MultiMove);
					if (InstructionTemplate != null)
					{
						lgTask.ImportMoveInstructionIfNotPresent(InstructionTemplate, true);
						if (!pvValidateInstructionTemplate(Task, InstructionTemplate, commonProcessTemplateData))
						{
							return false;
						}
					}

					// Only reached when every existing motion template passed.
					ObjAttributes.WriteBool(ProcessTemplate, cKeyInstArgVerified, true);
					if (SetToPrivate)
					{
						ObjAttributes.WriteInt(ProcessDefinition, cKeyPrivate, 1);
					}
					else
					{
						ObjAttributes.Remove(ProcessDefinition, cKeyPrivate);
					}
					return true;
				}
				else
				{
					ErrorMessage[1] = "Template Not not present in the Station";
				}
			}
			else
			{
				ErrorMessage[1] = "Definition Not not present in the Station";
			}
			return false;
		}

		/// <summary>
		/// Checks and fills every argument of one instruction template, writing values back into
		/// both the argument data and the template. Returns false with ErrorMessage[1] set at the
		/// first argument that cannot be resolved or created.
		/// </summary>
		private bool pvValidateInstructionTemplate(RsTask Task, RsInstructionTemplate instTempl, PpRsProcessTemplateCommonData commonTemplateData)
		{
			LgTask lgTask = new LgTask(Task);
			RsMoveInstructionDescription MoveInstructionDescription = lgTask.GetRsMoveInstructionDescription(instTempl.Name);
			if (MoveInstructionDescription == null)
			{
				ErrorMessage[1] = ResManager.GetString("Instruction") + ": " + instTempl.Name;
				ErrorMessage[2] = ResManager.GetString("MSG_NotPresentInTheStation");
				return false;
			}
			PpInstructionArgumentData[] InstructionArgumentDatas = GetPpInstructionArgumentDatas(instTempl, MoveInstructionDescription, lgTask);
			if (InstructionArgumentDatas == null)
			{
				return false;
			}
			// Data created along the way is added to this task's program data.
			CreateGenericData createGenericData = new CreateGenericData(lgTask.Task);
			for (int Index = 0; Index < InstructionArgumentDatas.Length; ++Index)
			{
				PpInstructionArgumentData ArgumentData = InstructionArgumentDatas[Index];
				// Settings older than version 5.11 fill modifiable arguments from the first
				// generic data description of the same data type, enabling optional ones.
				if (this.ArcProcessProperties.VersionAsDouble < 5.11)
				{
					if (ArgumentData.ModifyEnabled && ArcProcessProperties.GenericDataDescriptions.ContainsDataType(ArgumentData.DataType))
					{
						PpGenericDataDescription Description = this.ArcProcessProperties.GenericDataDescriptions.CopyFirstGenericDataByDataType(ArgumentData.DataType);
						if (ArgumentData.Optional)
						{
							instTempl.InstructionArguments[ArgumentData.ArgumentIndex].Enabled = true;
							ArgumentData.Enabled = true;
						}
						ArgumentData.Value = Description.DataName;
						instTempl.InstructionArguments[ArgumentData.ArgumentIndex].Value = Description.DataName;
					}
				}

				// Values in the common template data override the argument by name, enabling
				// optional arguments. A switch only gets enabled, since it has no value to copy.
				if (commonTemplateData.ContainsInsructionArgument(instTempl.InstructionArguments[ArgumentData.ArgumentIndex].Name))
				{
					PpCommonInstructionArgument CommonInstructionArgument = commonTemplateData.GetInstructionArgument(instTempl.InstructionArguments[ArgumentData.ArgumentIndex].Name);
					if (ArgumentData.Optional)
					{
						instTempl.InstructionArguments[ArgumentData.ArgumentIndex].Enabled = true;
						ArgumentData.Enabled = true;
					}

					if (ArgumentData.DataType.ToLower() != "switch")
					{
						ArgumentData.Value = CommonInstructionArgument.Value;
						instTempl.InstructionArguments[ArgumentData.ArgumentIndex].Value = CommonInstructionArgument.Value;
					}
				}

				// Only enabled, user-modifiable arguments are checked. Switch and tooldata
				// arguments are never resolved or created here.
				if (ArgumentData.ModifyEnabled && ArgumentData.Enabled && ArgumentData.DataType != "switch" && ArgumentData.DataType != "tooldata")
				{
					// This branch covers an empty value whose base type is neither num nor string.
					// For those base types an empty value instead goes to the declaration checks
					// below.
					if (!(ArgumentData.Value.Length != 0 || ArgumentData.BaseDataType == "num" || ArgumentData.BaseDataType == "string"))
					{
						// Search order for a missing value: first existing task data of the type,
						// then the process's generic data descriptions, then the application's
						// default RAPID data, which is created in the task if needed.
						string DataName = lgTask.FindFirstDataByTypeName(ArgumentData.DataType, true, ArgumentData.IsDataReferenced);
						if (DataName != string.Empty)
						{
							instTempl.InstructionArguments[ArgumentData.ArgumentIndex].Value = DataName;
						}
						else
						{
							// The fallbacks are tried only for referenced (data-only) arguments.
							// Otherwise the missing data type is an error.
							if (ArgumentData.IsDataReferenced && ArcProcessProperties.GenericDataDescriptions.ContainsDataType(ArgumentData.DataType))
							{
								PpGenericDataDescription Description = this.ArcProcessProperties.GenericDataDescriptions.CopyFirstGenericDataByDataType(ArgumentData.DataType);
								instTempl.InstructionArguments[ArgumentData.ArgumentIndex].Value = Description.DataName;
							}
							else if (ArgumentData.IsDataReferenced && AppSettings.DefaultRapidData.GenericRapidDatas.ContainsDataType(ArgumentData.DataType))
							{
								// The description is a copy, and it must be created in the task
								// before its name is used.
								PpGenericDataDescription Description = AppSettings.DefaultRapidData.GenericRapidDatas.CopyFirstGenericDataByDataType(ArgumentData.DataType);
								if (createGenericData.CreateNew(Description, false))
								{
									instTempl.InstructionArguments[ArgumentData.ArgumentIndex].Value = Description.DataName;
								}
								else
								{
									ErrorMessage[1] = ResManager.GetString("ERRORMSG_MissingDataType") + ": " + ArgumentData.DataType;
									return false;
								}
							}
							else
							{
								ErrorMessage[1] = ResManager.GetString("ERRORMSG_VCIsMissingDataOfType") + ": " + ArgumentData.DataType;
								return false;
							}
						}
					}
					else
					{
						// Referenced arguments must name declared data. Missing data is created
						// with default contents, and for a num base type a literal such as "10" is
						// also accepted.
						if (ArgumentData.IsDataReferenced)
						{
							if (ArgumentData.BaseDataType == "num")
							{
								if (!((PpHelper.IsRapidNumValue(ArgumentData.Value) || lgTask.IsGenericDataPresent(ArgumentData.DataType, ArgumentData.Value, true, true)) || createGenericData.CreateNewDefaultData(ArgumentData.DataType, ArgumentData.Value)))
								{
									ErrorMessage[1] = ResManager.GetString("MSG_FailedToCreate") + ": " + ArgumentData.DataType + " " + ArgumentData.Value;
									return false;
								}
							}
							else
							{
								if (!(lgTask.IsGenericDataPresent(ArgumentData.DataType, ArgumentData.Value, true, true) || createGenericData.CreateNewDefaultData(ArgumentData.DataType, ArgumentData.Value)))
								{
									ErrorMessage[1] = "Failed to create: " + ArgumentData.DataType + " " + ArgumentData.Value;
									return false;
								}
							}
						}
						else if (ArgumentData.BaseDataType == "num")
						{
							// Arguments that are not referenced are never created. They must be a
							// num literal or already declared data, or the check fails with a "not
							// declared" message.
							if (!((PpHelper.IsRapidNumValue(ArgumentData.Value) || lgTask.IsGenericDataPresent(ArgumentData.DataType, ArgumentData.Value, true, false))))
							{
								ErrorMessage[1] = ArgumentData.DataType + " " + ArgumentData.Value + " " + ResManager.GetString("MSG_NotDeclaredInTheVC");
								return false;
							}
						}
						else
						{
							if (!(lgTask.IsGenericDataPresent(ArgumentData.DataType, ArgumentData.Value, true, false)))
							{
								ErrorMessage[1] = ArgumentData.DataType + " " + ArgumentData.Value + " " + ResManager.GetString("MSG_NotDeclaredInTheVC");
								return false;
							}
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Returns true for any data type except tooldata, wobjdata, jointtarget and robtarget.
		/// </summary>
		private bool IsGenericData(string DataType)
		{
			if ((!(DataType == "tooldata" || DataType == "wobjdata" || DataType == "jointtarget" || DataType == "robtarget")))
			{
				return true;
			}
			return false;
		}
	}
}
