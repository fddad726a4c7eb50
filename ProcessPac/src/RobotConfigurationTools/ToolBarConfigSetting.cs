/*
 * Keeps one RobotConfiguration and shows its arm, wrist and tool values as images on three toolbar
 * buttons, chosen by index from a shared ImageList. Setting ConfigSetting stores the value and
 * redraws the buttons. UpdateControl does the same with the active item's configuration when that
 * item is a Target, and otherwise disables all three buttons. The images change only when
 * SelectImage runs, so each change to the stored configuration has to be followed by it.
 */
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;

using System.Windows.Forms;
using ProcessPac.ppUserControls;


namespace ProcessPac.RobotConfigurationTools
{
    /// <summary>
    /// Class to controll the toolbarbutton for position selection.
    /// </summary>
    public class ToolBarConfigSetting
    {
        private ImageList m_ImageList;
        private CommandBarButton m_Arm;
        private CommandBarButton m_Wrist;
        private CommandBarButton m_Tool;
        private RobotConfiguration _ConfigSetting;

        public ToolBarConfigSetting(ImageList ImageList, CommandBarButton Arm, CommandBarButton Wrist, CommandBarButton Tool)
        {
            m_ImageList = ImageList;
            m_Arm = Arm;
            m_Wrist = Wrist;
            m_Tool = Tool;
            _ConfigSetting = new RobotConfiguration();
            // ArmConfig 21 matches no case in SelectImage, so the arm button starts on the
            // fallback image at index 24, the same image as for 1.
            _ConfigSetting.ArmConfig = 21;
            SelectImage();
        }

        /// <summary>
        /// Sets the configuration shown by the toolbar buttons.
        /// </summary> 
        public RobotConfiguration ConfigSetting
        {
            get { return _ConfigSetting; }
            set
            {
                _ConfigSetting = value;
                SelectImage();
            }
        }

        /// <summary>
        /// Enables the buttons and shows the configuration of the active item if it is a cut, otherwise disables the buttons.
        /// </summary> 
        public void UpdateControl(ItemListView View)
        {
            // Only Target items are read here; any other item type disables the buttons and leaves
            // the stored configuration and images as they were.
            if (View.ActivePathItem.ItemType == (int)PathItem.eType.Target)
            {
                m_Arm.DefaultEnabled = true;
                m_Wrist.DefaultEnabled = true;
                m_Tool.DefaultEnabled = true;
                _ConfigSetting = View.ActivePathItem.LgTarget.ConfigSetting;
                SelectImage();
            }
            else
            {
                DisableControl();
            }
        }

        /// <summary>
        /// DISABLES THE BUTTON...
        /// </summary>
        public void DisableControl()
        {
            // Only enabling changes here; the images and _ConfigSetting stay unchanged until the
            // next update.
            m_Arm.DefaultEnabled = false;
            m_Wrist.DefaultEnabled = false;
            m_Tool.DefaultEnabled = false; 
        }

        /// <summary>
        /// Selects the button images matching the current configuration.
        /// </summary>
        private void SelectImage()
        {
            int i = 0;
            System.Drawing.Bitmap bitmap = null;

            // Arm maps 1 to 24, -1 to 23, 2 to 22 and -2 to 21, so ArmConfig -2 selects image 21.
            switch (_ConfigSetting.ArmConfig)
            {
                case 1:
                    i = 24;
                    break;
                case -1:
                    i = 23;
                    break;
                case 2:
                    i = 22;
                    break;
                case -2:
                    i = 21;
                    break;
                default:
                    i = 24;
                    break;
            }
            // The ImageList must hold images at indexes 21 through 29, because its indexer throws
            // on an index past its count.
            bitmap = (System.Drawing.Bitmap)m_ImageList.Images[i];
            m_Arm.Image = bitmap;

            // Wrist -1 maps to 28, and every other value, including 1, maps to 29.
            switch (_ConfigSetting.WristConfig)
            {
                case -1:
                    i = 28;
                    break;
                case 1:
                    i = 29;
                    break;
                default:
                    i = 29;
                    break;
            }
            bitmap = (System.Drawing.Bitmap)m_ImageList.Images[i];
            m_Wrist.Image = bitmap;

            // Tool 1 maps to 27, 0 to 26 and -1 to 25; any other value falls back to 27, as for 1.
            switch (_ConfigSetting.ToolConfig)
            {
                case 1:
                    i = 27;
                    break;
                case 0:
                    i = 26;
                    break;
                case -1:
                    i = 25;
                    break;
                default:
                    i = 27;
                    break;
            }
            bitmap = (System.Drawing.Bitmap)m_ImageList.Images[i];
            m_Tool.Image = bitmap;
        }
    }
}
