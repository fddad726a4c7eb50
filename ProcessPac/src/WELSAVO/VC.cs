/*
 * Connects the RobotStudio station's IRC5 controllers to the running virtual controllers found by
 * a network scan, then reads and writes RAPID programs, modules, data and configuration on those
 * virtual controllers. InitScanner has to run first: it fills RsVirtControllers.List, and every
 * other method finds its controller there by list index, base directory or station controller.
 * Most methods that change a controller follow the same steps: find the controller info, check
 * InReadyMode, force Auto mode, then act. Mastership is requested only for the write itself, and
 * only when it is not already held. The generic-data methods scan the readable modules of a task
 * for symbols and pass filled PpGenericDataDescription copies to CreateGenericData. Dispose
 * unhooks the disconnect relay and releases the controller list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ABB.Robotics;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.MotionDomain;
using ABB.Robotics.Controllers.RapidDomain;
using ABB.Robotics.Controllers.ConfigurationDomain;
using ABB.Robotics.Controllers.Discovery;
using ABB.Robotics.RobotStudio.Environment;
using ProcessPac.ObjectLogic;
using ProcessPac.ppSupport;
using ProcessPac.GenericData;

namespace ProcessPac.WELSAVO
{
	/// <summary>
	/// Holds the station-to-virtual-controller mapping in RsVirtControllers and a scanner that is
	/// created on first use. A controller disconnect reported by the list is passed on through
	/// ControllerDisconnected. Dispose must be called to detach that relay and release the list.
	/// </summary>
	public class VC : IDisposable
	{
		/// <summary>
		/// Has the same shape as the list's own handler, but subscribers of this class always
		/// receive a null sender, because RsVirtControllerList_ControllerDisconnected passes null.
		/// </summary>
		public delegate void VCEventHandler(Object r, EventArgs e);
		/// <summary>
		/// Raised only by RsVirtControllerList_ControllerDisconnected, and only while the
		/// constructor's subscription to the list is in place. Dispose removes that subscription.
		/// </summary>
		public event VCEventHandler ControllerDisconnected;

		/// <summary>
		/// Stays null until the first InitScanner call, which creates it and reuses it on every
		/// later call. Dispose sets it back to null.
		/// </summary>
		private NetworkScanner scanner;
		/// <summary>
		/// Created in the constructor and set to null by Dispose. Every method apart from Dispose
		/// and ResetControls uses it without a null check, so those methods need to be called
		/// between construction and Dispose.
		/// </summary>
		public PpRsVirtControllers RsVirtControllers;

		public VC()
		{
			RsVirtControllers = new PpRsVirtControllers();
			// The list's disconnect event is routed to a private relay, so callers only need to
			// subscribe to this class and not to the list.
			RsVirtControllers.ControllerDisconnected += new PpRsVirtControllers.VCEventHandler(RsVirtControllerList_ControllerDisconnected);

		}
		/// <summary>
		/// This can be called more than once. After the first call RsVirtControllers is null, so
		/// later calls only clear the fields.
		/// </summary>
		public void Dispose()
		{
			if (RsVirtControllers != null)
			{
				// The new delegate instance removes the handler added in the constructor, because
				// delegates compare equal when their target and method are the same.
				RsVirtControllers.ControllerDisconnected -= new PpRsVirtControllers.VCEventHandler(RsVirtControllerList_ControllerDisconnected);
			}
			// The handler is detached before ResetControls and the list's own Dispose, so no
			// disconnect event reaches this instance while it tears down.
			ResetControls();
			if (RsVirtControllers != null)
			{
				// The list is disposed only after its events have been deactivated by
				// ResetControls.
				RsVirtControllers.Dispose();
			}
			RsVirtControllers = null;
			scanner = null;
		}
		public void ResetControls()
		{
			// When called after Dispose the field is null, so this does nothing and does not
			// throw.
			if (RsVirtControllers != null) { RsVirtControllers.DeactivateVirtControllerEvents(); }
		}
		/// <summary>
		/// This rebuilds the mapping between station controllers and live virtual controllers. It
		/// returns false on any error, on an empty scan, or when a matched controller is not ready.
		/// The List is appended to and is not cleared here, so calling this again adds entries
		/// again.
		/// </summary>
		public bool InitScanner()
		{
			// Any handlers left from an earlier call are removed here. They are added again at the
			// end only if the rebuild succeeds.
			RsVirtControllers.DeactivateVirtControllerEvents();

			// This is a direct cast and it sits outside the try block. If the active project is
			// not a Station, the InvalidCastException goes straight to the caller and no log entry
			// is written.
			Station station = (Station)Project.ActiveProject;
			int x = 0;
			// Only station controllers that have at least one task are listed. x counts the
			// accepted entries, so the list index and the station index i can differ once a
			// controller is skipped.
			for (int i = 0; i < station.Irc5Controllers.Count; i++)
			{
				// Each entry records both its position x in the list and its station index i. For
				// example, if station controller 0 has no tasks and controller 1 has two,
				// controller 1 is listed at position 0 with station index 1.
				PpRsControllerInfo cI = new PpRsControllerInfo(new LgController(i, station.Irc5Controllers[i]), x, i);
				if(cI.TaskInfoList.Count > 0)
				{
					RsVirtControllers.List.Add(cI);
					x++;
				}
				
			}
			
			bool res = true;
			try
			{

				// The scanner is created lazily, so the first call pays the construction cost and
				// later calls reuse it.
				if (scanner == null)
				{
					scanner = new NetworkScanner();
				}
				// The scanner is created once and reused. Each call rescans and considers only
				// virtual controllers.
				scanner.Scan();
				// Only virtual controllers are returned, so a real controller on the network is
				// never matched to a station controller.
				ControllerInfo[] controllers = scanner.GetControllers(NetworkScannerSearchCriterias.Virtual);
				if( controllers.Length > 0)
				{
					for (int i = 0; i < controllers.Length; i++)
					{
						// A scanned controller is used only if its base directory matches a
						// controller already listed from the station.
						if( (controllers[i] != null) && 
							(controllers[i].BaseDirectory != null) && 
							(RsVirtControllers.ContainsRsController(controllers[i].BaseDirectory.FullName)) )
						{
							// Looks up the same entry that ContainsRsController has just
							// confirmed, using the scanned controller's full base directory path
							// as the key.
							PpRsControllerInfo cInfo = RsVirtControllers.FindRsControllerInfo(controllers[i].BaseDirectory.FullName);
							// Creates a live Controller object from the scan result. The object is
							// attached to the entry only after the ready check below passes.
							Controller cont = ControllerFactory.CreateFrom(controllers[i]);
							// The first matched controller that is not connected and in Auto run
							// level stops the scan and makes the call fail. Controllers that were
							// already attached stay attached, but the events are then deactivated
							// below.
							if( IsControllerInReadyMode(cont))
							{
								// Attaches the live controller to the station controller's entry.
								// From then on, lookups by index or base directory can return it.
								cInfo.VirtControllerAdd(cont);
							}
							else
							{
								res = false;
								break;
							}
						}
					}
				}
				else
				{
					// An empty scan counts as a failure even when the station has controllers.
					res = false;
				}
			}
			catch (Exception err)
			{
				// Catches errors from scanning, matching and attaching. The list entries already
				// added in this call stay in the list, but res becomes false, so the events are
				// reset below.
				MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_InitAWPP") + " " + err.Data.ToString(), err.ToString());
				res = false;
			}
			// Events are activated only when something was listed and every step succeeded. In all
			// other cases the handlers are removed again. A non-short-circuit & is used, so both
			// sides are always evaluated.
			if ((RsVirtControllers.List.Count > 0) & (res) )
			{
				RsVirtControllers.ActivateVirtControllerEvents();
			}
			else
			{
				ResetControls();
			}
			// A true result means the scan found virtual controllers and every matched one was
			// ready. A station controller that no scanned controller matched does not make the
			// result false.
			return res;
			
		}

        /// <summary>
        /// The table name is read from the PROC configuration domain at the fixed path
        /// LASER_EQUIP_SETTING / Laser_Setting_1 / sActiveLsCuttingTable.
        /// </summary>
        public string GetActiveTable(int ControllerIndex)
        {
            // GetVirtController finds the controller by list index. Nothing in this method catches
            // errors, so a missing controller or an unreadable configuration path reaches the
            // caller as an exception.
            ConfigurationDatabase cdb = RsVirtControllers.GetVirtController(ControllerIndex).Configuration;
            string[] cDomainPath = { "PROC", "LASER_EQUIP_SETTING", "Laser_Setting_1", "sActiveLsCuttingTable" };
            return cdb.Read(cDomainPath);
        }
        /// <summary>
        /// Unlike the RAPID data setters, this method does not check the ready state or force Auto
        /// mode. It always requests mastership, even when mastership is already held.
        /// </summary>
        public void SetActiveTable(int ControllerIndex, string strActiveTable)
        {
            Controller cont = RsVirtControllers.GetVirtController(ControllerIndex);
            ConfigurationDatabase cdb = cont.Configuration;
            // Configuration writes need mastership. It is held only for the duration of the write.
            using (Mastership.Request(cont))
            {
                string[] cDomainPath = { "PROC", "LASER_EQUIP_SETTING", "Laser_Setting_1", "sActiveLsCuttingTable" };
                cdb.Write(strActiveTable, cDomainPath);
            }
        }

        /// <summary>
        /// A controller counts as ready only if it is non-null, connected and at run level Auto.
        /// Any exception while checking is logged and treated as not ready.
        /// </summary>
        public static bool IsControllerInReadyMode(Controller Cont)
		{
			// res becomes true only after all three checks pass. If any property read throws, res
			// is still false.
			bool res = false;
			try
			{
				if (Cont == null)
				{
					return false;
				}
				if (!Cont.Connected)
				{
					return false;
				}
				if (Cont.RunLevel != Level.Auto)
				{
					return false;
				}
				res = true;

			}
			catch (Exception err)
			{
				// Uses the log overload that takes no severity, unlike most other error paths in
				// this class.
				MainClass.OutputLog("Init IsControllerInReadyMode " + err.Data.ToString(), err.ToString());
			}
			return res;
		}

        /// <summary>
        /// Each controller goes through these steps in order: ready, panel attach, stop execution,
        /// then switch to Auto. The first failing step returns false at once, and the remaining
        /// controllers are not processed. A failed info read only warns and continues.
        /// </summary>
        public bool UpdateControllerInfo()
		{
			// res is set to false only by an exception. An exception in one controller is logged
			// and the loop moves on to the next controller, while a step that returns false ends
			// the method at once.
			bool res = true;
			// An empty list returns false, so the caller can tell that InitScanner matched no
			// controller.
			if (RsVirtControllers.List.Count == 0)
			{
				return false;
			}
			for (int i = 0; i < RsVirtControllers.List.Count; i++)
			{
				try
				{
					PpRsControllerInfo cInfo = RsVirtControllers.List[i];

					if (!cInfo.InReadyMode())
					{
						// A modal message box blocks the UI until the user confirms it, and then
						// the method returns false without looking at the remaining controllers.
						System.Windows.Forms.MessageBox.Show(cInfo.ShortName + ": " + ResManager.GetString("MSG_UnableToConnectToVirtualController") + "\r\n" + ResManager.GetString("MSG_RestartRobotStudio"), InterfaceHelper.TextApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
						return false;
					}
					if (!cInfo.TestAttachToVirtPanel())
					{
						return false;
					}
					if (!cInfo.StopProgramExecution())
					{
						return false;
					}
					// Passes false, unlike the parameterless ForceControllerToAutoMode calls used
					// by the other methods of this class.
					if (!cInfo.ForceControllerToAutoMode(false))
					{
						return false;
					}
					// This pause gives the controller time to settle after the mode change before
					// its info is read. DoEvents keeps the UI responsive during the wait.
					System.Threading.Thread.Sleep(1000);
					System.Windows.Forms.Application.DoEvents();
					if (!cInfo.UpdateControllerInfo())
					{
						// A partial read only warns the user. The loop goes on to the next
						// controller, and res stays true.
						System.Windows.Forms.MessageBox.Show(cInfo.ShortName + ": " + ResManager.GetString("MSG_UnableToReadAllControllerInfo") + "\r\n" + ResManager.GetString("MSG_SomeFunctionsMayNotWorkCorrectly"), InterfaceHelper.TextApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
						
					}
	
				}
				catch (Exception err)
				{
					MainClass.OutputLog(LogMessageSeverity.Error, "AWPP UpdateControllerInfo ", err.ToString());
					res = false;
				}
			}
			return res;
		}

        /// <summary>
        /// Callers receive a null sender and new empty args, not the original values.
        /// </summary>
        private void RsVirtControllerList_ControllerDisconnected(object r, EventArgs e)
		{
			EventArgs ee = new EventArgs();
			// The event is raised only when something has subscribed, because calling a null
			// delegate would throw.
			if (ControllerDisconnected != null)
			{
				ControllerDisconnected(null, ee);
			}
		}

		public void ResetProgramPointer(string SystemPath, RsTask RsTask)
		{
			// LgTask gives the index of the station controller that owns the task. That index is
			// used to find the matching virtual controller.
			LgTask lgTask = new LgTask(RsTask);
			// A null result means no live controller is mapped at that index. In that case the
			// method does nothing and logs nothing.
			Controller cont = RsVirtControllers.GetVirtController(lgTask.ControllerIndex);
			if (cont != null)
			{
				try
				{
					// Resetting the program pointer needs Auto mode and mastership. When
					// mastership is already held it is not requested again.
					if (cont.Rapid.IsMaster)
					{
						if (cont.OperatingMode != ControllerOperatingMode.Auto)
						{
							this.SetOperatingModeAuto(cont);
						}
						// FindTaskByName returns null when the virtual controller has no task with
						// this name. The resulting NullReferenceException is caught below and
						// logged with the same mastership message as other failures.
						FindTaskByName(cont, RsTask.Name).ResetProgramPointer();
					}
					else
					{
						using (Mastership.Request(cont))
						{
							if (cont.OperatingMode != ControllerOperatingMode.Auto)
							{
								this.SetOperatingModeAuto(cont);
							}
							FindTaskByName(cont, RsTask.Name).ResetProgramPointer();
						}
					}
				}
				catch (Exception exception)
				{
					// Every exception from the Auto switch or the reset ends up here and is logged
					// only as a warning, so the caller cannot see that the reset failed.
					MainClass.OutputLog(LogMessageSeverity.Warning, cont.Name + " " + ResManager.GetString("OUTPUT_CouldNotGetMastership") + ": ", exception.Message);
				}
			}
		}

		/// <summary>
		/// A timeout while switching to Auto is only logged. The panel is still disposed, but any
		/// other exception skips the Dispose call.
		/// </summary>
		private void SetOperatingModeAuto(Controller aController)
		{
			// In both places where ResetProgramPointer calls this, mastership is already held,
			// either because it was held before the call or through the using block.
			VirtualPanel panel = VirtualPanel.Attach(aController);
			try
			{
				panel.ChangeMode(ControllerOperatingMode.Auto);
			}
			catch (ABB.Robotics.TimeoutException exception)
			{
				MainClass.OutputLog(LogMessageSeverity.Warning, aController.Name + " " + ResManager.GetString("OUTPUT_CouldNotGoToAuto") + ": ", exception.Message);
			}
			panel.Dispose();
		}
		public void LoadDefaultModulesInVc()
		{
			// Uses a safe cast, so a project that is not a Station loads nothing and logs nothing.
			Station station = Project.ActiveProject as Station;
			if (station != null)
			{
				// Controllers are handled in list order, so a failure at one position leaves every
				// later controller without its default modules.
				for (int i = 0; i < RsVirtControllers.List.Count; i++)
				{
					PpRsControllerInfo cInfo = RsVirtControllers.List[i];
					
					// The first controller that fails a precondition aborts loading for all the
					// controllers after it.
					if (!cInfo.InReadyMode())
					{
						MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_FailedToLoadPrograms"), ResManager.GetString("OUTPUT_NotAbleToFindVirtController"));
						return;
					}
					if (!cInfo.StopProgramExecution())
					{
						MainClass.OutputLog(LogMessageSeverity.Error, cInfo.VirtController.Name + " " + ResManager.GetString("OUTPUT_FailedToLoadPrograms"), ResManager.GetString("OUTPUT_ControllerNoIn") + ": " + ExecutionStatus.Running.ToString());
						return;
					}
					if (!cInfo.ForceControllerToAutoMode())
					{
						MainClass.OutputLog(LogMessageSeverity.Error, cInfo.VirtController.Name + " " + ResManager.GetString("OUTPUT_FailedToLoadPrograms"), ResManager.GetString("OUTPUT_ControllerNoIn") + ": " + ControllerOperatingMode.Auto.ToString());
						return;
					}
					
					try
					{
						// The try covers all tasks of one controller. An exception in one task
						// skips the rest of that controller's tasks, and the loop goes on with the
						// next controller.
						PpRsTaskInfoList TaskInfoList = cInfo.TaskInfoList;
						for (int y = 0; y < TaskInfoList.Count; y++)
						{

							PpRsTaskInfo tInfo = TaskInfoList[y];
							// VcTask is null when the virtual controller has no task with this
							// name. Such a task is skipped entirely, and its entry point is not
							// set.
							LgVcTask lgVcTask = new LgVcTask(cInfo.VirtController, tInfo.TaskName);
							LgTask lgTask = new LgTask(tInfo.RsData);
							if (lgVcTask.VcTask != null)
							{
								// The program name and save folder are built from the station name
								// and the task name. For example, station Cell1 with task T_ROB1
								// gives Cell1_T_ROB1 under BaseDirectory\HOME.
								string Name = station.Name + "_" + tInfo.TaskName;
                                string Path = cInfo.BaseDirectory + "\\HOME\\" + Name;
                                // This list is read before the temporary module is removed, so it
                                // still shows the modules as they were on entry.
                                PpModuleInfoList modList =  lgVcTask.GetModuleInfoList();
                                // The temporary simulation module is removed before checking for
                                // main, so main is only found in the real program.
                                if (modList.Contains("mPpTempSim"))
                                {
                                    lgVcTask.RemovePpTempSimulationModule(Name);
                                }								
                                // Only the procedure name is known to matter here. The two flags
                                // are passed through to LgVcTask unchanged.
                                if (!lgVcTask.ContainsProcedure("main", false, true))
								{
                                    // If the task has no main, the saved .pgf is loaded first.
                                    // Only if that fails is an empty program built from the main
                                    // module plus any calibration or process data modules that are
                                    // missing.
                                    if (!lgVcTask.LoadProgramFromFile(string.Format("{0}{1}{2}.pgf", Path, AppSettings.cBackSlash, Name), false))
                                    {
                                        // The fallback program always starts with the task's main
                                        // module.
                                        PpModuleInfoList mList = new PpModuleInfoList();
                                        mList.Add(lgTask.VcMainModuleInfo);
                                        // The check uses the module list read on entry, so a data
                                        // module that already exists on the controller is not
                                        // added again.
                                        if (!modList.Contains(lgTask.VcCalibDataModuleName))
                                        {
                                            mList.Add(lgTask.VcCalibDataModuleInfo);
                                        }
                                        // When the calibration and process data modules have the
                                        // same name, only one of them is added.
                                        if (lgTask.VcCalibDataModuleName != lgTask.VcProcDataModuleName && !modList.Contains(lgTask.VcProcDataModuleName))
                                        {
                                            mList.Add(lgTask.VcProcessDataModuleInfo);
                                        }
                                        // Loads the modules as a new program named Name. This is
                                        // the same name that SaveProgramInAllMotionTasks uses when
                                        // it saves.
                                        lgVcTask.LoadEmptyProgram(Name, mList, false);
                                    }
                                }
                                // The module list is reread because loading above may have changed
                                // it. Any data module that is still missing is then loaded even
                                // when main already existed.
                                modList = lgVcTask.GetModuleInfoList();
                                // This second list is usually empty when the fallback program
                                // above was just built, because that program already contains the
                                // missing data modules.
                                PpModuleInfoList Mlist = new PpModuleInfoList();
                                if (!modList.Contains(lgTask.VcCalibDataModuleName))
                                {
                                    Mlist.Add(lgTask.VcCalibDataModuleInfo);
                                }
                                if (lgTask.VcCalibDataModuleName != lgTask.VcProcDataModuleName && !modList.Contains(lgTask.VcProcDataModuleName))
                                {
                                    Mlist.Add(lgTask.VcProcessDataModuleInfo);
                                }
                                // When nothing is missing, no load happens, so an existing program
                                // with a main procedure is left as it is.
                                if (Mlist.Count > 0)
                                {
                                    lgVcTask.LoadEmptyProgram(Name, Mlist, false);
                                }
                                // The station-side entry point is set to main for every handled
                                // task, whether or not anything was loaded.
                                lgTask.Task.EntryPoint = "main";
							}
						}
					}
					catch (Exception exception)
					{
						// The error is logged under the controller's name, and loading goes on
						// with the next controller.
						MainClass.OutputLog(LogMessageSeverity.Error, cInfo.VirtController.Name + " " + ResManager.GetString("OUTPUT_FailedToLoadDefaultProgram") + ": ", exception.Message);
					}
				}
			}
		}

		/// <summary>
		/// This replaces the task's program with an empty one. Data modules are kept only when they
		/// exist and are not system modules. If Auto cannot be forced, the method returns with no
		/// log.
		/// </summary>
		public void LoadEmtyProgramInTask(RsTask RsTask, bool UnloadProgramFirst)
		{
			// Both casts are direct. A task that does not sit under an IRC5 controller inside a
			// Station throws InvalidCastException to the caller.
			Station station = (Station)RsTask.Parent.Parent;
			LgController lgController = new LgController((RsIrc5Controller)RsTask.Parent);
			// The lookup uses the station controller index, not the base directory that the
			// read-only methods use.
			PpRsControllerInfo cInfo = RsVirtControllers.FindRsControllerInfo(lgController.ControllerIndex);
			if (cInfo == null)
            {
                return;
            }
			// A controller that is not ready makes this method return silently, with no log entry.
			if (!cInfo.InReadyMode())
			{
				return;
			}
			if (!cInfo.StopProgramExecution())
			{
				MainClass.OutputLog(LogMessageSeverity.Error, cInfo.VirtController.Name + " " + ResManager.GetString("OUTPUT_FailedToLoadPrograms"), ResManager.GetString("OUTPUT_ControllerNoIn") + ": " + ExecutionStatus.Running.ToString());
				return;
			}
			if (cInfo.ForceControllerToAutoMode() )
			{
                LgVcTask lgVcTask = new LgVcTask(cInfo.VirtController, RsTask.Name);
                LgTask lgTask = new LgTask(RsTask);
                PpModuleInfoList VcList = lgVcTask.GetModuleInfoList();
                PpModuleInfoList newList = new PpModuleInfoList();

                // The main module is always included. Data modules are added only when they
                // already exist on the controller.
                newList.Add(lgTask.VcMainModuleInfo);

                // GetByModuleName returns null when the module is absent. An absent module is then
                // not carried into the new program.
                ppModuleInfo m = VcList.GetByModuleName(lgTask.VcCalibDataModuleName);
                if (m != null)
                {
                    // A data module that exists as a system module is not added to the new
                    // program.
                    if (!m.IsSystem)
                    {
	                    newList.Add(lgTask.VcCalibDataModuleInfo);
                    }
                }

                // When both names are the same, this block is skipped, so the module is listed at
                // most once.
                if (lgTask.VcCalibDataModuleName != lgTask.VcProcDataModuleName)
                {
                    m = VcList.GetByModuleName(lgTask.VcProcDataModuleName);
                    if (m != null)
                    {
                        if (!m.IsSystem)
                        {
                            newList.Add(lgTask.VcProcessDataModuleInfo);
                        }
                    }
                }
			
                // Uses the same station-and-task naming as the load and save methods, so the
                // emptied program keeps the name they expect.
                string Name = station.Name + "_" + lgTask.Task.Name;

                lgVcTask.LoadEmptyProgram(Name, newList, true);
			}
		}
		public void RemoveAllTempSimulationModules()
		{
			Project activeProject = Project.ActiveProject;
			// Does nothing for projects that are not a Station.
			if (activeProject is Station)
			{
				Station station = (Station)activeProject;
				for (int i = 0; i < this.RsVirtControllers.List.Count; i++)
				{
					PpRsControllerInfo cInfo = this.RsVirtControllers.List[i];
					// A null or not-ready controller stops the whole loop, not just that
					// controller. The same break is used in the other all-controller methods
					// below.
					if ((cInfo == null) || !cInfo.InReadyMode())
					{
						break;
					}
					// If Auto cannot be forced, this controller is skipped without a log entry.
					// Unlike the not-ready case, the loop then moves on to the next controller.
					if (cInfo.ForceControllerToAutoMode())
					{
						for (int j = 0; j < cInfo.TaskInfoList.Count; j++)
						{
							LgTask task = new LgTask(cInfo.TaskInfoList[j].RsData);
							// The station task's entry point is set before the virtual task is
							// looked up, so it changes even when the virtual task is missing.
							task.Task.EntryPoint = "main";
							LgVcTask lgVcTask = new LgVcTask(cInfo.VirtController, cInfo.TaskInfoList[j].TaskName);
							if (lgVcTask.VcTask != null)
							{
								string Name = station.Name + "_" + cInfo.TaskInfoList[j].TaskName;
								// The temporary simulation module is removed using the program
								// name built from the station and the task.
								lgVcTask.RemovePpTempSimulationModule(Name);
							}
						}
					}
				}
			}
		}
		public void SetEntryPointToMain(RsTask rsTask)
		{
			// Any other parent structure makes this method return without doing anything.
			if ((rsTask.Parent is RsIrc5Controller) && (rsTask.Parent.Parent is Station))
			{
				// This lookup uses the station controller object itself, not its index or its base
				// directory.
				PpRsControllerInfo cInfo = this.RsVirtControllers.FindRsControllerInfo((RsIrc5Controller)rsTask.Parent);
				if (cInfo == null)
				{
					return;
				}
				if (!cInfo.InReadyMode())
				{
					return;
				}
				if (cInfo.ForceControllerToAutoMode())
				{
					LgTask task = new LgTask(rsTask);
					// Like RemoveAllTempSimulationModules, this sets the entry point on the
					// station side even if the virtual task turns out to be missing.
					task.Task.EntryPoint = "main";
					LgVcTask lgVcTask = new LgVcTask(cInfo.VirtController, task.Task.Name);
					if (lgVcTask.VcTask != null)
					{
						string Name = rsTask.Parent.Parent.Name + "_" + task.Task.Name;
						lgVcTask.RemovePpTempSimulationModule(Name);
					}
				}
			}
		}
		public bool SetProgramNameAllTasks()
		{
			// An empty list gives false, which looks the same to the caller as a list where no
			// rename succeeded.
			if (this.RsVirtControllers.List.Count == 0)
			{
				return false;
			}
			bool flag = false;
			Project activeProject = Project.ActiveProject;
			if (activeProject is Station)
			{
				Station station = (Station)activeProject;
				for (int i = 0; i < this.RsVirtControllers.List.Count; i++)
				{
					PpRsControllerInfo cInfo = this.RsVirtControllers.List[i];
					// Program names are set only while every task is stopped. The method returns
					// true if at least one task was renamed.
					if ((cInfo == null) || !cInfo.InReadyMode() || !cInfo.AllTasksNotExecuting())
					{
						break;
					}
					// If Auto cannot be forced, this controller's tasks are skipped without a log
					// entry, and the next controller is still processed.
					if (cInfo.ForceControllerToAutoMode())
					{
						for (int j = 0; j < cInfo.TaskInfoList.Count; j++)
						{
							LgTask task = new LgTask(cInfo.TaskInfoList[j].RsData);
							// The entry point is set even for tasks whose rename fails or whose
							// virtual task is missing.
							task.Task.EntryPoint = "main";
							LgVcTask lgVcTask = new LgVcTask(cInfo.VirtController, cInfo.TaskInfoList[j].TaskName);
							if (lgVcTask.VcTask != null)
							{
								string Name = station.Name + "_" + cInfo.TaskInfoList[j].TaskName;
                                if (lgVcTask.SetProgramName(Name))
                                {
									flag = true;
								}
                                else
                                {
                                    // A failed rename is logged only at Information level, and
                                    // flag stays as it was.
                                    MainClass.OutputLog(LogMessageSeverity.Information, cInfo.ShortName + " " + cInfo.TaskInfoList[j].TaskName, ResManager.GetString("OUTPUT_FailedToSetProgramName") + " " + Name);
                                }
							}
						}
					}
				}
			}
			return flag;
		}
		public void SaveProgramInAllMotionTasks()
		{
			Project activeProject = Project.ActiveProject;
			if (activeProject is Station)
			{
				Station station = (Station)activeProject;
				for (int i = 0; i < this.RsVirtControllers.List.Count; i++)
				{
					PpRsControllerInfo cInfo = this.RsVirtControllers.List[i];
					// A null or not-ready entry ends the loop, so later controllers are not saved.
					if ((cInfo == null) || !cInfo.InReadyMode())
					{
						break;
					}
					if (cInfo.ForceControllerToAutoMode())
					{
						for (int j = 0; j < cInfo.TaskInfoList.Count; j++)
						{
							LgVcTask lgVcTask = new LgVcTask(cInfo.VirtController, cInfo.TaskInfoList[j].TaskName);
							if (lgVcTask.VcTask != null)
							{
								string Name = station.Name + "_" + cInfo.TaskInfoList[j].TaskName;
                                // The folder is built as BaseDirectory\HOME\Name.
                                // LoadDefaultModulesInVc looks for the .pgf file in this same
                                // folder.
                                string path = cInfo.BaseDirectory + "\\HOME\\" + Name;
                                // The program is saved into the same HOME folder and under the
                                // same name that LoadDefaultModulesInVc reads back from.
                                if (lgVcTask.SaveProgram(path, Name ))
                                {
                                    // Two log lines are written: one under the controller and
                                    // task, and one that gives the full save path.
                                    MainClass.OutputLog(LogMessageSeverity.Information, cInfo.ShortName + " " + cInfo.TaskInfoList[j].TaskName, ResManager.GetString("OUTPUT_SavedProgram") + ": " + Name);
                                    MainClass.OutputLog(LogMessageSeverity.Information, (ResManager.GetString("OUTPUT_SavedProgram")) + ": " + Name, "Saved at: " + path);
                                }
							}
						}
					}
					else
					{
						// Unlike the other loops over all controllers, a failed Auto switch here
						// is logged as a warning before moving on to the next controller.
						MainClass.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("OUTPUT_FailedToSavePrograms"), ResManager.GetString("OUTPUT_ControllerNotInAutoMode"));
					}
				}
				
			}
		}
		/// <summary>
		/// This stops at the first controller that is not ready, and returns true in that case. It
		/// returns false only when a forced Auto switch fails.
		/// </summary>
		public bool ForceAllControllersToAutoMode()
		{
			// An empty list leaves flag at true, so this method returns true when there are no
			// controllers.
			bool flag = true;
			for (int i = 0; i < this.RsVirtControllers.List.Count; i++)
			{
				PpRsControllerInfo cInfo = this.RsVirtControllers.List[i];
				if (!cInfo.InReadyMode())
				{
					break;
				}
				if (!cInfo.ForceControllerToAutoMode())
				{
					MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_Controller") + ": " + cInfo.ShortName, " " + ResManager.GetString("OUTPUT_ForceControllerToAutoModeFailed"));
					flag = false;
					break;
				}
			}
			return flag;
		}
		public bool IsEnabled(RsTask RsTask)
		{
			// A direct cast, so the parent of the task must be an IRC5 controller.
			LgController lgController = new LgController((RsIrc5Controller)RsTask.Parent);
			// The lookup is by base directory, so it finds the controller that InitScanner matched
			// by path.
			Controller cont = RsVirtControllers.GetVirtController(lgController.BaseDirectory);
			if (cont != null)
			{
				Task task = FindTaskByName(cont, RsTask.Name);
				if (task != null)
				{
					return task.Enabled;
				}
			}
			// A missing controller or task gives false, the same result as a task that is
			// disabled.
			return false;
		}
		public bool ContainsModule(RsTask RsTask, string ModuleName, bool CheckSystemModulesOnly)
		{
			LgController lgController = new LgController((RsIrc5Controller)RsTask.Parent);
			Controller cont = RsVirtControllers.GetVirtController(lgController.BaseDirectory);
			if (cont != null)
			{
				Task task = FindTaskByName(cont, RsTask.Name);
				if (task != null)
				{
					// Names are compared exactly and case-sensitively, and the first match ends
					// the search.
					foreach (Module module in task.GetModules())
					{
						// When CheckSystemModulesOnly is set, non-system modules with the same
						// name do not count.
						if (CheckSystemModulesOnly)
						{
							if (module.IsSystem )
							{
								if (module.Name == ModuleName)
								{
									return true;
								}
							}
						}
						else
						{
							if (module.Name == ModuleName)
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}
		public bool RemoveModule(RsTask RsTask, string ModuleName)
		{
			LgController lgController = new LgController((RsIrc5Controller)RsTask.Parent);
			// Looks up the controller by index, as the other methods that change a controller do.
			PpRsControllerInfo cInfo = RsVirtControllers.FindRsControllerInfo(lgController.ControllerIndex);
			if (cInfo == null)
			{
				return false;
			}
			if (!cInfo.InReadyMode())
			{
				return false;
			}
			// This always returns false, even after a successful removal.
			if (cInfo.ForceControllerToAutoMode())
			{
				LgVcTask lgVcTask = new LgVcTask(cInfo.VirtController, RsTask.Name);
				if (lgVcTask.VcTask != null)
				{
					// The module is removed only when the virtual task exists. A missing task is
					// skipped silently.
					lgVcTask.RemoveModule(ModuleName);
				}
			}
			else
			{
				MainClass.OutputLog(LogMessageSeverity.Error, cInfo.ShortName + " " + RsTask.Name + " " + ResManager.GetString("MSG_FailedToRemoveModule") + ": " + ModuleName, ResManager.GetString("MSG_ControllerNotInAutoMode"));
			}
			return false;
		}
		public bool ContainsProcedure(RsTask RsTask, string ProcedureName)
		{
			LgController lgController = new LgController((RsIrc5Controller)RsTask.Parent);
			Controller cont = RsVirtControllers.GetVirtController(lgController.BaseDirectory);
			if (cont != null)
			{
				Task task = FindTaskByName(cont, RsTask.Name);
				if (task != null)
				{
					// The task check covers only readable, editable user modules, and names are
					// compared without regard to case.
					return this.SearchTaskForProcName(task, ProcedureName);
				}
			}
			// If the controller or task cannot be found, this returns true, so a missing target
			// reads as the procedure existing.
			return true;
		}
		public PpGenericDataDescription GetGenericDatasInTask(RsTask RsTask, string DataTypeName, string DataName)
		{
			LgController lgController = new LgController((RsIrc5Controller)RsTask.Parent);
			Controller cont = RsVirtControllers.GetVirtController(lgController.BaseDirectory);
			if (cont != null)
			{
				Task task = FindTaskByName(cont, RsTask.Name);
				if (task != null)
				{
					// Returns the first match as a fresh copy of the default description, or null
					// when no readable module holds that name.
					return this.pvGetGenericData(task, RsTask, DataTypeName, DataName);
				}
			}
			// A missing controller or task also gives null, the same result as a name that was not
			// found.
			return null;
		}
		public void UpdateGenericDatasInTask(RsTask RsTask)
		{
			LgController lgController = new LgController((RsIrc5Controller)RsTask.Parent);
			Controller cont = RsVirtControllers.GetVirtController(lgController.BaseDirectory);
			if (cont != null)
			{
				Task task = FindTaskByName(cont, RsTask.Name);
				if (task != null)
				{
					// Scans every default data type in this task and pushes each symbol found to
					// the station side.
					this.UpdateGenericDatas(task, RsTask);
				}
			}
		}
		public bool UpdateGenericDataInTask(string SystemPath, RsTask RsTask, string DataType, string DataName, RapidStorageType StorageType)
		{
			bool flag = false;
			LgController lgController = new LgController((RsIrc5Controller)RsTask.Parent);
			Controller cont = RsVirtControllers.GetVirtController(lgController.BaseDirectory);
			if (cont != null)
			{
				Task task = FindTaskByName(cont, RsTask.Name);
				if (task != null)
				{
					// Searches only the kind of symbol that this single storage type maps to in
					// UpdateGenericData.
					flag = this.UpdateGenericData(task, RsTask, DataType, DataName, StorageType);
				}
			}
			return flag;
		}
		public bool UpdateGenericDataInTask(RsTask RsTask, string DataType, string DataName)
		{
			bool flag = false;
			LgController lgController = new LgController((RsIrc5Controller)RsTask.Parent);
			Controller cont = RsVirtControllers.GetVirtController(lgController.BaseDirectory);
			List<RapidStorageType> StorageTypes = new List<RapidStorageType>();

			// The storage types are tried in this order, and the loop stops at the first one that
			// updates a symbol. So if a name exists under several kinds, only the first match in
			// this order is updated.
			StorageTypes.Add(RapidStorageType.Local);
			StorageTypes.Add(RapidStorageType.Variable);
			StorageTypes.Add(RapidStorageType.Persistent);
			StorageTypes.Add(RapidStorageType.Installed);

			if (cont != null)
			{
				Task task = FindTaskByName(cont, RsTask.Name);
				if (task != null)
				{
					foreach (RapidStorageType storageType in StorageTypes)
					{
						// The first pass, Local, searches persistent variables. Variable and
						// Persistent both search constant variables, so the third pass runs the
						// same search as the second.
						flag = this.UpdateGenericData(task, RsTask, DataType, DataName, storageType);
						if (flag)
						{
							break;
						}
					}
				}
			}
			return flag;
		}
		/// <summary>
		/// Symbols are searched in this order: persistent, constant, then local. The first exact
		/// name match wins. Search errors for a symbol kind are swallowed, and the next kind is
		/// tried.
		/// </summary>
		public string GetGenericDataExpressionFromController(RsTask RsTask, string DataType, string DataName)
		{
			// An empty result is returned both when the name is not found and when the controller
			// or task is missing, so callers cannot tell these cases apart.
			string res = string.Empty;
			LgController lgController = new LgController((RsIrc5Controller)RsTask.Parent);
			Controller cont = RsVirtControllers.GetVirtController(lgController.BaseDirectory);

			List<SymbolTypes> symbolTypes = new List<SymbolTypes>();

			symbolTypes.Add(SymbolTypes.PersistentVariable);
			symbolTypes.Add(SymbolTypes.ConstantVariable);
			symbolTypes.Add(SymbolTypes.LocalVariable);

			if (cont == null)
			{
				return string.Empty;
			}
			Task task = FindTaskByName(cont, RsTask.Name);
			if (task == null)
			{
				return string.Empty;
			}
			foreach (Module module in task.GetModules())
			{
				// Encoded, no-view, read-only and view-only modules are skipped, so data inside
				// them is never reported.
				if (!module.IsEncoded && !module.IsNoView && !module.IsReadOnly && !module.IsViewOnly)
				{
					// One set of search properties is used for each module. Only Types changes
					// between the three passes.
					RapidSymbolSearchProperties properties = new RapidSymbolSearchProperties();
					properties.SearchMethod = SymbolSearchMethod.AllSymbols;
					properties.GlobalSymbols = true;
					properties.Recursive = false;
					foreach (SymbolTypes Types in symbolTypes)
					{
						try
						{
							properties.Types = Types;
							// Searches with both the type and the name as filters. The result may
							// still hold other names, so the exact comparison below decides.
							RapidSymbol[] symbolsInModule = module.SearchRapidSymbol(properties, DataType, DataName);
							if (symbolsInModule != null)
							{
								foreach (RapidSymbol symbol in symbolsInModule)
								{
									if (symbol.Name == DataName)
									{
										// Returns the value of the first exact match as RAPID
										// text. The search stops at the first module and symbol
										// kind that have a match.
										res = module.GetRapidData(new string[] { symbol.Name }).StringValue;
										return res;
										
									}
								}
							}
						}
						catch { }
					}
				}
			}
			return res;
		}

        public bool GetNumValue(int ControllerIndex, string TaskName, string ModuleName, string VarName, out double Value)
        {
            // Looks up the controller by list index. A null controller throws inside pvReadNum,
            // which catches it and returns false.
            Controller cont = RsVirtControllers.GetVirtController(ControllerIndex);
            return pvReadNum(cont, TaskName, ModuleName, VarName, out Value);
        }
        private bool pvReadNum(Controller VirtcController, string TaskName,
                                string ModuleName, string VarName, out double Value)
        {
            bool res = false;
            // Value is set first so that it is always assigned, as an out parameter must be, even
            // when the lookup throws.
            Value = 0.0;
            try
            {
                // This default 0.0 is what gets returned when the symbol exists but is not a num.
                ABB.Robotics.Controllers.RapidDomain.Num num = new ABB.Robotics.Controllers.RapidDomain.Num(0.0);
                RapidData Data;
                // Lookup precedence is as follows. A non-empty ModuleName means a task plus module
                // lookup, which also needs TaskName. Otherwise a non-empty TaskName searches that
                // task. With both names empty, the lookup is controller-wide by variable name
                // alone.
                if (ModuleName != string.Empty)
                {
                    // With a module name, both the task and the module are passed, so an empty
                    // TaskName together with a module name reaches the controller as an empty
                    // task.
                    Data = VirtcController.Rapid.GetRapidData(TaskName, ModuleName, VarName);
                }
                else if (TaskName != string.Empty)
                {
                    Data = VirtcController.Rapid.GetTask(TaskName).GetRapidData(VarName);
                }
                else
                {
                    Data = VirtcController.Rapid.GetRapidData(VarName);
                }

                // If the data is not a num, Value stays at 0.0 and the method still returns true.
                // A true result therefore only means the symbol was found.
                if (Data.Value is ABB.Robotics.Controllers.RapidDomain.Num)
                {
                    num = (ABB.Robotics.Controllers.RapidDomain.Num)Data.Value;
                }
                // Either the num read from the controller or the default 0.0 is copied to Value.
                Value = num.Value;
                
                res = true;
            }
            catch (Exception exception)
            {
                // Any failure logs the names and leaves Value at 0.0 with a false result.
                MainClass.OutputLog(TaskName + ": " + ModuleName + " " + ResManager.GetString("OUTPUT_Read") + ": " + VarName + " " + ResManager.GetString("OUTPUT_FAILED"), exception.Message);
            }
            return res;
        }

        public void SetNumValue(int ControllerIndex, string TaskName, string ModuleName, string VarName, double Value)
        {
            // Looks up the controller by list index. A missing entry or a controller that is not
            // ready returns silently, with no log entry.
            PpRsControllerInfo cInfo = RsVirtControllers.FindRsControllerInfo(ControllerIndex);
            if (cInfo == null)
            {
                return;
            }
            if (!cInfo.InReadyMode())
            {
                return;
            }
            if (cInfo.ForceControllerToAutoMode())
            {
                pvWritedNum(cInfo.VirtController, TaskName, ModuleName, VarName, Value);
            }
            else
            {
                MainClass.OutputLog(LogMessageSeverity.Error, TaskName + " " + ResManager.GetString("OUTPUT_SetNumValueFailed"), ResManager.GetString("OUTPUT_ControllerNotInAutoMode"));
            }
        }

        private void pvWritedNum(Controller VirtcController, string TaskName, string ModuleName, string VarName, double Value)
        {
            try
            {
                // The new value is wrapped before the lookup, so the lookup path matches the one
                // used by pvReadNum.
                ABB.Robotics.Controllers.RapidDomain.Num num = new ABB.Robotics.Controllers.RapidDomain.Num(Value);
                RapidData Data;
                if (ModuleName != string.Empty)
                {
                    Data = VirtcController.Rapid.GetRapidData(TaskName, ModuleName, VarName);
                }
                else if (TaskName != string.Empty)
                {
                    Data = VirtcController.Rapid.GetTask(TaskName).GetRapidData(VarName);
                }
                else
                {
                    Data = VirtcController.Rapid.GetRapidData(VarName);
                }
                // The write happens only when the target really holds a num. A type mismatch is
                // silently ignored and does not log.
                if (Data.Value is ABB.Robotics.Controllers.RapidDomain.Num)
                {
                    // When mastership is already held, the write goes ahead directly. Otherwise
                    // mastership is requested just for this write and released by the using block.
                    // A failed request throws and is logged below.
                    if (VirtcController.Rapid.IsMaster)
                    {
                        Data.Value = num;
                    }
                    else
                    {
                        using (Mastership.Request(VirtcController))
                        {
                            Data.Value = num;
                        }
                    }
                }
            }
            catch (GeneralException exception)
            {
                // Only GeneralException is caught here. Other exception types, such as a
                // NullReferenceException from a missing task, reach the caller of SetNumValue.
                MainClass.OutputLog(LogMessageSeverity.Error, TaskName + ": " + ModuleName + " " + ResManager.GetString("OUTPUT_Write") + ": " + VarName + " " + ResManager.GetString("OUTPUT_FAILED"), exception.Message);
            }
        }
        public bool GetStringValue(int ControllerIndex, string TaskName, string ModuleName, string VarName, out string Value)
        {
            // Looks up the controller by list index. Failures surface only as a false result from
            // pvReadString.
            Controller cont = RsVirtControllers.GetVirtController(ControllerIndex);
            return pvReadString(cont, TaskName, ModuleName, VarName, out Value);
        }
        private bool pvReadString(Controller VirtcController, string TaskName,
                                string ModuleName, string VarName, out string Value)
        {
            bool res = false;
            Value = string.Empty;
            try
            {
                // The empty default is what gets returned when the symbol exists but is not a
                // RAPID string.
                ABB.Robotics.Controllers.RapidDomain.String String = new ABB.Robotics.Controllers.RapidDomain.String("");
                RapidData Data;
                if (ModuleName != string.Empty)
                {
                    Data = VirtcController.Rapid.GetRapidData(TaskName, ModuleName, VarName);
                }
                else if (TaskName != string.Empty)
                {
                    Data = VirtcController.Rapid.GetTask(TaskName).GetRapidData(VarName);
                }
                else
                {
                    Data = VirtcController.Rapid.GetRapidData(VarName);
                }

                // If the data is not a string, Value stays empty and the method still returns
                // true.
                if (Data.Value is ABB.Robotics.Controllers.RapidDomain.String)
                {
                    String = (ABB.Robotics.Controllers.RapidDomain.String)Data.Value;
                }
                // Either the string read from the controller or the empty default is copied to
                // Value.
                Value = String.Value;

                res = true;
            }
            catch (Exception exception)
            {
                MainClass.OutputLog(TaskName + ": " + ModuleName + " " + ResManager.GetString("OUTPUT_Read") + ": " + VarName + " " + ResManager.GetString("OUTPUT_FAILED"), exception.Message);
            }
            return res;
        }

        public void SetStringValue(int ControllerIndex, string TaskName, string ModuleName, string VarName, string Value)
        {
            // The same precondition steps as SetNumValue: the entry must exist, be ready, and
            // switch to Auto before the write.
            PpRsControllerInfo cInfo = RsVirtControllers.FindRsControllerInfo(ControllerIndex);
            if (cInfo == null)
            {
                return;
            }
            if (!cInfo.InReadyMode())
            {
                return;
            }
            if (cInfo.ForceControllerToAutoMode())
            {
                pvWritedString(cInfo.VirtController, TaskName, ModuleName, VarName, Value);
            }
            else
            {
                MainClass.OutputLog(LogMessageSeverity.Error, TaskName + " " + ResManager.GetString("OUTPUT_SetStringValueFailed"), ResManager.GetString("OUTPUT_ControllerNotInAutoMode") );
            }
        }
        private void pvWritedString(Controller VirtcController, string TaskName, string ModuleName, 
                                                                        string VarName, string Value)
        {
            try
            {
                // Wraps the new text before looking up the target. The target is written only if
                // it already holds a RAPID string.
                ABB.Robotics.Controllers.RapidDomain.String String = new ABB.Robotics.Controllers.RapidDomain.String(Value);
                RapidData Data;
                if (ModuleName != string.Empty)
                {
                    Data = VirtcController.Rapid.GetRapidData(TaskName, ModuleName, VarName);
                }
                else if (TaskName != string.Empty)
                {
                    Data = VirtcController.Rapid.GetTask(TaskName).GetRapidData(VarName);
                }
                else
                {
                    Data = VirtcController.Rapid.GetRapidData(VarName);
                }
                // A target that is not a string is left unchanged, with no log entry.
                if (Data.Value is ABB.Robotics.Controllers.RapidDomain.String)
                {

                    if (VirtcController.Rapid.IsMaster)
                    {
                        Data.Value = String;
                    }
                    else
                    {
                        using (Mastership.Request(VirtcController))
                        {
                            Data.Value = String;
                        }
                    }
                }
            }
            catch (GeneralException exception)
            {
                // As in the other writers, only GeneralException is caught.
                MainClass.OutputLog(LogMessageSeverity.Error, TaskName + ": " + ModuleName + " " + ResManager.GetString("OUTPUT_Write") + ": " + VarName + " " + ResManager.GetString("OUTPUT_FAILED"), exception.Message);
            }
        }
        public bool HasObj(int ControllerIndex, string TaskName, string ModuleName, string VarName)
        {
            // Looks up the controller by list index. Existence is checked on whatever controller
            // is mapped at that position.
            Controller cont = RsVirtControllers.GetVirtController(ControllerIndex);
            return pvHasObj(cont, TaskName, ModuleName, VarName);
        }
        private bool pvHasObj(Controller VirtcController, string TaskName,
                                string ModuleName, string VarName)
        {
            bool res = false;
            try
            {
                RapidData Data;
                if (ModuleName != string.Empty)
                {
                    Data = VirtcController.Rapid.GetRapidData(TaskName, ModuleName, VarName);
                }
                else if (TaskName != string.Empty)
                {
                    Data = VirtcController.Rapid.GetTask(TaskName).GetRapidData(VarName);
                }
                else
                {
                    Data = VirtcController.Rapid.GetRapidData(VarName);
                } 
                // Reaching this line means the lookup did not throw. The data that was looked up
                // is not used any further.
                res = true;
            }
            catch (Exception exception)
            {
                // A missing symbol is logged through the same read-failure message that the value
                // readers use, even though false is the expected answer in that case.
                MainClass.OutputLog(TaskName + ": " + ModuleName + " " + ResManager.GetString("OUTPUT_Read") + ": " + VarName + " " + ResManager.GetString("OUTPUT_FAILED"), exception.Message);
            }
            return res;
        }

        public bool GetBoolValue(int ControllerIndex, string TaskName, string ModuleName, string VarName, out bool Value)
        {
            // Looks up the controller by list index. Value stays false both on failure and for
            // data that is not a bool.
            Controller cont = RsVirtControllers.GetVirtController(ControllerIndex);
            return pvReadBool(cont, TaskName, ModuleName, VarName, out Value);
        }
        private bool pvReadBool(Controller VirtcController, string TaskName,
                                string ModuleName, string VarName, out bool Value)
        {
            bool res = false;
            Value = false;
            try
            {
                // This default false is what gets returned when the symbol exists but is not a
                // bool.
                ABB.Robotics.Controllers.RapidDomain.Bool Bool = new ABB.Robotics.Controllers.RapidDomain.Bool(false);
                RapidData Data;
                if (ModuleName != string.Empty)
                {
                    Data = VirtcController.Rapid.GetRapidData(TaskName, ModuleName, VarName);
                }
                else if (TaskName != string.Empty)
                {
                    Data = VirtcController.Rapid.GetTask(TaskName).GetRapidData(VarName);
                }
                else
                {
                    Data = VirtcController.Rapid.GetRapidData(VarName);
                }

                // If the data is not a bool, Value stays false and the method still returns true.
                if (Data.Value is ABB.Robotics.Controllers.RapidDomain.Bool)
                {
                    Bool = (ABB.Robotics.Controllers.RapidDomain.Bool)Data.Value;
                }
                // Either the bool read from the controller or the default false is copied to
                // Value.
                Value = Bool.Value;
                res = true;
            }
            catch (Exception exception)
            {
                MainClass.OutputLog(TaskName + ": " + ModuleName + " " + ResManager.GetString("OUTPUT_Read") + ": " + VarName + " " + ResManager.GetString("OUTPUT_FAILED"), exception.Message);
            }
            return res;
        }

        public void SetBoolValue(int ControllerIndex, string TaskName, string ModuleName, string VarName, bool Value)
        {
            // The same precondition steps as the other setters: the entry must exist, be ready,
            // and switch to Auto.
            PpRsControllerInfo cInfo = RsVirtControllers.FindRsControllerInfo(ControllerIndex);
            if (cInfo == null)
            {
                return;
            }
            if (!cInfo.InReadyMode())
            {
                return;
            }
            if (cInfo.ForceControllerToAutoMode())
            {
                pvWritedBool(cInfo.VirtController, TaskName, ModuleName, VarName, Value);
            }
            else
            {
                MainClass.OutputLog(LogMessageSeverity.Error, TaskName + " " + ResManager.GetString("OUTPUT_SetNumValueFailed"), ResManager.GetString("OUTPUT_ControllerNotInAutoMode"));
            }
        }
        private void pvWritedBool(Controller VirtcController, string TaskName, 
                                    string ModuleName, string VarName, bool Value)
        {
            try
            {
                // Wraps the new value. The write happens only if the target already holds a bool.
                ABB.Robotics.Controllers.RapidDomain.Bool Bool = new ABB.Robotics.Controllers.RapidDomain.Bool(Value);
                RapidData Data;
                if (ModuleName != string.Empty)
                {
                    Data = VirtcController.Rapid.GetRapidData(TaskName, ModuleName, VarName);
                }
                else if (TaskName != string.Empty)
                {
                    Data = VirtcController.Rapid.GetTask(TaskName).GetRapidData(VarName);
                }
                else
                {
                    Data = VirtcController.Rapid.GetRapidData(VarName);
                }
                if (Data.Value is ABB.Robotics.Controllers.RapidDomain.Bool)
                {
                    if (VirtcController.Rapid.IsMaster)
                    {
                        Data.Value = Bool;
                    }
                    else
                    {
                        using (Mastership.Request(VirtcController))
                        {
                            Data.Value = Bool;
                        }
                    }
                }
            }
            catch (GeneralException exception)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, TaskName + ": " + ModuleName + " " + ResManager.GetString("OUTPUT_Write") + ": " + VarName + " " + ResManager.GetString("OUTPUT_FAILED"), exception.Message);
            }
        }
        /// <summary>
        /// Index counts from 1 whatever the array's base index is, because pvWritedArrayBool turns
        /// it into Index - 1 + BaseIndex. So Index 1 always writes the first element.
        /// </summary>
        public void SetArrayBoolValue(int ControllerIndex, string TaskName, string ModuleName, string VarName, int Index, bool Value)
        {
            PpRsControllerInfo cInfo = RsVirtControllers.FindRsControllerInfo(ControllerIndex);
            if (cInfo == null)
            {
                return;
            }
            if (!cInfo.InReadyMode())
            {
                return;
            }
            if (cInfo.ForceControllerToAutoMode())
            {
                pvWritedArrayBool(cInfo.VirtController, TaskName, ModuleName, VarName, Index, Value);
            }
            else
            {
                MainClass.OutputLog(LogMessageSeverity.Error, TaskName + " " + ResManager.GetString("OUTPUT_SetNumValueFailed"), ResManager.GetString("OUTPUT_ControllerNotInAutoMode"));
            }
        }
        private void pvWritedArrayBool(Controller VirtcController, string TaskName,
                                    string ModuleName, string VarName, int Index, bool Value)
        {
            try
            {
                // The value is wrapped once and used for the single item that gets written.
                ABB.Robotics.Controllers.RapidDomain.Bool Bool = new ABB.Robotics.Controllers.RapidDomain.Bool(Value);
                RapidData Data;
                if (ModuleName != string.Empty)
                {
                    Data = VirtcController.Rapid.GetRapidData(TaskName, ModuleName, VarName);
                }
                else if (TaskName != string.Empty)
                {
                    Data = VirtcController.Rapid.GetTask(TaskName).GetRapidData(VarName);
                }
                else
                {
                    Data = VirtcController.Rapid.GetRapidData(VarName);
                }
                // Only bool arrays are written. Scalars and other types are skipped without
                // logging.
                if (Data.IsArray && Data.RapidType == "bool")
                {
                    // BaseAdjustValue is 1 minus the array's base index, so Index -
                    // BaseAdjustValue gives the item position that is passed to WriteItem. For
                    // example, with a base index of 1 the adjustment is 0 and the index passes
                    // through unchanged. With a base index of 0 the adjustment is 1, so an Index
                    // of 3 writes item 2.
                    int BaseAdjustValue = 1 - Data.BaseIndex;
                    // The item position is worked out the same way in both branches. Only the way
                    // mastership is handled differs.
                    if (VirtcController.Rapid.IsMaster)
                    {
                        Data.WriteItem(Bool, Index - BaseAdjustValue);
                    }
                    else
                    {
                        using (Mastership.Request(VirtcController))
                        {
                            Data.WriteItem(Bool, Index - BaseAdjustValue);
                        }
                    }
                }
            }
            catch (GeneralException exception)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, TaskName + ": " + ModuleName + " " + ResManager.GetString("OUTPUT_Write") + ": " + VarName + " " + ResManager.GetString("OUTPUT_FAILED"), exception.Message);
            }
        }

        public PpArcWeldBlocking GetAwBlockingSetting(RsTask RsTask)
        {
            // The task name picks the slot in the Block*Int arrays. For example, T_ROB3 gives slot
            // 2.
            int ArrayIndex = GetAwTaskIndex(RsTask.Name);
            // The object starts with default values, and these are what callers get back when no
            // controller is mapped.
            PpArcWeldBlocking copmbSetting = new PpArcWeldBlocking();

            LgController lgController = new LgController((RsIrc5Controller)RsTask.Parent);
            // Looks up the controller by list index, while the other read-only methods use the
            // base directory.
            Controller cont = RsVirtControllers.GetVirtController(lgController.ControllerIndex);
            if (cont != null)
            {
                // The Block*Int arrays are looked up globally because the task and module names
                // are empty. The task's slot from GetAwTaskIndex counts from the array's base
                // index.
                copmbSetting.BlockAll = this.pvReadIndexFromBoolArray(cont, string.Empty, string.Empty, "BlockAllInt", ArrayIndex);
                copmbSetting.BlockWelding = this.pvReadIndexFromBoolArray(cont, string.Empty, string.Empty, "BlockWeldingInt", ArrayIndex);
                copmbSetting.BlockWeaving = this.pvReadIndexFromBoolArray(cont, string.Empty, string.Empty, "BlockWeavingInt", ArrayIndex);
                copmbSetting.BlockTracking = this.pvReadIndexFromBoolArray(cont, string.Empty, string.Empty, "BlockTrackingInt", ArrayIndex);
            }
            // Each flag is false both when it is stored as false and when reading it failed,
            // because pvReadIndexFromBoolArray returns false on error.
            return copmbSetting;
        }
        /// <summary>
        /// ArrayIndex counts from 0, unlike SetArrayBoolValue's Index, which counts from 1. For
        /// example, slot 1 in an array with base index 1 reads item 2.
        /// </summary>
        private bool pvReadIndexFromBoolArray(Controller VirtcController, string TaskName,
                                                string ModuleName, string VarName, int ArrayIndex)
        {
            bool res = false;
            try
            {
                RapidData Data;
                if (ModuleName != string.Empty)
                {
                    Data = VirtcController.Rapid.GetRapidData(TaskName, ModuleName, VarName);
                }
               	else if (TaskName != string.Empty)
                {
                    Data = VirtcController.Rapid.GetTask(TaskName).GetRapidData(VarName);
                }
                else
                {
                    Data = VirtcController.Rapid.GetRapidData(VarName);
                }
                ABB.Robotics.Controllers.RapidDomain.Bool _bool = new ABB.Robotics.Controllers.RapidDomain.Bool();
                // If the item is not a Bool, the cast throws, and the catch below returns false.
                _bool = (ABB.Robotics.Controllers.RapidDomain.Bool)Data.ReadItem(ArrayIndex + Data.BaseIndex);
                // Any lookup, read or cast error skips this line, and the method returns false
                // after logging.
                res = _bool.ToBoolean();
            }
            catch (Exception exception)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, TaskName + ": " + ModuleName + " " + ResManager.GetString("OUTPUT_Read") + " " + VarName + " " + ResManager.GetString("OUTPUT_FAILED") + ": ", exception.Message);
            }
            return res;
        }

        public void SetAwBlockingSetting(RsTask RsTask, PpArcWeldBlocking BlockSetting)
        {
            // The slot comes from the task name alone. Two unknown task names therefore write the
            // same slot as T_ROB1.
            int ArrayIndex = GetAwTaskIndex(RsTask.Name);
            LgController lgController = new LgController((RsIrc5Controller)RsTask.Parent);
            PpRsControllerInfo cInfo = RsVirtControllers.FindRsControllerInfo(lgController.ControllerIndex);
            if (cInfo == null)
            {
                return;
            }
            if (!cInfo.InReadyMode())
            {
                return;
            }
            // If Auto cannot be forced, none of the four flags is written and one error is logged.
            if (cInfo.ForceControllerToAutoMode())
            {
                // All four flags are written at the same task slot. Each write handles its own
                // failure, so one failing write does not stop the others.
                pvWriteIndexToBoolArray(cInfo.VirtController, string.Empty, string.Empty, "BlockAllInt", BlockSetting.BlockAll, ArrayIndex);
                pvWriteIndexToBoolArray(cInfo.VirtController, string.Empty, string.Empty, "BlockWeldingInt", BlockSetting.BlockWelding, ArrayIndex);
                pvWriteIndexToBoolArray(cInfo.VirtController, string.Empty, string.Empty, "BlockWeavingInt", BlockSetting.BlockWeaving, ArrayIndex);
                pvWriteIndexToBoolArray(cInfo.VirtController, string.Empty, string.Empty, "BlockTrackingInt", BlockSetting.BlockTracking, ArrayIndex);
            }
            else
            {
                MainClass.OutputLog(LogMessageSeverity.Error, RsTask.Name + " " + ResManager.GetString("OUTPUT_SetAwBlockingSettingFailed"), ResManager.GetString("OUTPUT_ControllerNotInAutoMode"));
            }
        }
        /// <summary>
        /// Unlike pvWritedArrayBool, this does not check the array's type before writing. Any
        /// failure, including a type mismatch, is caught as a general Exception and logged.
        /// </summary>
        private void pvWriteIndexToBoolArray(Controller VirtcController, string TaskName,
                                                string ModuleName, string VarName, bool BoolValue, int ArrayIndex)
        {
            try
            {
                ABB.Robotics.Controllers.RapidDomain.Bool Bool = new ABB.Robotics.Controllers.RapidDomain.Bool(BoolValue);
                RapidData Data;
                if (ModuleName != string.Empty)
                {
                    Data = VirtcController.Rapid.GetRapidData(TaskName, ModuleName, VarName);
                }
                else if (TaskName != string.Empty)
                {
                    Data = VirtcController.Rapid.GetTask(TaskName).GetRapidData(VarName);
                }
                else
                {
                    Data = VirtcController.Rapid.GetRapidData(VarName);
                }
                if (VirtcController.Rapid.IsMaster)
                {
                    // ArrayIndex counts from 0, so adding the base index gives the element's
                    // position. For example, slot 3 with base index 1 writes item 4.
                    Data.WriteItem(Bool, ArrayIndex + Data.BaseIndex);
                }
                else
                {
                    using (Mastership.Request(VirtcController))
                    {
                        Data.WriteItem(Bool, ArrayIndex + Data.BaseIndex);
                    }
                }
            }
            catch (Exception exception)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, TaskName + ": " + ModuleName + " " + ResManager.GetString("OUTPUT_Write") + " " + VarName + " " + ResManager.GetString("OUTPUT_FAILED") + ": ", exception.Message);
            }
        }

        /// <summary>
        /// This maps the task name to a slot in the Block*Int bool arrays. Unknown names fall back
        /// to 0, so they share the slot used by T_ROB1.
        /// </summary>
        public static int GetAwTaskIndex(string TaskName)
        {
            // The match is exact and case-sensitive, so a name like t_rob2 falls through to the
            // default slot 0.
            switch (TaskName)
            {
                case "T_ROB1":
                    return 0;
                case "T_ROB2":
                    return 1;
                case "T_ROB3":
                    return 2;
                case "T_ROB4":
                    return 3;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The module text is written to the temp folder as Name.mod, loaded into the task, then
        /// deleted. Any stale file with that name is deleted first.
        /// </summary>
        public bool LoadModule(RsTask task, ppModuleInfo info)
        {
            try
            {
                // Path.GetTempPath returns a path that ends with a directory separator, so the
                // plain concatenation below forms a valid file path.
                string tempPath = Path.GetTempPath();
                string str2 = tempPath + info.Name + ".mod";
                // The stale file is removed before the controller checks, so it is deleted even
                // when the method then returns false.
                if (File.Exists(str2))
                {
                    File.Delete(str2);
                }
                LgController lgController = new LgController((RsIrc5Controller)task.Parent);
                PpRsControllerInfo cInfo = RsVirtControllers.FindRsControllerInfo(lgController.ControllerIndex);
                // No Auto switch is forced here, unlike the other methods that change a
                // controller. Only the ready state is checked.
                if (cInfo == null)
                {
                    return false;
                }
                if (!cInfo.InReadyMode())
                {
                    return false;
                }
                LgVcTask lgVcTask = new LgVcTask(cInfo.VirtController, task.Name);
                if (lgVcTask.VcTask != null)
                {
                    // The module text is written into the temp folder. The next line expects it
                    // there as the file name built above.
                    lgVcTask.CreateModule(tempPath, info);
                    lgVcTask.LoadModuleFromFile(str2);
                    // The temp file is deleted only after a successful load. If the load throws,
                    // the file stays until the next call with the same module name deletes it.
                    File.Delete(str2);

                    return true;
                }
                return false;
            }
            catch (Exception exception)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, task.Name + ": Load module failed.", exception.Message);
                // Every failure, from file handling, the lookup or the load, gives false after an
                // error log.
                return false;
            }
        }
        public PpModuleInfoList GetModuleList(RsTask RsTask)
        {
            // An empty list is returned when the controller or task is missing, the same as for a
            // task with no modules.
            PpModuleInfoList list = new PpModuleInfoList();
            LgController lgController = new LgController((RsIrc5Controller)RsTask.Parent);
            Controller cont = RsVirtControllers.GetVirtController(lgController.BaseDirectory);
            if (cont != null)
            {
                Task task = FindTaskByName(cont, RsTask.Name);
                if (task != null)
                {
                    foreach (Module module in task.GetModules())
                    {
                        // The third flag is false for modules that are encoded, no-view, read-only
                        // or view-only.
                        if (module.IsEncoded || module.IsNoView || module.IsReadOnly || module.IsViewOnly)
                        {
                            // Modules that are encoded, no-view, read-only or view-only are still
                            // listed, so callers can see that they exist even though they cannot
                            // be edited.
                            list.Add(new ppModuleInfo(module.Name, module.IsSystem, false));
                        }
                        else
                        {
                            list.Add(new ppModuleInfo(module.Name, module.IsSystem, true));
                        }
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// Names are compared exactly and case-sensitively. The method returns null when no task
        /// matches.
        /// </summary>
        public static Task FindTaskByName(Controller Controller, string TaskName)
        {
            // Controller must not be null. This helper does no null check itself, and the callers
            // that check for null do so before calling it.
            ABB.Robotics.Controllers.RapidDomain.Task[] tasks = Controller.Rapid.GetTasks();
            for (int i = 0; i < tasks.Length; i++)
            {
                if (tasks[i].Name == TaskName)
                {
                    return tasks[i];
                }
            }
            return null;
        }


        private PpGenericDataDescription pvGetGenericData(ABB.Robotics.Controllers.RapidDomain.Task Task, 
                                                            RsTask RsTask, string DataType, string DataName)
        {
            // Modules are searched in the order the task returns them, and the first module with
            // an exact match wins.
            foreach (Module module in Task.GetModules())
            {
                if (!module.IsEncoded && !module.IsNoView && !module.IsReadOnly && !module.IsViewOnly)
                {
                    RapidSymbolSearchProperties SSearchProp = new RapidSymbolSearchProperties();
                    SSearchProp.SearchMethod = SymbolSearchMethod.AllSymbols;
                    SSearchProp.GlobalSymbols = true;
                    SSearchProp.Recursive = false;
                    // rsType records which pass found the symbol. It is copied into the
                    // description unchanged.
                    int rsType = 0;
                    // There are three passes, over persistent, constant and local symbols, with
                    // rsType set to 0, 2 and 3. A constant match always reports 2 here, even when
                    // the data is not task-persistent.
                    for (int searchType = 0; searchType < 3; searchType++)
                    {
                        switch (searchType)
                        {
                            case 0:
                                {

                                    SSearchProp.Types = SymbolTypes.PersistentVariable;
                                    rsType = 0;
                                    break;
                                }
                            case 1:
                                {

                                    SSearchProp.Types = SymbolTypes.ConstantVariable;
                                    rsType = 2;
                                    break;
                                }
                            case 2:
                                {

                                    SSearchProp.Types = SymbolTypes.LocalVariable;
                                    rsType = 3;
                                    break;
                                }
                        }

                        // A failed search gives null and is treated as no match, so the next pass
                        // or module is tried.
                        RapidSymbol[] symbolsInModule = GetRapidSymbolsInModule(module, SSearchProp, DataType);
                        if (symbolsInModule != null)
                        {
                            foreach (RapidSymbol symbol in symbolsInModule)
                            {
                                // Only an exact, case-sensitive name match is used. The search
                                // filter alone is not relied on.
                                if (symbol.Name == DataName)
                                {
                                    try
                                    {
                                        ABB.Robotics.Controllers.RapidDomain.RapidData Data = module.GetRapidData(new string[] { symbol.Name });
                                        // The description is copied from the first default entry
                                        // of this data type, then filled with the controller's
                                        // values.
                                        PpGenericDataDescription newGenData = AppSettings.DefaultRapidData.GenericRapidDatas.CopyFirstGenericDataByDataType(DataType);

                                        // The copied default description gets the controller's
                                        // name, pass code, current value and owning module.
                                        newGenData.DataName = DataName;
                                        newGenData.RapidStorageType = rsType;
                                        newGenData.Expression = Data.StringValue;
                                        newGenData.ModuleName = module.Name;
                                        return newGenData;
                                    }
                                    catch (Exception exception)
                                    {
                                        MainClass.OutputLog(Task.Name + " UpdateGenericData Error: ", exception.Message);
                                        // A failed read for one symbol moves on to the next symbol
                                        // rather than ending the search.
                                        continue;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Null is returned when no readable module holds a symbol with this name in any of the
            // three passes.
            return null;
        }
        
        private bool UpdateGenericData(ABB.Robotics.Controllers.RapidDomain.Task Task, RsTask RsTask, string DataType, string DataName, RapidStorageType StorageType)
        {
            // res becomes true if at least one module's update succeeds. Unlike pvGetGenericData,
            // the scan goes on through every module.
            bool res = false;
            // One CreateGenericData instance for the station task is shared by all modules in this
            // call.
            CreateGenericData cgd = new CreateGenericData(RsTask);
            foreach (Module module in Task.GetModules())
            {
                if (!module.IsEncoded && !module.IsNoView && !module.IsReadOnly && !module.IsViewOnly)
                {
                    RapidSymbolSearchProperties SSearchProp = new RapidSymbolSearchProperties();
                    SSearchProp.SearchMethod = SymbolSearchMethod.AllSymbols;
                    SSearchProp.GlobalSymbols = true;
                    SSearchProp.Recursive = false;
                    // The RapidStorageType values map onto symbol kinds as follows. Local searches
                    // persistent variables. Persistent and Variable both search constant
                    // variables. Installed searches local variables. This mapping must match the
                    // order used in UpdateGenericDataInTask and UpdateGenericDatasPerType.
                    switch (StorageType)
                    {
                        case RapidStorageType.Local: SSearchProp.Types = SymbolTypes.PersistentVariable; break;
                        case RapidStorageType.Persistent:
                        case RapidStorageType.Variable: SSearchProp.Types = SymbolTypes.ConstantVariable;
                            break;
                        case RapidStorageType.Installed: SSearchProp.Types = SymbolTypes.LocalVariable;
                            break;
                        // Any other storage type value searches constant variables, the same as
                        // Variable and Persistent.
                        default:
                            SSearchProp.Types = SymbolTypes.ConstantVariable;
                            break;
                    }
                    // The search is filtered by data type only. The name is compared exactly in
                    // the loop below.
                    RapidSymbol[] symbolsInModule = GetRapidSymbolsInModule(module, SSearchProp, DataType);
                    if (symbolsInModule != null)
                    {
                        foreach (RapidSymbol symbol in symbolsInModule)
                        {
                            if (symbol.Name == DataName)
                            {
                                try
                                {
                                    ABB.Robotics.Controllers.RapidDomain.RapidData Data = module.GetRapidData(new string[] { symbol.Name });
                                    PpGenericDataDescription newGenData = AppSettings.DefaultRapidData.GenericRapidDatas.CopyFirstGenericDataByDataType(DataType);
                                    // Constant variable symbols get their storage type from the
                                    // data itself; the other searches take the caller's.
                                    if (SSearchProp.Types == SymbolTypes.ConstantVariable)
                                    {
                                        if (Data.IsTaskPers)
                                        {
                                            newGenData.RapidStorageType = 2; // Persistent
                                        }
                                        else
                                        {
                                            newGenData.RapidStorageType = 1; // Variable
                                        }
                                    }
                                    else
                                    {
                                        // For the persistent and local searches, the caller's
                                        // storage type is stored as its integer value.
                                        newGenData.RapidStorageType = (int)StorageType;
                                    }
                                    newGenData.DataName = DataName;
                                    newGenData.Expression = Data.StringValue;
                                    newGenData.ModuleName = module.Name;
                                    // Whether the module is a system module is passed on with the
                                    // description. A false result is only logged.
                                    if (cgd.UpdateGenericData(newGenData, module.IsSystem))
                                    {
                                        res = true;
                                    }
                                    else
                                    {
                                        // The failure message includes the RAPID text of the
                                        // value, so the log shows what could not be applied.
                                        MainClass.OutputLog(LogMessageSeverity.Information, ResManager.GetString("OUTPUT_FailedToUpdated") + ": " + Task.Name + " ", module.Name + " " + newGenData.DataType + " " + symbol.Name.ToString() + ":=" + Data.StringValue);
                                    }
                                }
                                catch (Exception exception)
                                {
                                    MainClass.OutputLog(Task.Name + " UpdateGenericData Error: ", exception.Message);
                                }
                            }
                        }
                    }
                }
            }
            return res;
        }
        private void UpdateGenericDatas(ABB.Robotics.Controllers.RapidDomain.Task Task, RsTask RsTask)
        {
            // robtarget and jointtarget are pre-seeded so that they are never scanned. Each
            // processed type name is also added in lowercase, so a type that appears several times
            // in the defaults is scanned only once.
            System.Collections.ArrayList skipTypes = new System.Collections.ArrayList();
            // These two types are listed first, so the loop below never scans them even when they
            // appear in the defaults.
            skipTypes.Add("robtarget");
            skipTypes.Add("jointtarget");
            for (int i = 0; i < AppSettings.DefaultRapidData.GenericRapidDatas.List.Count; i++)
            {
                PpGenericDataDescription desc = AppSettings.DefaultRapidData.GenericRapidDatas.List[i];
                // The comparison uses the lowercase type name, so types that differ only in case
                // in the defaults are scanned once.
                if (!skipTypes.Contains(desc.DataType.ToLower()))
                {
                    // Each data type scans every module of the task, with three symbol kinds in
                    // each module.
                    UpdateGenericDatasPerType(Task, RsTask, desc.DataType);
                    skipTypes.Add(desc.DataType.ToLower());
                }
            }
        }
        private void UpdateGenericDatasPerType(ABB.Robotics.Controllers.RapidDomain.Task Task, RsTask RsTask, string DataType)
        {
            foreach (Module module in Task.GetModules())
            {
                // Modules that cannot be read or edited are skipped, and so is the module named
                // LINKEDM.
                if (!module.IsEncoded && !module.IsNoView && !module.IsReadOnly && !module.IsViewOnly && module.Name != "LINKEDM")
                {
                    RapidSymbolSearchProperties SSearchProp = new RapidSymbolSearchProperties();
                    SSearchProp.SearchMethod = SymbolSearchMethod.AllSymbols;
                    SSearchProp.GlobalSymbols = true;
                    SSearchProp.Recursive = false;
                    // A new updater and a new copy of the default description are made for each
                    // module, so values do not carry over from one module to the next.
                    CreateGenericData cgd = new CreateGenericData(RsTask);
                    PpGenericDataDescription newGenData = AppSettings.DefaultRapidData.GenericRapidDatas.CopyFirstGenericDataByDataType(DataType);

                    // newGenData is shared across all three passes and all symbols, so every field
                    // that matters must be reset before each UpdateGenericData call. The storage
                    // type for pass 1 is decided per symbol from IsTaskPers.
                    for (int searchType = 0; searchType < 3; searchType++)
                    {
                        switch (searchType)
                        {
                            case 0:
                                {
                                    SSearchProp.Types = SymbolTypes.PersistentVariable;
                                    // The pass code is set before the search. For constant
                                    // variables it is set again for each symbol below.
                                    newGenData.RapidStorageType = 0;
                                    break;
                                }
                            case 1:
                                {
                                    SSearchProp.Types = SymbolTypes.ConstantVariable;
                                    newGenData.RapidStorageType = 2; // Persistance
                                    break;
                                }
                            case 2:
                                {

                                    SSearchProp.Types = SymbolTypes.LocalVariable;
                                    newGenData.RapidStorageType = 3; // Installed
                                    break;
                                }
                        }

                        // The search is filtered by data type only, so every symbol of this type
                        // in the module is pushed, whatever its name.
                        RapidSymbol[] symbolsInModule = GetRapidSymbolsInModule(module, SSearchProp, DataType);
                        if (symbolsInModule != null)
                        {
                            foreach (RapidSymbol symbol in symbolsInModule)
                            {
                                try
                                {
                                    // A read failure for one symbol is caught below and does not
                                    // stop the other symbols.
                                    ABB.Robotics.Controllers.RapidDomain.RapidData Data = module.GetRapidData(new string[] { symbol.Name });

                                    if (SSearchProp.Types == SymbolTypes.ConstantVariable)
                                    {
                                        if (Data.IsTaskPers)
                                        {
                                            newGenData.RapidStorageType = 2; // Persistent
                                        }
                                        else
                                        {
                                            newGenData.RapidStorageType = 1; // Variable
                                        }
                                    }
                                    // The name, value and module are overwritten for each symbol
                                    // on the shared description before it is passed to
                                    // CreateGenericData.
                                    newGenData.DataName = symbol.Name;
                                    newGenData.Expression = Data.StringValue;
                                    newGenData.ModuleName = module.Name;
                                    // A rejected update is logged at Information level, and the
                                    // scan goes on.
                                    if (!cgd.UpdateGenericData(newGenData, module.IsSystem))
                                    {
                                        MainClass.OutputLog(LogMessageSeverity.Information, ResManager.GetString("OUTPUT_FailedToUpdated") + ": " + Task.Name + " ", module.Name + " " + newGenData.DataType + " " + symbol.Name.ToString() + ":=" + Data.StringValue);
                                    }
                                }
                                catch (Exception exception)
                                {
                                    MainClass.OutputLog(Task.Name + " UpdateGenericData Error: ", exception.Message);
                                }
                            }
                        }
                    }
                }
            }
        }
        private void UpdateGenericDatasXX(ABB.Robotics.Controllers.RapidDomain.Task Task, RsTask RsTask)
        {

            foreach (Module module in Task.GetModules())
            {
                if (!module.IsEncoded && !module.IsNoView && !module.IsReadOnly && !module.IsViewOnly)
                {
                    RapidSymbolSearchProperties SSearchProp = new RapidSymbolSearchProperties();
                    SSearchProp.SearchMethod = SymbolSearchMethod.AllSymbols;
                    SSearchProp.GlobalSymbols = true;
                    SSearchProp.Recursive = false;
                    CreateGenericData cgd = new CreateGenericData(RsTask);
                    for (int i = 0; i < AppSettings.DefaultRapidData.GenericRapidDatas.List.Count; i++)
                    {
                        PpGenericDataDescription i_GenData = AppSettings.DefaultRapidData.GenericRapidDatas.List[i];
                        if (i_GenData.CanBeModifed)
                        {
                            switch (i_GenData.RapidStorageType)
                            {
                                case (int)RapidStorageType.Local: SSearchProp.Types = SymbolTypes.PersistentVariable; break;
                                case (int)RapidStorageType.Persistent: SSearchProp.Types = SymbolTypes.ConstantVariable; break;
                                case (int)RapidStorageType.Variable: SSearchProp.Types = SymbolTypes.ConstantVariable; break;
                                case (int)RapidStorageType.Installed: SSearchProp.Types = SymbolTypes.LocalVariable; break;
                                default: SSearchProp.Types = SymbolTypes.ConstantVariable; break;
                            }

                            RapidSymbol[] symbolsInModule = GetRapidSymbolsInModule(module, SSearchProp, i_GenData.DataType);
                            if (symbolsInModule != null)
                            {
                                foreach (RapidSymbol symbol in symbolsInModule)
                                {
                                    try
                                    {
                                        ABB.Robotics.Controllers.RapidDomain.RapidData Data = module.GetRapidData(new string[] { symbol.Name });

                                        if (SSearchProp.Types == SymbolTypes.ConstantVariable)
                                        {
                                            if (Data.IsTaskPers)
                                            {
                                                i_GenData.RapidStorageType = 2; // Persistent
                                            }
                                            else
                                            {
                                                i_GenData.RapidStorageType = 1; // Variable
                                            }
                                        }
                                        i_GenData.DataName = symbol.Name;
                                        i_GenData.Expression = Data.StringValue;
                                        i_GenData.ModuleName = module.Name;
                                        if (!cgd.UpdateGenericData(i_GenData, module.IsSystem))
                                        {
                                            MainClass.OutputLog(LogMessageSeverity.Information, ResManager.GetString("OUTPUT_FailedToUpdated") + ": " + Task.Name + " ", module.Name + " " + i_GenData.DataType + " " + symbol.Name.ToString() + ":=" + Data.StringValue);
                                        }
                                    }
                                    catch (Exception exception)
                                    {
                                        MainClass.OutputLog(Task.Name + " UpdateGenericData Error: ", exception.Message);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Matching is case-insensitive and covers only user modules that are readable and
        /// editable. Every routine found is logged, not just matches.
        /// </summary>
        private bool SearchTaskForProcName(ABB.Robotics.Controllers.RapidDomain.Task Task, string ProcedureName)
        {
            bool hasProcName = false;
            foreach (Module module in Task.GetModules())
            {
                if (!module.IsEncoded && !module.IsNoView && !module.IsReadOnly && !module.IsViewOnly && !module.IsSystem)
                {
                    RapidSymbolSearchProperties SSearchProp = new RapidSymbolSearchProperties();
                    SSearchProp.SearchMethod = SymbolSearchMethod.AllSymbols;
                    SSearchProp.GlobalSymbols = true;
                    SSearchProp.Recursive = false;
                    SSearchProp.Types = SymbolTypes.RapidRoutine;
                    // An empty data type searches all routines in the module, whatever their
                    // signature.
                    RapidSymbol[] symbolsInModule = GetRapidSymbolsInModule(module, SSearchProp, string.Empty);
                    if (symbolsInModule != null)
                    {
                        foreach (RapidSymbol symbol in symbolsInModule)
                        {
                            try
                            {
                                MainClass.OutputLog(LogMessageSeverity.Information, ResManager.GetString("OUTPUT_Found") + ": " + Task.Name + " ", module.Name + " " + symbol.Name.ToString());
                                // The comparison lowercases both names, so Main and main match.
                                // The scan still goes through all modules after a match.
                                if (symbol.Name.ToLower() == ProcedureName.ToLower())
                                {
                                    hasProcName = true;
                                }
                            }
                            catch (Exception exception)
                            {
                                MainClass.OutputLog(Task.Name + " SearchTaskForProcName Error: ", exception.Message);
                            }
                        }
                    }
                }
            }
            return hasProcName;
        }
        private void GetArcProc(ABB.Robotics.Controllers.RapidDomain.Task Task)
        {
        }
        private void SearchInstructionsInMMC(Controller Cont)
        {
        }
        private void SearchInstructions(ABB.Robotics.Controllers.RapidDomain.Task Task)
        {
            try
            {
                RapidSymbolSearchProperties SSearchProp = RapidSymbolSearchProperties.CreateDefaultForRoutine(false);
                SSearchProp.GlobalSymbols = true;
                SSearchProp.SearchMethod = SymbolSearchMethod.Scope;
                string pattern = "arc.*";
                RapidSymbol[] symbols = Task.SearchRapidSymbol(SSearchProp, pattern);
                if (symbols != null)
                {
                    foreach (RapidSymbol symbol in symbols)
                    {
                        try
                        {
                            if (symbol.Type == SymbolTypes.RapidRoutine)
                            {
                                MainClass.OutputLog("SearchInstructions", "Name: " + symbol.Name + " Type: " + symbol.Type.ToString());
                            }
                        }
                        catch (Exception exception)
                        {
                            MainClass.OutputLog(Task.Name + " SearchInstructions ", exception.Message);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                MainClass.OutputLog(Task.Name + " SearchInstructions ", exception.Message);
            }
        }
        /// <summary>
        /// Search failures are returned as null, and callers treat null as no symbols found.
        /// </summary>
        public static RapidSymbol[] GetRapidSymbolsInModule(Module Module, RapidSymbolSearchProperties SearchProperties, string DataType)
        {
            try
            {
                // Searches by data type with an empty name pattern. Any exception from the
                // controller is turned into null.
                return Module.SearchRapidSymbol(SearchProperties, DataType, string.Empty);
            }
            catch
            {
                return null;
            }
        }
	}
}
