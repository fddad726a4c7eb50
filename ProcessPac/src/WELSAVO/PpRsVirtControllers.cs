/*
 * Keeps a list of controller-info entries and watches their virtual controllers for connection
 * loss. ActivateVirtControllerEvents subscribes each entry's controller to a connection handler.
 * When a disconnect arrives, the handler moves itself onto the thread that built a hidden control,
 * unsubscribes and disposes that controller, and raises ControllerDisconnected.
 * DeactivateVirtControllerEvents tears every entry down and empties the list, while the lookup
 * methods scan the list in order and return the first match, or null or false.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.Discovery;
using ABB.Robotics.Controllers.RapidDomain;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.ObjectLogic;

namespace ProcessPac.WELSAVO
{
	public class PpRsVirtControllers
	{
		#region Subclasses
		/// <summary>
		/// The only shown raise passes a null sender and empty EventArgs, so subscribers cannot
		/// tell which controller dropped.
		/// </summary>
		public delegate void VCEventHandler(object r, EventArgs e);
		#endregion //Subclasses

		#region Fields
		//ProcessPac controller list
		public PpRsControllerInfoList List;

		//Invoke Controls
		private Control invoke;
		private Control invoke2;
		private Control invoke3;
		#endregion //Fields

		#region Events
		public event VCEventHandler ControllerDisconnected;
		#endregion //Events

		#region Structors
		public PpRsVirtControllers()
		{
			List = new PpRsControllerInfoList();

			invoke = new Control();
			// CreateControl creates the window handle on the constructing thread, and Invoke needs
			// that handle to marshal calls back to this thread later.
			invoke.CreateControl();

			invoke2 = new Control();
			invoke2.CreateControl();

			invoke3 = new Control();
			invoke3.CreateControl();
		}
		#endregion //Structors

		#region Methods
		//=======================================================================
		public void ActivateVirtControllerEvents()
		{
			// Only entries that already hold a controller are subscribed, and each call adds
			// another subscription to the same handler.
			for (int i = 0; i < List.Count; i++)
			{
				if (List[i].VirtController != null)
				{
					List[i].VirtController.ConnectionChanged += VirtController_ConnectionChanged;
				}
			}
		}
		
		//=======================================================================
		public void DeactivateVirtControllerEvents()
		{
			if (List != null)
			{
				for (int i = 0; i < List.Count; i++)
				{
					if (List[i].VirtController != null)
					{
						// Only connected controllers are unsubscribed, logged off and disposed
						// here; a disconnected one is just dropped, since the disconnect handler
						// already unsubscribes and disposes the controller that raised the event.
						if (List[i].VirtController.Connected)
						{
							// Errors from log-off or dispose are swallowed, so the reference is
							// still cleared and the loop goes on to the remaining entries.
							try
							{
								List[i].VirtController.ConnectionChanged -= VirtController_ConnectionChanged;
								List[i].ControllerLogOff();
								List[i].VirtController.Dispose();
							}
							catch
							{ }
							List[i].VirtController = null;
						}
						else
						{
							List[i].VirtController = null;
						}
					}
				}
				// After this, every lookup returns null or false until new entries are added.
				List.Clear();
			}
		}
		
		//=======================================================================
		private void VirtController_ConnectionChanged(object sender, ConnectionChangedEventArgs e)
		{
			// Any exception from the marshalled call, the dispose or a subscriber is swallowed
			// here.
			try
			{
				// When raised on a worker thread, the handler re-invokes itself synchronously on
				// invoke's thread, so the teardown and the ControllerDisconnected subscribers run
				// there.
				if (invoke.InvokeRequired)
				{
					EventHandler<ConnectionChangedEventArgs> CCe = VirtController_ConnectionChanged;
					invoke.Invoke(CCe, new object[] { sender, e });
				}
				else
				{
					// Connect notifications, where Connected is true, do nothing.
					if (e.Connected == false)
					{
						Controller _controller = sender as Controller;
						if (_controller != null)
						{
							// Only the controller that raised the event is detached; its entry in
							// List still holds the reference.
							_controller.ConnectionChanged -= VirtController_ConnectionChanged;
							_controller.Dispose();
							_controller = null;
						}
						
						EventArgs evt = new EventArgs();
						if (ControllerDisconnected != null)
						{
							ControllerDisconnected(null, evt);
						}
					}
				}	
			}
			catch (Exception)
			{}
		}
		
		//=======================================================================
		private void VcTask_ProgramPointerChanged(object sender, ABB.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs e)
		{
			try
			{
				// Uses the same marshalling pattern through invoke3. A null sender on a worker
				// thread is dropped rather than marshalled.
				if (invoke3.InvokeRequired)
				{
					if (sender != null)
					{
						EventHandler<ProgramPositionEventArgs> CCe = VcTask_ProgramPointerChanged;
						invoke3.Invoke(CCe, new object[] { sender, e });
					}
				}
				else
				{
					Task _VcTask = sender as Task;
					if (_VcTask != null)
					{
						// Logs the module, the routine and the starting row of the new program
						// position, then the task name; a sender that is not a Task logs nothing.
						MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Information, ResManager.GetString("OUTPUT_PPChangedModule") + ": " + e.Position.Module.ToString(), ResManager.GetString("OUTPUT_Routine") + ": " + e.Position.Routine.ToString() + " " + ResManager.GetString("OUTPUT_Range") + ": " + e.Position.Range.Begin.Row.ToString());
						MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Information, ResManager.GetString("OUTPUT_PPChangedTask") + ": " + _VcTask.Name, "");
					}
				}
			}
			catch
			{}
		}
		
		//=======================================================================
		/// <summary>
		/// Dispose 
		/// </summary>
		public void Dispose()
		{
			// Releases only the marshalling controls; the entries in List and their controllers
			// are not touched here.
			invoke.Dispose();
			invoke2.Dispose();
			invoke3.Dispose();
		}
		
		//=======================================================================
		public bool ContainsRsController(string BaseDirectory)
		{
			// Uses ordinal string equality, so paths that differ in case or in a trailing
			// separator count as different controllers.
			for (int i = 0; i < List.Count; i++)
			{
				if (List[i].BaseDirectory == BaseDirectory)
				{
					return true;
				}
			}
			return false;
		}
		
		//=======================================================================
		public PpRsControllerInfo FindRsControllerInfo(RsIrc5Controller RsController)
		{
			try
			{
				// Derives the base directory from the station controller, then matches like the
				// string overload. Any failure, including one inside LgController, is logged as an
				// error and returns null, the same result as no match.
				LgController lgC = new LgController(RsController);
				string _BaseDirectory = lgC.BaseDirectory;
				
				for (int i = 0; i < List.Count; i++)
				{
					if (List[i].BaseDirectory == _BaseDirectory)
					{
						return List[i];
					}
				}
			}
			catch
			{
				MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Error, "FindRsControllerInfo", ResManager.GetString("OUTPUT_NotAbleToFindControllerInfo"));
			}
			return null;
		}
		
		//=======================================================================
		public PpRsControllerInfo FindRsControllerInfo(string BaseDirectory)
		{
			for (int i = 0; i < List.Count; i++)
			{
				if (List[i].BaseDirectory == BaseDirectory)
				{
					return List[i];
				}
			}
			return null;
		}
		
		//=======================================================================
		public PpRsControllerInfo FindRsControllerInfo(int ControllerIndex)
		{
			// Returns the first entry with this index; later entries with the same index are never
			// reached.
			for (int i = 0; i < List.Count; i++)
			{
				if (List[i].ControllerIndex == ControllerIndex)
				{
					return List[i];
				}
			}
			return null;
		}
		
		//=======================================================================
		public ABB.Robotics.Controllers.Controller GetVirtController(string BaseDirectory)
		{
			for (int i = 0; i < List.Count; i++)
			{
				if (List[i].BaseDirectory == BaseDirectory)
				{
					return List[i].VirtController;
				}
			}
			return null;
		}
		
		//=======================================================================
		public ABB.Robotics.Controllers.Controller GetVirtController(int ControllerIndex)
		{
			for (int i = 0; i < List.Count; i++)
			{
				if (List[i].ControllerIndex == ControllerIndex)
				{
					return List[i].VirtController;
				}
			}
			return null;
		}
		
		//=======================================================================
		public bool HasProductionManager(int ControllerIndex)
		{
			// An unknown index gives false, the same result as a controller without the feature.
			PpRsControllerInfo csi = FindRsControllerInfo(ControllerIndex);
			if (csi != null)
			{
				return csi.HasProductionManager;
			}
			else
			{
				return false;
			}
		}
		
		//=======================================================================
		public bool HasMultiMoveCoordinated(int ControllerIndex)
		{
			PpRsControllerInfo csi = FindRsControllerInfo(ControllerIndex);
			if (csi != null)
			{
				return csi.HasMultiMoveCoordinated;
			}
			else
			{
				return false;
			}
		}
		
		#endregion //Methods
	} //End of PpRsVirtControllers class

	//###########################################################################
	//###########################################################################

	public class PpRsControllerInfoList : ICollection
	{
		/// <summary>
		/// Entries can only be added through Add, which takes PpRsControllerInfo, so the indexer's
		/// cast holds for entries added that way.
		/// </summary>
		private ArrayList _List = new ArrayList();

		public PpRsControllerInfo this[int index]
		{
			get
			{
				// An out-of-range index throws ArgumentOutOfRangeException from ArrayList.
				return (PpRsControllerInfo) _List[index];
			}
		}

		public void CopyTo(Array a, int index)
		{
			_List.CopyTo(a, index);
		}

		public int Count
		{
			get
			{
				return _List.Count;
			}
		}

		public object SyncRoot
		{
			get
			{
				// Nothing locks internally, so code that shares the list across threads must lock
				// on SyncRoot itself.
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
			// Items come out as object and need a cast. The enumerator throws if Add or Clear runs
			// during enumeration.
			return _List.GetEnumerator();
		}
		
		public void Add(PpRsControllerInfo NewControllerInfo)
		{
			_List.Add(NewControllerInfo);
		}
		
		public void Clear()
		{
			_List.Clear();
		}
	}
}
