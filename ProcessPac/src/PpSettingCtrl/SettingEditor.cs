/*
 * Base editor control for settings panels: it owns a components container and a TitleChanged
 * event. It also has virtual Title, help, closing and update hooks, which do nothing or return
 * null until a subclass overrides them.
 */
using ABB.Robotics.RobotStudio.Stations.Forms;
using System.Windows.Forms;

namespace ProcessPac.PpSettingCtrl
{
    public class SettingEditor : ToolControlBase
    {
        private System.ComponentModel.IContainer components;

        public SettingEditor()
        {
            InitializeComponent();
        }

        public delegate void TitleChangedEventHandler();

        public event TitleChangedEventHandler TitleChanged;

        /// <summary>
        /// Subclasses call this after their Title value changes. It raises TitleChanged only when a
        /// handler is attached.
        /// </summary>
        protected void Fire_TitleChanged()
        {
            if (this.TitleChanged != null)
            {
                this.TitleChanged();
            }
        }

        /// <summary>
        /// The base returns null, so an editor that does not override Title has no title.
        /// </summary>
        public virtual string Title
        {
            get
            {
                return null;
            }
        }
        public virtual void ShowHelp()
        {
        }
        public virtual void CtrlClosingEdit()
        {
        }
        public virtual void UpdateCtrl(TreeNode nb)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
