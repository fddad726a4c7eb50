/*
 * Shows a dialog for viewing and editing a 3D position and a direction vector, each in a row of
 * three numeric boxes. The constructor builds the controls, fills both rows from its arguments and
 * can lock either row. OK reads the boxes back, normalizes the direction and stores both values
 * for the Position and Vector properties. A zero-length direction is refused with a message.
 * Invert negates the stored direction and rewrites its boxes.
 */
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac.PathViews;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ProcessPac.OtherForms
{
	public class FormDataInput : CommonFormInterface
	{
		private NumericTextBoxArray m_Position;
		private NumericTextBoxArray m_Vector;

		private Vector3 _Position;
		private Vector3 _Vector;
        private System.ComponentModel.IContainer components;
        private Button m_OK;
        private Button m_Cancel;
        private Button m_Invert;

		public FormDataInput(string Header, string PosLabel, string VectorLabel,
			Vector3 Position, Vector3 Vector, bool PosChangable, bool VectorChangable )
		{
			// Must run before BuildControls, which positions the three buttons created here.
			InitializeComponent();
			// Must come before the label and value assignments below, because the two box arrays
			// are only created in BuildControls.
			BuildControls();

			Text = Header + " - " + VectorLabel;
			m_Position.LabelText = PosLabel;
			m_Vector.LabelText = VectorLabel;

			_Position = Position;
			UpdateNumBoxes( m_Position, _Position );
			_Vector = Vector;
			UpdateNumBoxes( m_Vector, _Vector );
			m_Position.Enabled = PosChangable;
			m_Vector.Enabled = VectorChangable;
		}
		public Vector3 Position
		{
			get { return _Position; }
		}
		public Vector3 Vector
		{
			get{ return _Vector; }
		}
		#region BUILD FORM

		/// <summary>
		/// This methode creates the form and all the containing controls
		/// </summary>
		private void BuildControls() 
		{
			int xPos = 8, yPos = 8;

			InterfaceHelper.FormSettings( this );

			InterfaceHelper.DefineButton( this, m_OK, 256, -1 );
			InterfaceHelper.DefineButton( this, m_Cancel, 4, -1 );

			InterfaceHelper.DefineButton( this, m_Invert, 8192, -1 );

			m_Position = new NumericTextBoxArray();
			m_Position.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_Position.LabelText = "vector +z";
			m_Position.Location = new System.Drawing.Point(xPos, yPos);
			m_Position.Name = "m_Vector";
			m_Position.NumTextBoxes = 3;
			m_Position.ShowLabel = true;
			m_Position.Width = ClientSize.Width - 2 * m_Position.Left;
			m_Position.TabIndex = 0;
			m_Position.VerticalLayout = false;
			Controls.Add(m_Position);
			yPos = m_Position.Top + m_Position.Height + 2;

			m_Vector = new NumericTextBoxArray();
			m_Vector.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_Vector.LabelText = "vector +z";
			m_Vector.Location = new System.Drawing.Point(xPos, yPos);
			m_Vector.Name = "m_Vector";
			m_Vector.NumTextBoxes = 3;
			m_Vector.ShowLabel = true;
			m_Vector.Width = ClientSize.Width - 2 * m_Vector.Left;
			m_Vector.TabIndex = 1;
			m_Vector.VerticalLayout = false;
			Controls.Add(m_Vector);
			
			// Defaults to +z with each component limited to -1..1, but the constructor overwrites
			// these values right after with the caller's vector.
			m_Vector[0].Value = 0.0;
			m_Vector[1].Value = 0.0;
			m_Vector[2].Value = 1.0;

			m_Vector[0].MinValue = -1.0;
			m_Vector[0].MaxValue = 1.0;
			m_Vector[1].MinValue = -1.0;
			m_Vector[1].MaxValue = 1.0;
			m_Vector[2].MinValue = -1.0;
			m_Vector[2].MaxValue = 1.0;

			m_Vector[0].StepSize = 0.1;
			m_Vector[1].StepSize = 0.1;
			m_Vector[2].StepSize = 0.1;

			yPos = m_Vector.Top + m_Vector.Height + 2;

			// Buttons line up from the right edge. For a 237-wide client area and Cancel 58 wide
			// and OK 59 wide, Cancel lands at x=167, OK at 104 and Invert at 41.
			m_Cancel.Location = new Point( ClientSize.Width - m_Cancel.Width - 12, yPos );
			m_OK.Location = new Point( m_Cancel.Left - m_OK.Width - 4, m_Cancel.Top );
			m_Invert.Location = new Point( m_OK.Left - m_OK.Width - 4, m_OK.Top );

			// Minimum width fits the three buttons plus margins. The height of 20 is only
			// temporary.
			MinimumSize = new System.Drawing.Size( 3 * m_Cancel.Width + 48, 20);
			MaximumSize = new Size( MaximumSize.Width, MaximumSize.Width );
			// Sizes the client area to end just below the button row. The next two lines then fix
			// the height by setting both the minimum and maximum to the resulting Height.
			ClientSize = new System.Drawing.Size( MinimumSize.Width, m_Cancel.Top + m_Cancel.Height + InterfaceHelper.BottomBorder );
			MinimumSize = new System.Drawing.Size( MinimumSize.Width, Height );
			MaximumSize = new System.Drawing.Size( MaximumSize.Width, Height );

		}

		#endregion

		/// <summary>
		/// handles the update process of the NumBoxes
		/// </summary>
		private void UpdateNumBoxes( NumericTextBoxArray NumBox, Vector3 v ) 
		{
			NumBox[0].Value = v.x;
			NumBox[1].Value = v.y;
			NumBox[2].Value = v.z;
		}


		#region EVENT HANDLERS

		/// <summary>
		/// handles the returning  value
		/// </summary>
		public override void m_OK_Click(object sender, EventArgs e)
		{
			Vector3 v = new Vector3(m_Vector[0].Value, m_Vector[1].Value, m_Vector[2].Value );
			// A zero vector cannot be normalized, so the else branch shows a message and leaves
			// the dialog open by skipping the base handler.
			if( v.Length() > 0.0 ) 
			{
				v.Normalize();
				_Vector = v;
				_Position = new Vector3( m_Position[0].Value, m_Position[1].Value, m_Position[2].Value );
				// Called only after both fields are stored, so the properties hold the new values
				// when the base handler runs.
				base.m_OK_Click( sender, e );
			}
			else 
			{
				new UserMessage(m_Vector.LabelText, UserMessage.eType.InvalidVector );
			}
		}


		private void m_Invert_Click(object sender, EventArgs e)
		{
			// Works from the stored _Vector, which changes only in the constructor, on OK or here,
			// and not from the values currently typed in the boxes.
			_Vector = new Vector3( -_Vector.x, -_Vector.y, -_Vector.z );
			UpdateNumBoxes( m_Vector, _Vector );
		}

		#endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_OK = new System.Windows.Forms.Button();
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_Invert = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_OK
            // 
            this.m_OK.Location = new System.Drawing.Point(105, 126);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new System.Drawing.Size(59, 20);
            this.m_OK.TabIndex = 3;
            this.m_OK.Text = "OK";
            this.m_OK.UseVisualStyleBackColor = true;
            // 
            // m_Cancel
            // 
            this.m_Cancel.Location = new System.Drawing.Point(170, 126);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(58, 20);
            this.m_Cancel.TabIndex = 4;
            this.m_Cancel.Text = "Cancel";
            this.m_Cancel.UseVisualStyleBackColor = true;
            // 
            // m_Invert
            // 
            this.m_Invert.Location = new System.Drawing.Point(40, 126);
            this.m_Invert.Name = "m_Invert";
            this.m_Invert.Size = new System.Drawing.Size(59, 20);
            this.m_Invert.TabIndex = 2;
            this.m_Invert.Text = "Invert";
            this.m_Invert.UseVisualStyleBackColor = true;
            this.m_Invert.Click += new System.EventHandler(this.m_Invert_Click);
            // 
            // FormDataInput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(237, 158);
            this.ControlBox = false;
            this.Controls.Add(this.m_Invert);
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_OK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDataInput";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormDataInput";
            this.ResumeLayout(false);

        }
    }
}
