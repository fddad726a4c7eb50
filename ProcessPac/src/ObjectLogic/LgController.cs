/*
 * Wraps a station controller and keeps its settings as attributes on the controller object; the
 * controller index selects this controller in every call to the shared MainClass.myVc helper. The
 * class also picks out tasks that drive a robot or arm. It builds a list of image folders: HOME
 * first, then a vcbin folder and tps folders read from the option registry XML under the system
 * path. GetVcImageFileDirectory and PathInVcImageFileDirectoryList see only the empty initial list
 * until UpdateVcImageFileDirectoryList runs.
 */
using System;
using System.IO;
using System.Xml;

using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;

using ABB.Robotics.Controllers;

using RsController = ABB.Robotics.RobotStudio.Stations.RsController;
using RsVC = ABB.Robotics.Controllers.Controller;

using ProcessPac.WELSAVO;
using ProcessPac.ppSupport;

namespace ProcessPac.ObjectLogic
{
	public class LgController
	{
		const string cKeyControllerIndex = "ppKeyControllerIndex";
		const string cKeyRealControllerMode = "ppKeyRealControllerMode";
		const string cKeyUpdateSyncRefOnly = "ppKeyUpdateSyncRefOnly";

		public RsIrc5Controller Controller;
		/// <summary>
		/// UpdateVcImageFileDirectoryList replaces this list with a new one rather than clearing
		/// it, so references taken earlier keep the old entries.
		/// </summary>
		public PpVcImageFileDirectoryList VcImageFileDirectoryList = new PpVcImageFileDirectoryList();

		public LgController(RsIrc5Controller Controller)
		{
			this.Controller = Controller;
		}

		/// <summary>
		/// Writes the index onto the controller object as a side effect, overwriting any value
		/// stored there before.
		/// </summary>
		public LgController(int ControllerIndex, RsIrc5Controller Controller)
		{
			this.Controller = Controller;
			this.ControllerIndex = ControllerIndex;
		}

		/// <summary>
		/// Stored on the controller object rather than in this wrapper, so every wrapper around the
		/// same controller sees the same index.
		/// </summary>
		public int ControllerIndex
		{
			get
			{
				return ObjAttributes.ReadInt(Controller, cKeyControllerIndex, 0);
			}
			set
			{
				ObjAttributes.WriteInt(Controller, cKeyControllerIndex, value);
			}
		}

		public bool RealControllerMode
		{
			get
			{
				return ObjAttributes.ReadBool(Controller, cKeyRealControllerMode, false);
			}
			set
			{
				ObjAttributes.WriteBool(Controller, cKeyRealControllerMode, value);
			}
		}

		public bool UpdateSyncRefOnly
		{
			get
			{
				return ObjAttributes.ReadBool(Controller, cKeyUpdateSyncRefOnly, false);
			}
			set
			{
				ObjAttributes.WriteBool(Controller, cKeyUpdateSyncRefOnly, value);
			}
		}


		public string BaseDirectory
		{
			get
			{
				// Normalised to an absolute path; a relative SystemPath is resolved against the
				// process's current directory.
				return Path.GetFullPath(Controller.SystemPath);
			}
		}

		public string RobotWarePath
		{
			get
			{
				return MainClass.myVc.RsVirtControllers.FindRsControllerInfo(ControllerIndex).RobotWarePath;
			}
		}

		public string ShortName()
		{
			string TempString;
			string[] StrList;
	
			TempString = Controller.SystemPath;
			// Splits on both slash kinds and keeps the last piece, e.g. "Systems/Cell1" gives
			// "Cell1", while a path ending in a separator gives an empty string.
			StrList = TempString.Split("/\\".ToCharArray());

			return StrList[StrList.Length-1];
		}

		/// <summary>
		/// The value accessors below only forward to myVc, putting this controller's index in front
		/// of the task, module and variable names.
		/// </summary>
		public bool GetNumValue(string TaskNAme, string ModuleName, string VarName, out double Value)
		{
			return MainClass.myVc.GetNumValue(ControllerIndex, TaskNAme, ModuleName, VarName, out Value);
		}

		public void SetNumValue(string TaskNAme, string ModuleName, string VarName, double Value)
		{
			MainClass.myVc.SetNumValue(ControllerIndex, TaskNAme, ModuleName, VarName, Value);
		}

