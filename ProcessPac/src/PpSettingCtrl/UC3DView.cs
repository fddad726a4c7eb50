/*
 * A settings control that hosts a RobotStudio GraphicControl filling its area, built on activation
 * and disposed on deactivation. The _ucActivated flag from UCBase keeps repeated activations from
 * creating a second view. Disposal through the IDisposable interface is redirected to Clear.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac.ppSupport;

namespace ProcessPac.PpSettingCtrl
{
    public class UC3DView : UCBase, IDisposable
    {

        private GraphicControl _graphicCtrl = null;

        private System.ComponentModel.IContainer components = null;

        public GraphicControl GraphicCtrl
        {
            get { return _graphicCtrl; }
            set { _graphicCtrl = value; }
        }

        public UC3DView()
        {
            InitializeComponent();

            _ucActivated = false;
        }

        public override void ActivateControl()
        {
            try
            {
                // Building only while not activated keeps one graphic view in the control. A
                // failure is logged and does not propagate.
                if (!_ucActivated)
                {

                    this.Controls.Clear();

                    _graphicCtrl = new GraphicControl();
                    // Each new view is tagged with a fresh Guid, so a rebuilt view has a different
                    // tag from the one before.
                    _graphicCtrl.Tag = Guid.NewGuid();
                    _graphicCtrl.ShowButtons = true;
                    _graphicCtrl.ShowCoordinateSystem = false;
                    _graphicCtrl.ShowUCSGrid = false;
                    _graphicCtrl.ShowFloor = false;
                    // Picking is disabled, so the view only displays and ignores clicks on
                    // objects.
                    _graphicCtrl.PickingEnabled = false;
                    _graphicCtrl.Dock = DockStyle.Fill;

                    this.Controls.Add(_graphicCtrl);

                    _ucActivated = true;
                }
            }
            catch (Exception exc)
            {
                PpHelper.OutputLogDebug(exc);
            }
        }


        public override void DeactivateControl()
        {
            base.DeactivateControl();

            if(_graphicCtrl != null)
            {
                // The root object is detached before disposal, so the displayed object is not
                // disposed together with the view.
                _graphicCtrl.RootObject = null;

                _graphicCtrl.Dispose();
                _graphicCtrl = null;
            }

            // Resetting the flag lets the next ActivateControl build a new view.
            _ucActivated = false;
        }

        public void Clear()
        {
        }

        /// <summary>
        /// C#禁止隐式调用析构函数，并没有禁止显示调用
        /// </summary>
        ~UC3DView()
        {
            ((IDisposable)this).Dispose();
        }

        /// <summary>
        /// 禁止显示调用dispose函数，修改为调用clear函数
        /// </summary>
        void IDisposable.Dispose()
        {
            // Calls made through an IDisposable reference, including using blocks and the
            // finalizer, reach Clear. Calling Dispose() directly on the control type still runs
            // the Component disposal.
            this.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UC3DView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "UC3DView";
            this.Size = new System.Drawing.Size(191, 169);
            this.ResumeLayout(false);
        }
    }
}
