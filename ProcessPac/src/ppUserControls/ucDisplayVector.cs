/*
 * Shows a Vector3 as three labels formatted to two decimals, next to a button that opens an input
 * dialog to edit the vector. Setting Vector or Vector_4 stores the value, refreshes the labels and
 * redoes the layout, but raises no event. ValueChanged is raised only after the user confirms the
 * dialog.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using ABB.Robotics.Math;
using ProcessPac.OtherForms;

namespace ProcessPac.ppUserControls
{
    /// <summary>
    /// Control to input and display a Vector3;
    /// </summary>
    public partial class ucDisplayVector : UserControl
    {
        #region Event Handlers

        public delegate void DisplayVectorEventHandler(Object r, EventArgs e);

        public event DisplayVectorEventHandler ValueChanged;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public ucDisplayVector()
        {
            InitializeComponent();
            // Runs after InitializeComponent so it can move and resize the designer-built controls
            // and set the button text from resources.
            BuildControls();
        }

        /// <summary>
        /// LabelText Property sets text in UserControl's first label
        /// </summary>
        public string LabelText
        {
            set
            {
                m_LabelText.Text = value;
            }
        }

        /// <summary>
        /// Vector Property triggers control to redraw
        /// </summary>
        public Vector3 Vector
        {
            get
            {
                return _Vector;
            }
            set
            {
                _Vector = value;
                UpdateNumBoxes(_Vector);
                SetControlsWidth();
            }
        }
        /// <summary>
        /// Vector_4 Property trigger control to redraw
        /// </summary>
        public Vector4 Vector_4
        {
            // Write-only; the Vector4 is converted to a Vector3, and the getter of Vector then
            // returns that converted value.
            set
            {
                _Vector = new Vector3(value);
                UpdateNumBoxes(_Vector);
                SetControlsWidth();
            }
        }

        /// <summary>
        /// Special, only set for display purposes.
        /// </summary>
        public int NewWidth
        {
            set
            {
                this.Width = value;
                SetControlsWidth();
            }
        }
        /// <summary>
        /// Places the label at the top with the button under it, centres m_x vertically on the
        /// button, and sets the control's height to end at the button's bottom edge.
        /// </summary>
        private void BuildControls()
        {
            m_LabelText.Location = new Point(0, 0);
            m_Edit.Location = new Point(0, m_LabelText.Height);
            m_Edit.Text = ResManager.GetString("COMMAND_BUTTON_TEXT_MODIFY");

            m_x.Location = new Point(m_Edit.Width + 2, m_Edit.Top + (m_Edit.Height - m_x.Height) / 2);
            SetControlsWidth();
            this.Height = m_Edit.Top + m_Edit.Height;
        }

        private void SetControlsWidth()
        {
            // The width left after the button and 8 pixels of gaps is split into three equal parts
            // with integer division: Width 224 and a 50-pixel button give (224 - 50 - 8) / 3 = 55
            // for each label.
            m_x.Width = (this.Width - m_Edit.Width - 8) / 3;
            m_y.Width = m_x.Width;
            m_z.Width = m_x.Width;

            m_y.Location = new Point(m_x.Left + m_x.Width + 2, m_x.Top);
            m_z.Location = new Point(m_y.Left + m_y.Width + 2, m_x.Top);
        }
        private void UpdateNumBoxes(Vector3 v)
        {
            // Two fixed decimals: 3 shows as "3.00" and 12.5 as "12.50".
            string sFormat = "0.00";

            m_x.Text = v.x.ToString(sFormat);
            m_y.Text = v.y.ToString(sFormat);
            m_z.Text = v.z.ToString(sFormat);
        }

        private void m_Edit_Click(object sender, EventArgs e)
        {
            // The dialog starts from the current vector, and its title and labels use the button
            // and label texts.
            FormDataInput fdi = new FormDataInput(InterfaceHelper.TextApplicationName + ": " + m_Edit.Text, m_LabelText.Text, m_LabelText.Text, new Vector3(0,0,0), _Vector, true, true);

            // Opens at the mouse pointer, vertically centred on it.
            fdi.Location = new Point(MousePosition.X, MousePosition.Y - fdi.Height / 2);
            // Cancelling leaves the vector and labels unchanged and raises no event.
            if (fdi.ShowDialog(ABB.Robotics.RobotStudio.Environment.UIEnvironment.MainWindow) == DialogResult.OK)
            {
                _Vector = fdi.Vector;
                UpdateNumBoxes(_Vector);
                EventArgs ea = new EventArgs();
                if (ValueChanged != null)
                {
                    ValueChanged(this, ea);
                }
            }
        }
    }
}
