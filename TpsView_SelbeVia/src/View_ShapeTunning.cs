/*
 * Shows the cut instructions that the parser found in the setting module, one list row per middle
 * layer, with icons for shape, friction-data state and ILC state, and a detail panel for the
 * selected row. A refresh runs as follows. _TriggerFresh disables the form and starts an
 * asynchronous refresh on SDKWrapper.ShapeController. Its end event, shape_RefreshEnd, moves to
 * the UI thread and calls _FillTree. _FillTree rebuilds the rows, reads the ILC files and restores
 * the selection, and the selection handler then runs the _Read helpers to fill the panel.
 * Throughout, list row i and GetAllMidLayers[i] are assumed to be the same instruction. Edit
 * buttons open editor views on the data that the selected instruction's parameters reference, and
 * the close events of the cut-data and friction views reread the affected fields. The RAPID
 * variable CW_State is watched to drive the block indicator.
 */
namespace TpsView_SelbeVia
{
    using ABB.Robotics;
    using ABB.Robotics.Controllers;
    using ABB.Robotics.Controllers.IOSystemDomain;
    using ABB.Robotics.Controllers.RapidDomain;
    using ABB.Robotics.Tps.Taf;
    using ABB.Robotics.Tps.Windows.Forms;
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;
    using global::TpsView_SelbeVia.CustomizedCtrls;

    /// <summary>
    /// Building the form wires controls and subscribes to CW_State but loads no instructions. The
    /// list is filled only after SetUp, UpdateWhenPgmChanged or a refresh from the menu. The detail
    /// panel starts hidden and is shown by the selection handler, so its edit buttons can be
    /// pressed only once a row is selected.
    /// </summary>
    public class View_ShapeTunning : TpsForm
    {
        #region Fields
        /// <summary>
        /// Editor views for the cut data, the friction data and the offset data of the selected
        /// instruction. Each is replaced by a new view on the next button press, and all three are
        /// disposed in Dispose.
        /// </summary>
        private FpRapidData fp_CutData, fp_FricData, fpRd;
        /// <summary>
        /// Instruction name of the selected row, set by the selection handler before _ReadShapeSize
        /// runs.
        /// </summary>
        private CutShapes _curShape;
        /// <summary>
        /// Row of the motion pointer at the last ShowLatestInstructLine call. Starting at -1 means
        /// the first valid row always differs and causes a reselection.
        /// </summary>
        private int _lastRow = -1;
        private SeperateLine _sep1;
        private SeperateLine _sep2;
        private SeperateLine _sep3;
        private SeperateLine _sep4;
        private TpsForm_Advanced form_advancedSetting;
        private View_TuneSetting form_Configuration;
        private TpsForm_Frame form_Frame;
        private DynamicProgressLine dpl_Refresh;
        private CtrlBlockingIndicator ctrl_BlockIndicator;
        /// <summary>
        /// ID number of the layer last passed to _ReadID, or -1 when it could not be resolved.
        /// ParseILCFile uses it to pick the ILC file.
        /// </summary>
        private int _selectID;
        /// <summary>
        /// Row to restore after the next _FillTree. The selection handler and _FillTree keep it up
        /// to date.
        /// </summary>
        private int _lastSelected;
        /// <summary>
        /// Handle to the RAPID variable CW_State. Its ValueChanged event keeps the block indicator
        /// in step with the controller.
        /// </summary>
        private RapidData _rdCW_State;
        /// <summary>
        /// Handle of the program editor view launched by button_pgmedit_Click. It is closed before
        /// each new launch and in Dispose.
        /// </summary>
        private object _cookie;
        /// <summary>
        /// Launch data for the program editor. It is created on the first press and updated on
        /// later ones.
        /// </summary>
        private RapidEditorInitData _initData;
        private ABB.Robotics.Tps.Windows.Forms.MenuItem menuItem_setting;
        private ABB.Robotics.Tps.Windows.Forms.MenuItem menuItem_Refresh;
        private ABB.Robotics.Tps.Windows.Forms.MenuItem menuItem_Back;
        private ABB.Robotics.Tps.Windows.Forms.ListView lv_Instrutions;
        private ABB.Robotics.Tps.Windows.Forms.ColumnHeader ch_shape;
        private ABB.Robotics.Tps.Windows.Forms.ColumnHeader ch_FrcL;
        private ABB.Robotics.Tps.Windows.Forms.ColumnHeader ch_ILC;
        private ABB.Robotics.Tps.Windows.Forms.ColumnHeader ch_ID;
        private System.Windows.Forms.ImageList imgs_shape;
        private System.Windows.Forms.ImageList imgs_state;
        private System.Windows.Forms.Panel panel_Detail;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_infoID;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_Shape;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_Size;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_Frame;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_RefVectZ;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_RefVectX;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_Tuning;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_Ilc;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_fdV;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_fdN;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_cdN;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_Process;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_cdInfo2;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_cdInfo1;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_offsetN;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_offset;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_ShapePar;
        private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_GeneralInfo;
        private ABB.Robotics.Tps.Windows.Forms.Button button_frame;
        private ABB.Robotics.Tps.Windows.Forms.Button button_Offs;
        private ABB.Robotics.Tps.Windows.Forms.Button button_CD;
        private ABB.Robotics.Tps.Windows.Forms.Button button_FD;
        private ABB.Robotics.Tps.Windows.Forms.Button button_pgmedit;
        private ABB.Robotics.Tps.Windows.Forms.MenuItem menuItem_Advanced;
        private System.ComponentModel.IContainer components;
        #endregion

        #region constructor
        /// <summary>
        /// The call order matters. _InitControls reads panel_Detail.Width and label locations,
        /// which InitializeComponent sets. _InitializeImgList, called from _InitResources, assigns
        /// images to buttons that must already exist. _ConnectToController runs last, because its
        /// ValueChanged handler updates ctrl_BlockIndicator, which _InitControls creates.
        /// </summary>
        public View_ShapeTunning()
        {
            this.InitializeComponent();
            this._InitControls();
            this._InitResources();
            this._ConnectToController();
        }
        #endregion

