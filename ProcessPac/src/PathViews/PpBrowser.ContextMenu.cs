/*
 * Builds the right-click menu of the process tree from the type and open state of the selected
 * node, and handles the calibration screenshot and properties commands. m_Menu_Popup clears m_Menu
 * and refills it on each popup, so every item it offers comes from the node selected at that
 * moment. The calibration handlers read m_ActiveProcTree.SelectedNode and wrap their work in an
 * undo step. UndoStepStart is always paired with UndoStepEnd in a finally block, so the step
 * closes even when the dialog or editor throws. Failures are written to the log through
 * MainClass.OutputLog and are not rethrown to the menu.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Printing;
using ABB.Robotics.Math;
using ABB.Robotics.Controllers;
using System.IO;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.RobotStudio.Environment;
using ProcessPac.TreeViewForms;
using ProcessPac.TreeViewNodeData;
using ProcessPac.ObjectLogic;
using ProcessPac.OtherForms;
using ProcessPac.PpSettingCtrl;
using ProcessPac.ppSupport;
using System.Security.Cryptography;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Xml.Serialization;

namespace ProcessPac.PathViews
{
    /// <summary>
    /// PpBrowser は、プロセス機能情報の一覧表示を行います
    /// </summary>
    public partial class PpBrowser : System.Windows.Forms.UserControl
    {
        #region イベント ハンドラ
        //右クリックポップアップメニューの表示処理
        //select node
        private void m_Menu_Popup(object sender, System.EventArgs e)
        {
            // While an undo is running or the menu system is switched off, the method returns
            // before the clear below, so the menu keeps whatever items it already holds.
            if ((_UndoActive) || (!_MenuSystemActive)) return;

            // The menu is rebuilt from scratch on every popup, so items added for a previously
            // selected node never carry over.
            m_Menu.MenuItems.Clear();

            // A node must be selected and its Tag must hold a NodeBase; a null selection or
            // another Tag type throws here, before any item is added.
            NodeBase nodeData = (NodeBase)m_ActiveProcTree.SelectedNode.Tag;
            NodeBase.ENodeType nodeType = nodeData.NodeType;

            // Each case appends its items in display order. The visibility, delete and rename
            // items added after the switch therefore always come after the type-specific ones.
            switch (nodeType)
            {
                case NodeBase.ENodeType.Robot:
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuProerties) + "...", new System.EventHandler(this.mnuShowTaskProperties_Click)));
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuRefresh), new System.EventHandler(this.mnuRefresh_Click)));
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuImportActionInstruction) + "...", new EventHandler(mnuImportActionInstruction_Click)));
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuImportMoveInstruction) + "...", new System.EventHandler(this.mnuImportMoveInstruction_Click)));
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuImportProcessDefinition) + "...", new System.EventHandler(this.mnuImportProcessDefinition_Click)));
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuSyncToVC) + "...", new System.EventHandler(this.mnuSyncToVC_Click)));
                    LgTask lgTask = new LgTask(nodeData.RsData);
                    // The entry-point item is added only when the task's entry point equals
                    // "PpTempSim" exactly, compared case-sensitively as an ordinary string.
                    if (lgTask.Task.EntryPoint == "PpTempSim")
                    {
                        m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuSetMainAsEntryPoint) + "...", new System.EventHandler(this.mnuSetMainAsEntryPoint_Click)));
                    }
                    break;


                case NodeBase.ENodeType.Templates:
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuReloadTmpl) + "...", new System.EventHandler(this.mnuReloadTmpl_Click)));
                    break;

                case NodeBase.ENodeType.ProcessTemplates:
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuImportProcessTmpl) + "...", new System.EventHandler(this.mnuImportProcessTmpl_Click)));
                    break;

                case NodeBase.ENodeType.ProcessTemplate:
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuProerties) + "...", new System.EventHandler(this.mnuShowProcessProperties_Click)));
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuCopyProcessTmpl), new EventHandler(mnuCopyProcessTmpl_Click)));
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuSaveProcessTmpl) + "...", new EventHandler(mnuSaveProcessTmpl_Click)));
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuDelete), new EventHandler(mnuDeleteProcessTmpl_Click)));




                    break;

                case NodeBase.ENodeType.CuttingParamTables:
                    // The cutting-table list reuses the process template import label, but the
                    // item is routed to the cutting parameter table import handler.
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuImportProcessTmpl) + "...", new EventHandler(mnuImportCuttingParamtersTable_Click)));
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuProerties) + "...", new System.EventHandler(this.mnuShowCuttingParamtersTablesList_Click)));
                    break;

                case NodeBase.ENodeType.CuttingParamTable:
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuProerties) + "...", new EventHandler(mnuShowCuttingParamtersTableProperties_Click)));
                    // The copy item reuses the process template copy label, but its click copies
                    // the cutting parameter table.
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuCopyProcessTmpl), new EventHandler(mnuCopyCuttingParamTable_Click)));
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuSaveCuttingParamTable) + "...", new EventHandler(mnuSaveCuttingParamTable_Click)));
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuDelete), new EventHandler(mnuDeleteCuttingParamTable_Click)));
                    break;

                case NodeBase.ENodeType.CuttingTableRule:
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuProerties) + "...", new EventHandler(mnuShowCuttingTableRulesProperties_Click)));
                    break;

                case NodeBase.ENodeType.SearchTemplates:
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuImportProcessTmpl) + "...", new EventHandler(mnuImportProcessTmpl_Click)));
                    break;

                case NodeBase.ENodeType.ToolTemplate:
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuProerties) + "...", new System.EventHandler(this.mnuShowToolProperties_Click)));
                    break;

                case NodeBase.ENodeType.PartCycles:
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuCreatePart) + "...", new EventHandler(mnuCreatePart_Click)));
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cMenuImportPart) + "...", new EventHandler(mnuImport_Part_Click)));
                    break;

                case NodeBase.ENodeType.PartCycle:
                    // An open part cycle offers only the close item, so properties, create, export
                    // and delete stay hidden until the path is closed.
                    if (IsPathOpen(m_ActiveProcTree.SelectedNode))
                    {
                        m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuClosePath), new System.EventHandler(this.mnuPathClose_Click)));
                    }
                    else
                    {
                        m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuProerties) + "...", new EventHandler(mnuShowPartProperties_Click)));
                        // A part cycle with child nodes also gets open, sync, and export items.
                        // Without children it gets only the create and import items.
                        if (m_ActiveProcTree.SelectedNode.Nodes.Count > 0)
                        {
                            m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuOpenPath), new EventHandler(mnuPathOpen_Click)));
                            m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuCreatePart) + "...", new EventHandler(mnuCreatePart_Click)));
                            m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuCreateProcessPath), new EventHandler(mnuCreateProcessPath_Click)));
                            m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuSyncToVC) + "...", new EventHandler(mnuSyncToVC_Click)));
                            m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cMenuExportPart) + "...", new System.EventHandler(this.mnuExport_Part_Path_Click)));
                            m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cMenuImportPart) + "...", new EventHandler(mnuImport_Part_Click)));
                            m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cMenuImportPath) + "...", new EventHandler(mnuImport_Path_Click)));
                        }
                        else
                        {
                            m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuCreatePart) + "...", new EventHandler(mnuCreatePart_Click)));
                            m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuCreateProcessPath), new System.EventHandler(this.mnuCreateProcessPath_Click)));

                            m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cMenuImportPart) + "...", new EventHandler(mnuImport_Part_Click)));
                            m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cMenuImportPath) + "...", new EventHandler(mnuImport_Path_Click)));
                        }
                        // Delete is added in both branches of a closed part cycle, after the items
                        // that depend on the child count.
                        m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuDelete), new System.EventHandler(this.mnuRemovePartNode_Click)));
                    }
                    break;

                case NodeBase.ENodeType.SetupCycles:
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuCreateSetupPath) + "...", new EventHandler(mnuCreateSetupPath_Click)));
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cMenuImportPath) + "...", new EventHandler(mnuImport_Path_Click)));
                    break;

                case NodeBase.ENodeType.ServiceCycles:
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuCreateServicePath) + "...", new EventHandler(mnuCreateServicePath_Click)));
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cMenuImportPath) + "...", new EventHandler(mnuImport_Path_Click)));
                    break;

                case NodeBase.ENodeType.ProcessPath:
                    // The Tag is cast to NodePath, so a ProcessPath node must carry a NodePath. An
                    // open path shows only the close item.
                    if (((NodePath)m_ActiveProcTree.SelectedNode.Tag).PathIsOpen)
                    {
                        m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuClosePath), new System.EventHandler(this.mnuPathClose_Click)));
                    }
                    else
                    {
                        m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuOpenPath), new EventHandler(mnuPathOpen_Click)));
                        m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuCreateProcessPath), new EventHandler(mnuCreateProcessPath_Click)));
                        m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuSyncToVC) + "...", new EventHandler(mnuSyncToVC_Click)));
                        m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cMenuExportPath) + "...", new EventHandler(mnuExport_Part_Path_Click)));
                        m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cMenuImportPath) + "...", new EventHandler(mnuImport_Path_Click)));
                    }
                    break;

                case NodeBase.ENodeType.SetupCycle:
                    // Same open/closed split as process paths, except that a closed setup cycle
                    // also gets a properties item and a create-setup-path item.
                    if (((NodePath)m_ActiveProcTree.SelectedNode.Tag).PathIsOpen)
                    {
                        m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuClosePath), new System.EventHandler(this.mnuPathClose_Click)));
                    }
                    else
                    {
                        // Setup and service cycles share one properties handler.
                        m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuProerties) + "...", new EventHandler(mnuShowSetupOrServiceProperties_Click)));
                        m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuOpenPath), new EventHandler(mnuPathOpen_Click)));
                        m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuCreateSetupPath) + "...", new EventHandler(mnuCreateSetupPath_Click)));
                        m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuSyncToVC) + "...", new EventHandler(mnuSyncToVC_Click)));
                        m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cMenuExportPath) + "...", new EventHandler(mnuExport_Part_Path_Click)));
                        m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cMenuImportPath) + "...", new EventHandler(mnuImport_Path_Click)));
                    }
                    break;

                case NodeBase.ENodeType.ServiceCycle:
                    // A service cycle follows the setup cycle layout, with the create item
                    // switched to a service path.
                    if (((NodePath)m_ActiveProcTree.SelectedNode.Tag).PathIsOpen)
                    {
                        m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuClosePath), new System.EventHandler(this.mnuPathClose_Click)));
                    }
                    else
                    {
                        m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuProerties) + "...", new EventHandler(mnuShowSetupOrServiceProperties_Click)));
                        m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuOpenPath), new EventHandler(mnuPathOpen_Click)));
                        m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuCreateServicePath) + "...", new EventHandler(mnuCreateServicePath_Click)));
                        m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuSyncToVC) + "...", new EventHandler(mnuSyncToVC_Click)));
                        m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cMenuExportPath) + "...", new EventHandler(mnuExport_Part_Path_Click)));
                        m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cMenuImportPath) + "...", new EventHandler(mnuImport_Path_Click)));
                    }
                    break;

                case NodeBase.ENodeType.ProcessSection:
                    // The parent's Tag is cast to NodePath, so a process section must sit directly
                    // under a path node or this cast throws.
                    NodePath pathData = (NodePath)m_ActiveProcTree.SelectedNode.Parent.Tag;
                    // Open state is checked on the section node itself, and the open item is
                    // offered only when its path is closed.
                    if (!IsPathOpen(m_ActiveProcTree.SelectedNode))
                    {
                        m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuOpenPath), new EventHandler(mnuPathOpen_Click)));
                    }
                    // The edit label is looked up by a literal resource key instead of one of the
                    // shared menu constants.
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString("BROWSER_POPUPMENU_EDIT"), new EventHandler(mnuEditProcessSection_Click)));
                    // The edit item is the last item added, so Count - 1 addresses it. For
                    // example, with Open and Edit present the count is 2 and index 1 is set. It is
                    // enabled only when a path view is open and the section allows editing.
                    if (IsPathViewOpen() && IsEnableEditProcessSection(m_ActiveProcTree.SelectedNode))
                        m_Menu.MenuItems[m_Menu.MenuItems.Count - 1].Enabled = true;
                    else
                        m_Menu.MenuItems[m_Menu.MenuItems.Count - 1].Enabled = false;
                    // Delete and the optimization settings item are offered whether or not the
                    // path is open.
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuDelete), new EventHandler(mnuDeleteProcessSection_Click)));
                    string s = string.Empty;
                    // The optimization label comes from the "OptView_Setting" resource key.
                    s = ResManager.GetString("OptView_Setting");

                    m_Menu.MenuItems.Add(new MenuItem(s, new EventHandler(mnuOptimizationProcessSection_Click)));
                    break;

                case NodeBase.ENodeType.CalibrationList:
                    // This label comes from the ppText resource class, not from ResManager, and
                    // gets the same "..." suffix as other dialog items.
                    m_Menu.MenuItems.Add(new MenuItem(ProcessPac.Resources.ppText.TXT_CALIB_TITLE + "...", new EventHandler(mnuCreateCalib_Click)));
                    break;

                case NodeBase.ENodeType.Calibration:
                    // Calibration nodes get rename, delete, and screenshot. The screenshot handler
                    // opens the calibration picture dialog.
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuRename), new EventHandler(mnuRenameNode_Click)));
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuDelete), new EventHandler(mnuCalibRemove_Click)));
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuScreenShot), new EventHandler(mnuCalibPointScreenShot_Click)));
                    break;

                case NodeBase.ENodeType.CalibrationPoint:
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuProerties), new EventHandler(mnuCalibPointShowProperties_Click)));
                    break;

                case NodeBase.ENodeType.CalibWobj:
                    m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuDelete), new EventHandler(mnuCalibWOBJRemove_Click)));
                    break;

                // These node types add nothing in the switch. They can still get a rename item
                // below when AllowLabelEdit is set.
                case NodeBase.ENodeType.GeometryTemplates:
                case NodeBase.ENodeType.GeometryTemplate:
                case NodeBase.ENodeType.SearchTemplate:
                case NodeBase.ENodeType.SearchSequence:
                case NodeBase.ENodeType.ToolTemplates:
                    break;
            }

            // Path procedure nodes are treated as NodePath, and every extra item below depends on
            // the path being closed.
            if (nodeData.IsPathProcedure)
            {
                NodePath pdat = (NodePath)m_ActiveProcTree.SelectedNode.Tag;

                // The visibility toggle is shown only for a closed path, and its check mark copies
                // LgPath.IsPathVisible. A closed visible path gets a checked item, a closed hidden
                // path an unchecked one, and an open path gets no toggle.
                if (pdat.LgPath.IsPathVisible && !pdat.PathIsOpen)
                {
                    // Add returns the index of the new item, which is then used to attach the
                    // click handler and set the check mark.
                    int num = this.m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuPathVisible)));
                    this.m_Menu.MenuItems[num].Click += new System.EventHandler(this.mnuShowPath_Click);
                    this.m_Menu.MenuItems[num].Checked = true;
                }
                else
                    if (!pdat.PathIsOpen)
                    {
                        int num = this.m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuPathVisible)));
                        this.m_Menu.MenuItems[num].Click += new System.EventHandler(this.mnuShowPath_Click);
                        this.m_Menu.MenuItems[num].Checked = false;
                    }

                // Path deletion is offered only while the path is closed.
                if (!pdat.PathIsOpen)
                {
                    this.m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuDelete), new System.EventHandler(this.mnuRemovePathNode_Click)));
                }
                // Among path procedures, rename is limited to closed ProcessPath nodes that allow
                // label editing. Setup and service cycles never get it here.
                if (pdat.AllowLabelEdit && !pdat.PathIsOpen && nodeData.NodeType == NodeBase.ENodeType.ProcessPath)
                {
                    this.m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuRename), new System.EventHandler(this.mnuRenameNode_Click)));
                };
            }
            else
            {
                // For other node types, rename depends only on AllowLabelEdit. It is appended
                // after any type-specific items.
                if (nodeData.AllowLabelEdit)
                {
                    this.m_Menu.MenuItems.Add(new MenuItem(ResManager.GetString(cPopUpMenuRename), new System.EventHandler(this.mnuRenameNode_Click)));
                }
            }
        }
        #endregion

        #region メソッド

        /// <summary>
        /// Opens the modal screenshot dialog for a calibration node, passing it the targets of the
        /// node's calibration points and a picture name. Afterwards it restores the main view's
        /// graphic settings and clears temporary graphics and the selection.
        /// </summary>
        private void startUpCalibScreenShot(TreeNode tr)
        {
            GraphicControl graphicControl = PpHelper.GetMainGraphicControl();
            // With no main graphic control the method returns before any undo step starts, so
            // nothing needs to be ended.
            if (graphicControl is null)
            {
                return;
            }

            // The current view settings are copied into a detached control so that the finally
            // block can copy them back after the dialog has changed the view.
            GraphicControl graphicCloneControl = new GraphicControl();
            GraphicControl.CopySettings(graphicControl, graphicCloneControl);

            // The caller must pass a node whose Tag is a NodeCalibration; any other Tag makes
            // nodeCalib null, and the next call then fails.
            NodeCalibration nodeCalib = tr.Tag as NodeCalibration;
            LgTask lgTask = NodeBase.GetLgTask(nodeCalib);
            // The undo step name is built from the task name, a fixed label, and the node text.
            // The matching UndoStepEnd in finally uses the same name.
            string methodName = UserMessage.GetUndoStepName(lgTask.Task.Name, "Screen Shot for calibration point", tr.Text);
            this.UndoStepStart(methodName, false);
            FormCalibPtScreenShot m_FormCalibPt = null;
             
            try
            {
                m_FormCalibPt = new FormCalibPtScreenShot(nodeCalib.NodeText);
                // The dialog's top-left corner is placed at the mouse cursor in screen
                // coordinates.
                int iMousePosX = System.Windows.Forms.Control.MousePosition.X;
                int iMousePosY = System.Windows.Forms.Control.MousePosition.Y;
                m_FormCalibPt.Location = new System.Drawing.Point(iMousePosX, iMousePosY);
                m_FormCalibPt.FormBorderStyle = FormBorderStyle.FixedDialog;

                //***calib pts***
                System.Collections.ArrayList calibPoints = new System.Collections.ArrayList();
                // Only direct children tagged NodeCalibPoint contribute a target, in tree order.
                // Children of other types are skipped.
                foreach (TreeNode tn in tr.Nodes)
                {
                    if (tn.Tag is NodeCalibPoint)
                    {
                        NodeCalibPoint nodeCalibPoint = tn.Tag as NodeCalibPoint;
                        calibPoints.Add(nodeCalibPoint.LgCalibPoint.Target);
                    }
                }
                DateTime date = DateTime.Now;
                string pictureName = string.Empty;
                // A null PictureName leaves pictureName empty, so the same generation path below
                // handles both null and empty names.
                if ((tr.Tag as NodeCalibration).PictureName is object)
                {
                    pictureName = (tr.Tag as NodeCalibration).PictureName;
                }
                // A new name is generated as the node text, an underscore, an eight-digit date, an
                // underscore, a six-digit 24-hour time, and ".jpg". The node's PartName is set
                // from _selectedPart only in this case, so an existing picture keeps its part.
                if (pictureName == string.Empty)
                {
                    string s = date.ToString("_yyyyMMdd_HHmmss");
                    pictureName = nodeCalib.NodeText + s + ".jpg";
                    nodeCalib.PartName = _selectedPart;
                }
                // The dialog receives the point targets, the tree node, the chosen file name, and
                // the part name before it is shown.
                m_FormCalibPt.UpdateControl(calibPoints, tr, pictureName, nodeCalib.PartName);
                // The task's parent is cast to RsIrc5Controller; any other parent type throws and
                // ends in the catch below.
                LgController lgController = new LgController((RsIrc5Controller)lgTask.Task.Parent);
                // The class field strPictureCalibPtsName is set to BaseDirectory/HOME/pictureName
                // before the dialog opens.
                strPictureCalibPtsName = System.IO.Path.Combine(System.IO.Path.Combine(lgController.BaseDirectory, "HOME"), pictureName);
                // Shown modally and owned by the main window, so execution waits here until the
                // user closes it.
                m_FormCalibPt.ShowDialog(UIEnvironment.MainWindow);
            }
            catch (Exception ex)
            {
                // Errors are logged with the undo step name and are not rethrown; the finally
                // block still ends the undo step and restores the view.
                MainClass.OutputLog(LogMessageSeverity.Error, methodName, ResManager.GetString("_FAILED") + ex.Message);
            }
            finally
            {
                // Null-conditional calls cover a failure inside the dialog constructor, where no
                // form exists to deactivate or dispose.
                m_FormCalibPt?.DeactivateControl();
                m_FormCalibPt?.Dispose();
                // The undo step is ended before the graphics are restored, so the restore does not
                // become part of that step.
                UndoStepEnd(methodName, false);
                // A separate try keeps a failure in the graphics restore from escaping the finally
                // block; such a failure is only logged.
                try
                {
                    // restore graphics
                    GraphicControl.CopySettings(graphicCloneControl, graphicControl);
                    // The view's root object is expected to be a Station; if it is not, station is
                    // null and the next line throws into the inner catch.
                    Station station = graphicControl.RootObject as Station;
                    // Removes temporary graphics and clears the selection, then redraws the view
                    // so the restored settings take effect.
                    station.TemporaryGraphics.RemoveAll();
                    ABB.Robotics.RobotStudio.Selection.SelectedObjects.Clear();
                    graphicControl.Update();
                    // The view is framed on the first graphic component, and only when the station
                    // has one.
                    if (station.GraphicComponents.Count > 0)
                    {
                        PpHelper.ExamineObjectBySize(graphicControl, station.GraphicComponents[0]);
                    }
                }
                catch (Exception ex)
                {
                    MainClass.OutputLog(LogMessageSeverity.Error, "PpBrowser: startUpCalibScrenShot: ", ex.Message);
                }
            }
        }

        //Show pictures of calibration
        private void mnuCalibPointScreenShot_Click(object sender, System.EventArgs e)
        {
            // The popup items are cleared before the dialog is shown, so the menu is rebuilt on
            // its next popup.
            m_Menu.MenuItems.Clear();
            TreeNode tr = m_ActiveProcTree.SelectedNode;
            startUpCalibScreenShot(tr);
            // After the dialog closes, the machining data structure is saved starting from the
            // calibration node's parent. This save runs even if the screenshot step logged an
            // error.
            NodeBase.GetLgTask(tr.Tag as NodeBase).SaveMachiningDataStructure(tr.Parent);
        }

        //Show properties of calibration points
        private void mnuCalibPointShowProperties_Click(object sender, System.EventArgs e)
        {
            // Clears the popup items and then opens the calibration point editor as a tool control
            // inside an undo step.
            m_Menu.MenuItems.Clear();
            TreeNode tr = m_ActiveProcTree.SelectedNode;
            // The selected node's Tag must be a NodeCalibPoint so that its task can be resolved
            // for the undo step name.
            LgTask lgTask1 = NodeBase.GetLgTask(tr.Tag as NodeCalibPoint);
            string methodName = UserMessage.GetUndoStepName(lgTask1.Task.Name, "Show properties of calibration point", tr.Text);
            UndoStepStart(methodName, false);
            try
            {
                System.Windows.Forms.Control propertyCtrl = new CalibrationPointEditor(tr);
                // The editor control is built from the selected tree node and handed to the tool
                // control service without further arguments.
                ToolControlServices.ShowToolControl(propertyCtrl, null, null);
            }
            catch (Exception exp)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, methodName, ResManager.GetString("_FAILED") + exp.Message);
            }
            finally
            {
                UndoStepEnd(methodName, false);
            }
        }

        //Show properties of calibration workobject
        private void mnuCalibWobjProperties_Click(object sender, System.EventArgs e)
        {
            // Works on the selected calibration workobject node and shows a single shared
            // workobject form inside an undo step.
            m_Menu.MenuItems.Clear();
            TreeNode tr = m_ActiveProcTree.SelectedNode;
            LgTask lgTask = NodeBase.GetLgTask(tr.Tag as NodeCalibWOBJ);
            string methodName = UserMessage.GetUndoStepName(lgTask.Task.Name, "Show properties of calibration point", tr.Text);
            UndoStepStart(methodName, false);
            try
            {
                // The workobject form is created once and kept in a field, so later calls reuse
                // the same instance.
                if (m_FormCalibWobj is null)
                    m_FormCalibWobj = new FormWobj();
                // The FormVisible flag keeps the form from being shown and added to the main
                // window's owned forms a second time. It is set to true only after both steps
                // succeed.
                if (!m_FormCalibWobj.FormVisible)
                {
                    m_FormCalibWobj.Show();
                    UIEnvironment.MainWindow.AddOwnedForm(m_FormCalibWobj);
                    m_FormCalibWobj.FormVisible = true;
                }
                // The task's parent is cast to RsIrc5Controller, and a local picture path
                // BaseDirectory/HOME/CalibPts.png is built from its base directory. This local
                // hides the class field of the same name.
                LgController lgController = new LgController((RsIrc5Controller)lgTask.Task.Parent);
                string strPictureCalibPtsName = System.IO.Path.Combine(System.IO.Path.Combine(lgController.BaseDirectory, "HOME"), "CalibPts.png");
                System.Collections.ArrayList calibPoints = new System.Collections.ArrayList();
                // The targets of direct children tagged NodeCalibPoint are collected in tree
                // order, as in the screenshot method.
                foreach (TreeNode tn in tr.Nodes)
                {
                    if (tn.Tag is NodeCalibPoint)
                    {
                        NodeCalibPoint nodeCalibPoint = tn.Tag as NodeCalibPoint;
                        calibPoints.Add(nodeCalibPoint.LgCalibPoint.Target);
                    }
                }
            }
            catch (Exception exp)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, methodName, ResManager.GetString("_FAILED") + exp.Message);
            }
            finally
            {
                UndoStepEnd(methodName, false);
            }
        }
        #endregion
    }
}
