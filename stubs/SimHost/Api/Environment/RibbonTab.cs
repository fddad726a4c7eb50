// Stand-in for the simulation host: a ribbon tab (a button in the host's main window).
namespace ABB.Robotics.RobotStudio.Environment
{
    public class RibbonTab
    {
        public RibbonTab(string id, string caption)
        {
            Id = id;
            Caption = caption;
        }

        public string Id { get; }
        public string Caption { get; set; }
        public RibbonGroupCollection Groups { get; } = new RibbonGroupCollection();

        public override string ToString() => Caption;
    }
}
