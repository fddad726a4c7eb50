// Stand-in for the teach pendant's tab page: a WinForms tab page.
namespace ABB.Robotics.Tps.Windows.Forms
{
    public class TabPage : System.Windows.Forms.TabPage
    {
        public TabPage(string text)
            : base(text)
        {
        }
    }
}
