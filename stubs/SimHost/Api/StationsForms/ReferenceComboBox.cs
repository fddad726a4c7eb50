// Stand-in for the simulation host: a combo box that lists the frames of a RefCoordSys and sets the chosen one.
using System;
using System.Windows.Forms;

namespace ABB.Robotics.RobotStudio.Stations.Forms
{
    public class ReferenceComboBox : ComboBox
    {
        RefCoordSys refCoordSys;
        bool filling;

        public ReferenceComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public event EventHandler SelectionChanged;

        /// <summary>
        /// Stored only; the host draws the chosen frame in the 3D view.
        /// </summary>
        public bool ShowGraphicalFrame { get; set; }
        public double GraphicalFrameSize { get; set; } = 0.1;
        public int GraphicalFrameWidth { get; set; } = 1;

        public new RefCoordSysItem SelectedItem
        {
            get => base.SelectedItem as RefCoordSysItem;
            set => base.SelectedItem = value;
        }

        public RefCoordSys RefCoordSys
        {
            get => refCoordSys;
            set
            {
                refCoordSys = value;
                filling = true;
                Items.Clear();
                if (value != null)
                {
                    foreach (RefCoordSysItem item in value.Items) Items.Add(item);
                    SelectedItem = value.Current;
                }
                filling = false;
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (filling || refCoordSys == null) return;
            refCoordSys.Current = SelectedItem;
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
