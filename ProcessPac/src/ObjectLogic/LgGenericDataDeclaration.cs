/*
 * Wraps one RobotStudio generic data declaration with an LgTask for its task, and creates,
 * updates, reads and synchronizes it to the controller. The target module is kept as an integer
 * attribute on the declaration: 1 for the defined module, 2 for the program module, 3 for the
 * process data module and 4 for the calibration data module. Declarations without that attribute
 * fall back to older boolean attributes and the registered default for their data type. Creation
 * and Update turn setting 3 or 4 into the task's process or calibration data module name, or the
 * global default when the task has none. SyncDataToVc then pushes the declaration by module and
 * name.
 */
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac.OtherForms;
using ProcessPac.ppSupport;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ProcessPac.ObjectLogic
{
	internal class LgGenericDataDeclaration : IHasSyncToModuleSetting
	{
		public enum eSyncToModuleSetting
		{
			DefinedModule = 1,
			ProgramModule,
			ProcDataModule,
			CalibDataModule
		}

		/// <summary>
		/// Attribute key for the integer sync setting; a missing value reads back as -1, which
		/// sends the getters to the boolean fallbacks.
		/// </summary>
		private const string cKeySyncToModuleSetting = "ppKeySyncToModuleSetting";

		private const string cKeySyncToProgramModule = "ppKeySyncToProgramModule";

		private const string cKeySyncToProcDataModule = "ppKeySyncToProcDataModule";

		/// <summary>
		/// The wrapped declaration; the description constructor leaves it null when the name is
		/// rejected or creation throws, so it must be checked before use.
		/// </summary>
		public RsGenericDataDeclaration GenericDataDeclaration;

		private LgTask _LgTask;

		public LgGenericDataDeclaration()
		{
		}

		/// <summary>
		/// Wraps an existing declaration; its Parent is cast to RsTask, so a parent of another type
		/// throws InvalidCastException.
		/// </summary>
		public LgGenericDataDeclaration(RsGenericDataDeclaration GenericDataDeclaration)
		{
			this.GenericDataDeclaration = GenericDataDeclaration;
			_LgTask = new LgTask((RsTask)GenericDataDeclaration.Parent);
		}

		public LgGenericDataDeclaration(RsTask Task, PpGenericDataDescription DataDescription, string ModuleName, bool ShowUserMessage)
		{
			_LgTask = new LgTask(Task);
			if (pvCreateNewDataInstance(DataDescription))
			{
				_LgTask.Task.DataDeclarations.Add(GenericDataDeclaration);
				string moduleName = ModuleName;
				if (ModuleName == string.Empty)
				{
					moduleName = "Module1";
				}
				// SyncToModuleSetting writes an attribute on GenericDataDeclaration, which
				// pvCreateNewDataInstance has already assigned; the checks run in precedence
				// order, so a description with both program and process flags set is stored as 2
				// and keeps the given module name.
				if (DataDescription.SyncToProgramModule)
				{
					SyncToModuleSetting = 2;
				}
				else if (DataDescription.SyncToProcDataModule)
				{
					SyncToModuleSetting = 3;
					moduleName = _LgTask.VcProcDataModuleName;
					if (moduleName == string.Empty)
					{
						moduleName = AppSettings.Global.VcSettings.DefaultProcDataModuleName;
					}
				}
				else if (DataDescription.SyncToModuleSetting == 4)
				{
					SyncToModuleSetting = 4;
					moduleName = _LgTask.VcCalibDataModuleName;
					if (moduleName == string.Empty)
					{
						moduleName = AppSettings.Global.VcSettings.DefaultCalibDataModuleName;
					}
				}
				else
				{
					SyncToModuleSetting = 1;
				}
				GenericDataDeclaration.ModuleName = moduleName;
				string text = DataDescription.DataName;
				// Only the log text shows arrays with braces, e.g. name data1 with ArrayLength 5
				// is logged as data1{5}.
				if (DataDescription.ArrayLength > 0)
				{
					text = DataDescription.DataName + "{" + DataDescription.ArrayLength.ToString() + "}";
				}
				if (DataDescription.Expression != string.Empty)
				{
					MainClass.OutputLog(LogMessageSeverity.Information, _LgTask.Task.Name, ResManager.GetString("OUTPUT_CreatedData") + ": " + GenericDataDeclaration.ModuleName + " " + GenericDataDeclaration.StorageType.ToString() + "  " + GenericDataDeclaration.DataType + "  " + text + " := " + GenericDataDeclaration.InitialExpression + ";");
				}
				else
				{
					MainClass.OutputLog(LogMessageSeverity.Information, _LgTask.Task.Name, ResManager.GetString("OUTPUT_CreatedData") + ": " + GenericDataDeclaration.ModuleName + " " + GenericDataDeclaration.StorageType.ToString() + "  " + GenericDataDeclaration.DataType + "  " + text + ";");
				}
			}
			else
			{
				// Clears any partly built declaration so that failure shows as a null
				// GenericDataDeclaration.
				GenericDataDeclaration = null;
				if (ShowUserMessage)
				{
					UserMessage userMessage = new UserMessage(DataDescription.DataName, UserMessage.eType.InvalidRapidName);
				}
			}
		}

		public LgGenericDataDeclaration(RsTask Task, string DataType, string DataName)
		{
			_LgTask = new LgTask(Task);
			GenericDataDeclaration = _LgTask.FindGenericDataByTypeAndName(DataType, DataName);
		}

		public bool SyncToProgramModule
		{
			get
			{
				bool flag = false;
				PpGenericDataDescription ppGenericDataDescription = AppSettings.DefaultRapidData.GenericRapidDatas.CopyFirstGenericDataByDataType(GenericDataDeclaration.DataType);
				if (ppGenericDataDescription != null)
				{
					flag = ppGenericDataDescription.SyncToProgramModule;
				}
				// The integer setting always wins over the boolean attribute, e.g. a stored 3
				// makes this false even when the old program flag is true.
				int num = ObjAttributes.ReadInt(GenericDataDeclaration, "ppKeySyncToModuleSetting", -1);
				if (num == -1)
				{
					return ObjAttributes.ReadBool(GenericDataDeclaration, "ppKeySyncToProgramModule", flag);
				}
				return num == 2;
			}
		}

		public bool SyncToProcDataModule
		{
			get
			{
				bool flag = false;
				PpGenericDataDescription ppGenericDataDescription = AppSettings.DefaultRapidData.GenericRapidDatas.CopyFirstGenericDataByDataType(GenericDataDeclaration.DataType);
				if (ppGenericDataDescription != null)
				{
					flag = ppGenericDataDescription.SyncToProcDataModule;
				}
				int num = ObjAttributes.ReadInt(GenericDataDeclaration, "ppKeySyncToModuleSetting", -1);
				if (num == -1)
				{
					return ObjAttributes.ReadBool(GenericDataDeclaration, "ppKeySyncToProcDataModule", flag);
				}
				return num == 3;
			}
		}

		public bool IsProgramManagerData
		{
			get
			{
				PpGenericDataDescription ppGenericDataDescription = AppSettings.DefaultRapidData.GenericRapidDatas.CopyFirstGenericDataByDataType(GenericDataDeclaration.DataType);
				if (ppGenericDataDescription == null)
				{
					return false;
				}
				return ppGenericDataDescription.IsProgramManagerData;
			}
		}

		public void Update(PpGenericDataDescription DataDescription)
		{
			Update(DataDescription, DataDescription.ModuleName);
		}

		public void Update(PpGenericDataDescription DataDescription, string ModuleName)
		{
			// A rename happens only when the name differs and is valid in task scope; an invalid
			// new name is ignored silently and the old name stays.
			if (DataDescription.DataName != GenericDataDeclaration.Name && _LgTask.Task.IsValidRapidNameInTaskScope(DataDescription.DataName))
			{
				GenericDataDeclaration.Name = DataDescription.DataName;
			}
			// An empty expression leaves the current initial expression unchanged, so Update
			// cannot clear it.
			if (DataDescription.Expression != string.Empty)
			{
				GenericDataDeclaration.InitialExpression = DataDescription.Expression;
			}
			string moduleName = ModuleName;
			if (ModuleName == string.Empty)
			{
				moduleName = "Module1";
			}
			SyncToModuleSetting = DataDescription.SyncToModuleSetting;
			// The switch reads back the setting just written; settings 1 and 2 keep the passed
			// name or Module1, while e.g. setting 3 on a task with no process data module name
			// uses the global default process data module name.
			switch (SyncToModuleSetting)
			{
			case 3:
				moduleName = _LgTask.VcProcDataModuleName;
				if (moduleName == string.Empty)
				{
					moduleName = AppSettings.Global.VcSettings.DefaultProcDataModuleName;
				}
				break;
			case 4:
				moduleName = _LgTask.VcCalibDataModuleName;
				if (moduleName == string.Empty)
				{
					moduleName = AppSettings.Global.VcSettings.DefaultCalibDataModuleName;
				}
				break;
			}
			GenericDataDeclaration.ModuleName = moduleName;
			GenericDataDeclaration.StorageType = (RapidStorageType)DataDescription.RapidStorageType;
		}

		public void SyncDataToVc()
		{
			if (GenericDataDeclaration != null)
			{
				// This explicit cast sits outside the try, so a task parent of another type than
				// RsIrc5Controller throws InvalidCastException to the caller.
				_ = (RsIrc5Controller)_LgTask.Task.Parent;
				try
				{
					GenericDataDeclaration.Synchronize = true;
					List<SyncLogMessage> list = new List<SyncLogMessage>();
					_LgTask.Task.SyncData(GenericDataDeclaration.ModuleName + "/" + GenericDataDeclaration.Name, SyncDirection.ToController, list);
					MainClass.CreateSyncToVcLogMessage(_LgTask.Task.Name + ": " + GenericDataDeclaration.ModuleName, list, false);
					return;
				}
				catch (Exception ex)
				{
					MainClass.OutputLog(LogMessageSeverity.Error, _LgTask.Task.Name + ": " + GenericDataDeclaration.ModuleName, ResManager.GetString("Menu_Synchronize_To_VC") + " Failed: " + ex.ToString());
					return;
				}
				finally
				{
					// The finally block writes this log line after success and failure alike.
					MainClass.OutputLog("SyncDataToVc", "Not able to ReleaseMastership Path: " + GenericDataDeclaration.Name);
				}
			}
		}

		/// <summary>
		/// Returns whether GenericDataDeclaration was built; an invalid name returns false without
		/// logging, while an exception is logged and also returns false, possibly after
		/// GenericDataDeclaration was already assigned.
		/// </summary>
		private bool pvCreateNewDataInstance(PpGenericDataDescription DataDescription)
		{
			if (!_LgTask.Task.IsValidRapidNameInTaskScope(DataDescription.DataName))
			{
				return false;
			}
			try
			{
				if (DataDescription.ArrayLength > 0)
				{
					GenericDataDeclaration = new RsGenericDataDeclaration(DataDescription.DataName, DataDescription.DataType, new int[1] { DataDescription.ArrayLength });
				}
				else
				{
					GenericDataDeclaration = new RsGenericDataDeclaration(DataDescription.DataName, DataDescription.DataType);
				}
				if (DataDescription.Expression != string.Empty)
				{
					GenericDataDeclaration.InitialExpression = DataDescription.Expression;
				}
				GenericDataDeclaration.StorageType = (RapidStorageType)DataDescription.RapidStorageType;
				GenericDataDeclaration.Synchronize = true;
				return true;
			}
			catch (Exception ex)
			{
				MainClass.OutputLog(LogMessageSeverity.Error, "Create GenericDataDeclaration: ", ex.Message);
				return false;
			}
		}

		/// <summary>
		/// The stored integer is returned as is, without a range check; without it the value is
		/// derived from the older flags as 2 for program, else 3 for process data, else 1, so 4 is
		/// only ever stored, never derived.
		/// </summary>
		public int SyncToModuleSetting
		{
			get
			{
				int num = ObjAttributes.ReadInt(GenericDataDeclaration, "ppKeySyncToModuleSetting", -1);
				if (num != -1)
				{
					return num;
				}
				if (AppSettings.DefaultRapidData.GenericRapidDatas.CopyFirstGenericDataByDataType(GenericDataDeclaration.DataType) != null)
				{
					if (SyncToProgramModule)
					{
						return 2;
					}
					if (SyncToProcDataModule)
					{
						return 3;
					}
					return 1;
				}
				return 1;
			}
			set
			{
				ObjAttributes.WriteInt(GenericDataDeclaration, "ppKeySyncToModuleSetting", value);
			}
		}
	}
}