		public bool HasObj(string TaskName, string ModuleName, string VarName)
		{
			return MainClass.myVc.HasObj(ControllerIndex, TaskName, ModuleName, VarName);
		}

		public bool GetBoolValue(string TaskNAme, string ModuleName, string VarName, out bool Value)
		{
			return MainClass.myVc.GetBoolValue(ControllerIndex, TaskNAme, ModuleName, VarName, out Value);
		}

		public void SetBoolValue(string TaskNAme, string ModuleName, string VarName, bool Value)
		{
			MainClass.myVc.SetBoolValue(ControllerIndex, TaskNAme, ModuleName, VarName, Value);
		}

		public void SetArrayBoolValue(string TaskName, string ModuleName, string VarName, int Index, bool Value)
		{
			MainClass.myVc.SetArrayBoolValue(ControllerIndex, TaskName, ModuleName, VarName, Index, Value);

		}

		public bool HasRobots
		{
			get
			{
				RsMechanicalUnit[] MechUnits;
				RsTask CurTask;

				// Returns true as soon as any task has at least one mechanical unit, and false
				// when there are no tasks.
				for (int i = 0; i < Controller.Tasks.Count; i++)
				{
					for (int n = 0; n < Controller.Tasks.Count; n++)
					{
						CurTask = Controller.Tasks[n];
						MechUnits = RsIrc5Controller.FindMechanicalUnitsByTask(CurTask);
						if (MechUnits.Length > 0)
						{
							return true;
						}
					}
				}

				return false;
			}

		}

		/// <summary>
		/// One entry per task whose mechanism is a robot, or that has a robot or arm unit. Count
		/// numbers the returned entries while i keeps the task position: with tasks 0, 1 and 2,
		/// where task 1 has no units, the entries are (0, task 0) and (1, task 2).
		/// </summary>
		public PpRsTaskInfoList GetAllMotionTasks()
		{
			PpRsTaskInfo NewItem;
			PpRsTaskInfoList Items = new PpRsTaskInfoList();
			RsTask CurTask;
			RsMechanicalUnit[] MechUnits;
			int Count = 0;


			int CtrlIndex = ControllerIndex;
			for (int i = 0; i < Controller.Tasks.Count; i++)
			{
				CurTask = Controller.Tasks[i];

				MechUnits = RsIrc5Controller.FindMechanicalUnitsByTask(CurTask);
				if (MechUnits.Length > 0)
				{
					if (CurTask.Mechanism.MechanismType == MechanismType.Robot)
					{
						NewItem = new PpRsTaskInfo(CurTask, Count, CtrlIndex, i, MechanismType.Robot);
						Count++;
						Items.Add(NewItem);
					}
					else
					{
						for (int n = 0; n < MechUnits.Length; n++)
						{
							if (MechUnits[n].MechanicalUnitType == MechanicalUnitType.Robot ||
								MechUnits[n].MechanicalUnitType == MechanicalUnitType.Arm)
							{
								NewItem = new PpRsTaskInfo(CurTask, Count, CtrlIndex, i, MechanismType.Robot);
								Count++;
								Items.Add(NewItem);
								// Stopping at the first robot or arm unit lists a task with
								// several such units only once.
								break;
							}
						}
					}

				}
			}

			return Items;
		}


		public void UpdateVcImageFileDirectoryList()
		{
			string FileName;
		
			VcImageFileDirectoryList = new PpVcImageFileDirectoryList();
			VcImageFileDirectoryList.Add(new PpVcImageFileDirectory("HOME", Path.Combine(BaseDirectory, "HOME"), true));
			FileName = Path.Combine(BaseDirectory, @"INTERNAL\option_registry.xml");
			// Registry entries are appended after HOME; if the file cannot be read, only HOME
			// remains and a warning is logged.
			pvUpdateTpuImagePaths(FileName);
			
		}
		
		public PpVcImageFileDirectory GetVcImageFileDirectory(string Name)
		{
			// Case-insensitive match on Name that returns the first hit; several entries can be
			// named tps, so only the first of them is reachable here.
			for (int I = 0; I < VcImageFileDirectoryList.Count; I++)
			{
				if (Name.ToUpper() == VcImageFileDirectoryList[I].Name.ToUpper())
				{
					return VcImageFileDirectoryList[I];
				}
			}
			return null;
		}

