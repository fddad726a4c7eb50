/*
 * Base form for path-view dialogs that turns button clicks into events and keeps a graphic-pick
 * subscription in step with two flags. Each button handler raises its event through a Send method
 * that does nothing when no listener is attached. OK, Cancel and Close then set the dialog result
 * and close the form, while Apply leaves it open. EnableGraphicPick, DisableGraphicPick and
 * TemporaryShowOrHideControl add or remove one handler on GraphicPicker.GraphicPick.
 * _GraphicPickModeActive records that pick mode is on, and _TemporaryGraphicPickHidden records
 * that a temporary hide took the handler off. Derived forms override the empty hooks and set
 * FormType, which starts as None.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.RobotStudio;


namespace ProcessPac.PathViews
{
	//===============================================
    //Class CommonFormInterface
	//-----------------------------------------------
    public class CommonFormInterface : Form
    {
        #region Delegates

        /// <summary>
        /// Signature shared by the button events; the sender is the form and the args are always a
        /// new, empty EventArgs.
        /// </summary>
        public delegate void CommonFormEventPressed(object r, EventArgs e);
        /// <summary>
        /// Undo and gen-data events carry a PathViewEventData payload taken from the public fields
        /// below instead of fresh args.
        /// </summary>
        public delegate void CommonFormEventUndo(object r, PathViewEventData e);
        public delegate void CommonFormEventGenData(object r, PathViewEventData e);

        #endregion

        #region Fields

        #region public fields
        //Public variables
        public PathViewEventData UndoEventData;
        /// <summary>
        /// Read by SendCreateGenDataEvent and SendEditGenDataEvent when they fire, so each must be
        /// assigned before its send; the current value is passed as is, null included.
        /// </summary>
        public PathViewEventData CreateGenDataEventData;
        public PathViewEventData EditGenDataEventData;

        #endregion

        #region private fields

        //Private variables
        private bool _formVisible;
        /// <summary>
        /// Declared here but never set in this class; derived forms raise it while they fill
        /// controls, so their own handlers can return early.
        /// </summary>
        protected bool _blockEventFlag;
        private eFormType _formType;
        private string _formHeader;
        /// <summary>
        /// Only stored and returned by StartLocation; nothing in this class moves the form to this
        /// point.
        /// </summary>
        private System.Drawing.Point _startLocation;
        #endregion

        #endregion

        #region Events

        #region OKPreessed
        public virtual event CommonFormEventPressed OKPressed;
        protected virtual void SendOKPressed()
        {
            // An event with no subscribers is null, so this check turns a send with no listeners
            // into a no-op.
            if (OKPressed != null)
            {
                OKPressed(this, new EventArgs());
            }
        }
        #endregion

        #region ApplyPressed
        public virtual event CommonFormEventPressed ApplyPressed;
        protected virtual void SendApplyPressed()
        {
            if (ApplyPressed != null)
            {
                ApplyPressed(this, new EventArgs());
            }
        }
        #endregion

        #region ClosePressed
        public virtual event CommonFormEventPressed ClosePressed;
        protected virtual void SendClosePressed()
        {
            if (ClosePressed != null)
            {
                ClosePressed(this, new EventArgs());
            }
        }
        #endregion

        #region CancelPressed
        public virtual event CommonFormEventPressed CancelPressed;
        protected virtual void SendCancelPressed()
        {
            if (CancelPressed != null)
            {
                CancelPressed(this, new EventArgs());
            }
        }
        #endregion

        #region AutoOK
        public virtual event CommonFormEventPressed AutoOK;
        protected virtual void SendAutoOK()
        {
            if (AutoOK != null)
            {
                AutoOK(this, new EventArgs());
            }
        }
        #endregion

        #region UndoHandler
        public virtual event CommonFormEventUndo UndoHandler;
        protected virtual void SendUndoHandler()
        {
            if (UndoHandler != null)
            {
                // Passes the current UndoEventData, which is null if it was never assigned.
                UndoHandler(this, UndoEventData);
            }
        }
        #endregion

        #region CreateGenData
        public virtual event CommonFormEventGenData CreateGenData;
        protected virtual void SendCreateGenDataEvent()
        {
            if (CreateGenData != null)
            {
                CreateGenData(this, CreateGenDataEventData);
            }
        }
        #endregion

        #region EditGenData
        public virtual event CommonFormEventGenData EditGenData;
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
        public CommonFormInterface() : base()
        {
            // The base type is None; derived forms must set their own type.
            FormType = eFormType.None;
        }

        #region PROPERTIES

        /// <summary>
        /// Plain stored flag; setting it does not show or hide the form.
        /// </summary>
        public bool FormVisible
        {
            get { return _formVisible; }
            set { _formVisible = value; }
        }
        public eFormType FormType
        {
            get { return _formType; }
            set { _formType = value; }
        }
        public string FormHeader
        {
            get { return _formHeader; }
            set { _formHeader = value; }
        }
        public System.Drawing.Point StartLocation
        {
            get { return _startLocation; }
            set { _startLocation = value; }
        }
        #endregion

        #region METHODS

        public virtual void ActivateControl()
        {
        }

        public virtual void DeactivateControl()
        {
            // Deactivation always unhooks picking so a closed form gets no further picks.
            DisableGraphicPick();
        }

        //==========================================================
        //GraphicPicker
        //----------------------------------------------------------
        protected bool _GraphicPickModeActive;
        /// <summary>
        /// True only after TemporaryShowOrHideControl(false) has removed the pick handler while
        /// pick mode was active; it tells the next show to put the handler back.
        /// </summary>
        protected bool _TemporaryGraphicPickHidden;

        public virtual void EnableGraphicPick()
        {
            // The flag guards against a double subscription, which would deliver each pick twice.
            if (!_GraphicPickModeActive)
            {
                GraphicPicker.GraphicPick += GraphicPicker_GraphicPick;
                _GraphicPickModeActive = true;
            }
        }

        public virtual void DisableGraphicPick()
        {
            if (_GraphicPickModeActive)
            {
                GraphicPicker.GraphicPick -= GraphicPicker_GraphicPick;
                _GraphicPickModeActive = false;
                // Clearing the hidden flag as well keeps a later show from re-adding the handler
                // after pick mode has ended.
                _TemporaryGraphicPickHidden = false;
            }
        }

        /// <summary>
        /// Empty in the base; derived forms override it to react to picks once EnableGraphicPick
        /// has subscribed it.
        /// </summary>
        protected virtual void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {
        }

        public virtual void TemporaryShowOrHideControl(bool showOrHide)
        {
            if (showOrHide == true)
            {
                // Only restores a subscription that the hide branch removed, so repeated shows do
                // not stack handlers.
                if (_TemporaryGraphicPickHidden)
                {
                    GraphicPicker.GraphicPick += GraphicPicker_GraphicPick;
                    _TemporaryGraphicPickHidden = false;
                }
            }
            else
            {
                // Hiding does nothing unless pick mode is active, so a later show cannot add a
                // handler that was never there.
                if (_GraphicPickModeActive)
                {
                    GraphicPicker.GraphicPick -= GraphicPicker_GraphicPick;
                    _TemporaryGraphicPickHidden = true;
                }
            }
        }

        /// <summary>
        /// Only forwards to Form.Dispose and leaves the GraphicPicker subscription alone; that
        /// subscription is removed only by DisableGraphicPick or a temporary hide.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        //==========================================================
        //Buttons
        //----------------------------------------------------------
        // CLOSE BUTTON
        public virtual void m_Close_Click(Object sender, System.EventArgs e)
        {
            // Listeners are told first, then the form closes with Cancel as its dialog result.
            SendClosePressed();
            DialogResult = DialogResult.Cancel;
            Close();
        }

        // CANCEL BUTTON
        public virtual void m_Cancel_Click(Object sender, System.EventArgs e)
        {
            // Cancel ends the same way as Close, so a modal caller cannot tell the two apart by
            // result.
            SendCancelPressed();
            DialogResult = DialogResult.Cancel;
            Close();
        }

        // APPLY BUTTON
        public virtual void m_Apply_Click(Object sender, System.EventArgs e)
        {
            // Apply only raises the event; the form stays open.
            SendApplyPressed();
        }
        
        // OK BUTTON
        public virtual void m_OK_Click(Object sender, System.EventArgs e)
        {
            // Listeners run before the form closes, so they can still read its controls.
            SendOKPressed();
            // OK is the only button here that ends with DialogResult.OK; Close and Cancel both end
            // with Cancel, and Apply sets no result.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Present and Nailed are empty hooks for derived forms to override.
        /// </summary>
        public virtual void m_Present_Click(Object sender, System.EventArgs e)
        {
        }
        public virtual void m_Nailed_Click(Object sender, System.EventArgs e)
        {
        }
        #endregion

    }
}
