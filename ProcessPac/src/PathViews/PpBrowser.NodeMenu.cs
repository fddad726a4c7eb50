/*
 * Handles the browser's context-menu commands and tree view mouse events for robot tasks:
 * importing a path file, deleting a part or a path, toggling path visibility, renaming nodes,
 * opening nodes on double-click, and showing the menu on right-click. Each handler starts from
 * m_ActiveProcTree.SelectedNode, whose Tag is a NodeBase that carries the controller index, task
 * index and node type. Those indices select the station controller and task that an LgTask wraps.
 * Changes to the station are bracketed by UndoStepStart and UndoStepEnd with the same log text,
 * and usually end with SavePartCycles on the task's PartCycles root node. MouseDown sets
 * _MouseIsDown, and MouseUp needs that flag before it shows m_Menu.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ABB.Robotics.Controllers;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using System.Linq; // Required for LINQ queries
using ABB.Robotics.Math;

using ProcessPac.Common;
using ProcessPac.GenericData;
using ProcessPac.ObjectLogic;
using ProcessPac.OtherForms;
using ProcessPac.PathImportExport;
using ProcessPac.ppUserControls;
using ProcessPac.TreeViewNodeData;
using SD = System.Drawing;
using SW = System.Windows;

namespace ProcessPac.PathViews
{
	public partial class PpBrowser : System.Windows.Forms.UserControl
	{
		#region Context menu events		

		#region mnuImport Path

		/// <summary>
		/// Imports an XML path file into the selected task. The file is checked, a target node type
		/// and a default module and path name are chosen, and FormImportPath is shown. After
		/// template and service-path checks, it creates menu data, generic data, any called setup
		/// or service procedures, then the main procedure and its instructions. All creation
		/// happens inside one undo step.
		/// </summary>
		private void mnuImport_Path_Click(object sender, EventArgs e)
		{
			// LogMessage stays empty until the undo step starts, so the catch block closes an undo
			// step only when one was opened.
			string LogMessage = "";
			try
			{
				// Clears the context menu's items before any work, including when the import is
				// later cancelled or rejected.
				m_Menu.MenuItems.Clear();

				TreeNode SelectedNode = m_ActiveProcTree.SelectedNode;
				TreeViewNodeData.NodeBase SelectedBaseNode = (TreeViewNodeData.NodeBase) SelectedNode.Tag;

				// Casts the active project to Station, then picks the controller and task by the
				// indices stored on the selected node.
				LgController LgController = new LgController(((Station) Project.ActiveProject).Irc5Controllers[SelectedBaseNode.ControllerIndex]);
				LgTask LgTask = new LgTask(LgController.Controller.Tasks[SelectedBaseNode.TaskIndex]);

				// ParentCycleNode is the node later given to SavePartCycles. It is assigned again
				// the same way before the naming step.
				TreeNode ParentCycleNode;
				if(SelectedBaseNode.NodeType == TreeViewNodeData.NodeBase.ENodeType.PartCycle)
				{
					//Selected Item is a Part Cycle, get Parent for Check
					ParentCycleNode = SelectedNode.Parent;
				}
				else
				{
					//Selected Item is not a Part Cycle: a path of a part, or a setup or service path or branch
					ParentCycleNode = MainTreeViewNode(SelectedBaseNode.ControllerIndex, SelectedBaseNode.TaskIndex, TreeViewNodeData.NodeBase.ENodeType.PartCycles);
				}

				ShellOpenFileDialog ImportPathFileDialog = new ShellOpenFileDialog();

				// The HOME folder under the controller's base directory is offered as an extra
				// location next to the last used import directory.
				string OptionalUserDirectory = Path.Combine(LgController.BaseDirectory, "HOME");

				pvAddDirectoriesForSelectFilePath(ImportPathFileDialog, ResManager.GetString(cMenuImportPath), _lastUsedImportDirectory, OptionalUserDirectory, "Path file (*.xml)|*.xml");

				if (ImportPathFileDialog.ShowDialog() == DialogResult.OK)
				{
					// Remembers the chosen folder so the next import offers it again through
					// _lastUsedImportDirectory.
					_lastUsedImportDirectory = Path.GetDirectoryName(ImportPathFileDialog.FileName);
					PpPathFile PpPathFile = new PpPathFile();

					PpPathFile.Import(ImportPathFileDialog.FileName);

					//get node type
					TreeViewNodeData.NodeBase.ENodeType ENodeType = TreeViewNodeData.NodeBase.ENodeType.ServiceCycle;

					// Only files with FileType 3 and FileVersion 1 or higher get past the next
					// check; anything else ends in the invalid-file message. IsFirstPath becomes
					// true only when an empty part cycle is selected, and it is passed to
					// CreatePathProcedure.
					bool IsFirstPath = false;

					// Existing nodes must be check for wrong mechanism type
					if(PpPathFile.FileType == 3 && PpPathFile.XmlRapidDescription.FileVersion >= 1)
					{
						// validate if the Task is created for the correct mechanism
						if(PpPathFile.XmlRapidDescription.MechanismType != (int) LgTask.Task.Mechanism.MechanismType)
						{
							// A mechanism type mismatch between the file and the task's mechanism
							// stops the import before any undo step or station change.
							string[] Message = {ResManager.GetString("MSG_NotAbleToImport"),
												ResManager.GetString("MSG_SelectedFileNotAValidFile")};

							new UserMessage(LgTask.Task.Name + " " + ResManager.GetString(cMenuImportPart), Message);
							return;
						}

						// The selection decides the kind of path to create. PartCycle and
						// ProcessPath give ProcessPath, SetupCycles or SetupCycle give SetupCycle,
						// ServiceCycles or ServiceCycle give ServiceCycle, and any other node
						// gives ProcessPath. The ServiceCycle start value is always overwritten on
						// this branch.
						if(SelectedBaseNode.NodeType == TreeViewNodeData.NodeBase.ENodeType.PartCycle)
						{
							// we know it is a part cycle as we find it by selecting a node
							ENodeType = TreeViewNodeData.NodeBase.ENodeType.ProcessPath;
							// A part cycle with no child nodes has no paths yet.
							if(SelectedNode.Nodes.Count == 0)
							{
								//If Part has no path, old first path template must be deleted
								IsFirstPath = true;
							}
						}
						else if(SelectedBaseNode.NodeType == TreeViewNodeData.NodeBase.ENodeType.ProcessPath)
						{ 
							ENodeType = TreeViewNodeData.NodeBase.ENodeType.ProcessPath;
						}
						else if(SelectedBaseNode.NodeType == TreeViewNodeData.NodeBase.ENodeType.SetupCycles ||
							SelectedBaseNode.NodeType == TreeViewNodeData.NodeBase.ENodeType.SetupCycle)
						{
							ENodeType = TreeViewNodeData.NodeBase.ENodeType.SetupCycle;
						}
						else if(SelectedBaseNode.NodeType == TreeViewNodeData.NodeBase.ENodeType.ServiceCycles ||
							SelectedBaseNode.NodeType == TreeViewNodeData.NodeBase.ENodeType.ServiceCycle)
						{
							ENodeType = TreeViewNodeData.NodeBase.ENodeType.ServiceCycle;
						}
						else
						{
							ENodeType = TreeViewNodeData.NodeBase.ENodeType.ProcessPath;
						}
					}
					else
					{
						// Reached for a wrong FileType or a FileVersion below 1. The file is
						// rejected without changing anything.
						string[] Message = { ResManager.GetString("MSG_NotAbleToImport"),
												ResManager.GetString("MSG_SelectedFileNotAValidFile")};

						new UserMessage(LgTask.Task.Name + " " + ResManager.GetString(cMenuImportPath), Message);
						return;
					}

					//make new ImportPath form and add data
					PpXmlRapidDescription XmlRapidDescription = PpPathFile.XmlRapidDescription;
					string Whatreplaced = "";

					// One form instance carries the user's choices, such as names, tool, work
					// object, reference and data options, through the rest of the import.
					FormImportPath FormExport = new FormImportPath(ResManager.GetString(cMenuImportPath));

					//Default module and path name for the imported path
					string ModuleName = LgTask.GetModuleNameOfPath(SelectedNode.Text);
					string PathName;

					// On a part cycle the module name comes from the part node's text and the path
					// name is a free name in that module. Any other selection uses the rules
					// described below.
					if(SelectedBaseNode.NodeType == TreeViewNodeData.NodeBase.ENodeType.PartCycle)
					{
						ParentCycleNode = SelectedNode.Parent;
						PathName = LgTask.GetValidPathName(ModuleName);
					}
					else
					{
						ParentCycleNode = MainTreeViewNode(SelectedBaseNode.ControllerIndex, SelectedBaseNode.TaskIndex, TreeViewNodeData.NodeBase.ENodeType.PartCycles);
						// On a setup or service branch the path goes into the branch's module and
						// its name is proposed as on a part. On the last path the suggested name
						// starts from the selected name itself. On any other path a "_" is
						// appended, so that name comes after the selected one.
						if(SelectedBaseNode.NodeType == TreeViewNodeData.NodeBase.ENodeType.SetupCycles ||
							SelectedBaseNode.NodeType == TreeViewNodeData.NodeBase.ENodeType.ServiceCycles)
						{
							ModuleName = SelectedBaseNode.NodeType == TreeViewNodeData.NodeBase.ENodeType.SetupCycles ? LgTask.VcSetupModuleName : LgTask.VcServiceModuleName;
							PathName = LgTask.GetValidPathName(ModuleName);
						}
						else if(SelectedNode.Index == SelectedNode.Parent.Nodes.Count - 1)
						{
							PathName = LgTask.GetValidPathName(SelectedBaseNode.NodeText, ModuleName);
						}
						else
						{
							PathName = LgTask.GetValidPathName(SelectedBaseNode.NodeText + "_", ModuleName);
						}
					}

					// The proposed names are written into the file description so the form can
					// show them. The names actually used are read back from FormExport after the
					// dialog closes.
					XmlRapidDescription.PathDescription.ModuleName = ModuleName;
					XmlRapidDescription.PathDescription.PathName = PathName;

					// UpdateControl returning false means the file's content could not be placed
					// in the form, and it is reported as an invalid file.
					if(FormExport.UpdateControl(LgTask, XmlRapidDescription, ENodeType, PpPathFile.RapidNames, out Whatreplaced))
					{
						// The dialog is owned by the main application window. Anything but OK
						// leaves the station unchanged.
						if(FormExport.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
						{
							//Check if all Templates are used in program if yes start import create path if no show message
							ArrayList MessageList = new ArrayList();
							// The list starts with two header lines and is passed to
							// AllTemplatesPresent. On false it is shown with a closing hint and
							// the import stops before the undo step starts.
							MessageList.Add(ResManager.GetString("MSG_NotAbleToImport"));
							MessageList.Add(ResManager.GetString("MSG_FollowingTemplatesAreMissing"));

							if(!XmlRapidDescription.AllTemplatesPresent(LgTask.Task, MessageList))
							{
								MessageList.Add(" ");
								MessageList.Add(ResManager.GetString("MSG_AddMissingTemplatesAndTryToImportAgain"));

								new UserMessage(LgTask.Task.Name + " " + ResManager.GetString(cMenuImportPath), MessageList);
								return;
							}

							//Check and display Message about new procedures be generated
							ArrayList CalledPathNameToCreateMessage = new ArrayList();

							// ServicePathsToCreate gets the header lines. When it returns true,
							// the joined text is shown with OK and Cancel, and Cancel aborts
							// before any change.
							CalledPathNameToCreateMessage.Add(ResManager.GetString("MSG_PathWillBeCreatedAutomatically"));

							CalledPathNameToCreateMessage.Add(ResManager.GetString("MSG_AndAddToServiceNode"));
							CalledPathNameToCreateMessage.Add(" ");

							if(XmlRapidDescription.ServicePathsToCreate(LgTask.Task, CalledPathNameToCreateMessage))
							{
								CalledPathNameToCreateMessage.Add(" ");
								CalledPathNameToCreateMessage.Add(ResManager.GetString("MSG_PressCancelToAbortImport"));

								string Messagetext = string.Empty;
								for(int imsg = 0; imsg < CalledPathNameToCreateMessage.Count; imsg++)
								{
									Messagetext = Messagetext + CalledPathNameToCreateMessage[imsg].ToString() + "\r\n";
								}
								if(MessageBox.Show(Messagetext,
											   InterfaceHelper.TextApplicationName + " " + LgTask.Task.Name,
											   MessageBoxButtons.OKCancel,
											   MessageBoxIcon.Asterisk) == DialogResult.Cancel)
								{
									return;
								}
							}
                            // This counter is passed by ref to every AddInstructionsFromPathFile
                            // call in this import, so it accumulates over all procedures.
                            int NrOfInstructionsAdded = 0;
							LogMessage = LgTask.Task.Name + " " + ResManager.GetString(cMenuImportPath) + ": " + FormExport.PathName;
							// From here LogMessage is non-empty, so an exception still closes this
							// undo step in the catch block.
							UndoStepStart(LogMessage);

							//Add MenuData for the Part. (Must be done before path name is added)
							if(ENodeType != TreeViewNodeData.NodeBase.ENodeType.ProcessPath &&
								FormExport.IncludeMenuData && XmlRapidDescription.PathDescription.MenuDataDescription != null)
							{
								// Menu data is declared only for setup and service paths when the
								// form asks for it. The RapidNames entry then maps the file's data
								// name to the new one, so later instructions use the new name.
								new LgGenericDataDeclaration(LgTask.Task,
										FormExport.MenuDataDescription, FormExport.ModuleName, false);
								PpPathFile.RapidNames.UpdateRapidList(XmlRapidDescription.PathDescription.MenuDataDescription.DataName,
										   FormExport.MenuDataDescription.DataName);
							}

							// Each generic data description is created in turn. Local data follows
							// the form's CreateNewProgramData choice, except menudata and
							// partdata, which never get local data. The type check ignores case.
							if(XmlRapidDescription.GenericDataDescriptions != null && XmlRapidDescription.GenericDataDescriptions.List.Count > 0)
							{
								CreateGenericData CreateGenericData = new CreateGenericData(LgTask.Task);

								for(int i = 0; i < XmlRapidDescription.GenericDataDescriptions.List.Count; i++)
								{
									//Need to check if to create local data for all 
									bool doCreateLocalData = FormExport.CreateNewProgramData;

									if(XmlRapidDescription.GenericDataDescriptions.List[i].DataType.ToLower() == "menudata")
									{
										doCreateLocalData = false;
									}
									if(XmlRapidDescription.GenericDataDescriptions.List[i].DataType.ToLower() == "partdata")
									{
										doCreateLocalData = false;
									}

									CreateGenericData.CreateNew(XmlRapidDescription.GenericDataDescriptions.List[i],
																false, PpPathFile.RapidNames, doCreateLocalData);
								}
							}

							//First check B path if Setup or Service Path, and create if missing
							if(XmlRapidDescription.CalledProcedureDescriptionsB != null && XmlRapidDescription.CalledProcedureDescriptionsB.Count > 0)
							{
								// Each B procedure that is a complete path and passes
								// IsValidPathName is created under the task's SetupCycles or
								// ServiceCycles root, chosen by its PathType. Instructions are
								// added only if the procedure can then be found and the file's
								// first procedure description has instructions.
								foreach(PpProcedureDescription AdditionalPathProcedureDescription in XmlRapidDescription.CalledProcedureDescriptionsB)
								{
									//If a path name include modules name with : then it may be a complete path name, check if file OK
									//If not then its is a missing procedure create with default name
									if(AdditionalPathProcedureDescription.IsCompletePath == true &&
										LgTask.IsValidPathName("", AdditionalPathProcedureDescription.ProcName, AdditionalPathProcedureDescription.ModuleName) == true)
									{
										TreeNode TempTreeNode;

										if(AdditionalPathProcedureDescription.PathType == TreeViewNodeData.NodeBase.ENodeType.SetupCycle)
										{
											TempTreeNode = MainTreeViewNode(SelectedBaseNode.ControllerIndex, SelectedBaseNode.TaskIndex, TreeViewNodeData.NodeBase.ENodeType.SetupCycles);
										}
										else
										{
											TempTreeNode = MainTreeViewNode(SelectedBaseNode.ControllerIndex, SelectedBaseNode.TaskIndex, TreeViewNodeData.NodeBase.ENodeType.ServiceCycles);
										}

										if(TempTreeNode != null)
										{
											// Zero translation and rotation make a neutral
											// reference. Empty tool and work object names are
											// passed for these called paths.
											Matrix4 TempMatrix = new Matrix4(new Vector3(), new Vector3());
											pvCreateSetupOrServicePathFromMenuData(TempTreeNode, AdditionalPathProcedureDescription.ProcName, AdditionalPathProcedureDescription.ModuleName, AdditionalPathProcedureDescription.MenuDataDescription, AdditionalPathProcedureDescription.HasMenuDataDescription, AdditionalPathProcedureDescription.PathType);

											RsPathProcedure RsPathProcedure = LgTask.FindPathProcedure(AdditionalPathProcedureDescription.ProcName);

											//Add path instruction
											if(XmlRapidDescription.ProcedureDescriptions[0].InstructionList.Count > 0 && RsPathProcedure != null)
											{
												LgPath LgPath = new LgPath(RsPathProcedure);
												LgPath.AddInstructionsFromPathFile(AdditionalPathProcedureDescription, "", "", TempMatrix, PpPathFile.RapidNames, null, ref NrOfInstructionsAdded, FormExport.CreateNewProgramData, FormExport.RestoreConfigSetting);
											}
										}
									}
								}
							}

							//Now create A path if Setup or Service Path, and create if missing
							if(XmlRapidDescription.CalledProcedureDescriptionsA != null && XmlRapidDescription.CalledProcedureDescriptionsA.Count > 0)
							{
								// Same handling as the B list, run afterwards for the A
								// procedures.
								foreach(PpProcedureDescription AdditionalPathProcedureDescription in XmlRapidDescription.CalledProcedureDescriptionsA)
								{
									//If a path name include modules name with : then it may be a complete path name, check if file OK
									//If not then its is a missing procedure create with default name
									if(AdditionalPathProcedureDescription.IsCompletePath == true &&
										LgTask.IsValidPathName("", AdditionalPathProcedureDescription.ProcName, AdditionalPathProcedureDescription.ModuleName) == true)
									{
										TreeNode TempTreeNode;

										if(AdditionalPathProcedureDescription.PathType == TreeViewNodeData.NodeBase.ENodeType.SetupCycle)
										{
											TempTreeNode = MainTreeViewNode(SelectedBaseNode.ControllerIndex, SelectedBaseNode.TaskIndex, TreeViewNodeData.NodeBase.ENodeType.SetupCycles);
										}
										else
										{
											TempTreeNode = MainTreeViewNode(SelectedBaseNode.ControllerIndex, SelectedBaseNode.TaskIndex, TreeViewNodeData.NodeBase.ENodeType.ServiceCycles);
										}

										if(TempTreeNode != null)
										{
											Matrix4 TempMatrix = new Matrix4(new Vector3(), new Vector3());
											pvCreateSetupOrServicePathFromMenuData(TempTreeNode, AdditionalPathProcedureDescription.ProcName, AdditionalPathProcedureDescription.ModuleName, AdditionalPathProcedureDescription.MenuDataDescription, AdditionalPathProcedureDescription.HasMenuDataDescription, AdditionalPathProcedureDescription.PathType);

											RsPathProcedure RsPathProcedure = LgTask.FindPathProcedure(AdditionalPathProcedureDescription.ProcName);

											//Add path instruction
											if(XmlRapidDescription.ProcedureDescriptions[0].InstructionList.Count > 0 && RsPathProcedure != null)
											{
												LgPath LgPath = new LgPath(RsPathProcedure);
												LgPath.AddInstructionsFromPathFile(AdditionalPathProcedureDescription, "", "", TempMatrix, PpPathFile.RapidNames, null, ref NrOfInstructionsAdded, FormExport.CreateNewProgramData, FormExport.RestoreConfigSetting);
											}
										}
									}
								}
							}

							// Create the procedure
							TreeNode NewNode = null;
							// The names from the form replace the proposals. They may differ if
							// the user edited them.
							PathName = FormExport.PathName;
							ModuleName = FormExport.ModuleName;

							// An invalid name is reported, and then replaced by a free name in the
							// chosen module instead of aborting.
							if(!LgTask.IsValidPathName(string.Empty, PathName, ModuleName))
							{
								string[] Message = {
													ResManager.GetString("MSG_Invalid_PathName_I") + ": " +
													FormExport.PathName + " " +
													ResManager.GetString("MSG_Invalid_PathName_II"),
													ResManager.GetString("MSG_Invalid_PathName_III"),
													ResManager.GetString("MSG_Invalid_PathName_IV")
												   };

								new UserMessage(LgTask.Task.Name + " " + ResManager.GetString(FormExport.PathName), Message, true);

								PathName = LgTask.GetValidPathName(ModuleName);
							}

							// Process paths are created under the selected node with the
							// IsFirstPath flag. Setup and service paths are built from the form's
							// menu data settings.
							if(ENodeType == TreeViewNodeData.NodeBase.ENodeType.ProcessPath)
							{
								NewNode = CreatePathProcedure(LgTask.Task, PathName, SelectedNode, SelectedBaseNode.NodeType, SelectedBaseNode.ControllerIndex, SelectedBaseNode.TaskIndex, SelectedBaseNode.PathViewListIndex, IsFirstPath, FormExport.ModuleName);
							}
							else
							{
								NewNode = pvCreateSetupOrServicePathFromMenuData(SelectedNode, PathName, FormExport.ModuleName, FormExport.MenuDataDescription, FormExport.IncludeMenuData, ENodeType);
							}

							// Create the instructions
							RsPathProcedure RsPathProcedureComplete = LgTask.FindPathProcedure(PathName);

							// The main procedure is looked up by its final name and filled with
							// the form's tool, work object and reference. Nothing is added when
							// the file's first procedure has no instructions.
							if(XmlRapidDescription.ProcedureDescriptions[0].InstructionList.Count > 0 && RsPathProcedureComplete != null)
							{
								LgPath LgPath = new LgPath(RsPathProcedureComplete);
								LgPath.AddInstructionsFromPathFile(XmlRapidDescription.ProcedureDescriptions[0], FormExport.ToolName, FormExport.WorkObjectName, FormExport.Reference, PpPathFile.RapidNames, null, ref NrOfInstructionsAdded, FormExport.CreateNewProgramData, FormExport.RestoreConfigSetting);
							}

							// NewNode comes from one of the two creation calls. It is scrolled
							// into view and selected.
							NewNode.EnsureVisible();
							m_ActiveProcTree.SelectedNode = NewNode;

							// Saving the part cycles happens before UndoStepEnd, so the save is
							// part of the same undo step.
							LgTask.SavePartCycles(ParentCycleNode);
							UndoStepEnd(LogMessage, false);
						}
					}
					else
					{
						string[] Message = {ResManager.GetString("MSG_NotAbleToImport"),
												ResManager.GetString("MSG_SelectedFileNotAValidFile")};

						new UserMessage(LgTask.Task.Name + " " + ResManager.GetString(cMenuImportPath), Message);
					}
				}
			}
			catch(Exception ex)
			{
				// Closes the undo step only if it had been opened, so that it is not left open
				// after a failure.
				if(LogMessage != "")
				{
					UndoStepEnd(LogMessage, false);
				}

				// The exception text is added as a third line after the standard two.
				string[] Message = {ResManager.GetString("MSG_NotAbleToImport"),
									ResManager.GetString("MSG_SelectedFileNotAValidFile"), ex.Message};

				new UserMessage(ResManager.GetString(cMenuImportPath), Message);
			}
		}

		/// <summary>
		/// Joins the message lines into one text, each followed by CRLF, so ["A","B"] gives
		/// "A\r\nB\r\n". It shows them in an OK/Cancel box titled with the application name and
		/// Header, and returns the button pressed.
		/// </summary>
		private DialogResult ShowPathToCreateMessageBox(string Header, ArrayList MessageList)
		{
			string MessageHeader = InterfaceHelper.TextApplicationName + " " + Header;
			string MessageText = string.Empty;
			for(int i = 0; i < MessageList.Count; i++)
			{
				MessageText = MessageText + MessageList[i].ToString() + "\r\n";
			}

			return MessageBox.Show(MessageText, MessageHeader, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
		}

		#endregion

		#region Remove Part

		/// <summary>
		/// Context-menu entry. It always asks for confirmation by passing true.
		/// </summary>
		private void mnuRemovePartNode_Click(object sender, EventArgs e)
		{
			PartNodeDelete(true);
		}

		/// <summary>
		/// Deletes the selected part and its paths. With IsCallFromPowerPac true the user must
		/// answer Yes first; with false it deletes without asking. Order: remove the call to the
		/// part, then each child path's call and procedure, then the part procedure and its part
		/// data, then the tree node, then save.
		/// </summary>
		public void PartNodeDelete(bool IsCallFromPowerPac)
		{
			m_Menu.MenuItems.Clear();

			TreeNode SelectedNode = m_ActiveProcTree.SelectedNode;
			TreeViewNodeData.NodeBase SelectedBaseNode = (TreeViewNodeData.NodeBase) SelectedNode.Tag;

			DialogResult MessageReply = DialogResult.No;

			if(IsCallFromPowerPac)
			{
				UserMessage UserMessage = new UserMessage(SelectedBaseNode.NodeText, UserMessage.eType.DeletePart);
				MessageReply = UserMessage.ShowDeleteMessageYesNo(MessageBoxDefaultButton.Button1);
			}

			if(!IsCallFromPowerPac || MessageReply == DialogResult.Yes)
			{
				// This LgTask is built from the node's RsData, while other handlers look the task
				// up by controller and task index.
				LgTask LgTask = new LgTask(SelectedBaseNode.RsData);

				TreeNode CycleRootNode = MainTreeViewNode(SelectedBaseNode.ControllerIndex, SelectedBaseNode.TaskIndex, TreeViewNodeData.NodeBase.ENodeType.PartCycles);

				string LogMessage = LgTask.Task.Name + " Delete Part: " + SelectedBaseNode.NodeText;
				UndoStepStart(LogMessage);

				// First delete the call in MainModule to the procedure;
				LgTask.RemoveProcCallInstructionPrivateKey(SelectedBaseNode.NodeText);

				//Delete paths
				if(SelectedNode.Nodes.Count > 0)
				{
					// Only procedures are removed inside this loop. The child tree nodes stay in
					// place, so the index walk over SelectedNode.Nodes stays valid.
					for(int i = 0; i < SelectedNode.Nodes.Count; i++)
					{
						//Delete call in main first
						LgTask.RemoveProcCallInstructionPrivateKey(SelectedNode.Nodes[i].Text);

						RsPathProcedure RsPathProcedure = LgTask.FindPathProcedure(SelectedNode.Nodes[i].Text);

						if(RsPathProcedure != null)
						{
							LgTask.Task.PathProcedures.Remove(RsPathProcedure);
						}
					}
				}

				//Delete part procedure only if to be removed too
				RsPathProcedure RsPathProcedurePart = LgTask.FindPartProcedure(SelectedNode.Text, false);

				// Part data is removed only when the part procedure names one and a partdata
				// declaration of that name exists. The procedure itself is removed either way.
				if(RsPathProcedurePart != null)
				{
					LgPartProcedure LgPartProcedure = new LgPartProcedure(RsPathProcedurePart);

					if(LgPartProcedure.PartDataName != string.Empty)
					{
						//Delete the part data
						RsGenericDataDeclaration RsGenericDataDeclaration = LgTask.FindGenericDataByTypeAndName("partdata", LgPartProcedure.PartDataName);

						if(RsGenericDataDeclaration != null)
						{
							LgTask.Task.DataDeclarations.Remove(RsGenericDataDeclaration);
						}
					}

					LgTask.Task.PathProcedures.Remove(LgPartProcedure.Path);
				}

				// The parent is selected first, so the selection no longer points at the node
				// about to be removed from the parent's collection.
				m_ActiveProcTree.SelectedNode = SelectedNode.Parent;
				m_ActiveProcTree.SelectedNode.Nodes.Remove(SelectedNode);

				m_ActiveProcTree.Refresh();
				LgTask.SavePartCycles(CycleRootNode);
				UndoStepEnd(LogMessage, false);
			}
		}
		#endregion

		#region Remove Path

		private void mnuRemovePathNode_Click(object sender, EventArgs e)
		{
			PathNodeDelete(true);
		}

		/// <summary>
		/// Deletes the selected path, after a Yes answer when IsCallFromPowerPac is true. It moves
		/// the selection to the parent, removes the tree node, the calls to the procedure and the
		/// procedure itself, refreshes any path view list that shows it, validates the go-home
		/// path, and saves the part cycles.
		/// </summary>
		public void PathNodeDelete(bool IsCallFromPowerPac)
		{
			m_Menu.MenuItems.Clear();

			TreeNode SelectedNode = m_ActiveProcTree.SelectedNode;
			TreeViewNodeData.NodeBase SelectedBaseNode = (TreeViewNodeData.NodeBase) SelectedNode.Tag;

			// The name is captured before the node is removed, because the removal and view checks
			// below all use it.
			string ProcedureName = SelectedBaseNode.NodeText;

			DialogResult MessageReply = DialogResult.No;

			if(IsCallFromPowerPac)
			{
				UserMessage UserMessage = new UserMessage(ProcedureName, UserMessage.eType.DeletePath);
				MessageReply = UserMessage.ShowDeleteMessageYesNo(MessageBoxDefaultButton.Button1);
			}

			if(!IsCallFromPowerPac || MessageReply == DialogResult.Yes)
			{
				LgTask LgTask = new LgTask(((Station) Project.ActiveProject).Irc5Controllers[SelectedBaseNode.ControllerIndex].Tasks[SelectedBaseNode.TaskIndex]);

				TreeNode CycleRootNode = MainTreeViewNode(SelectedBaseNode.ControllerIndex, SelectedBaseNode.TaskIndex, TreeViewNodeData.NodeBase.ENodeType.PartCycles);
				// ShowActiveNode runs for the parent before the undo step, so the display already
				// shows the parent when the removal starts.
				m_ActiveProcTree.SelectedNode = SelectedNode.Parent;
				ShowActiveNode();

				string LogMessage = LgTask.Task.Name + " Delete Path: " + SelectedBaseNode.NodeText;
				UndoStepStart(LogMessage);

				m_ActiveProcTree.SelectedNode.Nodes.Remove(SelectedNode);

				LgTask.RemoveProcCallInstructionPrivateKey(ProcedureName);

				LgTask.RemovePathProcedure(ProcedureName, false);

				m_ActiveProcTree.Refresh();

				// The item list at the node's PathViewListIndex is refreshed only if it shows the
				// same controller and task and has this path open. It is then pointed at the new
				// selection.
				if(m_PathView != null)
				{
					ItemListView ItemListView = m_PathView.ItemLists.List[SelectedBaseNode.PathViewListIndex];

					if(ItemListView.HasOpenNodes &&
					   ItemListView.ControllerIndex == SelectedBaseNode.ControllerIndex &&
					   ItemListView.TaskIndex == SelectedBaseNode.TaskIndex &&
					   ItemListView.PathIsOpen(ProcedureName))
					{
						ItemListView.SelectedBrowserNode = m_ActiveProcTree.SelectedNode;
						ItemListView.RefreshItemList(true);
					}
				}

				LgTask.ValidateGoHomepath();

				LgTask.SavePartCycles(CycleRootNode);
				UndoStepEnd(LogMessage, false);
			}
		}

		#endregion

		#region mnuShowPath

		/// <summary>
		/// Changes a path's visibility from the context menu. A visible path that is not open gets
		/// SelectPath(false, false), a hidden one that is not open gets SelectPath(false, true),
		/// and an open path is left as is. The tree node is updated in every case.
		/// </summary>
		private void mnuShowPath_Click(object sender, EventArgs e)
		{
			NodePath NodePath = (NodePath) m_ActiveProcTree.SelectedNode.Tag;

			string LogMessage = ((Station) Project.ActiveProject).Irc5Controllers[NodePath.ControllerIndex].Tasks[NodePath.TaskIndex].Name + " Set Visible: " + NodePath.NodeText;
			UndoStepStart(LogMessage);

			if(NodePath.LgPath.IsPathVisible && !NodePath.PathIsOpen)
			{
				NodePath.SelectPath(false, false);
			}
			else if(!NodePath.PathIsOpen)
			{
				NodePath.SelectPath(false, true);
			}

			NodePath.UpdateTreeNode(m_ActiveProcTree.SelectedNode, false);

			UndoStepEnd(LogMessage, false);

			m_Menu.MenuItems.Clear();
		}

		#endregion

		#region mnuRename

		/// <summary>
		/// Turns on label editing only for this edit. ActiveProcTree_AfterLabelEdit turns it off
		/// again.
		/// </summary>
		private void mnuRenameNode_Click(object sender, EventArgs e)
		{
			NodeBase NodeBase = (NodeBase) m_ActiveProcTree.SelectedNode.Tag;
			m_ActiveProcTree.LabelEdit = true;
			m_ActiveProcTree.SelectedNode.BeginEdit();
			m_Menu.MenuItems.Clear();
		}

		/// <summary>
		/// Applies a finished label edit according to node type. A null label means nothing was
		/// entered and the edit is cancelled. Otherwise the change runs in an undo step that also
		/// saves the part cycles, even when a rename was refused.
		/// </summary>
		private void ActiveProcTree_AfterLabelEdit(System.Object sender, NodeLabelEditEventArgs e)
		{
			m_ActiveProcTree.LabelEdit = false;
			if(e.Label != null)
			{
				TreeViewNodeData.NodeBase BaseNode = (NodeBase) e.Node.Tag;
				LgTask LgTask = new LgTask(((Station) Project.ActiveProject).Irc5Controllers[BaseNode.ControllerIndex].Tasks[BaseNode.TaskIndex]);

				string LogMessage = LgTask.Task.Name + " " + ResManager.GetString(cPopUpMenuRename) + ": " + e.Node.Text + " - " + e.Label;
				UndoStepStart(LogMessage);

				TreeNode MainPartCyclesNode;

				switch(BaseNode.NodeType)
				{
					case TreeViewNodeData.NodeBase.ENodeType.PartCycle:
						// A part cycle rename also renames its procedure and sets its module to
						// "m" plus the name, so "Part1" gets module "mPart1". Each child path then
						// gets the default module name again.
						e.Node.EndEdit(false);
						e.Node.Text = e.Label;
						BaseNode.NodeText = e.Label;

						NodePartCycle NodePartCycle = (NodePartCycle) e.Node.Tag;

						//Name path name, rename the partcycle procName
						NodePartCycle.LgPartCycleProc.Path.Name = NodePartCycle.NodeText;
						NodePartCycle.LgPartCycleProc.Path.ModuleName = "m" + NodePartCycle.NodeText;

						//Rename previous read paths
						for(int i = 0; i < e.Node.Nodes.Count; i++)
						{
							TreeNode TreeNode = e.Node.Nodes[i];
							LgTask.SetDefaultModuleName(TreeNode);
						}

						break;
					case NodeBase.ENodeType.ProcessTemplate:
						NodeProcess NodeProcess = (NodeProcess) e.Node.Tag;

						// The template's own Rename decides. On false the label reverts through
						// CancelEdit.
						if(NodeProcess.Process.Rename(LgTask.Task, e.Label))
						{
							e.Node.EndEdit(false);
							e.Node.Text = e.Label;
							NodeProcess.NodeText = e.Label;
						}
						else
						{
							e.CancelEdit = true;
						}
						break;
					case NodeBase.ENodeType.ProcessPath:
					case NodeBase.ENodeType.ServiceCycle:
					case NodeBase.ENodeType.SetupCycle:
						// RenamePath gets the new name first and the old name second. The label
						// changes only if it succeeds.
						if(LgTask.RenamePath(e.Label, BaseNode.NodeText))
						{
							e.Node.EndEdit(false);
							e.Node.Text = e.Label;
							BaseNode.NodeText = e.Label;
						}
						else
						{
							e.CancelEdit = true;
						}
						break;
					case NodeBase.ENodeType.ProcessSection:
						// Process sections can never be renamed here.
						e.CancelEdit = true;
						break;
					default:
						// Other node types only change their displayed and stored text.
						e.Node.EndEdit(false);
						e.Node.Text = e.Label;
						BaseNode.NodeText = e.Label;
						break;
				}

				MainPartCyclesNode = MainTreeViewNode(BaseNode.ControllerIndex, BaseNode.TaskIndex, NodeBase.ENodeType.PartCycles);
				LgTask.SavePartCycles(MainPartCyclesNode);

				UndoStepEnd(LogMessage, false);
			}
			else
			{
				e.CancelEdit = true;
			}
		}

		#endregion

		#endregion

		#region Tree view events

		/// <summary>
		/// Opens or edits the selected node on double-click, chosen by its node type. Unlisted
		/// types do nothing.
		/// </summary>
		private void m_ActiveProcTree_DoubleClick(System.Object sender, System.EventArgs e)
		{
			if(m_ActiveProcTree == null) return;
			if(m_ActiveProcTree.SelectedNode == null) return;
            
			switch(((NodeBase) m_ActiveProcTree.SelectedNode.Tag).NodeType)
			{
				case NodeBase.ENodeType.PartCycles:
				case NodeBase.ENodeType.PartCycle:
					// Part cycle nodes open only when they have children.
					if(m_ActiveProcTree.SelectedNode.Nodes.Count > 0)
					{
						pvOpenSelectedNode();
					}
					break;

				case NodeBase.ENodeType.ProcessPath:
				case NodeBase.ENodeType.ServiceCycle:
				case NodeBase.ENodeType.SetupCycle:
				case NodeBase.ENodeType.CalibPath:
					pvOpenSelectedNode();
					break;

				case NodeBase.ENodeType.ProcessSection:
					// An editable process section opens for editing only when the path view is
					// already open; in every other case the path view is opened.
					if(IsEnableEditProcessSection(m_ActiveProcTree.SelectedNode))
					{
						if(IsPathViewOpen())
						{
							pvEditProcessSectionNode();
						}
						else
						{
							pvOpenPathView();
						}
					}
					else
					{
						pvOpenPathView();
					}
					break;

				case NodeBase.ENodeType.ProcessTemplate:
					ShowProcessProperties();
					break;

				case NodeBase.ENodeType.ToolTemplate:
					ShowToolProperties();
					break;                
			}
		}

		private void m_ActiveProcTree_GotFocus(object sender, System.EventArgs e)
		{
            
		}

		private void m_ActiveProcTree_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		/// <summary>
		/// Left or right press on a node selects it, or re-shows it through ShowActiveNode if it
		/// was already selected, and records _MouseIsDown. A press on empty space leaves the flag
		/// unset, and any exception is swallowed.
		/// </summary>
		private void m_ActiveProcTree_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right || e.Button == MouseButtons.Left)
			{
				try
				{
					TreeNode ClickedNode = m_ActiveProcTree.GetNodeAt(e.X, e.Y);

					if(ClickedNode != null)
					{
						if(m_ActiveProcTree.SelectedNode == ClickedNode)
						{
							ShowActiveNode();
						}
						else
						{
							m_ActiveProcTree.SelectedNode = ClickedNode;
						}

						_MouseIsDown = true;
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Acts only after a MouseDown that hit a node. Right release shows the context menu at the
		/// cursor, left release clears _DragActive, and the flag is then reset.
		/// </summary>
		private void m_ActiveProcTree_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(_MouseIsDown)
			{				
				if(e.Button == MouseButtons.Right)
				{     
					m_Menu.Show(m_ActiveProcTree, new Point(e.X, e.Y));
				}
				else if(e.Button == MouseButtons.Left)
				{
					_DragActive = false;
				}

				_MouseIsDown = false;
			}			
		}
		#endregion
	}
}
