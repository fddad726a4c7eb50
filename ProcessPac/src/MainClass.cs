/*
 * Hosts the add-in inside the RobotStudio environment. Activation checks the licence, builds a
 * ribbon tab and two tool windows (a process browser and a path view), starts the controller
 * scanner and subscribes to host events. Deactivation, a station close or a controller disconnect
 * undo all of that through pvCloseProcessPac. The pieces share static state. _AWPP_Loading and
 * _AWPP_UnLoading gate command handling and activation checks. _IsPPTabActive and DisableTabSwitch
 * decide when the tool windows are shown. myVc keeps the controller scanner across activations.
 * The ribbon and window helpers read RibbonTab, BrowserToolWindow and PathViewToolWindow directly,
 * so they rely on activation having set those statics.
 */
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using HostWpfUserControl;
using ProcessPac.WELSAVO;
using ProcessPac.ObjectLogic;
using ProcessPac.OtherControls;
using ProcessPac.OtherForms;
using ProcessPac.PathViews;
using ProcessPac.ppSupport;
using ProcessPac.PpSettingCtrl;
using ProcessPac.Resources;
using ProcessPac.TreeViewForms;
using ProcessPac.TreeViewNodeData;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace ProcessPac
{
    [Serializable]
    public partial class MainClass : HostedAddInBase
    {
        /// <summary>
        /// Feature id handed to the licence validator. The version beside it appears only in log
        /// text, in the missing-licence warning and in LicenseRelease.
        /// </summary>
        const string cLicenseIdArcWeld = "Cutting_PowerPac";
        const string cLicenseVersionNumber = "5.14";
        /// <summary>
        /// Used both as a resource key and as the Name given to the PpBrowser. Code that compares
        /// BrowserToolWindow.Control.Name with this value uses it to tell the real browser from the
        /// EmptyControl placeholder.
        /// </summary>
        public const string cTopMenuArcWeldAppName = "TOPMENU_ARCWELD_APPNAME";

        const string cTopMenuArcWeldHelp = "TOPMENU_ARCWELD_HELP";
        const string cTopMenuAboutArcWeld = "TOPMENU_ABOUT_ARCWELD";

        /// <summary>
        /// The add-in's ribbon tab. SetRibbonCmdState, UpdateRibbonCmdByBrowser and document
        /// windows use it without a null check. A failed activation sets it back to null.
        /// </summary>
        public static RibbonTab RibbonTab;
        /// <summary>
        /// Id compared with UIEnvironment.ActiveRibbonTab.Id to decide whether the add-in tab is
        /// the active one. Tool windows are also made tab-visible under this id.
        /// </summary>
        public const string cRibbonTabNameOfPP = "Ribbon_Tab_ArcWeld";

        /// <summary>
        /// Group and command ids. The command ids must match the e.Id values tested in
        /// cmd_ExecuteCommand and the quick access toolbar ids removed in
        /// pvCloseRSQuickAccessToolBar.
        /// </summary>
        const string cRibbonGroupGeneral = "Ribbon_Group_General";
        const string cRibbonGeneralHelp = "Ribbon_General_Help";
        const string cRibbonGeneralHelpContents = "Ribbon_General_Help_Contents";
        const string cRibbonGeneralHelpAbout = "Ribbon_General_Help_About";

        const string cRibbonGroupFreehand = "Ribbon_Group_Freehand";

        const string cRibbonGroupCreate = "Ribbon_Group_Create";
        const string cRibbonCreatePartProgram = "Ribbon_Create_Part";
        const string cRibbonCreatePartProgramHelp = "Ribbon_Create_Part_Help";
        const string cRibbonCreateProcessPath = "Ribbon_Create_ProcessPath";
        const string cRibbonCreateProcessPathHelp = "Ribbon_Create_ProcessPath_Help";
        const string cRibbonCreateSetUpPath = "Ribbon_Create_SetupPath";
        const string cRibbonCreateSetUpPathHelp = "Ribbon_Create_SetupPath_Help";
        const string cRibbonCreateServicePath = "Ribbon_Create_ServicePath";
        const string cRibbonCreateServicePathHelp = "Ribbon_Create_ServicePath_Help";
        const string cRibbonCreatePathSection = "Ribbon_Create_PathSection";
        const string cRibbonCreatePathSectionHelp = "Ribbon_Create_PathSection_Help";
        const string cRibbonCreate2DShapeData = "Ribbon_Create_2DShapeData";
        const string cRibbonCreate2DShapeDataHelp = "Ribbon_Create_2DShapeData_Help";
        const string cRibbonCreateCalibrationData = "RIBBON_CREATE_CALIBRATION";
        const string cRibbonCreateCalibrationDataHelp = "RIBBON_CREATE_CALIBRATION_HELP";

        const string cRibbonGroupOptimize = "Ribbon_Group_Optimize";
        const string cRibbonOptimizeCheckReach = "Ribbon_Optimize_CheckReach";
        const string cRibbonOptimizeCheckReachHelp = "Ribbon_Optimize_CheckReachHelp";
        const string cRibbonOptimizeMoveTo = "Ribbon_Optimize_MoveTo";
        const string cRibbonOptimizeMoveToHelp = "Ribbon_Optimize_MoveToHelp";

        const string cRibbonGroupSimulation = "Ribbon_Group_Simulation";
        const string cRibbonSimulationSynchToVC = "Ribbon_Simulation_SynchToVC";
        const string cRibbonSimulationSynchToVCHelp = "Ribbon_Simulation_SynchToVC_Help";

        const string cRibbonGroupVC = "Ribbon_Group_VC";
        const string cRibbonVCSaveProgram = "Ribbon_VC_SaveProgram";
        const string cRibbonVCSaveProgramHelp = "Ribbon_VC_SaveProgram_Help";
        const string cRibbonVCOptions = "Ribbon_VC_Options";
        const string cRibbonVCOptionsHelp = "Ribbon_VC_Options_Help";

        const string cRibbonGroupTask = "Ribbon_Group_Task";
        const string cRibbonVCEmptyVC = "Ribbon_VC_EmptyVC";
        const string cRibbonVCEmptyVCHelp = "Ribbon_VC_EmptyVC_Help";
        const string cRibbonTaskDataManager = "Ribbon_Task_DM";
        const string cRibbonTaskDataManagerHelp = "Ribbon_Task_DM_Help";
        const string cRibbonTaskLaserTable = "Ribbon_Task_LaserTable";
        const string cRibbonTaskLaserTableHelp = "Ribbon_Task_LaserTable_Help";

        /// <summary>
        /// Holds an EmptyControl until activation puts a PpBrowser in it, and gets one again on
        /// close. Handlers check Control.Name to see which one is present.
        /// </summary>
        public static ToolWindow BrowserToolWindow;
        /// <summary>
        /// Serves as the path view window id and as the resource key for its caption.
        /// </summary>
        const string cIdPathViewForm = "ARCWELD_PATH_VIEW_FORM";
        /// <summary>
        /// Its Control is either an EmptyControl or a control named "PathView". Its Tag doubles as
        /// a marker: while it is non-null, the path-from-edge tool counts as open, and hiding the
        /// browser or the path view is reverted.
        /// </summary>
        public static ToolWindow PathViewToolWindow;

        /// <summary>
        /// Resource manager for images embedded in this assembly under
        /// ProcessPac.Resources.ppImages.
        /// </summary>
        private static readonly ResourceManager m_Icons = new ResourceManager("ProcessPac.Resources.ppImages", Assembly.GetExecutingAssembly());
        /// <summary>
        /// The browser node that was selected when the host's delete command ran. It is read from
        /// the tree inside UIEnvironment_ExecutedCommand.
        /// </summary>
        private static TreeNode nodeToRemove;

        /// <summary>
        /// Cached licence expiry as a short date string. While it is empty, the About command runs
        /// the licence check again before showing the dialog. LicenseRelease empties it.
        /// </summary>
        private static string _ExpirationDate = string.Empty;
        /// <summary>
        /// True only while the add-in ribbon tab is active. It is recomputed in
        /// UIEnvironment_ActiveRibbonTabChanged and read by both tool window visibility handlers.
        /// </summary>
        private static bool _IsPPTabActive = false;

        /// <summary>
        /// While this is true, switching to another tab is reverted, cmd_ExecuteCommand ignores
        /// every command, and the PathFromEdge tool stored in the path view Tag is disabled on the
        /// next tab change.
        /// </summary>
        public static bool DisableTabSwitch = false;

        /// <summary>
        /// Replaced with a new instance on each activation that gets past the ribbon and window
        /// setup, then loaded inside the load try block.
        /// </summary>
        public static AppSettings AppSettings;
        /// <summary>
        /// The controller scanner, kept across activations. OnActivate or AllControllersStarted
        /// creates it lazily and attaches the disconnect handler only at creation. A failed
        /// activation sets it to null.
        /// </summary>
        public static VC myVc;
        /// <summary>
        /// While this is true, hiding the path view leaves the open path in place instead of
        /// closing it.
        /// </summary>
        public static bool InOptimizationMode = false;

        /// <summary>
        /// One-shot 10 s timer, started by pvInitProcessToolMenu and pvAWPPResetAll. Its tick only
        /// stops it.
        /// </summary>
        static Timer tiInitMyVc;
        /// <summary>
        /// Timer that delays the teardown after a controller disconnect. It is created disabled,
        /// and its interval is set when a disconnect arrives.
        /// </summary>
        static Timer closeAWPP;

        /// <summary>
        /// Set by pvLicenseValid after its first call. OnActivate clears it so each activation
        /// reports licence status once.
        /// </summary>
        static bool _LicenseInfoDisplayed;
        /// <summary>
        /// True while OnActivate loads settings and controllers.
        /// </summary>
        private static bool _AWPP_Loading;
        /// <summary>
        /// True during OnDeactivate's close. Like the loading flag, it makes activation checks
        /// return false and ribbon commands do nothing.
        /// </summary>
        private static bool _AWPP_UnLoading;
        /// <summary>
        /// Records whether the three host command handlers are attached, so
        /// AddUIEnvironmentUpdateEvent and RemoveUIEnvironmentUpdateEvent stay paired.
        /// </summary>
        static bool UIEnvironmentUpdateEventAdded;

        /// <summary>
        /// Selects one of the four ribbon buttons handled by UpdateRibbonCmdByDirectStatus. A value
        /// outside these matches no case and changes nothing.
        /// </summary>
        public enum RibbonCmdId
        {
            PathSection = 1, ShapeData = 2, CheckReach = 3, MoveTo = 4
        }

        #region Ini and activate
        /// <summary>
        /// Registers the application name as a logger category caption, so messages logged under
        /// that category show a caption.
        /// </summary>
        public override void OnLoad()
        {
            // The caption is added only if missing, so loading again does not throw on a duplicate
            // key.
            if (!Logger.CategoryCaptions.ContainsKey(InterfaceHelper.TextApplicationName))
            {
                Logger.CategoryCaptions.Add(InterfaceHelper.TextApplicationName,
                    InterfaceHelper.TextApplicationName);
            }
        }

        /// <summary>
        /// Runs the activation in order: licence check, timers, ribbon and windows, host events,
        /// then the controller load under an undo step and a progress bar. It returns false when
        /// the licence is invalid or when the outer catch tears everything down.
        /// </summary>
        public override bool OnActivate()
        {
            try
            {
                // Licence output is shown once per activation. pvLicenseValid sets this flag after
                // its first call.
                _LicenseInfoDisplayed = false;
                // Without a valid licence, activation stops before any window, timer or event is
                // created.
                if (!pvLicenseValid(MainClass.cLicenseIdArcWeld, MainClass.cLicenseVersionNumber))
                {
                    return false;
                }

                // Created disabled. myVc_ControllerDisconnected sets its interval and starts it.
                closeAWPP = new Timer();
                closeAWPP.Enabled = false;
                closeAWPP.Tick += new EventHandler(closeAWPP_Tick);

                // Created disabled with a 10 s interval. pvInitProcessToolMenu starts it once a
                // station is present.
                tiInitMyVc = new Timer();
                tiInitMyVc.Interval = 10000;
                tiInitMyVc.Enabled = false;
                tiInitMyVc.Tick += new EventHandler(tiInitMyVc_Tick);

                // Both the ribbon and the windows must build. If either fails, settings, events
                // and the controller load are all skipped, yet the method still clears the loading
                // flag and returns true.
                if (pvAddProcessPacRibbon() && pvAddProcessPacTabWindows())
                {
                    // A new settings object each activation. Its contents are read by
                    // LoadAppSettings inside the try below.
                    AppSettings = new AppSettings();
                    pvInitProcessToolMenu();
                    // A project change calls pvInitProcessToolMenu again, which subscribes to the
                    // new station's close event and restarts the init timer.
                    Project.ActiveProjectChanged += Project_ActiveProjectChanged;
                    UIEnvironment.ActiveRibbonTabChanged += UIEnvironment_ActiveRibbonTabChanged;
                    AddUIEnvironmentUpdateEvent();

                    // This flag must be set before any work that can raise UI events. Those
                    // handlers check it to ignore commands and to refuse activation while loading
                    // is in progress.
                    _AWPP_Loading = true;
                    // AppendIfPossible is false, so this either opens a new step named after the
                    // application plus " Load" or joins a step already open.
                    UndoStepStart(InterfaceHelper.TextApplicationName + " Load", false);
                    GraphicHelper.StartProgressBar();
                    try
                    {
                        AppSettings.LoadAppSettings();
                        // The scanner is created only once. Attaching ControllerDisconnected only
                        // here keeps the handler from being added again on each activation.
                        if (myVc == null)
                        {
                            myVc = new VC();
                            myVc.ControllerDisconnected += myVc_ControllerDisconnected;
                        }

                        // Scanning starts only when no virtual controllers are listed yet. Later
                        // activations reuse the existing list.
                        if (myVc.RsVirtControllers.List.Count == 0)
                        {
                            myVc.InitScanner();
                        }

                        // Browser creation, module loading and ShapePthDef resets all depend on
                        // UpdateControllerInfo succeeding. Otherwise the controls are reset and
                        // the init timer restarted.
                        if (myVc.UpdateControllerInfo())
                        {
                            LgTask.CleareImportedInstNameList();

                            myVc.LoadDefaultModulesInVc();

                            // The Name set here is the marker that the visibility handlers,
                            // OnDeactivate and pvCloseProcessPac compare against to know that the
                            // real browser is loaded.
                            PpBrowser p = new PpBrowser();
                            p.Name = MainClass.cTopMenuArcWeldAppName;
                            BrowserToolWindow.Control = p;
                            // The window is unlocked before it is shown. Every close path locks it
                            // again with VisibleLocked = true.
                            BrowserToolWindow.VisibleLocked = false;
                            BrowserToolWindow.Visible = true;
                            p.FormIsActive = true;

                            MainClass.pvActivateWindow(BrowserToolWindow);

                            // Stops the output window from taking focus on errors while the add-in
                            // is active. pvCloseProcessPac sets it back to true.
                            Options.SetValue("RobotStudio", "OutputWindow.ActivateOnError", false);

                            // Both visibility handlers are attached after the browser has been
                            // shown, so that first show does not run them. pvCloseProcessPac
                            // detaches them.
                            BrowserToolWindow.VisibleChanged += m_BrowserToolWindow_VisibleChanged;
                            PathViewToolWindow.VisibleChanged += m_PathViewToolWindow_VisibleChanged;

                            // The first tree node's tag is assumed to be a NodeBase. Its
                            // ControllerIndex selects the station controller.
                            if (p.m_ActiveProcTree.Nodes.Count > 0)
                            {
                                NodeBase nb = (NodeBase)p.m_ActiveProcTree.Nodes[0].Tag;
                                // The direct Station cast relies on CanActivate having required
                                // the active project to be a Station.
                                LgController l = new LgController((((Station)Project.ActiveProject).Irc5Controllers[nb.ControllerIndex]));

                                if (l.Controller.Tasks.Count > 0)
                                {
                                    // Feature ids come from the first task of that controller,
                                    // with true passed as the second argument of
                                    // GetUsedFeatureIdList.
                                    foreach (int i in CreateForms.CuttingHelper.GetUsedFeatureIdList(l.Controller.Tasks[0], true))
                                    {
                                        // For the controller of the first browser node, each
                                        // feature id in use in its first task has its ShapePthDef
                                        // array entry reset to false.
                                        l.SetArrayBoolValue(string.Empty, string.Empty, "ShapePthDef", i, false);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Clears the scanner's controls and restarts the 10 s init timer when
                            // the controller information could not be updated.
                            pvAWPPResetAll();
                        }

                        // Activating the tab raises UIEnvironment_ActiveRibbonTabChanged, which
                        // sets _IsPPTabActive and shows the browser. This happens while
                        // _AWPP_Loading is still true.
                        UIEnvironment.ActiveRibbonTab = RibbonTab;
                        OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Information, ProcessPac.Resources.ppText.TOPMENU_ARCWELD_APPNAME + ": ", ProcessPac.Resources.ppText.ARC_WELD_POWERPAC_LOADED);

                        // Turns on part picking through the Utility helper after the load has
                        // finished.
                        Utility.EnablePartPicking();
                    }
                    catch (System.Exception ex)
                    {
                        // An exception message can be null here, and then a fixed "Failed to
                        // Start" text is logged instead.
                        if (ex.Message != null)
                        {
                            OutputLog(LogMessageSeverity.Error, ResManager.GetString(cTopMenuArcWeldAppName), ex.Message);
                        }
                        else
                        {
                            OutputLog(LogMessageSeverity.Error, ResManager.GetString(cTopMenuArcWeldAppName), ": Failed to Start");
                        }
                        // After a load failure the controls are reset and the init timer
                        // restarted, but activation still continues and returns true.
                        pvAWPPResetAll();
                    }
                    finally
                    {
                        GraphicHelper.StopProgressBar();
                        // This cancels the load undo step with Rollback and then ends it, so the
                        // load is not left as an undo step of its own. It runs in finally, so it
                        // happens whether or not loading threw.
                        UndoStepEnd(true);
                    }
                }

                // The loading flag is cleared only here, on the normal path. While it is set,
                // AllRsControllersStarted and AllControllersStarted return false and
                // cmd_ExecuteCommand ignores every ribbon command.
                _AWPP_Loading = false;
                return true;
            }
            catch
            {
                // The outer catch handles failures outside the load block, such as in timer,
                // ribbon or event setup. It tears down, removes the tab by its id, and clears
                // RibbonTab and myVc so the next activation starts fresh.
                try
                {
                    // No progress bar, and temporary simulation modules are removed.
                    // pvCloseProcessPac also calls base.Deactivate in its finally block.
                    pvCloseProcessPac(false, true);

                    if (RibbonTab != null)
                    {
                        // The tab is looked up by its id in the ribbon collection rather than
                        // through the RibbonTab reference.
                        UIEnvironment.RibbonTabs.Remove(UIEnvironment.RibbonTabs[MainClass.cRibbonTabNameOfPP]);
                    }

                    RibbonTab = null;
                    myVc = null;
                    OutputLog(LogMessageSeverity.Error, ResManager.GetString(cTopMenuArcWeldAppName),
                        ResManager.GetString(cTopMenuArcWeldAppName) + ": Failed to activate");
                }
                catch (System.Exception ex)
                {
                    OutputLog(LogMessageSeverity.Error, ResManager.GetString(cTopMenuArcWeldAppName) + ": Failed to activate", ex.Message);
                }

                // Activation reports failure even when the cleanup itself threw and only its error
                // was logged.
                return false;
            }
        }

        /// <summary>
        /// Closes the add-in only if the browser window still holds the add-in browser. After a
        /// station close or a disconnect has already put an EmptyControl there, the close is not
        /// repeated. The quick access toolbar is cleaned in both cases.
        /// </summary>
        public override bool OnDeactivate()
        {
            try
            {
                // While this is set, activation checks fail and ribbon commands are ignored during
                // the close.
                _AWPP_UnLoading = true;
                if ((BrowserToolWindow != null) && (BrowserToolWindow.Control.Name == cTopMenuArcWeldAppName))
                {
                    pvCloseProcessPac(true, true);
                }
                _AWPP_UnLoading = false;

                // Removes add-in commands that were pinned to the quick access toolbar.
                pvCloseRSQuickAccessToolBar();
                return true;
            }
            catch
            {
                OutputLog(LogMessageSeverity.Error, ResManager.GetString(cTopMenuArcWeldAppName),
                    ResManager.GetString(cTopMenuArcWeldAppName) + ": Failed to deactivate");
                // Any exception above, including one from reading BrowserToolWindow.Control.Name,
                // ends up here as a logged error and a false result.
                return false;
            }
        }

        /// <summary>
        /// Activation is allowed only for a Station whose controllers all report Motoron, and not
        /// during loading or unloading. The refusal reason is a localised resource string.
        /// </summary>
        public override bool CanActivate(out string reason)
        {
            try
            {
                if (Project.ActiveProject is Station)
                {
                    if (AllControllersStarted())
                    {
                        reason = string.Empty;
                        return true;
                    }
                    else
                    {
                        // This branch is reached whenever the controllers are not all started, not
                        // only when the licence is missing.
                        reason = ResManager.GetString("MSG_LicenseNotFound");
                        return false;
                    }
                }
                else
                {
                    reason = ResManager.GetString("MSG_StationRequired");
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                // An exception while checking is reported back to the host as the refusal reason.
                reason = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Deactivation is never refused.
        /// </summary>
        public override bool CanDeactivate(out string reason)
        {
            reason = string.Empty;
            return true;
        }

        /// <summary>
        /// Tears the add-in down when the station it subscribed to closes. It shows no progress bar
        /// and keeps temporary simulation modules.
        /// </summary>
        private void stn_Closed(object sender, EventArgs e)
        {
            // A sender that is not a Station makes this cast throw. A null sender passes the cast
            // and is skipped by the check below.
            Station stnTemp = (Station)sender;
            if (stnTemp != null)
            {
                // The handler unsubscribes itself so a station close tears the add-in down only
                // once.
                stnTemp.Closed -= new EventHandler(stn_Closed);
                pvCloseProcessPac(false, false);
                base.Deactivate();
            }
        }

        /// <summary>
        /// The debug identity check runs first, then the licence validator. Whichever gives true
        /// makes the licence valid. An exception is logged and the value reached so far is
        /// returned, so a debug identity still counts as valid.
        /// </summary>
        private static bool pvLicenseValid(string Feature, string Version)
        {
            bool mbIsValid = false;

            ABB.Robotics.RobotStudio.LicenseInformation myLicInfo = new ABB.Robotics.RobotStudio.LicenseInformation();

            try
            {

                // The assignment in the condition stores the debug result in mbIsValid, and the
                // validator runs only when that result is false.
                if (!(mbIsValid = pvIsDebugLicense()))
                {
                    mbIsValid = LicenseValidator.IsValidLicenseAvailable(Feature);
                }

                // The expiry date is cached only when the licence is valid. The warning is logged
                // at most once per activation.
                if (mbIsValid && (!_LicenseInfoDisplayed))
                {
                    // GetLicenseInformation fills myLicInfo through the ref parameter. Its expiry
                    // date is then cached for the About dialog.
                    LicenseValidator.GetLicenseInformation(Feature, ref myLicInfo);
                    _ExpirationDate = myLicInfo.ExpirationDate.ToShortDateString();
                }
                else if (!_LicenseInfoDisplayed)
                {
                    OutputLog(LogMessageSeverity.Warning, ResManager.GetString("OUTPUT_ArcWeldLicenseCheck") + ":",
                        ResManager.GetString("OUTPUT_DidNOTFindLicense") + ": " + Feature + " " + Version);
                }

                // The flag is set whether or not the licence is valid, so neither the expiry
                // lookup nor the warning repeats until OnActivate clears it.
                _LicenseInfoDisplayed = true;

                return mbIsValid;
            }
            catch (System.Exception ex)
            {
                Logger.AddMessage(new LogMessage(ex.Message, ResManager.GetString(cTopMenuArcWeldAppName), LogMessageSeverity.Error));
                return mbIsValid;
            }
        }

        /// <summary>
        /// Returns true only when the Windows user domain equals the domain literal and the user
        /// name equals one of the two user literals. string.CompareTo does a case-sensitive,
        /// culture-sensitive comparison.
        /// </summary>
        private static bool pvIsDebugLicense()
        {
            bool lbIsValid = false;

            string lcDomainStr;

            lcDomainStr = lcDomainStr = "EXAMPLEDOMAIN";

            if (System.Environment.UserDomainName.CompareTo(lcDomainStr) == 0)
            {
                string lcUserNameStr1 = "DEVUSER1";
                string lcUserNameStr2 = "DEVUSER2";

                if ((System.Environment.UserName.CompareTo(lcUserNameStr1) == 0) || (System.Environment.UserName.CompareTo(lcUserNameStr2) == 0))
                {
                    lbIsValid = true;
                }
            }

            return lbIsValid;
        }

        /// <summary>
        /// Clears the cached expiry date, so the next About command checks the licence again. The
        /// message goes through the two-argument OutputLog, so it appears only in debug mode.
        /// </summary>
        private static void LicenseRelease(string Feature, string Version)
        {
            try
            {
                _ExpirationDate = string.Empty;
                OutputLog("LicenseRelease", "Released " + Feature + " " + Version);
            }
            catch (System.Exception ex)
            {
                Logger.AddMessage(new LogMessage(ex.Message, ResManager.GetString(cTopMenuArcWeldAppName), LogMessageSeverity.Information));
            }
        }

        /// <summary>
        /// Used by CanActivate. It additionally creates the scanner if needed, and compares the
        /// station's controller count with the scanner's list.
        /// </summary>
        bool AllControllersStarted()
        {
            bool lbAllStarted = false;
            // The loading and unloading flags are tested here as well as inside
            // AllRsControllersStarted.
            if (AllRsControllersStarted() && (!_AWPP_Loading) && (!_AWPP_UnLoading))
            {
                try
                {
                    // The Station cast is safe here because AllRsControllersStarted returns true
                    // only for a Station project.
                    Station stn = (Station)(Project.ActiveProject);
                    if (myVc == null)
                    {
                        myVc = new VC();
                        myVc.ControllerDisconnected += myVc_ControllerDisconnected;
                    }
                    // A differing count between station controllers and scanned controllers
                    // triggers a rescan. In that case the result of InitScanner decides the
                    // answer.
                    if (stn.Irc5Controllers.Count != myVc.RsVirtControllers.List.Count)
                    {
                        // For example, with 2 station controllers and 1 scanned controller,
                        // InitScanner runs again and its result becomes the answer.
                        lbAllStarted = myVc.InitScanner();
                    }
                    else
                    {
                        lbAllStarted = true;
                    }
                }
                catch (System.Exception ex)
                {
                    Logger.AddMessage(new LogMessage(
                        ResManager.GetString(cTopMenuArcWeldAppName) + ": Start-Up Problem: " + ex.Message,
                        ResManager.GetString(cTopMenuArcWeldAppName), LogMessageSeverity.Error));
                    lbAllStarted = false;
                }
            }
            return lbAllStarted;
        }

        /// <summary>
        /// Static check that needs no scanner. For example, with two controllers where the second
        /// is not in Motoron, the loop stops at the second one and returns false.
        /// </summary>
        static bool AllRsControllersStarted()
        {
            bool lbAllStarted = false;

            // Activation is refused while loading or unloading is in progress.
            if (_AWPP_Loading || _AWPP_UnLoading)
            {
                return lbAllStarted;
            }

            if (Project.ActiveProject is Station)
            {
                Station stn = (Station)(Project.ActiveProject);
                // With no controllers, lbAllStarted stays false. Every controller must report
                // Motoron for true to be returned.
                if (stn.Irc5Controllers.Count > 0)
                {
                    lbAllStarted = true;
                    for (int i = 0; i < stn.Irc5Controllers.Count; i++)
                    {
                        if (!stn.Irc5Controllers[i].SystemState.Equals(SystemState.Motoron))
                        {
                            lbAllStarted = false;
                            break;
                        }
                    }
                }
            }
            return lbAllStarted;
        }

        /// <summary>
        /// Called on activation and on each active project change. Each call subscribes stn_Closed
        /// on the current station and restarts the 10 s one-shot timer.
        /// </summary>
        private void pvInitProcessToolMenu()
        {
            if (Project.ActiveProject != null)
            {
                // This is a direct cast, so a non-station project throws here instead of reaching
                // the null check.
                Station stn = (Station)Project.ActiveProject;
                if (stn != null)
                {
                    stn.Closed += new EventHandler(stn_Closed);
                    tiInitMyVc.Interval = 10000;
                    tiInitMyVc.Enabled = true;
                    tiInitMyVc.Start();
                }
            }
        }
        #endregion

        #region Ribbon utility

        /// <summary>
        /// Enables or disables a single ribbon button. Shape data is the only case that checks the
        /// controller, through the selected browser node, before applying the status.
        /// </summary>
        public static void UpdateRibbonCmdByDirectStatus(RibbonCmdId id, bool status)
        {
            switch (id)
            {
                case RibbonCmdId.PathSection:
                    SetRibbonCmdState(MainClass.cRibbonGroupCreate, MainClass.cRibbonCreatePathSection, status);
                    break;
                case RibbonCmdId.ShapeData:
                    // The controller is found through the node selected in the browser. With no
                    // selection this returns null, and the button keeps its state.
                    PpRsControllerInfo lRsControllerInfo = GetCurrentControllerInfo();
                    if (lRsControllerInfo != null)
                    {
                        // Shape data is forced off when the controller has no cut option. If no
                        // controller info is found, the button is left unchanged.
                        if (!lRsControllerInfo.HasCut)
                        {
                            status = false;
                        }
                        SetRibbonCmdState(MainClass.cRibbonGroupCreate, MainClass.cRibbonCreate2DShapeData, status);
                    }
                    break;
                case RibbonCmdId.CheckReach:
                    SetRibbonCmdState(MainClass.cRibbonGroupOptimize, MainClass.cRibbonOptimizeCheckReach, status);
                    break;
                case RibbonCmdId.MoveTo:
                    SetRibbonCmdState(MainClass.cRibbonGroupOptimize, MainClass.cRibbonOptimizeMoveTo, status);
                    break;
            }
        }

        /// <summary>
        /// Sets the enabled state of a button or popup found by group id and control id. A missing
        /// control, or a control of any other type, is left untouched.
        /// </summary>
        private static void SetRibbonCmdState(string rbgpId, string rbcmdId, bool enable)
        {
            // Requires RibbonTab to be set. A missing group ends the call silently.
            RibbonGroup rbgp = MainClass.RibbonTab.Groups[rbgpId];

            if (rbgp == null)
            {
                return;
            }
            CommandBarControl cbc = rbgp.Controls[rbcmdId];
            if (cbc != null)
            {
                CommandBarButton cbcBtn = cbc as CommandBarButton;
                if (cbcBtn != null)
                {
                    // DefaultEnabled is the button property set here, and every button path in
                    // this class uses it.
                    cbcBtn.DefaultEnabled = enable;
                    return;
                }
                CommandBarPopup cbcPop = cbc as CommandBarPopup;
                if (cbcPop != null)
                {
                    // A popup has no DefaultEnabled, so a disabled popup is set to
                    // DisabledByDefault instead.
                    cbcPop.Enabled = enable ? CommandBarPopupEnableMode.Enabled : CommandBarPopupEnableMode.DisabledByDefault;
                }
            }
        }

        /// <summary>
        /// Kept as a thin forwarder to the enum-based method.
        /// </summary>
        [Obsolete("Use UpdateRibbonCmdByDirectStatus instead.")]
        public static void UpdatePathSectionRibbonCmbByDirectStatus(bool status)
        {
            UpdateRibbonCmdByDirectStatus(RibbonCmdId.PathSection, status);
        }

        /// <summary>
        /// Same forwarding as above, for the shape data button.
        /// </summary>
        [Obsolete("Use UpdateRibbonCmdByDirectStatus instead.")]
        public static void UpdateShapeDataRibbonCmbByDirectStatus(bool status)
        {
            UpdateRibbonCmdByDirectStatus(RibbonCmdId.ShapeData, status);
        }

        /// <summary>
        /// Refreshes the shape data button after a browser selection change.
        /// </summary>
        static void UpdateShapeDataState()
        {
            // While the path view is active it manages the shape popup itself. Otherwise the
            // ribbon button is only switched off, never on, from here.
            if (IsCurrentPathViewActive())
            {
                (PathViewToolWindow.Control as PathView).SetEnableShapesComandBarPopup();
            }
            else
            {
                PpRsControllerInfo lRsControllerInfo = GetCurrentControllerInfo();
                if (lRsControllerInfo != null)
                {
                    if (!lRsControllerInfo.HasCut)
                    {
                        UpdateRibbonCmdByDirectStatus(RibbonCmdId.ShapeData, false);
                    }
                }
            }
        }

        /// <summary>
        /// True only when the path view window exists, is visible, holds a PathView, and that view
        /// reports PathViewActive. Any other case gives false.
        /// </summary>
        static bool IsCurrentPathViewActive()
        {
            bool lbContain = false;
            if (PathViewToolWindow != null)
            {
                if (PathViewToolWindow.Visible)
                {
                    PathView pv = PathViewToolWindow.Control as PathView;
                    if (pv != null)
                    {
                        lbContain = pv.PathViewActive;
                    }
                }
            }
            return lbContain;
        }

        /// <summary>
        /// Follows the chain from scanner to browser to the selected node's NodeBase tag. Any null
        /// or wrong-type link gives null. Otherwise the node's ControllerIndex picks the controller
        /// info.
        /// </summary>
        public static PpRsControllerInfo GetCurrentControllerInfo()
        {
            if (MainClass.myVc == null)
            {
                return null;
            }
            if (MainClass.myVc.RsVirtControllers == null)
            {
                return null;
            }
            if (BrowserToolWindow == null)
            {
                return null;
            }
            if (BrowserToolWindow.Control == null)
            {
                return null;
            }
            PpBrowser pb = BrowserToolWindow.Control as PpBrowser;
            if (pb == null)
            {
                return null;
            }
            if (pb.m_ActiveProcTree == null)
            {
                return null;
            }
            if (pb.m_ActiveProcTree.SelectedNode == null)
            {
                return null;
            }
            if (pb.m_ActiveProcTree.SelectedNode.Tag == null)
            {
                return null;
            }
            NodeBase nb = pb.m_ActiveProcTree.SelectedNode.Tag as NodeBase;
            if (nb == null)
            {
                return null;
            }
            return MainClass.myVc.RsVirtControllers.FindRsControllerInfo(nb.ControllerIndex);
        }

        /// <summary>
        /// Recomputes Create and Optimize buttons after a browser selection change. For example, a
        /// PartCycle node enables Create Process Path and disables Check Reach, while a
        /// ProcessSection node enables Check Reach and leaves Create Process Path disabled.
        /// </summary>
        public static void UpdateRibbonCmdByBrowser(NodeBase.ENodeType nodeType)
        {
            // The Create group and its buttons are used without null checks, so this needs
            // RibbonTab to hold those controls.
            RibbonGroup RbGp_Create = MainClass.RibbonTab.Groups[MainClass.cRibbonGroupCreate];
            CommandBarButton cmdCreatePathSection = RbGp_Create.Controls[MainClass.cRibbonCreatePathSection] as CommandBarButton;
            // The enabled states of path section and calibration data are captured here. They are
            // restored after the other commands are reset, so a browser selection change does not
            // alter them.
            bool lbPathSection = cmdCreatePathSection.DefaultEnabled;

            CommandBarButton cmdCreateCalDa = RbGp_Create.Controls[MainClass.cRibbonCreateCalibrationData] as CommandBarButton;
            bool lbCreateCalDa = cmdCreateCalDa.DefaultEnabled;
            // Check Reach starts disabled. It is turned back on below only for a process section
            // node.
            UpdateRibbonCmdByDirectStatus(RibbonCmdId.CheckReach, false);

            (RbGp_Create.Controls[MainClass.cRibbonCreateProcessPath] as CommandBarButton).DefaultEnabled = false;

            cmdCreatePathSection.DefaultEnabled = lbPathSection;
            cmdCreateCalDa.DefaultEnabled = lbCreateCalDa;
            // Shape data is checked after the restore, so a controller without the cut option
            // turns that button off.
            UpdateShapeDataState();

            // Only PartCycle and ProcessPath change anything here, by enabling Create Process
            // Path. The other listed node types and any unlisted type leave it disabled.
            switch (nodeType)
            {
                case NodeBase.ENodeType.PartCycle:
                    (RbGp_Create.Controls[MainClass.cRibbonCreateProcessPath] as CommandBarButton).DefaultEnabled = true;
                    break;
                case NodeBase.ENodeType.ProcessPath:
                    (RbGp_Create.Controls[MainClass.cRibbonCreateProcessPath] as CommandBarButton).DefaultEnabled = true;
                    break;
                case NodeBase.ENodeType.PartCycles:
                    break;
                case NodeBase.ENodeType.ProcessSection:
                    break;
                case NodeBase.ENodeType.ServiceCycles:
                    break;
                case NodeBase.ENodeType.ServiceCycle:
                    break;
                case NodeBase.ENodeType.SetupCycles:
                    break;
                case NodeBase.ENodeType.SetupCycle:
                    break;
            }

            if (nodeType == NodeBase.ENodeType.ProcessSection)
            {
                UpdateRibbonCmdByDirectStatus(RibbonCmdId.CheckReach, true);
            }

            // Move To follows only whether the path view is active, whatever node type is
            // selected.
            UpdateRibbonCmdByDirectStatus(RibbonCmdId.MoveTo, IsCurrentPathViewActive());
        }

        /// <summary>
        /// Disables every button directly in the group. Popups and their items are left as they
        /// are, and a null group does nothing.
        /// </summary>
        public static void DisableRibbonGroupCmd(RibbonGroup rbgp)
        {
            if (rbgp != null)
            {
                foreach (CommandBarControl cbc in rbgp.Controls)
                {
                    CommandBarButton cbcBtn = cbc as CommandBarButton;
                    if (cbcBtn != null)
                    {
                        cbcBtn.DefaultEnabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Detaches both command handlers from every button in every group of the tab. It also
        /// covers buttons nested one level deep inside popups.
        /// </summary>
        public static void RemoveCmdExecuteUpdateEvent()
        {
            if (RibbonTab != null)
            {
                foreach (RibbonGroup rbgp in RibbonTab.Groups)
                {
                    foreach (CommandBarControl cbc in rbgp.Controls)
                    {
                        CommandBarButton cbcBtn = cbc as CommandBarButton;
                        if (cbcBtn != null)
                        {
                            cbcBtn.UpdateCommandUI -= cmd_UpdateCommandUI;
                            cbcBtn.ExecuteCommand -= cmd_ExecuteCommand;
                        }
                        else
                        {
                            CommandBarPopup cbcPopup = cbc as CommandBarPopup;
                            if (cbcPopup != null)
                            {
                                foreach (CommandBarControl cbcPopupItem in cbcPopup.Controls)
                                {
                                    CommandBarButton cbcBtn1 = cbcPopupItem as CommandBarButton;
                                    if (cbcBtn1 != null)
                                    {
                                        cbcBtn1.UpdateCommandUI -= cmd_UpdateCommandUI;
                                        cbcBtn1.ExecuteCommand -= cmd_ExecuteCommand;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Initial tab menu and windows
        /// <summary>
        /// Creates both tool windows with EmptyControl placeholders, then hides and locks them
        /// until activation fills the browser. Returns false if any step throws, which stops
        /// activation from loading.
        /// </summary>
        private static bool pvAddProcessPacTabWindows()
        {
            bool lbValid = true;

            try
            {
                // The window id and the caption both come from the same application name constant.
                BrowserToolWindow = new ToolWindow(MainClass.cTopMenuArcWeldAppName,
                    new EmptyControl(), ResManager.GetString(MainClass.cTopMenuArcWeldAppName));

                // Tries to tab the browser with the element browser, then the object browser. If
                // neither exists, it is docked on the left.
                if (!pvAddToTabbedToolWindow("ElementBrowser", BrowserToolWindow))
                {
                    if (!pvAddToTabbedToolWindow("ObjectBrowser", BrowserToolWindow))
                    {
                        GraphicHelper.RemoveWindowsByID(BrowserToolWindow.Id);
                        UIEnvironment.Windows.AddDocked(BrowserToolWindow, DockStyle.Left);
                    }
                }
                // Hidden and locked here. OnActivate unlocks and shows the browser once a
                // PpBrowser is in place.
                BrowserToolWindow.Visible = false;
                BrowserToolWindow.VisibleLocked = true;
                // Both tool windows are shown by default only while the add-in tab is active.
                BrowserToolWindow.DefaultTabVisibility = false;
                BrowserToolWindow.SetTabVisibility(cRibbonTabNameOfPP, true);

                // The path view starts empty. A PathView control is put in later and replaced by
                // an EmptyControl when the path is closed.
                PathViewToolWindow = new ToolWindow(cIdPathViewForm, new EmptyControl(), ResManager.GetString(cIdPathViewForm));

                // The path view joins the output window's tabs, or is docked at the bottom when
                // that window is absent.
                if (!pvAddToTabbedToolWindow("Output", PathViewToolWindow))
                {
                    GraphicHelper.RemoveWindowsByID(PathViewToolWindow.Id);
                    UIEnvironment.Windows.AddDocked(PathViewToolWindow, DockStyle.Bottom);
                }

                PathViewToolWindow.Visible = false;
                PathViewToolWindow.VisibleLocked = true;
                PathViewToolWindow.DefaultTabVisibility = false;
                PathViewToolWindow.SetTabVisibility(cRibbonTabNameOfPP, true);
            }
            catch (System.Exception ex)
            {
                Logger.AddMessage(new LogMessage("AWPP StartUp Problem: " + ex.Message,
                    ResManager.GetString(cTopMenuArcWeldAppName), LogMessageSeverity.Error));
                lbValid = false;
            }
            return lbValid;
        }

        /// <summary>
        /// Returns true only when a window with the target id exists and the add succeeds. A
        /// missing target gives false without touching the window.
        /// </summary>
        private static bool pvAddToTabbedToolWindow(string ToObjectId, ToolWindow WindowToAdd)
        {
            bool lbValid = true;

            try
            {
                // If the window found under that id is not a ToolWindow, this cast throws and the
                // catch handles it.
                ToolWindow w = (ToolWindow)UIEnvironment.Windows[ToObjectId];
                if (w != null)
                {
                    // Any window with the same id is removed first, so adding it again does not
                    // clash.
                    GraphicHelper.RemoveWindowsByID(WindowToAdd.Id);
                    UIEnvironment.Windows.AddTabbed(WindowToAdd, w);
                }
                else
                {
                    lbValid = false;
                }
            }
            catch
            {
                // On failure, the window is taken out of the environment so the caller's fallback
                // docking starts clean.
                try
                {
                    UIEnvironment.Windows.Remove(WindowToAdd);
                }
                catch (System.Exception ex)
                {
                    OutputLog("Exception occured: ", ex.Message);
                }
                lbValid = false;
            }

            return lbValid;
        }

        /// <summary>
        /// Makes the window the active one. A failure only logs, and only in debug mode.
        /// </summary>
        private static void pvActivateWindow(ToolWindow w)
        {
            try
            {
                Window.ActiveWindow = w;
            }
            catch (System.Exception ex)
            {
                OutputLog("ActivateWindow", ex.Message);
            }
        }

        /// <summary>
        /// Called on each activation. The flag limits it to one subscription until
        /// RemoveUIEnvironmentUpdateEvent runs.
        /// </summary>
        static void AddUIEnvironmentUpdateEvent()
        {
            // The flag keeps the host command events from being subscribed twice across
            // activations.
            if (!UIEnvironmentUpdateEventAdded)
            {
                UIEnvironment.ExecutedCommand += UIEnvironment_ExecutedCommand;
                UIEnvironment.UpdateCommandUI += UIEnvironment_UpdateCommandUI;
                UIEnvironment.TrackCommandBarControl += UIEnvironment_TrackCommandBarControl;
                UIEnvironmentUpdateEventAdded = true;
            }
        }

        /// <summary>
        /// Detaches the three handlers only if they were attached, then clears the flag so the next
        /// activation attaches them again.
        /// </summary>
        static void RemoveUIEnvironmentUpdateEvent()
        {
            if (UIEnvironmentUpdateEventAdded)
            {
                UIEnvironment.ExecutedCommand -= UIEnvironment_ExecutedCommand;
                UIEnvironment.UpdateCommandUI -= UIEnvironment_UpdateCommandUI;
                UIEnvironment.TrackCommandBarControl -= UIEnvironment_TrackCommandBarControl;
                UIEnvironmentUpdateEventAdded = false;
            }
        }

        #endregion

        #region Other event

        /// <summary>
        /// Subscribes stn_Closed on the new project's station and restarts the init timer.
        /// </summary>
        private void Project_ActiveProjectChanged(object sender, EventArgs e)
        {
            pvInitProcessToolMenu();
        }

        /// <summary>
        /// Shows or hides the tool windows for the newly active tab. The add-in tab shows the
        /// browser, and shows the path view if it is active. "Modify" brings an active path view to
        /// the front. Any other tab hides both windows.
        /// </summary>
        private static void UIEnvironment_ActiveRibbonTabChanged(object sender, EventArgs e)
        {
            // While DisableTabSwitch is set, any other tab is refused and the add-in tab is made
            // active again. The return skips the visibility handling, which the switch back
            // handles.
            if (DisableTabSwitch && (UIEnvironment.ActiveRibbonTab.Id != cRibbonTabNameOfPP))
            {
                UIEnvironment.ActiveRibbonTab = UIEnvironment.RibbonTabs[MainClass.cRibbonTabNameOfPP];
                return;
            }
            // Recomputed on every tab change. The visibility handlers and PathFromEdge enabling
            // rely on it matching the current tab.
            _IsPPTabActive = false;
            if (UIEnvironment.ActiveRibbonTab.Id == cRibbonTabNameOfPP)
            {
                _IsPPTabActive = true;
                if (BrowserToolWindow != null)
                {
                    if (BrowserToolWindow.Control.Name == MainClass.cTopMenuArcWeldAppName)
                    {
                        BrowserToolWindow.Visible = true;
                    }
                }
                if (PathViewToolWindow != null)
                {
                    if (PathViewToolWindow.Control.Name == "PathView")
                    {
                        if ((PathViewToolWindow.Control as PathView).PathViewActive)
                        {
                            PathViewToolWindow.Visible = true;
                        }
                    }
                }
            }
            else if (UIEnvironment.ActiveRibbonTab.Id == "Modify")
            {
                if (PathViewToolWindow != null)
                {
                    if (PathViewToolWindow.Control.Name == "PathView")
                    {
                        if ((PathViewToolWindow.Control as PathView).PathViewActive)
                        {
                            PathViewToolWindow.Visible = true;
                            PathViewToolWindow.ActiveTab = true;
                        }
                    }
                }
            }
            else
            {
                // Any other tab hides both windows. The VisibleChanged handlers then see the hide.
                if (BrowserToolWindow != null)
                {
                    BrowserToolWindow.Visible = false;
                }
                if (PathViewToolWindow != null)
                {
                    PathViewToolWindow.Visible = false;
                }
            }

            if (PathViewToolWindow != null)
            {
                PathFromEdge lPfe = PathViewToolWindow.Tag as PathFromEdge;
                if (lPfe != null)
                {
                    // The edge tool stays usable only on the add-in tab and only while tab
                    // switching is allowed.
                    lPfe.Enabled = !DisableTabSwitch && _IsPPTabActive;
                }
            }
        }

        /// <summary>
        /// Keeps the browser's FormIsActive flag in step with its visibility. Hiding the browser
        /// also hides the path view, unless the edge tool forces the browser back.
        /// </summary>
        private static void m_BrowserToolWindow_VisibleChanged(object sender, EventArgs e)
        {
            if (BrowserToolWindow.Control.Name == MainClass.cTopMenuArcWeldAppName)
            {
                OutputLog("MainClassm_ProcessTabWindow_VisibleChanged: " + BrowserToolWindow.Visible.ToString());

                // The direct cast relies on the Name check above, which only the PpBrowser passes.
                PpBrowser ppBrowser = (PpBrowser)BrowserToolWindow.Control;

                if (BrowserToolWindow.Visible)
                {
                    pvActivateWindow(BrowserToolWindow);

                    ppBrowser.FormIsActive = true;
                }
                else
                {
                    ppBrowser.FormIsActive = false;
                    // When the browser hides, a loaded path view is hidden with it, which runs
                    // m_PathViewToolWindow_VisibleChanged.
                    if (PathViewToolWindow.Control.Name == "PathView")
                    {
                        // On the add-in tab, while the edge tool is open (Tag is set), the browser
                        // cannot be hidden and is made visible again.
                        if (_IsPPTabActive && (PathViewToolWindow.Tag != null))
                        {
                            BrowserToolWindow.Visible = true;
                        }
                        PathViewToolWindow.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Handles showing or hiding the path view. Move To is always switched off first and
        /// switched on again only when the view is shown and active. Hiding it on the add-in tab
        /// closes the open path.
        /// </summary>
        private static void m_PathViewToolWindow_VisibleChanged(object sender, EventArgs e)
        {
            if (PathViewToolWindow.Control.Name == "PathView")
            {
                OutputLog("MainClassm_PathViewToolWindow_VisibleChanged: " + PathViewToolWindow.Visible.ToString());

                PathView pathview = (PathView)PathViewToolWindow.Control;

                if (pathview != null)
                {
                    UpdateRibbonCmdByDirectStatus(RibbonCmdId.MoveTo, false);
                    if (PathViewToolWindow.Visible)
                    {
                        // Windows opened from the path view are shown again together with it.
                        pathview.TemporaryShowOrHideOpenedWindows(true);
                        if (pathview.PathViewActive)
                        {
                            // Enabled is saved and restored around setting Visible, so showing the
                            // view does not change whether it is enabled.
                            bool Enabled = pathview.Enabled;
                            PathViewToolWindow.ActiveTab = true;
                            pathview.Visible = true;
                            pathview.Enabled = Enabled;
                            UpdateRibbonCmdByDirectStatus(RibbonCmdId.MoveTo, true);
                        }
                    }
                    else
                    {
                        // Opened windows are hidden, and the view locked, only when another ribbon
                        // tab is active.
                        if (UIEnvironment.ActiveRibbonTab.Id != MainClass.cRibbonTabNameOfPP)
                        {
                            pathview.TemporaryShowOrHideOpenedWindows(false);
                            PathViewToolWindow.VisibleLocked = true;
                        }
                        if (_IsPPTabActive)
                        {
                            // A non-null Tag means the path-from-edge tool is still open. In that
                            // case the path view is shown again with a warning instead of being
                            // closed.
                            if (PathViewToolWindow.Tag != null)
                            {
                                PathViewToolWindow.Visible = true;
                                MessageBox.Show(ResManager.GetString("MSG_PathEdge_Window_Open"),
                                    string.Empty,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else
                            {
                                UpdateRibbonCmdByDirectStatus(RibbonCmdId.PathSection, false);
                                UpdateRibbonCmdByDirectStatus(RibbonCmdId.ShapeData, false);

                                // Closing is skipped during optimisation or when no list view is
                                // active.
                                if (!InOptimizationMode && pathview.ItemLists != null && pathview.ItemLists.ActiveView != null)
                                {
                                    // The selected node's Tag is cast to NodeBase without a check.
                                    // Closing the path needs a browser node selected in the active
                                    // list view.
                                    TreeNode tn = pathview.ItemLists.ActiveView.SelectedBrowserNode;
                                    // When a section node is selected, its parent path node is the
                                    // one closed.
                                    if (((NodeBase)tn.Tag).NodeType == NodeBase.ENodeType.ProcessSection)
                                    {
                                        tn = tn.Parent;
                                    }
                                    // The path is closed and the control deactivated before the
                                    // window's control is replaced, so the PathView can release
                                    // its state while it is still attached.
                                    pathview.ClosePath(tn);
                                    pathview.DeactivateControl();
                                    PathViewToolWindow.Control = new EmptyControl();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches add-in ribbon commands by id. Ids not listed are ignored. Most commands
        /// forward to the browser and do nothing while the browser window holds an EmptyControl.
        /// </summary>
        private static void cmd_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            // Ribbon commands do nothing during load, unload, or while tab switching is locked.
            if (_AWPP_Loading || _AWPP_UnLoading || DisableTabSwitch)
            {
                return;
            }
            switch (e.Id)
            {
                case cRibbonGeneralHelpContents:
                    // Directory that holds the running assembly. Its parent is used below.
                    DirectoryInfo lPdiFileDir = new DirectoryInfo(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
                    // The help file sits in a Help folder beside the assembly's parent folder. For
                    // example, an assembly in X\Bin resolves to X\Help\ plus the localised file
                    // name.
                    string lHelpManualfilePath = Path.Combine(lPdiFileDir.Parent.FullName, "Help", ResManager.GetString("HELPFILENAME_CHM"));
                    try
                    {
                        if (File.Exists(lHelpManualfilePath))
                        {
                            // Opens the help file with its shell-associated program.
                            Process.Start(lHelpManualfilePath);
                        }
                        else
                        {
                            OutputLog(LogMessageSeverity.Error, ppText.Help_Software_Name + ": ", ppText.MSG_HelpManualInvalidPath);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        OutputLog(LogMessageSeverity.Error, "Open manual failed:", ex.Message + " : " + lHelpManualfilePath);
                    }
                    break;

                case cRibbonGeneralHelpAbout:
                    // The licence is checked again only when no expiry date is cached. On failure,
                    // the text shown in the dialog replaces the date.
                    if (string.IsNullOrEmpty(_ExpirationDate))
                    {
                        // pvLicenseValid caches the expiry date when the licence is valid, so this
                        // fills _ExpirationDate in both outcomes.
                        if (!pvLicenseValid(cLicenseIdArcWeld, cLicenseVersionNumber))
                        {
                            _ExpirationDate = ResManager.GetString("Help_NoLicensefound");
                        }
                    }
                    // The dialog gets the software name and either the expiry date or the
                    // no-licence text.
                    AboutArcWeld lAa = new AboutArcWeld(ResManager.GetString("Help_Software_Name"), _ExpirationDate);
                    lAa.ShowDialog(UIEnvironment.MainWindow);
                    break;

                case cRibbonCreatePartProgram:
                    // Create New Part
                    PpBrowser pBrowser = BrowserToolWindow.Control as PpBrowser;
                    if (pBrowser == null)
                    {
                        break;
                    }
                    pBrowser.CreatePartProgram();
                    break;

                case cRibbonCreateProcessPath:
                    // Create New Process Path
                    PpBrowser ppBrowserProsPath = BrowserToolWindow.Control as PpBrowser;
                    if (ppBrowserProsPath == null)
                    {
                        break;
                    }
                    ppBrowserProsPath.CreateProcessPath();
                    break;

                case cRibbonCreateSetUpPath:
                    // Create New Setup Path
                    PpBrowser ppBrowserSetupPath = BrowserToolWindow.Control as PpBrowser;
                    if (ppBrowserSetupPath == null)
                    {
                        break;
                    }
                    ppBrowserSetupPath.CreateSetupPath();
                    break;

                case cRibbonCreateServicePath:
                    // Create New Service Path
                    PpBrowser ppBrowserServicePath = BrowserToolWindow.Control as PpBrowser;
                    if (ppBrowserServicePath == null)
                    {
                        break;
                    }
                    ppBrowserServicePath.CreateServicePath();
                    break;

                // Path section and shape data creation open tool controls directly, without going
                // through the browser.
                case cRibbonCreatePathSection:
                    ToolControlServices.ShowToolControl(new PathFromEdge());
                    break;

                case cRibbonCreate2DShapeData:
                    ToolControlServices.ShowToolControl(new ShapeDataFromEdge());
                    break;

                case cRibbonOptimizeCheckReach:
                    PpBrowser lBrw = BrowserToolWindow.Control as PpBrowser;
                    if (lBrw == null)
                    {
                        break;
                    }
                    lBrw.ShowOptimizeProcessSection();
                    break;

                // Move To goes to the path view instead of the browser and needs a PathView in
                // that window.
                case cRibbonOptimizeMoveTo:
                    PathView lPv = PathViewToolWindow.Control as PathView;
                    if (lPv == null)
                    {
                        break;
                    }
                    lPv.ShowMoveTo();
                    break;

                case cRibbonVCSaveProgram:
                    PpBrowser pBrowserDn = BrowserToolWindow.Control as PpBrowser;
                    if (pBrowserDn == null)
                    {
                        break;
                    }
                    pBrowserDn.SaveProgramInVC();
                    break;

                case cRibbonVCEmptyVC:
                    PpBrowser pBrowserEV = BrowserToolWindow.Control as PpBrowser;
                    if (pBrowserEV == null)
                    {
                        break;
                    }
                    pBrowserEV.LoadEmptyProgram();
                    break;

                case cRibbonVCOptions:
                    PpBrowser pBrowserOption = BrowserToolWindow.Control as PpBrowser;
                    if (pBrowserOption == null)
                    {
                        break;
                    }
                    pBrowserOption.ShowOptionsForms();
                    break;

                case cRibbonTaskDataManager:
                    PpBrowser pBrowserDM = BrowserToolWindow.Control as PpBrowser;
                    if (pBrowserDM == null)
                    {
                        break;
                    }
                    pBrowserDM.EditGenData();
                    break;

                case cRibbonCreateCalibrationData:
                    PpBrowser pBrowserCAL = BrowserToolWindow.Control as PpBrowser;
                    if (pBrowserCAL == null)
                    {
                        break;
                    }
                    pBrowserCAL.ShowSettingCtrl_CreateCalibration();
                    break;

                case cRibbonTaskLaserTable:
                    PpBrowser pBrowserLASERTABLE = BrowserToolWindow.Control as PpBrowser;
                    if (pBrowserLASERTABLE == null)
                    {
                        break;
                    }
                    pBrowserLASERTABLE.ShowLaserTableStatus();
                    break;

                case cRibbonSimulationSynchToVC:
                    PpBrowser pBrowserSync2Vc = BrowserToolWindow.Control as PpBrowser;
                    if (pBrowserSync2Vc != null)
                    {
                        // Runs SynchronizeToVC with false as its only argument.
                        pBrowserSync2Vc.SynchronizeToVC(false);
                    }
                    break;
            }
        }

        /// <summary>
        /// Keeps Help Contents and About always enabled. Other ids are left as the event delivered
        /// them.
        /// </summary>
        private static void cmd_UpdateCommandUI(object sender, UpdateCommandUIEventArgs e)
        {
            switch (e.Id)
            {
                case cRibbonGeneralHelpContents:
                    e.Enabled = true;
                    break;

                case cRibbonGeneralHelpAbout:
                    e.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Runs for every host command after execution and acts only on the delete command. A path,
        /// setup or service node deletes its path, a part node deletes its part, and any other node
        /// type is ignored.
        /// </summary>
        private static void UIEnvironment_ExecutedCommand(object sender, ExecutedCommandEventArgs e)
        {
            // Runs after the host's delete command has executed. The current selection decides
            // whether a path or a part is removed.
            if (string.Compare(e.Control.Id, "EDITDELETE", StringComparison.OrdinalIgnoreCase) == 0)
            {
                PpBrowser pb = BrowserToolWindow.Control as PpBrowser;
                // With no browser, pb is null, the null-conditional makes nodeToRemove null, and
                // the method returns before pb is used.
                nodeToRemove = pb?.m_ActiveProcTree.SelectedNode;
                if (nodeToRemove == null)
                {
                    return;
                }
                // The browser views are refreshed before the node's type is read and the matching
                // delete runs.
                pb.RefreshViewsIfNeeded();
                NodeBase nb = (NodeBase)nodeToRemove.Tag;

                if ((nb.NodeType == NodeBase.ENodeType.ProcessPath) ||
                    (nb.NodeType == NodeBase.ENodeType.SetupCycle) ||
                    (nb.NodeType == NodeBase.ENodeType.ServiceCycle))
                {
                    // ProcessPath, SetupCycle and ServiceCycle nodes all go through the same path
                    // delete. PartCycle uses the part delete below.
                    pb.PathNodeDelete(false);
                }
                else if (nb.NodeType == NodeBase.ENodeType.PartCycle)
                {
                    pb.PartNodeDelete(false);
                }
            }
        }

        /// <summary>
        /// Runs for every host command UI update while these handlers are attached. Only the two
        /// ids below are affected.
        /// </summary>
        private static void UIEnvironment_UpdateCommandUI(object sender, UpdateCommandUIEventArgs e)
        {
            // While the add-in's events are attached, the host's sync-to-controller and
            // configure-path commands are disabled. TrackCommandBarControl supplies the reason
            // text shown for them.
            if (e.Id == "ControllerSyncToVC")
            {
                e.Enabled = false;
            }
            if (e.Id == "ConfigurePath")
            {
                e.Enabled = false;
            }
        }

        /// <summary>
        /// Supplies the localised reason text for the two host commands when they are shown
        /// disabled.
        /// </summary>
        private static void UIEnvironment_TrackCommandBarControl(object sender, TrackCommandBarControlEventArgs e)
        {
            if ((e.Id == "ControllerSyncToVC") && (!e.Enabled))
            {
                e.DisabledReason = ResManager.GetString("MSG_RS_SyncToVCDisabled");
            }
            if ((e.Id == "ConfigurePath") && (!e.Enabled))
            {
                e.DisabledReason = ResManager.GetString("MSG_RS_ConfigurePathDisabled");
            }
        }

        /// <summary>
        /// The close is not done inside the disconnect event itself. A one-shot 1000 ms timer
        /// starts it later, on the UI thread, from closeAWPP_Tick.
        /// </summary>
        void myVc_ControllerDisconnected(object r, EventArgs e)
        {
            // The interval is set on every disconnect. Several disconnects before the tick lead to
            // a single tick.
            closeAWPP.Interval = 1000;
            closeAWPP.Enabled = true;
            closeAWPP.Start();
        }

        /// <summary>
        /// Teardown without a progress bar that keeps temporary simulation modules, then a reset
        /// that restarts the init timer.
        /// </summary>
        void closeAWPP_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first so the close and reset run only once per disconnect.
            closeAWPP.Enabled = false;
            closeAWPP.Stop();
            pvCloseProcessPac(false, false);
            pvAWPPResetAll();
        }

        private static void tiInitMyVc_Tick(object sender, EventArgs e)
        {
            // The timer is one-shot, so it stops on its first tick.
            tiInitMyVc.Stop();
        }

        #endregion

        #region UTILITY ROUTINES
        /// <summary>
        /// Shows the wait cursor, then joins an existing undo step or opens a new one. UndoStepEnd
        /// restores the cursor.
        /// </summary>
        static void UndoStepStart(string Name, bool AppendIfPossible)
        {
            Cursor.Current = Cursors.WaitCursor;

            if (AppendIfPossible && (Project.UndoContext.NumUndoSteps > 0))
            {
                string[] lastUndoStepName = Project.UndoContext.GetUndoNames();
                // With AppendIfPossible and an existing step, the work is added to the first name
                // GetUndoNames returns instead of opening a new step.
                Project.UndoContext.AppendToUndoStep(lastUndoStepName[0]);
            }
            else if (Project.UndoContext.IsInUndoStep)
            {
                // When an undo step is already open, it is renamed to Name and the work is
                // appended to it instead of nesting a new one.
                Project.UndoContext.CurrentUndoStepName = Name;
                Project.UndoContext.AppendToUndoStep(Name);
            }
            else
            {
                Project.UndoContext.BeginUndoStep(Name);
            }
        }

        /// <summary>
        /// Restores the default cursor. With ClearUndoBuffer, the changes in the step are rolled
        /// back before the step is ended.
        /// </summary>
        static void UndoStepEnd(bool ClearUndoBuffer)
        {
            Cursor.Current = Cursors.Default;

            if (ClearUndoBuffer)
            {
                Project.UndoContext.CancelUndoStep(CancelUndoStepType.Rollback);
            }
            Project.UndoContext.EndUndoStep();
        }

        private static void pvCloseRSQuickAccessToolBar()
        {
            // Iterates backwards because controls are removed from the same collection during the
            // loop.
            for (int i = UIEnvironment.QuickAccessToolBar.Controls.Count - 1; i >= 0; i--)
            {
                CommandBarControl QAcontrol = UIEnvironment.QuickAccessToolBar.Controls[i];
                string controlId = QAcontrol.Id;
                // Removes the ten listed command ids. Other add-in commands pinned to the toolbar,
                // such as path section or laser table, stay.
                switch (controlId)
                {
                    case cRibbonCreatePartProgram:
                    case cRibbonCreateProcessPath:
                    case cRibbonCreateSetUpPath:
                    case cRibbonCreateServicePath:

                    case cRibbonVCSaveProgram:
                    case cRibbonVCEmptyVC:
                    case cRibbonVCOptions:

                    case cRibbonTaskDataManager:
                    case cRibbonGeneralHelpContents:
                    case cRibbonGeneralHelpAbout:
                        UIEnvironment.QuickAccessToolBar.Controls.Remove(QAcontrol);
                        break;
                }
            }
        }

        /// <summary>
        /// Resets the scanner's controls when a scanner exists, then restarts the init timer.
        /// </summary>
        private static void pvAWPPResetAll()
        {
            if (myVc != null)
            {
                myVc.ResetControls();
            }
            // After a reset, the controller initialisation timer restarts with a 10 s interval.
            tiInitMyVc.Interval = 10000;
            tiInitMyVc.Enabled = true;
            tiInitMyVc.Start();
        }

        /// <summary>
        /// Tears down windows, tab and event handlers, then calls base.Deactivate. ShowProgressBar
        /// wraps the work in the progress bar. RemoveSimulationModules also drops temporary
        /// simulation modules from the controllers.
        /// </summary>
        private void pvCloseProcessPac(bool ShowProgressBar, bool RemoveSimulationModules)
        {
            try
            {
                if (ShowProgressBar)
                {
                    GraphicHelper.StartProgressBar();
                }

                // Handlers are detached first, so the window changes below do not run the
                // visibility logic.
                BrowserToolWindow.VisibleChanged -= m_BrowserToolWindow_VisibleChanged;
                PathViewToolWindow.VisibleChanged -= m_PathViewToolWindow_VisibleChanged;

                Project.ActiveProjectChanged -= Project_ActiveProjectChanged;
                Project.ActiveProjectChanged -= Project_ActiveProjectChanged;
                UIEnvironment.ActiveRibbonTabChanged -= UIEnvironment_ActiveRibbonTabChanged;

                // The table checking form is disposed only if an instance exists.
                if (FormTableChecking.InstanceFormTableChecking != null)
                {
                    FormTableChecking.InstanceFormTableChecking.Dispose();
                }
                // Closes the right-hand tool window control and any active tool control before the
                // main windows are emptied.
                UIManager.Instance.CloseRightTWControl();
                ToolControlServices.CloseActiveToolControl();

                // The path view is closed and deactivated before its window is emptied and
                // removed, and likewise for the browser below.
                if (PathViewToolWindow.Control.Name == "PathView")
                {
                    OutputLog("MainClasspvCloseProcessPac close path view");
                    PathView pathview = (PathView)PathViewToolWindow.Control;
                    if (pathview.PathViewActive)
                    {
                        pathview.CloseAllViews(false);
                    }
                    pathview.DeactivateControl();
                    PathViewToolWindow.Control = new EmptyControl();
                    PathViewToolWindow.Visible = false;
                    PathViewToolWindow.VisibleLocked = true;
                    GraphicHelper.RemoveWindowsByID(PathViewToolWindow.Id);
                }

                if (BrowserToolWindow.Control.Name == MainClass.cTopMenuArcWeldAppName)
                {
                    // Clears the cached expiry date, so the next activation or About command reads
                    // it again.
                    LicenseRelease(cLicenseIdArcWeld, cLicenseVersionNumber);

                    (BrowserToolWindow.Control as PpBrowser).DeactivateControl();
                    BrowserToolWindow.Control = new EmptyControl();
                    BrowserToolWindow.Visible = false;
                    BrowserToolWindow.VisibleLocked = true;
                    GraphicHelper.RemoveWindowsByID(BrowserToolWindow.Id);
                }

                // The tab is removed only if it is still in the ribbon, so a second close does not
                // fail.
                if ((RibbonTab != null) && UIEnvironment.RibbonTabs.Contains(RibbonTab))
                {
                    UIEnvironment.RibbonTabs.Remove(RibbonTab);
                }

                // Both the host command handlers and the ribbon button handlers are detached, so
                // no add-in code runs for these commands after the close.
                RemoveUIEnvironmentUpdateEvent();
                RemoveCmdExecuteUpdateEvent();

                // Temporary simulation modules are removed only on an explicit deactivation.
                if (RemoveSimulationModules && (myVc != null))
                {
                    myVc.RemoveAllTempSimulationModules();
                }

                // Restores the output window option that OnActivate set to false.
                Options.SetValue("RobotStudio", "OutputWindow.ActivateOnError", true);
                if (ShowProgressBar)
                {
                    GraphicHelper.StopProgressBar();
                }

            }
            catch (System.Exception ex)
            {
                // On failure the progress bar is stopped, and the error is logged with its stack
                // trace.
                if (ShowProgressBar)
                {
                    GraphicHelper.StopProgressBar();
                }
                PpHelper.OutputLog(ex.Message, ProcessPac.Resources.ppText.TOPMENU_ARCWELD_APPNAME,
                    ex.StackTrace, LogMessageSeverity.Error);
            }
            finally
            {
                // Runs in finally, so the add-in is always deactivated, even if part of the
                // teardown above threw.
                base.Deactivate();
            }
        }

        /// <summary>
        /// Wraps a UCBase in a new document window that is visible only on the add-in tab, and
        /// wires its change, OK and Cancel events. Returns null for a null control. On an exception
        /// it returns the window if it was already created.
        /// </summary>
        public static DocumentWindow ShowUCIntoDocumentWindow(UCBase uc, string caption)
        {
            DocumentWindow lDocWindow = null;

            try
            {
                if (uc == null)
                {
                    return null;
                }
                uc.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                // A new GUID gives every document window a unique id, so the same control type can
                // be opened more than once.
                lDocWindow = new DocumentWindow(Guid.NewGuid().ToString(), uc, caption);
                lDocWindow.Closing += docWindow_Closing;
                // The window is visible only on the add-in tab.
                lDocWindow.SetTabVisibility(RibbonTab, true);
                lDocWindow.DefaultTabVisibility = false;

                // The back link lets the OK, Cancel and change handlers find the window that hosts
                // the control.
                uc.ParentObject = lDocWindow;
                uc.ApplyEnabled += uc_DataChanged;
                uc.OKPressed += uc_OKPressed;
                uc.CancelPressed += uc_CancelPressed;

                // The window is added to the environment only after all handlers are attached.
                UIEnvironment.Windows.Add(lDocWindow);

                // Part picking is enabled for every part in the station, so the opened control can
                // pick geometry.
                foreach (GraphicComponent gc in ((Station)Project.ActiveProject).GraphicComponents)
                {
                    if (gc is Part)
                    {
                        gc.PickingEnabled = true;
                    }
                }
                return lDocWindow;
            }
            catch (System.Exception ex)
            {
                OutputLog("Exception occured: ", ex.Message);
            }
            return lDocWindow;
        }

        /// <summary>
        /// Closing the window raises docWindow_Closing, which can still prompt to save if the
        /// control reports changes.
        /// </summary>
        private static void uc_OKPressed(object sender, EventArgs e)
        {
            UCBase lUcBase = sender as UCBase;
            if (lUcBase == null)
            {
                return;
            }
            DocumentWindow lDocWindow = lUcBase.ParentObject as DocumentWindow;
            if (lDocWindow != null)
            {
                lDocWindow.Close();
            }
        }

        /// <summary>
        /// Same as OK: it only closes the window, and the Closing handler decides about unsaved
        /// changes.
        /// </summary>
        private static void uc_CancelPressed(object sender, EventArgs e)
        {
            UCBase lUcBase = sender as UCBase;
            if (lUcBase == null)
            {
                return;
            }
            DocumentWindow lDocWindow = lUcBase.ParentObject as DocumentWindow;
            if (lDocWindow != null)
            {
                lDocWindow.Close();
            }
        }

        /// <summary>
        /// Marks the caption while the control has unapplied changes. For example, "Tool" becomes
        /// "Tool*" on the first true, later true events change nothing, and a false event turns it
        /// back into "Tool".
        /// </summary>
        private static void uc_DataChanged(object sender, bool e)
        {
            DocumentWindow lDocWindow = (sender as UCBase).ParentObject as DocumentWindow;
            if (e)
            {
                // Tag holds the changed marker for the document window. While it is true, exactly
                // one "*" has been appended to the caption, so repeated change events do not stack
                // asterisks.
                if ((lDocWindow.Tag == null) || (!(bool)lDocWindow.Tag))
                {
                    lDocWindow.Caption += "*";
                    lDocWindow.Tag = true;
                }
            }
            else
            {
                if ((lDocWindow.Tag != null) && (bool)lDocWindow.Tag)
                {
                    // This drops the last character. It relies on the Tag being true only after
                    // uc_DataChanged has appended "*" to the caption.
                    lDocWindow.Caption = lDocWindow.Caption.Substring(0, lDocWindow.Caption.Length - 1);
                    lDocWindow.Tag = false;
                }
            }
        }

        /// <summary>
        /// Asks about unsaved changes, then either cancels the close or deactivates the control and
        /// detaches it from the window.
        /// </summary>
        private static void docWindow_Closing(object sender, CancelEventArgs e)
        {
            DocumentWindow lDocWindow = sender as DocumentWindow;
            if (lDocWindow == null)
            {
                return;
            }
            UCBase lUcBase = lDocWindow.Control as UCBase;
            if (lUcBase == null)
            {
                return;
            }
            bool lbNeedClose = true;
            // The prompt appears only when the control reports changes. Yes applies them, Cancel
            // keeps the window open, and No closes without applying.
            if (lUcBase.UcDataChanged)
            {
                // For example, the caption "Tool*" gives "Do you want to save your changes for
                // Tool*", and the trim below turns it into "...for Tool".
                string lsInfo = "Do you want to save your changes for " + lDocWindow.Caption;
                if ((lDocWindow.Tag != null) && (bool)lDocWindow.Tag)
                {
                    // When the window is marked changed, its caption ends with "*". That character
                    // is trimmed so the prompt shows the plain caption.
                    lsInfo = lsInfo.Substring(0, lsInfo.Length - 1);
                }
                // Any result other than Yes or Cancel, such as No, leaves lbNeedClose true and
                // closes without applying.
                DialogResult dlgr = Helper.ConfirmClose(lsInfo);
                if (dlgr == DialogResult.Yes)
                {
                    // Changes are applied before the control is deactivated below.
                    lUcBase.Apply();
                    lbNeedClose = true;
                }
                else if (dlgr == DialogResult.Cancel)
                {
                    lbNeedClose = false;
                }
            }
            if (lbNeedClose)
            {
                lUcBase.DeactivateControl();
                // Clearing the Tag resets the changed marker used by uc_DataChanged.
                lDocWindow.Tag = null;
                // The closed control is deactivated and replaced with an empty control.
                lDocWindow.Control = new Control();
            }
            else
            {
                e.Cancel = true;
            }
        }

        #endregion

        #region OUTPUT METHODS FOR THIS PACKAGE

        /// <summary>
        /// This overload and the next log only in debug mode. The severity overload always logs.
        /// </summary>
        public static void OutputLog(string Text)
        {
            // DebugMode is read on every call, so changing it takes effect for the next message.
            if (ProcessPac.ppSupport.AppSettings.DebugMode)
            {
                Logger.AddMessage(new LogMessage(Text, InterfaceHelper.TextApplicationName, LogMessageSeverity.Information));
            }
        }

        /// <summary>
        /// Header and text are joined with one space, and the message is logged as Information in
        /// debug mode only.
        /// </summary>
        public static void OutputLog(string Header, string Text)
        {
            if (ProcessPac.ppSupport.AppSettings.DebugMode)
            {
                Logger.AddMessage(new LogMessage(Header + " " + Text, InterfaceHelper.TextApplicationName, LogMessageSeverity.Information));
            }
        }

        /// <summary>
        /// Logs at the given severity whatever the debug setting, with header and text joined by
        /// one space.
        /// </summary>
        public static void OutputLog(LogMessageSeverity Severity, string Header, string Text)
        {
            Logger.AddMessage(new LogMessage(Header + " " + Text, InterfaceHelper.TextApplicationName, Severity));
        }

        /// <summary>
        /// Writes each sync message at its own severity. Information and Warning entries are
        /// skipped when LogErrorsOnly is true. A severity outside these three is never logged.
        /// </summary>
        public static void CreateSyncToVcLogMessage(string Header, List<SyncLogMessage> MessageList, bool LogErrorsOnly)
        {
            // Arguments are joined with a leading space each. For example, Id 5 with arguments "a"
            // and "b" gives "Header <sync text>: 5 a b".
            for (int i = 0; i < MessageList.Count; i++)
            {
                SyncLogMessage slmTemp = MessageList[i];
                string lcMessage = string.Empty;
                for (int il = 0; il < slmTemp.StringArguments.Count; il++)
                {
                    lcMessage = lcMessage + " " + slmTemp.StringArguments[il];
                }

                // With LogErrorsOnly, only Error entries are logged.
                if ((slmTemp.Severity == SyncLogSeverity.Information) && (!LogErrorsOnly))
                {
                    Logger.AddMessage(new LogMessage(Header + " " + ResManager.GetString("Menu_Synchronize_To_VC") + ": " + slmTemp.Id.ToString() + lcMessage, InterfaceHelper.TextApplicationName, LogMessageSeverity.Information));
                }
                else if ((slmTemp.Severity == SyncLogSeverity.Warning) && (!LogErrorsOnly))
                {
                    Logger.AddMessage(new LogMessage(Header + " " + ResManager.GetString("Menu_Synchronize_To_VC") + ": " + slmTemp.Id.ToString() + lcMessage, InterfaceHelper.TextApplicationName, LogMessageSeverity.Warning));
                }
                else if (slmTemp.Severity == SyncLogSeverity.Error)
                {
                    Logger.AddMessage(new LogMessage(Header + " " + ResManager.GetString("Menu_Synchronize_To_VC") + ": " + slmTemp.Id.ToString() + lcMessage, InterfaceHelper.TextApplicationName, LogMessageSeverity.Error));
                }
            }
        }

        /// <summary>
        /// Same output as CreateSyncToVcLogMessage, but takes an untyped ArrayList.
        /// </summary>
        public static void CreateSyncToVcLogMessage2(string Header, ArrayList MessageList, bool LogErrorsOnly)
        {
            for (int i = 0; i < MessageList.Count; i++)
            {
                // Every item must be a SyncLogMessage, or the cast throws.
                SyncLogMessage slmTemp = (SyncLogMessage)MessageList[i];
                string lcMessage = string.Empty;
                for (int il = 0; il < slmTemp.StringArguments.Count; il++)
                {
                    lcMessage = lcMessage + " " + slmTemp.StringArguments[il];
                }

                if ((slmTemp.Severity == SyncLogSeverity.Information) && (!LogErrorsOnly))
                {
                    Logger.AddMessage(new LogMessage(Header + " " + ResManager.GetString("Menu_Synchronize_To_VC") + ": " + slmTemp.Id.ToString() + lcMessage, InterfaceHelper.TextApplicationName, LogMessageSeverity.Information));
                }
                else if ((slmTemp.Severity == SyncLogSeverity.Warning) && (!LogErrorsOnly))
                {
                    Logger.AddMessage(new LogMessage(Header + " " + ResManager.GetString("Menu_Synchronize_To_VC") + ": " + slmTemp.Id.ToString() + lcMessage, InterfaceHelper.TextApplicationName, LogMessageSeverity.Warning));
                }
                else if (slmTemp.Severity == SyncLogSeverity.Error)
                {
                    Logger.AddMessage(new LogMessage(Header + " " + ResManager.GetString("Menu_Synchronize_To_VC") + ": " + slmTemp.Id.ToString() + lcMessage, InterfaceHelper.TextApplicationName, LogMessageSeverity.Error));
                }
            }
        }
        #endregion
    }
}