        #region Destructor
        /// <summary>
        /// Releases each child control, view and RAPID data handle one by one, removing event
        /// handlers first so that a disposed object cannot call back into this form. The IsDisposed
        /// check skips the whole body on a second call, and the finally block runs the base
        /// disposal even if one of the releases throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!this.IsDisposed)
            {
                try
                {
                    // With disposing false, only the base class runs. None of the managed fields
                    // are touched.
                    if (disposing)
                    {
                        ///tpsLabels
                        if (this.tpsLabel_infoID != null)
                        {
                            this.tpsLabel_infoID.Dispose();
                            this.tpsLabel_infoID = null;
                        }
                        if (this.tpsLabel_Shape != null)
                        {
                            this.tpsLabel_Shape.Dispose();
                            this.tpsLabel_Shape = null;
                        }
                        if (this.tpsLabel_Size != null)
                        {
                            this.tpsLabel_Size.Dispose();
                            this.tpsLabel_Size = null;
                        }
                        if (this.tpsLabel_Frame != null)
                        {
                            this.tpsLabel_Frame.Dispose();
                            this.tpsLabel_Frame = null;
                        }
                        if (this.tpsLabel_RefVectZ != null)
                        {
                            this.tpsLabel_RefVectZ.Dispose();
                            this.tpsLabel_RefVectZ = null;
                        }
                        if (this.tpsLabel_RefVectX != null)
                        {
                            this.tpsLabel_RefVectX.Dispose();
                            this.tpsLabel_RefVectX = null;
                        }
                        if (this.tpsLabel_Tuning != null)
                        {
                            this.tpsLabel_Tuning.Dispose();
                            this.tpsLabel_Tuning = null;
                        }
                        if (this.tpsLabel_Ilc != null)
                        {
                            this.tpsLabel_Ilc.Dispose();
                            this.tpsLabel_Ilc = null;
                        }
                        if (this.tpsLabel_fdV != null)
                        {
                            this.tpsLabel_fdV.Dispose();
                            this.tpsLabel_fdV = null;
                        }
                        if (this.tpsLabel_fdN != null)
                        {
                            this.tpsLabel_fdN.Dispose();
                            this.tpsLabel_fdN = null;
                        }
                        if (this.tpsLabel_Process != null)
                        {
                            this.tpsLabel_Process.Dispose();
                            this.tpsLabel_Process = null;
                        }
                        if (this.tpsLabel_cdN != null)
                        {
                            this.tpsLabel_cdN.Dispose();
                            this.tpsLabel_cdN = null;
                        }
                        if (this.tpsLabel_cdInfo2 != null)
                        {
                            this.tpsLabel_cdInfo2.Dispose();
                            this.tpsLabel_cdInfo2 = null;
                        }
                        if (this.tpsLabel_cdInfo1 != null)
                        {
                            this.tpsLabel_cdInfo1.Dispose();
                            this.tpsLabel_cdInfo1 = null;
                        }
                        if (this.tpsLabel_offsetN != null)
                        {
                            this.tpsLabel_offsetN.Dispose();
                            this.tpsLabel_offsetN = null;
                        }
                        if (this.tpsLabel_offset != null)
                        {
                            this.tpsLabel_offset.Dispose();
                            this.tpsLabel_offset = null;
                        }
                        if (this.tpsLabel_ShapePar != null)
                        {
                            this.tpsLabel_ShapePar.Dispose();
                            this.tpsLabel_ShapePar = null;
                        }
                        if (this.tpsLabel_GeneralInfo != null)
                        {
                            this.tpsLabel_GeneralInfo.Dispose();
                            this.tpsLabel_GeneralInfo = null;
                        }

                        //Images
                        if (this.imgs_shape != null)
                        {
                            this.imgs_shape.Dispose();
                            this.imgs_shape = null;
                        }
                        if (this.imgs_state != null)
                        {
                            this.imgs_state.Dispose();
                            this.imgs_state = null;
                        }

                        //panels
                        if (this.panel_Detail != null)
                        {
                            this.panel_Detail.Dispose();
                            this.panel_Detail = null;
                        }
                        if (this.dpl_Refresh != null)
                        {
                            this.dpl_Refresh.Dispose();
                            this.dpl_Refresh = null;
                        }

                        //columnHeader
                        if (this.ch_shape != null)
                        {
                            this.ch_shape.Dispose();
                            this.ch_shape = null;
                        }
                        if (this.ch_FrcL != null)
                        {
                            this.ch_FrcL.Dispose();
                            this.ch_shape = null;
                        }
                        if (this.ch_ID != null)
                        {
                            this.ch_ID.Dispose();
                            this.ch_ID = null;
                        }
                        if (this.ch_ILC != null)
                        {
                            this.ch_ILC.Dispose();
                            this.ch_ILC = null;
                        }
                        if (this._cookie != null)
                        {
                            // An editor view launched from this screen is closed together with it.
                            GRM.ITpsSite.CloseView(this._cookie);
                        }
                        this._cookie = null;
                        if (_sep1 != null)
                        {
                            this._sep1.Dispose();
                            _sep1 = null;
                        }
                        if (this._sep2 != null)
                        {
                            this._sep2.Dispose();
                            _sep2 = null;
                        }
                        if (this._sep3 != null)
                        {
                            this._sep3.Dispose();
                            _sep3 = null;
                        }
                        if (this._sep4 != null)
                        {
                            this._sep4.Dispose();
                            _sep4 = null;
                        }
                        //button
                        if (this.button_frame != null)
                        {
                            // Each button handler is removed before the button is disposed,
                            // matching the subscriptions made in InitializeComponent.
                            this.button_frame.Click -= new EventHandler(this.button_frame_Click);
                            this.button_frame.Dispose();
                            this.button_frame = null;
                        }
                        if (this.button_Offs != null)
                        {
                            this.button_Offs.Click -= new EventHandler(this.button_Offs_Click);
                            this.button_Offs.Dispose();
                            this.button_Offs = null;
                        }
                        if (this.button_CD != null)
                        {
                            this.button_CD.Click -= new EventHandler(this.button_CD_Click);
                            this.button_CD.Dispose();
                            this.button_CD = null;
                        }
                        if (this.button_FD != null)
                        {
                            this.button_FD.Click -= new EventHandler(this.button_FD_Click);
                            this.button_FD.Dispose();
                            this.button_FD = null;
                        }
                        if (this.button_pgmedit != null)
                        {
                            this.button_pgmedit.Click -= new EventHandler(this.button_pgmedit_Click);
                            this.button_pgmedit.Dispose();
                            this.button_pgmedit = null;
                        }

                        ///**Attention** please don't change the release seq of the data structures
                        if (this.fp_CutData != null)
                        {
                            // The cut-data view was subscribed through Closed and the friction
                            // view through Closing, so each is detached from the event it was
                            // attached to.
                            this.fp_CutData.Closed -= new EventHandler(this.fp_CutData_Closed);
                            this.fp_CutData.Dispose();
                            this.fp_CutData = null;
                        }
                        if (this.fp_FricData != null)
                        {
                            this.fp_FricData.Closing -= new CancelEventHandler(this.fp_FricData_Closing);
                            this.fp_FricData.Dispose();
                            this.fp_FricData = null;
                        }
                        if (this.ctrl_BlockIndicator != null)
                        {
                            this.ctrl_BlockIndicator.Dispose();
                            this.ctrl_BlockIndicator = null;
                        }
                        if (this.form_Frame != null)
                        {
                            this.form_Frame.Dispose();
                            this.form_Frame = null;
                        }
                        // The offset view has no event subscription, so it is only disposed.
                        if (this.fpRd != null)
                        {
                            this.fpRd.Dispose();
                            this.fpRd = null;
                        }

                        //listView
                        if (this.lv_Instrutions != null)
                        {
                            // Detaching SelectedIndexChanged first keeps disposal from running the
                            // selection handler, which would read through controls that are
                            // already released.
                            this.lv_Instrutions.SelectedIndexChanged -= new EventHandler(this.lv_Instrutions_SelectedIndexChanged);
                            this.lv_Instrutions.Dispose();
                            this.lv_Instrutions = null;
                        }

                        //Menu
                        if (this.menuItem_Back != null)
                        {
                            this.menuItem_Back.Click -= new EventHandler(this.menuItem_OK_Click);
                            this.menuItem_Back.Dispose();
                            this.menuItem_Back = null;
                        }
                        if (this.menuItem_Refresh != null)
                        {
                            this.menuItem_Refresh.Click -= new EventHandler(this.menuItem_Refresh_Click);
                            this.menuItem_Refresh.Dispose();
                            this.menuItem_Refresh = null;
                        }
                        if (this.menuItem_setting != null)
                        {
                            this.menuItem_setting.Click -= new EventHandler(this.menuItem_setup_Click);
                            this.menuItem_setting.Dispose();
                            this.menuItem_setting = null;
                        }

                        // Views
                        if (this.form_Configuration != null)
                        {
                            // The settings view and the advanced view are created lazily and
                            // subscribed once, so these handlers are removed only if the views
                            // were ever opened.
                            this.form_Configuration.Closed -= new EventHandler(this.form_Configuration_Closed);
                            this.form_Configuration.Dispose();
                            this.form_Configuration = null;
                        }
                        if (this.form_advancedSetting != null)
                        {
                            this.form_advancedSetting.Closed -= new EventHandler(this.form_FricAdvanceSetting_Closed);
                            this.form_advancedSetting.Dispose();
                            this.form_advancedSetting = null;
                        }

                        if (this._rdCW_State != null)
                        {
                            // Without this, a CW_State change from the controller would still post
                            // work to this disposed form through BeginInvoke.
                            this._rdCW_State.ValueChanged -= new DataValueChangedEventHandler(this._rdCW_State_ValueChanged);
                            this._rdCW_State.Dispose();
                            this._rdCW_State = null;
                        }


                        // Controls are detached before the container is disposed, because the
                        // fields above were disposed individually.
                        this.Controls.Clear();
                        if (this.components != null)
                        {
                            this.components.Dispose();
                        }
                    }
                }
                finally
                {
                    // The base disposal runs in finally, so the form itself is released even when
                    // a child's Dispose throws.
                    base.Dispose(disposing);
                }
            }
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Builds the controls, layout and event wiring. Column order gives shape text at index 0,
        /// then FrcL, ILC and ID at sub-item indices 1, 2 and 3, which _FillSingleInstruction,
        /// _ReadAllILC and _UpdateFrcLinlist index directly. The texts set here are placeholders,
        /// and _InitResources replaces them with resource strings. The menu indices place Settings,
        /// Refresh and Advanced on the left and Back docked to the right.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuItem_Back = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
            this.menuItem_setting = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
            this.menuItem_Refresh = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
            this.lv_Instrutions = new ABB.Robotics.Tps.Windows.Forms.ListView();
            this.ch_shape = new ABB.Robotics.Tps.Windows.Forms.ColumnHeader();
            this.ch_FrcL = new ABB.Robotics.Tps.Windows.Forms.ColumnHeader();
            this.ch_ILC = new ABB.Robotics.Tps.Windows.Forms.ColumnHeader();
            this.ch_ID = new ABB.Robotics.Tps.Windows.Forms.ColumnHeader();
            this.imgs_shape = new ImageList();
            this.imgs_state = new ImageList();
            this.panel_Detail = new System.Windows.Forms.Panel();
            this.tpsLabel_GeneralInfo = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.button_frame = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.tpsLabel_ShapePar = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.button_pgmedit = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.button_Offs = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.button_CD = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.button_FD = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.tpsLabel_cdInfo2 = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel_cdInfo1 = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel_cdN = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel_Process = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel_Ilc = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel_fdV = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel_fdN = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel_Tuning = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel_RefVectZ = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel_RefVectX = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel_Frame = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel_Size = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel_Shape = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel_infoID = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel_offsetN = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel_offset = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.menuItem_Advanced = new ABB.Robotics.Tps.Windows.Forms.MenuItem();
            this.panel_Detail.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuItem_Back
            // 
            this.menuItem_Back.Checked = false;
            this.menuItem_Back.DockToRight = true;
            this.menuItem_Back.Enabled = true;
            this.menuItem_Back.Image = null;
            this.menuItem_Back.ImageSelected = null;
            this.menuItem_Back.Index = 3;
            this.menuItem_Back.Pressed = false;
            this.menuItem_Back.Text = "Back";
            this.menuItem_Back.Toggle = false;
            this.menuItem_Back.Width = 128;
            this.menuItem_Back.Click += new EventHandler(this.menuItem_OK_Click);
            // 
            // menuItem_setting
            // 
            this.menuItem_setting.Checked = false;
            this.menuItem_setting.DockToRight = false;
            this.menuItem_setting.Enabled = true;
            this.menuItem_setting.Image = null;
            this.menuItem_setting.ImageSelected = null;
            this.menuItem_setting.Index = 0;
            this.menuItem_setting.Pressed = false;
            this.menuItem_setting.Text = "Settings";
            this.menuItem_setting.Toggle = false;
            this.menuItem_setting.Width = 128;
            this.menuItem_setting.Click += new EventHandler(this.menuItem_setup_Click);
            // 
            // menuItem_Refresh
            // 
            this.menuItem_Refresh.Checked = false;
            this.menuItem_Refresh.DockToRight = false;
            this.menuItem_Refresh.Enabled = true;
            this.menuItem_Refresh.Image = null;
            this.menuItem_Refresh.ImageSelected = null;
            this.menuItem_Refresh.Index = 1;
            this.menuItem_Refresh.Pressed = false;
            this.menuItem_Refresh.Text = "Refresh";
            this.menuItem_Refresh.Toggle = false;
            this.menuItem_Refresh.Width = 128;
            this.menuItem_Refresh.Click += new EventHandler(this.menuItem_Refresh_Click);
            // 
            // lv_Instrutions
            // 
            this.lv_Instrutions.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lv_Instrutions.Columns.Add(this.ch_shape);
            this.lv_Instrutions.Columns.Add(this.ch_FrcL);
            this.lv_Instrutions.Columns.Add(this.ch_ILC);
            this.lv_Instrutions.Columns.Add(this.ch_ID);
            this.lv_Instrutions.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.lv_Instrutions.HeaderStyle = ColumnHeaderStyle.Clickable;
            this.lv_Instrutions.ListViewItemFont = 12f;
            this.lv_Instrutions.Location = new System.Drawing.Point(0, 0x19);
            this.lv_Instrutions.ScrollButtonSize = ScrollImageSize.Cell;
            this.lv_Instrutions.ShowNumberOfItems = true;
            this.lv_Instrutions.ShowSelection = true;
            this.lv_Instrutions.Size = new System.Drawing.Size(0x125, 0x142);
            this.lv_Instrutions.SmallImageList = this.imgs_shape;
            this.lv_Instrutions.Sorting = ABB.Robotics.Tps.Windows.Forms.SortOrder.None;
            this.lv_Instrutions.SubItemsImageList = this.imgs_state;
            this.lv_Instrutions.TabIndex = 4;
            this.lv_Instrutions.TopItemIndex = 0;
            this.lv_Instrutions.View = System.Windows.Forms.View.Details;
            this.lv_Instrutions.SelectedIndexChanged += new EventHandler(this.lv_Instrutions_SelectedIndexChanged);
            // 
            // ch_shape
            // 
            this.ch_shape.HeaderSorter = null;
            this.ch_shape.Text = "Shape";
            this.ch_shape.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ch_shape.Width = 100;
            // 
            // ch_FrcL
            // 
            this.ch_FrcL.HeaderSorter = null;
            this.ch_FrcL.Text = "FrcL";
            this.ch_FrcL.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ch_FrcL.Width = 30;
            // 
            // ch_ILC
            // 
            this.ch_ILC.HeaderSorter = null;
            this.ch_ILC.Text = "Ilc";
            this.ch_ILC.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ch_ILC.Width = 25;
            // 
            // ch_ID
            // 
            this.ch_ID.HeaderSorter = null;
            this.ch_ID.Text = "ID";
            this.ch_ID.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ch_ID.Width = 120;
            // 
            // imgs_shape
            // 
            this.imgs_shape.ImageSize = new System.Drawing.Size(0x10, 0x10);
            // 
            // imgs_state
            // 
            this.imgs_state.ImageSize = new System.Drawing.Size(0x10, 0x10);
            // 
            // panel_Detail
            // 
            this.panel_Detail.BackColor = System.Drawing.Color.White;
            this.panel_Detail.Controls.Add(this.tpsLabel_GeneralInfo);
            this.panel_Detail.Controls.Add(this.button_frame);
            this.panel_Detail.Controls.Add(this.tpsLabel_ShapePar);
            this.panel_Detail.Controls.Add(this.button_pgmedit);
            this.panel_Detail.Controls.Add(this.button_Offs);
            this.panel_Detail.Controls.Add(this.button_CD);
            this.panel_Detail.Controls.Add(this.button_FD);
            this.panel_Detail.Controls.Add(this.tpsLabel_cdInfo2);
            this.panel_Detail.Controls.Add(this.tpsLabel_cdInfo1);
            this.panel_Detail.Controls.Add(this.tpsLabel_cdN);
            this.panel_Detail.Controls.Add(this.tpsLabel_Process);
            this.panel_Detail.Controls.Add(this.tpsLabel_Ilc);
            this.panel_Detail.Controls.Add(this.tpsLabel_fdV);
            this.panel_Detail.Controls.Add(this.tpsLabel_fdN);
            this.panel_Detail.Controls.Add(this.tpsLabel_Tuning);
            this.panel_Detail.Controls.Add(this.tpsLabel_RefVectZ);
            this.panel_Detail.Controls.Add(this.tpsLabel_RefVectX);
            this.panel_Detail.Controls.Add(this.tpsLabel_Frame);
            this.panel_Detail.Controls.Add(this.tpsLabel_Size);
            this.panel_Detail.Controls.Add(this.tpsLabel_Shape);
            this.panel_Detail.Controls.Add(this.tpsLabel_infoID);
            this.panel_Detail.Controls.Add(this.tpsLabel_offsetN);
            this.panel_Detail.Controls.Add(this.tpsLabel_offset);
            this.panel_Detail.Location = new System.Drawing.Point(0x126, 0x1b);
            this.panel_Detail.Name = "panel_Detail";
            this.panel_Detail.Size = new System.Drawing.Size(0x158, 320);
            this.panel_Detail.Visible = false;
            // 
            // tpsLabel_GeneralInfo
            // 
            this.tpsLabel_GeneralInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tpsLabel_GeneralInfo.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font11;
            this.tpsLabel_GeneralInfo.Location = new System.Drawing.Point(80, 0x4d);
            this.tpsLabel_GeneralInfo.Multiline = true;
            this.tpsLabel_GeneralInfo.Size = new System.Drawing.Size(220, 24);
            this.tpsLabel_GeneralInfo.TabIndex = 0x19;
            this.tpsLabel_GeneralInfo.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_GeneralInfo.Title = "";
            // 
            // button_frame
            // 
            this.button_frame.BackColor = System.Drawing.SystemColors.HighlightText;
            this.button_frame.BackgroundImage = null;
            this.button_frame.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.button_frame.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font15b;
            this.button_frame.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.button_frame.Image = null;
            this.button_frame.Location = new System.Drawing.Point(0x125, 0x57);
            this.button_frame.Size = new System.Drawing.Size(0x30, 0x30);
            this.button_frame.TabIndex = 0x13;
            this.button_frame.Text = "";
            this.button_frame.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.TopLeft;
            this.button_frame.Click += new EventHandler(this.button_frame_Click);
            // 
            // tpsLabel_ShapePar
            // 
            this.tpsLabel_ShapePar.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tpsLabel_ShapePar.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font11;
            this.tpsLabel_ShapePar.Location = new System.Drawing.Point(80, 0x34);
            this.tpsLabel_ShapePar.Multiline = true;
            this.tpsLabel_ShapePar.Size = new System.Drawing.Size(220, 20);
            this.tpsLabel_ShapePar.TabIndex = 0x18;
            this.tpsLabel_ShapePar.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_ShapePar.Title = "";
            // 
            // button_pgmedit
            // 
            this.button_pgmedit.BackColor = System.Drawing.SystemColors.HighlightText;
            this.button_pgmedit.BackgroundImage = null;
            this.button_pgmedit.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.button_pgmedit.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font15b;
            this.button_pgmedit.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.button_pgmedit.Image = null;
            this.button_pgmedit.Location = new System.Drawing.Point(0x125, 15);
            this.button_pgmedit.Size = new System.Drawing.Size(0x30, 0x30);
            this.button_pgmedit.TabIndex = 0x17;
            this.button_pgmedit.Text = "";
            this.button_pgmedit.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.TopLeft;
            this.button_pgmedit.Click += new EventHandler(this.button_pgmedit_Click);
            // 
            // button_Offs
            // 
            this.button_Offs.BackColor = System.Drawing.SystemColors.HighlightText;
            this.button_Offs.BackgroundImage = null;
            this.button_Offs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.button_Offs.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font15b;
            this.button_Offs.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.button_Offs.Image = null;
            this.button_Offs.Location = new System.Drawing.Point(0x125, 0x119);
            this.button_Offs.Size = new System.Drawing.Size(0x30, 0x30);
            this.button_Offs.TabIndex = 0x16;
            this.button_Offs.Text = "";
            this.button_Offs.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.TopLeft;
            this.button_Offs.Click += new EventHandler(this.button_Offs_Click);
            // 
            // button_CD
            // 
            this.button_CD.BackColor = System.Drawing.SystemColors.HighlightText;
            this.button_CD.BackgroundImage = null;
            this.button_CD.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.button_CD.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font15b;
            this.button_CD.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.button_CD.Image = null;
            this.button_CD.Location = new System.Drawing.Point(0x125, 0x9f);
            this.button_CD.Size = new System.Drawing.Size(0x30, 0x30);
            this.button_CD.TabIndex = 0x15;
            this.button_CD.Text = "";
            this.button_CD.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.TopLeft;
            this.button_CD.Click += new EventHandler(this.button_CD_Click);
            // 
            // button_FD
            // 
            this.button_FD.BackColor = System.Drawing.SystemColors.HighlightText;
            this.button_FD.BackgroundImage = null;
            this.button_FD.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.button_FD.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font15b;
            this.button_FD.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.button_FD.Image = null;
            this.button_FD.Location = new System.Drawing.Point(0x125, 0xe7);
            this.button_FD.Size = new System.Drawing.Size(0x30, 0x30);
            this.button_FD.TabIndex = 20;
            this.button_FD.Text = "";
            this.button_FD.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.TopLeft;
            this.button_FD.Click += new EventHandler(this.button_FD_Click);
            // 
            // tpsLabel_cdInfo2
            // 
            this.tpsLabel_cdInfo2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tpsLabel_cdInfo2.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font11;
            this.tpsLabel_cdInfo2.Location = new System.Drawing.Point(80, 0xc5);
            this.tpsLabel_cdInfo2.Multiline = true;
            this.tpsLabel_cdInfo2.Size = new System.Drawing.Size(220, 20);
            this.tpsLabel_cdInfo2.TabIndex = 15;
            this.tpsLabel_cdInfo2.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_cdInfo2.Title = "";
            // 
            // tpsLabel_cdInfo1
            // 
            this.tpsLabel_cdInfo1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tpsLabel_cdInfo1.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font11;
            this.tpsLabel_cdInfo1.Location = new System.Drawing.Point(80, 0xad);
            this.tpsLabel_cdInfo1.Multiline = true;
            this.tpsLabel_cdInfo1.Size = new System.Drawing.Size(220, 20);
            this.tpsLabel_cdInfo1.TabIndex = 14;
            this.tpsLabel_cdInfo1.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_cdInfo1.Title = "";
            // 
            // tpsLabel_cdN
            // 
            this.tpsLabel_cdN.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tpsLabel_cdN.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font11;
            this.tpsLabel_cdN.Location = new System.Drawing.Point(80, 0x95);
            this.tpsLabel_cdN.Multiline = true;
            this.tpsLabel_cdN.Size = new System.Drawing.Size(220, 0x18);
            this.tpsLabel_cdN.TabIndex = 13;
            this.tpsLabel_cdN.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_cdN.Title = "";
            // 
            // tpsLabel_Process
            // 
            this.tpsLabel_Process.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tpsLabel_Process.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel_Process.Location = new System.Drawing.Point(1, 0x95);
            this.tpsLabel_Process.Multiline = true;
            this.tpsLabel_Process.Size = new System.Drawing.Size(0x4f, 0x18);
            this.tpsLabel_Process.TabIndex = 12;
            this.tpsLabel_Process.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_Process.Title = "Process";
            // 
            // tpsLabel_Ilc
            // 
            this.tpsLabel_Ilc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tpsLabel_Ilc.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font11;
            this.tpsLabel_Ilc.Location = new System.Drawing.Point(80, 0x10d);
            this.tpsLabel_Ilc.Multiline = true;
            this.tpsLabel_Ilc.Size = new System.Drawing.Size(220, 20);
            this.tpsLabel_Ilc.TabIndex = 10;
            this.tpsLabel_Ilc.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_Ilc.Title = "";
            // 
            // tpsLabel_fdV
            // 
            this.tpsLabel_fdV.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tpsLabel_fdV.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font11;
            this.tpsLabel_fdV.Location = new System.Drawing.Point(80, 0xf5);
            this.tpsLabel_fdV.Multiline = true;
            this.tpsLabel_fdV.Size = new System.Drawing.Size(220, 20);
            this.tpsLabel_fdV.TabIndex = 9;
            this.tpsLabel_fdV.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_fdV.Title = "";
            // 
            // tpsLabel_fdN
            // 
            this.tpsLabel_fdN.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tpsLabel_fdN.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font11;
            this.tpsLabel_fdN.Location = new System.Drawing.Point(80, 0xdd);
            this.tpsLabel_fdN.Multiline = true;
            this.tpsLabel_fdN.Size = new System.Drawing.Size(220, 0x18);
            this.tpsLabel_fdN.TabIndex = 8;
            this.tpsLabel_fdN.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_fdN.Title = "";
            // 
            // tpsLabel_Tuning
            // 
            this.tpsLabel_Tuning.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tpsLabel_Tuning.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel_Tuning.Location = new System.Drawing.Point(1, 0xdd);
            this.tpsLabel_Tuning.Multiline = true;
            this.tpsLabel_Tuning.Size = new System.Drawing.Size(0x4f, 0x18);
            this.tpsLabel_Tuning.TabIndex = 7;
            this.tpsLabel_Tuning.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_Tuning.Title = "Tuning";
            // 
            // tpsLabel_RefVectZ
            // 
            this.tpsLabel_RefVectZ.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tpsLabel_RefVectZ.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font11;
            this.tpsLabel_RefVectZ.Location = new System.Drawing.Point(80, 0x7d);
            this.tpsLabel_RefVectZ.Multiline = true;
            this.tpsLabel_RefVectZ.Size = new System.Drawing.Size(220, 20);
            this.tpsLabel_RefVectZ.TabIndex = 6;
            this.tpsLabel_RefVectZ.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_RefVectZ.Title = "";
            // 
            // tpsLabel_RefVectX
            // 
            this.tpsLabel_RefVectX.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tpsLabel_RefVectX.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font11;
            this.tpsLabel_RefVectX.Location = new System.Drawing.Point(80, 0x65);
            this.tpsLabel_RefVectX.Multiline = true;
            this.tpsLabel_RefVectX.Size = new System.Drawing.Size(220, 20);
            this.tpsLabel_RefVectX.TabIndex = 5;
            this.tpsLabel_RefVectX.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_RefVectX.Title = "";
            // 
            // tpsLabel_Frame
            // 
            this.tpsLabel_Frame.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tpsLabel_Frame.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel_Frame.Location = new System.Drawing.Point(1, 0x4d);
            this.tpsLabel_Frame.Multiline = true;
            this.tpsLabel_Frame.Size = new System.Drawing.Size(0x4f, 0x18);
            this.tpsLabel_Frame.TabIndex = 4;
            this.tpsLabel_Frame.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_Frame.Title = "Frame";
            // 
            // tpsLabel_Size
            // 
            this.tpsLabel_Size.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tpsLabel_Size.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font11;
            this.tpsLabel_Size.Location = new System.Drawing.Point(80, 0x1b);
            this.tpsLabel_Size.Multiline = true;
            this.tpsLabel_Size.Size = new System.Drawing.Size(220, 0x18);
            this.tpsLabel_Size.TabIndex = 3;
            this.tpsLabel_Size.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_Size.Title = "";
            // 
            // tpsLabel_Shape
            // 
            this.tpsLabel_Shape.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tpsLabel_Shape.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel_Shape.Location = new System.Drawing.Point(1, 3);
            this.tpsLabel_Shape.Multiline = true;
            this.tpsLabel_Shape.Size = new System.Drawing.Size(0x4f, 0x18);
            this.tpsLabel_Shape.TabIndex = 2;
            this.tpsLabel_Shape.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_Shape.Title = "Shape";
            // 
            // tpsLabel_infoID
            // 
            this.tpsLabel_infoID.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tpsLabel_infoID.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font11;
            this.tpsLabel_infoID.Location = new System.Drawing.Point(80, 3);
            this.tpsLabel_infoID.Multiline = true;
            this.tpsLabel_infoID.Size = new System.Drawing.Size(220, 0x18);
            this.tpsLabel_infoID.TabIndex = 1;
            this.tpsLabel_infoID.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_infoID.Title = "";
            // 
            // tpsLabel_offsetN
            // 
            this.tpsLabel_offsetN.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tpsLabel_offsetN.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font11;
            this.tpsLabel_offsetN.Location = new System.Drawing.Point(80, 0x125);
            this.tpsLabel_offsetN.Multiline = true;
            this.tpsLabel_offsetN.Size = new System.Drawing.Size(220, 0x18);
            this.tpsLabel_offsetN.TabIndex = 0x11;
            this.tpsLabel_offsetN.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_offsetN.Title = "";
            // 
            // tpsLabel_offset
            // 
            this.tpsLabel_offset.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tpsLabel_offset.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel_offset.Location = new System.Drawing.Point(1, 0x125);
            this.tpsLabel_offset.Multiline = true;
            this.tpsLabel_offset.Size = new System.Drawing.Size(0x4f, 0x18);
            this.tpsLabel_offset.TabIndex = 0x10;
            this.tpsLabel_offset.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.tpsLabel_offset.Title = "Offset";
            // 
            // menuItem_Advanced
            // 
            this.menuItem_Advanced.Checked = false;
            this.menuItem_Advanced.DockToRight = false;
            this.menuItem_Advanced.Enabled = true;
            this.menuItem_Advanced.Image = null;
            this.menuItem_Advanced.ImageSelected = null;
            this.menuItem_Advanced.Index = 2;
            this.menuItem_Advanced.Pressed = false;
            this.menuItem_Advanced.Text = "Advanced";
            this.menuItem_Advanced.Width = 128;
            this.menuItem_Advanced.Click += new EventHandler(this.menuItem_Advanced_Click);
            // 
            // View_ShapeTunning
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.panel_Detail);
            this.Controls.Add(this.lv_Instrutions);
            this.MainMenu.MenuItems.Add(this.menuItem_setting);
            this.MainMenu.MenuItems.Add(this.menuItem_Refresh);
            this.MainMenu.MenuItems.Add(this.menuItem_Advanced);
            this.MainMenu.MenuItems.Add(this.menuItem_Back);
            this.Size = new System.Drawing.Size(640, 390);
            this.Text = "Shape tuning [T_ROB1]";
            this.Controls.SetChildIndex(this.lv_Instrutions, 0);
            this.Controls.SetChildIndex(this.panel_Detail, 0);
            this.panel_Detail.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region _InitializeImgList: Init the two image lists for the ListView
        /// <summary>
        /// Called from _InitResources. Both lists are cleared before filling, so a second call
        /// rebuilds them instead of appending a second set of icons.
        /// </summary>
        private void _InitializeImgList()
        {
            // imgs_shape is the list view's SmallImageList, used for the icon in the shape column
            // of each row.
            this.imgs_shape.Images.Clear();
            // Image order must match the int values of ml.SHAPETYPE, which _FillSingleInstruction
            // uses directly as ImageIndex.
            this.imgs_shape.Images.Add(GRM.GetEmbeddedImage("W_16X16 Circle.png"));
            this.imgs_shape.Images.Add(GRM.GetEmbeddedImage("W_16X16 Rectangle.png"));
            this.imgs_shape.Images.Add(GRM.GetEmbeddedImage("W_16X16 Slot.png"));
            this.imgs_shape.Images.Add(GRM.GetEmbeddedImage("W_16X16 Hex.png"));
            this.imgs_shape.Images.Add(GRM.GetEmbeddedImage("W_16X16 WristCircle.png"));
            this.imgs_shape.Images.Add(GRM.GetEmbeddedImage("W_16X16 CAD.png"));
            // imgs_state is the list view's SubItemsImageList, used for the FrcL and ILC columns.
            this.imgs_state.Images.Clear();
            // Image order is the index used by TuningState casts in the state columns. Indices 2
            // and 3 both show red, so two distinct states share the same icon.
            this.imgs_state.Images.Add(GRM.GetEmbeddedImage("W_16X16 Gray.png"));
            this.imgs_state.Images.Add(GRM.GetEmbeddedImage("W_16X16 Green.png"));
            this.imgs_state.Images.Add(GRM.GetEmbeddedImage("W_16X16 Red.png"));
            this.imgs_state.Images.Add(GRM.GetEmbeddedImage("W_16X16 Red.png"));
            // All five edit buttons on the detail panel share the same parameter-edit icon, and
            // their Text stays empty.
            this.button_CD.Image = GRM.GetEmbeddedImage("W_32X32 ParaEdit.png");
            this.button_FD.Image = GRM.GetEmbeddedImage("W_32X32 ParaEdit.png");
            this.button_frame.Image = GRM.GetEmbeddedImage("W_32X32 ParaEdit.png");
            this.button_Offs.Image = GRM.GetEmbeddedImage("W_32X32 ParaEdit.png");
            this.button_pgmedit.Image = GRM.GetEmbeddedImage("W_32X32 ParaEdit.png");
        }
        #endregion

