/*
 * Wraps a GraphicComponent so that its name serves as display text, which is empty when the
 * component is null. Callers can also show that component in a GraphicControl.
 */
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;

namespace ProcessPac.ppSupport
{
    internal class PpGraphicComponentItem
    {
        private GraphicComponent _comp;

        public GraphicComponent Component => _comp;

        public PpGraphicComponentItem(GraphicComponent comp)
        {
            _comp = comp;
        }

        public override string ToString()
        {
            if (_comp == null)
            {
                return string.Empty;
            }
            return _comp.Name;
        }

        /// <summary>
        /// Does nothing if either the component or the control is null. Otherwise it shows the
        /// component first and then examines it by size, in that order.
        /// </summary>
        public void ShowInGraphicCtrl(GraphicControl graphicControl)
        {
            if (_comp != null && graphicControl != null)
            {
                PpHelper.ShowInGraphicControl(graphicControl, _comp);
                PpHelper.ExamineObjectBySize(graphicControl, _comp);
            }
        }
    }
}
