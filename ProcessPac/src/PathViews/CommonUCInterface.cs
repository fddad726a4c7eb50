/*
 * Base user control for the path-view editing panels, offering the same button events as the
 * dialogs plus OKEnabled and ApplyEnabled, which carry a bool. A host calls
 * ActivateControl(PathItemLists), which stores the lists and, when there is an active view, calls
 * the view overload. That overload sets Text from UserControlHeader and the view's selection, and
 * derived panels override it to fill their controls. OnFinished, empty here, is where a panel
 * applies its edits, reading _itemLists.ActiveView. Picking subscribes to both GraphicPick and
 * GraphicHover, and DeactivateControl, which Cancel also runs, removes both. The buttons only
 * raise events and never close anything.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;

using ProcessPac.ppUserControls;

namespace ProcessPac.PathViews
{
    //===============================================
    //Class CommonUCinterface
    //-----------------------------------------------
    public class CommonUCInterface : UserControl
    {
        public delegate void CommonUCEventPressed(object r, EventArgs e);
        /// <summary>
        /// Used by OKEnabled and ApplyEnabled, which pass the new enabled state in place of event
        /// args.
        /// </summary>
        public delegate void CommonUCEventEnabled(object r, bool enable);
        public delegate void CommonUCEventUndo(object r, PathViewEventData e);
        public delegate void CommonUCEventGenData(object r,PathViewEventData e);

        #region FIELDS

        //Public variables
        public PathViewEventData UndoEventData;
        /// <summary>
        /// Payloads sent as is by SendCreateGenDataEvent and SendEditGenDataEvent, so they must be
        /// assigned before the matching send; an unassigned field is sent as null.
        /// </summary>
        public PathViewEventData CreateGenDataEventData;
        public PathViewEventData EditGenDataEventData;

        //Private variables
        protected PathItemLists _itemLists;

        private eUserControlType _userControlType;
        private string _userControlHeader;

        /// <summary>
        /// Not set in this class; derived panels raise it while they refill controls, and their
        /// handlers return early while it is true, as ucConvertToProcess does in ActivateControl
        /// and BuildControls.
        /// </summary>
        protected bool _blockEventFlag;
        #endregion

        #region Events

        //Events
        #region OKPreessed
        public virtual event CommonUCEventPressed OKPressed;
        protected virtual void SendOKPressed()
        {
            if (OKPressed != null)
            {
                // Listeners get a new, empty EventArgs; with no subscribers the event is null and
                // nothing is raised.
                OKPressed(this, new EventArgs());
            }
        }
        #endregion

        #region ApplyPressed
        public virtual event CommonUCEventPressed ApplyPressed;
        protected virtual void SendApplyPressed()
        {
            if (ApplyPressed != null)
            {
                ApplyPressed(this, new EventArgs());
            }
        }
        #endregion

        #region CancelPressed
        public virtual event CommonUCEventPressed CancelPressed;
        protected virtual void SendCancelPressed()
        {
            if (CancelPressed != null)
            {
                CancelPressed(this, new EventArgs());
            }
        }
        #endregion

        #region ClosePressed
        public virtual event CommonUCEventPressed ClosePressed;
        protected virtual void SendClosePressed()
        {
            if (ClosePressed != null)
            {
                ClosePressed(this, new EventArgs());
            }
        }
        #endregion

        #region AutoOK
        public virtual event CommonUCEventPressed AutoOK;
        protected virtual void SendAutoOK()
        {
            if (AutoOK != null)
            {
                AutoOK(this, new EventArgs());
            }
        }
        #endregion

        #region OKEnabled
        public virtual event CommonUCEventEnabled OKEnabled;
        /// <summary>
        /// Raises OKEnabled with the given state so a listener can follow it; with no subscribers
        /// nothing happens.
        /// </summary>
        protected virtual void SendOKEnabled(bool enable)
        {
            if (OKEnabled != null)
            {
                OKEnabled(this, enable);
            }
        }
        #endregion

        #region ApplyEnabled
        public virtual event CommonUCEventEnabled ApplyEnabled;
        protected virtual void SendApplyEnabled(bool enable)
        {
            if (ApplyEnabled != null)
            {
                ApplyEnabled(this, enable);
            }
        }
        #endregion

        #region UndoHandler
        public virtual event CommonUCEventUndo UndoHandler;
        protected virtual void SendUndoHandler()
        {
            if (UndoHandler != null)
            {
                // Sends the current UndoEventData field, which is null if it was never assigned.
                UndoHandler(this, UndoEventData);
            }
        }
        #endregion

        #region CreateGenData
        public virtual event CommonUCEventGenData CreateGenData;
        protected virtual void SendCreateGenDataEvent()
        {
            if (CreateGenData != null)
            {
                CreateGenData(this, CreateGenDataEventData);
            }
        }
        #endregion

        #region EditGenData
        public virtual event CommonUCEventGenData EditGenData;
        protected virtual void SendEditGenDataEvent()
        {
            if (EditGenData != null)
            {
                EditGenData(this, EditGenDataEventData);
            }
        }
        #endregion
        #endregion

        //========================================================================
        //   Constructor
        //------------------------------------------------------------------------
        public CommonUCInterface() : base()
        {
            // The base type is None; derived panels must set their own type.
            UserControlType = eUserControlType.None;
        }

        #region PROPERTIES
        public eUserControlType UserControlType
        {
            get { return _userControlType; }
            set { _userControlType = value; }
        }

        public string UserControlHeader
        {
            get { return _userControlHeader; }
            set { _userControlHeader = value; }
        }

        private bool _userControlVisibleFlag;

        /// <summary>
        /// Plain stored flag; setting it does not change the control's Visible state.
        /// </summary>
        public bool UserControlVisibleFlag
        {
            get { return _userControlVisibleFlag; }
            set { _userControlVisibleFlag = value; }
        }

        private bool _userControlNailedFlag;
        public bool UserControlNailedFlag
        {
            get { return _userControlNailedFlag; }
            set { _userControlNailedFlag = value; }
        }

        public virtual bool NailedToForm
        {
            // Reflects only the flag that m_Nailed_Click toggles; overriders may add their own
            // conditions.
            get { return _userControlNailedFlag; }
        }
        #endregion

        //========================================================================
        //   Activate and Deactivate Control
        //------------------------------------------------------------------------
        public virtual void ActivateControl()
        {
            Text = UserControlHeader;

        }

        public virtual void ActivateControl(ItemListView View)
        {
            // Sets the plain header first, so the text falls back to it when no range and no
            // active item exist.
            ActivateControl();

            if (View.RangeSelected)
            {
                // A range shows both ends, e.g. "Header: 3 - 7".
                Text = UserControlHeader + ": " + View.SelectedIndexMin + " - " + View.SelectedIndexMax;
            }
            else
            {
                // With no range, the active item's name with ID is appended; when there is no
                // active item either, the plain header set above stays.
                if (View.ActivePathItem != null)
                {
                    Text = UserControlHeader + ": " + View.ActivePathItem.ItemNameWithID;
                }
            }
        }

        public virtual void ActivateControl(PathItemLists ItemLists)
        {
            // Stored before activating the view, because derived OnFinished reads
            // _itemLists.ActiveView; with no active view nothing else is activated.
            _itemLists = ItemLists;
            if (ItemLists.ActiveView != null)
            {
                ActivateControl(ItemLists.ActiveView);
            }

        }

        public virtual void DeactivateControl()
        {
            // Deactivation always unhooks picking, so the panel stops receiving picks after it is
            // closed.
            DisableGraphicPick();
        }


        //==========================================================
        //GraphicPicker
        //----------------------------------------------------------
        protected bool _GraphicPickModeActive;
        protected bool _TemporaryGraphicPickHidden;

        public virtual void EnableGraphicPick()
        {
            // The flag guards against subscribing twice, which would deliver each pick and hover
            // twice.
            if (!_GraphicPickModeActive)
            {
                GraphicPicker.GraphicPick += GraphicPicker_GraphicPick;
                // Hover is hooked together with pick, so the hover logging below runs only while
                // pick mode is on.
                GraphicPicker.GraphicHover += GraphicPicker_GraphicHover;
                _GraphicPickModeActive = true;
            }
        }

        private void GraphicPicker_GraphicHover(object sender, GraphicHoverEventArgs e)
        {
            // Only faces are inspected; the loop shapes are told apart just by coedge count and
            // edge type and only logged.
            if (e.HoverObject is ABB.Robotics.RobotStudio.Stations.Face)
            {
                // Each loop of the hovered face is checked on its own, so a face with several
                // matching loops logs one message per loop.
                foreach(ABB.Robotics.RobotStudio.Stations.Loop loop in (e.HoverObject as ABB.Robotics.RobotStudio.Stations.Face).Loops)
                {
                    // A loop with a single coedge whose edge type is External gives the first
                    // message; six and four coedges give the other two, and any other count logs
                    // nothing.
                    if(loop.Coedges.Count == 1 && loop.Coedges[0].Edge.EdgeType == EdgeType.External)
                    {
                        Logger.AddMessage(new LogMessage("Ellise found!"));                     
                    }
                    else if (loop.Coedges.Count == 6)
                    {
                        Logger.AddMessage(new LogMessage("Rectangle found!"));      
                    }
                    else if (loop.Coedges.Count == 4)
                    {
                        Logger.AddMessage(new LogMessage("Slot found!"));                       
                    }
                }
                
            }
        }

        public virtual void DisableGraphicPick()
        {
            if (_GraphicPickModeActive)
            {
                GraphicPicker.GraphicPick -= GraphicPicker_GraphicPick;
                // Both handlers come off together, mirroring EnableGraphicPick.
                GraphicPicker.GraphicHover -= GraphicPicker_GraphicHover;

                _GraphicPickModeActive = false;
                // Clearing the hidden flag keeps a later show from re-adding the pick handler
                // after pick mode has ended.
                _TemporaryGraphicPickHidden = false;
            }
        }

        /// <summary>
        /// Empty in the base; derived panels override it to handle picks while pick mode is active.
        /// </summary>
        protected virtual void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {
        }

        public virtual void TemporaryShowOrHideControl(bool show)
        {
            if (show)
            {
                // Restores only a handler that the hide branch removed, so repeated shows do not
                // add it twice.
                if (_TemporaryGraphicPickHidden)
                {
                    GraphicPicker.GraphicPick += GraphicPicker_GraphicPick;
                    _TemporaryGraphicPickHidden = false;
                }
            }
            else
            {
                // Hiding does nothing unless pick mode is active, so showing later cannot add a
                // subscription that never existed.
                if (_GraphicPickModeActive)
                {
                    // Only GraphicPick is removed; GraphicHover stays subscribed during a
                    // temporary hide and keeps logging.
                    GraphicPicker.GraphicPick -= GraphicPicker_GraphicPick;
                    _TemporaryGraphicPickHidden = true;
                }
            }
        }

        //==========================================================
        //Buttons
        //----------------------------------------------------------
        // CANCEL BUTTON
        public virtual void m_Cancel_Click(Object sender, System.EventArgs e)
        {
            // Picking is disabled before listeners are told of the cancel.
            DeactivateControl();
            SendCancelPressed();
        }

        // APPLY BUTTON
        public virtual void m_Apply_Click(Object sender, System.EventArgs e)
        {
            // Apply, OK and Close only raise their events; unlike Cancel they leave pick mode as
            // it is.
            SendApplyPressed();
        }

        // OK BUTTON
        public virtual void m_OK_Click(Object sender, System.EventArgs e)
        {
            SendOKPressed();
        }

        // CLOSE BUTTON
        public virtual void m_Close_Click(Object sender, System.EventArgs e)
        {
            SendClosePressed();
        }

        /// <summary>
        /// Empty hook for derived panels to override.
        /// </summary>
        public virtual void m_Present_Click(Object sender, System.EventArgs e)
        {
        }
        //Work as the nailWinow, Dock, UnDock
        public virtual void m_Nailed_Click(Object sender, System.EventArgs e)
        {
            // Toggles only; each click flips the nailed state.
            UserControlNailedFlag = !UserControlNailedFlag;
        }

        /// <summary>
        /// Empty in the base; a derived panel overrides it to apply its edits and may read
        /// _itemLists, which ActivateControl(PathItemLists) stores.
        /// </summary>
        public virtual void OnFinished()
        {
        }

    }
}
