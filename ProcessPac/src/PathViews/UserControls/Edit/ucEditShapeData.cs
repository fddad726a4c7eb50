/*
 * User control holding a four-column list of X, Y, Motion Type and Section, laid out by
 * InitializeComponent.
 */
using System.Windows.Forms;

namespace ProcessPac.PathViews.UserControls.Edit
{
    public partial class ucEditShapeData : UserControl
    {
        public ucEditShapeData()
        {
            InitializeComponent();
        }
    }
}
