/*
 * Builds and shows modal message boxes for confirmation prompts, entry errors and task-level
 * failure reports, with text drawn from localized resources. The name-and-type constructor stores
 * heading and body lines for the confirmation types, and one of the four Show methods then
 * displays them and returns the user's answer. That constructor shows the three invalid-entry
 * types at once and stores nothing for them, as do the other constructors for their messages. Two
 * static helpers build undo step names from task and content names.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ProcessPac.ObjectLogic;
using ProcessPac.ppUserControls;
using ABB.Robotics.RobotStudio;

namespace ProcessPac.OtherForms
{
    #region Defined Types & Declarations

    public class UserMessage
    {
        public DialogResult DialogResult;

        /// <summary>
        /// Selects the text and behavior: delete, load and entry-point values are stored for a
        /// later prompt, Invalid values are shown by the first constructor, and the Failed and
        /// Interpolate values are shown by the view-based constructor.
        /// </summary>
        public enum eType
        {
            DeletePpProcess, DeletePart, DeleteGenData, DeleteGenData2, DeletePath, 
            DeleteItemRange, DeleteItemRangeWithData, DeleteTargetItem, DeleteJointTargetItem, DeleteActionItem,
            CheckReachFailed, MoveToFailed, JumpToFailed, InvalidVector, InvalidRapidName, InvalidTaskListCount, InterpolateError,
            LoadEmptyMain, ResetEntryPoint, DeleteCalibration, DeleteWorkObj
        };
        /// <summary>
        /// Assigned only by the name-and-type constructor; the other constructors switch on their
        /// parameter and leave this field at its default.
        /// </summary>
        public eType Type;

        /// <summary>
        /// Heading word that the Show methods place before or after the item name, depending on the
        /// layout.
        /// </summary>
        private string _MessageType;
        private string _ItemName;
        private string _MessageL1;
        /// <summary>
        /// An empty value tells every Show method to leave out the third line; the three-line
        /// layout is used only when a case sets this.
        /// </summary>
        private string _MessageL2;

        #endregion Defined Types & Declarations

        #region User Messages Constructor

        /// <summary>
        /// Stores prompt text for a later Show call, except for the invalid-entry types, which are
        /// shown here at once. Types with no case, or with an empty case, leave _MessageType and
        /// _MessageL1 null.
        /// </summary>
        public UserMessage(string ItemName, eType Type)
        {
            this.Type = Type;
            // An empty name becomes the localized selected-range text, so a multi-item delete can
            // pass "" and still get a readable subject. A null name differs from String.Empty, so
            // it is kept, and later concatenation prints it as nothing.
            if (ItemName != String.Empty)
            {
                _ItemName = ItemName;
            }
            else
            {
                _ItemName = ResManager.GetString("MSG_SELECTED_RANGE");
            }
            // Reset before the switch so that only the cases that set a second line get the
            // three-line layout.
            _MessageL2 = String.Empty;

            switch (this.Type)
            {
                case eType.DeleteCalibration:
                    _MessageType = ResManager.GetString("MSG_DELETE");
                    _MessageL1 = ResManager.GetString("MSG_DELETE_CALIBRATION");
                    break;

                case eType.DeleteWorkObj:
                    _MessageType = ResManager.GetString("MSG_DELETE");
                    _MessageL1 = ResManager.GetString("MSG_DELETE_WORKOBJ");
                    break;

                case eType.DeletePpProcess:
                    _MessageType = ResManager.GetString("MSG_DELETE");
                    _MessageL1 = ResManager.GetString("MSG_DELETE_PPPROCESS1");
                    _MessageL2 = ResManager.GetString("MSG_DELETE_PPPROCESS2");
                    break;

                case eType.DeleteGenData:
                    _MessageType = ResManager.GetString("MSG_DELETE");
                    _MessageL1 = ResManager.GetString("MSG_DELETE_GEN_DATA");
                    break;

                case eType.DeleteGenData2:
                    _MessageType = ResManager.GetString("MSG_DELETE");
                    // Uses the parameter as passed, not _ItemName, so the empty-name substitution
                    // does not reach this line.
                    _MessageL1 = ItemName + " " + ResManager.GetString("MSG_PresentButDifferentType");
                    _MessageL2 = ResManager.GetString("MSG_DELETE_GEN_DATA");
                    break;

                case eType.DeletePart:
                    _MessageType = ResManager.GetString("MSG_DELETE");
                    _MessageL1 = ResManager.GetString("MSG_DELETE_PART");
                    break;

                case eType.DeletePath:
                    _MessageType = ResManager.GetString("MSG_DELETE");
                    _MessageL1 = ResManager.GetString("MSG_DELETE_PATH");
                    break;

                case eType.DeleteItemRange:
                    _MessageType = ResManager.GetString("MSG_DELETE");
                    _MessageL1 = ResManager.GetString("MSG_DELETE_ITEM_RANGE");
                    break;

                case eType.DeleteItemRangeWithData:
                    _MessageType = ResManager.GetString("MSG_DELETE");
                    _MessageL1 = ResManager.GetString("MSG_DELETE_ITEM_RANGE_WITH_DATA");
                    break;

                case eType.DeleteTargetItem:
                    _MessageType = ResManager.GetString("MSG_DELETE");
                    _MessageL1 = ResManager.GetString("MSG_DELETE_TARGET_ITEM");
                    break;

                case eType.DeleteJointTargetItem:
                    _MessageType = ResManager.GetString("MSG_DELETE");
                    _MessageL1 = ResManager.GetString("MSG_DELETE_JOINT_TARGET_ITEM");
                    break;

                case eType.DeleteActionItem:
                    _MessageType = ResManager.GetString("MSG_DELETE");
                    _MessageL1 = ResManager.GetString("MSG_DELETE_ACTION_ITEM");
                    break;

                // Shown immediately with the Hand icon, using the resolved _ItemName; no prompt
                // text is stored for these three types.
                case eType.InvalidVector:
                    MessageBox.Show(ResManager.GetString("MSG_INVALID_ENTRY") + " " + _ItemName + "\r\n" + ResManager.GetString("MSG_VECTOR_CAN_NOT_BE_0"), InterfaceHelper.TextApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    break;

                case eType.InvalidRapidName:
                    MessageBox.Show(ResManager.GetString("MSG_INVALID_ENTRY") + " " + _ItemName + "\r\n" + ResManager.GetString("MSG_INVALID_RAPID_NAME"), InterfaceHelper.TextApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    break;

                case eType.InvalidTaskListCount:
                    MessageBox.Show(ResManager.GetString("MSG_INVALID_ENTRY") + " " + _ItemName + "\r\n" + ResManager.GetString("MSG_INVALID_TASKLIST_COUNT"), InterfaceHelper.TextApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    break;

                case eType.LoadEmptyMain:
                    _MessageType = ResManager.GetString("MSG_LOAD_PROGRAM");
                    _MessageL1 = ResManager.GetString("MSG_LOAD_EMPTY_PROGRAM");
                    break;

                case eType.ResetEntryPoint:
                    _MessageType = ResManager.GetString("BROWSER_POPUPMENU_SET_ENTRY_POINT_TO_MAIN");
                    _MessageL1 = ResManager.GetString("MSG_ENTRY_POINT_CHANGED");
                    break;

                // These types are reported through the view-based constructor, which has the path
                // item and error text they need.
                case eType.CheckReachFailed:
                case eType.MoveToFailed:
                case eType.JumpToFailed:
                case eType.InterpolateError:
                    break;
            }
        }

        /// <summary>
        /// Shows a failure report at once for the item at Index in View, with ErrorText under a
        /// localized heading. Any type outside the four failure cases shows nothing.
        /// </summary>
        public UserMessage(ItemListView View, int Index, eType Type, string ErrorText)
        {
            switch (Type)
            {
                case eType.CheckReachFailed:
                    DisplayErrorMessage(View, Index, ResManager.GetString("MSG_CHECK_REACH_FAILED"), ErrorText);
                    break;

                case eType.JumpToFailed:
                    DisplayErrorMessage(View, Index, ResManager.GetString("MSG_JUMP_TO_FAILED"), ErrorText);
                    break;

                case eType.MoveToFailed:
                    DisplayErrorMessage(View, Index, ResManager.GetString("MSG_MOVE_TO_FAILED"), ErrorText);
                    break;

                case eType.InterpolateError:
                    DisplayErrorMessage(View, Index, ResManager.GetString("MSG_INTERPOLATE_ERROR"), ErrorText);
                    break;

                // Entry errors belong to the name-and-type constructor, so they produce no message
                // here.
                case eType.InvalidVector:
                case eType.InvalidRapidName:
                case eType.InvalidTaskListCount:
                    break;
            }
        }

        /// <summary>
        /// Joins the non-empty lines, each followed by CRLF: {"A", "", "B"} gives "A\r\nB\r\n". A
        /// null entry is not equal to String.Empty, so it adds a blank line. The caption is the
        /// application name, a space, then Header.
        /// </summary>
        public UserMessage(string Header, string[] Message)
        {
            string Caption = InterfaceHelper.TextApplicationName + " " + Header;
            string MessageText = String.Empty;
            for (int i = 0; i < Message.Length; i++)
            {
                if (Message[i] != String.Empty)
                {
                    MessageText += Message[i] + "\r\n";
                }
            }
            MessageBox.Show(MessageText, Caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Same joining as the two-argument overload; isWarning picks the Warning icon, otherwise
        /// Hand.
        /// </summary>
        public UserMessage(string Header, string[] Message, bool isWarning)
        {
            string Caption = InterfaceHelper.TextApplicationName + " " + Header;
            string MessageText = String.Empty;
            for (int i = 0; i < Message.Length; i++)
            {
                if (Message[i] != String.Empty)
                {
                    MessageText += Message[i] + "\r\n";
                }
            }
            if (isWarning)
                MessageBox.Show(MessageText, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else
                MessageBox.Show(MessageText, Caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }


        /// <summary>
        /// Unlike the array overloads, this keeps empty entries and converts each element with
        /// ToString, so a null element throws NullReferenceException.
        /// </summary>
        public UserMessage(string Header, ArrayList MessageList)
        {
            string Caption = InterfaceHelper.TextApplicationName + " " + Header;
            string MessageText = String.Empty;
            for (int i = 0; i < MessageList.Count; i++)
            {
                MessageText += MessageList[i].ToString() + "\r\n";
            }
            MessageBox.Show(MessageText, Caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Gets the task name through an LgTask built from the view's RsData. If Index maps to a
        /// path item, the item name goes in parentheses: task "Task1" and item "p10" give "Task1
        /// (p10) \r\n" + heading + "\r\n" + error. With no item, it falls back to "Task1 : " +
        /// heading.
        /// </summary>
        private void DisplayErrorMessage(ItemListView View, int Index, string MsgType, string ErrorText)
        {
            LgTask LgTask = new LgTask(View.RsData);
            ppUserControls.PathItem PathItem = View.GetPathItemByIndex(Index);
            if (PathItem != null)
            {
                MessageBox.Show(LgTask.Task.Name + " (" + PathItem.ItemName + ") \r\n" + MsgType + "\r\n" + ErrorText, InterfaceHelper.TextApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                MessageBox.Show(LgTask.Task.Name + " : " + MsgType + "\r\n" + ErrorText, InterfaceHelper.TextApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }


        #endregion User Messages Constructor

        #region Show User Messages Function

        /// <summary>
        /// Name-first layout, "name : type", then L1, plus L2 when it is set. It returns Yes or No,
        /// and DefaultButton picks the button that has focus.
        /// </summary>
        public DialogResult ShowMessageYesNo(MessageBoxDefaultButton DefaultButton)
        {
            if (_MessageL2 == String.Empty)
                return MessageBox.Show(_ItemName + " : " + _MessageType + "\r\n" + _MessageL1, InterfaceHelper.TextApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, DefaultButton);
            else
                return MessageBox.Show(_ItemName + " : " + _MessageType + "\r\n" + _MessageL1 + "\r\n" + _MessageL2, InterfaceHelper.TextApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, DefaultButton);
        }

        /// <summary>
        /// Same name-first layout as ShowMessageYesNo, with a Cancel button added, so callers must
        /// also handle DialogResult.Cancel.
        /// </summary>
        public DialogResult ShowMessageYesNoCancel(MessageBoxDefaultButton DefaultButton)
        {
            if (_MessageL2 == String.Empty)
                return MessageBox.Show(_ItemName + " : " + _MessageType + "\r\n" + _MessageL1, InterfaceHelper.TextApplicationName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, DefaultButton);
            else
                return MessageBox.Show(_ItemName + " : " + _MessageType + "\r\n" + _MessageL1 + "\r\n" + _MessageL2, InterfaceHelper.TextApplicationName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, DefaultButton);
        }

        /// <summary>
        /// Delete layout puts the heading first, "Delete : p10" then L1, which suits the delete
        /// types whose heading is the localized delete word.
        /// </summary>
        public DialogResult ShowDeleteMessageYesNo(MessageBoxDefaultButton DefaultButton)
        {
            if (_MessageL2 == String.Empty)
                return MessageBox.Show(_MessageType + " : " + _ItemName + "\r\n" + _MessageL1, InterfaceHelper.TextApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, DefaultButton);
            else
                return MessageBox.Show(_MessageType + " : " + _ItemName + "\r\n" + _MessageL1 + "\r\n" + _MessageL2, InterfaceHelper.TextApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, DefaultButton);
        }


        /// <summary>
        /// Delete layout with Cancel added, for the cases where the caller offers a way to abort a
        /// wider operation.
        /// </summary>
        public DialogResult ShowDeleteMessageYesNoCancel(MessageBoxDefaultButton DefaultButton)
        {
            if (_MessageL2 == String.Empty)
                return MessageBox.Show(_MessageType + " : " + _ItemName + "\r\n" + _MessageL1, InterfaceHelper.TextApplicationName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, DefaultButton);
            else
                return MessageBox.Show(_MessageType + " : " + _ItemName + "\r\n" + _MessageL1 + "\r\n" + _MessageL2, InterfaceHelper.TextApplicationName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, DefaultButton);
        }

        /// <summary>
        /// Colon-joined name for an undo step: ("Task1", "Move", "p10") gives "Task1: Move: p10".
        /// </summary>
        public static string GetUndoStepName(string taskName, string actionName, string targetName)
        {
            return taskName + ": " + actionName + ": " + targetName;
        }
        /// <summary>
        /// Two-part form of the same naming: ("Task1", "Path_10") gives "Task1: Path_10".
        /// </summary>
        public static string GetUndoStepName(string taskName, string contentName)
        {
            return taskName + ": " + contentName;
        }


        #endregion Show User Messages Function

    }
}
