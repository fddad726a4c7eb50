/*
 * Dialog that collects a new name and a description for a copied process, prefilled from the
 * caller's values. The constructor creates the designer controls, lays them out in code from top
 * to bottom, then writes the initial texts. Callers read the edited values back through NewName
 * and Description.
 */
using System.Drawing;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.Controllers;

using ProcessPac.PathViews; 
 
namespace ProcessPac.TreeViewForms 
{
  public class FormCopyProcess : CommonFormInterface 
  {
    private System.ComponentModel.IContainer components;

    private Label m_lbProcessName;
    private TextBox m_ProcessName;
    private Button m_OK;
    private Button m_Cancel;
    private ToolTip m_ToolTip;
    private Label m_lbDescription;
    private TextBox m_Description;

    /// <summary>
    /// FormHeader and StartLocation must be set before BuildControls, which reads both for the
    /// title and the screen position.
    /// </summary>
    public FormCopyProcess(string Header, Point StartLocation, string InitProcessName, string InitDescription)
    {
      InitializeComponent();
      FormHeader = Header;
      this.StartLocation = StartLocation;
      BuildControls();
      m_ProcessName.Text = InitProcessName; 
      m_Description.Text = InitDescription; 
    }

    private void BuildControls()
    {
      this.SuspendLayout();
      m_lbProcessName.Text = ResManager.GetString("ProcessTemplateCopy_ProcessName");
      m_lbDescription.Text = ResManager.GetString("ProcessTemplateCopy_Description");

      Text = FormHeader;
      m_ToolTip.RemoveAll();

      InterfaceHelper.FormSettings(this);
      ClientSize = new Size(300, 130);

      // Each control is placed at the running y, and y then moves down by that control's height,
      // plus a 4-pixel gap after each text box.
      int x = 4;
      int y = 4;

      m_lbProcessName.Location = new Point(x, y);
      y += m_lbProcessName.Height;

      m_ProcessName.Location = new Point(x, y);
      // Text boxes span the client width minus a 4-pixel margin on each side: 300 - 8 = 292.
      m_ProcessName.Width = ClientSize.Width - 2 * x; 
      y += m_ProcessName.Height + 4;

      m_lbDescription.Location = new Point(x, y);
      y += m_lbDescription.Height;

      m_Description.Location = new Point(x, y);
      m_Description.Width = m_ProcessName.Width;
      y += m_Description.Height + 4;

      m_ToolTip.SetToolTip(m_ProcessName, ResManager.GetString("Tooltip_ProcessName"));

      // Cancel sits 12 pixels from the right edge and OK 4 pixels to its left; with the designer
      // widths of 64 and 58 that gives x = 224 and x = 162.
      m_Cancel.Location = new Point(ClientSize.Width - m_Cancel.Width - 12, y);
      m_OK.Location = new Point(m_Cancel.Left - m_OK.Width - 4, m_Cancel.Top);

      // The height is cut to end just below the buttons, and the equal minimum and maximum heights
      // leave the dialog resizable only in width.
      ClientSize = new Size(ClientSize.Width, m_Cancel.Top + m_Cancel.Height + InterfaceHelper.BottomBorder);
      MinimumSize = new Size(m_OK.Width + m_Cancel.Width + 10, Height);
      MaximumSize = new Size(1600, Height);

      Location = ppSupport.PpHelper.AdjustedFormStartLocation(StartLocation.X - Width / 4, StartLocation.Y - Height / 4, Width, Height);
      InterfaceHelper.DefineButton(this, m_Cancel, 4, 10);
      InterfaceHelper.DefineButton(this, m_OK, 256, 10);

      this.ResumeLayout(true);
    }

    public string NewName
    {
      get { return m_ProcessName.Text; }
    }
    public string Description
    {
      get { return m_Description.Text; }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }
    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.m_lbProcessName = new System.Windows.Forms.Label();
      this.m_ProcessName = new System.Windows.Forms.TextBox();
      this.m_OK = new System.Windows.Forms.Button();
      this.m_Cancel = new System.Windows.Forms.Button();
      this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
      this.m_lbDescription = new System.Windows.Forms.Label();
      this.m_Description = new System.Windows.Forms.TextBox();
      this.SuspendLayout();
      // 
      // m_lbProcessName
      // 
      this.m_lbProcessName.AutoSize = true;
      this.m_lbProcessName.Location = new System.Drawing.Point(-1, 9);
      this.m_lbProcessName.Name = "m_lbProcessName";
      this.m_lbProcessName.Size = new System.Drawing.Size(76, 13);
      this.m_lbProcessName.TabIndex = 0;
      this.m_lbProcessName.Text = "Process Name";
      // 
      // m_ProcessName
      // 
      this.m_ProcessName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_ProcessName.Location = new System.Drawing.Point(2, 25);
      this.m_ProcessName.Name = "m_ProcessName";
      this.m_ProcessName.Size = new System.Drawing.Size(287, 20);
      this.m_ProcessName.TabIndex = 1;
      // 
      // m_OK
      // 
      this.m_OK.Location = new System.Drawing.Point(161, 92);
      this.m_OK.Name = "m_OK";
      this.m_OK.Size = new System.Drawing.Size(58, 25);
      this.m_OK.TabIndex = 2;
      this.m_OK.Text = "Ok";
      this.m_OK.UseVisualStyleBackColor = true;
      // 
      // m_Cancel
      // 
      this.m_Cancel.Location = new System.Drawing.Point(225, 92);
      this.m_Cancel.Name = "m_Cancel";
      this.m_Cancel.Size = new System.Drawing.Size(64, 25);
      this.m_Cancel.TabIndex = 3;
      this.m_Cancel.Text = "Cancel";
      this.m_Cancel.UseVisualStyleBackColor = true;
      // 
      // m_lbDescription
      // 
      this.m_lbDescription.AutoSize = true;
      this.m_lbDescription.Location = new System.Drawing.Point(-1, 48);
      this.m_lbDescription.Name = "m_lbDescription";
      this.m_lbDescription.Size = new System.Drawing.Size(60, 13);
      this.m_lbDescription.TabIndex = 4;
      this.m_lbDescription.Text = "Description";
      // 
      // m_Description
      // 
      this.m_Description.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_Description.Location = new System.Drawing.Point(2, 64);
      this.m_Description.Name = "m_Description";
      this.m_Description.Size = new System.Drawing.Size(287, 20);
      this.m_Description.TabIndex = 5;
      // 
      // FormCopyProcess
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(291, 127);
      this.Controls.Add(this.m_Description);
      this.Controls.Add(this.m_lbDescription);
      this.Controls.Add(this.m_Cancel);
      this.Controls.Add(this.m_OK);
      this.Controls.Add(this.m_ProcessName);
      this.Controls.Add(this.m_lbProcessName);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormCopyProcess";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
      this.Text = "FormCopyProcess";
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }
}
