/*
 * Hosts UCBase settings controls in a single tool window docked on the right of the RobotStudio
 * main window and manages their lifecycle. The lazily created singleton builds that window once.
 * ShowUCIntoRightTW swaps in a control, hooks its events and activates it. The cancel and close
 * handlers ask about unsaved changes, then hide the window and put an empty Control in its place.
 * The window's Tag holds a bool dirty flag that works together with a trailing "*" on the caption
 * to mark unsaved data.
 */
using System;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ProcessPac.PpSettingCtrl;
using ProcessPac.GUISupport;
using ProcessPac;

namespace HostWpfUserControl
{
    public class UIManager
    {
        private const string rightTW_ID = "Cutting_RightTW_ID";
        private const string rightPropertiesTW_ID = "Painting_RightPropertiesTW_ID";
        private const string STRTOOLWINDOW = "Tool Window";
        private const string STRSTAR = "*";

        private static UIManager uiManager;

        private ToolWindow rightTW;
        /// <summary>
        /// The first access creates the instance and builds the tool window; later accesses return
        /// that same object.
        /// </summary>
        public static UIManager Instance
        {
            get
            {
                if (uiManager == null)
                {
                    uiManager = new UIManager();
                    uiManager.InitUI();
                }
                return uiManager;
            }
        }

        public void InitUI()
        {
            try
            {
                InitRightTW();
            }
            catch (Exception ex)
            {
                // Setup failures are logged instead of thrown, so Instance still returns an
                // object.
                ProcessPac.ppSupport.PpHelper.OutputLog(ex.Message, ProcessPac.Resources.ppText.TOPMENU_ARCWELD_APPNAME, ex.StackTrace, LogMessageSeverity.Error);
            }

        }

        private void InitRightTW()
        {
            // Starts with an empty plain Control as a placeholder. Casting it to UCBase yields
            // null, which the handlers below treat as no control being hosted.
            rightTW = new ToolWindow(rightTW_ID, new Control(), STRTOOLWINDOW);
            rightTW.Control.Controls.Clear();
            // The window is hidden while the handler is attached and it is docked, then shown. The
            // handler acts only on hiding, so showing it here triggers nothing else.
            rightTW.Visible = false;
            rightTW.VisibleChanged += rightTW_VisibleChanged;
            UIEnvironment.Windows.AddDocked(rightTW, DockStyle.Right);
            rightTW.Visible = true;
            rightTW.DefaultTabVisibility = true;
        }

        private void rightTW_VisibleChanged(object sender, EventArgs e)
        {
            // Deactivates the hosted control whenever the window is hidden, whether by the user or
            // by the close paths below.
            if (rightTW != null && rightTW.Visible == false)
            {
                UCBase ctrl = rightTW.Control as UCBase;
                if (ctrl != null)
                {
                    ctrl.DeactivateControl();
                }
            }
        }

        public void ShowUCIntoRightTW(UCBase uc)
        {
            if (uc == null) return;
            // The previous control is deactivated before it is replaced, so the outgoing control
            // is not left active.
            UCBase lastUC = rightTW.Control as UCBase;
            if (lastUC != null)
            {
                lastUC.DeactivateControl();
            }


            uc.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            uc.ParentObject = rightTW;
            // Handlers are attached on every call. The ToolWindow set as ParentObject just above
            // is what ToolWindow_CancelPressed reads back.
            uc.DataChanged += rightTW_DataChanged;
            uc.ControlHeaderTextChanged += rightTW_ControlHeaderTextChanged;
            uc.CancelPressed += ToolWindow_CancelPressed;
            uc.ClosePressed += uc_ClosePressed;

            rightTW.PreferredSize = uc.Size;
            rightTW.Visible = true;
            rightTW.Control = uc;
            rightTW.Caption = uc.ControlHeaderText;
            uc.ActivateControl();
            Window.ActiveWindow = rightTW;
        }

