using System;
using System.Windows.Forms;

using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;

using System.Drawing;

namespace ProcessPac.GUISupport
{
  /// <summary>
	/// Summary description for UIHelper.
	/// </summary>
	public class UIHelper
	{
    private const string ApplicationName = "Cutting PowerPac";
    #region Disable buttons in the Viusal Component Editor showing coordinate systems in the 3dView
    /// <summary>Commandbarbutton for local coordsystem
    /// </summary>	
    public static CommandBarButton GetCmdBarLocalCoordSystem()
    {
      return(CommandBarButton.FromID("ViewFreehandRefLocal"));
    }
    /// <summary>Commandbarbutton for world coordsystem
    /// </summary>	
    public static CommandBarButton GetCmdBarWorldCoordSystem()
    {
      return(CommandBarButton.FromID("ViewFreehandRefGlobal"));
    }
    /// <summary> Commandbarbutton for ucs coordsystem
    /// </summary>	
    public static CommandBarButton GetCmdBarUCSCoordSystem()
    {
      return(CommandBarButton.FromID("ViewFreehandRefUCS"));
    }
    /// <summary> Commandbarbutton for work object coordsystem
    /// </summary>	
    public static CommandBarButton GetCmdBarWorkObjectCoordSystem()
    {
      return(CommandBarButton.FromID("ViewFreehandRefWobj"));
    }
     /// <summary> Commandbarbutton for tool coordsystem
    /// </summary>	
   public static CommandBarButton GetCmdBarToolCoordSystem()
    {
      return(CommandBarButton.FromID("ViewFreehandRefTool"));
    }

		#endregion
   #region Show messagebox
    /// <summary>Show messagebox with Yes No and Cancel  as buttons
    /// </summary> 
    public static DialogResult ConfirmClose(string message)
    {
      string msg = message;
      // An empty or null message falls back to the standard save prompt.
      if (String.IsNullOrEmpty(msg))
      {
        msg = "Do you want to save your changes?";
      }

      return ShowPPPMessageBox(msg, MessageBoxButtons.YesNoCancel);
    }
 
    /// <summary>Show messagebox
    /// </summary> 
    public static System.Windows.Forms.DialogResult ShowPPPMessageBox(string msg, System.Windows.Forms.MessageBoxButtons msgBtn)
    {
      // A null message shows no dialog and returns Yes, so callers go on as if the user had
      // agreed.
      if(msg!=null)
      {
        return (MessageBox.Show(msg, ApplicationName, msgBtn));
      }
      return (System.Windows.Forms.DialogResult.Yes);
    }

    public static System.Drawing.Color GetBackGroundColor()
    {
      Color ControlBack = UIEnvironment.VisualStyle.GetThemeColor(ThemeColor.MainWindowBackground1);
                
      // In the dark theme the separator color is used in place of the main window background.
      if(UIEnvironment.VisualStyle.Theme == Theme.Dark)
      {
        ControlBack = UIEnvironment.VisualStyle.GetThemeColor(ThemeColor.SeparatorColor);
      }

      return(ControlBack);
    }
    #endregion
  }
}
