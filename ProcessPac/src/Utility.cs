/*
 * Turns on picking for parts in the active station.
 */
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.Math;
using System.Windows.Threading;
using MessageBox = System.Windows.Forms.MessageBox;

namespace ProcessPac
{
    public static class Utility
    {
        public static void EnablePartPicking()
        {
            // Casts the active project to Station and switches on only the Part components.
            foreach (GraphicComponent graphicItem in ((Station)Project.ActiveProject).GraphicComponents)
            {
                if (graphicItem is Part)
                { graphicItem.PickingEnabled = true; }
            }
        }
    }
}
