// Stand-in for the teach pendant's text field: a WinForms text box.
namespace ABB.Robotics.Tps.Windows.Forms
{
    public class TextBox : System.Windows.Forms.TextBox
    {
        public bool CaretVisible { get; set; }

        public bool SelectionVisible { get; set; }
    }
}
