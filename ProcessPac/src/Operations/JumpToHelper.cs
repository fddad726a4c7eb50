/*
 * Moves the station to a single path item. The active positioner and track units of the item's
 * task first go to the item's external axis values, then, unless only external axes are asked for,
 * the robot arm goes to the target or joint target. For robtargets the arm move also settles the
 * target's configuration status: it searches for a configuration when needed and sets NotDefined
 * when the move fails. MoveAllExtAxesMechs is the shared step that writes logical external axes
 * into each unit's mechanism joints. Both methods are static and keep no state beyond the marker
 * constant.
 */
using System;
using System.Text;
using System.Windows.Forms;

using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio;

using ProcessPac.ppUserControls;
using ProcessPac.RobotConfigurationTools;
using ProcessPac.PathViews;
using ProcessPac.ObjectLogic;

namespace ProcessPac.Operations
{
    internal class JumpToHelper
    {
        #region Private

        /// <summary>
        /// Marks an external axis with no value; such axes keep their current joint value.
        /// </summary>
        private const double cAXIS_NOT_USED = 9e9;

        #endregion

        /// <summary>
        /// When the arm is moved, its result replaces the external axes result. Circular and via
        /// targets are checked first and jumped through the target itself. Ordinary targets jump
        /// through their move instruction when a solution is known or a configuration search finds
        /// one, and joint targets set the arm joints directly. Any exception is logged with the
        /// item name and yields false.
        /// </summary>
        public static bool JumpToItem(PathItem Item, bool MoveExtAxesOnly, bool updateController)
        {
            try
            {
                bool AllAxesMoved = true;

                RsTask RsTask = LgTask.GetRsTask(Item.PathProcedure);

                if (Item.IsCircTarget || Item.IsViaTarget)
                {
                    ExternalAxisValues ExtAxesValues = Item.LgTarget.Target.RobTarget.GetExternalAxes(true);
                    // The caller's updateController flag is passed on to MoveAllExtAxesMechs. The
                    // arm result below overwrites this value whenever the arm is moved.
                    AllAxesMoved = JumpToHelper.MoveAllExtAxesMechs(RsTask, ExtAxesValues, updateController);
                    if(!MoveExtAxesOnly)
                    {
                        // After a successful jump to a known solution, a status at or below
                        // Default is stored as Default.
                        if (Item.LgTarget.HasSolution)
                        {
                            AllAxesMoved = Item.LgTarget.Target.JumpTo(Item.Tool, updateController);
                            // Change config Auto-> Default
                            if (AllAxesMoved  && (Item.LgTarget.Target.RobTarget.ConfigurationStatus <= ConfigurationStatus.Default))
                            {
                                Item.LgTarget.SetConfiguration(ConfigurationStatus.Default);
                            }
                        }
                        else if (Item.LgTarget.HasConfigSetting)
                        {
                            // With no solution but with a configuration setting,
                            // SelectConfiguration searches. The jump runs only if the search
                            // reports solutions; otherwise the move counts as failed.
                            SelectConfiguration FindConfig = new SelectConfiguration(Item, true, true);
                            if (FindConfig.HasSolutions)
                            {
                                AllAxesMoved = Item.LgTarget.Target.JumpTo(Item.Tool, updateController);
                            }
                            else
                                AllAxesMoved = false;
                        }
                        else if (Item.LgTarget.Target.JumpTo(Item.Tool, updateController))
                        {
                            // Saves config in RsTarget.ConfigurationStatus
                            // and pathitem - only if its undefined???
                            ConfigurationData Config = RsTask.Mechanism.GetConfiguration();
                            // With neither a solution nor a setting, a plain jump is tried. On
                            // success the configuration the arm reached is read from the mechanism
                            // and passed to SelectConfiguration, and the status becomes Default.
                            // SetRefMatrixInvertOfTarget is applied when ReferenceFrameIsZerro.
                            SelectConfiguration Cfg1 = new SelectConfiguration(Item, Config, true);
                            Item.LgTarget.SetConfiguration(ConfigurationStatus.Default);
                            if (Item.LgTarget.ReferenceFrameIsZerro)
                            {
                                Item.LgTarget.SetRefMatrixInvertOfTarget();
                            }
                        }
                        else
                            AllAxesMoved = false;

                        // Set config to undefined if it was not successful
                        if (!AllAxesMoved)
                        {
                            Item.LgTarget.SetConfiguration(ConfigurationStatus.NotDefined);
                        }
                    }
                }
                else if ((Item.ItemType & (int)PathItem.eType.Target) != (int)PathItem.eType.Any)
                {
                    // Same external-axes-first order as above. With a known solution, the jump
                    // goes through the instruction at InstructionIndex, which is cast to
                    // RsMoveInstruction; if the cast throws, the catch returns false.
                    ExternalAxisValues ExtAxesValues = Item.LgTarget.Target.RobTarget.GetExternalAxes(true);
                    AllAxesMoved = JumpToHelper.MoveAllExtAxesMechs(RsTask, ExtAxesValues, updateController);
                    if(!MoveExtAxesOnly)
                    {
                        if(!Item.LgTarget.HasSolution)
                        {
                            if (Item.LgTarget.HasConfigSetting)
                            {
                                SelectConfiguration FindConfig = new SelectConfiguration(Item, true, true);
                                if (FindConfig.HasSolutions)
                                {
                                    AllAxesMoved = ((RsMoveInstruction)Item.PathProcedure.Instructions[Item.InstructionIndex]).JumpTo(updateController);
                                }
                                else
                                    AllAxesMoved = false;
                            }
                            else if (Item.LgTarget.Target.JumpTo(Item.Tool, updateController))
                            {
                                // Saves config in pathitem.RsTarget.ConfigurationStatus
                                // and pathitem - only if its undefined???
                                ConfigurationData Config = RsTask.Mechanism.GetConfiguration();
                                SelectConfiguration Cfg1 = new SelectConfiguration(Item, Config, true);
                                Item.LgTarget.SetConfiguration(ConfigurationStatus.Default);

                                if (Item.LgTarget.ReferenceFrameIsZerro)
                                {
                                    Item.LgTarget.SetRefMatrixInvertOfTarget();
                                }
                            }
                            else
                                AllAxesMoved = false;
                        }
                        else
                        {
                            AllAxesMoved = ((RsMoveInstruction)Item.PathProcedure.Instructions[Item.InstructionIndex]).JumpTo(updateController);
                            // Change config Auto-> Default
                            if (AllAxesMoved && (Item.LgTarget.Target.RobTarget.ConfigurationStatus <= ConfigurationStatus.Default))
                            {
                                Item.LgTarget.SetConfiguration(ConfigurationStatus.Default);
                            }
                        }

                        // Set config to undefined if it was not successful
                        if (!AllAxesMoved)
                        {
                            Item.LgTarget.SetConfiguration(ConfigurationStatus.NotDefined);
                        }
                    }
                }
                else if ((Item.ItemType & (int)PathItem.eType.JointTarget) != (int)PathItem.eType.Any)
                {
                    // Arm joints are set from the stored robot axes only when the task mechanism
                    // is a robot arm; otherwise the external axes result stands.
                    ExternalAxisValues ExtAxesValues = Item.JointTarget.GetExternalAxes(true);
                    AllAxesMoved = MoveAllExtAxesMechs(RsTask, ExtAxesValues, updateController);
                    if (!MoveExtAxesOnly)
                    {
                        if (RsTask.Mechanism.MechanismType == MechanismType.RobotArm)
                        {
                            RobotAxisValues RobAxesValues = Item.JointTarget.GetRobotAxes(true);
                            AllAxesMoved = RsTask.Mechanism.SetJointValues(RobAxesValues.GetAxisValues(), updateController);
                        }
                    }
                }

                // The program pointer is shown only after a successful move for which more than
                // external axes were asked.
                if (AllAxesMoved & !MoveExtAxesOnly)
                {
                    Item.ShowProgPointer = true;
                }

                return AllAxesMoved;
            }
            catch (Exception e)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, Item.ItemNameWithID + " : " + ResManager.GetString("MSG_JUMP_TO_FAILED") + " : ", e.Message);
                return false;
            }
        }
        /// <summary>
        /// Starts from each active positioner or track's current joint values and overwrites only
        /// the joints mapped to logical axes above 6, using slot Axis - 7; logical axis 9 at
        /// mechanism joint 2 takes slot 2. Axes holding the marker are logged as warnings and keep
        /// their value. Returns false if any unit rejects its values, but every unit is still
        /// visited; with no active units it returns true.
        /// </summary>
        internal static bool MoveAllExtAxesMechs(RsTask Task, ExternalAxisValues ExtAxesValues, bool updateController)
        {
            bool AllAxesMoved = true;
            double[] AxisVal = ExtAxesValues.GetAxisValues();

            RsMechanicalUnit[] MechanicalUnits;
            MechanicalUnits = RsIrc5Controller.FindMechanicalUnitsByTask(Task);
            
            foreach (RsMechanicalUnit MechUnit in MechanicalUnits)
            {
                if (MechUnit.MechanicalUnitType == MechanicalUnitType.Positioner || MechUnit.MechanicalUnitType == MechanicalUnitType.TrackMotion)
                {
                    // Unit is active
                    if (MechUnit.ActivationMode == MechanicalUnitActivationMode.Active)
                    {
                        int[] Index = MechUnit.GetMechanismJointIndex();
                        int[] Axis = MechUnit.GetLogicalAxis();
                        double[] MechAxVal = MechUnit.Mechanism.GetJointValues();
                        for (int i = 0; i < Index.Length; i++)
                        {
                            // Logical axis in 7 -> 12. Index from 0 -> 5
                            if (Axis[i] > 6)
                            {
                                if (AxisVal[Axis[i] - 7] != cAXIS_NOT_USED)
                                    MechAxVal[Index[i]] = AxisVal[Axis[i] - 7];
                                else
                                    MainClass.OutputLog(LogMessageSeverity.Warning, "JumpTo", MechUnit.Mechanism.Name + " LogicalAxis: " + Axis[i].ToString() + " " + ResManager.GetString("OUTPUT_HasNoValue"));
                            }
                        }

                        if (!MechUnit.Mechanism.SetJointValues(MechAxVal, updateController))
                        {
                            AllAxesMoved = false;
                        }
                    }
                }
            }
            return AllAxesMoved;
        }
    }
}
