/*
 * Shows the PathView side-panel user controls (create, edit and modify) and handles their OK or
 * Apply events. It also exports and imports path sections as XML files and converts move
 * instructions between linear, joint and circular forms. Most Show methods create their control
 * once, subscribe its event, pass it to pvInitializeNewUC and then open it with pvSetOpenUC. The
 * handlers run the control's OnFinished between UndoStepStart and UndoStepEnd, and on failure they
 * end the step with true and log the message. The code works on shared state:
 * ItemLists.ActiveView, the lazily built m_uc fields, the context menu m_Menu, the last used
 * import and export directories, and _pathItemListToConvert.
 */
using System;
using System.IO;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ABB.Robotics.Controllers.PC;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac.ObjectLogic;
using ProcessPac.OtherForms;
using ProcessPac.ppUserControls;
using ProcessPac.ppSupport;
using ProcessPac.CreateUserControls;
using ProcessPac.CreateForms;
using ProcessPac.Common;
using ProcessPac.EditForms;
using ProcessPac.ModifyUserControls;
using ProcessPac.PathImportExport;
using static ProcessPac.PathViews.CommonUCInterface;

namespace ProcessPac.PathViews
{
    public partial class PathView : UserControl
    {
        #region Event Glue code
        #region ucCreateProcCall Event Handler
        /// <summary>
        /// Applies the create-procedure-call control inside one undo step. If the control is
        /// NailedToForm it is opened again, so it stays available for further entries, and the
        /// target data views are not refreshed; otherwise pvUpdateTargetDataViews refreshes them.
        /// </summary>
        private void m_CreateProcCall_OKPressed(object r, EventArgs e)
        {
            // Taken before the try so that the catch block ends the undo step under the same text
            // it was started with.
            string undoStepText = m_ucCreateProcCall.Text;
            try
            {
                UndoStepStart(undoStepText);
                m_ucCreateProcCall.OnFinished();
                if (m_ucCreateProcCall.NailedToForm)
                    pvSetOpenUC(m_ucCreateProcCall);
                else
                {
                    pvUpdateTargetDataViews();
                }
                UndoStepEnd(undoStepText);
            }
            catch (Exception exc)
            {
                // Ends the undo step with the failure flag set, so a throwing OnFinished does not
                // leave the step opened above unmatched, and then logs the control's text with the
                // exception message.
                UndoStepEnd(undoStepText, true);
                MainClass.OutputLog(LogMessageSeverity.Error, m_ucCreateProcCall.Text + ": ", exc.Message);
            }
        }
        #endregion

        #region Search procedure Event Handlers
        /// <summary>
        /// Opens the create-search control, wrapping the activation in its own undo step named
        /// after the active task. ItemLists.ActiveView must be set, because TaskName is read from
        /// it without a check.
        /// </summary>
        private void ShowCreateSearch()
        {
            //hide existing create datagrid forms
            HideUCs(m_ucCreateSearch, true);

            string undoStepText = "Activate: " + ItemLists.ActiveView.TaskName;
            UndoStepStart(undoStepText);

            // The control is created and its OKPressed handler attached only on the first call;
            // later calls reuse the same instance, so the handler is never subscribed twice.
            if (m_ucCreateSearch == null)
            {
                m_ucCreateSearch = new ucCreateSearch();
                m_ucCreateSearch.OKPressed += new CommonUCInterface.CommonUCEventPressed(m_CreateSearch_OKPressed);
                pvInitializeNewUC(m_ucCreateSearch);
            }
            pvSetOpenUC(m_ucCreateSearch);

            UndoStepEnd(undoStepText);
        }

        /// <summary>
        /// Same flow as the procedure-call handler: OnFinished runs in an undo step, then the
        /// control is either reopened when nailed or the target data views are refreshed.
        /// </summary>
        private void m_CreateSearch_OKPressed(object r, EventArgs e)
        {
            string undoStepText = m_ucCreateSearch.Text;
            try
            {
                UndoStepStart(undoStepText);
                m_ucCreateSearch.OnFinished();
                if (m_ucCreateSearch.NailedToForm)
                    pvSetOpenUC(m_ucCreateSearch);
                else
                {
                    pvUpdateTargetDataViews();
                }
                UndoStepEnd(undoStepText);
            }
            catch (Exception exc)
            {
                UndoStepEnd(undoStepText, true);
                MainClass.OutputLog(LogMessageSeverity.Error, m_ucCreateSearch.Text + ": ", exc.Message);
            }
        }
        #endregion

