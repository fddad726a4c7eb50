/*
 * Sets the images, tags and visibility of Windows Forms labels that draw a path view: action
 * items, a cursor marker, and move targets with an optional connector label. Every image comes
 * from AppSettings.GetPathItemImage by key, and target item images also pass the target's
 * configuration status. Callers pass enum values cast to int, and the switches compare against
 * those casts. SelectTargetItemImage calls UpdateTargetCollisionFlag with the target before its
 * lookups and ClearTargetCollisionFlag after them, so new lookups belong between those two calls.
 */
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.ppSupport;

namespace ProcessPac.ppUserControls
{
    class PathItemHelper
    {
        /// <summary>
        /// Only the motion setup, synchronized motion setup and wait-sync types get their own
        /// images; every other value, including unknown ones, shows "RAPID".
        /// </summary>
        public static void SelectActionItemImage(Label Item, int Type)
        {
            switch (Type)
            {
                case (int)PpEnums.pathItemType.ptActionBasic:
                    Item.Image = AppSettings.GetPathItemImage("RAPID");
                    break;
                case (int)PpEnums.pathItemType.ptActionOutput:
                    Item.Image = AppSettings.GetPathItemImage("RAPID");
                    break;
                case (int)PpEnums.pathItemType.ptActionIO:
                    Item.Image = AppSettings.GetPathItemImage("RAPID");
                    break;
                case (int)PpEnums.pathItemType.ptMotionSetup:
                    Item.Image = AppSettings.GetPathItemImage("SyncMoveOff");
                    break;
                case (int)PpEnums.pathItemType.ptMotionSetupSync:
                    Item.Image = AppSettings.GetPathItemImage("SyncMoveOn");
                    break;
                case (int)PpEnums.pathItemType.ptWaitSync:
                    Item.Image = AppSettings.GetPathItemImage("WaitSyncTask");
                    break;
                case (int)PpEnums.pathItemType.ptWaitTime:
                    Item.Image = AppSettings.GetPathItemImage("RAPID");
                    break;
                case (int)PpEnums.pathItemType.ptExecHandler:
                    Item.Image = AppSettings.GetPathItemImage("RAPID");
                    break;

                default:
                    Item.Image = AppSettings.GetPathItemImage("RAPID");
                    break;
            }
        }

        /// <summary>
        /// Tag stores the enum value rather than the int, so code that reads it back must compare
        /// against PpEnums.ppCursorDisplay.
        /// </summary>
        public static void SelectCursorImage(Label Cursor, int CursorImage)
        {
            switch (CursorImage)
            {
                case (int)PpEnums.ppCursorDisplay.cursorDefaultView:
                    Cursor.Image = AppSettings.GetPathItemImage("EmptyCursor");
                    Cursor.Tag = PpEnums.ppCursorDisplay.cursorDefaultView;
                    break;
                case (int)PpEnums.ppCursorDisplay.cursorCurrentPosition:
                    Cursor.Image = AppSettings.GetPathItemImage("Cursor");
                    Cursor.Tag = PpEnums.ppCursorDisplay.cursorCurrentPosition;
                    break;
                case (int)PpEnums.ppCursorDisplay.cursorProgramPointer:
                    Cursor.Image = AppSettings.GetPathItemImage("ProgPointer");
                    Cursor.Tag = PpEnums.ppCursorDisplay.cursorProgramPointer;
                    break;
                // Unknown values get the empty image and the default Tag.
                default:
                    Cursor.Image = AppSettings.GetPathItemImage("EmptyCursor");
                    Cursor.Tag = PpEnums.ppCursorDisplay.cursorDefaultView;
                    break;
            }
            // Visibility is decided from the passed int, not from the Tag, so an unknown value
            // shows the empty image but leaves the label visible.
            if (CursorImage != (int)PpEnums.ppCursorDisplay.cursorDefaultView)
            {
                Cursor.Visible = true; 
            }
            else
            {
                Cursor.Visible = false;
            }
        }

