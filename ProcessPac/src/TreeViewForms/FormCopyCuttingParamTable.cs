using System.Drawing;
using System.Windows.Forms;
using ProcessPac.PathViews;
using ProcessPac.ppSupport;

namespace ProcessPac.TreeViewForms
{
    public class FormCopyCuttingParamTable : CommonFormInterface
    {
        #region Variable Declarations
        private System.ComponentModel.IContainer components;
        private Label label1;
        private TextBox textBox_newTableName;
        private Button m_OK;
        private Button m_Cancel;
        #endregion

        #region Constructors
        public FormCopyCuttingParamTable(string Header, Point StartLocation, string InitProcessName)
        {
            // Controls must exist before BuildControls positions them.
            this.InitializeComponent();
            FormHeader = Header;
            // Stored before BuildControls, which reads it to place the form.
            this.StartLocation = StartLocation;
            BuildControls();
            textBox_newTableName.Text = InitProcessName;
        }
        #endregion

        #region GUI Control Building
        /// <summary>
        /// form Size = s or m or l, #cols, buttonHeight should be in rootform
        /// global vars with default values.
        /// Adjust form size with contents must be done here before
        /// FormSettings is done.  formSettings position the from.
        /// </summary>
        private void BuildControls()
        {
            this.SuspendLayout();
            Text = FormHeader;

            InterfaceHelper.FormSettings(this);
            // Set after FormSettings, so this width is the one the layout uses.
            ClientSize = new Size(300, 200);
            // intial collocation settings
            int x = 4, y = 4;

            // button eventually grouped on bottom of form
            label1.Location = new Point(x, y);
            textBox_newTableName.Location = new Point(x + 2, label1.Top + label1.Height + 2);

            // Cancel sits 12 pixels from the right edge and 6 below the text box. OK is placed 4
            // pixels to its left.
            m_Cancel.Location = new Point(ClientSize.Width - m_Cancel.Width - 12, textBox_newTableName.Top + textBox_newTableName.Height + 6);
            m_OK.Location = new Point(m_Cancel.Left - m_OK.Width - 4, m_Cancel.Top);

            // Set ClientSize to widest and tallest elements
            ClientSize = new Size(ClientSize.Width, m_Cancel.Top + m_Cancel.Height + InterfaceHelper.BottomBorder);

            // Form Size, optionally height should be adjust to height of 3 numeric Texboxes
            MinimumSize = new Size(m_OK.Width + m_Cancel.Width + 10, Height);
            // Minimum and maximum height both equal Height, so only the width can be resized, up
            // to 1600.
            MaximumSize = new Size(1600, Height);

            // Offsets the start point by a quarter of the form size, e.g. a form 320 wide moves 80
            // left.
            Location = PpHelper.AdjustedFormStartLocation(StartLocation.X - Width / 4, StartLocation.Y - Height / 4, Width, Height);
            InterfaceHelper.DefineButton(this, this.m_Cancel, (int)eInterfaceButtonType.Cancel, 10);
            InterfaceHelper.DefineButton(this, this.m_OK, (int)eInterfaceButtonType.OK, 10);
            this.ResumeLayout(true);
        }
        #endregion
        /// <summary>
        /// Returns the raw text, which may be empty; nothing here checks it.
        /// </summary>
        public string NewName
        {
            get { return textBox_newTableName.Text; }
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new Label();
            textBox_newTableName = new TextBox();
            m_OK = new Button();
            m_Cancel = new Button();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(6, 9);
            label1.Name = "label1";
            label1.Size = new Size(116, 17);
            label1.TabIndex = 0;
            label1.Text = "New Table Name";
            // 
            // textBox_newTableName
            // 
            textBox_newTableName.Location = new Point(9, 43);
            textBox_newTableName.Name = "textBox_newTableName";
            textBox_newTableName.Size = new Size(189, 22);
            textBox_newTableName.TabIndex = 1;
            // 
            // m_OK
            // 
            m_OK.Location = new Point(88, 99);
            m_OK.Name = "m_OK";
            m_OK.Size = new Size(71, 28);
            m_OK.TabIndex = 2;
            m_OK.Text = "OK";
            m_OK.UseVisualStyleBackColor = true;
            // 
            // m_Cancel
            // 
            m_Cancel.Location = new Point(196, 99);
            m_Cancel.Name = "m_Cancel";
            m_Cancel.Size = new Size(64, 28);
            m_Cancel.TabIndex = 3;
            m_Cancel.Text = "Cancel";
            m_Cancel.UseVisualStyleBackColor = true;
            // 
            // FormCopyCuttingParamTable
            // 
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(305, 156);
            Controls.Add(m_Cancel);
            Controls.Add(m_OK);
            Controls.Add(textBox_newTableName);
            Controls.Add(label1);
            Name = "FormCopyCuttingParamTable";
            Text = "FormCopyCuttingParamTable";
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

    }

}