        private void rightTW_DataChanged(object sender, bool e)
        {
            if (e)
            {
                // A null Tag counts as clean. The star is added only when the state switches from
                // clean to dirty, so repeated true events do not stack stars: "Weld" becomes
                // "Weld*" once.
                if (rightTW.Tag == null || (bool)rightTW.Tag == false)
                {
                    rightTW.Caption = rightTW.Caption + STRSTAR;
                    rightTW.Tag = true;
                }
            }
            else
            {
                if (rightTW.Tag != null && (bool)rightTW.Tag == true)
                {
                    // Removes the last character, which is the star added above, turning "Weld*"
                    // back into "Weld".
                    rightTW.Caption = rightTW.Caption.Substring(0, rightTW.Caption.Length - 1);
                    rightTW.Tag = false;
                }
            }
        }

        private void rightTW_ControlHeaderTextChanged(object sender, EventArgs e)
        {
            UCBase ctrl = sender as UCBase;
            if (ctrl == null) return;
            if (rightTW != null)
            {
                rightTW.Caption = ctrl.ControlHeaderText;
            }
        }

        private void ToolWindow_CancelPressed(object sender, EventArgs e)
        {
            UCBase ctrl = sender as UCBase;
            if (ctrl == null) return;

            ToolWindow tw = ctrl.ParentObject as ToolWindow;
            bool continueClose = true;
            // Yes applies the changes and closes, No closes without applying, and Cancel keeps the
            // window open. With no unsaved data the window closes straight away.
            if (ctrl.UcDataChanged)
            {
                string strHeaderText = rightTW.Caption;
                if (tw.Tag != null && ((bool)tw.Tag))
                {
                    strHeaderText = strHeaderText.Substring(0, strHeaderText.Length - 1);
                }
                DialogResult result = UIHelper.ConfirmClose(string.Format("Confirm Saving", strHeaderText));
                if (result == DialogResult.Yes)
                {
                    ctrl.Apply();
                    continueClose = true;
                }
                else if (result == DialogResult.Cancel)
                {
                    continueClose = false;
                }
            }

            if (continueClose)
            {
                // Closing clears the dirty flag and swaps in a blank placeholder, so the closed
                // UCBase is no longer hosted.
                ctrl.DeactivateControl();
                tw.Tag = null;
                tw.Visible = false;
                tw.Control = new Control();
            }
        }

        private void uc_ClosePressed(object sender, EventArgs e)
        {
            if (rightTW != null)
            {
                UCBase ctrl = rightTW.Control as UCBase;
                // CheckForSaveChanges returns true only when the user chooses Cancel.
                if (ctrl != null && ctrl.UcDataChanged && CheckForSaveChanges(ctrl))
                {
                    // With unsaved data the window stays open only when the user cancels.
                    return;
                }
                else
                {
                    try
                    {
                        // Hiding raises VisibleChanged, which deactivates the control. Any
                        // exception is logged, and the cleanup below still runs.
                        if (rightTW.Visible)
                            rightTW.Visible = false;
                    }
                    catch (Exception ex)
                    {
                        MainClass.OutputLog("Exception occured: ", ex.Message);
                    }
                    rightTW.Tag = null;
                    rightTW.Control = new Control();
                }
            }
        }

        /// <summary>
        /// Ask for saving changes
        /// </summary>
        private bool CheckForSaveChanges(UCBase control)
        {
            bool cancelLastOperation = false;
            DialogResult result = UIHelper.ConfirmClose("Confirm Saving Changes");
            if (result == DialogResult.Yes)
            {
                control.Apply();
            }
            else if (result == DialogResult.No)
            {
                // No discards the changes: instead of applying, it signals the control that its
                // data is unchanged.
                control.SendDataChanged(false);
            }
            else
            {
                cancelLastOperation = true;
            }
            return cancelLastOperation;
        }

        public void CloseRightTWControl()
        {
            if (rightTW == null) return;
            UCBase ctrl = rightTW.Control as UCBase;
            if (ctrl != null)
            {
                // Does nothing when only the placeholder is hosted; otherwise it asks the hosted
                // control to close itself.
                ctrl.CloseWindow();
            }
        }
    }
}
