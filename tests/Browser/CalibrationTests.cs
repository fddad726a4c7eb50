using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac;
using ProcessPac.PathViews;
using ProcessPac.PpSettingCtrl;
using Tests.AddIn;
using Xunit;
using Type = ProcessPac.TreeViewNodeData.NodeBase.ENodeType;

namespace Tests.Browser
{
    public class CalibrationTests
    {
        // Create calibration opens the calibration editor over the station's graphics view.
        [Fact]
        public void CreateCalibrationOpensTheEditor()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                DocumentWindow view = new DocumentWindow("GraphicView", new GraphicControl { RootObject = s.Station }, s.Station.Name);
                UIEnvironment.Windows.Add(view);
                try
                {
                    PpBrowser b = s.Browser;
                    b.Menu(b.Node(Type.CalibrationList), "TXT_CALIB_TITLE", "...");
                    Assert.IsType<CreateCalibEditor>(ToolControlServices.ActiveToolControl);
                    ToolControlServices.CloseActiveToolControl();
                }
                finally
                {
                    UIEnvironment.Windows.Remove(view);
                }
            }
        }
    }
}