        #region Path instruction selection
        /// <summary>
        /// Copies the motion instructions behind the selected or marked path items into the station
        /// selection, replacing whatever was selected before. The context menu items are cleared
        /// first, as every menu action in this file does.
        /// </summary>
        void mnuSelectInstruction_Click(object sender, EventArgs e)
        {
            string undoStepText = "Select Instructions in PathView";
            try
            {
                m_Menu.MenuItems.Clear();
                RsTask rsTask = ((Station)Project.ActiveProject).Irc5Controllers[ItemLists.ActiveView.ControllerIndex].Tasks[ItemLists.ActiveView.TaskIndex];
                if (ItemLists.ActiveView != null && ItemLists.ActiveView.ActivePathItem != null)
                {
                    UndoStepStart(undoStepText);
                    // Selection_ObjectAdded is detached while the selection is rebuilt, so the
                    // view's own handler is not raised for each instruction added here; it is
                    // attached again after the loop.
                    Selection.SelectedObjects.ObjectAdded -= new SelectionEventHandler(Selection_ObjectAdded);
                    Selection.SelectedObjects.Clear();
                    // Without a valid active item and a selected range the selection stays empty
                    // after Clear. The range is inclusive: SelectedIndexMin 3 and SelectedIndexMax
                    // 6 visit controls 3, 4, 5 and 6 of pnItemList.
                    if (ItemLists.ActiveView.ActivePathItem.IsValid && ItemLists.ActiveView.RangeSelected)
                    {
                        for (int index = ItemLists.ActiveView.SelectedIndexMin; index <= ItemLists.ActiveView.SelectedIndexMax; index++)
                        {
                            PathItem ppItem = (PathItem)ItemLists.ActiveView.pnItemList.Controls[index];
                            if (ppItem.Selected || ppItem.Marked)
                            {
                                // Only motion items that are not circle points, via targets or via
                                // joint positions are used; for each one, the instruction at its
                                // InstructionIndex in its PathProcedure is selected.
                                if (ppItem.IsMotionInst && !ppItem.IsCircTarget && !ppItem.IsViaTarget && !ppItem.IsViaJointPos)
                                {
                                    Selection.SelectedObjects.Add(ppItem.PathProcedure.Instructions[ppItem.InstructionIndex]);
                                }
                            }
                        }
                    }
                    Selection.SelectedObjects.ObjectAdded += new SelectionEventHandler(Selection_ObjectAdded);
                    UndoStepEnd(undoStepText);
                }
            }
            catch (Exception exc)
            {
                UndoStepEnd(undoStepText, true);
                MainClass.OutputLog(LogMessageSeverity.Error, undoStepText + ": ", exc.Message);
            }
        }
        #endregion

