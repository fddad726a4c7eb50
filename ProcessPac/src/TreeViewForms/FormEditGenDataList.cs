/*
 * Window that hosts a ucEditGenDataList for one task and lets the user push that task's generic
 * data to the station. ActivateControl must be called with a task before the sync button is used,
 * because the click handler reads _Task. Edit events from the hosted control are forwarded through
 * EditGenDataEventData and SendEditGenDataEvent, and the sync handler reports its start and end on
 * the same channel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.Controllers;

using ProcessPac.PathViews;
using ProcessPac.TreeViewUserControls;

namespace ProcessPac.TreeViewForms
{
  public class FormEditGenDataList : CommonFormInterface 
  {
    public ucEditGenDataList Ctrl;
    private RsTask _Task;

    private System.ComponentModel.IContainer components;
    private Button m_Close;
    private Button m_SyncToStation;
    private ToolTip m_ToolTip;

    public FormEditGenDataList(string Header, Point StartLocation)
    {
      FormHeader = Header;
      this.StartLocation = StartLocation;
      InitializeComponent();
      BuildControls();
    }

    /// <summary>
    /// Titles the window with the header and task name, then loads the task into the hosted
    /// control.
    /// </summary>
    public void ActivateControl(RsTask Task)
    {
      Text = FormHeader + ": " + Task.Name;
      _Task = Task;

      Ctrl.ActivateControl(_Task);
    }

    private void BuildControls()
    {
      this.SuspendLayout();

      Text = FormHeader;
      m_ToolTip.RemoveAll();

      InterfaceHelper.FormSettings(this);

      // The start position is derived from this 700 x 1000 client size, before the height is
      // recomputed to fit the buttons.
      ClientSize = new Size(700, 1000);
      Location = ppSupport.PpHelper.AdjustedFormStartLocation(StartLocation.X - Width / 4, StartLocation.Y - Height / 4, Width, Height);

      int x = 4;   // control margins 
      int y = 4;

      Ctrl = new ucEditGenDataList();
      Ctrl.Location = new Point(x, y);
      this.Controls.Add(Ctrl);

      m_ToolTip.SetToolTip(m_SyncToStation, ResManager.GetString("Tooltip_SyncToStation"));

      // The buttons go 2 pixels below the hosted control, with Close 12 pixels from the right edge
      // and the sync button 4 pixels to its left.
      m_Close.Location = new Point(ClientSize.Width - m_Close.Width - 12, Ctrl.Top + Ctrl.Height + 2);
      m_SyncToStation.Location = new Point(m_Close.Left - m_SyncToStation.Width - 4, m_Close.Top);

      ClientSize = new Size(ClientSize.Width, m_Close.Top + m_Close.Height + InterfaceHelper.BottomBorder);
      Ctrl.Anchor = ((AnchorStyles)(((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right))));
      // Anchoring on all sides lets the list grow with the window, and its width keeps equal
      // margins: 700 - 2 * 4 = 692.
      Ctrl.Width = ClientSize.Width - 2 * Ctrl.Left; 

      Ctrl.EditGenData += new PathViews.CommonUCInterface.CommonUCEventGenData(Ctrl_UserModify);

      MinimumSize = new Size(m_SyncToStation.Width + m_Close.Width + 10, 300);      // width dependent in two controls, height variable 
      MaximumSize = new Size(1600, 1600);

      InterfaceHelper.DefineButton(this, m_Close, 2, 10);
      InterfaceHelper.DefineButton(this, m_SyncToStation, 2048, 10);

      this.ResumeLayout(true);
    }

    private void Ctrl_UserModify(object r, PathViewEventData e)
    {
      EditGenDataEventData = e;
      SendEditGenDataEvent();
    }

    /// <summary>
    /// Disposes the hosted control and drops the task reference before the base close handling
    /// runs.
    /// </summary>
    public override void m_Close_Click(object sender, EventArgs e)
    {
      Ctrl.Dispose(); 
      _Task = null; 
      base.m_Close_Click(sender, e);
    }

    #region Synchronize Other Data to Station
    /// <summary>
    /// Sends an event carrying 0 before the update and 1 after it. Between them it reloads the task
    /// into the hosted control so the list shows the synchronized data, and it logs completion at
    /// the end.
    /// </summary>
    private void m_SyncToStation_Click(object sender, EventArgs e)
    {
      string Dummy = _Task.Name + " Synchronize Other Data to Station";
      EditGenDataEventData = new PathViewEventData(0, Dummy);
      SendEditGenDataEvent();

      MainClass.myVc.UpdateGenericDatasInTask(_Task);
      Ctrl.ActivateControl(_Task);

      EditGenDataEventData = new PathViewEventData(1, Dummy);
      SendEditGenDataEvent();
      MainClass.OutputLog(LogMessageSeverity.Information, _Task.Name, ResManager.GetString("OUTPUT_SyncronizeOtherDataToStationComplete"));
    }
    #endregion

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
      this.m_Close = new System.Windows.Forms.Button();
      this.m_SyncToStation = new System.Windows.Forms.Button();
      this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
      this.SuspendLayout();
      // 
      // m_Close
      // 
      this.m_Close.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.m_Close.Location = new System.Drawing.Point(218, 233);
      this.m_Close.Name = "m_Close";
      this.m_Close.Size = new System.Drawing.Size(59, 25);
      this.m_Close.TabIndex = 1;
      this.m_Close.Text = "Close";
      this.m_Close.UseVisualStyleBackColor = true;
      this.m_Close.Click += new System.EventHandler(this.m_Close_Click);
      // 
      // m_SyncToStation
      // 
      this.m_SyncToStation.Location = new System.Drawing.Point(72, 233);
      this.m_SyncToStation.Name = "m_SyncToStation";
      this.m_SyncToStation.Size = new System.Drawing.Size(140, 25);
      this.m_SyncToStation.TabIndex = 2;
      this.m_SyncToStation.Text = "Synchronize To Station";
      this.m_SyncToStation.UseVisualStyleBackColor = true;
      this.m_SyncToStation.Click += new System.EventHandler(this.m_SyncToStation_Click);
      // 
      // FormEditGenData
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(284, 266);
      this.Controls.Add(this.m_SyncToStation);
      this.Controls.Add(this.m_Close);
      this.Name = "FormEditGenData";
      this.Text = "Edit Generic Data";
      this.ResumeLayout(false);
    }
    #endregion
  }
}
