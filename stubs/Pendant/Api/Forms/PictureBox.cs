// Stand-in for the teach pendant's picture: a WinForms picture box.
namespace ABB.Robotics.Tps.Windows.Forms
{
    public class PictureBox : System.Windows.Forms.PictureBox
    {
        public bool AllowMultipleStates { get; set; }
    }
}
