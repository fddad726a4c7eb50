/*
 * Dialog that shows a ucToolProperties control with OK and Cancel buttons. The constructor lays
 * out the hosted control and buttons from the designer size, and UpdateControl then loads a tool's
 * data, sets the title and enables OK. The button click overrides forward to the base class's OK
 * and Cancel responses.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using ABB.Robotics;								
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Environment;	
using ProcessPac.TreeViewUserControls;
using ProcessPac.PathViews;
using ProcessPac.ppSupport;

namespace ProcessPac.TreeViewForms
{	/// <summary>
    /// TCP user control. This form is used primarily for inspecting a tool properties
    /// It will change title according to station tool name.
    /// </summary>
	public class FormToolProperties : CommonFormInterface 
	{
		public ucToolProperties Ctrl;				/// Access point to TCP Tool user control
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button m_OK;
        private System.Windows.Forms.Button m_Cancel;
		
		/// <summary>
		/// Header and start location must be set before BuildControls, which uses both for the
		/// title and position.
		/// </summary>
		public FormToolProperties(string Header, Point StartLocation) 
		{			
			InitializeComponent();
			this.FormHeader = Header;
			this.StartLocation = StartLocation;
			BuildControls();
		}

		/// <summary>
		/// ToolData is dereferenced for its name, so it must not be null; OK is enabled whatever
		/// the control holds.
		/// </summary>
		public void UpdateControl(RsToolData ToolData)
		{	/// Update form controls with ToolData
			this.Text = FormHeader + ": " + ToolData.Name;

			m_OK.Enabled = true;
			Ctrl.UpdateControl(ToolData);
		}

		private void BuildControls()
		{	/// Build child controls
            SuspendLayout();
			
			Text = FormHeader;
            InterfaceHelper.FormSettings(this);

            // Margin between the form edge and the hosted control on the left and top.
            int r = 4;								/// left space between form and panel
			int y = 4;

			Ctrl = new ucToolProperties();
			Controls.Add(Ctrl);
			Ctrl.Location	= new Point(r, y);

			// Cancel's right edge sits 12 px inside the client area, 2 px below the control: a
			// client width of 284 and a Cancel width of 59 give x = 213.
			m_Cancel.Location = new Point(ClientSize.Width - m_Cancel.Width - 12, Ctrl.Top + Ctrl.Height + 2);
			m_OK.Location = new Point(m_Cancel.Left - m_OK.Width - 4, m_Cancel.Top);	

			// Client height is trimmed to end at the buttons plus the shared bottom border.
			ClientSize = new Size(ClientSize.Width, m_Cancel.Top + m_Cancel.Height + InterfaceHelper.BottomBorder);
			Ctrl.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			// The control fills the width with equal margins, for example 284 minus 8 gives 276;
			// with a Top and Left anchor it does not follow later resizes.
			Ctrl.Width = ClientSize.Width - Ctrl.Left * 2;

            // Start point is moved up and left by a quarter of the form's width and height before
            // PpHelper adjusts it.
            Location = PpHelper.AdjustedFormStartLocation(StartLocation.X - Width / 4, StartLocation.Y - Height / 4, Width, Height);
            InterfaceHelper.DefineButton(this, m_Cancel, (int)eInterfaceButtonType.Cancel, 5);
            InterfaceHelper.DefineButton(this, m_OK, (int)eInterfaceButtonType.OK, 5);

            // Resumes the layout suspended at the start of BuildControls.
            ResumeLayout(true);
		}
		
		/// <summary>
		/// Mirrors the control's apply state onto OK.
		/// </summary>
		private void Ctrl_ApplyEnabled(object r, Boolean e)
		{	m_OK.Enabled = e;
		}

		/// <summary>
		/// Sends the OK response as if the button were clicked.
		/// </summary>
		private void Ctrl_AutoOk(object r, EventArgs e)
		{	this.SendOKPressed();
		}

		//-------------------------------------------------EXTERNAL BUTTONS-------------------------------------------------
        #region OK/Cancel Buttons
        /// Click OK button, send OK response
        public override void m_OK_Click(Object sender, EventArgs e)
		{	SendOKPressed();
		}

		/// <summary>
		/// Forwards Cancel to the base class response.
		/// </summary>
		public override void m_Cancel_Click(Object sender, EventArgs e)
		{	SendCancelPressed();
		}
        #endregion
        #region VisualStudio generated code
        /// <summary>
        /// Frees the designer container; the base class disposes the form's controls.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }
        /// <summary>
        /// The title set here is replaced by FormHeader in BuildControls, and button positions are
        /// recomputed there.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_OK = new System.Windows.Forms.Button();
            this.m_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_OK
            // 
            this.m_OK.Location = new System.Drawing.Point(156, 233);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new System.Drawing.Size(56, 21);
            this.m_OK.TabIndex = 0;
            this.m_OK.Text = "OK";
            this.m_OK.Anchor = AnchorStyles.None;
            this.m_OK.UseVisualStyleBackColor = true;
            // 
            // m_Cancel
            // 
            this.m_Cancel.Location = new System.Drawing.Point(218, 233);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(59, 21);
            this.m_Cancel.TabIndex = 1;
            this.m_Cancel.Text = "Cancel";
            this.m_Cancel.Anchor = AnchorStyles.None;
            this.m_Cancel.UseVisualStyleBackColor = true;
            // 
            // FormToolProperties
            // 
            this.AutoScroll = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 266);
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_OK);
            this.Name = "FormToolProperties";
            this.Text = "FormModifyRCS";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
