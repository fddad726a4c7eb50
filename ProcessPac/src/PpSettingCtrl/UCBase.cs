using ABB.Robotics.RobotStudio.Stations.Forms;
using System;
using System.Windows.Forms;

namespace ProcessPac.PpSettingCtrl
{
    /// <summary>
    /// Base for settings user controls: the host subscribes to the OK, Apply, Cancel, Close,
    /// enable, undo and DataChanged events, and derived controls override the data and activation
    /// hooks.
    /// </summary>
    public class UCBase : System.Windows.Forms.UserControl
    {
        #region Main Data Handling
        public EventArgs UndoEventData;

        /// <summary>
        /// General EventHandler. Sender will always be this UC.
        /// </summary>
        public virtual event System.EventHandler OKPressed;

        public virtual event System.EventHandler ApplyPressed;

        public virtual event System.EventHandler CancelPressed;

        public virtual event System.EventHandler ClosePressed;

        public delegate void CommonUCEventEnabled(object sender, bool enable);

        public virtual event CommonUCEventEnabled OKEnabled;

        public virtual event CommonUCEventEnabled ApplyEnabled;

        public delegate void CommonUCEventUndo(object sender, EventArgs e);

        public virtual event CommonUCEventUndo UndoHandler;

        #region DataChanged Event

        public delegate void UCBaseDataChangedEvent(object sender, bool enable);

        public event UCBaseDataChangedEvent DataChanged;

        protected bool _ucActivated = false;
        protected bool _blockEventFlag = false;
        private bool _tempBlockEventFlag = false;
        /// <summary>
        /// Backup and restore use a single saved slot, so the pairs must not be nested.
        /// </summary>
        protected void BlockEventFlagBackup()
        {
            _tempBlockEventFlag = _blockEventFlag;
        }
        protected void BlockEventFlagRestore()
        {
            _blockEventFlag = _tempBlockEventFlag;
        }

        /// <summary>
        /// Set by SendDataChanged, which also raises DataChanged.
        /// </summary>
        public bool UcDataChanged
        {
            get { return m_ucDataChanged; }
            set { m_ucDataChanged = value; }
        }
        private bool m_ucDataChanged = false;

        #endregion

        #endregion

        /// <summary>
        /// This string will be the header text in the window.
        /// </summary>
        public event System.EventHandler ControlHeaderTextChanged;
        public string ControlHeaderText
        {
            get { return _controlHeaderText; }
            set
            {
                _controlHeaderText = value;
                // The event is raised on every assignment, even when the text is unchanged, with
                // null event args.
                if (this.ControlHeaderTextChanged != null)
                    this.ControlHeaderTextChanged(this, null);
            }
        }
        private string _controlHeaderText;

        /// <summary>
        /// Shows if a control should appear in the list of the selectable user controls
        /// </summary>
        public bool ControlVisibleFlag
        {
            get { return _controlVisibleFlag; }
            set { _controlVisibleFlag = value; }
        }
        /// <summary>
        /// Window size for last insert or size. Returns Size(0, 0) to use window default size.
        /// </summary>
        public virtual System.Drawing.Size LastWindowSize
        {
            get
            {
                // A zero size tells the host to use the window's default size; derived controls
                // override this to remember a size.
                return new System.Drawing.Size(0, 0);
            }
            set
            {
            }
        }

        /// <summary>
        /// Window position for last insert or size. Returns Point(0, 0) to use window default position.
        /// </summary>
        public virtual System.Drawing.Point LastWindowPosition
        {
            get
            {
                // A zero point tells the host to use the window's default position.
                return new System.Drawing.Point(0, 0);
            }
            set
            {
            }
        }

        private bool _controlVisibleFlag = true;
        private bool m_ucSizable = true;

        #region ReferencedObjectHandling
        /// <summary>
        /// Set to true means datahandling is performed on a copy of the given data. 
        /// Otherwise refenced data is used.
        /// </summary>
        public bool UseCopyForEditing = true;
        #endregion //ReferencedObjectHandling

        public bool UcSizable
        {
            get { return m_ucSizable; }
            set { m_ucSizable = value; }
        }

        #region Get/Set Methods

        public string HelpTopic
        {
            get { return m_helpTopic; }
            set { m_helpTopic = value; }
        }
        private string m_helpTopic;

        public virtual string UndoStepName
        {
            get { return m_undoStepName; }
            set { m_undoStepName = value; }
        }
        protected string m_undoStepName;

        public object ParentObject
        {
            get { return m_parentObject; }
            set { m_parentObject = value; }
        }
        private object m_parentObject;
        #endregion //Get/Set Methods


        #region UC specific methods

        public UCBase()
        {
        }

