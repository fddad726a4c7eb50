/*
 * Tree node data for one process section below a path, with an image that follows a stored
 * configuration status.
 */
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;

namespace ProcessPac.TreeViewNodeData
{
    public class NodeProcSection : NodeBase
    {
        private ConfigurationStatus pathStatus;

        public NodeProcSection(int ControllerIndex, int TaskIndex, int PathViewListIndex, ConfigurationStatus PathStatus) 
            : base(ENodeType.ProcessSection, ControllerIndex, TaskIndex, PathViewListIndex)
        {
            pathStatus = PathStatus;
        }

        // Properties ......

        public ConfigurationStatus PathStatus { get { return pathStatus; } set { pathStatus = value; } }

        /// <summary>
        /// Uses the same offsets as NodePath: status -1 gives base+1, 0 gives base+2, 1 gives
        /// base+3, 2 the base and anything else base+2.
        /// </summary>
        public override int ImageIndex { get { return GetImageIndex(pathStatus); } }

        /// <summary>
        /// Stores the new status and sets both the normal and the selected image to the matching
        /// index.
        /// </summary>
        public void SelectImages(ConfigurationStatus PathStatus, TreeNode n) { pathStatus = PathStatus; n.ImageIndex = GetImageIndex(pathStatus); n.SelectedImageIndex = GetImageIndex(pathStatus); }


        // Private methods ......

        private int GetImageIndex(ConfigurationStatus pathStatus)
        {
            switch ((int)(pathStatus + 1))
            {
                case 0: return BaseImageIndex + 1;
                case 1: return BaseImageIndex + 2;
                case 2: return BaseImageIndex + 3;
                case 3: return BaseImageIndex;
            }
            return BaseImageIndex + 2;
        }

    }
}
