/*
 * Dialog that hosts a ucTaskProperties control with OK and Cancel buttons beneath it. The
 * constructor lays out the controls, and ActivateControl must then be called with a task to load
 * it, set the title, resize and place the form. OK stays disabled until the hosted control raises
 * ApplyEnabled.
 */
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.TreeViewUserControls;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using ProcessPac.PathViews;
using ProcessPac.ppSupport;

namespace ProcessPac.TreeViewForms
{	/// <summary>
	/// Task properties form
	/// This form represents RsTask node in RobotStudio station tree structure.
	/// </summary>
	public class FormTaskProperties : CommonFormInterface 
	{

		private System.Windows.Forms.Button m_Cancel;
		private System.Windows.Forms.Button m_OK;
		public ucTaskProperties Ctrl;		/// User control instance
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// Header and start location are stored for ActivateControl, which builds the title and
		/// window position from them.
		/// </summary>
		public FormTaskProperties(string Header, Point StartLocation) 
		{
			
			InitializeComponent();
			
			this.FormHeader = Header;
			this.StartLocation = StartLocation;
			BuildControls();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_Cancel = new System.Windows.Forms.Button();
			this.m_OK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_Cancel
			// 
			this.m_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_Cancel.Location = new System.Drawing.Point(285, 156);
			this.m_Cancel.Name = "m_Cancel";
			this.m_Cancel.Size = new System.Drawing.Size(72, 24);
			this.m_Cancel.TabIndex = 0;
			this.m_Cancel.Text = "Cancel";
			// 
			// m_OK
			// 
			this.m_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_OK.Location = new System.Drawing.Point(199, 156);
			this.m_OK.Name = "m_OK";
			this.m_OK.Size = new System.Drawing.Size(80, 24);
			this.m_OK.TabIndex = 2;
			this.m_OK.Text = "OK";
			// 
			// FormTaskProperties
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(367, 181);
			this.ControlBox = false;
			this.Controls.Add(this.m_OK);
			this.Controls.Add(this.m_Cancel);
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(600, 600);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(100, 100);
			this.Name = "FormTaskProperties";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Layout is suspended here and only resumed at the end of ActivateControl.
		/// </summary>
		private void BuildControls()
		{
			SuspendLayout();
            InterfaceHelper.FormSettings(this);
            Ctrl = new ucTaskProperties();
			Controls.Add(Ctrl);
			Ctrl.Location	= new Point(4, 4);

			// Buttons sit 4 px below the control, Cancel flush with its right edge and OK 4 px to
			// its left; with Ctrl at (4,4) and height 100, y is 108.
			int y = Ctrl.Top + Ctrl.Height + 4;						
			m_Cancel.Location = new Point(Ctrl.Left + Ctrl.Width - m_Cancel.Width, y);
			m_OK.Location = new Point(m_Cancel.Left - m_OK.Width - 4, y);	
            InterfaceHelper.DefineButton(this, m_OK, (int)eInterfaceButtonType.OK, 5);
            InterfaceHelper.DefineButton(this, m_Cancel, (int)eInterfaceButtonType.Cancel, 5);
		}

		public void ActivateControl(RsTask Task, string Name)
		{	
			m_OK.Enabled	= false;

			Text = FormHeader + ": " + Name;
			Ctrl.ActivateControl(Task);

			// Recomputed after the control has loaded the task, so the buttons follow its current
			// height.
			int y = Ctrl.Top + Ctrl.Height + 4;						
			m_Cancel.Top= y;
			m_OK.Top	= y;
			y += m_OK.Height + 4;
			// Width gives equal margins on both sides: Ctrl.Left 4 and width 300 give 308.
			ClientSize = new Size((2*Ctrl.Left) + Ctrl.Width, y);
			
			// Anchors are set only after ClientSize, so that resize leaves the computed positions
			// alone; later the control stretches and the buttons stay bottom-right.
			Ctrl.Anchor		= AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			m_OK.Anchor		= AnchorStyles.Bottom | AnchorStyles.Right;
											
			// Minimum height is the current height, so the form cannot shrink vertically.
			MinimumSize = new Size(3*m_Cancel.Width, this.Height);
			// Start point is moved up and left by a quarter of the form size: start (400,300) and
			// size 368x220 give (308,245) before adjustment.
			Location = PpHelper.AdjustedFormStartLocation(StartLocation.X - Width / 4, StartLocation.Y - Height / 4, Width, Height);
			Ctrl.ApplyEnabled += new CommonUCInterface.CommonUCEventEnabled(Ctrl_EnableApply);
            
            ResumeLayout(true);
        }

        /// <summary>
        /// Writes Enabled only when the state actually changes.
        /// </summary>
        private void Ctrl_EnableApply(object r, bool e)
        {   if (m_OK.Enabled != e)
                m_OK.Enabled = e;
		}
	}
}
