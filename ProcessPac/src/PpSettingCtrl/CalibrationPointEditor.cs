/*
 * Shows a calibration point's name and position, loaded from the NodeCalibPoint held in a tree
 * node's Tag, and writes edits back to that point. The constructor or UpdateCtrl copies the
 * frame's X/Y/Z into the position control and the node text into the name box, then disables
 * Apply. A position change re-enables Apply. Apply checks any new name, then renames the point and
 * writes the coordinates inside one undo step, rolling the step back on any exception. The static
 * helpers wrap UndoContext and switch the wait cursor on and off.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using static ABB.Robotics.RobotStudio.Project;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac.ObjectLogic;
using ProcessPac.OtherForms;
using ProcessPac.TreeViewNodeData;

namespace ProcessPac.PpSettingCtrl
{
  /// <summary>
  /// CalibrationPointEditor allows the user to edit the properties of
  /// a calibration point.
  /// </summary>
  public class CalibrationPointEditor : SettingEditor
  {
    /// <summary>
    /// Node data for _treeNode; the two are always set together.
    /// </summary>
    ProcessPac.TreeViewNodeData.NodeCalibPoint cb;

    private TreeNode _treeNode;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox _gbname;
    private System.Windows.Forms.TextBox _tbName;
    private System.Windows.Forms.GroupBox _gbPosition;
    private System.Windows.Forms.Button _btnApply;
    private ABB.Robotics.RobotStudio.Stations.Forms.PositionControl _pickPosition;

    public CalibrationPointEditor()
    {
      InitializeComponent();
    }

    /// <summary>
    /// tr.Tag must be a NodeCalibPoint, otherwise cb is null and reading its frame below throws.
    /// </summary>
    public CalibrationPointEditor(TreeNode tr) : base()
    {
      Enabled = true;

      _treeNode = tr;
      cb = tr.Tag as NodeCalibPoint;
      InitializeComponent();

      ABB.Robotics.RobotStudio.Stations.Transform tran = cb.LgCalibPoint.Target.RobTarget.Frame;
      _pickPosition.Value = new ABB.Robotics.Math.Vector3(tran.X, tran.Y, tran.Z);
      _tbName.Text = tr.Text;
      _btnApply.Text = ResManager.GetString("COMMAND_BUTTON_TEXT_APPLY");
      // Setting the position above may raise ValueChanged, so Apply is disabled last.
      _btnApply.Enabled = false;
    }

    private void _pickPosition_Pick(object sender, System.EventArgs e)
    {

    }

    public override string Title
    {
      get
      {
        return ResManager.GetString("TW_TITLE_CALLIBRATION_POINT_PROPERTIES");
      }
    }

    private void _btnApply_Click(object sender, System.EventArgs e)
    {
      LgTask lgtask = NodeBase.GetLgTask(cb);
      // The module name, taken from the node's Name path, scopes both the uniqueness check and the
      // rename.
      string moduleName = lgtask.GetModuleNameOfPath(_treeNode.Name);

      if (_tbName.Text != _treeNode.Text)
      {
        // A 15-character name is rejected here and the box reverts to the current node text.
        if (_tbName.Text.Length > 14)
        {
          MessageBox.Show("Name is too long (Max 14 charaters).", ResManager.GetString("PP_APPNAME"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
          _tbName.Text = _treeNode.Text;
          return;
        }

        if (!lgtask.IsValidRapidNameNotInUse(_tbName.Text, moduleName))
        {
          MessageBox.Show(ResManager.GetString("MSG_DLG_INVALID_NAME"), ResManager.GetString("PP_APPNAME"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
          _tbName.Text = _treeNode.Text;
          _btnApply.Enabled = false;
          return;
        }
      }

      // The step name is built from the task name, "Modify" and the new name, and is reused for
      // both log messages.
      string undoFlowName = UserMessage.GetUndoStepName(lgtask.Task.Name, "Modify", _tbName.Text);
      UndoStepStart(undoFlowName, false);
      try
      {
        if (_tbName.Text != _treeNode.Text)
        {
          // If the rename fails, the box is reset to the target's current name and an exception is
          // thrown, so the catch block rolls back the step.
          if (lgtask.RenameCalibPoint(_treeNode.Text, _tbName.Text, moduleName))
          {
            cb.UpdateTreeNode(_treeNode);
          }
          else
          {
            _tbName.Text = cb.LgCalibPoint.Target.Name;
            throw new System.Exception("Modify calibration point failed.");
          }
        }

        // Only the position is written; orientation is left as it is.
        cb.LgCalibPoint.Target.RobTarget.Frame.X = _pickPosition.Value.x;
        cb.LgCalibPoint.Target.RobTarget.Frame.Y = _pickPosition.Value.y;
        cb.LgCalibPoint.Target.RobTarget.Frame.Z = _pickPosition.Value.z;
        MainClass.OutputLog(LogMessageSeverity.Information, undoFlowName, ResManager.GetString("_SUCCEED"));
      }
      catch (Exception ex)
      {
        // Rollback undoes everything in the step, including a rename done above; finally still
        // ends the step and restores the cursor.
        UndoStepRollback();
        MainClass.OutputLog(LogMessageSeverity.Error, undoFlowName, ResManager.GetString("_FAILED") + ex.Message);
      }
      finally
      {
        UndoStepEnd();
      }

      // Apply is switched off whether the change succeeded or failed.
      _btnApply.Enabled = false;
    }

    private void EnableApply(object sender, System.EventArgs e)
    {
      _btnApply.Enabled = true;
    }

    /// <summary>
    /// For any other tag type the editor is disabled, and the previous _treeNode and cb are kept.
    /// </summary>
    public override void UpdateCtrl(TreeNode tn)
    {
      if (tn.Tag is NodeCalibPoint)
      {
        Enabled = true;

        _treeNode = tn;
        cb = tn.Tag as NodeCalibPoint;

        ABB.Robotics.RobotStudio.Stations.Transform tran = cb.LgCalibPoint.Target.RobTarget.Frame;
        _pickPosition.Value = new ABB.Robotics.Math.Vector3(tran.X, tran.Y, tran.Z);
        _tbName.Text = tn.Text;
        _btnApply.Enabled = false;
      }
      else
      {
        Enabled = false;
        return;
      }
    }

    public static bool UndoStepIsInUndoStep()
    {
      return UndoContext.IsInUndoStep;
    }

    public static string UndoStepCurrentName()
    {
      return UndoContext.CurrentUndoStepName;
    }

    /// <summary>
    /// Joins an open step, or the last existing step when appendIfPossible is set and at least one
    /// step exists; otherwise it begins a new step named undoStepName. Each call must be paired
    /// with UndoStepEnd, which also resets the cursor.
    /// </summary>
    public static void UndoStepStart(string undoStepName, bool appendIfPossible)
    {
      Cursor.Current = Cursors.WaitCursor;
      if (UndoContext.IsInUndoStep)
      {
        UndoContext.AppendToUndoStep(null);
      }
      else
      {
        if (appendIfPossible && UndoContext.NumUndoSteps > 0)
        {
          UndoContext.AppendToUndoStep(null);
        }
        else
        {
          UndoContext.BeginUndoStep(undoStepName);
        }
      }
    }

    public static void UndoStepEnd()
    {
      UndoContext.EndUndoStep();
      Cursor.Current = Cursors.Default;
    }

    public static void UndoStepCLear()
    {
      UndoContext.Clear();
    }

    /// <summary>
    /// Cancels without ending the step, so callers still call UndoStepEnd afterwards.
    /// </summary>
    public static void UndoStepRollback()
    {
      UndoContext.CancelUndoStep(CancelUndoStepType.Rollback);
    }

    #region Component Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only disposes the designer container when called from Dispose(), not from a finalizer.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this._btnApply = new System.Windows.Forms.Button();
      this._gbname = new System.Windows.Forms.GroupBox();
      this._tbName = new System.Windows.Forms.TextBox();
      this._gbPosition = new System.Windows.Forms.GroupBox();
      this._pickPosition = new ABB.Robotics.RobotStudio.Stations.Forms.PositionControl();
      this._gbname.SuspendLayout();
      this._gbPosition.SuspendLayout();
      this.SuspendLayout();
      // 
      // _btnApply
      // 
      this._btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this._btnApply.Enabled = false;
      this._btnApply.Location = new System.Drawing.Point(155, 145);
      this._btnApply.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this._btnApply.Name = "_btnApply";
      this._btnApply.Size = new System.Drawing.Size(100, 30);
      this._btnApply.TabIndex = 3;
      this._btnApply.Text = "Apply";
      this._btnApply.UseVisualStyleBackColor = true;
      this._btnApply.Click += new System.EventHandler(this._btnApply_Click);
      // 
      // _gbname
      // 
      this._gbname.Controls.Add(this._tbName);
      this._gbname.Dock = System.Windows.Forms.DockStyle.Top;
      this._gbname.Location = new System.Drawing.Point(0, 0);
      this._gbname.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this._gbname.Name = "_gbname";
      this._gbname.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this._gbname.Size = new System.Drawing.Size(367, 54);
      this._gbname.TabIndex = 1;
      this._gbname.TabStop = false;
      // 
      // _tbName
      // 
      this._tbName.Dock = System.Windows.Forms.DockStyle.Fill;
      this._tbName.Enabled = false;
      this._tbName.Location = new System.Drawing.Point(4, 22);
      this._tbName.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this._tbName.Name = "_tbName";
      this._tbName.Size = new System.Drawing.Size(357, 22);
      this._tbName.TabIndex = 1;
      // 
      // _gbPosition
      // 
      this._gbPosition.Controls.Add(this._pickPosition);
      this._gbPosition.Dock = System.Windows.Forms.DockStyle.Top;
      this._gbPosition.Location = new System.Drawing.Point(0, 54);
      this._gbPosition.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this._gbPosition.Name = "_gbPosition";
      this._gbPosition.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this._gbPosition.Size = new System.Drawing.Size(367, 84);
      this._gbPosition.TabIndex = 2;
      this._gbPosition.TabStop = false;
      // 
      // _pickPosition
      // 
      this._pickPosition.Dock = System.Windows.Forms.DockStyle.Fill;
      this._pickPosition.ErrorProviderControl = null;
      this._pickPosition.ExpressionErrorString = "Bad Expression";
      this._pickPosition.LabelQuantity = ABB.Robotics.RobotStudio.BuiltinQuantity.Length;
      this._pickPosition.LabelText = "Position";
      this._pickPosition.Location = new System.Drawing.Point(4, 19);
      this._pickPosition.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this._pickPosition.MaxValueErrorString = "Value exceeds maximum";
      this._pickPosition.MinValueErrorString = "Value is below minimum";
      this._pickPosition.Name = "_pickPosition";
      this._pickPosition.NumTextBoxes = 3;
      this._pickPosition.ReadOnly = false;
      this._pickPosition.RefCoordSys = null;
      this._pickPosition.ShowLabel = true;
      this._pickPosition.Size = new System.Drawing.Size(359, 39);
      this._pickPosition.TabIndex = 1;
      this._pickPosition.Text = "Position";
      this._pickPosition.VerticalLayout = false;
      this._pickPosition.ValueChanged += new System.EventHandler(this.EnableApply);
      // 
      // CalibrationPointEditor
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.Controls.Add(this._btnApply);
      this.Controls.Add(this._gbPosition);
      this.Controls.Add(this._gbname);
      this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.Name = "CalibrationPointEditor";
      this.ShowCloseButton = true;
      this.Size = new System.Drawing.Size(367, 183);
      this._gbname.ResumeLayout(false);
      this._gbname.PerformLayout();
      this._gbPosition.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