        #region _DisposeTpsLabel: Dispose a TpsLabel.
        // Parameters:
        //      tl: the TpsLabel to be disposed.
        private void _DisposeTpsLabel(TpsLabel tl)
        {
            // A null label is ignored.
            if (tl != null)
            {
                tl.Dispose();
            }
            tl = null;
        }
        #endregion

        #region _InitResources: Init resources used by this TpsView.
        /// <summary>
        /// Replaces the placeholder texts from InitializeComponent with localized strings. The
        /// caption set here is later overwritten by _SetCaption when SetUp runs.
        /// </summary>
        private void _InitResources()
        {
            // Until SetUp runs, the caption has no task or module suffix.
            this.Text = GRM.TpsRM.GetString("TXT_CAPTION_SHAPETUNE");
            this.menuItem_Back.Text = GRM.TpsRM.GetString("TXT_MENU_BACK");
            this.menuItem_Refresh.Text = GRM.TpsRM.GetString("TXT_MENU_REFRESH");
            this.menuItem_setting.Text = GRM.TpsRM.GetString("TXT_MENU_SETTINGS");
            this.ch_shape.Text = GRM.TpsRM.GetString("TXT_TUNE_ROWSHAPE");
            this.ch_FrcL.Text = GRM.TpsRM.GetString("TXT_TUNE_ROWFRCL");
            this.ch_ILC.Text = GRM.TpsRM.GetString("TXT_TUNE_ROWILC");
            this.ch_ID.Text = GRM.TpsRM.GetString("TXT_TUNE_ROWID");
            this.tpsLabel_Frame.Text = GRM.TpsRM.GetString("TXT_TUNE_LABELFRAME");
            this.tpsLabel_offset.Text = GRM.TpsRM.GetString("TXT_TUNE_LABELOFFS");
            this.tpsLabel_Process.Text = GRM.TpsRM.GetString("TXT_TUNE_PROCESSNAME");
            this.tpsLabel_Tuning.Text = GRM.TpsRM.GetString("TXT_TUNE_LABELTUNE");
            this.tpsLabel_Shape.Text = GRM.TpsRM.GetString("TXT_TUNE_ROWSHAPE");
            this.menuItem_Advanced.Text = GRM.TpsRM.GetString("TXT_MENU_ADVANCED");
            // Images are loaded last. The button images need the buttons that InitializeComponent
            // created.
            this._InitializeImgList();
        }
        #endregion

        #region _InitControls: init the controls of the user interface.
        /// <summary>
        /// Adds the controls that the designer does not create: the refresh progress line, the
        /// block indicator in the top-right area and four horizontal separators in the detail
        /// panel. Each separator is as wide as panel_Detail, so panel_Detail must already have its
        /// final size. Errors are logged and shown, and construction then continues.
        /// </summary>
        private void _InitControls()
        {
            try
            {
                this.dpl_Refresh = new DynamicProgressLine();
                // The progress line sits at the same position as the top of the instruction list.
                this.dpl_Refresh.Location = new System.Drawing.Point(0, 0x19);
                // The progress line is added to the form, not to the panel, so it stays visible
                // while the panel is hidden.
                this.Controls.Add(this.dpl_Refresh);

                // The null check means a second call would not add a second indicator.
                if (this.ctrl_BlockIndicator == null)
                {
                    this.ctrl_BlockIndicator = new CtrlBlockingIndicator();
                    this.ctrl_BlockIndicator.Location = new System.Drawing.Point(500, 0);
                    this.Controls.Add(this.ctrl_BlockIndicator);
                    // BringToFront keeps the indicator above the list and panel that
                    // InitializeComponent added earlier.
                    this.ctrl_BlockIndicator.BringToFront();
                }

                // The first separator uses its own fixed position, while the other three copy the
                // Location of a section title label.
                this._sep1 = new SeperateLine(this.panel_Detail.Width, 1);
                this._sep1.Location = new System.Drawing.Point(1, 0x4b);
                this.panel_Detail.Controls.Add(this._sep1);
                this._sep1.BringToFront();
                this._sep2 = new SeperateLine(this.panel_Detail.Width, 1);
                // The separators are placed at the label positions of the Tuning, Process and
                // Offset sections so they mark section starts.
                this._sep2.Location = this.tpsLabel_Tuning.Location;
                this.panel_Detail.Controls.Add(this._sep2);
                this._sep2.BringToFront();
                this._sep3 = new SeperateLine(this.panel_Detail.Width, 1);
                this._sep3.Location = this.tpsLabel_Process.Location;
                this.panel_Detail.Controls.Add(this._sep3);
                this._sep3.BringToFront();
                this._sep4 = new SeperateLine(this.panel_Detail.Width, 1);
                this._sep4.Location = this.tpsLabel_offset.Location;
                this.panel_Detail.Controls.Add(this._sep4);
                this._sep4.BringToFront();
            }
            catch (System.SystemException ex)
            {
                // An exception here is reported, but the constructor still goes on to load
                // resources and connect, so the form opens without the controls that were not
                // created.
                FPDebug.WriteToLog("SystemException with _InitControls", DebugLevel.General);
                GRM.ShowExceptionMsg(this, "_InitControls " + ex.Message);
            }
            catch (LsCut_Exception ex)
            {
                FPDebug.WriteToLog("LsCut_Exception with _InitControls", DebugLevel.General);
                GRM.ShowExceptionMsg(this, "_InitControls " + ex.Message);

            }
        }
        #endregion

        #region _ConnectToController
        /// <summary>
        /// Looks up CW_State in the module CwInterfaceData of task T_ROB1 and subscribes to its
        /// ValueChanged event. A failed lookup is logged and shown. The block indicator then
        /// receives no change events, and it is updated only when SetUp calls _LinkCWModeWithUI.
        /// </summary>
        private void _ConnectToController()
        {
            try
            {
                this._rdCW_State = SDKWrapper.GetController().Rapid.GetTask(SDKWrapper.T_ROB1).GetRapidData("CwInterfaceData", "CW_State");
                if (this._rdCW_State != null)
                {
                    this._rdCW_State.ValueChanged += new DataValueChangedEventHandler(this._rdCW_State_ValueChanged);
                }
            }
            catch (ABB.Robotics.GeneralException ex)
            {
                FPDebug.WriteToLog("GeneralException with _ConnectToController", DebugLevel.General);
                GRM.ShowExceptionMsg(this, "_ConnectToController() " + ex.Message);
            }
            catch (System.Exception ex)
            {
                FPDebug.WriteToLog("SystemException with _ConnectToController", DebugLevel.General);
                GRM.ShowExceptionMsg(this, "_ConnectToController() " + ex.Message);
            }
        }
        #endregion