        public virtual void UpdateDataFromControls()
        {
            ///Transfers values from all TextBoxes to their respective data handling variable
        }

        ///Commit data
        public virtual void Apply()
        {
            // Apply in the base only copies control values into data; overrides that commit must
            // keep this call or call the base.
            UpdateDataFromControls();
        }

        ///Put current data into the controls for display
        public virtual void UpdateDataToControls()
        {
            // Event blocking is cleared here, so overrides should call the base after filling
            // controls.
            _blockEventFlag = false;
        }

        ///Before disappearing to another control, use this method to validate the data.
        ///Data is only allowed to commit if true is returned.
        public virtual bool ValidateCurrentUC(out string errorInfo)
        {
            // The base accepts all data with an empty error text; overrides return false to stop
            // the commit.
            bool bDataOK = true;
            errorInfo = String.Empty;
            return bDataOK;
        }

        ///Remember the current size as the last window size
        public virtual void RememberLastWindowSize()
        {
            // The base LastWindowSize setter ignores the value, so this has effect only when a
            // derived control overrides it.
            LastWindowSize = this.Size;
        }

        public virtual void ActivateControl()
        {
            // The window caption comes from ControlHeaderText each time the control is activated.
            this.Text = this.ControlHeaderText;
            _ucActivated = true;
        }

        public virtual void DeactivateControl()
        {
            _ucActivated = false;

            // Deactivation always unhooks graphic picking, so a hidden control never keeps
            // receiving picks.
            DisableGraphicPick();
        }
        #region GraphicPickEvent

        protected bool _GraphicPickModeActive = false;

        public virtual void EnableGraphicPick()
        {
            // The flag keeps the handler subscribed at most once; a second += would deliver every
            // pick twice.
            if(!_GraphicPickModeActive)
            {
                GraphicPicker.GraphicPick += new GraphicPickEventHandler(GraphicPicker_GraphicPick);
                _GraphicPickModeActive = true;
            }
        }

        public virtual void DisableGraphicPick()
        {
            // Only unsubscribes when subscribed, so calling it repeatedly is harmless.
            if(_GraphicPickModeActive)
            {
                GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick);
                _GraphicPickModeActive = false;
            }
        }

        /// <summary>
        /// Obviously this UC should listen for GraphicPicks when pickmode 
        /// is active (e.g. if a ctrl activates pickmode this one should)
        /// </summary>
        protected virtual void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {
            /// Do smth in derived uc here ... e.g.: base.GraphicPicker_GraphicPick( sender, e );        
        }

        #region ProgrammTreeViewSelectedNodeChange

        protected bool _programmTreeViewSelectedNodeChange = false;

        protected virtual void ProgrammingTWContainer_SelectedObjectChanged(object sender, EventArgs e)
        {

        }

        #endregion
        #endregion
        #endregion //UC specific methods


        #region Event Handlers
        protected virtual void m_refObject_ObjectRemoved(object sender, EventArgs e)
        {
            // When the edited object is removed, the control deactivates, reports data as
            // unchanged, then signals Cancel and Close in that order.
            DeactivateControl();
            this.SendDataChanged(false);
            this.SendCancelPressed();
            this.SendClosePressed();
        }

        public virtual void SendOKPressed()
        {
            if (OKPressed != null)
            {
                OKPressed(this, new EventArgs());
            }
        }

        public virtual void SendApplyPressed()
        {
            if (ApplyPressed != null)
            {
                ApplyPressed(this, new EventArgs());
            }
        }

        public virtual void SendCancelPressed()
        {
            if (CancelPressed != null)
            {
                CancelPressed(this, new EventArgs());
            }
        }

        public virtual void SendClosePressed()
        {
            if (ClosePressed != null)
            {
                ClosePressed(this, new EventArgs());
            }
        }

        protected virtual void SendOKEnabled(bool enable)
        {
            if (OKEnabled != null)
            {
                OKEnabled(this, enable);
            }
        }

        protected virtual void SendApplyEnabled(bool enable)
        {
            if (ApplyEnabled != null)
            {
                ApplyEnabled(this, enable);
            }
        }

        protected virtual void SendUndoHandler()
        {
            if (UndoHandler != null)
            {
                // Passes UndoEventData as set by the caller; it may be null.
                UndoHandler(this, UndoEventData);
            }
        }

        public void SendDataChanged(bool enable)
        {
            // The flag is stored before handlers run, so handlers reading UcDataChanged see the
            // new value.
            this.UcDataChanged = enable;

            if (DataChanged != null)
            {
                DataChanged(this, enable);
            }
        }

        public virtual bool CloseWindow()
        {
            // Always reports the window as closable; overrides can refuse by returning false.
            SendClosePressed();
            return true;
        }
        #endregion //Event Handlers
    }
}
