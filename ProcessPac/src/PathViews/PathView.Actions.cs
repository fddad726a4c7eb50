/*
 * Context-menu actions and dialogs for editing robot path instructions, plus the code that keeps
 * the station's selection, active data and indicators in line with the active path item. Most
 * Modify actions clear the menu and open an undo step. They then rewrite instructions through an
 * LgPath built over the item's procedure, refresh the affected PathItems, and usually call
 * pvUpdateTargetDataViews before closing the undo step under the same title. Dialog actions create
 * their user control once, attach its apply or OK handler, and open it. That handler wraps the
 * control's OnFinished in an undo step. pvUpdateTargetDataViews either pushes the active item into
 * the station selection, active task, tool, work object, indicators and toolbar, or disables them
 * when no valid item is active.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Collections.Generic;

using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.RobotStudio.Environment;

using ProcessPac.RobotConfigurationTools;
using ProcessPac.OtherForms;
using ProcessPac.ModifyUserControls;
using ProcessPac.PathViews.UserControls.Edit;
using ProcessPac.ObjectLogic;
using ProcessPac.ppUserControls;
using ProcessPac.InstTemplates;
using ppCommonData = ProcessPac.ppSupport.AppSettings;

namespace ProcessPac.PathViews
{
  //*********************************************************************************************************
  public partial class PathView : UserControl
  {
    /// <summary>
    /// Works on the two ends of the selection. The item at SelectedIndexMin is converted, and the
    /// item at SelectedIndexMax is reported to the view as removed from the path.
    /// </summary>
    private void ModifyConvertLinToCirc()
    {
      m_Menu.MenuItems.Clear();

      // Items are taken straight from pnItemList.Controls by selection index, so the selection
      // indexes must match the order of the controls in that panel.
      PathItem item = (PathItem)ItemLists.ActiveView.pnItemList.Controls[ItemLists.ActiveView.SelectedIndexMin];
      PathItem nextItem= (PathItem)ItemLists.ActiveView.pnItemList.Controls[ItemLists.ActiveView.SelectedIndexMax];
      LgPath lgPath = new LgPath(item.PathProcedure);

      string title = ItemLists.ActiveView.TaskName + " " + ResManager.GetString("PathView_Convert_Linear_To_Circular") + ": " + item.ItemNameWithID;
      // UndoStepStart and UndoStepEnd are paired by the same title string, so the title is built
      // once and reused for both calls.
      UndoStepStart(title);

      lgPath.ConvertLinearToCircular(item.InstructionIndex);

      item.UpdateMotionItem(true, false);

      // The view drops the removed entry before nextItem is refreshed, so the list no longer shows
      // the instruction that the conversion consumed.
      ItemLists.ActiveView.InstructionRemovedFromPath(nextItem.Index);
      nextItem.UpdateMotionItem(false, false);

      // Recomputes the coordinate system display from the converted item onward, because the path
      // around it has changed.
      ItemLists.ActiveView.UpdatePathCoordinateSystem(item.Index);

      UndoStepEnd(title);
    }

    private void ModifyConvertToProcVia()
    {
      m_Menu.MenuItems.Clear();

      PathItem item = ItemLists.ActiveView.ActivePathItem;

      string title = ItemLists.ActiveView.TaskName + " " + ResManager.GetString("PathView_Convert_To_Via") + ": " + item.ItemNameWithID;
      UndoStepStart(title);

      LgPath lgPath = new LgPath(item.PathProcedure);
      lgPath.ChangeInstructionType(item.InstructionIndex, (int)LgTarget.e_InstructionType.ProcVia);

      item.UpdateMotionItem(false, false);

      // For a joint move the item just before it is refreshed as well. The null check covers the
      // case where no item exists before it, such as at the start of the list.
      if(item.MotionType == (int)MotionType.Joint)
      {
        PathItem prevItem = ItemLists.ActiveView.GetPathItemByIndex(item.Index - 1);
        if (prevItem != null)
          prevItem.UpdateMotionItem(true, false);
      }

      pvUpdateTargetDataViews();

      UndoStepEnd(title);

    }

    private void ModifyConvertToAirInst()
    {
      m_Menu.MenuItems.Clear();

      // The title reads ActivePathItem directly, so this action assumes an active item exists
      // before it starts.
      string title = ItemLists.ActiveView.TaskName + " " + ResManager.GetString("PathView_Convert_AppDep_To_Air") + ":  " + ItemLists.ActiveView.ActivePathItem.ItemNameWithID;
      UndoStepStart(title);

      PathItem item = ItemLists.ActiveView.ActivePathItem;
      PathItem relatedItem = null;
      // A RelatedIndex of -1 means unlinked. Both sides of an approach/depart pair are reset so
      // that neither keeps pointing at the other after the conversion.
      if(item.RelatedIndex != -1)
        relatedItem = ItemLists.ActiveView.GetPathItemByIndex(item.RelatedIndex);

      if(relatedItem != null)
        relatedItem.RelatedIndex = -1;
      item.RelatedIndex = -1;

      bool mainProc = false;
      // Approach items ask for the process definition with the flag true and departs with false.
      // This matches the flags used by ModifyConvertToAppInst and ModifyConvertToDepInst, so the
      // same definition that created the instruction supplies its Air replacement.
      if (item.InstructionType == (int)LgTarget.e_InstructionType.Approach)
        mainProc = true;

      Process ppdef = ItemLists.ActiveView.GetPpProcessDefinitionByIndex(item.Index, mainProc);

      LgPath lgPath = new LgPath(item.PathProcedure);
      lgPath.ConvertApproachOrDepartToAir(ppdef.Air, item.InstructionIndex);

      item.UpdateMotionItem(false, false);

      pvUpdateTargetDataViews();

      UndoStepEnd(title);
    }

    /// <summary>
    /// Converts every motion instruction between the start and end items of the process containing
    /// the active item back to Air, using the main process definition.
    /// </summary>
    private void ModifyRemoveProcess()
    {
      string title = ItemLists.ActiveView.TaskName + " Remove Process:  " + ItemLists.ActiveView.ActivePathItem.ItemNameWithID;
      // The undo step is opened before the menu is cleared; the order differs from the other
      // actions but both happen before any path change.
      UndoStepStart(title);

      m_Menu.MenuItems.Clear();

      PathItem iItem = ItemLists.ActiveView.ActivePathItem;

      bool mainProc = true;
      Process ppdef = ItemLists.ActiveView.GetPpProcessDefinitionByIndex(iItem.Index, mainProc);

      PathItem stop = ItemLists.ActiveView.GetStartOfProcessItem(iItem.Index, mainProc);
      PathItem endp = ItemLists.ActiveView.GetEndOfProcessItem(iItem.Index, mainProc);

      LgPath lgPath = new LgPath(iItem.PathProcedure);

      PathItem prevTargetItem = null;
      // The range is inclusive of both the start and end items. Non-motion items inside it are
      // skipped.
      for (int Index = stop.Index; Index <= endp.Index; Index++)
      {
        PathItem item = ItemLists.ActiveView.GetPathItemByIndex(Index);

        if (item.IsMotionInst)
        {
          // Circular targets are not converted on their own. The last one seen is remembered and
          // refreshed together with the next non-circular motion instruction once that instruction
          // is converted. For example, with item 5 circular and item 6 its end, converting 6's
          // instruction then refreshes 5 and 6.
          if (item.IsCircTarget)
          {
            prevTargetItem = ItemLists.ActiveView.GetPathItemByIndex(Index);
          }
          else
          {
            lgPath.ConvertProcessInstToAir(ppdef.Air, item.InstructionIndex);
            if (prevTargetItem != null)
            {
              prevTargetItem.UpdateMotionItem(true, false);
              prevTargetItem.PositionControls();
            }
            item.UpdateMotionItem(false, false);
            item.PositionControls();
            // Cleared so that a circular target is refreshed only with the first conversion that
            // follows it.
            prevTargetItem = null;
          }
        }
      }

      pvUpdateTargetDataViews();
      UndoStepEnd(title);

    }

    private void ModifyConvertToAppInst()
    {
      string title = ItemLists.ActiveView.TaskName + " " + ResManager.GetString("PathView_Convert_Air_To_Approach") + ": " + ItemLists.ActiveView.ActivePathItem.ItemNameWithID;
      UndoStepStart(title);

      m_Menu.MenuItems.Clear();

      PathItem item = ItemLists.ActiveView.ActivePathItem;

      // The approach is tied to the following item's target. If no next item exists, nothing is
      // converted, but the item is still refreshed and the undo step is still closed.
      PathItem nxt = ItemLists.ActiveView.GetPathItemByIndex(item.Index + 1);
      if (nxt != null)
      {
        bool mainApr = true;
        Process ppdef = ItemLists.ActiveView.GetPpProcessDefinitionByIndex(item.Index, mainApr);

        LgPath lgPath = new LgPath(item.PathProcedure);
        lgPath.ConvertAirToApproach(ppdef.Approach, item.InstructionIndex, nxt.LgTarget.Target);

        // If assigned related targets
        item.LgTarget.ReferenceTarget = nxt.LgTarget.Target;
        item.RelatedIndex = nxt.Index;
        nxt.RelatedIndex = item.Index;
      }
      
      item.UpdateMotionItem(false,  false);

      pvUpdateTargetDataViews();

      UndoStepEnd(title);

    }

    private void ModifyConvertToDepInst()
    {
      string title = ItemLists.ActiveView.TaskName + " " + ResManager.GetString("PathView_Convert_Air_To_Depart") + ": " + ItemLists.ActiveView.ActivePathItem.ItemNameWithID;
      UndoStepStart(title);

      m_Menu.MenuItems.Clear();

      PathItem item = ItemLists.ActiveView.ActivePathItem;

      // Mirror of ModifyConvertToAppInst: the depart refers to the previous item's target, and
      // both items record each other's index.
      PathItem prv = ItemLists.ActiveView.GetPathItemByIndex(item.Index - 1);
      if (prv != null)
      {
        bool mainDep = false;
        Process ppdef = ItemLists.ActiveView.GetPpProcessDefinitionByIndex(item.Index, mainDep);

        LgPath lgPath = new LgPath(item.PathProcedure);
        lgPath.ConvertAirToDepart(ppdef.Depart, item.InstructionIndex, prv.LgTarget.Target);

        // If assigned related targets
        item.LgTarget.ReferenceTarget = prv.LgTarget.Target;
        item.RelatedIndex = prv.Index;
        prv.RelatedIndex = item.Index;
      }
      
      item.UpdateMotionItem(false,  false);

      pvUpdateTargetDataViews();

      UndoStepEnd(title);
      
    }

    private void ModifyInterpolateExtAxes()
    {
      string title = ItemLists.ActiveView.TaskName + ResManager.GetString("PathView_Interpolate_ExternalAxes") + ": " + ItemLists.ActiveView.SelectedIndexMin.ToString() + " - " + ItemLists.ActiveView.SelectedIndexMax.ToString();
      UndoStepStart(title);

      // The data views are refreshed only when InterpolateExternalAxes reports a change. The undo
      // step is closed either way.
      if(ItemLists.InterpolateExternalAxes(ItemLists.IndexActiveView , ItemLists.ActiveView.SelectedIndexMin, ItemLists.ActiveView.SelectedIndexMax))
        pvUpdateTargetDataViews();

      UndoStepEnd(title);
    }

    private void ModifyReSquenceMultiMove()
    {
      string title = ItemLists.ActiveView.TaskName + ResManager.GetString("PathView_Resequence_MultiMove") + ": " + ItemLists.ActiveView.SelectedIndexMin.ToString() + " - " + ItemLists.ActiveView.SelectedIndexMax.ToString();
      UndoStepStart(title);

      int min = ItemLists.ActiveView.SelectedIndexMin;

      PathItem temp1 = ItemLists.ActiveView.GetPathItemByIndex(ItemLists.ActiveView.SelectedIndexMin);
      // Selection indexes are list positions, so they are mapped to instruction indexes in the
      // procedure before calling SetSyncIdent.
      int pathStart = temp1.InstructionIndex;
      int pathEnd = ItemLists.ActiveView.GetPathItemByIndex(ItemLists.ActiveView.SelectedIndexMax).InstructionIndex;

      LgPath lgPath = new LgPath(temp1.PathProcedure);
      lgPath.SetSyncIdent(pathStart, pathEnd, 10, 10);
 
      // Refreshes the list from the first selected item, since the sync identifiers of the whole
      // range may have changed.
      ItemLists.ActiveView.RefreshItemList(min, false);
      pvUpdateTargetDataViews();

      UndoStepEnd(title);
    }

    private void ModifyCheckMultiMove()
    {

      int min = ItemLists.ActiveView.SelectedIndexMin;
      // The section is bounded by the two items returned for SelectedIndexMin and
      // SelectedIndexMax. If either is null, the method does nothing, and no undo step is opened.
      PathItem temp1 = ItemLists.ActiveView.GetNextMotionPathItemByIndex(ItemLists.ActiveView.SelectedIndexMin, false);
      PathItem temp2 = ItemLists.ActiveView.GetPriorMotionPathItemByIndex(ItemLists.ActiveView.SelectedIndexMax, false, true, true);
      if (temp1 != null && temp2 != null)
      {
        string title = ItemLists.ActiveView.TaskName + " " + ResManager.GetString("PathView_Check_MultiMove") + ": " + temp1.ToString() + " - " + temp2.ToString();
        UndoStepStart(title);

        int lo1 = temp1.InstructionIndex;
        int lo2 = temp2.InstructionIndex;

        // Every other item list with open nodes is checked. The active view is excluded because it
        // is the reference side of the comparison.
        for (int Index = 0; Index < ItemLists.List.Count; Index++)
        {

          if (ItemLists.List[Index].HasOpenNodes && !ItemLists.IsActiveView(Index))
          {

            ItemListView temp = ItemLists.List[Index];

            // The matching section in the other list is found through the SyncMoveData of the two
            // boundary items. Lists that lack either end are skipped.
            PathItem st = temp.GetPathItemBySyncIdentAndIdentNo(0, temp1.SyncMoveData);
            PathItem nd = temp.GetPathItemBySyncIdentAndIdentNo(0, temp2.SyncMoveData);

            if (st != null && nd != null)
            {
              int ai1 = st.InstructionIndex;
              int ai2 = nd.InstructionIndex;

              // The LgPath is built over the active view's procedure. The other task's procedure
              // and instruction range are passed as arguments to CheckMultiMoveSection.
              LgPath lgPath = new LgPath(temp1.PathProcedure);
              lgPath.CheckMultiMoveSection(lo1, lo2, st.PathProcedure, ai1, ai2);

              temp.RefreshItemList(st.Index, false);
            }
          }
        }

        // Refresh active and update
        ItemLists.ActiveView.RefreshItemList(min, false);
        pvUpdateTargetDataViews();

        UndoStepEnd(title);
      }
    }

    //*********************************************************************************************************
    private void ShowOptimizeTargets()
    {
      // The control is cached in the field, so its ApplyPressed handler is attached only once no
      // matter how often the dialog is shown.
      if(m_ucOptimizeTargets == null)
      {
        m_ucOptimizeTargets = new ucOptimizeTargets();
        m_ucOptimizeTargets.ApplyPressed += new CommonUCInterface.CommonUCEventPressed(this.OptimizeTargets_OKPressed);
        pvInitializeNewUC(m_ucOptimizeTargets);
      }

      pvSetOpenUC(m_ucOptimizeTargets);
    }

    private void OptimizeTargets_Hide()
    {
      pvSetCloseUC(m_ucOptimizeTargets);
    }

    private void OptimizeTargets_OKPressed(object sender, EventArgs e)
    {
      string title = ItemLists.ActiveView.TaskName + " Optimize: " + ItemLists.ActiveView.SelectedIndexMin.ToString() + " - " + ItemLists.ActiveView.SelectedIndexMax.ToString();

      UndoStepStart(title);

      // Copies the axes weight from the control into the field before OnFinished runs.
      _OptimizeSpinAngleAxesWeight = m_ucOptimizeTargets.AxesWeight;
      m_ucOptimizeTargets.OnFinished();

      pvUpdateTargetDataViews();

      UndoStepEnd(title);

    }

    //*********************************************************************************************************
    private void ShowConvertToProcess()
    {
      // Same create-once pattern as ShowOptimizeTargets, here wiring OKPressed instead of
      // ApplyPressed.
      if (m_ucConvertToProcess == null)
      {
        m_ucConvertToProcess = new ucConvertToProcess();
        m_ucConvertToProcess.OKPressed += new CommonUCInterface.CommonUCEventPressed(this.m_ConvertToProcess_OKPressed);
        pvInitializeNewUC(m_ucConvertToProcess);

      }

      pvSetOpenUC(m_ucConvertToProcess);
    }

    private void ConvertToProcess_Hide()
    {
      pvSetCloseUC(m_ucConvertToProcess);
    }

    private void m_ConvertToProcess_OKPressed(object sender, EventArgs e)
    {
      string title = ItemLists.ActiveView.TaskName + " " + m_ucConvertToProcess.Text;

      // Unlike the other handlers, failures are caught. The undo step is then closed with the
      // extra true argument and the error is logged with the title as context.
      try
      {
        UndoStepStart(title);

        m_ucConvertToProcess.OnFinished();

        // The dialog is closed before the views refresh, which only happens on success.
        ConvertToProcess_Hide();
        pvUpdateTargetDataViews();

        UndoStepEnd(title);
      }
      catch (Exception err)
      {
        UndoStepEnd(title, true);
        MainClass.OutputLog(LogMessageSeverity.Error, title + ": ", err.Message);
      }

    }

    //*********************************************************************************************************
    #region Context menus

    private void mnuSetTargetRefAsUCS_Click(object sender, EventArgs e)
    {
      // All exceptions are swallowed. The station UCS is set to the target's reference frame only
      // when the active item has a target.
      try
      {
        m_Menu.MenuItems.Clear();

        if (ItemLists.ActiveView != null)
        {
          if (ItemLists.ActiveView.ActivePathItem != null)
          {
            Station station = (Station)ABB.Robotics.RobotStudio.Project.ActiveProject;

            PathItem item = ItemLists.ActiveView.ActivePathItem;

            if (item.HasTarget)
              station.UCS = item.LgTarget.Target.ReferenceFrame;

          }
        }
      }
      catch (Exception)
      {
      }
    }

    private void ShowItemInfo()
    {
      // With no active view, the info control is closed and the method returns early.
      if (ItemLists.ActiveView == null)
      {
        pvSetCloseUC(m_ucItemInfo);
        return;
      }

      // The control is created only when an active item exists. Without one, nothing is opened,
      // and a previously created control is left as it is.
      if (m_ucItemInfo == null)
        if (ItemLists.ActiveView.ActivePathItem != null)
        {
          m_ucItemInfo = new ucItemInfo();
          pvInitializeNewUC(m_ucItemInfo);
        }

      if (ItemLists.ActiveView.ActivePathItem != null)
        pvSetOpenUC(m_ucItemInfo);

    }

    private void mnuShowItemInfo_Click(object sender, EventArgs e)
    {
      try
      {
        m_Menu.MenuItems.Clear();
        ShowItemInfo();
      }
      catch (Exception)
      {
      }
    }

    #endregion

    //*********************************************************************************************************
    private void ShowModifySelectedTargets()
    {
      if (this.m_ucModifySelectedTargets == null)
      {
        m_ucModifySelectedTargets = new ucModifySelectedTargets();
        m_ucModifySelectedTargets.ApplyPressed += new CommonUCInterface.CommonUCEventPressed(this.ModifySelectedTargets_OKPressed);
        pvInitializeNewUC(m_ucModifySelectedTargets);
      }

      pvSetOpenUC(m_ucModifySelectedTargets);
    }

    private void ModifySelectedTargets_OKPressed(object sender, EventArgs e)
    {
      string title = ItemLists.ActiveView.TaskName + " Modify Selected Targets: " + ItemLists.ActiveView.SelectedIndexMin.ToString() + " - " + ItemLists.ActiveView.SelectedIndexMax.ToString();

      UndoStepStart(title);

      m_ucModifySelectedTargets.OnFinished();

      pvUpdateTargetDataViews();

      UndoStepEnd(title);
    }

    //*********************************************************************************************************
    public void pvUpdateTargetDataViews()
    {
      try
      {
        // Called with the second argument true first. The else branch calls HideUCs again with
        // false once it finds no valid active item.
        HideUCs(null, true);

        // All three checks are needed: a view, an active item, and that item being valid. Anything
        // less takes the else branch.
        if (ItemLists.ActiveView != null && ItemLists.ActiveView.ActivePathItem != null && ItemLists.ActiveView.ActivePathItem.IsValid)
        {
          ItemLists.ActiveView.ActivePathItem.SetMechanicalUnitActivationMode();

          pvAddToStationSelectionCollection();

          UpdateOpenedEditUC();

          // The robot configuration form is refreshed only while it is visible. It receives true
          // when a single item is selected, because it is passed the negation of RangeSelected.
          if ( m_ucSetRobConfForm != null && this.m_ucSetRobConfForm.UserControlVisibleFlag ) 
            m_ucSetRobConfForm.ActivateControl(ItemLists, !ItemLists.ActiveView.RangeSelected);

          ToolIndicatorShow();
          CutTemplatelIndicatorShow();
          UpdateStnActiveData();
          UpdateToolBar(false);


          // The view is re-centred on the target only when the auto-center checkbox is checked.
          if (this.cbAutoViewCenterOn.DefaultChecked)
            SetViewCenterToTarget_ActiveTool();

        }
        else
        {
          // With no valid active item, the toolbar is disabled and the selection arrows are
          // removed, so no stale graphics remain.
          DisableToolBar();
          HideUCs(null, false);
          RemoveItemSelectionIndicators();
        }


      }
      catch (Exception err)
      {
        MainClass.OutputLog(LogMessageSeverity.Error, "Update Pathview Windows: ", err.Message);
      }

    }

    //*********************************************************************************************************
    private void UpdateItemSelectionIndicators()
    {
      // Old arrows are always removed first. New arrows are drawn only for a range selection, on
      // items that are selected or marked and have a target.
      RemoveItemSelectionIndicators();

      if (ItemLists.ActiveView.RangeSelected)
      {
        Station station = (Station)ABB.Robotics.RobotStudio.Project.ActiveProject;

        for (int Index = ItemLists.ActiveView.SelectedIndexMin; Index <= ItemLists.ActiveView.SelectedIndexMax; Index++)
        {

          PathItem item = (PathItem)ItemLists.ActiveView.pnItemList.Controls[Index];

          if (item.Selected || item.Marked)
          {
            if (item.HasTarget)
            {
              DrawArrow(item.LgTarget.Target.Transform.GlobalMatrix, Color.Blue);
            }
          }
        }
      }
    }

    private void RemoveItemSelectionIndicators()
    {
      // Each temporary graphic is deleted before the list is cleared, so _SelectionIndicators
      // holds only graphics still shown.
      foreach (TemporaryGraphic tmpShp in _SelectionIndicators)
        tmpShp.Delete();

      _SelectionIndicators.Clear();
    }

    private void DrawArrow(Matrix4 globalLocation, Color Color)
    {
      // The arrow points at the target origin, and its base sits 5 mm back along the target's z
      // axis, with lengths in metres. For example, a target at (1, 0, 0) with z = (0, 0, 1) gives
      // a base at (1, 0, -0.005).
      Vector3 arrowTip = globalLocation.Translation;
      Vector3 arrowDir = new Vector3(globalLocation.z);
      Vector3 arrowBase = globalLocation.Translation.Subtract(arrowDir.Multiply(5d / 1000));
      double coneAngle = 5;

      TemporaryGraphicCollection collection = ABB.Robotics.RobotStudio.Stations.Forms.GraphicControl.ActiveGraphicControl.TemporaryGraphics;
      // The returned graphic is kept in _SelectionIndicators so that RemoveItemSelectionIndicators
      // can delete it later.
      _SelectionIndicators.Add(collection.DrawArrow(arrowTip, arrowBase, 2d / 1000, coneAngle, Color));

    }

    //*********************************************************************************************************
    private void PathView_Layout(object sender, LayoutEventArgs e)
    {
      // Layout is passed to ItemLists only while _EnableReSize is set. The toolbar height and
      // control width are passed so the lists can place themselves below the toolbar.
      if (_EnableReSize)
        ItemLists.Show(this.m_ToolStrip.Height, this.Width);
    }

    //*********************************************************************************************************
    private void pvAddToStationSelectionCollection()
    {
      Station station = (Station)ABB.Robotics.RobotStudio.Project.ActiveProject;

      // The handler is detached while the selection is rebuilt. Without this, each Add here would
      // reach Selection_ObjectAdded and change the active index in a loop.
      ABB.Robotics.RobotStudio.Selection.SelectedObjects.ObjectAdded -= Selection_ObjectAdded;

      ABB.Robotics.RobotStudio.Selection.SelectedObjects.Clear();

      if (ItemLists.ActiveView != null)
      {
        if (ItemLists.ActiveView.ActivePathItem != null)
        {
          PathItem item = ItemLists.ActiveView.ActivePathItem;
          if (item.IsValid)
          {
            // For a range selection, every selected or marked item with a target is added. For a
            // single item, the target is used if present, then the joint target, then the whole
            // procedure for Rapid items.
            if (RangeSelected)
            {
              for (int Index = ItemLists.ActiveView.SelectedIndexMin; Index <= ItemLists.ActiveView.SelectedIndexMax; Index++)
              {

                PathItem itemR = (PathItem)ItemLists.ActiveView.pnItemList.Controls[Index];

                if (itemR.Selected || itemR.Marked)
                {
                  if (itemR.HasTarget)
                    ABB.Robotics.RobotStudio.Selection.SelectedObjects.Add(itemR.LgTarget.Target);
                }
              }
            }
            else
            {
              if (item.HasTarget)
                ABB.Robotics.RobotStudio.Selection.SelectedObjects.Add(item.LgTarget.Target);
              else if (item.HasJointTarget)
                ABB.Robotics.RobotStudio.Selection.SelectedObjects.Add(item.JointTarget);
              else if (item.ItemType == (int)PathItem.eType.Rapid)
                ABB.Robotics.RobotStudio.Selection.SelectedObjects.Add(item.PathProcedure);
            }
          }
        }
      }

      // Reattached so that selections made elsewhere in the station reach the path view again.
      ABB.Robotics.RobotStudio.Selection.SelectedObjects.ObjectAdded += Selection_ObjectAdded;
    }


    private void UpdateStnActiveData()
    {
      // Returns before opening an undo step when no task is found, so the Start/End pairing is
      // never split.
      RsTask rapidTask = LgTask.GetRsTask(ItemLists.ActiveView.ActivePathItem.PathProcedure);
      if (rapidTask == null)
        return;

      string title = "UpdateStation";
      // Opened with the extra true argument. The finally block closes it even when setting the
      // station data throws.
      UndoStepStart(title, true);

      try
      {
        Station station = (Station)ABB.Robotics.RobotStudio.Project.ActiveProject;
        station.ActiveTask = rapidTask;
        station.ActiveTask.ActivePathProcedure = ItemLists.ActiveView.ActivePathItem.PathProcedure;
        // The work object and tool are set only for motion instructions with a target. Other items
        // change only the active task and procedure.
        if (ItemLists.ActiveView.ActivePathItem.IsMotionInst)
        {
          if (ItemLists.ActiveView.ActivePathItem.HasTarget)
          {
            station.ActiveTask.ActiveWorkObject = ItemLists.ActiveView.ActivePathItem.LgTarget.Target.WorkObject;
            station.ActiveTask.ActiveTool = ItemLists.ActiveView.ActivePathItem.Tool;

          }
        }
      }
      catch (Exception err)
      {
        MainClass.OutputLog(LogMessageSeverity.Error, "UpdateStnActiveData", err.Message);
      }
      finally
      {
        UndoStepEnd(title);
      }
    }

    private void Selection_ObjectAdded(object sender, ABB.Robotics.RobotStudio.SelectionEventArgs e)
    {
      if (ItemLists.ActiveView != null)
      {
        Station station = (Station)ABB.Robotics.RobotStudio.Project.ActiveProject;

        // Only a single selected RsTarget moves the active index. A result of -1 from
        // FindItemIndexByTarget means the target is not in the active view, and the index is left
        // unchanged.
        if (ABB.Robotics.RobotStudio.Selection.SelectedObjects.Count == 1)
        {
          if (ABB.Robotics.RobotStudio.Selection.SelectedObjects.SingleSelectedObject is RsTarget)
          {
            RsTarget target = (RsTarget)ABB.Robotics.RobotStudio.Selection.SelectedObjects.SingleSelectedObject;
            int selectedIndex = ItemLists.ActiveView.FindItemIndexByTarget(target);
            if (selectedIndex != -1)
              ItemLists.ActiveView.ActiveIndex = selectedIndex;
          }
        }
      }
    }

    //*********************************************************************************************************
    private void ToolIndicatorShow()
    {
      if (ItemLists.ActiveView.ActivePathItem.HasTarget)
      {
        RsTarget target = ItemLists.ActiveView.ActivePathItem.LgTarget.Target;

        // The indicator is created on first use and afterwards only moved, so at most one tool
        // indicator exists at a time.
        if (this.m_ToolIndicator == null)
        {
          this.m_ToolIndicator = new IndicatorObject
            (
                1,
                false,
                target.Transform.GlobalMatrix,
                ppCommonData.Global.TemporaryObjectSizes.SelectToolHeight,
                5
            );
        }
        else
        {
          this.m_ToolIndicator.Position = target.Transform.GlobalMatrix;
        }
      }
      else
      {
        // Items without a target remove the indicator instead of leaving it at the previous
        // target.
        this.ToolIndicatorRemove();
      }
    }

    private void ToolIndicatorRemove()
    {
      if (this.m_ToolIndicator != null)
      {
        this.m_ToolIndicator.Remove();
        // Reset to null so that the next ToolIndicatorShow creates a fresh indicator.
        this.m_ToolIndicator = null;
      }
    }
  }
}