        #region Path section import/export
        /// <summary>
        /// Exports a section of the active path to an XML path file. UpdateControl checks the
        /// active view and fills msg with the reason when export is not possible. For a process
        /// section the user chooses between a template and a plain path section. A target file is
        /// then chosen and the export form shown; on OK the path view items and the paths of the
        /// called procedures are written through PpPathFile.
        /// </summary>
        void mnuExportPathSection_Click(object sender, EventArgs e)
        {
            try
            {
                m_Menu.MenuItems.Clear();
                LgTask lgTask = new LgTask(ItemLists.ActiveView.RsData);
                LgController lgController = new LgController((RsIrc5Controller)lgTask.Task.Parent);
                LgPath lgPath = new LgPath(ItemLists.ActiveView.ActivePathItem.PathProcedure);
                string msg = "";

                FormExportPath formExportPathSection = new FormExportPath(ResManager.GetString("PathView_Export_PathSection"));
                // A false result skips the whole export and shows msg in the failure message
                // below.
                if (formExportPathSection.Ctrl.UpdateControl(ItemLists.ActiveView, out msg))
                {
                    // Answering Yes keeps the process-section export and disables the reference
                    // coordinate system choice. Answering No turns it into a plain path-section
                    // export with the reference coordinate system enabled.
                    if (formExportPathSection.Ctrl.IsProcessSection)
                    {
                        string caption = ResManager.GetString("MSG_SavePathAsTemplateI")
                            + "\r\n" + ResManager.GetString("MSG_SavePathAsTemplateII");
                        string strTitle = ResManager.GetString("PathView_Export_PathSection");

                        if (MessageBox.Show(caption, strTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            formExportPathSection.Ctrl.RefCoordSystemEnable = false;
                        }
                        else
                        {
                            formExportPathSection.Ctrl.IsProcessSection = false;
                            formExportPathSection.Ctrl.RefCoordSystemEnable = true;
                        }
                    }

                    // The default description is set only after the process-section choice, so it
                    // matches the final export kind.
                    formExportPathSection.Ctrl.SetInitialDescriptionText();

                    // The browser starts in the HOME folder under the controller's base directory.
                    // _lastUsedExportDirectory is passed by reference, so the browser can update
                    // it for the next export.
                    string initialDirectoy = Path.Combine(lgController.BaseDirectory, "HOME");
                    string selectedFile = PpBrowser.GetUserSelectedFileName(
                        ResManager.GetString("PathView_Export_PathSection"),
                        formExportPathSection.Ctrl.InitialFileName,
                        ref _lastUsedExportDirectory,
                        initialDirectoy,
                        "Path file (*.xml)|*.xml"
                        );
                    // An empty file name ends the export without any message, the same as when the
                    // user cancels the export form.
                    if (selectedFile.Length > 0)
                    {
                        // The chosen path is split so the form receives the directory and the file
                        // name separately.
                        formExportPathSection.Ctrl.FilePath = Path.GetDirectoryName(selectedFile);
                        formExportPathSection.Ctrl.FileName = Path.GetFileName(selectedFile);

                        if (formExportPathSection.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
                        {
                            PpXmlRapidDescription ppDescription = new PpXmlRapidDescription(formExportPathSection.Ctrl);
                            // The process-section description is copied only for process sections;
                            // a plain path section carries none.
                            if(formExportPathSection.Ctrl.IsProcessSection)
                                ppDescription.ProcessSectionDescription = formExportPathSection.Ctrl.ProcessSectionDescription;

                            // AddPathViewItems returning false is reported as an invalid selected
                            // range, and no file is written.
                            if (ppDescription.AddPathViewItems(ItemLists.ActiveView))
                            {
                                //Get all Called ProcedureDescriptors in "ppDescription" and add the path insructions!
                                if (ppDescription.CalledProcedureDescriptionsA != null)
                                {
                                    // Built from two zero vectors and passed as the transform for
                                    // every called procedure path added below.
                                    Matrix4 unitMatrix = new Matrix4(new Vector3(), new Vector3());
                                    foreach (PpProcedureDescription procDesc in ppDescription.CalledProcedureDescriptionsA)
                                    {
                                        // Called procedures that cannot be found in the task are
                                        // skipped without a message; the file is still saved with
                                        // the rest.
                                        RsPathProcedure actPath = lgTask.FindPathProcedure(procDesc.ProcName);
                                        if (actPath != null)
                                        {
                                            //Add Path section to PpDescription, has to be only one procedure/path per error level!
                                            ppDescription.AddPath(procDesc, actPath, unitMatrix);
                                        }
                                    }
                                }

                                PpPathFile ppFile = new PpPathFile(ppDescription);
                                ppFile.Save(selectedFile);
                            }
                            else
                            {
                                string[] str = new string[] { ResManager.GetString("MSG_FailedToExport"), ResManager.GetString("MSG_InvalidRangeSelected") };
                                new UserMessage(lgTask.Task.Name + " " + ResManager.GetString("PathView_Export_PathSection"), str);
                            }
                        }
                    }
                }
                else
                {
                    // Reached when UpdateControl refused the active view; msg carries its reason.
                    string[] str = new string[] { ResManager.GetString("MSG_FailedToExport"), msg };
                    new UserMessage(lgTask.Task.Name + " " + ResManager.GetString("PathView_Export_PathSection"), str);
                }
            }
            catch (Exception exc)
            {
                // Any exception during export, including a missing active view or path item, is
                // shown to the user instead of being logged.
                string[] str = new string[] { ResManager.GetString("MSG_FailedToExport"), exc.Message };
                new UserMessage(ResManager.GetString("PathView_Export_PathSection"), str);
            }
        }
        #endregion

        #region ImportProcessSection
        /// <summary>
        /// Lets the user pick an XML path file, checks that it fits the active task, and hands it
        /// to the import control. The dialog starts from the last used import directory, with the
        /// controller's HOME folder as a further choice.
        /// </summary>
        private void ImportProcessSection()
        {
            try
            {
                m_Menu.MenuItems.Clear();
                LgTask lgTask = new LgTask(ItemLists.ActiveView.RsData);
                LgController lgController = new LgController((RsIrc5Controller)lgTask.Task.Parent);

                ShellOpenFileDialog openFileDlg = new ShellOpenFileDialog();
                string directoryToHome = Path.Combine(lgController.BaseDirectory, "HOME");

                PpBrowser.pvAddDirectoriesForSelectFilePath(openFileDlg, ResManager.GetString("PathView_Import_PathSection"), _lastUsedImportDirectory, directoryToHome, "Path file (*.xml)|*.xml");

                if (openFileDlg.ShowDialog() == DialogResult.OK)
                {
                    // The import directory is remembered only after a file has been confirmed, so
                    // a cancelled dialog keeps the previous one.
                    _lastUsedImportDirectory = Path.GetDirectoryName(openFileDlg.FileName);
                    PpPathFile PpPath = new PpPathFile();

                    PpPath.Import(openFileDlg.FileName);
                    if (PpPath != null)
                    {
                        // Only process-section or path-view-section files with FileVersion 1 or
                        // higher are accepted; a file of version 0 or of another type gets the
                        // "not a valid file" message.
                        if ((PpPath.FileType == (int)PpPathFile.eFileType.ProcessSection
                            || PpPath.FileType == (int)PpPathFile.eFileType.PathViewSection)
                            && (PpPath.XmlRapidDescription.FileVersion >= 1)
                            )
                        {
                            // The file's mechanism type must equal the task mechanism's type as an
                            // int, so a section exported from a different kind of mechanism is
                            // rejected before the import control opens.
                            if (PpPath.XmlRapidDescription.MechanismType != (int)lgTask.Task.Mechanism.MechanismType)
                            {
                                string[] str = new string[] { ResManager.GetString("MSG_NotAbleToImport"), ResManager.GetString("MSG_SelectedFileNotAValidFile") };
                                new UserMessage(lgTask.Task.Name + " " + ResManager.GetString("PathView_Import_PathSection"), str);
                                return;
                            }
                            ShowImportPathSection(PpPath);
                        }
                        else
                        {
                            string[] str = new string[] { ResManager.GetString("MSG_NotAbleToImport"), ResManager.GetString("MSG_SelectedFileNotAValidFile") };
                            new UserMessage(lgTask.Task.Name + " " + ResManager.GetString("PathView_Import_PathSection"), str);
                        }
                    }
                    else
                    {
                        string[] str = new string[] { ResManager.GetString("MSG_NotAbleToImport"), ResManager.GetString("MSG_SelectedFileNotAValidFile") };
                        new UserMessage(lgTask.Task.Name + " " + ResManager.GetString("PathView_Import_PathSection"), str);
                    }

                }
            }
            catch (Exception exc)
            {
                // Read or parse errors from Import end here, and the exception text is appended
                // after the standard two message lines.
                string[] str = new string[] { ResManager.GetString("MSG_NotAbleToImport"), ResManager.GetString("MSG_SelectedFileNotAValidFile"), exc.Message };
                new UserMessage(ResManager.GetString("PathView_Import_PathSection"), str);
            }
        }

        /// <summary>
        /// Show and handle the ucImportProcessSection
        /// </summary>
        /// <param name="PpPath">Description of the Xml-Path/ProcessSection template File</param>
        private void ShowImportPathSection(PpPathFile PpPath)
        {
            //hide existing create datagrid forms
            HideUCs(m_ucImportPathSection, true);
            // The import control is created once. ActivateControl is called on every import, so
            // the control always shows the newly loaded file for the current active view.
            if (m_ucImportPathSection == null)
            {
                m_ucImportPathSection = new ucImportPathSection();
                m_ucImportPathSection.OKPressed += new CommonUCInterface.CommonUCEventPressed(m_ImportPathSection_OKPressed);
                pvInitializeNewUC(m_ucImportPathSection);
            }
            m_ucImportPathSection.ActivateControl(ItemLists.ActiveView, PpPath);
            pvSetOpenUC(m_ucImportPathSection);
        }

        /// <summary>
        /// Applies the import inside an undo step whose text has the form "TaskA &lt;control
        /// text&gt;: &lt;seam name&gt;". Unlike the create handlers it has no nailed case and
        /// always refreshes the target data views.
        /// </summary>
        private void m_ImportPathSection_OKPressed(object r, EventArgs e)
        {
            string undoStepText = null;
            try
            {
                RsTask rsTask = ((Station)Project.ActiveProject).Irc5Controllers[ItemLists.ActiveView.ControllerIndex].Tasks[ItemLists.ActiveView.TaskIndex];
                undoStepText = rsTask.Name + " " + m_ucImportPathSection.Text + ": " + m_ucImportPathSection.SeamName;
                UndoStepStart(undoStepText);
                m_ucImportPathSection.OnFinished();
                pvUpdateTargetDataViews();
                UndoStepEnd(undoStepText);
            }
            catch (Exception exc)
            {
                // undoStepText stays null when finding the task or reading the control fails
                // before UndoStepStart, so no undo step is ended that was never started.
                if (undoStepText != null)
                    UndoStepEnd(undoStepText, true);
                MainClass.OutputLog(LogMessageSeverity.Error, m_ucImportPathSection.Text + ": ", exc.Message);
            }
        }
        #endregion
        #region ShowEditInst Event Handlers
        /// <summary>
        /// Shows instruction edit form for selected instruction. If none instruction
        /// is selected then nothing happened.
        /// </summary>
        public void ShowEditInst()
        {
            // The text is used only as the log prefix if opening the control fails.
            string str = "";
            if (ItemLists.ActiveView != null)
                str += ItemLists.ActiveView.TaskName;

            str += " Show Form: Edit Inst";

            try
            {
                // Without an active view the edit control is closed instead of opened.
                if (ItemLists.ActiveView == null)
                    pvSetCloseUC(m_ucEditInst);
                else
                {
                    // The control is created only when an active path item exists; with none,
                    // nothing is created or opened.
                    if (m_ucEditInst == null && ItemLists.ActiveView.ActivePathItem != null)
                    {
                        m_ucEditInst = new ucEditInst();
                        m_ucEditInst.ApplyPressed += new CommonUCInterface.CommonUCEventPressed(m_EditInst_ApplyPressed);
                        // Besides Apply, the control's gen-data and undo events go to the view's
                        // undo handlers, so the control can open and close undo steps for changes
                        // it makes on its own.
                        m_ucEditInst.CreateGenData += new CommonUCInterface.CommonUCEventGenData(UndoStartEnd_EventHandler);
                        m_ucEditInst.UndoHandler += new CommonUCInterface.CommonUCEventUndo(UndoUserModify_EventHandler);
                        pvInitializeNewUC(m_ucEditInst);
                    }
                    if (ItemLists.ActiveView.ActivePathItem != null)
                    {
                        pvSetOpenUC(m_ucEditInst);
                    }
                }
            }
            catch (Exception exc)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, str + ": ", exc.Message);
            }
        }

