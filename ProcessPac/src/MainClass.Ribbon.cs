/*
 * Builds the add-in's ribbon tab at start-up. pvAddProcessPacRibbon creates the tab, adds each
 * group through pvAddRibbonGroup and fills the groups with buttons from pvNewRibbonButton. It adds
 * the tab to the environment only after all of this. Every button made by pvNewRibbonButton shares
 * the same execute and update handlers, so those handlers must tell the commands apart by id.
 * RibbonTab is shared state: pvAddRibbonGroup needs it set first, and any exception sets it back
 * to null and makes the method return false.
 */
using System.Drawing;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;

namespace ProcessPac
{
    public partial class MainClass
    {
        /// <summary>
        /// Builds the add-in's ribbon tab: one group per cRibbonGroup* constant that has commands,
        /// one button per command (caption and help text from ppText), each routed to
        /// cmd_ExecuteCommand/cmd_UpdateCommandUI. The commands that depend on the browser
        /// selection or on the path view start disabled.
        /// </summary>
        private static bool pvAddProcessPacRibbon()
        {
            try
            {
                // This must come before any pvAddRibbonGroup call, because that method adds its
                // group to RibbonTab.
                RibbonTab = new RibbonTab(cRibbonTabNameOfPP, ResManager.GetString(cRibbonTabNameOfPP));

                RibbonGroup general = pvAddRibbonGroup(cRibbonGroupGeneral);
                // Help is a popup rather than a button. Its two entries use their own id as the
                // help text id.
                CommandBarPopup help = new CommandBarPopup(cRibbonGeneralHelp, ResManager.GetString(cRibbonGeneralHelp));
                help.Image = pvRibbonImage("Rbn_General_Help_32");
                help.Controls.Add(pvNewRibbonButton(cRibbonGeneralHelpContents, cRibbonGeneralHelpContents, "Rbn_General_HelpBook_16", true));
                help.Controls.Add(pvNewRibbonButton(cRibbonGeneralHelpAbout, cRibbonGeneralHelpAbout, "Rbn_General_Help_16", true));
                general.Controls.Add(help);

                RibbonGroup create = pvAddRibbonGroup(cRibbonGroupCreate);
                create.Controls.Add(pvNewRibbonButton(cRibbonCreatePartProgram, cRibbonCreatePartProgramHelp, "Rbn_Create_PartProgram_32", true));
                // The last argument is the default enabled state. Buttons created with false stay
                // disabled until cmd_UpdateCommandUI enables them.
                create.Controls.Add(pvNewRibbonButton(cRibbonCreateProcessPath, cRibbonCreateProcessPathHelp, "Rbn_Create_ProcessPath_32", false));
                create.Controls.Add(pvNewRibbonButton(cRibbonCreateSetUpPath, cRibbonCreateSetUpPathHelp, "Rbn_Create_SetupPath_32", true));
                create.Controls.Add(pvNewRibbonButton(cRibbonCreateServicePath, cRibbonCreateServicePathHelp, "Rbn_Create_ServicePath_32", true));
                create.Controls.Add(pvNewRibbonButton(cRibbonCreatePathSection, cRibbonCreatePathSectionHelp, "Rbn_Create_PathSection_32", false));
                create.Controls.Add(pvNewRibbonButton(cRibbonCreate2DShapeData, cRibbonCreate2DShapeDataHelp, "Rbn_Create_2D_Path_32", false));
                create.Controls.Add(pvNewRibbonButton(cRibbonCreateCalibrationData, cRibbonCreateCalibrationDataHelp, "Rbn_Calibration_32", true));

                RibbonGroup optimize = pvAddRibbonGroup(cRibbonGroupOptimize);
                optimize.Controls.Add(pvNewRibbonButton(cRibbonOptimizeCheckReach, cRibbonOptimizeCheckReachHelp, "Rbn_Optimize_CheckReach_32", false));
                optimize.Controls.Add(pvNewRibbonButton(cRibbonOptimizeMoveTo, cRibbonOptimizeMoveToHelp, "Rbn_Optimize_MoveTo_32", false));

                RibbonGroup simulation = pvAddRibbonGroup(cRibbonGroupSimulation);
                simulation.Controls.Add(pvNewRibbonButton(cRibbonSimulationSynchToVC, cRibbonSimulationSynchToVCHelp, "Rbn_Simulate_Play_32", true));

                RibbonGroup vc = pvAddRibbonGroup(cRibbonGroupVC);
                vc.Controls.Add(pvNewRibbonButton(cRibbonVCSaveProgram, cRibbonVCSaveProgramHelp, "Rbn_VC_SaveProgram_32", true));
                vc.Controls.Add(pvNewRibbonButton(cRibbonVCOptions, cRibbonVCOptionsHelp, "Rbn_VC_Options_32", true));

                RibbonGroup task = pvAddRibbonGroup(cRibbonGroupTask);
                task.Controls.Add(pvNewRibbonButton(cRibbonVCEmptyVC, cRibbonVCEmptyVCHelp, "Rbn_VC_EmptyVC_32", true));
                task.Controls.Add(pvNewRibbonButton(cRibbonTaskDataManager, cRibbonTaskDataManagerHelp, "Rbn_Task_DataManager_32", true));
                task.Controls.Add(pvNewRibbonButton(cRibbonTaskLaserTable, cRibbonTaskLaserTableHelp, "Rbn_Task_LaserTable_32", true));

                // The tab is added only after every group is built, so an exception above never
                // leaves a half-built tab in the ribbon.
                UIEnvironment.RibbonTabs.Add(RibbonTab);
                return true;
            }
            catch (System.Exception ex)
            {
                Logger.AddMessage(new LogMessage("AWPP StartUp Problem: " + ex.Message,
                    ResManager.GetString(cTopMenuArcWeldAppName), LogMessageSeverity.Error));
                // Null tells other code that there is no ribbon tab, and false reports the failure
                // to the caller.
                RibbonTab = null;
                return false;
            }
        }

        private static RibbonGroup pvAddRibbonGroup(string Id)
        {
            // The caption is the resource string found under the group's id.
            RibbonGroup group = new RibbonGroup(Id, ResManager.GetString(Id));
            RibbonTab.Groups.Add(group);
            return group;
        }

        private static CommandBarButton pvNewRibbonButton(string Id, string HelpId, string ImageId, bool Enabled)
        {
            CommandBarButton button = new CommandBarButton(Id, ResManager.GetString(Id));
            button.HelpText = ResManager.GetString(HelpId);
            button.Image = pvRibbonImage(ImageId);
            // This is the initial state only. The shared UpdateCommandUI handler can change it
            // later.
            button.DefaultEnabled = Enabled;
            button.ExecuteCommand += cmd_ExecuteCommand;
            button.UpdateCommandUI += cmd_UpdateCommandUI;
            return button;
        }

        private static Image pvRibbonImage(string ImageId)
        {
            // The result is null when the resource is not an Image, and the button then shows no
            // picture.
            return m_Icons.GetObject(ImageId) as Image;
        }
    }
}