        #region _LinkCWModeWithUI
        /// <summary>
        /// Maps the CW_State bit flags onto the block indicator. It runs from SetUp and, through
        /// _rdCW_State_ValueChanged, on every CW_State change, always on the UI thread. Read or
        /// parse errors are logged at the RapidGet level and shown, and the indicator keeps its
        /// previous state.
        /// </summary>
        private void _LinkCWModeWithUI()
        {
            try
            {
                // The RAPID value is read as text, parsed as double and rounded to an int before
                // the flag bits are tested. For example, "5" gives 5 = 0b101.
                int i = (int)System.Math.Round(System.Convert.ToDouble(this._rdCW_State.Value.ToString()), 0);
                // A set flag clears the matching block indicator, and a clear flag sets it.
                if ((i & GRM._CW_LASERGAS) > 0)
                {
                    this.ctrl_BlockIndicator.BlockLaser = false;
                }
                else
                {
                    this.ctrl_BlockIndicator.BlockLaser = true;
                }
                if ((i & GRM._CW_Process) > 0)
                {
                    this.ctrl_BlockIndicator.BlockProcess = false;
                }
                else
                {
                    this.ctrl_BlockIndicator.BlockProcess = true;
                }
                if ((i & GRM._CW_FRIC_TUNE) > 0)
                {
                    this.ctrl_BlockIndicator.BlockFric = false;
                }
                else
                {
                    this.ctrl_BlockIndicator.BlockFric = true;
                }
                // The ILC init flag takes precedence. The continuous indicator is shown only when
                // init is not set.
                if ((i & GRM._CW_ILC_INIT) > 0)
                {
                    this.ctrl_BlockIndicator.ActiveILC = true;
                    this.ctrl_BlockIndicator.ContILC = false;
                }
                else if ((i & GRM._CW_ILC_CONT) > 0)
                {
                    this.ctrl_BlockIndicator.ActiveILC = false;
                    this.ctrl_BlockIndicator.ContILC = true;
                }
                else
                {
                    this.ctrl_BlockIndicator.ActiveILC = false;
                    this.ctrl_BlockIndicator.ContILC = false;
                }
            }
            catch (ABB.Robotics.GeneralException ex)
            {
                // The RapidGet debug level groups this with other failures to read RAPID data.
                FPDebug.WriteToLog("_LinkCWModeWithUI ", DebugLevel.RapidGet);
                GRM.ShowExceptionMsg(this, "_LinkCWModeWithUI: " + ex.Message);
            }
            catch (System.Exception ex)
            {
                FPDebug.WriteToLog("_LinkCWModeWithUI", DebugLevel.RapidGet);
                GRM.ShowExceptionMsg(this, "_LinkCWModeWithUI: " + ex.Message);
            }
        }
        #endregion

        #region _IsAuto
        /// <summary>
        /// Returns true in automatic operating mode. Within this class it gates only
        /// button_frame_Click.
        /// </summary>
        private bool _IsAuto()
        {
            // The warning is shown here, so callers only need to return.
            if (SDKWrapper.GetController().OperatingMode == ControllerOperatingMode.Auto)
            {
                GRM.ShowWarningMsg(this, GRM.TpsRM.GetString("TXT_NOTMANUALMODE"));
                return true;
            }
            return false;
        }
        #endregion

        #region _IsRunning
        /// <summary>
        /// Returns true while RAPID execution is running. Refresh from the menu, and the friction,
        /// cut-data, offset and frame editors, all call this and stop on true. The program editor
        /// button does not.
        /// </summary>
        private bool _IsRunning()
        {
            // Editors are blocked while RAPID runs. The warning is shown here.
            if (SDKWrapper.GetController().Rapid.ExecutionStatus == ExecutionStatus.Running)
            {
                GRM.ShowWarningMsg(this, GRM.TpsRM.GetString("TXT_PGMRUNNING"));
                return true;
            }
            return false;
        }
        #endregion