        private void m_EditInst_ApplyPressed(object r, EventArgs e)
        {
            // Stays null until the text is built, so a failure in reading the active view or the
            // control skips UndoStepEnd in the catch block.
            string undoStepText = null;
            try
            {
                Station station = (Station)Project.ActiveProject;
                undoStepText = ItemLists.ActiveView.TaskName + " " + m_ucEditInst.Text;
                UndoStepStart(undoStepText);
                m_ucEditInst.OnFinished();
                pvUpdateTargetDataViews();
                UndoStepEnd(undoStepText);
            }
            catch (Exception exc)
            {
                if (undoStepText != null)
                    UndoStepEnd(undoStepText, true);
                MainClass.OutputLog(LogMessageSeverity.Error, m_ucEditInst.Text + ": ", exc.Message);
            }
        }
        #endregion
        #region ShowEditTarget Event Handlers
        /// <summary>
        /// Opens the target edit control under the same rules as ShowEditInst: it closes when there
        /// is no active view, and it is created and opened only when there is an active path item.
        /// </summary>
        private void ShowEditTarget()
        {
            string str = "";
            if (ItemLists.ActiveView != null)
                str += ItemLists.ActiveView.TaskName;

            str += " Show Form: Edit Target";
            try
            {
                if (ItemLists.ActiveView == null)
                    pvSetCloseUC(m_ucEditTarget);
                else
                {
                    if (m_ucEditTarget == null && ItemLists.ActiveView.ActivePathItem != null)
                    {
                        m_ucEditTarget = new ucEditTarget();
                        m_ucEditTarget.ApplyPressed += new CommonUCInterface.CommonUCEventPressed(m_EditTarget_ApplyPressed);
                        pvInitializeNewUC(m_ucEditTarget);
                    }
                    if (ItemLists.ActiveView.ActivePathItem != null)
                    {
                        pvSetOpenUC(m_ucEditTarget);
                    }
                }

            }

            catch (Exception exc)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, str, exc.Message);
            }
        }

        /// <summary>
        /// Applies the target edit control's changes in one undo step and refreshes the target data
        /// views.
        /// </summary>
        void m_EditTarget_ApplyPressed(object r, EventArgs e)
        {
            // Built outside the try, so ActiveView must be set; an exception here is not caught by
            // this handler.
            string undoStepText = ItemLists.ActiveView.TaskName + " " + m_ucEditTarget.Text;

            try
            {
                UndoStepStart(undoStepText);
                m_ucEditTarget.OnFinished();
                pvUpdateTargetDataViews();
                UndoStepEnd(undoStepText);
            }
            catch (Exception exc)
            {
                UndoStepEnd(undoStepText, true);
                MainClass.OutputLog(LogMessageSeverity.Error, undoStepText + ": ", exc.Message);
            }
        }
        #endregion
        #region ShowEditAxesValues Event Handlers
        /// <summary>
        /// Opens the axes-values edit control without a try block, so exceptions reach the caller.
        /// Its undo events go to UndoStartEnd_EventHandler, unlike the instruction editor, which
        /// uses UndoUserModify_EventHandler.
        /// </summary>
        void ShowEditAxesValues()
        {
            if (ItemLists.ActiveView == null)
                pvSetCloseUC(m_ucEditAxesValues);
            else
            {
                if (m_ucEditAxesValues == null && ItemLists.ActiveView.ActivePathItem != null)
                {
                    m_ucEditAxesValues = new ucEditAxesValues();
                    m_ucEditAxesValues.ApplyPressed += new CommonUCInterface.CommonUCEventPressed(m_EditAxesValues_ApplyPressed);
                    // Lets the control ask the view to redraw the tool indicator and the cut
                    // template indicator after it changes axis values.
                    m_ucEditAxesValues.UpdateToolIndicator += new ucEditAxesValues.FormEditAxesValuesEventHandler(m_EditAxesValues_UpdateToolIndicator);
                    m_ucEditAxesValues.UndoHandler += new CommonUCInterface.CommonUCEventUndo(UndoStartEnd_EventHandler);
                    pvInitializeNewUC(m_ucEditAxesValues);
                }
                if (ItemLists.ActiveView.ActivePathItem != null)
                {
                    pvSetOpenUC(m_ucEditAxesValues);
                }
            }
        }

        void m_EditAxesValues_UpdateToolIndicator(object r, EventArgs e)
        {
            ToolIndicatorShow();
            CutTemplatelIndicatorShow();
        }
        void m_EditAxesValues_ApplyPressed(object r, EventArgs e)
        {
            // The step name comes from the control's UndoEventData rather than the task name, so
            // the control must have set UndoStepName before Apply is pressed.
            string undoStepText = m_ucEditAxesValues.UndoEventData.UndoStepName + " " + m_ucEditAxesValues.Text;

            try
            {
                UndoStepStart(undoStepText);
                m_ucEditAxesValues.OnFinished();
                pvUpdateTargetDataViews();
                UndoStepEnd(undoStepText);
            }
            catch (Exception exc)
            {
                UndoStepEnd(undoStepText, true);
                MainClass.OutputLog(LogMessageSeverity.Error, undoStepText + ": ", exc.Message);
            }
        }
        #endregion
        #region ShowEditRefVector Event Handlers
        /// <summary>
        /// Opens the reference-vector edit control; the lookup of ActiveView and ActivePathItem
        /// follows the same rules as the other edit controls.
        /// </summary>
        void ShowEditRefVector()
        {
            string str = "";
            if (ItemLists.ActiveView != null)
                str += ItemLists.ActiveView.TaskName;

            str += " Show Form: Edit Reference Vector";
            try
            {
                if (ItemLists.ActiveView == null)
                    pvSetCloseUC(m_ucEditRefVector);
                else
                {
                    if (m_ucEditRefVector == null && ItemLists.ActiveView.ActivePathItem != null)
                    {
                        m_ucEditRefVector = new ucEditRefVector();
                        m_ucEditRefVector.ApplyPressed += new CommonUCInterface.CommonUCEventPressed(m_EditRefVect_ApplyPressed);
                        pvInitializeNewUC(m_ucEditRefVector);
                    }
                    if (ItemLists.ActiveView.ActivePathItem != null)
                    {
                        pvSetOpenUC(m_ucEditRefVector);
                    }
                }
            }
            catch (Exception exc)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, str, exc.Message);
            }
        }

        /// <summary>
        /// Applies the reference-vector changes in one undo step and refreshes the target data
        /// views.
        /// </summary>
        void m_EditRefVect_ApplyPressed(object r, EventArgs e)
        {
            string undoStepText = ItemLists.ActiveView.TaskName + " " + m_ucEditRefVector.Text;

            try
            {
                UndoStepStart(undoStepText);
                m_ucEditRefVector.OnFinished();
                pvUpdateTargetDataViews();
                UndoStepEnd(undoStepText);
            }
            catch (Exception exc)
            {
                UndoStepEnd(undoStepText, true);
                MainClass.OutputLog(LogMessageSeverity.Error, undoStepText + ": ", exc.Message);
            }
        }

        /// <summary>
        /// Decides whether the reference-vector editor may be offered. It returns false for a
        /// selected range, for a missing or invalid item, and for any item type other than Target.
        /// </summary>
        bool AcceptToEditRefVector()
        {
            if (ItemLists.ActiveView.RangeSelected)
                return false;

            PathItem ppItem = ItemLists.ActiveView.ActivePathItem;
            if (ppItem == null || ppItem.IsValid == false || ppItem.ItemType != (int)PathItem.eType.Target)
                return false;

            try
            {
                int parmCount = 0;
                // Scans the move instruction's arguments for RefVectX and RefVectZ and returns
                // true at the first one that is enabled. For example, arguments RefVectX disabled,
                // then RefVectZ enabled, return true. With RefVectX and RefVectZ both disabled and
                // more arguments after them, parmCount is 2 at the next argument and the method
                // returns false. If the two are the last arguments, the loop ends and the false
                // below applies.
                foreach (PpInstructionArgumentData ppArg in ppItem.GetLgMoveInstruction.GetPpInstructionArgumentDatas())
                {
                    if (parmCount == 2)
                        return false;
                    if (ppArg.ParameterName.CompareTo("RefVectX") == 0 || ppArg.ParameterName.CompareTo("RefVectZ") == 0)
                    {
                        parmCount++;
                        if (ppArg.Enabled)
                            return true;
                    }
                }
            }
            catch
            {
                // Any failure while reading the move instruction or its arguments means the editor
                // is not offered.
                return false;
            }
            return false;
        }
        #endregion
        #region ContexMenu: Modify Rcs Position

        /// <summary>
        /// Shows ucModifyRcsPos control.
        /// </summary>
        private void ShowModifyRcsPos()
        {
            // Creates the RCS position control on first use and opens it. Unlike the create
            // controls, the other open controls are not hidden first.
            if (m_ucModifyRcsPos == null)
            {
                m_ucModifyRcsPos = new ucModifyRcsPos();
                m_ucModifyRcsPos.OKPressed += new CommonUCInterface.CommonUCEventPressed(m_ModifyRcsPos_OKPressed);
                pvInitializeNewUC(m_ucModifyRcsPos);
            }
            pvSetOpenUC(m_ucModifyRcsPos);
        }

        /// <summary>
        /// Hides ucModifyRcsPos control.
        /// </summary>
        void ModifyRcsPos_Hide()
        {
            pvSetCloseUC(m_ucModifyRcsPos);
        }
        #region OK Button Handler

        /// <summary>
        /// Modifies RCS position in selected or all paths. 
        /// </summary>
        void m_ModifyRcsPos_OKPressed(object r, EventArgs e)
        {

            // Built outside the try, so ActiveView must be set. After OnFinished the control is
            // closed instead of refreshing the target data views; the same holds for the other
            // Modify handlers below.
            string undoStepText = ItemLists.ActiveView.TaskName + " " + m_ucModifyRcsPos.Text;

            try
            {
                UndoStepStart(undoStepText);
                m_ucModifyRcsPos.OnFinished();
                ModifyRcsPos_Hide();
                UndoStepEnd(undoStepText);
            }
            catch (Exception exc)
            {
                UndoStepEnd(undoStepText, true);
                MainClass.OutputLog(LogMessageSeverity.Error, undoStepText + ": ", exc.Message);
            }
        }
        #endregion
        #endregion
        #region ContexMenu: Modify Rcs Rotation

        /// <summary>
        /// Shows ucModifyRcsRot control.
        /// </summary>
        private void ShowModifyRcsRot()
        {
            // Creates the RCS rotation control once, attaches its OK handler, and opens it.
            if (m_ucModifyRcsRot == null)
            {
                m_ucModifyRcsRot = new ucModifyRcsRot();
                m_ucModifyRcsRot.OKPressed += new CommonUCInterface.CommonUCEventPressed(m_ModifyRcsRot_OKPressed);
                pvInitializeNewUC(m_ucModifyRcsRot);
            }
            pvSetOpenUC(m_ucModifyRcsRot);
        }

        /// <summary>
        /// Hides ucModifyRcsRot control.
        /// </summary>
        void ModifyRcsRot_Hide()
        {
            pvSetCloseUC(m_ucModifyRcsRot);
        }
        #region OK Button Handler

        /// <summary>
        /// Modifies RCS rotation in selected or all paths. 
        /// </summary>
        void m_ModifyRcsRot_OKPressed(object r, EventArgs e)
        {
            // Same flow as the RCS position handler: undo step, OnFinished, then close the
            // control, with the task name leading the step text.
            string undoStepText = ItemLists.ActiveView.TaskName + " " + m_ucModifyRcsRot.Text;

            try
            {
                UndoStepStart(undoStepText);
                m_ucModifyRcsRot.OnFinished();
                ModifyRcsRot_Hide();
                UndoStepEnd(undoStepText);
            }
            catch (Exception exc)
            {
                UndoStepEnd(undoStepText, true);
                MainClass.OutputLog(LogMessageSeverity.Error, undoStepText + ": ", exc.Message);
            }
        }
        #endregion
        #endregion
        #region ContexMenu: Modify Offset

        /// <summary>
        /// Shows ucModifyOffset control.
        /// </summary>
        private void ShowModifyOffset()
        {
            // Creates the offset control once and opens it; later calls reopen the same instance
            // with its previous field values.
            if (m_ucModifyOffset == null)
            {
                m_ucModifyOffset = new ucModifyOffset();
                m_ucModifyOffset.OKPressed += new CommonUCInterface.CommonUCEventPressed(m_ModifyOffset_OKPressed);
                pvInitializeNewUC(m_ucModifyOffset);
            }
            pvSetOpenUC(m_ucModifyOffset);
        }
        /// <summary>
        /// Hides ucModifyOffset control.
        /// </summary>
        void ModifyOffset_Hide()
        {
            pvSetCloseUC(m_ucModifyOffset);
        }
        #region OK Button Handler
        /// <summary>
        ///  Modify translation and/or rotation offset for selected or all PathItems in PathView
        /// </summary>
        void m_ModifyOffset_OKPressed(object r, EventArgs e)
        {
            // Applies the translation and rotation offset through OnFinished inside one undo step,
            // then closes the control.
            string undoStepText = ItemLists.ActiveView.TaskName + " " + m_ucModifyOffset.Text;

            try
            {
                UndoStepStart(undoStepText);
                m_ucModifyOffset.OnFinished();
                ModifyOffset_Hide();
                UndoStepEnd(undoStepText);
            }
            catch (Exception exc)
            {
                UndoStepEnd(undoStepText, true);
                MainClass.OutputLog(LogMessageSeverity.Error, undoStepText + ": ", exc.Message);
            }
        }
        #endregion
        #endregion
        #region ContexMenu: Modify Target Position

        /// <summary>
        /// Shows ucModifyTargetPos control.
        /// </summary>
        private void ShowModifyTargetPos()
        {
            // Creates the target position control once and opens it; its handler and hide method
            // carry the m_uc prefix, unlike the sibling controls.
            if (m_ucModifyTargetPos == null)
            {
                m_ucModifyTargetPos = new ucModifyTargetPos();
                m_ucModifyTargetPos.OKPressed += new CommonUCInterface.CommonUCEventPressed(m_ucModifyTargetPos_OKPressed);
                pvInitializeNewUC(m_ucModifyTargetPos);
            }
            pvSetOpenUC(m_ucModifyTargetPos);
        }

        /// <summary>
        /// Hides ucModifyTargetPos control.
        /// </summary>
        void m_ucModifyTargetPos_Hide()
        {
            pvSetCloseUC(m_ucModifyTargetPos);
        }

        #region OK Button Handler
        /// <summary>
        /// Modifies target position. 
        /// </summary>
        void m_ucModifyTargetPos_OKPressed(object r, EventArgs e)
        {
            // Applies the target position change in one undo step and closes the control; on
            // failure the step is ended with the failure flag and the error logged.
            string undoStepText = ItemLists.ActiveView.TaskName + " " + m_ucModifyTargetPos.Text;

            try
            {
                UndoStepStart(undoStepText);
                m_ucModifyTargetPos.OnFinished();
                m_ucModifyTargetPos_Hide();
                UndoStepEnd(undoStepText);
            }
            catch (Exception exc)
            {
                UndoStepEnd(undoStepText, true);
                MainClass.OutputLog(LogMessageSeverity.Error, undoStepText + ": ", exc.Message);
            }
        }
        #endregion
        #endregion
        #region ContexMenu: Modify StickOut

        /// <summary>
        /// Shows ucModifyStickOut control.
        /// </summary>
        private void ShowModifyStickOut()
        {
            // Creates the stick-out control once and opens it.
            if (m_ucModifyStickOut == null)
            {
                m_ucModifyStickOut = new ucModifyStickOut();
                m_ucModifyStickOut.OKPressed += new CommonUCInterface.CommonUCEventPressed(m_ModifyStickOut_OKPressed);
                pvInitializeNewUC(m_ucModifyStickOut);
            }
            pvSetOpenUC(m_ucModifyStickOut);
        }

        /// <summary>
        /// Hides ucModifystickOut dialog.
        /// </summary>
        void ModifyStickOut_Hide()
        {
            pvSetCloseUC(m_ucModifyStickOut);
        }
        #region OK Button Handler

        /// <summary>
        /// Modifies stickout in selected or all paths. 
        /// </summary>
        void m_ModifyStickOut_OKPressed(object r, EventArgs e)
        {
            // Applies the stick-out change through OnFinished inside one undo step, then closes
            // the control.
            string undoStepText = ItemLists.ActiveView.TaskName + " " + m_ucModifyStickOut.Text;

            try
            {
                UndoStepStart(undoStepText);
                m_ucModifyStickOut.OnFinished();
                ModifyStickOut_Hide();
                UndoStepEnd(undoStepText);
            }
            catch (Exception exc)
            {
                UndoStepEnd(undoStepText, true);
                MainClass.OutputLog(LogMessageSeverity.Error, undoStepText + ": ", exc.Message);
            }
        }
        #endregion
        #endregion
        #region ContexMenu: Modify External Axes

        /// <summary>
        /// Shows ucModifyExtAxes control.
        /// </summary>
        private void ShowModifyExtAxes()
        {
            // Creates the external axes control once and opens it.
            if (m_ucModifyExtAxes == null)
            {
                m_ucModifyExtAxes = new ucModifyExtAxes();
                m_ucModifyExtAxes.OKPressed += new CommonUCInterface.CommonUCEventPressed(m_ModifyExtAxes_OKPressed);
                pvInitializeNewUC(m_ucModifyExtAxes);
            }
            pvSetOpenUC(m_ucModifyExtAxes);
        }

        /// <summary>
        /// Hides ucModifyExtAxes control.
        /// </summary>
        void ModifyExtAxes_Hide()
        {
            pvSetCloseUC(m_ucModifyExtAxes);
        }
        #region OK Button Handler

        /// <summary>
        /// Modifies external axes in selected or all paths. 
        /// </summary>
        void m_ModifyExtAxes_OKPressed(object r, EventArgs e)
        {
            // Applies the external axes change in one undo step and closes the control, so the
            // user must reopen it from the menu for a further change.
            string undoStepText = ItemLists.ActiveView.TaskName + " " + m_ucModifyExtAxes.Text;

            try
            {
                UndoStepStart(undoStepText);
                m_ucModifyExtAxes.OnFinished();
                ModifyExtAxes_Hide();
                UndoStepEnd(undoStepText);
            }
            catch (Exception exc)
            {
                UndoStepEnd(undoStepText, true);
                MainClass.OutputLog(LogMessageSeverity.Error, undoStepText + ": ", exc.Message);
            }
        }
        #endregion
        #endregion

        #region Move Offset Event Handler
        /// <summary>
        /// Shows ucCreateMultiMoveSection control.
        /// </summary>
        private void ShowMenuCreateMultiMove()
        {
            // Creates the multi-move section control once. Its gen-data event also goes to
            // UndoStartEnd_EventHandler, so intermediate data it creates is wrapped in undo steps.
            if (m_ucCreateMultiMoveSection == null)
            {
                m_ucCreateMultiMoveSection = new ucCreateMultiMoveSection();
                m_ucCreateMultiMoveSection.OKPressed += new CommonUCInterface.CommonUCEventPressed(m_CreateMultiMoveSection_OKPressed);
                m_ucCreateMultiMoveSection.CreateGenData += new CommonUCInterface.CommonUCEventGenData(UndoStartEnd_EventHandler);
                pvInitializeNewUC(m_ucCreateMultiMoveSection);
            }
            pvSetOpenUC(m_ucCreateMultiMoveSection);
        }

        void CreateMultiMoveSection_Hide()
        {
            pvSetCloseUC(m_ucCreateMultiMoveSection);
        }

        void m_CreateMultiMoveSection_OKPressed(object r, EventArgs e)
        {
            string undoStepText = m_ucCreateMultiMoveSection.Text;
            // UndoStepStart is called before the try here, so if starting the step throws, no
            // UndoStepEnd is attempted and the exception leaves the handler.
            UndoStepStart(undoStepText);
            try
            {
                m_ucCreateMultiMoveSection.OnFinished();
                pvUpdateTargetDataViews();
                UndoStepEnd(undoStepText);
            }
            catch (Exception exc)
            {
                UndoStepEnd(undoStepText, true);
                MainClass.OutputLog(LogMessageSeverity.Error, undoStepText + ": ", exc.Message);
            }
        }
        #endregion
        #region Convert Move Instruction Event Handlers

        /// <summary>
        /// Converts linear move instructions to joint move instructions. 
        /// </summary>
        bool ModifyConvertToJointMove()
        {
            // Converts linear moves to joint moves in one undo step and reports success as a bool;
            // failures are not logged here, only returned as false.
            bool isOk = true;
            string undoStepText = null;
            try
            {
                m_Menu.MenuItems.Clear();
                LgPath lgPath = new LgPath(ItemLists.ActiveView.ActivePathItem.PathProcedure);
                // The step is named after the active item even when a whole range is converted.
                undoStepText = ItemLists.ActiveView.TaskName + " " + ResManager.GetString("PathView_Convert_Linear_To_Joint")
                    + ": " + ItemLists.ActiveView.ActivePathItem.ItemNameWithID;
                UndoStepStart(undoStepText);

                if (ItemLists.ActiveView.RangeSelected)
                {
                    // For a range, the items come from _pathItemListToConvert, not from the
                    // selection indices, so that list must be filled with the items to convert
                    // before this runs. Each item is refreshed right after its instruction is
                    // changed.
                    foreach (PathItem ppItem in _pathItemListToConvert)
                    {
                        lgPath.ConvertLinearToJoint(ppItem.InstructionIndex);
                        ppItem.UpdateMotionItem(false, false);
                    }
                }
                else
                {
                    lgPath.ConvertLinearToJoint(ItemLists.ActiveView.ActivePathItem.InstructionIndex);
                    ItemLists.ActiveView.ActivePathItem.UpdateMotionItem(false, false);
                }
                UndoStepEnd(undoStepText);
            }
            catch (Exception)
            {
                if (undoStepText != null)
                    UndoStepEnd(undoStepText, true);
                isOk = false;
            }
            return isOk;
        }
        /// <summary>
        /// Converts joint move instructions to linear move instructions. 
        /// </summary>
        bool ModifyConvertToLinearMove()
        {
            // The reverse of ModifyConvertToJointMove: it turns joint moves into linear moves
            // under the same undo, range and failure rules.
            bool isOk = true;
            string undoStepText = null;
            try
            {
                m_Menu.MenuItems.Clear();
                LgPath lgPath = new LgPath(ItemLists.ActiveView.ActivePathItem.PathProcedure);
                undoStepText = ItemLists.ActiveView.TaskName + " " + ResManager.GetString("PathView_Convert_Joint_To_Linear")
                    + ": " + ItemLists.ActiveView.ActivePathItem.ItemNameWithID;
                UndoStepStart(undoStepText);

                if (ItemLists.ActiveView.RangeSelected)
                {
                    foreach (PathItem ppItem in _pathItemListToConvert)
                    {
                        lgPath.ConvertJointToLinear(ppItem.InstructionIndex);
                        ppItem.UpdateMotionItem(false, false);
                    }
                }
                else
                {
                    lgPath.ConvertJointToLinear(ItemLists.ActiveView.ActivePathItem.InstructionIndex);
                    ItemLists.ActiveView.ActivePathItem.UpdateMotionItem(false, false);
                }
                UndoStepEnd(undoStepText);
            }
            catch (Exception)
            {
                if (undoStepText != null)
                    UndoStepEnd(undoStepText, true);
                isOk = false;
            }
            return isOk;
        }

        #region ModifyConvertCircToLin
        /// <summary>
        /// Converts circular move instruction to linear move instructions.
        /// Only one instruction can be converted!
        /// </summary>
        void ModifyConvertCircToLin()
        {
            // Takes the items at SelectedIndexMin and SelectedIndexMax as the circle's start and
            // end, and converts the instruction at the start item's index to linear.
            m_Menu.MenuItems.Clear();
            PathItem ppCircStart = (PathItem)ItemLists.ActiveView.pnItemList.Controls[ItemLists.ActiveView.SelectedIndexMin];
            PathItem ppCircEnd = (PathItem)ItemLists.ActiveView.pnItemList.Controls[ItemLists.ActiveView.SelectedIndexMax];
            LgPath lgPath = new LgPath(ppCircStart.PathProcedure);
            string undoStepText = ItemLists.ActiveView.TaskName + " " + ResManager.GetString("PathView_Convert_Circular_To_Linear")
                + ": " + ppCircStart.ItemNameWithID;
            UndoStepStart(undoStepText);

            // After the conversion the end item is registered as a newly added instruction at its
            // index, both items are refreshed, and the path coordinate system is updated from the
            // start item's index on. There is no try block, so an exception propagates to the
            // caller before UndoStepEnd runs.
            lgPath.ConvertCircularToLinear(ppCircStart.InstructionIndex);
            ppCircStart.UpdateMotionItem(false, false);
            ItemLists.ActiveView.InstructionAddedToPath(ppCircEnd.Index);
            ppCircEnd.UpdateMotionItem(false, false);
            ItemLists.ActiveView.UpdatePathCoordinateSystem(ppCircStart.Index);

            UndoStepEnd(undoStepText);
        }
        #endregion
        #endregion
        #endregion
    }
}