		public bool PathInVcImageFileDirectoryList(string SourcePath)
		{
			for (int I = 0; I < VcImageFileDirectoryList.Count; I++)
			{
				// Compares whole path strings ignoring case, without normalising, so a trailing
				// separator or mixed slashes make otherwise equal paths differ.
				if (SourcePath.ToLower() == VcImageFileDirectoryList[I].Path.ToLower())
				{
					return true;
				}
			}
			return false;
		}

		public string GetRobotTypeName(string RobotName)
		{
			PpRsControllerInfo CtrlInfo;

			CtrlInfo = MainClass.myVc.RsVirtControllers.FindRsControllerInfo(ControllerIndex);
			if (CtrlInfo != null)
			{
				return CtrlInfo.GetRobotTypeName(RobotName);
			}
			else
				return string.Empty;
		}

		private void pvUpdateTpuImagePaths(string FileName)
		{
			TextReader SR = null;
			try
			{
				string TpuDir = "";
				
				SR = new StreamReader(FileName);
				XmlTextReader XMLR = new XmlTextReader(SR);
				// With no resolver, external references in the registry file are not loaded.
				XMLR.XmlResolver = null;
				XMLR.Read();
				while (XMLR.Read())
				{
					XMLR.MoveToContent();
					if (XMLR.NodeType == XmlNodeType.Element && XMLR.Name == "entry")
					{
						// Split on '/'; a missing path attribute makes GetAttribute return null,
						// the split throws, and the catch ends the reading with a warning.
						string[] Path = XMLR.GetAttribute("path").Split(System.IO.Path.AltDirectorySeparatorChar);

						// Only the first entry that contains a segment starting with robotware_
						// produces vcbin: the path up to and including that segment, plus vcbin,
						// e.g. "a/RobotWare_6/b" gives "a\RobotWare_6\vcbin" on Windows.
						if ((TpuDir == "") && (Path.Length > 0))
						{
							for (int n = 0; n < Path.Length; n++)
							{
								if (Path[n].ToLower().StartsWith("robotware_"))
								{
									TpuDir = Path[0];
									for (int k = 1; k <= n; k++)
									{
										TpuDir = TpuDir + System.IO.Path.DirectorySeparatorChar + Path[k];
									}
									TpuDir = TpuDir + System.IO.Path.DirectorySeparatorChar + "vcbin";
									VcImageFileDirectoryList.Add(new PpVcImageFileDirectory("vcbin", TpuDir, true));
									break;
								}
							}

						}


						string CurPath = "";
						bool ShowPath = true;
						if (Path.Length > 0)
						{
							CurPath = Path[0];
							for (int k = 1; k < Path.Length; k++)
							{
								// A gtpusdk or ArcBase segment anywhere after the first one still
								// adds the folder, but with ShowInList false.
								if (Path[k] == "gtpusdk") ShowPath = false;
								if (Path[k] == "ArcBase") ShowPath = false;
								CurPath = CurPath + System.IO.Path.DirectorySeparatorChar + Path[k];
							}

							if (CurPath.Length > 0)
							{
								CurPath = CurPath + System.IO.Path.DirectorySeparatorChar + "tps";
								if (pvDirHasImageFiles(CurPath))
								{
									VcImageFileDirectoryList.Add(new PpVcImageFileDirectory("tps", CurPath, ShowPath));
								}
							}
						}
					}
				}

				SR.Close();
			}
			catch (Exception Ex)
			{
				// Closing here releases the file when reading fails partway; entries added before
				// the failure stay in the list.
				if (SR != null)
					SR.Close();
				MainClass.OutputLog(LogMessageSeverity.Warning, "pvUpdateTpuImagePaths: ", Ex.Message);
			}
            
		}

		private bool pvDirHasImageFiles(string DirName)
		{
			string[] Files;
			string Ext;

			// Any failure, such as a missing folder, is logged and treated as having no images.
			try
			{
				bool retval = false;
				Files = Directory.GetFiles(DirName, "*.*");
				for (int i = 0; i < Files.Length; i++)
				{
					Ext = Path.GetExtension(Files[i]);
					// Extensions are matched ignoring case, so ".GIF" counts; the loop goes on
					// after a hit, but the result stays true.
					if (Ext.ToLower() == ".gif") retval = true;
					if (Ext.ToLower() == ".jpg") retval = true;
					if (Ext.ToLower() == ".bmp") retval = true;
				}
				return retval;
			}
			catch(Exception Ex) 
			{
				MainClass.OutputLog("Exception occured: ", Ex.Message);
			}
			return false;

		}


	}


}