        /// <summary>
        /// Target must not be null, because its RobTarget is read before any branch. The show flag
        /// becomes true only for approach and depart instructions, and it alone controls whether
        /// the connector label is shown.
        /// </summary>
        public static void SelectTargetItemImage(Label Item, Label Connector, RsTarget Target,
                                                 int InstructionType, int MotionType, bool IsCircTarget, bool IsViaTarget)
        {
            bool show = false;
            // The configuration is read once and passed to every item image lookup, while
            // connector images are looked up without it.
            ConfigurationStatus configuration = Target.RobTarget.ConfigurationStatus;


            AppSettings.UpdateTargetCollisionFlag(Target);

            switch (InstructionType)
            {
                // Approach and depart items show "MoveJ" for joint motion and "MoveL" for any
                // other motion, and they also set the connector image ("ConnectApp" or
                // "ConnectDep").
                case (int)PpEnums.ppInstructionType.itMoveStartApproach:
                    if (MotionType == (int)PpEnums.ppInstructionMotion.itmMoveJoint)
                    {
                        Item.Image = AppSettings.GetPathItemImage("MoveJ", configuration);
                    }
                    else
                    {
                        Item.Image = AppSettings.GetPathItemImage("MoveL", configuration);
                    }
                    Connector.Image = AppSettings.GetPathItemImage("ConnectApp");
                    show = true;
                    break;
                case (int)PpEnums.ppInstructionType.itMoveEndDepart:
                    if (MotionType == (int)PpEnums.ppInstructionMotion.itmMoveJoint)
                    {
                        Item.Image = AppSettings.GetPathItemImage("MoveJ", configuration);
                    }
                    else
                    {
                        Item.Image = AppSettings.GetPathItemImage("MoveL", configuration);
                    }
                    Connector.Image = AppSettings.GetPathItemImage("ConnectDep");
                    show = true;
                    break;
                // Action, none and lead-in items share one mapping by motion type. For circular
                // motion, IsCircTarget chooses "MoveC" over "MoveC2", and an unknown motion falls
                // back to "MoveJ".
                case (int)PpEnums.ppInstructionType.itMoveAction:
                case (int)PpEnums.ppInstructionType.itMoveNone:
                case (int)PpEnums.ppInstructionType.itMoveLeadIn:
                    switch (MotionType)
                    {
                        case (int)PpEnums.ppInstructionMotion.itmMoveCircular:
                            if (IsCircTarget)
                            {
                                Item.Image = AppSettings.GetPathItemImage("MoveC", configuration);
                            }
                            else
                            {
                                Item.Image = AppSettings.GetPathItemImage("MoveC2", configuration);
                            }
                            break;

                        case (int)PpEnums.ppInstructionMotion.itmMoveJoint:
                            Item.Image = AppSettings.GetPathItemImage("MoveJ", configuration);
                            break;

                        case (int)PpEnums.ppInstructionMotion.itmMoveLinear:
                            Item.Image = AppSettings.GetPathItemImage("MoveL", configuration);
                            break;

                        default:
                            Item.Image = AppSettings.GetPathItemImage("MoveJ", configuration);
                            break;
                    }
                    break;

                case (int)PpEnums.ppInstructionType.itMoveStart:
                    Item.Image = AppSettings.GetPathItemImage("ProcStart", configuration);
                    break;

                // A via point shows "MoveC" when IsViaTarget is set and "ProcStart" otherwise.
                case (int)PpEnums.ppInstructionType.itMoveViaPoint:
                    if (IsViaTarget)
                    {
                        Item.Image = AppSettings.GetPathItemImage("MoveC", configuration);
                    }
                    else
                    {
                        Item.Image = AppSettings.GetPathItemImage("ProcStart", configuration);
                    }
                    break;

                // An end item changes its image only when IsCircTarget is set. Otherwise the label
                // keeps whatever image it already had, yet it is still made visible below.
                case (int)PpEnums.ppInstructionType.itMoveEnd:
                    if (IsCircTarget)
                    {
                        Item.Image = AppSettings.GetPathItemImage("ProcStart", configuration);
                    }
                    break;

                default:

                    Item.Image = AppSettings.GetPathItemImage("MoveJ", configuration);
                    break;
            }

            AppSettings.ClearTargetCollisionFlag();

            // The item label is always shown. For every instruction type except approach and
            // depart, the connector gets the "Nothing" image and is hidden, which clears any
            // connector left over from an earlier call.
            Item.Visible = true;
            if (show)
            {
                Connector.Visible = true;
            }
            else
            {
               Connector.Image = AppSettings.GetPathItemImage("Nothing");
               Connector.Visible = false;
            }
        }
    }
}
