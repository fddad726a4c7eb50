/*
 * Shows the instructions of one controller task's open paths as a horizontal row of PathItem
 * controls, and keeps the selection, program pointer, cursor and scroll position in step with that
 * row. FillItemList picks the browser node and task and records the starting mech-unit activation
 * state. It then calls RefreshItemList, which rebuilds the row: first the tail of the path before,
 * then a divider and the items for each opened path, reusing controls by index and disposing the
 * extras. Clicks on items and arrow keys go through pathItem_ItemClick and the key handler into
 * pvActivateItem and SelectedRange, which update SelectedItems and raise this control's events for
 * the host. Queries and geometry edits work on child indices in pnItemList, mostly through
 * ListViewHelper and LgPathMath, and many of them assume that an active item or a selection
 * exists.
 */
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.WELSAVO;
using ProcessPac.InstTemplates;
using ProcessPac.ObjectLogic;
using ProcessPac.PathLists;
using ProcessPac.PathViews;
using ProcessPac.RobotConfigurationTools;
using ProcessPac.ppSupport;
using ProcessPac.TreeViewNodeData;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace ProcessPac.ppUserControls
{
  /// <summary>
  /// Horizontal strip of PathItem controls, one per instruction of the open paths, inside
  /// pnItemList. A PathItem's position in pnItemList.Controls is its Index; selection, the program
  /// pointer and the cursor are all tracked through that index.
  /// </summary>
  public class ItemListView : UserControl
  {
    /// <summary>
    /// Holds only PathItem controls. Code throughout casts its children straight to PathItem, so
    /// adding any other kind of control here would make those casts throw.
    /// </summary>
    public Panel pnItemList;
    /// <summary>
    /// The one item drawn as Selected. pvActivateItem and ActivateSpecifedItem deselect the
    /// previous item before replacing it. It is null after Clear and while RefreshItemList
    /// rebuilds.
    /// </summary>
    public PathItem ActivePathItem;
    /// <summary>
    /// Browser tree nodes whose paths are open in this view. Clear closes them, UpdateBrowseTree
    /// refreshes them, OpenPathsValid checks them and HasOpenNodes tests the count.
    /// </summary>
    private ArrayList _PathNodeList;
    /// <summary>
    /// Used as a set of path names, with empty-string values, for PathIsOpen. It also includes the
    /// path before, whose tail is shown first.
    /// </summary>
    private Hashtable _PathNamesOpenPaths;
    /// <summary>
    /// Boxed int indices into pnItemList.Controls. After pvActivateItem or SelectedRange the first
    /// entry is the active index and any further entries are marked items. Entries are not kept
    /// sorted or unique, so min and max are found by scanning.
    /// </summary>
    public ArrayList SelectedItems;
    /// <summary>
    /// A list of mech-unit snapshots. FillItemList adds entry 0, the baseline that Clear restores.
    /// Loading appends a changed copy for each activate or deactivate instruction, and each item
    /// keeps LastActiveMechUnits as it stood at its position.
    /// </summary>
    private PpActiveMechUnitsList _activeMechUnitsList = new PpActiveMechUnitsList();
    private VLabel vlTaskName;
    /// <summary>
    /// Static, so it is shared by every instance. BuildControls assigns it again each time a view
    /// is built.
    /// </summary>
    private static Color _BackColorActive;
    private static Color _BackColorNotActive;
    private bool _IsActive;
    /// <summary>
    /// The same heights appear as literals in BuildControls and SetItemListHeight. Keep those
    /// literals in step if either height changes.
    /// </summary>
    private const int _SizeWithNoSlideBar = 56;
    private const int _SizeWithSlideBar = 70;
    /// <summary>
    /// The current height of the label, the panel and the whole control. It starts at 56 and
    /// changes only when SetControlsSizeAndLocation finds that the scrollbar state calls for the
    /// other height.
    /// </summary>
    private int _SizeLast;
    /// <summary>
    /// The item showing the program pointer. SetProgPointer sets it, and so does the item's own
    /// image-changed event with action 9. Only one item keeps ShowProgPointer at a time.
    /// </summary>
    private PathItem m_PointerItem;
    /// <summary>
    /// The item showing the cursor, kept in step through the image-changed event with action 10, so
    /// that only one item shows it at a time.
    /// </summary>
    private PathItem m_CursorItem;
    /// <summary>
    /// Set by the constructor and only read back through PathViewListIndex.
    /// </summary>
    private int _pathViewListIndex;
    /// <summary>
    /// The node the view was filled from. RefreshItemList reads its Tag to decide what to load, and
    /// Clear resets its colour, so both need it to be non-null.
    /// </summary>
    private TreeNode _selectedBrowserNode;
    /// <summary>
    /// The last accepted scroll position, stored as AutoScrollPosition reads it, with X zero or
    /// negative. ItemList_Paint restores it when the panel scrolls by itself.
    /// </summary>
    private Point _LastAutoScrollPosition = new Point(0, 0);
    /// <summary>
    /// Cached results for SelectedIndexMin and SelectedIndexMax, where -1 means not yet computed.
    /// Every change to the selection resets both caches.
    /// </summary>
    private int _selectedIndexMin;
    private int _selectedIndexMax;
    /// <summary>
    /// The number of items taken from the path before. Indices below this value belong to that
    /// prior-path tail, and the delete and prior-path checks compare against it.
    /// </summary>
    private int _indexStartOfFirstPath;
    /// <summary>
    /// Set together with _isEditProcessSection by SetEditPathProcessSectionMode. FillItemList then
    /// takes the selected node of this node's tree instead of its argument.
    /// </summary>
    private TreeNode _pathProcessNode;
    private bool _isEditProcessSection;
    /// <summary>
    /// Copied from the task info in FillItemList. When it is true, MovedByMechUnit is looked up
    /// among the other tasks of the same controller.
    /// </summary>
    public bool BaseFrameMoved;
    /// <summary>
    /// Null unless FillItemList finds a mech unit in another task whose name matches the task's
    /// coordinated base frame.
    /// </summary>
    public PpActiveMechUnit MovedByMechUnit;
    /// <summary>
    /// A TreeView used as a keyboard sink. ActivateKeyBoardEvents selects it after every click, so
    /// arrow keys reach m_KeyEventControl_KeyDown.
    /// </summary>
    private TreeView m_KeyEventControl;
    /// <summary>
    /// Controller and task indices. Every station lookup in this class indexes Irc5Controllers and
    /// Tasks with them.
    /// </summary>
    private PpRsData _RsData;
    /// <summary>
    /// Set to true after each successful RefreshItemList. This class never sets it back to false.
    /// </summary>
    public bool ItemListRefreshed;
    /// <summary>
    /// True while code here moves the scroll position or rebuilds the row. The Paint and Scroll
    /// handlers then do nothing, so these changes are neither recorded nor undone.
    /// </summary>
    private bool _SettingAutoScrollPosition;

    /// <summary>
    /// Raised by a background click while the view is inactive, and by item action 0.
    /// </summary>
    public event ItemListView.ItemListViewEventHandler SetViewActive;

    /// <summary>
    /// Raised by a left background click while the view is already active.
    /// </summary>
    public event ItemListView.ItemListViewEventHandler ReActivateView;

    /// <summary>
    /// Raised after pvActivateItem has made an item active, with SelectedItems already holding its
    /// index. ActivateSpecifedItem also raises it, but with SelectedItems empty while handlers run.
    /// </summary>
    public event ItemListView.ItemListViewEventHandler TargetSelected;

    /// <summary>
    /// Raised before the new item is activated, for click actions 1, 2 and 9 and for arrow keys
    /// without Shift, so handlers still see the previous active item.
    /// </summary>
    public event ItemListView.ItemListViewEventHandler ItemClick;

    /// <summary>
    /// Raised for action 9 after the double-clicked item has been made active, if it was not active
    /// already.
    /// </summary>
    public event ItemListView.ItemListViewEventHandler ItemDoubleClick;

    /// <summary>
    /// Raised first on every item click, before the selection caches are reset and before the
    /// action is handled.
    /// </summary>
    public event ItemListView.ItemListViewEventHandler AnyClick;

    /// <summary>
    /// Raised after mark actions 3 and 4, and after every SelectedRange, so the host can update
    /// commands that depend on the selection.
    /// </summary>
    public event ItemListView.ItemListViewEventHandler UpdateToolbar;

    /// <summary>
    /// Carries the index, item type, action and mouse position. It is raised for item actions 6, 7
    /// and 8, and with action 8 for a right click on the background.
    /// </summary>
    public event ItemListView.ItemListItemClickEventHandler ShowMenu;

    public ItemListView()
    {
      // Uses controller 0 and task 0 until FillItemList reads the real indices from the node's
      // Tag, so the properties that read _RsData work before any fill.
      this._RsData = new PpRsData(0, 0);
      this.InitializeComponent();
      this._pathViewListIndex = 0;
      this._IsActive = false;
      // Must run after InitializeComponent, because it hooks events on pnItemList and
      // m_KeyEventControl, which are created there.
      this.BuildControls();
    }

    public ItemListView(int PathViewListIndex)
    {
      this._RsData = new PpRsData(0, 0);
      this.InitializeComponent();
      // Stored only to be returned by PathViewListIndex.
      this._pathViewListIndex = PathViewListIndex;
      this._IsActive = false;
      this.BuildControls();
    }

    protected override void Dispose(bool disposing) => base.Dispose(disposing);

    private void InitializeComponent()
    {
      TreeNode treeNode = new TreeNode("Node0");
      this.pnItemList = new Panel();
      this.m_KeyEventControl = new TreeView();
      this.SuspendLayout();
      this.pnItemList.AutoScroll = true;
      this.pnItemList.Location = new Point(3, 0);
      this.pnItemList.Name = "ItemList";
      this.pnItemList.Size = new Size(248, 40);
      this.pnItemList.TabIndex = 1;
      this.m_KeyEventControl.Location = new Point(3, 59);
      this.m_KeyEventControl.Name = "m_KeyEventControl";
      treeNode.Name = "Node0";
      treeNode.Text = "Node0";
      this.m_KeyEventControl.Nodes.AddRange(new TreeNode[1]
      {
        treeNode
      });
      this.m_KeyEventControl.Size = new Size(86, 55);
      this.m_KeyEventControl.TabIndex = 2;
      this.Controls.Add((Control) this.m_KeyEventControl);
      this.Controls.Add((Control) this.pnItemList);
      this.Name = nameof (ItemListView);
      this.Size = new Size(293, 154);
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Creates the collections and the vertical task label, applies the inactive colour and the
    /// 56-pixel height, and routes background clicks on both the panel and the label to the same
    /// handlers.
    /// </summary>
    private void BuildControls()
    {
      this.SuspendLayout();
      ItemListView._BackColorActive = Color.White;
      ItemListView._BackColorNotActive = Color.FromArgb(200, 200, 200);
      this._PathNodeList = new ArrayList();
      this._PathNamesOpenPaths = new Hashtable();
      this.SelectedItems = new ArrayList();
      this.vlTaskName = new VLabel();
      this.vlTaskName.DisplayNormal = false;
      this.vlTaskName.BorderStyle = BorderStyle.None;
      this.Controls.Add((Control) this.vlTaskName);
      this._IsActive = false;
      this.pnItemList.BackColor = ItemListView._BackColorNotActive;
      this.vlTaskName.BringToFront();
      // Starts at the height without a scrollbar. The next call may switch it to 70 if the panel's
      // client area has become too short.
      this._SizeLast = 56;
      this.SetControlsSizeAndLocation(this.Width);
      this.pnItemList.Click += new EventHandler(this.Form_Click);
      this.pnItemList.MouseDown += new MouseEventHandler(this.Form_MouseDown);
      this.pnItemList.MouseUp += new MouseEventHandler(this.Form_MouseUp);
      this.vlTaskName.Click += new EventHandler(this.Form_Click);
      this.vlTaskName.MouseDown += new MouseEventHandler(this.Form_MouseDown);
      this.vlTaskName.MouseUp += new MouseEventHandler(this.Form_MouseUp);
      // Placed after sizing, 100 pixels below the label, so it depends on the label's final
      // height.
      this.m_KeyEventControl.Location = new Point(this.vlTaskName.Left, this.vlTaskName.Top + this.vlTaskName.Height + 100);
      this.m_KeyEventControl.KeyDown += new KeyEventHandler(this.m_KeyEventControl_KeyDown);
      // Only Paint is hooked here. ItemList_Scroll is attached from within ItemList_Paint.
      this.pnItemList.Paint += new PaintEventHandler(this.ItemList_Paint);
      this.ResumeLayout(true);
    }

    /// <summary>
    /// Puts back the horizontal scroll position recorded by ItemList_Scroll when the panel shifts
    /// it by itself, for example while focusing a child. The Scroll handler is detached while this
    /// happens so the reset is not recorded as a user scroll.
    /// </summary>
    private void ItemList_Paint(object sender, PaintEventArgs e)
    {
      // Nothing to restore while code here is moving the scroll itself, or when the panel is still
      // at the recorded position.
      if (this._SettingAutoScrollPosition)
        return;
      Point autoScrollPosition = this.pnItemList.AutoScrollPosition;
      if (this._LastAutoScrollPosition.X == autoScrollPosition.X)
        return;
      // Detached so that setting AutoScrollPosition below cannot re-enter ItemList_Scroll and
      // record the intermediate position.
      this.pnItemList.Scroll -= new ScrollEventHandler(this.ItemList_Scroll);
      // AutoScrollPosition reads back negative but has to be set positive, hence Math.Abs.
      this.pnItemList.AutoScrollPosition = new Point(Math.Abs(this._LastAutoScrollPosition.X), 0);
      // Read back after setting, so the stored value is in the negative form that the comparison
      // above expects.
      this._LastAutoScrollPosition = this.pnItemList.AutoScrollPosition;
      this.pnItemList.Scroll += new ScrollEventHandler(this.ItemList_Scroll);
    }

    private void ItemList_Scroll(object sender, ScrollEventArgs e)
    {
      if (this._SettingAutoScrollPosition)
        return;
      // Records every scroll not caused by this class, so that ItemList_Paint can later restore
      // it.
      this._LastAutoScrollPosition = this.pnItemList.AutoScrollPosition;
    }

    public RobotConfiguration GetConfigSetting(int Index)
    {
      // For a non-motion item, the nearest earlier motion item supplies the configuration. That
      // search may cross paths and skips circle points.
      if (Index >= 0 && Index < this.pnItemList.Controls.Count)
      {
        PathItem control = (PathItem) this.pnItemList.Controls[Index];
        if (!control.IsMotionInst)
          control = ListViewHelper.GetPriorMotionItem(this.pnItemList, Index, false, false, true);
        if (control != null)
          return control.GetConfigSetting;
      }
      // Used when Index is out of range or no motion item is found before it. It takes the
      // configuration of the task's mechanism, or a default RobotConfiguration if the task has
      // none.
      Mechanism mechanism = new LgTask(this._RsData).Task.Mechanism;
      if (mechanism != null)
        return new LgMech(mechanism).GetConfigSetting();
      return new RobotConfiguration();
    }

    public string InitSearchName(int Index)
    {
      // Counts process starts after the start of Index's path. The name returned is numbered by
      // how many were met, plus one at a divider or at the end.
      int num = 0;
      LgTask lgTask = new LgTask(this._RsData);
      string stringCi = ResManager.GetString("DEFAULT_SEARCH_PRE_FIX");
      int StartIndex = ListViewHelper.ItemIndexForPathOfStart(this.pnItemList, Index);
      // With no start index, or when Index is the start item itself, the loop is skipped and the
      // name ends in 1.
      if (StartIndex != -1 && Index != StartIndex)
      {
        for (int index = StartIndex + 1; index < this.pnItemList.Controls.Count; ++index)
        {
          PathItem control = (PathItem) this.pnItemList.Controls[index];
          // A divider ends this path. Example: with process starts at 5 and 8 and a divider at 10,
          // Index 9 meets 5 and 8 (num 2), then the divider gives 3.
          if (control.ItemType == (int)PathItem.eType.PathDivider)
          {
            ++num;
            return stringCi + lgTask.SeamNamePrefix + num.ToString();
          }
          // Process starts at or before Index are only counted. The first one after Index decides
          // the name.
          if (control.InstructionType == (int)LgTarget.e_InstructionType.ProcStart)
          {
            ++num;
            if (index > Index)
            {
              // Example: starts at 5 and 9, Index 7. Index 5 counts as 1, index 9 counts as 2 and
              // lies past 7, so its seam name is used, or the generated name ending in 2 when that
              // seam name is empty.
              LgMoveInstruction lgMoveInstruction = new LgMoveInstruction((RsMoveInstruction) control.PathProcedure.Instructions[control.InstructionIndex]);
              string seamName = lgMoveInstruction.GetSeamName(true);
              return !(seamName != string.Empty) ? stringCi + lgTask.SeamNamePrefix + num.ToString() : stringCi + seamName;
            }
          }
        }
      }
      // Reached at the end of the list without a divider or a later process start, or when the
      // loop was skipped.
      ++num;
      return stringCi + lgTask.SeamNamePrefix + num.ToString();
    }

    public bool IsInMechUnitCollection(string MechUnitName)
    {
      return this._activeMechUnitsList.Contains(MechUnitName);
    }

    public string GetProcessTemplateName(int Index, bool SearchForward)
    {
      return ListViewHelper.GetProcessTemplateNameByIndex(this.pnItemList, Index, SearchForward);
    }

    public string GetStoredProcessTemplateName(int Index, bool SearchForward)
    {
      return ListViewHelper.StoredProcessTemplateNameByIndex(this.pnItemList, Index, SearchForward);
    }

    public Process GetPpProcessDefinitionByIndex(int Index, bool SearchForward)
    {
      // The name is the stored template name, not the one GetProcessTemplateName returns. The
      // direct cast throws if the browser tool window's control is not a PpBrowser.
      string nameByIndex = ListViewHelper.StoredProcessTemplateNameByIndex(this.pnItemList, Index, SearchForward);
      return ((PpBrowser)MainClass.BrowserToolWindow.Control).PpProcessDefinitionByName(this._RsData.ControllerIndex, this._RsData.TaskIndex, nameByIndex);
    }

    public PathItem GetPathItemByIndex(int Index)
    {
      return ListViewHelper.PathItemByIndex(this.pnItemList, Index);
    }

    public PathItem GetPriorMotionPathItemByIndex(
      int Index,
      bool TargetItemOnly,
      bool SamePathOnly,
      bool ExcludeCircPoints)
    {
      return ListViewHelper.GetPriorMotionItem(this.pnItemList, Index, TargetItemOnly, SamePathOnly, ExcludeCircPoints);
    }

    public PathItem GetNextMotionPathItemByIndex(int Index, bool TargetItemOnly)
    {
      return ListViewHelper.GetNextMotionItem(this.pnItemList, Index, TargetItemOnly);
    }

    public PathItem GetMotionItemByIndex(int Index, bool TargetItemOnly, bool SamePathOnly)
    {
      return ListViewHelper.GetMotionItem(this.pnItemList, Index, TargetItemOnly, SamePathOnly);
    }

    /// <summary>
    /// Finds the item in a sync block that matches the given sync identity. With SyncMoveOn it
    /// matches on IdentNo, otherwise on MotionItemIndex. If there is no exact match, it returns the
    /// last lower-numbered match, and failing that the last motion item seen before the block.
    /// </summary>
    public PathItem GetPathItemBySyncIdentAndIdentNo(int StartIndex, PpSyncMoveData SyncMoveData)
    {
      // An out-of-range start gives null rather than throwing.
      if (StartIndex < 0 || StartIndex >= this.pnItemList.Controls.Count)
        return null;
      bool syncMoveOn = SyncMoveData.SyncMoveOn;
      // pathItem1 is the last motion item seen before the block begins. pathItem2 is the closest
      // lower-numbered match found so far.
      PathItem pathItem1 = null;
      PathItem pathItem2 = null;
      // Set once a sync item with the requested identity has been passed. A later sync item of
      // another identity then ends the scan.
      bool flag1 = false;
      // The item visited just before the current one. It is used to recognise the first motion
      // item after a sync item.
      PathItem control1 = null;
      for (int index = StartIndex; index < this.pnItemList.Controls.Count; ++index)
      {
        PathItem control2 = (PathItem) this.pnItemList.Controls[index];
        if (control2.ItemType == (int)PathItem.eType.WaitSyncTask || control2.ItemType == (int)PathItem.eType.SyncMoveOn || control2.ItemType == (int)PathItem.eType.SyncMoveOff)
        {
          if (control2.SyncMoveData.SyncIdentName == SyncMoveData.SyncIdentName)
          {
            flag1 = true;
          }
          else
          {
            if (flag1)
              break;
          }
        }
        else if (control2.IsMotionInst)
        {
          // The fallback is frozen as soon as the block has been entered, so it is always an item
          // from before the block.
          if (!flag1)
            pathItem1 = control2;
          if (syncMoveOn)
          {
            // SyncMoveOn matching. Example: requested IdentNo 5 with motion items numbered 3, 4
            // and 7 of the same identity. 3 and 4 become pathItem2, 7 is skipped, and 4 is
            // returned at the end.
            if (control2.SyncMoveData.SyncIdentName == SyncMoveData.SyncIdentName)
            {
              if (control2.SyncMoveData.IdentNo < SyncMoveData.IdentNo)
              {
                pathItem2 = control2;
              }
              else
              {
                if (control2.SyncMoveData.IdentNo == SyncMoveData.IdentNo)
                  return control2;
              }
            }
          }
          else
          {
            bool flag2 = false;
            bool flag3 = false;
            if (control1 != null)
            {
              switch (control1.ItemType)
              {
                case (int)PathItem.eType.SyncMoveOff:
                case (int)PathItem.eType.SyncMoveOn:
                case (int)PathItem.eType.WaitSyncTask:
                  flag3 = true;
                  break;
              }
            }
            // A motion item with MotionItemIndex 0 that directly follows a sync item of the same
            // identity is taken as the block's first item. It is returned whenever the requested
            // index is greater than 0.
            if (flag3 && control1.SyncMoveData.SyncIdentName == SyncMoveData.SyncIdentName && control2.SyncMoveData.MotionItemIndex == 0)
              flag2 = true;
            if (flag2 && SyncMoveData.MotionItemIndex > 0)
              return control2;
            if (control2.SyncMoveData.SyncIdentName == SyncMoveData.SyncIdentName)
            {
              if (control2.SyncMoveData.MotionItemIndex < SyncMoveData.MotionItemIndex)
              {
                pathItem2 = control2;
              }
              else
              {
                if (control2.SyncMoveData.MotionItemIndex == SyncMoveData.MotionItemIndex)
                  return control2;
              }
            }
            else if (pathItem2 != null)
              return pathItem2;
          }
        }
        // Updated for every item, sync and action items included, so the check above sees the item
        // directly before.
        control1 = control2;
      }
      // When there is no exact match, the best lower-numbered match wins, then the item before the
      // block, and otherwise null.
      if (pathItem2 != null)
        return pathItem2;
      return pathItem1 != null ? pathItem1 : null;
    }

    public int PathViewListIndex => this._pathViewListIndex;

    public int ControllerIndex => this._RsData.ControllerIndex;

    public int TaskIndex => this._RsData.TaskIndex;

    /// <summary>
    /// Returns a new PpRsData each time, so callers cannot change this view's indices through it.
    /// </summary>
    public PpRsData RsData => new PpRsData(this._RsData.ControllerIndex, this._RsData.TaskIndex);

    public int ActiveIndex
    {
      // -1 when nothing is active, for example after Clear or while a refresh is running.
      get => this.ActivePathItem == null ? -1 : this.ActivePathItem.Index;
      // Setting moves forward to the nearest motion item and clamps to the list, so ActiveIndex
      // may not equal the value just set.
      set => this.pvActivateItem(value, true, false);
    }

    public string WorkObjectName
    {
      get
      {
        // A target item uses its own work object. Otherwise the nearest earlier target in the same
        // path, then the next target, and finally the task's active work object are used.
        if (this.ActivePathItem != null)
        {
          if (this.ActivePathItem.ItemType == (int)PathItem.eType.Target)
            return this.ActivePathItem.LgTarget.Target.WorkObject.Name;
          PathItem byIndex1 = ListViewHelper.GetPriorMotionItem(this.pnItemList, this.ActivePathItem.Index, true, true, false);
          if (byIndex1 != null)
            return byIndex1.LgTarget.Target.WorkObject.Name;
          PathItem byIndex2 = ListViewHelper.GetNextMotionItem(this.pnItemList, this.ActivePathItem.Index, true);
          if (byIndex2 != null)
            return byIndex2.LgTarget.Target.WorkObject.Name;
          return ((ABB.Robotics.RobotStudio.Stations.Station) ABB.Robotics.RobotStudio.Project.ActiveProject).Irc5Controllers[this._RsData.ControllerIndex].Tasks[this._RsData.TaskIndex].ActiveWorkObject.Name;
        }
        return ((ABB.Robotics.RobotStudio.Stations.Station) ABB.Robotics.RobotStudio.Project.ActiveProject).Irc5Controllers[this._RsData.ControllerIndex].Tasks[this._RsData.TaskIndex].ActiveWorkObject.Name;
      }
    }

    public string ToolDataName
    {
      get
      {
        if (this.ActivePathItem != null)
        {
          // The same search order as WorkObjectName, but it reads the tool and falls back to the
          // task's active tool.
          if (this.ActivePathItem.ItemType == (int)PathItem.eType.Target)
            return this.ActivePathItem.Tool.Name;
          PathItem byIndex1 = ListViewHelper.GetPriorMotionItem(this.pnItemList, this.ActivePathItem.Index, true, true, false);
          if (byIndex1 != null)
            return byIndex1.Tool.Name;
          PathItem byIndex2 = ListViewHelper.GetNextMotionItem(this.pnItemList, this.ActivePathItem.Index, true);
          if (byIndex2 != null)
            return byIndex2.Tool.Name;
          return ((ABB.Robotics.RobotStudio.Stations.Station) ABB.Robotics.RobotStudio.Project.ActiveProject).Irc5Controllers[this._RsData.ControllerIndex].Tasks[this._RsData.TaskIndex].ActiveTool.Name;
        }
        return ((ABB.Robotics.RobotStudio.Stations.Station) ABB.Robotics.RobotStudio.Project.ActiveProject).Irc5Controllers[this._RsData.ControllerIndex].Tasks[this._RsData.TaskIndex].ActiveTool.Name;
      }
    }

    public bool SelectionCanBeDeleted
    {
      get
      {
        // Assumes a selection. With one item selected it reads ActivePathItem, which has to be
        // non-null.
        if (this.SelectedItems.Count > 1)
        {
          // A range may be deleted only if it does not reach into the items taken from the prior
          // path.
          return this.SelectedIndexMin >= this._indexStartOfFirstPath;
        }
        // A single item may be deleted unless it is a path divider. The prior-path check applies
        // only to ranges.
        return this.ActivePathItem.ItemType != (int)PathItem.eType.PathDivider;
      }
    }

    public bool SelectionCanBeConvertedToProcess
    {
      get
      {
        // Assumes a selection exists. An unselected item inside the min..max span, from a
        // different path, or without a plain target (1) blocks the conversion.
        PathItem control = (PathItem) this.pnItemList.Controls[this.SelectedIndexMin];
        // Every item in the span must belong to the path of the first selected item.
        string name = control.PathProcedure.Name;
        for (int index = this.SelectedIndexMin; index <= this.SelectedIndexMax; ++index)
        {
          control = (PathItem) this.pnItemList.Controls[index];
          if (!control.Selected && !control.Marked)
            return false;
          if (control.PathProcedure.Name != name)
            return false;
          if (control.HasTarget)
          {
            if (control.InstructionType != 1)
              return false;
          }
          else
            return false;
        }
        return true;
      }
    }

    public bool IsMultiMoveSection
    {
      get
      {
        // Only the two ends are checked: the range must start on a SyncMoveOn and end on a
        // SyncMoveOff item. Items in between are not examined.
        if (ListViewHelper.PathItemByIndex(this.pnItemList, this.SelectedIndexMin).ItemType != (int)PathItem.eType.SyncMoveOn || ListViewHelper.PathItemByIndex(this.pnItemList, this.SelectedIndexMax).ItemType != (int)PathItem.eType.SyncMoveOff)
          return false;
        return true;
      }
    }

    public bool HasMultiMoveInstructions
    {
      get
      {
        // Scans the whole min..max span, including items inside it that are not selected.
        for (int selectedIndexMin = this.SelectedIndexMin; selectedIndexMin <= this.SelectedIndexMax; ++selectedIndexMin)
        {
          if (((PathItem) this.pnItemList.Controls[selectedIndexMin]).SyncMoveData.SyncMoveOn)
            return true;
        }
        return false;
      }
    }

    public bool SelectionCanBeConvertedToApproach
    {
      get
      {
        // Requires the active item to have instruction type 1, with the item directly after it in
        // the list being a process start. An action item in between blocks this.
        if (this.ActivePathItem.InstructionType == 1)
        {
          PathItem byIndex = ListViewHelper.PathItemByIndex(this.pnItemList, this.ActivePathItem.Index + 1);
          if (byIndex != null)
            return byIndex.InstructionType == (int)LgTarget.e_InstructionType.ProcStart;
        }
        return false;
      }
    }

    public bool ShowAddApproachInstructionMenu
    {
      get
      {
        // Offered only for a process start that has no linked approach. LoadPathProcedure sets
        // RelatedIndex only for an approach directly before the start.
        if (this.ActivePathItem.InstructionType == (int)LgTarget.e_InstructionType.ProcStart)
          return this.ActivePathItem.RelatedIndex == -1;
        return false;
      }
    }

    public bool ShowAddDepartInstructionMenu
    {
      get
      {
        // Offered for a process end with no linked depart, and not when the process end is a
        // circle point.
        if (this.ActivePathItem.InstructionType == (int)LgTarget.e_InstructionType.ProcEnd)
          return this.ActivePathItem.RelatedIndex == -1 && !this.ActivePathItem.IsCircTarget;
        return false;
      }
    }

    public bool SelectionCanBeConvertedToProcVia
    {
      get
      {
        // A process start that is not a circle point, with a process end as the item directly
        // before it.
        if (!this.ActivePathItem.IsCircTarget && this.ActivePathItem.InstructionType == (int)LgTarget.e_InstructionType.ProcStart)
        {
          PathItem byIndex = ListViewHelper.PathItemByIndex(this.pnItemList, this.ActivePathItem.Index - 1);
          if (byIndex != null)
            return byIndex.InstructionType == (int)LgTarget.e_InstructionType.ProcEnd;
        }
        return false;
      }
    }

    public bool SelectionCanBeConvertedToDepart
    {
      get
      {
        // The mirror of the approach case: a type 1 item directly after a process end.
        if (this.ActivePathItem.InstructionType == 1)
        {
          PathItem byIndex = ListViewHelper.PathItemByIndex(this.pnItemList, this.ActivePathItem.Index - 1);
          if (byIndex != null)
            return byIndex.InstructionType == (int)LgTarget.e_InstructionType.ProcEnd;
        }
        return false;
      }
    }

    public bool AllButProcCanbeAdded
    {
      get
      {
        // Inside a section's approach, start or via, only process instructions may be added. At a
        // process end, other instructions may be added only when no depart is linked to it.
        switch (this.ActivePathItem.InstructionType)
        {
          case (int)LgTarget.e_InstructionType.Approach:
          case (int)LgTarget.e_InstructionType.ProcStart:
          case (int)LgTarget.e_InstructionType.ProcVia:
            return false;
          case (int)LgTarget.e_InstructionType.ProcEnd:
            return this.ActivePathItem.RelatedIndex == -1;
          default:
            return !this.ActivePathItem.IsProcessSection;
        }
      }
    }

    public bool ActiveItemIsCircOrViaTarget
    {
      get
      {
        // True for either kind of intermediate point.
        if (!this.ActivePathItem.IsCircTarget)
          return this.ActivePathItem.IsViaTarget;
        return true;
      }
    }

    public bool SelectionCanBeConvertedToLinear
    {
      get
      {
        // Requires exactly two adjacent items. The first must be a circle point with motion type 2
        // that is not a process start, process end or approach. The second must be a non-circle
        // motion type 2 item that is not a process start, approach or depart.
        if (!this.TwoConsecutiveItemsSelected())
          return false;
        PathItem control1 = (PathItem) this.pnItemList.Controls[this.SelectedIndexMin];
        PathItem control2 = (PathItem) this.pnItemList.Controls[this.SelectedIndexMax];
        if (control1.MotionType != 2 || !control1.IsCircTarget || (control1.InstructionType == (int)LgTarget.e_InstructionType.ProcStart || control1.InstructionType == (int)LgTarget.e_InstructionType.ProcEnd) || control1.InstructionType == (int)LgTarget.e_InstructionType.Approach || (control2.MotionType != 2 || control2.IsCircTarget || (control2.InstructionType == (int)LgTarget.e_InstructionType.ProcStart || control2.InstructionType == (int)LgTarget.e_InstructionType.Approach)))
          return false;
        return control2.InstructionType != (int)LgTarget.e_InstructionType.Depart;
      }
    }

    public bool SelectionCanBeConvertedToCircular
    {
      get
      {
        // Both items must have motion type 1 and must not be a process start, approach or search.
        // In addition, the first must not be a process end and the second must not be a depart.
        if (!this.TwoConsecutiveItemsSelected())
          return false;
        PathItem control1 = (PathItem) this.pnItemList.Controls[this.SelectedIndexMin];
        PathItem control2 = (PathItem) this.pnItemList.Controls[this.SelectedIndexMax];
        return control1.MotionType == 1 && control1.InstructionType != (int)LgTarget.e_InstructionType.ProcStart && (control1.InstructionType != (int)LgTarget.e_InstructionType.ProcEnd && control1.InstructionType != (int)LgTarget.e_InstructionType.Approach) && (control1.InstructionType != (int)LgTarget.e_InstructionType.Search && control2.MotionType == 1 && (control2.InstructionType != (int)LgTarget.e_InstructionType.ProcStart && control2.InstructionType != (int)LgTarget.e_InstructionType.Approach && control2.InstructionType != (int)LgTarget.e_InstructionType.Depart)) && control2.InstructionType != (int)LgTarget.e_InstructionType.Search;
      }
    }

    private bool TwoConsecutiveItemsSelected()
    {
      // Counts entries in SelectedItems. Example: entries {4, 5} pass, while {4, 6} or a single
      // entry do not.
      if (this.SelectedItems.Count != 2)
        return false;
      if (this.SelectedIndexMin == this.SelectedIndexMax - 1)
        return true;
      return false;
    }

    public bool SelectionIncludesItemFromPriorPath
    {
      // With an empty selection SelectedIndexMin is 0, so this is true whenever a prior-path tail
      // exists.
      get => this.SelectedIndexMin < this._indexStartOfFirstPath;
    }

    /// <summary>
    /// Reads ActivePathItem, so it has to be non-null.
    /// </summary>
    public bool ItemFromPriorPath => this.ActivePathItem.Index < this._indexStartOfFirstPath;

    /// <summary>
    /// Counts entries, so a single item listed twice also counts as a range.
    /// </summary>
    public bool RangeSelected => this.SelectedItems.Count > 1;

    /// <summary>
    /// Cached. Every change to the selection has to reset the cache to -1, as pvActivateItem, the
    /// key handler and the click handler do. With an empty selection it returns 0, not -1.
    /// </summary>
    public int SelectedIndexMin
    {
      get
      {
        if (this._selectedIndexMin != -1)
          return this._selectedIndexMin;
        if (this.SelectedItems.Count <= 0)
          return 0;
        // Seeds with the first entry, then scans all of them. Example: entries {7, 3, 9} give a
        // minimum of 3, which stays cached until the next reset.
        this._selectedIndexMin = (int) this.SelectedItems[0];
        for (int index = 0; index < this.SelectedItems.Count; ++index)
        {
          if (this._selectedIndexMin > (int) this.SelectedItems[index])
            this._selectedIndexMin = (int) this.SelectedItems[index];
        }
        return this._selectedIndexMin;
      }
    }

    public int SelectedIndexMax
    {
      get
      {
        if (this._selectedIndexMax != -1)
          return this._selectedIndexMax;
        if (this.SelectedItems.Count <= 0)
          return 0;
        // Example: entries {7, 3, 9} give 9.
        this._selectedIndexMax = (int) this.SelectedItems[0];
        for (int index = 0; index < this.SelectedItems.Count; ++index)
        {
          if (this._selectedIndexMax < (int) this.SelectedItems[index])
            this._selectedIndexMax = (int) this.SelectedItems[index];
        }
        return this._selectedIndexMax;
      }
    }

    public string SelectedRangeAsText
    {
      get
      {
        int selectedIndexMin = this.SelectedIndexMin;
        int selectedIndexMax = this.SelectedIndexMax;
        // A single item, or an empty selection where both bounds are 0, shows the active item's
        // id, so ActivePathItem has to be non-null.
        if (selectedIndexMin == selectedIndexMax)
          return this.ActivePathItem.ItemId;
        // The first and last ids joined by " - ". Items in between are not listed.
        return ((PathItem) this.pnItemList.Controls[selectedIndexMin]).ItemId + " - " + ((PathItem) this.pnItemList.Controls[selectedIndexMax]).ItemId;
      }
    }

    public void UpdateItem(PpObjectChangedData ChangedData)
    {
      // Returns when no path node is open.
      if (!this.HasOpenNodes)
        return;
      for (int index = 0; index < this.pnItemList.Controls.Count; ++index)
      {
        PathItem control = (PathItem) this.pnItemList.Controls[index];
        // For each item, only the first branch whose change field is set and which fits the item
        // is tried. A changed target refreshes just its own items.
        if (ChangedData.Target != null && control.HasTarget)
        {
          if (ChangedData.Target == control.LgTarget.Target)
            control.UpdateMotionItem();
        }
        else if (ChangedData.JointTarget != null && control.HasJointTarget)
        {
          if (ChangedData.JointTarget == control.JointTarget)
            control.UpdateMotionItem();
        }
        else if (ChangedData.WorkObject != null && control.HasTarget)
          control.UpdateMotionItem();
        else if (ChangedData.ToolData != null && control.IsMotionInst)
          control.UpdateMotionItem();
      }
    }

    public void UpdateItem(int Index)
    {
      int StartIndex = Index;
      int EndIndex = Index;
      PathItem pathItem = this.GetPathItemByIndex(Index);
      if (pathItem != null)
      {
        // A circle or via item also refreshes the item after it, which holds the to point of the
        // same instruction. Example: circle point at 6 gives 6..7.
        if (pathItem.IsCircTarget)
          ++EndIndex;
        else if (pathItem.IsViaTarget)
          ++EndIndex;
        else if (pathItem.IsViaJointPos)
        {
          ++EndIndex;
        }
        else
        {
          // For an ordinary item, a circle or via item directly before it is part of the same
          // instruction. Example: to point at 7 gives 6..7.
          PathItem pathItemByIndex = this.GetPathItemByIndex(Index - 1);
          if (pathItemByIndex != null)
          {
            if (pathItemByIndex.IsCircTarget)
              --StartIndex;
            else if (pathItemByIndex.IsViaTarget)
              --StartIndex;
            else if (pathItemByIndex.IsViaJointPos)
              --StartIndex;
          }
        }
      }
      // Out-of-range values produced by the widening are rejected by the range overload.
      this.UpdateItem(StartIndex, EndIndex);
    }

    public void UpdateItem(int StartIndex, int EndIndex)
    {
      // Nothing is refreshed when either bound is outside the list or the bounds are reversed.
      if (StartIndex > EndIndex || StartIndex < 0 || (StartIndex >= this.pnItemList.Controls.Count || EndIndex < 0) || EndIndex >= this.pnItemList.Controls.Count)
        return;
      for (int index = StartIndex; index <= EndIndex; ++index)
      {
        PathItem control = (PathItem) this.pnItemList.Controls[index];
        // Each item is refreshed by its kind: motion items, dividers and action items have
        // separate update methods.
        if (control.IsMotionInst)
          control.UpdateMotionItem();
        else if (control.ItemType != (int)PathItem.eType.PathDivider)
          control.UpdateActionItem();
        else if (control.ItemType == (int)PathItem.eType.PathDivider)
          control.UpdatePathDevider();
      }
    }

    public int FindItemIndexByTarget(RsTarget Target)
    {
      if (Target == null)
        return -1;
      RsTask task = ((ABB.Robotics.RobotStudio.Stations.Station) ABB.Robotics.RobotStudio.Project.ActiveProject).Irc5Controllers[this._RsData.ControllerIndex].Tasks[this._RsData.TaskIndex];
      // Index 0 is skipped in both searches. Matches are by robtarget name, and only when the
      // target belongs to this task.
      if (this.pnItemList.Controls.Count > 0 && Target.Parent.Name == task.Name)
      {
        for (int index = 1; index < this.pnItemList.Controls.Count; ++index)
        {
          PathItem control = (PathItem) this.pnItemList.Controls[index];
          // The first match wins, so a robtarget used by several instructions gives its lowest
          // index above 0.
          if (control.ItemType == (int)PathItem.eType.Target && Target.RobTarget.Name == control.LgTarget.Target.RobTarget.Name)
            return index;
        }
      }
      return -1;
    }

    public int FindItemIndexByTargetName(int StartIndex, string TargetName)
    {
      RsTask task = ((ABB.Robotics.RobotStudio.Stations.Station) ABB.Robotics.RobotStudio.Project.ActiveProject).Irc5Controllers[this._RsData.ControllerIndex].Tasks[this._RsData.TaskIndex];
      if (this.pnItemList.Controls.Count <= 0)
        return -1;
      // Unlike FindItemIndexByTarget, this does not check the target's task. The first Target item
      // with that robtarget name is returned.
      for (int index = 1; index < this.pnItemList.Controls.Count; ++index)
      {
        PathItem control = (PathItem) this.pnItemList.Controls[index];
        if (control.ItemType == (int)PathItem.eType.Target && TargetName == control.LgTarget.Target.RobTarget.Name)
          return index;
      }
      return -1;
    }

    public int GetPriorMotionItemIndex(int ItemIndex)
    {
      int priorMotionItemIndex = ItemIndex;
      // Indices 0 and 1 return themselves unchanged.
      if (ItemIndex > 1 && ItemIndex < this.pnItemList.Controls.Count)
      {
        // Example: a motion item at 3 and action items at 4 and 5 give 3 for ItemIndex 5. When no
        // earlier motion item exists, ItemIndex is returned.
        for (int index = ItemIndex - 1; index >= 0; --index)
        {
          if (((PathItem) this.pnItemList.Controls[index]).IsMotionInst)
          {
            priorMotionItemIndex = index;
            break;
          }
        }
      }
      return priorMotionItemIndex;
    }

    public TreeNode SelectedBrowserNode
    {
      get => this._selectedBrowserNode;
      set => this._selectedBrowserNode = value;
    }

    public int GetNextMotionItemIndex(int ItemIndex)
    {
      int motionItemIndex = ItemIndex;
      // The last index, and any index without a later motion item, returns itself.
      // GetNextMotionItem relies on that to return null.
      if (ItemIndex >= 0 && ItemIndex < this.pnItemList.Controls.Count - 1)
      {
        for (int index = ItemIndex + 1; index < this.pnItemList.Controls.Count; ++index)
        {
          if (((PathItem) this.pnItemList.Controls[index]).IsMotionInst)
          {
            motionItemIndex = index;
            break;
          }
        }
      }
      return motionItemIndex;
    }

    public PathItem GetStartOfProcessItem(int ItemIndex, bool IncludeApproach)
    {
      // -1 from the helper means no enclosing process, and gives null.
      int processIDx = ListViewHelper.IndexStartProcess(this.pnItemList, ItemIndex, IncludeApproach);
      if (processIDx != -1)
        return (PathItem) this.pnItemList.Controls[processIDx];
      return null;
    }

    public PathItem GetEndOfProcessItem(int ItemIndex, bool IncludeDepart)
    {
      int num = ListViewHelper.IndexEndProcess(this.pnItemList, ItemIndex, IncludeDepart);
      if (num != -1)
        return (PathItem) this.pnItemList.Controls[num];
      return null;
    }

    public PathItem GetNextMotionItem(int ItemIndex)
    {
      int nextMotionItemIndex = this.GetNextMotionItemIndex(ItemIndex);
      if (nextMotionItemIndex != ItemIndex)
        return (PathItem) this.pnItemList.Controls[nextMotionItemIndex];
      return null;
    }

    public bool IsMotionInstruction(int ItemIndex)
    {
      if (ItemIndex >= 0 && ItemIndex < this.pnItemList.Controls.Count && ((PathItem) this.pnItemList.Controls[ItemIndex]).IsMotionInst)
        return true;
      return false;
    }

    public void ProgPointerEnsureVisible()
    {
      // Scrolls only when the pointer item lies outside the visible part of the panel.
      if (this.m_PointerItem == null)
        return;
      this.pvSetAutoScrollPosition(this.m_PointerItem);
    }

    public void SetProgPointer(int ItemIndex)
    {
      if (ItemIndex < 0 || ItemIndex >= this.pnItemList.Controls.Count)
        return;
      this.pnItemList.SuspendLayout();
      PathItem control = (PathItem) this.pnItemList.Controls[ItemIndex];
      // Only motion items take the pointer. A non-motion index leaves any current pointer where it
      // is.
      if (this.m_PointerItem != null && control.IsMotionInst)
      {
        // Setting the same index again changes nothing.
        if (this.m_PointerItem.Index != ItemIndex)
        {
          this.m_PointerItem.ShowProgPointer = false;
          this.m_PointerItem = control;
          this.m_PointerItem.ShowProgPointer = true;
        }
      }
      else if (control.IsMotionInst)
      {
        this.m_PointerItem = control;
        this.m_PointerItem.ShowProgPointer = true;
      }
      this.pnItemList.ResumeLayout(true);
    }

    public void ClearProgPointer()
    {
      if (this.m_PointerItem == null)
        return;
      // The item's flag is cleared before the reference is dropped, so no item is left showing a
      // stale pointer.
      this.m_PointerItem.ShowProgPointer = false;
      this.m_PointerItem = null;
    }

    /// <summary>
    /// Restores the first recorded mech-unit activation state on the task before closing paths.
    /// Assumes _selectedBrowserNode is set whenever paths are open.
    /// </summary>
    public void Clear(bool UpdateStationGrapichs, bool ClearItemList)
    {
      // When nothing is open, this also leaves the selection, the task label and the mech-unit
      // state untouched.
      if (this._PathNodeList.Count <= 0)
        return;
      if (Project.ActiveProject != null)
      {
        LgTask lgTask = new LgTask(((ABB.Robotics.RobotStudio.Stations.Station) ABB.Robotics.RobotStudio.Project.ActiveProject).Irc5Controllers[this._RsData.ControllerIndex].Tasks[this._RsData.TaskIndex]);
        // Entry 0 is the baseline FillItemList recorded from the station before loading, so it is
        // written back to the task.
        if (this._activeMechUnitsList.Count > 0)
          lgTask.SetMechanicalUnitActivationMode(this._activeMechUnitsList[0]);
        this.pvCloseOpenPaths(this._PathNodeList, UpdateStationGrapichs);
      }
      this._activeMechUnitsList.Clear();
      // Requires _selectedBrowserNode to be non-null whenever paths are open.
      this._selectedBrowserNode.BackColor = AppSettings.TreeNodeDefaultBackColor;
      this._selectedBrowserNode = null;
      this._PathNodeList.Clear();
      this._PathNamesOpenPaths.Clear();
      // With ClearItemList false the PathItem controls remain for the next RefreshItemList to
      // reuse. FillItemList relies on this.
      if (ClearItemList)
        ItemListView.RemoveUnusedPathItems(this.pnItemList, 0);
      this.SelectedItems.Clear();
      this.vlTaskName.Text = "";
      if (this.ActivePathItem != null)
        this.ActivePathItem = null;
      if (this.m_CursorItem != null)
        this.m_CursorItem = null;
      if (this.m_PointerItem == null)
        return;
      this.m_PointerItem = null;
    }

    /// <summary>
    /// In process-section edit mode, the node currently selected in the process tree replaces the
    /// node passed in.
    /// </summary>
    public void FillItemList(TreeNode SelectedNode)
    {
      // Closes the previous paths and restores their mech-unit state while keeping the controls
      // for reuse.
      this.Clear(false, false);
      // The scroll guard stays on across the whole fill. RefreshItemList also clears it at its
      // end.
      this._SettingAutoScrollPosition = true;
      this._LastAutoScrollPosition = new Point(0, 0);
      this.pnItemList.AutoScrollPosition = new Point(0, 0);
      // A fresh list, whose single entry added below becomes the baseline that Clear later
      // restores.
      this._activeMechUnitsList = new PpActiveMechUnitsList();
      PpActiveMechUnits mechUnits = new PpActiveMechUnits();
      if (this._isEditProcessSection)
        this._selectedBrowserNode = this._pathProcessNode.TreeView.SelectedNode;
      else
        this._selectedBrowserNode = SelectedNode;
      // The node's Tag must be a NodeBase. Its controller and task indices replace the defaults
      // from the constructor.
      NodeBase tag = (NodeBase) this._selectedBrowserNode.Tag;
      this._RsData = new PpRsData(tag.ControllerIndex, tag.TaskIndex);
      ABB.Robotics.RobotStudio.Stations.Station activeProject = (ABB.Robotics.RobotStudio.Stations.Station) ABB.Robotics.RobotStudio.Project.ActiveProject;
      LgTask lgTask = new LgTask(this._RsData);
      this.vlTaskName.Text = lgTask.Task.Name;
      PpRsTaskInfo getPpRsTaskInfo = lgTask.GetPpRsTaskInfo;
      this.BaseFrameMoved = getPpRsTaskInfo.BaseFrameMoved;
      this.MovedByMechUnit = null;
      // Finds the mech unit in another task of the same controller that moves this task's base
      // frame.
      if (this.BaseFrameMoved)
      {
        for (int index = 0; index < activeProject.Irc5Controllers[this._RsData.ControllerIndex].Tasks.Count; ++index)
        {
          RsTask task = activeProject.Irc5Controllers[this._RsData.ControllerIndex].Tasks[index];
          if (task.Name != lgTask.Task.Name)
          {
            RsMechanicalUnit[] mechanicalUnitsByTask = RsIrc5Controller.FindMechanicalUnitsByTask(task);
            for (int i = 0; i < mechanicalUnitsByTask.Length; ++i)
            {
              if (mechanicalUnitsByTask[i].Name == getPpRsTaskInfo.BaseFrameCoordinated)
              {
                this.MovedByMechUnit = new PpActiveMechUnit(mechanicalUnitsByTask[i].Name, false, task.Name);
                break;
              }
            }
          }
          // Stops at the first task that has a matching mech unit.
          if (this.MovedByMechUnit != null)
            break;
        }
      }
      foreach (RsMechanicalUnit mechanicalUnit in RsIrc5Controller.FindMechanicalUnitsByTask(lgTask.Task))
      {
        // Robots are added with false as the second argument. External and task-tool positioners
        // are added only if they are active now, with their DeactivationAllowed value.
        if (mechanicalUnit.Mechanism.MechanismType == MechanismType.Robot)
          mechUnits.Add(new PpActiveMechUnit(mechanicalUnit.Name, false));
        if (mechanicalUnit.MechanicalUnitType == MechanicalUnitType.PositionerExternal || mechanicalUnit.MechanicalUnitType == MechanicalUnitType.PositionerTaskTool)
        {
          if (mechanicalUnit.ActivationMode == MechanicalUnitActivationMode.Active)
            mechUnits.Add(new PpActiveMechUnit(mechanicalUnit.Name, mechanicalUnit.DeactivationAllowed));
        }
      }
      this._activeMechUnitsList.Add(mechUnits);
      // -1 is clamped to 0, and with the divider search on, activation goes to the first divider
      // after the prior-path tail and then forward to its first motion item.
      this.RefreshItemList(-1, true);
      this._SettingAutoScrollPosition = false;
    }

    /// <summary>
    /// Shifts stored instruction indices after an insert, stopping at the next path divider, since
    /// indices are per path.
    /// </summary>
    public void InstructionAddedToPath(int StartItemIndex)
    {
      MainClass.OutputLog("InstructionAddedToPath, StartItemIndex: " + StartItemIndex.ToString());
      if (StartItemIndex < 0 || StartItemIndex >= this.pnItemList.Controls.Count)
        return;
      for (int index = StartItemIndex; index < this.pnItemList.Controls.Count; ++index)
      {
        PathItem control = (PathItem) this.pnItemList.Controls[index];
        // Example: after an insert in a path whose items run from 11 to 20, a call with 15
        // increments 15 to 20 and stops at the divider at 21.
        if ((control.ItemType & (int)PathItem.eType.PathDivider) != 0)
          break;
        control.IncrementInstructionIndex();
      }
    }

    public void InstructionRemovedFromPath(int StartItemIndex)
    {
      MainClass.OutputLog("InstructionRemovedFromPath, StartItemIndex: " + StartItemIndex.ToString());
      // The mirror of InstructionAddedToPath. Items from StartItemIndex up to the next divider
      // have their instruction index lowered by one.
      if (StartItemIndex < 0 || StartItemIndex >= this.pnItemList.Controls.Count)
        return;
      for (int index = StartItemIndex; index < this.pnItemList.Controls.Count; ++index)
      {
        PathItem control = (PathItem) this.pnItemList.Controls[index];
        if ((control.ItemType & (int)PathItem.eType.PathDivider) != 0)
          break;
        control.DecrementInstructionIndex();
      }
    }

    /// <summary>
    /// Keeps the current active index, which is clamped again if the list got shorter.
    /// </summary>
    public void RefreshItemList(bool ClearNodeList) => this.RefreshItemList(this.ActiveIndex, ClearNodeList);

    public bool RefreshItemList(int SelectIndex, bool ClearNodeList)
    {
      // Reactivation moves forward to a motion item by default.
      return this.RefreshItemList(SelectIndex, ClearNodeList, true);
    }

    /// <summary>
    /// Rebuilds every item from the current paths, reusing existing PathItem controls by index.
    /// Order matters: unhook events, load the prior-path tail, load the paths, dispose the extras,
    /// activate, then position. Returns false when the rebuild throws, and logs the error.
    /// </summary>
    public bool RefreshItemList(int SelectIndex, bool ClearNodeList, bool ActivateMotionItemOnly)
    {
      bool flag = false;
      this._SettingAutoScrollPosition = true;
      try
      {
        this.pnItemList.SuspendLayout();
        // Reset before any load, because the loads below append a snapshot for each activate or
        // deactivate instruction they meet.
        this._activeMechUnitsList.ClearKeepFisrt();
        // Starts with no sync identity. Loading reads it as the sync state before the first sync
        // instruction.
        PpSyncMoveData SyncMoveData = new PpSyncMoveData(-1, string.Empty, false);
        // The selection is rebuilt below, so the cached bounds from the old items no longer apply.
        this._selectedIndexMin = -1;
        this._selectedIndexMax = -1;
        RsTask task = ((ABB.Robotics.RobotStudio.Stations.Station) ABB.Robotics.RobotStudio.Project.ActiveProject).Irc5Controllers[this._RsData.ControllerIndex].Tasks[this._RsData.TaskIndex];
        LgTask lgTask = new LgTask(task);
        this.vlTaskName.BackColor = lgTask.PathColor;
        this.SelectedItems.Clear();
        // Old references are dropped because the controls they point to are reinitialized for
        // different instructions.
        this.ActivePathItem = null;
        this.m_CursorItem = null;
        this.m_PointerItem = null;
        if (ClearNodeList)
          this._PathNodeList.Clear();
        // The loads below add the names again, including the path before.
        this._PathNamesOpenPaths.Clear();
        // Handlers are unhooked first because the reused controls get them subscribed again during
        // the load. Without this, one click would fire several times.
        for (int index = 0; index < this.pnItemList.Controls.Count; ++index)
        {
          PathItem control = (PathItem) this.pnItemList.Controls[index];
          control.ItemClick -= new PathItem.PathItemEventHandler(this.pathItem_ItemClick);
          control.CursorImageChanged -= new PathItem.PathItemEventHandler(this.pathItem_ImageChanged);
        }
        RsPathProcedure PathBefore = ListViewHelper.FindPathBefore(lgTask, this._selectedBrowserNode);
        int ItemCount = this.LoadEndOfLastPathProcedure(this.pnItemList, lgTask, this._RsData, SyncMoveData, PathBefore);
        // The prior tail was loaded first, so it occupies indices 0 to ItemCount-1 and the opened
        // paths start at ItemCount.
        this._indexStartOfFirstPath = ItemCount;
        NodeBase tag = (NodeBase) this._selectedBrowserNode.Tag;
        // A part cycle opens and loads each child path node in tree order. Each path gets its own
        // divider, and the cycle node is tinted with the task's colour.
        if (tag.NodeType == NodeBase.ENodeType.PartCycle)
        {
          this._selectedBrowserNode.BackColor = lgTask.PathColor;
          for (int index = 0; index < this._selectedBrowserNode.Nodes.Count; ++index)
          {
            NodePath tag1 = (NodePath) this._selectedBrowserNode.Nodes[index].Tag;
            tag1.OpenPath(this._selectedBrowserNode.Nodes[index]);
            ItemCount = this.LoadPathProcedure(this.pnItemList, ItemCount, task, tag1.LgPath, SyncMoveData);
            // With ClearNodeList false, the existing node list is kept and nothing is added, so no
            // node appears twice.
            if (ClearNodeList)
              this._PathNodeList.Add(this._selectedBrowserNode.Nodes[index]);
            // Keeps the UI responsive while many paths load. This can re-enter paint and scroll
            // handlers, which _SettingAutoScrollPosition suppresses.
            Application.DoEvents();
          }
          ItemListView.RemoveUnusedPathItems(this.pnItemList, ItemCount);
          this.pvActivateItem(SelectIndex, ActivateMotionItemOnly, true);
        }
        else
        {
          // A process section loads its whole parent path, and the parent node is recorded as the
          // open node.
          if (tag.NodeType == NodeBase.ENodeType.ProcessSection)
          {
            NodePath parent = (NodePath) this._selectedBrowserNode.Parent.Tag;
            parent.OpenPath(this._selectedBrowserNode.Parent);
            ItemCount = this.LoadPathProcedure(this.pnItemList, ItemCount, task, parent.LgPath, SyncMoveData);
            if (ClearNodeList)
              this._PathNodeList.Add((object) this._selectedBrowserNode.Parent);
            ItemListView.RemoveUnusedPathItems(this.pnItemList, ItemCount);
            this.pvActivateItem(SelectIndex, ActivateMotionItemOnly, true);
          }
          else
          {
            NodePath tag1 = (NodePath) this._selectedBrowserNode.Tag;
            tag1.OpenPath(this._selectedBrowserNode);
            ItemCount = this.LoadPathProcedure(this.pnItemList, ItemCount, task, tag1.LgPath, SyncMoveData);
            if (ClearNodeList)
              this._PathNodeList.Add((object) this._selectedBrowserNode);
            ItemListView.RemoveUnusedPathItems(this.pnItemList, ItemCount);
            this.pvActivateItem(SelectIndex, ActivateMotionItemOnly, true);
          }
        }
        // Scrolls to the origin before PositionPathItems. Locations are set in client coordinates,
        // so a scrolled panel would offset every item.
        this._LastAutoScrollPosition = this.pnItemList.AutoScrollPosition;
        if (this._LastAutoScrollPosition.X != 0)
          this.pnItemList.AutoScrollPosition = new Point(0, 0);
        this.PositionPathItems();
        // Activation may have scrolled a panel that was just reset to the origin, so a previously
        // scrolled view is brought back to the active item.
        if (this._LastAutoScrollPosition.X != 0 && this.ActivePathItem != null)
          this.pvSetAutoScrollPosition(this.ActivePathItem);
        // Reapplies the active look to the controls that were just initialized.
        if (this._IsActive)
          this.SetItemListActive();
        this.ItemListRefreshed = true;
        flag = true;
      }
      catch (Exception ex)
      {
        // Any failure is logged and reported through the false return. The panel may then hold a
        // partly rebuilt row.
        MainClass.OutputLog(LogMessageSeverity.Error, nameof (RefreshItemList), ex.Message);
      }
      finally
      {
        this.pnItemList.ResumeLayout(true);
      }
      // The guard is cleared only after ResumeLayout, so the layout pass does not record a scroll
      // position.
      this._SettingAutoScrollPosition = false;
      return flag;
    }

    public int LoadEndOfLastPathProcedure(
      Panel List,
      LgTask lgTask,
      PpRsData RsData,
      PpSyncMoveData SyncMoveData,
      RsPathProcedure PathBefore)
    {
      // Items from the prior path fill the panel from index 0. The return value is the index where
      // the first opened path starts.
      int ItemCount = 0;
      int num1 = -1;
      // Without a path before, nothing is added and 0 is returned.
      if (PathBefore != null)
      {
        // Plain Add throws if the path before is already in the table. That cannot happen here,
        // because RefreshItemList clears the table before this method is called.
        this._PathNamesOpenPaths.Add(PathBefore.Name, string.Empty);
        if (PathBefore.Instructions.Count > 0)
        {
          // The index of the prior path's last motion instruction, or -1 when it has none. In that
          // case only its action instructions are considered.
          int num2 = -1;
          for (int index = PathBefore.Instructions.Count - 1; index >= 0; --index)
          {
            if (new LgInstruction(PathBefore.Instructions[index]).IsPpMoveInstruction)
            {
              num2 = index;
              break;
            }
          }
          // Only the last motion instruction (num2) and action instructions get items; earlier
          // moves of the prior path are skipped. In case 64, a sync item counts only when it lies
          // after that last move; otherwise its slot is reused by the next item.
          for (int index = 0; index < PathBefore.Instructions.Count; ++index)
          {
            if (index == num2)
            {
              // Controls are reused by index and created only when the panel has too few.
              if (List.Controls.Count <= ItemCount)
                List.Controls.Add(new PathItem());
              PathItem control = (PathItem) List.Controls[ItemCount];
              // Remembered so that the first WaitSyncTask after it can hand over its sync data.
              num1 = ItemCount;
              control.Init(ItemCount, RsData, PathBefore, index, false, false, SyncMoveData);
              ++ItemCount;
              control.PriorPath = true;
              control.ItemClick += new PathItem.PathItemEventHandler(this.pathItem_ItemClick);
              control.CursorImageChanged += new PathItem.PathItemEventHandler(this.pathItem_ImageChanged);
              // Takes the state as it stands at this position in the prior path.
              control.ActiveMechUnits = this._activeMechUnitsList.LastActiveMechUnits;
            }
            else if (PathBefore.Instructions[index] is RsActionInstruction)
            {
              if (List.Controls.Count <= ItemCount)
                List.Controls.Add(new PathItem());
              PathItem control = (PathItem) List.Controls[ItemCount];
              // An action item keeps its slot only through an increment in the switch below. Any
              // other action type is overwritten by the next item.
              control.Init(ItemCount, RsData, PathBefore, index);
              control.PriorPath = true;
              switch (control.ItemType)
              {
                // A RecoveryPosSet item always keeps its slot.
                case (int)PathItem.eType.RecoveryPosSet:
                  ++ItemCount;
                  break;
                case (int)PathItem.eType.SyncMoveOff:
                  SyncMoveData = control.SyncMoveData;
                  if (index > num2)
                  {
                    ++ItemCount;
                    break;
                  }
                  break;
                case (int)PathItem.eType.SyncMoveOn:
                  // Updates the sync state but never keeps a slot in the prior-path tail.
                  SyncMoveData = control.SyncMoveData;
                  break;
                case (int)PathItem.eType.WaitSyncTask:
                  if (index > num2)
                  {
                    SyncMoveData = control.SyncMoveData;
                    ++ItemCount;
                    // The last motion item of the prior path (num1) takes the sync data of the
                    // first sync item after it, and then only once.
                    if (num1 != -1)
                    {
                      ((PathItem) List.Controls[num1]).UpdateSyncData(SyncMoveData);
                      num1 = -1;
                      break;
                    }
                    break;
                  }
                  break;
                case (int)PathItem.eType.ActUnit:
                  // A copy is changed so that items already holding the previous snapshot keep it.
                  PpActiveMechUnits copy = this._activeMechUnitsList.LastActiveMechUnits.Copy();
                  string lgArgValue1 = new LgActionInstruction((RsActionInstruction) PathBefore.Instructions[index]).GetArgumentValueByArgName("MechUnit");
                  if (lgArgValue1.Length > 0)
                  {
                    RsMechanicalUnit mechUnitByName = lgTask.GetMechUnitByName(lgArgValue1);
                    // A new snapshot is appended only when the named unit exists and is not
                    // already active. The item keeps its slot whenever the MechUnit argument is
                    // non-empty.
                    if (mechUnitByName != null && !copy.Contains(mechUnitByName.Name))
                    {
                      copy.Add(new PpActiveMechUnit(mechUnitByName.Name, mechUnitByName.DeactivationAllowed));
                      this._activeMechUnitsList.Add(copy);
                    }
                    ++ItemCount;
                    break;
                  }
                  break;
                case (int)PathItem.eType.DeactUnit:
                  // A snapshot is appended for any unit found, even when the unit was not in the
                  // set.
                  PpActiveMechUnits lastActiveMechUnits = this._activeMechUnitsList.LastActiveMechUnits.Copy();
                  string lgArgValue2 = new LgActionInstruction((RsActionInstruction) PathBefore.Instructions[index]).GetArgumentValueByArgName("MechUnit");
                  if (lgArgValue2.Length > 0)
                  {
                    RsMechanicalUnit mechUnitByName = lgTask.GetMechUnitByName(lgArgValue2);
                    if (mechUnitByName != null)
                    {
                      lastActiveMechUnits.Remove(mechUnitByName.Name);
                      this._activeMechUnitsList.Add(lastActiveMechUnits);
                    }
                    ++ItemCount;
                    break;
                  }
                  break;
              }
              // Set after the switch, so an activate or deactivate item shows the state that
              // includes its own change.
              control.ActiveMechUnits = this._activeMechUnitsList.LastActiveMechUnits;
            }
          }
        }
      }
      return ItemCount;
    }

    /// <summary>
    /// Removes leftover items after a reload so that only 0..ItemCount-1 stay. It goes backward so
    /// that disposing, which removes the control from the panel, does not shift the indices still
    /// to be visited.
    /// </summary>
    private static void RemoveUnusedPathItems(Panel List, int ItemCount)
    {
      // Nothing is removed when the panel already has ItemCount items or fewer.
      if (ItemCount >= List.Controls.Count)
        return;
      for (int index = List.Controls.Count - 1; index >= ItemCount; --index)
        ((PathItem) List.Controls[index]).Dispose();
    }

    private int LoadPathProcedure(
      Panel List,
      int ItemCount,
      RsTask Task,
      LgPath lgPth,
      PpSyncMoveData SyncMoveData)
    {
      // Several nodes can open the same path, so the name is added only once. Hashtable.Add throws
      // on a duplicate key.
      if (!this._PathNamesOpenPaths.Contains(lgPth.Path.Name))
        this._PathNamesOpenPaths.Add(lgPth.Path.Name, string.Empty);
      // Cleaned and verified before any instruction is read, so the items match the path as it
      // will be stored.
      lgPth.RemoveInvalidInstructions();
      lgPth.VerifyPath();
      RsPathProcedure path = lgPth.Path;
      // The divider takes slot ItemCount, so this path's first instruction item goes to
      // ItemCount+1.
      int num = this.AddPathDivider(List, ItemCount, path);
      if (path.Instructions.Count > 0)
      {
        // control1 is the last motion item, cleared once a sync item has updated it. pathItem1 is
        // the previous target item. pathItem2 is the current action item.
        PathItem control1 = null;
        PathItem pathItem1 = null;
        PathItem pathItem2 = null;
        for (int index = 0; index < path.Instructions.Count; ++index)
        {
          LgInstruction lgInstruction = new LgInstruction(path.Instructions[index]);
          if (lgInstruction.IsPpMoveInstruction)
          {
            // Incremented before the item is initialized, so each motion item gets its running
            // number within the current sync block.
            SyncMoveData.IncrementMotionItemIndex();
            RsMoveInstruction instruction = (RsMoveInstruction) path.Instructions[index];
            if (instruction.GetCirPointArgument() != null)
            {
              if (new LgMoveInstruction((RsMoveInstruction) path.Instructions[index]).CirclePointValid())
              {
                if (List.Controls.Count <= num)
                  List.Controls.Add(new PathItem());
                PathItem control = (PathItem) List.Controls[num];
                // The true fifth argument marks the circle-point item, while the sixth marks a via
                // item.
                control.Init(num, this._RsData, path, index, true, false, SyncMoveData);
                ++num;
                control.ActiveMechUnits = this._activeMechUnitsList.LastActiveMechUnits;
                control.ItemClick += new PathItem.PathItemEventHandler(this.pathItem_ItemClick);
                control.CursorImageChanged += new PathItem.PathItemEventHandler(this.pathItem_ImageChanged);
              }
              else
              {
                // An invalid circle point makes the instruction linear in place. It is read again
                // so that the item built below shows the converted instruction.
                lgPth.ConvertBadCircularToLinear(index);
                instruction = (RsMoveInstruction) path.Instructions[index];
              }
            }
            else if (instruction.GetViaPointArgument() != null)
            {
              LgMoveInstruction lgMoveInstruction = new LgMoveInstruction((RsMoveInstruction) path.Instructions[index]);
              // A via with a to point is checked for validity. A joint-position via is always
              // shown, and a via with neither gets no extra item.
              if (lgMoveInstruction.HasToPoint)
              {
                if (lgMoveInstruction.ViaPointValid())
                {
                  if (List.Controls.Count <= num)
                    List.Controls.Add(new PathItem());
                  PathItem control = (PathItem) List.Controls[num];
                  control.Init(num, this._RsData, path, index, false, true, SyncMoveData);
                  ++num;
                  control.ActiveMechUnits = this._activeMechUnitsList.LastActiveMechUnits;
                  control.ItemClick += new PathItem.PathItemEventHandler(this.pathItem_ItemClick);
                  control.CursorImageChanged += new PathItem.PathItemEventHandler(this.pathItem_ImageChanged);
                }
                else
                {
                  // The same repair as for circles: the via is converted to linear and the
                  // instruction is read again.
                  lgPth.ConvertBadViaToLinear(index);
                  instruction = (RsMoveInstruction) path.Instructions[index];
                }
              }
              else if (lgMoveInstruction.HasJointPos)
              {
                if (List.Controls.Count <= num)
                  List.Controls.Add(new PathItem());
                PathItem control = (PathItem) List.Controls[num];
                control.Init(num, this._RsData, path, index, false, true, SyncMoveData);
                ++num;
                control.ActiveMechUnits = this._activeMechUnitsList.LastActiveMechUnits;
                control.ItemClick += new PathItem.PathItemEventHandler(this.pathItem_ItemClick);
                control.CursorImageChanged += new PathItem.PathItemEventHandler(this.pathItem_ImageChanged);
              }
            }
            // Runs for every move instruction. A circle or via point that has already been added
            // gets its own item here, so a MoveC produces two consecutive items: the circle point,
            // then the to point.
            if (List.Controls.Count <= num)
              List.Controls.Add(new PathItem());
            control1 = (PathItem) List.Controls[num];
            control1.Init(num, this._RsData, path, index, false, false, SyncMoveData);
            ++num;
            control1.ActiveMechUnits = this._activeMechUnitsList.LastActiveMechUnits;
            control1.ItemClick += new PathItem.PathItemEventHandler(this.pathItem_ItemClick);
            control1.CursorImageChanged += new PathItem.PathItemEventHandler(this.pathItem_ImageChanged);
            // Links pairs of neighbouring targets: a depart (16) following a process end (128),
            // and an approach (8) in front of a process start (32). RelatedIndex is set on both
            // items. ReferenceTarget always points at the process target.
            if (pathItem1 != null && control1.ItemType == (int)PathItem.eType.Target)
            {
              // Only the item directly before is compared. Example: approach target at 12 and
              // process start at 13 end up with RelatedIndex 13 and 12.
              switch (control1.LgTarget.InstructionType)
              {
                case (int)LgTarget.e_InstructionType.Depart:
                  if (pathItem1.InstructionType == (int)LgTarget.e_InstructionType.ProcEnd)
                  {
                    pathItem1.RelatedIndex = control1.Index;
                    control1.LgTarget.ReferenceTarget = pathItem1.LgTarget.Target;
                    control1.RelatedIndex = pathItem1.Index;
                  }
                  break;
                case (int)LgTarget.e_InstructionType.ProcStart:
                  if (pathItem1.InstructionType == (int)LgTarget.e_InstructionType.Approach)
                  {
                    pathItem1.RelatedIndex = control1.Index;
                    pathItem1.LgTarget.ReferenceTarget = control1.LgTarget.Target;
                    control1.RelatedIndex = pathItem1.Index;
                  }
                  break;
              }
            }
            // Action items do not change pathItem1, so an action between an approach and its
            // process start does not stop them being linked.
            if (control1.ItemType == (int)PathItem.eType.Target)
              pathItem1 = control1;
            else
              pathItem1 = null;
            // Clearing the previous action item on every move means action items only take their
            // process-section flag from the target just before them.
            pathItem2 = null;
          }
          else if (path.Instructions[index] is RsActionInstruction)
          {
            if (List.Controls.Count <= num)
              List.Controls.Add(new PathItem());
            pathItem2 = (PathItem) List.Controls[num];
            pathItem2.Init(num, this._RsData, path, index);
            ++num;
            // An action after a process end (128) is not counted as part of the process section.
            if (pathItem1 != null && pathItem1.InstructionType != (int)LgTarget.e_InstructionType.ProcEnd)
              pathItem2.IsProcessSection = pathItem1.IsProcessSection;
            switch (pathItem2.ItemType)
            {
              case (int)PathItem.eType.SyncMoveOff:
                // SyncMoveOff only updates the state. Unlike SyncMoveOn and WaitSyncTask, it does
                // not hand data to the last motion item.
                SyncMoveData = pathItem2.SyncMoveData;
                break;
              case (int)PathItem.eType.SyncMoveOn:
                SyncMoveData = pathItem2.SyncMoveData;
                // When sync data starts or stops after a motion item that has none of its own,
                // that item takes it. control1 is then cleared so later sync items do not
                // overwrite it again.
                if (control1 != null)
                {
                  if (!control1.SyncMoveData.SyncMoveOn)
                    control1.UpdateSyncData(SyncMoveData);
                  control1 = null;
                  break;
                }
                break;
              case (int)PathItem.eType.WaitSyncTask:
                SyncMoveData = pathItem2.SyncMoveData;
                if (control1 != null)
                {
                  if (!control1.SyncMoveData.SyncMoveOn)
                    control1.UpdateSyncData(SyncMoveData);
                  control1 = null;
                  break;
                }
                break;
              case (int)PathItem.eType.ActUnit:
                PpActiveMechUnits copy = this._activeMechUnitsList.LastActiveMechUnits.Copy();
                string lgArgValue1 = new LgActionInstruction((RsActionInstruction) path.Instructions[index]).GetArgumentValueByArgName("MechUnit");
                if (lgArgValue1.Length > 0)
                {
                  // The task wrapper is built from the RsTask passed in, which RefreshItemList
                  // takes from the same controller and task indices.
                  LgTask lgTask = new LgTask(Task);
                  RsMechanicalUnit mechUnitByName = lgTask.GetMechUnitByName(lgArgValue1);
                  // An already active unit adds no snapshot.
                  if (mechUnitByName != null && !copy.Contains(mechUnitByName.Name))
                  {
                    copy.Add(new PpActiveMechUnit(mechUnitByName.Name, mechUnitByName.DeactivationAllowed));
                    this._activeMechUnitsList.Add(copy);
                    break;
                  }
                  break;
                }
                break;
              case (int)PathItem.eType.DeactUnit:
                PpActiveMechUnits lastActiveMechUnits = this._activeMechUnitsList.LastActiveMechUnits.Copy();
                string lgArgValue2 = new LgActionInstruction((RsActionInstruction) path.Instructions[index]).GetArgumentValueByArgName("MechUnit");
                if (lgArgValue2.Length > 0)
                {
                  LgTask lgTask = new LgTask(Task);
                  RsMechanicalUnit mechUnitByName = lgTask.GetMechUnitByName(lgArgValue2);
                  if (mechUnitByName != null)
                  {
                    lastActiveMechUnits.Remove(mechUnitByName.Name);
                    // Appended for any unit found, even if it was not in the set.
                    this._activeMechUnitsList.Add(lastActiveMechUnits);
                    break;
                  }
                  break;
                }
                break;
            }
            // Set after the switch, so the item includes its own activation change.
            pathItem2.ActiveMechUnits = this._activeMechUnitsList.LastActiveMechUnits;
            pathItem2.ItemClick += new PathItem.PathItemEventHandler(this.pathItem_ItemClick);
          }
        }
      }
      // Sets the mech-unit state on the divider at ItemCount, which is where this path's items
      // start. It runs after the loop, so the divider ends up with the state left by this path's
      // last activate or deactivate instruction.
      if (this._activeMechUnitsList.Count > 0)
        ((PathItem) List.Controls[ItemCount]).ActiveMechUnits = this._activeMechUnitsList.LastActiveMechUnits;
      return num;
    }

    private int AddPathDivider(Panel List, int ItemCount, RsPathProcedure Path)
    {
      int index = ItemCount;
      if (List.Controls.Count <= index)
        List.Controls.Add(new PathItem());
      PathItem control = (PathItem) List.Controls[index];
      if (this._activeMechUnitsList.Count > 0)
        control.ActiveMechUnits = this._activeMechUnitsList.LastActiveMechUnits;
      // The mech-unit state is set before Init. No CursorImageChanged handler is attached, so
      // dividers do not report pointer or cursor changes.
      control.Init(index, this._RsData, Path);
      ++index;
      control.ItemClick += new PathItem.PathItemEventHandler(this.pathItem_ItemClick);
      return index;
    }

    public bool TempEntryPointSet
    {
      get
      {
        LgTask lgTask = new LgTask(this.RsData);
        // The task's entry point is compared with the fixed routine name PpTempSim.
        return lgTask.Task != null && lgTask.Task.EntryPoint == "PpTempSim";
      }
    }

    public bool HasOpenNodes => this._PathNodeList.Count > 0;

    public bool PathIsOpen(string PathName)
    {
      // Keys include the path before, so its name counts as open.
      if (this._PathNamesOpenPaths.Count > 0)
        return this._PathNamesOpenPaths.ContainsKey(PathName);
      return false;
    }

    public bool OpenPathsValid
    {
      get
      {
        try
        {
          // Invalid when the view was never filled or was cleared.
          if (this._selectedBrowserNode == null)
            return false;
          // A part cycle procedure or an open path that no longer has a parent makes the view
          // invalid. Any exception also counts as invalid.
          if (((NodeBase) this._selectedBrowserNode.Tag).NodeType == NodeBase.ENodeType.PartCycle && ((ABB.Robotics.RobotStudio.ProjectObject) ((NodePartCycle) this._selectedBrowserNode.Tag).LgPartCycleProc.Path).Parent == null)
            return false;
          if (this._PathNodeList.Count > 0)
          {
            for (int index = 0; index < this._PathNodeList.Count; ++index)
            {
              if (((ABB.Robotics.RobotStudio.ProjectObject) ((NodePath) ((TreeNode) this._PathNodeList[index]).Tag).LgPath.Path).Parent == null)
                return false;
            }
          }
          return true;
        }
        catch
        {
          return false;
        }
      }
    }

    public string TaskName
    {
      get => this.vlTaskName.Text;
      set => this.vlTaskName.Text = value;
    }

    public bool IsActive
    {
      get => this._IsActive;
      set
      {
        // Assigning the current value does nothing. A change repaints the panel and sets IsActive
        // on every item.
        if (this._IsActive == value)
          return;
        this._IsActive = value;
        if (this._IsActive)
          this.SetItemListActive();
        else
          this.SetItemListNotActive();
      }
    }

    /// <summary>
    /// 56 or 70, depending on whether the horizontal scrollbar is needed.
    /// </summary>
    public int ControlSize => this._SizeLast;

    /// <summary>
    /// The first target is marked 32 (process start), the middle ones 64, and the last one 128
    /// (process end). A single target therefore ends up as 128. Reference frames are then
    /// recomputed over the whole range.
    /// </summary>
    public void ConvertSelectionToProcess()
    {
      PathItem pathItem1 = null;
      int instructionType = 32;
      // Non-target items in the span are skipped. Example: targets at 4, 6 and 7 become 32, 64 and
      // then 128.
      for (int selectedIndexMin = this.SelectedIndexMin; selectedIndexMin <= this.SelectedIndexMax; ++selectedIndexMin)
      {
        PathItem control = (PathItem) this.pnItemList.Controls[selectedIndexMin];
        if (control.HasTarget)
        {
          // Each target's reference matrix is first set from its own inverse, before LgPathMath
          // computes the section frames.
          control.LgTarget.SetRefMatrixInvertOfTarget();
          control.LgTarget.InstructionType = instructionType;
          instructionType = 64;
          pathItem1 = control;
        }
      }
      if (pathItem1 != null)
        pathItem1.LgTarget.InstructionType = 128;
      LgPathMath lgPathMath = new LgPathMath(this.pnItemList, this.SelectedIndexMin, this.SelectedIndexMax);
      lgPathMath.UpdatePathCoordinateSystem();
      // Frames are applied with false as the second argument here, while the edit paths below pass
      // true.
      for (int index = 0; index < lgPathMath.RefFrameDatas.Count; ++index)
      {
        RefFrameData refFrameData = (RefFrameData) lgPathMath.RefFrameDatas[index];
        ((PathItem) this.pnItemList.Controls[refFrameData.PathItemIndex]).LgTarget.RefMatrixSet(refFrameData.RefMatrix, false);
      }
    }

    /// <summary>
    /// After a process target changes, recomputes the frames of its section. Approach and depart
    /// points linked to changed items, or to the item itself, are moved to match.
    /// </summary>
    public void UpdatePathCoordinateSystem(int ItemIndex)
    {
      if (ItemIndex >= 0 && ItemIndex < this.pnItemList.Controls.Count)
      {
        PathItem control = (PathItem) this.pnItemList.Controls[ItemIndex];
        // Only targets inside a process section have section frames. Anything else is left
        // unchanged.
        if (control.IsMotionInst && control.HasTarget && control.LgTarget.IsProcessSection)
        {
          LgPathMath lgPathMath = new LgPathMath(this.pnItemList, ItemIndex);
          lgPathMath.UpdatePathCoordinateSystem();
          for (int index = 0; index < lgPathMath.RefFrameDatas.Count; ++index)
          {
            RefFrameData refFrameData = (RefFrameData) lgPathMath.RefFrameDatas[index];
            PathItem pathItem = (PathItem) this.pnItemList.Controls[refFrameData.PathItemIndex];
            if (refFrameData.Modified)
            {
              pathItem.LgTarget.RefMatrixSet(refFrameData.RefMatrix, true);
              if (refFrameData.InstructionType == (int)LgTarget.e_InstructionType.ProcStart)
                this.UpdateApproachPointIfPresent(refFrameData.PathItemIndex);
              if (refFrameData.InstructionType == (int)LgTarget.e_InstructionType.ProcEnd)
                this.UpdateDepartPointIfPresent(refFrameData.PathItemIndex);
            }
            else if (refFrameData.PathItemIndex == ItemIndex)
            {
              if (refFrameData.InstructionType == (int)LgTarget.e_InstructionType.ProcStart)
                this.UpdateApproachPointIfPresent(refFrameData.PathItemIndex);
              if (refFrameData.InstructionType == (int)LgTarget.e_InstructionType.ProcEnd)
                this.UpdateDepartPointIfPresent(refFrameData.PathItemIndex);
            }
          }
        }
      }
    }

    public void AdjustViaPoint(int ItemIndexToPoint)
    {
      if (ItemIndexToPoint < 0 || ItemIndexToPoint >= this.pnItemList.Controls.Count)
        return;
      // Applies only to a search target that is not itself a via point, and whose previous item is
      // a via target.
      PathItem control = (PathItem) this.pnItemList.Controls[ItemIndexToPoint];
      if (!control.HasTarget || control.InstructionType != (int)LgTarget.e_InstructionType.Search || control.IsViaTarget)
        return;
      PathItem pathItemByIndex = this.GetPathItemByIndex(ItemIndexToPoint - 1);
      if (pathItemByIndex == null || !pathItemByIndex.HasTarget || !pathItemByIndex.IsViaTarget)
        return;
      // SearchType 0 copies the to point but keeps the via point's x offset. Any other search type
      // copies only the AngleXYS angles onto the via point.
      LgTargetMath lgTargetMath1 = new LgTargetMath(control.LgTarget.Target);
      if (control.LgTarget.SearchType == 0)
      {
        LgTargetMath lgTargetMath2 = lgTargetMath1.Copy();
        lgTargetMath2.SetOffset(new ABB.Robotics.Math.Vector3(pathItemByIndex.LgTarget.Offset.x, lgTargetMath1.Offset.y, lgTargetMath1.Offset.z), false);
        pathItemByIndex.LgTarget.SetTargetMatrix(lgTargetMath2);
      }
      else
      {
        pathItemByIndex.LgTarget.SetAngleXYS(lgTargetMath1.AngleXYS);
      }
    }

    public void AdjustCirclePoint(int ItemIndex)
    {
      // Only items with motion type 2 have a circle point to adjust.
      if (ItemIndex < 0 || ItemIndex >= this.pnItemList.Controls.Count || ((PathItem) this.pnItemList.Controls[ItemIndex]).MotionType != 2)
        return;
      LgPathMath lgPathMath = new LgPathMath(this.pnItemList, ItemIndex);
      lgPathMath.UpdateSelectedViaPoint();
      for (int index = 0; index < lgPathMath.RefFrameDatas.Count; ++index)
      {
        RefFrameData refFrameData = (RefFrameData) lgPathMath.RefFrameDatas[index];
        if (refFrameData.Modified)
        {
          ((PathItem) this.pnItemList.Controls[refFrameData.PathItemIndex]).LgTarget.RefMatrixSet(refFrameData.RefMatrix, true);
          if (refFrameData.InstructionType == (int)LgTarget.e_InstructionType.ProcStart)
            this.UpdateApproachPointIfPresent(refFrameData.PathItemIndex);
          if (refFrameData.InstructionType == (int)LgTarget.e_InstructionType.ProcEnd)
            this.UpdateDepartPointIfPresent(refFrameData.PathItemIndex);
        }
      }
    }

    public void UpdateApproachOrDepartPoint(int ItemIndex)
    {
      // Each helper returns early unless the item has its own instruction type, so at most one of
      // them does any work.
      this.UpdateApproachPointIfPresent(ItemIndex);
      this.UpdateDepartPointIfPresent(ItemIndex);
    }

    public void SetRangeSelection(int firstIndex, int lastIndex)
    {
      // Activation comes first because SelectedRange measures from ActivePathItem. The setter may
      // move firstIndex forward to a motion item.
      this.ActiveIndex = firstIndex;
      this.SelectedRange(lastIndex);
    }

    public void ActivateSpecifedItem(int activeIndex)
    {
      // Changes the active item only within the current selection. It does nothing when the index
      // is not selected or is already active.
      if (this.pnItemList.Controls.Count == 0 || this.SelectedItems.Count == 0 || (!this.SelectedItems.Contains(activeIndex) || this.ActiveIndex == activeIndex))
        return;
      PathItem control = (PathItem) this.pnItemList.Controls[activeIndex];
      // The rest of the selection stays marked. Only the previous active item loses Selected.
      control.Selected = true;
      if (this.ActivePathItem != null && control.Selected)
      {
        if (this.ActivePathItem.Index != control.Index)
          this.ActivePathItem.Selected = false;
        this.ActivePathItem = control;
      }
      else if (control.Selected)
        this.ActivePathItem = control;
      else
        this.ActivePathItem = null;
      if (this.ActivePathItem != null)
      {
        this.pvSetAutoScrollPosition(this.ActivePathItem);
        // TargetSelected handlers see an empty selection while they run, and the multi-selection
        // is restored afterwards.
        ArrayList clone = this.SelectedItems.Clone() as ArrayList;
        this.SelectedItems.Clear();
        EventArgs e = new EventArgs();
        if (this.TargetSelected != null)
          this.TargetSelected(this, e);
        this.SelectedItems = clone;
      }
      else
        this.SelectedItems.Clear();
    }

    public void AppendRangeSelection(int firstIndex, int lastIndex)
    {
      if (firstIndex < 0 || firstIndex > lastIndex)
        return;
      // A new selection starts when nothing is active or the range begins before the active item.
      // Otherwise the range is added to the existing one.
      if (this.ActiveIndex == -1 || this.ActiveIndex > firstIndex)
      {
        this.ActiveIndex = firstIndex;
        // Removes the entry pvActivateItem just added, so the list then holds only the range, with
        // the active item both Selected and Marked.
        this.SelectedItems.Clear();
      }
      for (int index = firstIndex; index <= lastIndex; ++index)
      {
        // Already listed indices are skipped, so repeated appends add no duplicates.
        if (!this.SelectedItems.Contains(index))
        {
          ((PathItem) this.pnItemList.Controls[index]).Marked = true;
          this.SelectedItems.Add(index);
        }
      }
      this._selectedIndexMin = -1;
      this._selectedIndexMax = -1;
    }

    public void ClearAllSelection()
    {
      // Removes the marks but leaves ActivePathItem Selected.
      for (int index = 0; index < this.SelectedItems.Count; ++index)
        ((PathItem) this.pnItemList.Controls[(int) this.SelectedItems[index]]).Marked = false;
      this.SelectedItems.Clear();
      this._selectedIndexMin = -1;
      this._selectedIndexMax = -1;
    }

    public void SetEditPathProcessSectionMode(bool bEnable, TreeNode pathProcessNode)
    {
      this._isEditProcessSection = bEnable;
      // The node is dropped when the mode is turned off, so FillItemList then uses its own
      // argument again.
      this._pathProcessNode = bEnable ? pathProcessNode : null;
    }

    public void UpdateBrowseTree()
    {
      if (this._PathNodeList.Count == 0)
        return;
      if (MainClass.BrowserToolWindow == null)
        return;
      PpBrowser controlled = MainClass.BrowserToolWindow.Control as PpBrowser;
      if (controlled == null)
        return;
      for (int index = 0; index < this._PathNodeList.Count; ++index)
      {
        System.Windows.Forms.TreeNode Node = (TreeNode) this._PathNodeList[index];
        // Each open node is refreshed in the browser. Nothing happens when the browser window is
        // missing or is not a PpBrowser.
        controlled.UpdateProcessPathNode(Node);
      }
    }

    private void UpdateApproachPointIfPresent(int ItemIndex)
    {
      if (((PathItem) this.pnItemList.Controls[ItemIndex]).InstructionType != (int)LgTarget.e_InstructionType.ProcStart)
        return;
      // The approach is the nearest earlier target in the same path, skipping circle points. It is
      // moved only if it really is an approach.
      PathItem priorMotionPathItemByIndex = this.GetPriorMotionPathItemByIndex(ItemIndex, true, true, true);
      if (priorMotionPathItemByIndex == null || priorMotionPathItemByIndex.LgTarget.InstructionType != (int)LgTarget.e_InstructionType.Approach)
        return;
      priorMotionPathItemByIndex.LgTarget.SetAppDepPoint(true);
    }

    private void UpdateDepartPointIfPresent(int ItemIndex)
    {
      if (((PathItem) this.pnItemList.Controls[ItemIndex]).InstructionType != (int)LgTarget.e_InstructionType.ProcEnd)
        return;
      // The depart is the next target after the process end. It is moved only if it really is a
      // depart.
      PathItem nextMotionPathItemByIndex = this.GetNextMotionPathItemByIndex(ItemIndex, true);
      if (nextMotionPathItemByIndex == null || nextMotionPathItemByIndex.LgTarget.InstructionType != (int)LgTarget.e_InstructionType.Depart)
        return;
      nextMotionPathItemByIndex.LgTarget.SetAppDepPoint(true);
    }

    public void SetControlsSizeAndLocation(int ControlLength)
    {
      // The 16-pixel task label sits at the left and the panel fills the rest of the width.
      this.Width = ControlLength;
      this.vlTaskName.Location = new Point(0, 0);
      this.vlTaskName.Size = new Size(16, this._SizeLast);
      this.vlTaskName.DisplayNormal = false;
      this.pnItemList.Size = new Size(this.Width - this.vlTaskName.Width, this._SizeLast);
      this.pnItemList.Location = new Point(this.vlTaskName.Width, 0);
      int itemListHeight = this.SetItemListHeight(this.pnItemList);
      // Example: with the scrollbar showing at height 56, the client height drops below 53, so
      // everything grows to 70.
      if (itemListHeight == this._SizeLast)
        return;
      this._SizeLast = itemListHeight;
      this.vlTaskName.Height = this._SizeLast;
      this.pnItemList.Height = this._SizeLast;
      this.Height = this._SizeLast;
    }

    /// <summary>
    /// Switches between 56 and 70. A client height below 53 means the horizontal scrollbar takes up
    /// room, so the control grows to 70.
    /// </summary>
    private int SetItemListHeight(Panel ItemList)
    {
      // Between 53 and 56 the current height is kept, which prevents switching back and forth at
      // the boundary.
      if (ItemList.ClientRectangle.Height < 53)
        return 70;
      return ItemList.ClientRectangle.Height > 56 ? 56 : this._SizeLast;
    }

    private int SetItemListWidth(Panel ItemList)
    {
      if (ItemList.ClientRectangle.Width < 53)
        return 70;
      return ItemList.ClientRectangle.Width > 56 ? 56 : this._SizeLast;
    }

    private void PositionPathItems()
    {
      // Each item's internal controls are laid out first, because the item's width is then used to
      // place it.
      for (int index = 0; index < this.pnItemList.Controls.Count; ++index)
      {
        PathItem control = (PathItem) this.pnItemList.Controls[index];
        control.PositionControls();
        // Assumes equal item widths. Example: with 56-pixel items, item 3 goes to x 168.
        control.Location = new Point(control.Width * index, 0);
      }
    }

    /// <summary>
    /// Selecting the hidden TreeView gives it focus, so arrow keys go to its KeyDown handler.
    /// </summary>
    private void ActivateKeyBoardEvents() => this.m_KeyEventControl.Select();

    private void m_KeyEventControl_KeyDown(object sender, KeyEventArgs e)
    {
      // Reset before any key, even one that is ignored.
      this._selectedIndexMin = -1;
      this._selectedIndexMax = -1;
      if (this.SelectedItems.Count <= 0)
        return;
      switch (e.KeyCode)
      {
        // Left and Right step to the neighbouring motion item, while Up and Down jump between
        // sections.
        case Keys.Left:
          this.pvItemIndexDecrement(false);
          break;
        case Keys.Up:
          this.pvItemIndexDecrement(true);
          break;
        case Keys.Right:
          this.pvItemIndexIncrement(false);
          break;
        case Keys.Down:
          this.pvItemIndexIncrement(true);
          break;
      }
    }

    /// <summary>
    /// Arrow navigation moves between motion items only. Down jumps to the next process start or
    /// end that is not a circle point. With Shift, it continues from the last selected entry and
    /// extends the range.
    /// </summary>
    private void pvItemIndexIncrement(bool Section)
    {
      int index = this.ActivePathItem.Index;
      // With Shift held, the step starts from the last entry in SelectedItems rather than from the
      // active item.
      if ((ModifierKeys & Keys.Shift) != Keys.None)
        index = (int) this.SelectedItems[this.SelectedItems.Count - 1];
      int num = index;
      for (int Index = index + 1; Index < this.pnItemList.Controls.Count; ++Index)
      {
        PathItem control = (PathItem) this.pnItemList.Controls[Index];
        if (control.IsMotionInst)
        {
          num = Index;
          // Down stops at a process start or end that is not a circle point. When there is none,
          // it ends on the last motion item.
          if (!Section || (control.InstructionType == (int)LgTarget.e_InstructionType.ProcStart || control.InstructionType == (int)LgTarget.e_InstructionType.ProcEnd) && !control.IsCircTarget)
            break;
        }
      }
      // No motion item further on means nothing changes.
      if (num == index)
        return;
      if ((ModifierKeys & Keys.Shift) != Keys.None)
      {
        this.SelectedRange(num);
      }
      else
      {
        EventArgs e = new EventArgs();
        if (this.ItemClick != null)
          this.ItemClick(this, e);
        this.pvActivateItem(num, true, false);
      }
    }

    /// <summary>
    /// Up stops only at process starts (32). When there are none, it walks on to the first motion
    /// item.
    /// </summary>
    private void pvItemIndexDecrement(bool Section)
    {
      // The Shift start point works as for Right and Down: the last SelectedItems entry.
      int index = this.ActivePathItem.Index;
      if ((ModifierKeys & Keys.Shift) != Keys.None)
        index = (int) this.SelectedItems[this.SelectedItems.Count - 1];
      int num = index;
      for (int x = index - 1; x >= 0; --x)
      {
        PathItem control = (PathItem) this.pnItemList.Controls[x];
        if (control.IsMotionInst)
        {
          num = x;
          // Up does not check for circle points, unlike Down.
          if (!Section || control.InstructionType == (int)LgTarget.e_InstructionType.ProcStart)
            break;
        }
      }
      if (num == index)
        return;
      if ((ModifierKeys & Keys.Shift) != Keys.None)
      {
        this.SelectedRange(num);
      }
      else
      {
        EventArgs e = new EventArgs();
        if (this.ItemClick != null)
          this.ItemClick(this, e);
        this.pvActivateItem(num, true, false);
      }
    }

    private void pathItem_ItemClick(object r, PathItemEventData e)
    {
      EventArgs e1 = new EventArgs();
      if (this.AnyClick != null)
        this.AnyClick(this, e1);
      this._selectedIndexMin = -1;
      this._selectedIndexMax = -1;
      // Action numbers follow e_ItemClickAction. Action 5 has no case and does nothing.
      switch (e.Action)
      {
        case 0:
          EventArgs e2 = new EventArgs();
          if (this.SetViewActive != null)
          {
            this.SetViewActive(this, e2);
            break;
          }
          break;
        case 1:
        case 2:
          EventArgs e3 = new EventArgs();
          if (this.ItemClick != null)
            this.ItemClick(this, e3);
          // Click actions activate the exact item clicked, without moving on to a motion item.
          this.pvActivateItem(e.Index, false, false);
          break;
        case 3:
          ((PathItem) this.pnItemList.Controls[e.Index]).Marked = true;
          this.SelectedItems.Add(e.Index);
          EventArgs e4 = new EventArgs();
          if (this.UpdateToolbar != null)
          {
            this.UpdateToolbar(this, e4);
            break;
          }
          break;
        case 4:
          this.SelectedRange(e.Index);
          EventArgs e5 = new EventArgs();
          if (this.UpdateToolbar != null)
          {
            this.UpdateToolbar(this, e5);
            break;
          }
          break;
        case 6:
        case 7:
        case 8:
          // A new event object is built from the item's data before it is forwarded.
          PathItemEventData e6 = new PathItemEventData(e.Index, e.ItemType, e.Action, e.MousePosition);
          if (this.ShowMenu != null)
          {
            this.ShowMenu(this, e6);
            break;
          }
          break;
        case 9:
          // A double click on an item that is not active activates it first, so ItemDoubleClick
          // handlers see it as active.
          if (this.ActiveIndex != e.Index)
          {
            EventArgs e7 = new EventArgs();
            if (this.ItemClick != null)
              this.ItemClick(this, e7);
            this.pvActivateItem(e.Index, false, false);
          }
          EventArgs e8 = new EventArgs();
          if (this.ItemDoubleClick != null)
          {
            this.ItemDoubleClick(this, e8);
            break;
          }
          break;
      }
      // Focus moves back to the key sink after every click.
      this.ActivateKeyBoardEvents();
    }

    private void pathItem_ImageChanged(object r, PathItemEventData e)
    {
      PathItem pathItem = (PathItem) r;
      int action = e.Action;
      switch (action)
      {
        case 9:
          // Any other item showing the pointer is switched off, so only one pointer remains.
          if (this.m_PointerItem != null && this.m_PointerItem.Index != pathItem.Index)
            this.m_PointerItem.ShowProgPointer = false;
          if (pathItem.ShowProgPointer)
          {
            this.m_PointerItem = pathItem;
            this.pvSetAutoScrollPosition(this.m_PointerItem);
            break;
          }
          this.m_PointerItem = null;
          break;
        case 10:
          // The cursor is handled the same way, without scrolling to it.
          if (this.m_CursorItem != null && this.m_CursorItem.Index != pathItem.Index)
            this.m_CursorItem.ShowCursor = false;
          if (pathItem.ShowCursor)
          {
            this.m_CursorItem = pathItem;
            break;
          }
          this.m_CursorItem = null;
          break;
      }
    }

    private void Form_Click(object sender, EventArgs e)
    {
      // MouseDown fires before Click, so the flag already tells whether this click came from the
      // right button. Right clicks neither activate nor reactivate the view.
      if (!this._IsActive && !PathView.MouseButtenRightPressed)
      {
        EventArgs e1 = new EventArgs();
        if (this.SetViewActive != null)
          this.SetViewActive(this, e1);
      }
      else if (this._IsActive && !PathView.MouseButtenRightPressed)
      {
        EventArgs e2 = new EventArgs();
        if (this.ReActivateView != null)
          this.ReActivateView(this, e2);
      }
      this.ActivateKeyBoardEvents();
    }

    private void ItemList_MouseHover(object sender, EventArgs e)
    {
      if (!this._IsActive)
        return;
      MainClass.OutputLog(LogMessageSeverity.Information, nameof (ItemList_MouseHover), "");
    }

    private void Form_MouseDown(object sender, MouseEventArgs e)
    {
      // Stored in a static on PathView, so every view sees the last button pressed in any of them.
      if (e.Button == MouseButtons.Right)
        PathView.MouseButtenRightPressed = true;
      else
        PathView.MouseButtenRightPressed = false;
    }

    private void Form_MouseUp(object sender, MouseEventArgs e)
    {
      // ActiveIndex is -1 here when no item is active.
      if (e.Button != MouseButtons.Right)
        return;
      // A right click on the background sends ShowMenu with action 8 for the active item.
      PathItemEventData e1 = new PathItemEventData(this.ActiveIndex, 0, 8, new Point(e.X, e.Y));
      if (this.ShowMenu != null)
        this.ShowMenu(this, e1);
    }

    /// <summary>
    /// Clamps the index to the list. When FindFirstPathDivider is set and the index is 0, it jumps
    /// to the first divider (ItemType 4), skipping the prior-path items. ActivateMotionItemOnly
    /// moves forward to the next motion item; if there is none, the last control checked is used.
    /// </summary>
    private void pvActivateItem(int ItemIndex, bool ActivateMotionItemOnly, bool FindFirstPathDivider)
    {
      this._selectedIndexMin = -1;
      this._selectedIndexMax = -1;
      // An empty list leaves the active item and selection unchanged.
      if (this.pnItemList.Controls.Count == 0)
        return;
      // Marks from an earlier range are removed before the new single selection is set.
      if (this.SelectedItems.Count > 1)
      {
        for (int index = 0; index < this.SelectedItems.Count; ++index)
          ((PathItem) this.pnItemList.Controls[(int) this.SelectedItems[index]]).Marked = false;
      }
      if (ItemIndex < 0)
        ItemIndex = 0;
      if (ItemIndex >= this.pnItemList.Controls.Count)
        ItemIndex = this.pnItemList.Controls.Count - 1;
      PathItem control = (PathItem) this.pnItemList.Controls[ItemIndex];
      // Only index 0 triggers the jump to the divider, so the prior-path tail is never the default
      // activation.
      if (FindFirstPathDivider && ItemIndex == 0)
      {
        for (int index = ItemIndex; index < this.pnItemList.Controls.Count; ++index)
        {
          control = (PathItem) this.pnItemList.Controls[index];
          if (control.ItemType == (int)PathItem.eType.PathDivider)
            break;
        }
      }
      if (ActivateMotionItemOnly && !control.IsMotionInst)
      {
        for (int index = control.Index; index < this.pnItemList.Controls.Count; ++index)
        {
          control = (PathItem) this.pnItemList.Controls[index];
          if (control.IsMotionInst)
            break;
        }
      }
      control.Selected = true;
      // Selected was set just above, so this deselects the previous active item unless it is the
      // same one.
      if (this.ActivePathItem != null && control.Selected)
      {
        if (this.ActivePathItem.Index != control.Index)
          this.ActivePathItem.Selected = false;
        this.ActivePathItem = control;
      }
      else if (control.Selected)
        this.ActivePathItem = control;
      else
        this.ActivePathItem = null;
      if (this.ActivePathItem != null)
      {
        this.pvSetAutoScrollPosition(this.ActivePathItem);
        // The selection is reduced to exactly the active index before TargetSelected is raised.
        this.SelectedItems.Clear();
        this.SelectedItems.Add((object) this.ActivePathItem.Index);
        EventArgs e = new EventArgs();
        if (this.TargetSelected == null)
          return;
        this.TargetSelected(this, e);
      }
      else
        this.SelectedItems.Clear();
    }

    /// <summary>
    /// Scrolls only when the item is outside the viewport. It scrolls up to half a viewport past
    /// it, with a cap of 8 items; for example, a 560 px panel with 56 px items gives 5. The
    /// recorded position is refreshed in every case so ItemList_Paint does not undo the scroll.
    /// </summary>
    private void pvSetAutoScrollPosition(PathItem Item)
    {
      if (Item == null)
        return;
      try
      {
        this._SettingAutoScrollPosition = true;
        // A child's Location in a scrolled panel is relative to the visible area. Past the width
        // minus one item means off the right edge, and negative means off the left edge.
        if (Item.Location.X > this.pnItemList.ClientSize.Width - Item.Width)
        {
          int num1 = this.pnItemList.ClientSize.Width / 2 / Item.Width;
          if (num1 > 8)
            num1 = 8;
          // Scrolls a later item into view so the target lands inside the viewport, clamped to the
          // last item.
          int index = Item.Index + num1;
          if (index >= this.pnItemList.Controls.Count)
            index = this.pnItemList.Controls.Count - 1;
          this.pnItemList.ScrollControlIntoView(this.pnItemList.Controls[index]);
          // ScrollControlIntoView may stop short of the end for the last item, so the scrollbar is
          // forced to its maximum.
          if (Item.Index == this.pnItemList.Controls.Count - 1)
            this.pnItemList.HorizontalScroll.Value = this.pnItemList.HorizontalScroll.Maximum;
        }
        else
        {
          if (Item.Location.X >= 0)
            return;
          int num2 = this.pnItemList.ClientSize.Width / 2 / Item.Width;
          if (num2 > 8)
            num2 = 8;
          // Scrolls an earlier item into view so the target appears some slots from the left edge.
          // Example: 5 slots back from item 12 gives 7.
          int index = Item.Index - num2;
          if (index < 0)
            index = 0;
          this.pnItemList.ScrollControlIntoView(this.pnItemList.Controls[index]);
        }
      }
      catch
      {
        // A failed scroll is only logged. The finally block still records the resulting position.
        MainClass.OutputLog(LogMessageSeverity.Information, "pvSetAutoScrollPosition", "Failed");
      }
      finally
      {
        this._LastAutoScrollPosition = this.pnItemList.AutoScrollPosition;
        this._SettingAutoScrollPosition = false;
      }
    }

    private bool IsVisible(int ItemIndex)
    {
      PathItem control = (PathItem) this.pnItemList.Controls[ItemIndex];
      return control.Location.X + control.Width < this.pnItemList.DisplayRectangle.Width;
    }

    /// <summary>
    /// Index 0 is skipped when unmarking because it holds the active item, which stays Selected
    /// rather than Marked. The active index is added to SelectedItems twice when the range goes
    /// forward.
    /// </summary>
    private void SelectedRange(int Index)
    {
      // Existing marks are removed before the new range is built.
      for (int index = 1; index < this.SelectedItems.Count; ++index)
        ((PathItem) this.pnItemList.Controls[(int) this.SelectedItems[index]]).Marked = false;
      this.SelectedItems.Clear();
      this.SelectedItems.Add((object) this.ActivePathItem.Index);
      if (Index > this.ActivePathItem.Index)
      {
        for (int index = this.ActivePathItem.Index; index <= Index; ++index)
        {
          ((PathItem) this.pnItemList.Controls[index]).Marked = true;
          this.SelectedItems.Add(index);
        }
      }
      else if (Index < this.ActivePathItem.Index)
      {
        // Example: active 5 and Index 2 give entries 5, 4, 3, 2, with 4, 3 and 2 marked.
        for (int index = this.ActivePathItem.Index - 1; index >= Index; --index)
        {
          ((PathItem) this.pnItemList.Controls[index]).Marked = true;
          this.SelectedItems.Add(index);
        }
      }
      this._selectedIndexMin = -1;
      this._selectedIndexMax = -1;
      if (this.UpdateToolbar == null)
        return;
      this.UpdateToolbar(this, new EventArgs());
    }

    private void SetItemListActive()
    {
      // Every item is told as well, so the whole row changes its look.
      this.pnItemList.BackColor = ItemListView._BackColorActive;
      for (int index = 0; index < this.pnItemList.Controls.Count; ++index)
        ((PathItem) this.pnItemList.Controls[index]).IsActive = true;
    }

    private void SetItemListNotActive()
    {
      this.pnItemList.BackColor = ItemListView._BackColorNotActive;
      for (int index = 0; index < this.pnItemList.Controls.Count; ++index)
        ((PathItem) this.pnItemList.Controls[index]).IsActive = false;
    }

    private void pvCloseOpenPaths(ArrayList List, bool UpdateStationGrapichs)
    {
      if (List.Count <= 0)
        return;
      // For more than one open node, the shared parent (the part cycle) was coloured on open, so
      // it is reset here.
      if (List.Count > 1)
        ((TreeNode) List[0]).Parent.BackColor = AppSettings.TreeNodeDefaultBackColor;
      for (int index = 0; index < List.Count; ++index)
        ((NodePath) ((TreeNode) List[index]).Tag).ClosePath((TreeNode) List[index]);
    }

    private string GetRobotTaskName(TreeNode Node)
    {
      TreeNode Parent = Node;
      NodeBase tag;
      do
      {
        Parent = Parent.Parent;
        tag = (NodeBase) Parent.Tag;
      }
      while (tag.NodeType != NodeBase.ENodeType.Robot);
      return Parent.Text;
    }

    public enum e_ItemClickAction
    {
      /// <summary>
      /// The values are the Action numbers that pathItem_ItemClick switches on.
      /// </summary>
      ActivateItemList = 0,
      ControlClick = 1,
      Click = 2,
      MarkOne = 3,
      MarkRange = 4,
      MarkSpecial = 5,
      ShowMenu = 6,
      ConnectorMenu = 7,
      ClosePath = 8,
      DoubleClick = 9,
    }

    public delegate void ItemListViewEventHandler(object r, EventArgs e);

    public delegate void ItemListItemClickEventHandler(object r, PathItemEventData e);
  }
}