        #region _rdCW_State_ValueChanged
        /// <summary>
        /// ValueChanged is raised on a controller event thread. BeginInvoke queues the same handler
        /// on the UI thread without waiting, where InvokeRequired is false and the indicator is
        /// updated.
        /// </summary>
        private void _rdCW_State_ValueChanged(object sender, DataValueChangedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new DataValueChangedEventHandler(this._rdCW_State_ValueChanged), new object[] { sender, e });
                return;
            }
            this._LinkCWModeWithUI();
        }
        #endregion

        #region menuItem_OK_Click
        /// <summary>
        /// Back closes this view through CloseMe.
        /// </summary>
        private void menuItem_OK_Click(object sender, System.EventArgs e)
        {
            this.CloseMe();
        }
        #endregion

        #region menuItem_setup_Click
        /// <summary>
        /// The settings view is created once and reused. Its Closed handler is attached only at
        /// creation, so reopening does not stack handlers. SetUp runs before each showing so the
        /// view reflects current values.
        /// </summary>
        private void menuItem_setup_Click(object sender, System.EventArgs e)
        {
            if (this.form_Configuration == null)
            {
                this.form_Configuration = new View_TuneSetting();
                this.form_Configuration.Closed += new System.EventHandler(this.form_Configuration_Closed);
            }
            this.form_Configuration.SetUp();
            this.form_Configuration.BringToFront();
            this.form_Configuration.Visible = true;
            this.form_Configuration.ShowMe(this);
        }
        #endregion

        #region form_Configuration_Closed
        /// <summary>
        /// Runs when the settings view closes, and refreshes only if ScopeChanged is true.
        /// </summary>
        private void form_Configuration_Closed(object sender, System.EventArgs e)
        {
            // The list is refreshed only when the settings view reports that the scope changed.
            if (this.form_Configuration.ScopeChanged)
            {
                this.SetUp();
            }
        }
        #endregion

        #region menuItem_Refresh_Click
        /// <summary>
        /// Manual refresh is refused while RAPID runs. _IsRunning has already shown the warning.
        /// </summary>
        private void menuItem_Refresh_Click(object sender, System.EventArgs e)
        {
            if (this._IsRunning())
            {
                return;
            }
            this._TriggerFresh();
        }
        #endregion

        #region UpdateWhenPgmChanged
        /// <summary>
        /// Public hook for program-change notifications. Every guard returns silently, without a
        /// message, unlike the Refresh menu, which warns.
        /// </summary>
        public void UpdateWhenPgmChanged(ProgramChangedEventArgs e)
        {
            // As in SetUp, no refresh is started while RAPID runs.
            if (SDKWrapper.GetController().Rapid.ExecutionStatus == ExecutionStatus.Running)
            {
                return;
            }
            // Only the Changed kind of notification is handled. Any other ProgramChangeType
            // returns here.
            if (e.ProgramChangeType != ProgramChangeType.Changed)
            {
                return;
            }

            // Only a change to the setting module's own content triggers a refresh, and only while
            // RAPID is stopped.
            if (e.Name.ToLower() != SDKWrapper.SettingModuleName.ToLower())
            {
                return;
            }
            this._TriggerFresh();
        }
        #endregion

        #region _TriggerFresh
        /// <summary>
        /// Starts an asynchronous reparse. On success the list is filled in shape_RefreshEnd, on
        /// the UI thread.
        /// </summary>
        private void _TriggerFresh()
        {
            // The form stays disabled with the progress line running until shape_RefreshEnd,
            // _FillTree or a selection change re-enables it. An exception from StartRefresh is
            // reported here and stops the progress line and re-enables the form.
            this.dpl_Refresh.Start(3000);
            // The form is disabled so the list, menus and buttons cannot start a second refresh or
            // read half-built parser data while this one runs.
            this.Enabled = false;
            try
            {
                // StartRefresh takes the completion handler and returns. The rows are filled
                // later, in shape_RefreshEnd.
                SDKWrapper.ShapeController.StartRefresh(new RefreshEndEventHandler(this.shape_RefreshEnd));
            }
            catch (LsCut_Exception ex)
            {
                this.dpl_Refresh.Stop();
                this.Enabled = true;
                FPDebug.WriteToLog("LsCut_Exception with fresh shape view", DebugLevel.General);
                GRM.ShowExceptionMsg(this, ex.Message);
            }
            catch (System.Exception ex)
            {
                this.dpl_Refresh.Stop();
                this.Enabled = true;
                FPDebug.WriteToLog("SystemException with fresh shape view", DebugLevel.General);
                GRM.ShowExceptionMsg(this, ex.Message);
            }
        }
        #endregion

        #region SetUp
        /// <summary>
        /// Public entry to reload the view. Within this class, it is called after the settings view
        /// closes with a scope change and after the advanced view closes. The caption and block
        /// indicator are refreshed before the running check, so they stay current even when the
        /// list cannot be rebuilt.
        /// </summary>
        public void SetUp()
        {
            this._SetCaption();
            this._LinkCWModeWithUI();
            // The caption and block indicators are updated even while running, but the list is
            // refreshed only when stopped.
            if (SDKWrapper.GetController().Rapid.ExecutionStatus == ExecutionStatus.Running)
            {
                return;
            }
            this._TriggerFresh();
        }
        #endregion

        #region ShowLatestInstructLine
        /// <summary>
        /// Public hook that moves the list selection to the instruction under the motion pointer. A
        /// match sets SelectedIndex, which runs the selection handler and refills the detail panel.
        /// </summary>
        public void ShowLatestInstructLine()
        {
            // The progress line stops and the form is re-enabled before anything is checked, so
            // every early return still leaves the view usable.
            this.dpl_Refresh.Stop();
            this.Enabled = true;
            try
            {
                // The motion pointer comes from SDKWrapper.MotionTask, which may be a different
                // task from SettingTaskName. Only the module name is compared below.
                ProgramPointer programPointer = SDKWrapper.MotionTask.MotionPointer;
                string mod = programPointer.Module;
                // Module names are compared case-insensitively. A pointer in any other module
                // leaves the selection unchanged.
                if (mod.ToLower() != SDKWrapper.SettingModuleName.ToLower())
                {
                    return;
                }
                int row = programPointer.Start.Row;
                // A negative row means the pointer has no valid position, and the selection is
                // left as it is.
                if (row < 0)
                {
                    return;
                }
                // Reselection happens only when the motion pointer has moved to another row, so
                // the user's own selection is not overridden on every call.
                if (row == this._lastRow)
                {
                    return;
                }
                // _lastRow is updated before the search, so a row that matches no instruction is
                // not searched again until the pointer moves.
                this._lastRow = row;
                // Row i of the list is assumed to be mid layer i, because _FillTree adds one item
                // per layer in the same order.
                for (int i = 0; i < this.lv_Instrutions.Items.Count; i++)
                {
                    // The loop is bounded by the list's item count, not by the mid-layer count, so
                    // rows not yet filled are never matched.
                    MiddleLayer ml = SDKWrapper.GetParserHelper.GetAllMidLayers[i];
                    if (ml.LINEINDEX == row)
                    {
                        this.lv_Instrutions.SelectedIndex = i;
                        this.lv_Instrutions.EnsureVisible(i);
                        return;
                    }
                }
            }
            catch (ABB.Robotics.GeneralException ex)
            {
                // Each handler stops the progress line and re-enables the form again, so a failure
                // still leaves the view usable.
                this.dpl_Refresh.Stop();
                this.Enabled = true;
                FPDebug.WriteToLog("GeneralException with ShowLatestInstructLine ", DebugLevel.General);
                GRM.ShowExceptionMsg(this, "GeneralException with ShowLatestInstructLine  " + ex.Message);
            }
            catch (LsCut_Exception ex)
            {
                this.dpl_Refresh.Stop();
                this.Enabled = true;
                FPDebug.WriteToLog("LsCut_Exception with ShowLatestInstructLine ", DebugLevel.General);
                GRM.ShowExceptionMsg(this, ex.Message);
            }
            catch (System.SystemException ex)
            {
                this.dpl_Refresh.Stop();
                this.Enabled = true;
                FPDebug.WriteToLog("SystemException with ShowLatestInstructLine ", DebugLevel.General);
                GRM.ShowExceptionMsg(this, ex.Message);
            }
        }
        #endregion

        #region _ReadAllILC
        /// <summary>
        /// Reads the ILC file of every listed layer and sets the ILC column icon. As a side effect,
        /// _ReadID also writes the ID label for each layer. The selection made afterwards in
        /// _FillTree clears and rewrites that label for the chosen row.
        /// </summary>
        private void _ReadAllILC()
        {
            for (int i = 0; i < this.lv_Instrutions.Items.Count; i++)
            {
                // Layers are fetched by row index, relying on _FillTree adding one row per mid
                // layer in list order.
                MiddleLayer ml = SDKWrapper.GetParserHelper.GetAllMidLayers[i];
                // Layers whose ILC state is NotDefined keep the icon set when the row was created.
                if (ml == null || ml.ILCSTATE == TuningState.NotDefined)
                {
                    continue;
                }
                // Sub-item 2 is the ILC column, after shape text at index 0 and FrcL at 1.
                ListViewSubItem lvsi = this.lv_Instrutions.Items[i].SubItems[2];
                this._ReadID(ml);

                // ParseILCFile uses _selectID, which _ReadID has just set for this layer. A return
                // of 0 fills date, time and iteration count, 1 means not tuned, and anything else
                // is an error.
                ILCFileParser ilcp = new ILCFileParser();
                // A new parser is created for each layer, so no parse result carries over from one
                // layer to the next.
                int rt = ilcp.ParseILCFile(this._selectID);
                if (rt == 0)
                {
                    ml.FillILC(ilcp.GetDate, ilcp.GetTime, ilcp.IterationCount);
                }
                else if (rt == 1)
                {
                    ml.ILCSTATE = TuningState.NotTune;
                }
                else
                {
                    ml.ILCSTATE = TuningState.ErrTune;
                }
                // The icon index is the TuningState value, so the enum order must match the order
                // of imgs_state.
                lvsi.ImageIndex = (int)ml.ILCSTATE;
            }
        }
        #endregion

        #region _ReadILC
        //Parameters:
        //     ml: The middle layer that is selected in the ListView now.
        private void _ReadILC(ref MiddleLayer ml)
        {
            // Reads the ILC file again for the selected layer and updates both its list icon and
            // tpsLabel_Ilc. It depends on _selectID, which the selection handler sets through
            // _ReadID before calling this. A NotDefined layer clears the label and leaves the icon
            // untouched.
            if (ml.ILCSTATE == TuningState.NotDefined)
            {
                this.tpsLabel_Ilc.Text = string.Empty;
                return;
            }
            // SubItems[2] of the selected item is the ILC column of the row being shown.
            ListViewSubItem lvsi = this.lv_Instrutions.SelectedItem.SubItems[2];

            ILCFileParser ilcp = new ILCFileParser();
            int rt = ilcp.ParseILCFile(this._selectID);
            if (rt == 0)
            {
                ml.FillILC(ilcp.GetDate, ilcp.GetTime, ilcp.IterationCount);
            }
            else if (rt == 1)
            {
                ml.ILCSTATE = TuningState.NotTune;
            }
            else
            {
                ml.ILCSTATE = TuningState.ErrTune;
            }
            lvsi.ImageIndex = (int)ml.ILCSTATE;
            // Only the OKTune state gets text. NotTune, ErrTune and any other state clear the
            // label.
            if (ml.ILCSTATE == TuningState.OKTune)
            {
                // The text becomes the ILC prefix, the iteration count, a space, then date and
                // time joined by a comma. For example, count 3 gives prefix + "3 " + date + "," +
                // time.
                this.tpsLabel_Ilc.Text = GRM.TpsRM.GetString("TXT_TUNE_ILC") + ml.ILCITERCOUNT;
                this.tpsLabel_Ilc.Text += " " + ml.ILCDATE + "," + ml.ILCTIME;
            }
            else
            {
                this.tpsLabel_Ilc.Text = string.Empty;
            }
        }
        #endregion

        #region _SetCaption
        /// <summary>
        /// Rebuilds the caption from the resource text and the current setting task and module. A
        /// failure is logged and shown, and the previous caption stays.
        /// </summary>
        private void _SetCaption()
        {
            try
            {
                string s = GRM.TpsRM.GetString("TXT_CAPTION_SHAPETUNE");
                // An empty SettingModuleName takes the "[ ]" branch below.
                string s1 = SDKWrapper.SettingModuleName;
                // The caption becomes caption + "[task/module]", or "[ ]" when no setting module
                // is known.
                if (s1.Length > 0)
                {
                    s = s + "[" + SDKWrapper.SettingTaskName + "/" + s1 + "]";
                }
                else
                {
                    s = s + "[ ]";
                }
                this.Text = s;
            }
            catch (ABB.Robotics.GeneralException ex)
            {
                FPDebug.WriteToLog("GeneralException with _SetCaption ", DebugLevel.RapidGet);
                GRM.ShowExceptionMsg(this, "_SetCaption: " + ex.Message);
            }
            catch (SystemException ex)
            {
                FPDebug.WriteToLog("SystemException with _SetCaption", DebugLevel.RapidGet);
                GRM.ShowExceptionMsg(this, "_SetCaption: " + ex.Message);
            }
        }
        #endregion

        #region _FillTree()
        /// <summary>
        /// Rebuilds the list from the parser's mid layers. It is called only from shape_RefreshEnd,
        /// after the refresh ended without a parser error. On success it stops the progress line
        /// and re-enables the form itself. The no-data return does not, which is why
        /// shape_RefreshEnd stops them again after the call.
        /// </summary>
        private void _FillTree()
        {
            // The selected row is remembered before Clear resets it and is restored after
            // refilling. The first row is used when nothing was selected or the list got shorter.
            if (this.lv_Instrutions.SelectedIndex >= 0)
            {
                this._lastSelected = this.lv_Instrutions.SelectedIndex;
            }
            else
            {
                this._lastSelected = 0;
            }
            // Clear runs before the try, so if filling then throws, the list stays empty rather
            // than showing the old rows.
            this.lv_Instrutions.Items.Clear();
            try
            {
                //no data.
                if ((SDKWrapper.GetParserHelper.GetAllCutInstructions == null) ||
                     (SDKWrapper.GetParserHelper.GetAllCutInstructions.Length <= 0) ||
                     (SDKWrapper.GetParserHelper.GetAllMidLayers == null) ||
                     (SDKWrapper.GetParserHelper.GetAllMidLayers.Count <= 0))
                {
                    // With no instructions or no mid layers, the panel is hidden and its fields
                    // cleared, so nothing from the previous parse remains.
                    this.panel_Detail.Visible = false;
                    this._ResetDetailsUI();
                    return;
                }
                foreach (MiddleLayer ml in SDKWrapper.GetParserHelper.GetAllMidLayers)
                {
                    // One row per mid layer, in list order. ShowLatestInstructLine, _ReadAllILC
                    // and the button handlers rely on this to map a row index to GetAllMidLayers.
                    this.lv_Instrutions.Items.Add(this._FillSingleInstruction(ml));
                }
                // ILC states are read for all rows before a row is selected, because the selection
                // handler reads the ILC file again for that row.
                this._ReadAllILC();
                // For example, a previous selection of 7 with 5 new rows fails 5 > 7, so row 0 is
                // selected. Setting SelectedIndex runs the selection handler, which fills the
                // detail panel for that row.
                if (this.lv_Instrutions.Items.Count > this._lastSelected)
                {
                    this.lv_Instrutions.SelectedIndex = this._lastSelected;
                }
                else
                {
                    this.lv_Instrutions.SelectedIndex = 0;
                }
                this.dpl_Refresh.Stop();
                this.Enabled = true;
                // Program lines the parser could not handle are reported in one message after the
                // list is shown, as "task/module: line line ...".
                if (SDKWrapper.GetParserHelper.GetErrorLines.Count > 0)
                {
                    string strtmp = GRM.TpsRM.GetString("TXT_ERRORTYPE_PGMLINES") + " " + SDKWrapper.SettingTaskName + "/" + SDKWrapper.SettingModuleName + ": ";
                    foreach (int errorLine in SDKWrapper.GetParserHelper.GetErrorLines)
                    {
                        strtmp += errorLine.ToString() + "  ";
                    }
                    GRM.ShowErrorMsg(this, strtmp);
                }
            }
            catch (ABB.Robotics.GeneralException ex)
            {
                this.dpl_Refresh.Stop();
                this.Enabled = true;
                FPDebug.WriteToLog("GeneralException with fillTree ", DebugLevel.General);
                GRM.ShowExceptionMsg(this, "GeneralException with fillTree  " + ex.Message);
            }
            catch (LsCut_Exception ex)
            {
                this.dpl_Refresh.Stop();
                this.Enabled = true;
                FPDebug.WriteToLog("LsCut_Exception with fillTree ", DebugLevel.General);
                GRM.ShowExceptionMsg(this, ex.Message);
            }
            catch (System.SystemException ex)
            {
                this.dpl_Refresh.Stop();
                this.Enabled = true;
                FPDebug.WriteToLog("SystemException with fillTree ", DebugLevel.General);
                GRM.ShowExceptionMsg(this, ex.Message);
            }
        }
        #endregion

        #region _FillSingleInstruction
        //Parameters:
        //     ml: the middle layer of a single cut instruction.
        private ABB.Robotics.Tps.Windows.Forms.ListViewItem _FillSingleInstruction(MiddleLayer ml)
        {
            // Builds one list row for a mid layer. The sub-items are added in the order FrcL, ILC
            // and ID, which fixes them at indices 1, 2 and 3, the indices other methods use.
            ABB.Robotics.Tps.Windows.Forms.ListViewItem lvi = new ABB.Robotics.Tps.Windows.Forms.ListViewItem();
            ListViewSubItem lviSub_fd = new ListViewSubItem();
            ListViewSubItem lviSub_ilc = new ListViewSubItem();
            ListViewSubItem lviSub_id = new ListViewSubItem();
            lvi.SubItems.Add(lviSub_fd);
            lvi.SubItems.Add(lviSub_ilc);
            lvi.SubItems.Add(lviSub_id);
            lvi.Text = ml.SHOWSHAPENAME.ToString();
            // The shape icon index is the SHAPETYPE value cast to int, matching the order of
            // imgs_shape.
            lvi.ImageIndex = (int)ml.SHAPETYPE;
            // The FrcL and ILC icons start from the states the parser set. _ReadAllILC and
            // _UpdateFrcLinlist later overwrite them from the files and the data values.
            lviSub_fd.ImageIndex = (int)ml.FDSTATE;
            lviSub_ilc.ImageIndex = (int)ml.ILCSTATE;
            // Parameter 1 is the ID argument. Its name is shown in the ID column, in red for a
            // conflict or error.
            RDScopeItem rdsi = ml.GetParam(1);
            // The ID column shows the argument's name as written in the instruction, not the
            // resolved number.
            lviSub_id.Text = rdsi.ARGRDNAME;
            if (rdsi.ISCONFLICT == TuningState.ConflictTune || rdsi.ISCONFLICT == TuningState.ErrTune)
            {
                lviSub_id.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                lviSub_id.ForeColor = System.Drawing.Color.Black;
            }
            return lvi;
        }
        #endregion

        #region _GetFricState
        //Parameters:
        //     fdValue:  the value of the friction data.
        //     isNotTune: returned value; is the friction data not tone? true: yes; false no.
        //     isErrorTune: returned value, is the friction data error? true: yes; false: no.
        private void _GetFricState(string fdValue, out bool isNotTune, out bool isErrorTune)
        {
            // The defaults mean "not tuned, no error", so an empty value or a value without six
            // fields reports not tuned.
            isNotTune = true;
            // The text comparisons below are exact string matches against the ToString of
            // GRM.defaultFric and GRM.errorFric. A field with a leading space, such as " 5", or a
            // different number format never matches either.
            isErrorTune = false;
            //array example: [5,5,5,5,10,10]
            if (fdValue.Length <= 0)
            {
                return;
            }
            // The value has the form "[5,5,5,5,10,10]". Removing the first and last character
            // leaves "5,5,5,5,10,10", which must split into exactly six fields. Any other count
            // leaves the data counted as not tuned.
            string str = fdValue.Substring(0x01, fdValue.Length - 2);
            // Split does not trim, so spaces after the commas stay part of each field.
            string[] strArray = str.Split(new char[] { ',' });
            if (strArray.Length != 6)
            {
                return;
            }
            // Not tuned only while every field equals GRM.defaultFric. One differing field counts
            // as tuned.
            foreach (string tmp in strArray)
            {
                // Example: if every field equals the default text, the loop finishes with
                // isNotTune still true. One field such as "7" that differs sets it to false.
                if (!tmp.Equals(GRM.defaultFric.ToString()))
                {
                    isNotTune = false;
                    break;
                }
            }
            // A single field equal to GRM.errorFric marks the whole data as an error, whatever the
            // other fields hold.
            foreach (string tmp in strArray)
            {
                if (tmp.Equals(GRM.errorFric.ToString()))
                {
                    isErrorTune = true;
                    return;
                }
            }
        }
        #endregion

        #region _UpdateFrcLinlist: Update the fd data shown in the ListView.
        // Parameters:
        //      fdValue: the data to be udpated.
        private void _UpdateFrcLinlist(ref MiddleLayer ml, string fdValue)
        {
            // Classifies the friction value just read and updates the FrcL icon of the selected
            // row. It is called only from _ReadFricData, which has already filled tpsLabel_fdV, so
            // the selected row must be the row of ml.
            bool notTune, errTune;
            this._GetFricState(fdValue, out notTune, out errTune);
            // SubItems[1] is the FrcL column.
            ListViewSubItem lvsi = this.lv_Instrutions.SelectedItem.SubItems[1];
            // A conflict state set by the parser is kept. Only non-conflicting data is
            // reclassified from the read value.
            if (ml.FDSTATE != TuningState.ConflictTune)
            {
                if (notTune)
                {
                    ml.FDSTATE = TuningState.NotTune;
                }
                else if (errTune)
                {
                    ml.FDSTATE = TuningState.ErrTune;
                }
                else if (!notTune && !errTune)
                {
                    ml.FDSTATE = TuningState.OKTune;
                }
            }
            // The sub-item image index is the TuningState value cast to int, so the enum order
            // must match the order of imgs_state.
            lvsi.ImageIndex = (int)ml.FDSTATE;

            // The value label turns red whenever the value holds an error field, even when the
            // stored state stays ConflictTune.
            if (errTune)
            {
                this.tpsLabel_fdV.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                this.tpsLabel_fdV.ForeColor = System.Drawing.Color.Black;
            }
        }
        #endregion

        #region _ResetDetailsUI: reset the UI showing details.
        /// <summary>
        /// Clears the detail texts and hides the friction, cut-data, frame and offset buttons. It
        /// is called by the selection handler and by _FillTree when there is no data. Label colors
        /// are not reset here, since each reader sets its own. tpsLabel_Ilc and the program editor
        /// button are not touched either, and _ReadILC rewrites tpsLabel_Ilc on each selection.
        /// </summary>
        private void _ResetDetailsUI()
        {
            this.tpsLabel_infoID.Text = string.Empty;
            this.tpsLabel_offsetN.Text = string.Empty;
            this.button_Offs.Visible = false;

            this.tpsLabel_GeneralInfo.Text = string.Empty;
            this.tpsLabel_RefVectX.Text = string.Empty;
            this.tpsLabel_RefVectZ.Text = string.Empty;
            this.button_frame.Visible = false;
            this.tpsLabel_ShapePar.Text = string.Empty;
            this.tpsLabel_Size.Text = string.Empty;
            this.tpsLabel_fdN.Text = string.Empty;
            this.tpsLabel_fdV.Text = string.Empty;
            this.button_FD.Visible = false;
            this.tpsLabel_cdN.Text = string.Empty;
            this.tpsLabel_cdInfo1.Text = string.Empty;
            this.tpsLabel_cdInfo2.Text = string.Empty;
            this.button_CD.Visible = false;
        }
        #endregion

        #region _ReadID
        //Parameters:
        //     ml: The middle layer of current cut instruction that is selected in the UI.
        private bool _ReadID(MiddleLayer ml)
        {
            // Resolves the instruction's ID argument, parameter 1, to a number in _selectID and
            // shows it in tpsLabel_infoID. It returns true once the number is found. A literal
            // argument is converted directly, and a data reference is looked up on the controller,
            // first without a type and then as num. Errors re-enable the form, show a message and
            // return false.
            bool ret = false;
            // The ID is reset to -1 first, so every failure path leaves no ID from a previous row.
            this._selectID = -1;
            if (ml == null)
            {
                return false;
            }
            RDScopeItem rdsi = null;
            string showStr = string.Empty;
            try
            {
                // GetParam is wrapped because a failure to read parameter 1 is reported with its
                // own ID error message instead of propagating.
                rdsi = ml.GetParam(1);
                if (rdsi == null)
                {
                    return false;
                }
            }
            catch (System.Exception)
            {
                this.Enabled = true;
                FPDebug.WriteToLog("SystemException with ArgEnum.FeatureID ", DebugLevel.General);
                GRM.ShowErrorMsg(this, GRM.TpsRM.GetString("TXT_TUNE_IDERR"));
                return false;
            }
            // The shown text is the localized ID label, a colon and the argument name. For a data
            // reference, the value is appended below, for example "ID: myId 12".
            showStr += GRM.TpsRM.GetString("TXT_TUNE_IDNAME") + ": " + rdsi.ARGRDNAME;
            // The conflict text is appended to the label's old text, which _ResetDetailsUI has
            // just cleared during a selection change.
            if (rdsi.ISCONFLICT == TuningState.ConflictTune)
            {
                this.tpsLabel_infoID.ForeColor = System.Drawing.Color.Red;
                this.tpsLabel_infoID.Text += GRM.TpsRM.GetString("TXT_TUNE_CONFLICT");
            }
            else
            {
                this.tpsLabel_infoID.ForeColor = System.Drawing.Color.Black;
            }
            // For a literal argument, the argument text itself is the number.
            if (rdsi.ISINPUTVALUE)
            {
                // The argument text must be a plain integer. For example, "12" gives 12.
                this._selectID = System.Convert.ToInt32(rdsi.ARGRDNAME);
                this.tpsLabel_infoID.Text = showStr;
                ret = true;
            }
            else
            {
                RapidData rdTemp = null;
                try
                {
                    // A lookup with no type is tried first, and a lookup typed "num" is the
                    // fallback when nothing was found.
                    ret = SDKWrapper.GetRDFromRDSI(ref rdsi, out rdTemp, string.Empty);
                    if (rdTemp == null)
                    {
                        ret = SDKWrapper.GetRDFromRDSI(ref rdsi, out rdTemp, "num");
                    }
                    if (ret && rdTemp != null)
                    {
                        showStr += " " + rdTemp.Value.ToString();
                        // The resolved value is read as text and converted. A num value of "12"
                        // gives 12.
                        this._selectID = System.Convert.ToInt32(rdTemp.Value.ToString());
                    }
                    if (showStr.Length <= 0)
                    {
                        this.tpsLabel_infoID.ForeColor = System.Drawing.Color.Red;
                        this.tpsLabel_infoID.Text += GRM.TpsRM.GetString("TXT_TUNE_NOEXIST");
                        return false;
                    }
                    this.tpsLabel_infoID.Text = showStr;
                }
                catch (ABB.Robotics.GeneralException)
                {
                    // Each failure shows the argument name followed by an unknown-error note and
                    // returns false, leaving _selectID at -1.
                    this.Enabled = true;
                    showStr += GRM.TpsRM.GetString("TXT_TUNE_UNKNOWERR");
                    this.tpsLabel_infoID.Text = showStr;
                    GRM.ShowErrorMsg(this, GRM.TpsRM.GetString("TXT_TUNE_IDERR"));
                    FPDebug.WriteToLog("LsCut_Exception with GetRdWithName:" + rdsi.ARGRDNAME, DebugLevel.General);
                    return false;
                }
                catch (LsCut_Exception)
                {
                    this.Enabled = true;
                    showStr += GRM.TpsRM.GetString("TXT_TUNE_UNKNOWERR");
                    this.tpsLabel_infoID.Text = showStr;
                    GRM.ShowErrorMsg(this, GRM.TpsRM.GetString("TXT_TUNE_IDERR"));
                    FPDebug.WriteToLog("LsCut_Exception with GetRdWithName:" + rdsi.ARGRDNAME, DebugLevel.General);
                    return false;
                }
                catch (System.Exception)
                {
                    this.Enabled = true;
                    showStr += GRM.TpsRM.GetString("TXT_TUNE_UNKNOWERR");
                    this.tpsLabel_infoID.Text = showStr;
                    GRM.ShowErrorMsg(this, GRM.TpsRM.GetString("TXT_TUNE_IDERR"));
                    FPDebug.WriteToLog("SystemException with GetRdWithName:" + rdsi.ARGRDNAME, DebugLevel.General);
                    return false;
                }
                finally
                {
                    // The temporary RapidData handle is disposed on every path, including early
                    // returns and caught errors.
                    if (rdTemp != null)
                    {
                        rdTemp.Dispose();
                        rdTemp = null;
                    }
                }
            }
            return ret;
        }
        #endregion

        #region _ReadOffset
        //Parameters:
        //     ml: The middle layer of current cut instruction that is selected in the UI.
        private bool _ReadOffset(MiddleLayer ml)
        {
            // Shows the offset argument, parameter 8, in tpsLabel_offsetN, with the edit button
            // offered only for a named data reference. It returns true once the argument exists,
            // including the undefined case, and false when ml or the parameter is null.
            bool ret = false;
            if (ml == null)
            {
                return false;
            }
            RDScopeItem rdsi = ml.GetParam(8);
            if (rdsi == null)
            {
                return false;
            }
            // An undefined reference is shown in red with no edit button, and still counts as
            // read.
            if (rdsi.ARGRDNAME == GRM.GetUndefinedUrl)
            {
                this.tpsLabel_offsetN.ForeColor = System.Drawing.Color.Red;
                this.tpsLabel_offsetN.Text = rdsi.ARGRDNAME;
                this.button_Offs.Visible = false;
                return true;
            }
            // The name is written before the conflict check, so a conflict note is appended after
            // it.
            this.tpsLabel_offsetN.Text = rdsi.ARGRDNAME;
            // An edit button is offered only for a named data reference, never for a literal
            // value.
            this.button_Offs.Visible = !rdsi.ISINPUTVALUE;
            if (rdsi.ISCONFLICT == TuningState.ConflictTune || rdsi.ISCONFLICT == TuningState.ErrTune)
            {
                this.tpsLabel_offsetN.ForeColor = System.Drawing.Color.Red;
                this.tpsLabel_offsetN.Text += GRM.TpsRM.GetString("TXT_TUNE_CONFLICT");
            }
            else
            {
                this.tpsLabel_offsetN.ForeColor = System.Drawing.Color.Black;
            }
            ret = true;
            return ret;
        }
        #endregion

        #region _ReadGeneralInfo
        /// <summary>
        /// Joins parameter 2, the speed (parameter 11) and the speed mode (parameter 12) into one
        /// line. For example, names "cd1", "v100" and "mode1" give "cd1, v100, mode1", while a
        /// literal parameter 2 shows as "*". The result is always false, and the selection handler
        /// ignores it.
        /// </summary>
        private bool _ReadGeneralInfo(MiddleLayer ml)
        {
            bool ret = false;
            if (ml == null)
            {
                return ret;
            }
            string showStr = string.Empty;
            RDScopeItem rdsi = ml.GetParam(2);
            RDScopeItem rdsiSpeed = ml.GetParam(11);
            RDScopeItem rdsiSpeedMode = ml.GetParam(12);
            if (rdsi != null)
            {
                if (rdsi.ISINPUTVALUE)
                {
                    // A literal value is replaced by "*" instead of its text.
                    showStr += "*";
                }
                else
                {
                    showStr += rdsi.ARGRDNAME;
                }
            }
            else
            {
                showStr += ", ";
            }
            if (rdsiSpeed != null)
            {
                showStr += ", " + rdsiSpeed.ARGRDNAME;
            }
            else
            {
                showStr = " ";
            }
            if (rdsiSpeedMode != null)
            {
                showStr += ", " + rdsiSpeedMode.ARGRDNAME;
            }
            this.tpsLabel_GeneralInfo.Text = showStr;
            return ret;
        }
        #endregion

        #region _ReadFrame
        //Parameters:
        //     ml: The middle layer of current cut instruction that is selected in the UI.
        private bool _ReadFrame(MiddleLayer ml)
        {
            // Shows the two frame arguments, parameters 3 and 4, and decides whether the frame
            // edit button is offered. Parameter 3 decides first. Parameter 4 can only turn the
            // button on, never off, because each of its branches acts only while the button is
            // hidden. It returns true unless ml is null.
            bool ret = false;
            if (ml == null)
            {
                return ret;
            }
            RDScopeItem rdsiRf = ml.GetParam(3);
            RDScopeItem rdsiWf = ml.GetParam(4);
            if (rdsiRf != null)
            {
                // An undefined parameter 3 hides the button and marks the X line red. Parameter 4
                // may still bring the button back.
                if (rdsiRf.ARGRDNAME == GRM.GetUndefinedUrl)
                {
                    this.button_frame.Visible = false;
                    this.tpsLabel_RefVectX.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    // Parameter 3 is shown on the X line and parameter 4 on the Z line.
                    this.button_frame.Visible = !rdsiRf.ISINPUTVALUE;
                    this.tpsLabel_RefVectX.ForeColor = System.Drawing.Color.Black;
                }
                this.tpsLabel_RefVectX.Text = rdsiRf.ARGRDNAME;
            }
            if (rdsiWf != null)
            {
                if (rdsiWf.ARGRDNAME == GRM.GetUndefinedUrl)
                {
                    // The frame button stays visible if either frame argument is an editable data
                    // reference.
                    if (!this.button_frame.Visible)
                    {
                        this.button_frame.Visible = false;
                    }
                    this.tpsLabel_RefVectZ.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    if (!this.button_frame.Visible)
                    {
                        this.button_frame.Visible = !rdsiWf.ISINPUTVALUE;
                    }
                    this.tpsLabel_RefVectZ.ForeColor = System.Drawing.Color.Black;
                }
                this.tpsLabel_RefVectZ.Text = rdsiWf.ARGRDNAME;
            }
            return true;
        }
        #endregion

        #region _ReadShapeParam
        //Parameters:
        //     ml: The middle layer of current cut instruction that is selected in the UI.
        private bool _ReadShapeParam(MiddleLayer ml)
        {
            // Shows parameters 9 and 10 together, separated by four spaces. If either is missing,
            // the label keeps the empty text _ResetDetailsUI gave it, and the method still returns
            // true.
            if (ml == null)
            {
                return false;
            }
            RDScopeItem rdsi = ml.GetParam(9);
            if (rdsi == null)
            {
                return true;
            }
            RDScopeItem rdsi2 = ml.GetParam(10);
            if (rdsi2 == null)
            {
                return true;
            }
            this.tpsLabel_ShapePar.Text = rdsi.ARGRDNAME;
            this.tpsLabel_ShapePar.Text += "    " + rdsi2.ARGRDNAME;
            return true;
        }
        #endregion

        #region _ReadShapeSize
        //Parameters:
        //     ml: The middle layer of current cut instruction that is selected in the UI.
        private bool _ReadShapeSize(MiddleLayer ml)
        {
            // Builds the shape summary line from the instruction name and the layer's size
            // arguments. For example, a rectangle with X size "100" and Y size "50" gives the
            // rectangle text followed by ", X: 100, Y: 50". An instruction name that matches none
            // of the branches leaves the label empty.
            if (ml == null)
            {
                return false;
            }
            CutShapes cs = ml.INSTRUCTIONNAME;
            string showStr = string.Empty;
            // Circle shapes show the diameter, rectangles and slots show X and Y, hexagons show Y
            // and radius, and CAD shapes show the shape name.
            if (cs == CutShapes.CutCircleL || cs == CutShapes.CutCircleJ ||
                cs == CutShapes.WristCutCircleL || cs == CutShapes.WristCutCircleJ)
            {
                showStr += GRM.TpsRM.GetString("TXT_TUNE_CIRCLE");
                // DIAMETER, XSIZE, YSIZE, RADIUS and CADSHAPENAME are read from the layer's own
                // properties, not through GetParam. A null property simply leaves that part out.
                RDScopeItem rdsi = ml.DIAMETER;
                if (rdsi != null)
                {
                    showStr += ", " + GRM.TpsRM.GetString("TXT_TUNE_DIAMETER") + rdsi.ARGRDNAME;
                }
            }
            else if (cs.Equals(CutShapes.CutRectL) || cs.Equals(CutShapes.CutRectJ)
                || this._curShape.Equals(CutShapes.CutSlotL) || this._curShape.Equals(CutShapes.CutSlotJ))
            {
                if (cs.Equals(CutShapes.CutRectL) || cs.Equals(CutShapes.CutRectJ))
                {
                    showStr += GRM.TpsRM.GetString("TXT_TUNE_RECT");
                }
                else if (this._curShape.Equals(CutShapes.CutSlotL) || this._curShape.Equals(CutShapes.CutSlotJ))
                {
                    showStr += GRM.TpsRM.GetString("TXT_TUNE_SLOT");
                }
                RDScopeItem rdsi = ml.XSIZE;
                if (rdsi != null)
                {
                    showStr += ", X: " + rdsi.ARGRDNAME;
                }
                RDScopeItem rdsi_2 = ml.YSIZE;
                if (rdsi_2 != null)
                {
                    showStr += ", Y: " + rdsi_2.ARGRDNAME;
                }
            }
            else if (this._curShape.Equals(CutShapes.CutHexL) || this._curShape.Equals(CutShapes.CutHexJ))
            {
                showStr += GRM.TpsRM.GetString("TXT_TUNE_HEX");
                RDScopeItem rdsi_2 = ml.YSIZE;
                if (rdsi_2 != null)
                {
                    showStr += ", Y: " + rdsi_2.ARGRDNAME;
                }
                RDScopeItem rdsi = ml.RADIUS;
                if (rdsi != null)
                {
                    showStr += ", " + GRM.TpsRM.GetString("TXT_TUNE_RADIUS") + rdsi.ARGRDNAME;
                }
            }
            else if (this._curShape.Equals(CutShapes.CutCadL) || this._curShape.Equals(CutShapes.CutCadJ))
            {
                showStr += GRM.TpsRM.GetString("TXT_TUNE_CAD");
                RDScopeItem rdsi = ml.CADSHAPENAME;
                if (rdsi != null)
                {
                    // Names of 8 or more characters are shown alone. Shorter names get the
                    // CAD-shape prefix.
                    if (rdsi.ARGRDNAME.Length >= 8)
                    {
                        // For example, "abcdefgh", with 8 characters, is shown alone, while "abc"
                        // is shown after the CAD-shape prefix.
                        showStr += ", " + rdsi.ARGRDNAME;
                    }
                    else
                    {
                        showStr += ", " + GRM.TpsRM.GetString("TXT_TUNE_CADSHAPE") + rdsi.ARGRDNAME;
                    }
                }
            }
            this.tpsLabel_Size.Text = showStr;
            return true;
        }
        #endregion

        #region _ReadFricData: Read the friction data to the UI
        //Parameters:
        //     ml: The middle layer of current cut instruction that is selected in the UI.
        private bool _ReadFricData(ref MiddleLayer ml)
        {
            // Shows the friction data argument, parameter 0, and its current value, and colors
            // name and value by conflict or error state. For a named reference, the value is read
            // from the controller, and _UpdateFrcLinlist then refreshes the FrcL icon. It returns
            // false when ml is null or the value cannot be read, and true otherwise, including
            // when the parameter is missing or undefined.
            bool ret = false;
            if (ml == null)
            {
                return false;
            }
            RDScopeItem rdsi = ml.GetParam(0);
            if (rdsi == null)
            {
                return true;
            }
            this.tpsLabel_fdN.Text = rdsi.ARGRDNAME;
            // An undefined friction reference is shown red with no edit button, and its value is
            // not read.
            if (rdsi.ARGRDNAME == GRM.GetUndefinedUrl)
            {
                this.tpsLabel_fdN.ForeColor = System.Drawing.Color.Red;
                this.tpsLabel_fdV.ForeColor = System.Drawing.Color.Black;
                this.button_FD.Visible = false;
                return true;
            }
            // A conflict takes precedence over an error. It marks the name red, while an error
            // marks the value red.
            if (ml.FDSTATE == TuningState.ConflictTune || rdsi.ISCONFLICT == TuningState.ConflictTune)
            {
                this.tpsLabel_fdN.ForeColor = System.Drawing.Color.Red;
                this.tpsLabel_fdV.ForeColor = System.Drawing.Color.Black;
                this.tpsLabel_fdN.Text += GRM.TpsRM.GetString("TXT_TUNE_CONFLICT");
            }
            else if (ml.FDSTATE == TuningState.ErrTune || rdsi.ISCONFLICT == TuningState.ErrTune)
            {
                this.tpsLabel_fdN.ForeColor = System.Drawing.Color.Black;
                this.tpsLabel_fdV.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                this.tpsLabel_fdN.ForeColor = System.Drawing.Color.Black;
                this.tpsLabel_fdV.ForeColor = System.Drawing.Color.Black;
            }
            if (rdsi != null)
            {
                if (!rdsi.ISINPUTVALUE)
                {
                    string showStr = string.Empty;
                    RapidData rdTemp = null;
                    try
                    {
                        // The lookup is tried only without a type. Unlike _ReadID, there is no
                        // typed fallback.
                        ret = SDKWrapper.GetRDFromRDSI(ref rdsi, out rdTemp, string.Empty);
                        if (ret && rdTemp != null)
                        {
                            showStr = rdTemp.Value.ToString();
                        }
                        // An empty value means the referenced data was not found on the
                        // controller.
                        if (showStr.Length <= 0)
                        {
                            this.tpsLabel_fdN.ForeColor = System.Drawing.Color.Red;
                            this.tpsLabel_fdN.Text += GRM.TpsRM.GetString("TXT_TUNE_NOEXIST");
                            this.button_FD.Visible = false;
                            return false;
                        }
                    }
                    catch (ABB.Robotics.GeneralException)
                    {
                        // Any read failure marks both labels red, appends an unknown-error note to
                        // the name and hides the edit button.
                        this.Enabled = true;
                        showStr += GRM.TpsRM.GetString("TXT_TUNE_UNKNOWERR");
                        this.tpsLabel_fdN.Text += GRM.TpsRM.GetString("TXT_TUNE_UNKNOWERR");
                        this.button_FD.Visible = false;
                        this.tpsLabel_fdN.ForeColor = System.Drawing.Color.Red;
                        this.tpsLabel_fdV.ForeColor = System.Drawing.Color.Red;
                        return false;
                    }
                    catch (LsCut_Exception)
                    {
                        this.Enabled = true;
                        this.tpsLabel_fdN.Text += GRM.TpsRM.GetString("TXT_TUNE_UNKNOWERR");
                        this.button_FD.Visible = false;
                        this.tpsLabel_fdN.ForeColor = System.Drawing.Color.Red;
                        this.tpsLabel_fdV.ForeColor = System.Drawing.Color.Red;
                        return false;

                    }
                    catch (System.Exception)
                    {
                        this.Enabled = true;
                        this.tpsLabel_fdN.Text += GRM.TpsRM.GetString("TXT_TUNE_UNKNOWERR");
                        this.button_FD.Visible = false;
                        this.tpsLabel_fdN.ForeColor = System.Drawing.Color.Red;
                        this.tpsLabel_fdV.ForeColor = System.Drawing.Color.Red;
                        return false;

                    }
                    finally
                    {
                        // The temporary handle is disposed on every path, including the early
                        // return for a missing value.
                        if (rdTemp != null)
                        {
                            rdTemp.Dispose();
                            rdTemp = null;
                        }
                    }
                    this.tpsLabel_fdV.Text = showStr;
                    // The list icon is updated from the value just read, so editing the data
                    // changes the FrcL column without a full refresh.
                    this._UpdateFrcLinlist(ref ml, showStr);
                }
                else
                {
                    // A literal argument is its own value, so its text is shown directly, no
                    // controller read is made and the FrcL icon is not reclassified.
                    this.tpsLabel_fdV.Text = rdsi.ARGRDNAME;
                }
                this.button_FD.Visible = !rdsi.ISINPUTVALUE;
            }
            return true;
        }
        #endregion

        #region _ReadProcessCutData
        // Parameters:
        //      ml: The middle layer of current cut instruction that is selected in the UI.
        private bool _ReadProcessCutData(MiddleLayer ml)
        {
            // Shows the process argument and selected fields of its value, as configured in
            // SDKWrapper.FillCutData, where each entry gives a display name (DataName) and a
            // 1-based field position (OffSet). With an empty FillCutData nothing is shown and
            // false is returned. It returns true once the fields are laid out, and false on a
            // missing argument, an empty value or any read or parse error, which also hides the
            // edit button.
            bool ret = false;
            if (ml == null)
            {
                return false;
            }
            int count = SDKWrapper.FillCutData.Count;
            //no data;
            if (count <= 0)
            {
                return false;
            }
            bool isPTNum = false;
            // The process argument is taken from parameter 5, then 7, then 6. Only parameter 6 is
            // treated as a parameter-table number; button_CD_Click repeats the same order, so both
            // must change together.
            RDScopeItem rdsi = ml.GetParam(5);
            if (rdsi == null)
            {
                rdsi = ml.GetParam(7);
            }
            if (rdsi == null)
            {
                rdsi = ml.GetParam(6);
                isPTNum = true;
            }
            if (rdsi == null)
            {
                return false;
            }
            // The color is reset first, because this method also reruns from fp_CutData_Closed on
            // a label that may have been marked red before.
            this.tpsLabel_cdN.ForeColor = System.Drawing.Color.Black;
            this.tpsLabel_cdN.Text = rdsi.ARGRDNAME;
            string showStr = string.Empty;
            RapidData rdTemp = null;
            try
            {
                if (!rdsi.ISINPUTVALUE)
                {
                    ret = SDKWrapper.GetRDFromRDSI(ref rdsi, out rdTemp, string.Empty);
                    if (ret && rdTemp != null)
                    {
                        showStr = rdTemp.Value.ToString();
                    }
                }
                else
                {
                    // A literal argument is parsed from its own text.
                    showStr = rdsi.ARGRDNAME;
                }
                // An empty or blank value is treated as data that does not exist on the
                // controller.
                if (showStr.Trim().Length <= 0)
                {
                    this.tpsLabel_cdN.ForeColor = System.Drawing.Color.Red;
                    this.tpsLabel_cdN.Text += GRM.TpsRM.GetString("TXT_TUNE_NOEXIST");
                    return false;
                }
                // The value has the form "[a,[b,c],d]". Stripping the first and last character
                // removes the outer brackets, and the two Replace calls remove the inner ones, so
                // every leaf field ends up in one flat list. For example, "[1,[2,3],4]" becomes
                // "1,[2,3],4", then "1,2,3,4", then four fields.
                string str_tmp = showStr.Length > 1 ? showStr.Substring(0x01, showStr.Length - 2) : showStr;
                string str_dele = str_tmp.Replace("[", string.Empty);
                string str_dele2 = str_dele.Replace("]", string.Empty);
                string[] Rdsi = str_dele2.Split(new char[] { ',' });
                // Only 1 to 4 configured fields are laid out. Any other count leaves both info
                // labels as _ResetDetailsUI cleared them.
                if (count == 4)
                {
                    // A parameter-table number (parameter 6) is shown raw, together with the name
                    // of the active table, instead of being split into fields.
                    if (isPTNum)
                    {
                        this.tpsLabel_cdInfo1.Text = showStr;
                        this.tpsLabel_cdInfo2.Text = SDKWrapper.GetActiveParamTable();
                    }
                    else
                    {
                        // Each FillCutData OffSet is a 1-based position in the flattened field
                        // list, hence "offset - 1" below. For example, OffSet 3 selects Rdsi[2].
                        // An OffSet beyond the list length throws, and the SystemException handler
                        // marks the name red.
                        int offset1 = System.Convert.ToInt16(SDKWrapper.FillCutData[0].OffSet);
                        int offset2 = System.Convert.ToInt16(SDKWrapper.FillCutData[1].OffSet);
                        int offset3 = System.Convert.ToInt16(SDKWrapper.FillCutData[2].OffSet);
                        int offset4 = System.Convert.ToInt16(SDKWrapper.FillCutData[3].OffSet);
                        this.tpsLabel_cdInfo1.Text = SDKWrapper.FillCutData[0].DataName + ":" + Rdsi[offset1 - 1] + "," +
                        SDKWrapper.FillCutData[1].DataName + ":" + Rdsi[offset2 - 1];
                        this.tpsLabel_cdInfo2.Text = SDKWrapper.FillCutData[2].DataName + ":" + Rdsi[offset3 - 1] + "," +
                        SDKWrapper.FillCutData[3].DataName + ":" + Rdsi[offset4 - 1];
                    }
                }
                else if (count == 3)
                {
                    int offset1 = System.Convert.ToInt16(SDKWrapper.FillCutData[0].OffSet);
                    int offset2 = System.Convert.ToInt16(SDKWrapper.FillCutData[1].OffSet);
                    int offset3 = System.Convert.ToInt16(SDKWrapper.FillCutData[2].OffSet);
                    this.tpsLabel_cdInfo1.Text = SDKWrapper.FillCutData[0].DataName + ":" + Rdsi[offset1 - 1] + "," +
                    SDKWrapper.FillCutData[1].DataName + ": " + Rdsi[offset2 - 1];
                    this.tpsLabel_cdInfo2.Text = SDKWrapper.FillCutData[2].DataName + ":" + Rdsi[offset3 - 1];
                }
                else if (count == 2)
                {
                    int offset1 = System.Convert.ToInt16(SDKWrapper.FillCutData[0].OffSet);
                    int offset2 = System.Convert.ToInt16(SDKWrapper.FillCutData[1].OffSet);
                    this.tpsLabel_cdInfo1.Text = SDKWrapper.FillCutData[0].DataName + ":" + Rdsi[offset1 - 1];
                    // Example: with two entries of OffSet 1 and 3 and the value "[1,[2,3],4]", the
                    // fields are 1, 2, 3 and 4, so the first label shows the first DataName with 1
                    // and the second label the second DataName with 3.
                    this.tpsLabel_cdInfo2.Text = SDKWrapper.FillCutData[1].DataName + ":" + Rdsi[offset2 - 1];
                }
                else if (count == 1)
                {
                    int offset1 = System.Convert.ToInt16(SDKWrapper.FillCutData[0].OffSet);
                    this.tpsLabel_cdInfo1.Text = SDKWrapper.FillCutData[0].DataName + ":" + Rdsi[offset1 - 1];
                }
            }
            catch (ABB.Robotics.GeneralException exT)
            {
                this.Enabled = true;
                this.tpsLabel_cdN.ForeColor = System.Drawing.Color.Red;
                this.tpsLabel_cdN.Text += GRM.TpsRM.GetString("TXT_TUNE_UNKNOWERR");
                FPDebug.WriteToLog("LsCut_Exception with _ReadProcessCutData " + exT.Message, DebugLevel.General);
                this.button_CD.Visible = false;
                return false;
            }
            catch (LsCut_Exception exT)
            {
                this.Enabled = true;
                this.tpsLabel_cdN.ForeColor = System.Drawing.Color.Red;
                this.tpsLabel_cdN.Text += GRM.TpsRM.GetString("TXT_TUNE_UNKNOWERR");
                FPDebug.WriteToLog("LsCut_Exception with _ReadProcessCutData " + exT.Message, DebugLevel.General);
                this.button_CD.Visible = false;
                return false;
            }
            catch (System.SystemException exT)
            {
                this.Enabled = true;
                this.tpsLabel_cdN.ForeColor = System.Drawing.Color.Red;
                this.tpsLabel_cdN.Text += GRM.TpsRM.GetString("TXT_TUNE_UNKNOWERR");
                FPDebug.WriteToLog("SystemException with _ReadProcessCutData " + exT.Message, DebugLevel.General);
                this.button_CD.Visible = false;
                return false;
            }
            finally
            {
                if (rdTemp != null)
                {
                    rdTemp.Dispose();
                    rdTemp = null;
                }
            }
            // The edit button is offered only for a named reference. Literal arguments cannot be
            // edited from here.
            this.button_CD.Visible = !rdsi.ISINPUTVALUE;
            return true;
        }
        #endregion

        #region button_pgmedit_Click: launch the rapid editor that used to edit the program.
        /// <summary>
        /// Opens the program editor at the program line of the selected instruction, in the setting
        /// task and module. Unlike the data editors, this button does not check whether RAPID is
        /// running.
        /// </summary>
        private void button_pgmedit_Click(object sender, System.EventArgs e)
        {
            // The selected index is used as the index into the mid layers, matching the order in
            // which _FillTree added rows.
            MiddleLayer ml = SDKWrapper.GetParserHelper.GetAllMidLayers[this.lv_Instrutions.SelectedIndex];
            if (this._initData == null)
            {
                // LINEINDEX is the instruction's row in the setting module, the same value
                // ShowLatestInstructLine matches against the motion pointer.
                this._initData = new RapidEditorInitData(SDKWrapper.SettingTaskName, SDKWrapper.SettingModuleName, ml.LINEINDEX);
            }
            else
            {
                this._initData.TaskName = SDKWrapper.SettingTaskName;
                this._initData.ModuleName = SDKWrapper.SettingModuleName;
                this._initData.Row = ml.LINEINDEX;
            }
            // Any editor view opened earlier is closed before a new one is launched.
            if (this._cookie != null)
            {
                GRM.ITpsSite.CloseView(this._cookie);
            }
            this._cookie = null;
            // The editor is first launched with the last flag false. On success that view is
            // closed and the editor is launched again with the flag true. The error message is
            // shown only if a launch fails.
            if (!GRM.ITpsSite.LaunchView(ABB.Robotics.Tps.Taf.FpStandardView.RapidEditor, this._initData, false, out this._cookie))
            {
                GRM.ShowErrorMsg(this, GRM.TpsRM.GetString("TXT_ERRMSG_NOEDITOR"));
                return;
            }
            else
            {
                if (this._cookie != null)
                {
                    GRM.ITpsSite.CloseView(this._cookie);
                }
                this._cookie = null;
            }
            if (!GRM.ITpsSite.LaunchView(ABB.Robotics.Tps.Taf.FpStandardView.RapidEditor, this._initData, true, out this._cookie))
            {
                GRM.ShowErrorMsg(this, GRM.TpsRM.GetString("TXT_ERRMSG_NOEDITOR"));
            }
        }
        #endregion

        #region button_FD_Click: Launch the TPS View to eidt / view the friction data
        /// <summary>
        /// Opens a data editor on the friction data referenced by parameter 0 of the selected
        /// instruction. When the argument cannot be resolved on the controller, only an information
        /// message naming it is shown.
        /// </summary>
        private void button_FD_Click(object sender, System.EventArgs e)
        {
            if (this._IsRunning())
            {
                return;
            }

            RapidData referRd = null;
            MiddleLayer ml = SDKWrapper.GetParserHelper.GetAllMidLayers[this.lv_Instrutions.SelectedIndex];
            RDScopeItem rdsi = ml.GetParam(0);
            try
            {
                if (rdsi != null)
                {
                    // The lookup's return value is not used. Whether referRd came back non-null
                    // decides the branch below.
                    SDKWrapper.GetRDFromRDSI(ref rdsi, out referRd, string.Empty);
                }
                if (referRd != null)
                {
                    // The previous friction view is detached and disposed before a new one is
                    // made, so only one Closing handler is live.
                    if (this.fp_FricData != null)
                    {
                        this.fp_FricData.Closing -= new CancelEventHandler(this.fp_FricData_Closing);
                        this.fp_FricData.Dispose();
                        this.fp_FricData = null;
                    }
                    this.fp_FricData = new FpRapidData(referRd);
                    this.fp_FricData.Text = referRd.Name;
                    // When the friction view closes, the friction data is reread and the FrcL icon
                    // for the selected row is updated.
                    this.fp_FricData.Closing += new CancelEventHandler(this.fp_FricData_Closing);
                    this.fp_FricData.ShowMe(this);
                }
                else
                {
                    GRM.ShowInfoMsg(this, GRM.TpsRM.GetString("TXT_TUNE_REFERUNKNOWN") + " " + rdsi.ARGRDNAME);
                }
            }
            catch (LsCut_Exception ex)
            {
                FPDebug.WriteToLog("LsCut_Exception with button_FD_Click ", DebugLevel.General);
                GRM.ShowExceptionMsg(this, ex.Message);
            }
            catch (System.SystemException ex)
            {
                FPDebug.WriteToLog("SystemException with button_FD_Click ", DebugLevel.General);
                GRM.ShowExceptionMsg(this, ex.Message);
            }
            finally
            {
                // The FpRapidData views receive referRd and it is disposed right after ShowMe, so
                // the views must not rely on this handle after opening.
                if (referRd != null)
                {
                    referRd.Dispose();
                    referRd = null;
                }
            }
        }
        #endregion

        #region Handle after fp_FricData Closed
        /// <summary>
        /// Runs while the friction view is closing and rereads the friction data of the row that is
        /// selected at that moment, so edits show up in the panel and the FrcL icon. Errors are
        /// only logged, so closing the view never shows a dialog from here.
        /// </summary>
        private void fp_FricData_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                MiddleLayer ml = SDKWrapper.GetParserHelper.GetAllMidLayers[this.lv_Instrutions.SelectedIndex];
                this._ReadFricData(ref ml);
            }
            catch (ABB.Robotics.GeneralException ex)
            {
                FPDebug.WriteToLog("GeneralException with fp_FricData_Closing " + ex.Message, DebugLevel.General);
            }
            catch (LsCut_Exception ex)
            {
                FPDebug.WriteToLog("LsCut_Exception with fp_FricData_Closing " + ex.Message, DebugLevel.General);
            }
            catch (System.SystemException ex)
            {
                FPDebug.WriteToLog("SystemException with fp_FricData_Closing " + ex.Message, DebugLevel.General);
            }
        }
        #endregion

        #region lv_Instrutions_SelectedIndexChanged: handle this event happend on ListView.
        /// <summary>
        /// Fills the detail panel for the newly selected row. The step order is explained by the
        /// comments below.
        /// </summary>
        private void lv_Instrutions_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The details are cleared first, so fields that the selected instruction does not have
            // do not keep values from the previous row.
            this._ResetDetailsUI();
            this.dpl_Refresh.Stop();
            this.Enabled = true;
            // Storing the index here lets the next _FillTree restore this row.
            this._lastSelected = this.lv_Instrutions.SelectedIndex;
            MiddleLayer ml = SDKWrapper.GetParserHelper.GetAllMidLayers[this.lv_Instrutions.SelectedIndex];
            if (ml == null)
            {
                return;
            }
            // _ReadShapeSize tests _curShape as well as the instruction name, so this must be set
            // before it runs.
            this._curShape = ml.INSTRUCTIONNAME;
            // _ReadID must run before _ReadILC because it sets _selectID, which names the ILC
            // file.
            this._ReadID(ml);
            // These three readers catch their own errors. The rest are wrapped so that one failure
            // still lets the panel become visible.
            this._ReadFricData(ref ml);
            // Like _ReadFricData, _ReadProcessCutData reads live values from the controller, so
            // both reflect the data at the moment of selection.
            this._ReadProcessCutData(ml);
            try
            {
                this._ReadGeneralInfo(ml);
                this._ReadFrame(ml);
                this._ReadOffset(ml);
                this._ReadShapeSize(ml);
                this._ReadShapeParam(ml);
                this._ReadILC(ref ml);
            }
            catch (LsCut_Exception ex)
            {
                FPDebug.WriteToLog("LsCut_Exception with _lastSelected: " + this._lastSelected.ToString(), DebugLevel.General);
                GRM.ShowExceptionMsg(this, ex.Message);
            }
            catch (System.Exception ex)
            {
                FPDebug.WriteToLog("System.Exception with _lastSelected " + this._lastSelected.ToString(), DebugLevel.General);
                GRM.ShowExceptionMsg(this, ex.Message);
            }
            // The panel is shown even after a partial failure, with whatever fields were filled.
            this.panel_Detail.Visible = true;
        }
        #endregion

        #region button_CD_Click: Launch the view to view / edit the cutting data and the cutting parameter table
        /// <summary>
        /// Opens an editor for the process data of the selected instruction, trying parameters 5, 7
        /// and 6 in the same order as _ReadProcessCutData. A parameter-table number (parameter 6)
        /// opens the table editor on the active parameter table. Any other argument opens a data
        /// editor whose closing rereads the process fields.
        /// </summary>
        private void button_CD_Click(object sender, System.EventArgs e)
        {
            if (this._IsRunning())
            {
                return;
            }

            RapidData referRd = null;
            MiddleLayer ml = SDKWrapper.GetParserHelper.GetAllMidLayers[this.lv_Instrutions.SelectedIndex];
            bool isPTNum = false;
            RDScopeItem rdsi = ml.GetParam(5);
            if (rdsi == null)
            {
                rdsi = ml.GetParam(7);
            }
            if (rdsi == null)
            {
                rdsi = ml.GetParam(6);
                isPTNum = true;
            }
            try
            {
                if (rdsi != null)
                {
                    SDKWrapper.GetRDFromRDSI(ref rdsi, out referRd, string.Empty);
                }
                if (referRd != null)
                {
                    if (isPTNum)
                    {
                        // The active table module is copied from the controller to a local temp
                        // file, parsed and validated there, and the local copy is deleted
                        // afterwards.
                        string parampath = FileSysHandle.RemoteDir + GRM.TpsRM.GetString("DIR_TABLE_MOD") + "/" + SDKWrapper.GetActiveParamTable() + ".mod";
                        // The table module is copied to the local directory so that
                        // CuttingParamTable can parse it from a file.
                        FileSysHandle.CopyHomeFileToTemp(parampath, FileSysHandle.LocalDir + SDKWrapper.GetActiveParamTable() + ".mod");
                        CuttingParamTable CPT = new CuttingParamTable(string.Empty, FileSysHandle.LocalDir + SDKWrapper.GetActiveParamTable() + ".mod");
                        TpsView_Calibration.LsVisitor lsv = new VisitorValid();
                        // Only a table that VisitorValid accepts is opened. An invalid table is
                        // skipped without a message, but its local copy is still deleted below.
                        if (CPT.Accept("TABLE", lsv))
                        {
                            string[] Rdsi;
                            string str_tmp = referRd.Value.ToString();
                            // The value has the form "[cutting,piercing,...]". After the outer
                            // brackets are removed, field 0 is the cutting group index and field 1
                            // is the piercing group index. For example, "[2,5]" gives 2 and 5.
                            str_tmp = str_tmp.Substring(0x01, str_tmp.Length - 2);
                            Rdsi = str_tmp.Split(new char[] { ',' });
                            SDKWrapper.IndexCuttingGroup = System.Int32.Parse(Rdsi[0]);
                            SDKWrapper.IndexPiercingGroup = System.Int32.Parse(Rdsi[1]);
                            TpsForm_TableEditor tele = new TpsForm_TableEditor();
                            // The table editor is added to the parent's controls, not to this
                            // form, so it is hosted beside this view.
                            this.Parent.Controls.Add(tele);
                            tele.UpdateControl(CPT, CPT.Name + "  " + referRd.Value.ToString());
                            tele.BringToFront();
                            tele.Visible = true;
                            tele.ShowMe(this.Parent);
                            // The group indices are reset to -1 once ShowMe returns, so they apply
                            // only while this table editor is being opened.
                            SDKWrapper.IndexCuttingGroup = -1;
                            SDKWrapper.IndexPiercingGroup = -1;
                        }
                        // The local copy is deleted whether or not the table was opened. An
                        // exception before this point skips the deletion.
                        if (File.Exists(FileSysHandle.LocalDir + SDKWrapper.GetActiveParamTable() + ".mod"))
                        {
                            File.Delete(FileSysHandle.LocalDir + SDKWrapper.GetActiveParamTable() + ".mod");
                        }
                    }
                    else
                    {
                        // The old cut-data view is detached from Closed and disposed before a new
                        // one is created, so only one close handler is live.
                        if (this.fp_CutData != null)
                        {
                            this.fp_CutData.Closed -= new EventHandler(this.fp_CutData_Closed);
                            this.fp_CutData.Dispose();
                            this.fp_CutData = null;
                        }
                        this.fp_CutData = new FpRapidData(referRd);
                        this.fp_CutData.Text = referRd.Name;
                        this.fp_CutData.ShowMe(this);
                        // When the cut-data view closes, the process fields are reread.
                        this.fp_CutData.Closed += new EventHandler(this.fp_CutData_Closed);
                    }
                }
                else
                {
                    GRM.ShowInfoMsg(this, GRM.TpsRM.GetString("TXT_TUNE_REFERUNKNOWN") + " " + rdsi.ARGRDNAME);
                }
            }
            catch (LsCut_Exception ex)
            {
                FPDebug.WriteToLog("LsCut_Exception with button_CD_Click ", DebugLevel.General);
                GRM.ShowExceptionMsg(this, ex.Message);
            }
            catch (System.SystemException ex)
            {
                FPDebug.WriteToLog("SystemException with button_CD_Click ", DebugLevel.General);
                GRM.ShowExceptionMsg(this, ex.Message);
            }
            finally
            {
                if (referRd != null)
                {
                    referRd.Dispose();
                    referRd = null;
                }
            }
        }
        #endregion

        #region fp_CutData_Closed: Handle this shown RD value change after the fp_CutData closed.
        /// <summary>
        /// Runs after the cut-data view closes and rereads the process fields of the row that is
        /// selected then. Errors are only logged.
        /// </summary>
        private void fp_CutData_Closed(object sender, EventArgs e)
        {
            try
            {
                MiddleLayer ml = SDKWrapper.GetParserHelper.GetAllMidLayers[this.lv_Instrutions.SelectedIndex];
                this._ReadProcessCutData(ml);
            }
            catch (ABB.Robotics.GeneralException ex)
            {
                FPDebug.WriteToLog("GeneralException with fp_CutData_Closed " + ex.Message, DebugLevel.General);
            }
            catch (LsCut_Exception ex)
            {
                FPDebug.WriteToLog("LsCut_Exception with fp_CutData_Closed " + ex.Message, DebugLevel.General);
            }
            catch (System.SystemException ex)
            {
                FPDebug.WriteToLog("SystemException with fp_CutData_Closed " + ex.Message, DebugLevel.General);
            }
        }
        #endregion

        #region button_Offs_Click:Launch the view to view / edit the offset info.
        /// <summary>
        /// Opens a data editor on the offset data referenced by parameter 8. No close handler is
        /// attached, so the offset label is not reread when the editor closes, and it changes only
        /// on the next selection.
        /// </summary>
        private void button_Offs_Click(object sender, System.EventArgs e)
        {
            if (this._IsRunning())
            {
                return;
            }
            RapidData referRd = null;
            MiddleLayer ml = SDKWrapper.GetParserHelper.GetAllMidLayers[this.lv_Instrutions.SelectedIndex];
            RDScopeItem rdsi = ml.GetParam(8);
            try
            {
                if (rdsi != null)
                {
                    SDKWrapper.GetRDFromRDSI(ref rdsi, out referRd, string.Empty);
                }
                if (referRd != null)
                {
                    // Only one offset view is kept. The old one is disposed before the next opens.
                    if (this.fpRd != null)
                    {
                        // The old view is disposed without removing any handler, since none was
                        // attached to it.
                        this.fpRd.Dispose();
                    }
                    this.fpRd = null;
                    this.fpRd = new FpRapidData(referRd);
                    this.fpRd.Text = referRd.Name;
                    this.fpRd.ShowMe(this);
                }
                else
                {
                    GRM.ShowInfoMsg(this, GRM.TpsRM.GetString("TXT_TUNE_REFERUNKNOWN") + " " + rdsi.ARGRDNAME);
                }
            }
            catch (LsCut_Exception ex)
            {
                FPDebug.WriteToLog("LsCut_Exception with button_Offs_Click ", DebugLevel.General);
                GRM.ShowExceptionMsg(this, ex.Message);
            }
            catch (System.SystemException ex)
            {
                FPDebug.WriteToLog("SystemException with button_Offs_Click ", DebugLevel.General);
                GRM.ShowExceptionMsg(this, ex.Message);
            }
            finally
            {
                if (referRd != null)
                {
                    referRd.Dispose();
                    referRd = null;
                }
            }
        }
        #endregion

        #region shape_RefreshEnd: handle this RefreshEnd event.
        /// <summary>
        /// Completion handler passed to StartRefresh. Any parser error type stops the progress
        /// line, re-enables the form and shows a message without touching the list. Otherwise, the
        /// list is rebuilt.
        /// </summary>
        private void shape_RefreshEnd(object sender, TpsView_Calibration.RefreshEndEventArgs e)
        {
            // The refresh ends on another thread. The handler re-posts itself to the UI thread
            // with BeginInvoke and returns, so controls are touched only there.
            if (this.InvokeRequired)
            {
                RefreshEndEventHandler surgeEventHandler = new RefreshEndEventHandler(this.shape_RefreshEnd);
                object[] objArray = new object[2] { sender, e };
                this.BeginInvoke(surgeEventHandler, objArray);
                return;
            }
            // Without a parent the view is no longer hosted, and the result is dropped.
            if (this.Parent == null)
            {
                // Without a parent, the progress line keeps running and the form stays disabled,
                // since neither is reset on this path.
                return;
            }
            // Each parse error stops the refresh without refilling the list, so the previous rows
            // stay displayed.
            if (SDKWrapper.GetParserHelper.GetErrorType == Errors.CmdParseFailed)
            {
                this.dpl_Refresh.Stop();
                this.Enabled = true;
                GRM.ShowErrorMsg(this, GRM.TpsRM.GetString("TXT_ERRORTYPE_CMDPARSEFAIL"));
                FPDebug.WriteToLog(GRM.TpsRM.GetString("TXT_ERRORTYPE_CMDPARSEFAIL"), DebugLevel.CmdParse);
                return;
            }
            else if (SDKWrapper.GetParserHelper.GetErrorType == Errors.ConflictFailed)
            {
                this.dpl_Refresh.Stop();
                this.Enabled = true;
                GRM.ShowErrorMsg(this, GRM.TpsRM.GetString("TXT_ERRORTYPE_SHAPEPARSEFAIL"));
                FPDebug.WriteToLog(GRM.TpsRM.GetString("TXT_ERRORTYPE_SHAPEPARSEFAIL"), DebugLevel.Exception);
                return;
            }
            else if (SDKWrapper.GetParserHelper.GetErrorType == Errors.MidLayerFailed)
            {
                this.dpl_Refresh.Stop();
                this.Enabled = true;
                GRM.ShowErrorMsg(this, GRM.TpsRM.GetString("TXT_ERRORTYPE_SHAPEPARSEFAIL"));
                FPDebug.WriteToLog(GRM.TpsRM.GetString("TXT_ERRORTYPE_SHAPEPARSEFAIL"), DebugLevel.Exception);
                return;
            }
            else if (SDKWrapper.GetParserHelper.GetErrorType == Errors.ShapeParseFailed)
            {
                this.dpl_Refresh.Stop();
                this.Enabled = true;
                GRM.ShowErrorMsg(this, GRM.TpsRM.GetString("TXT_ERRORTYPE_SHAPEPARSEFAIL"));
                FPDebug.WriteToLog(GRM.TpsRM.GetString("TXT_ERRORTYPE_SHAPEPARSEFAIL"), DebugLevel.CutCommandParse);
                return;
            }
            // Stop and Enabled are repeated after _FillTree because its no-data return leaves the
            // progress line running and the form disabled.
            this._FillTree();
            this.dpl_Refresh.Stop();
            this.Enabled = true;
            // Logged at the end of each successful refresh, to time the refresh at the General
            // debug level.
            FPDebug.WriteToLog("Looking for time killer - End time ", DebugLevel.General);
        }
        #endregion

        #region button_frame_Click: launch the view to view / edit the frame data
        /// <summary>
        /// Opens the frame editor for the selected instruction. The editor is created once and
        /// reused, and it receives the mid layer by reference so that its SetUp can take what it
        /// needs from the instruction.
        /// </summary>
        private void button_frame_Click(object sender, System.EventArgs e)
        {
            if (this._IsRunning())
            {
                return;
            }
            // Frame editing is also refused in auto mode, unlike the other editors.
            if (this._IsAuto())
            {
                return;
            }

            if (this.form_Frame == null)
            {
                this.form_Frame = new TpsForm_Frame();
            }
            MiddleLayer ml = SDKWrapper.GetParserHelper.GetAllMidLayers[this.lv_Instrutions.SelectedIndex];
            // The frame view is shown only when SetUp accepts this instruction.
            if (!this.form_Frame.SetUp(ref ml))
            {
                return;
            }
            this.form_Frame.BringToFront();
            this.form_Frame.Visible = true;
            this.form_Frame.ShowMe(this);
        }
        #endregion

        #region menuItem_Advanced_Click: launch the advanced setting view
        /// <summary>
        /// The advanced settings view is created once and reused, with its Closed handler attached
        /// only at creation. SetUp runs before each showing.
        /// </summary>
        private void menuItem_Advanced_Click(object sender, System.EventArgs e)
        {
            if (this.form_advancedSetting == null)
            {
                this.form_advancedSetting = new TpsForm_Advanced();
                this.form_advancedSetting.Closed += new System.EventHandler(this.form_FricAdvanceSetting_Closed);
            }
            this.form_advancedSetting.SetUp();
            this.form_advancedSetting.BringToFront();
            this.form_advancedSetting.Visible = true;
            this.form_advancedSetting.ShowMe(this);
        }
        #endregion

        #region form_FricAdvanceSetting_Closed: refresh after the setting be modified in the advanced view
        /// <summary>
        /// Unlike the settings view, any close of the advanced view triggers a full SetUp, with no
        /// check of what changed.
        /// </summary>
        private void form_FricAdvanceSetting_Closed(object sender, System.EventArgs e)
        {
            this.SetUp();
        }
        #endregion
    }
}
