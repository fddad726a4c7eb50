/*
 * Dialog that edits a start and an end position, each a percentage from 0 to 100. Init loads the
 * two values into the spin boxes and GetResultValue reads them back, and both pass every value
 * through CheckRange.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Text;

namespace ProcessPac.PathImportExport
{
    public class FormEndPointSetting : PathViews.CommonFormInterface
    {
        private IContainer components;
        private Label m_lblEnd;
        private NumericUpDown m_numEndPosition;
        private Label m_lblStart;
        private NumericUpDown m_numStartPosition;
        private Button m_btnOk;
        private Button m_btnCancel;

        public FormEndPointSetting()
        {
            InitializeComponent();
            SetLables();
        }

        private void SetLables()
        {
            Text = ResManager.GetString("PathEdge_EndPointInfo");
            m_lblStart.Text = ResManager.GetString("PathEdge_StartPos");
            m_lblEnd.Text = ResManager.GetString("PathEdge_EndPos"); 
            InterfaceHelper.DefineButton(this, m_btnCancel, 4, -1);
            InterfaceHelper.DefineButton(this, m_btnOk, 256, -1);
        }

        /// <summary>
        /// Values are clamped first because assigning a NumericUpDown Value outside its Minimum and
        /// Maximum throws, and these boxes keep the default 0 to 100 range.
        /// </summary>
        public void Init(double percentStart, double percentEnd)
        {
            m_numStartPosition.Value = (decimal)CheckRange(percentStart);
            m_numEndPosition.Value = (decimal)CheckRange(percentEnd);
        }

        public void GetResultValue(out double percentStart, out double percentEnd)
        {
            percentStart = CheckRange((double)m_numStartPosition.Value);
            percentEnd = CheckRange((double)m_numEndPosition.Value);
        }

        /// <summary>
        /// Clamps to 0..100: for example, -5 gives 0, 120 gives 100 and 42.5 stays 42.5; NaN fails
        /// both tests and is returned unchanged.
        /// </summary>
        private double CheckRange(double val)
        {
            if (val < 0.0)
                return 0.0;
            if (val > 100.0)
                return 100.0;

            return val;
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
            this.m_lblEnd = new System.Windows.Forms.Label();
            this.m_numEndPosition = new System.Windows.Forms.NumericUpDown();
            this.m_lblStart = new System.Windows.Forms.Label();
            this.m_numStartPosition = new System.Windows.Forms.NumericUpDown();
            this.m_btnOk = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.m_numEndPosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numStartPosition)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblEnd
            // 
            this.m_lblEnd.AutoSize = true;
            this.m_lblEnd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_lblEnd.Location = new System.Drawing.Point(120, 82);
            this.m_lblEnd.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_lblEnd.Name = "m_lblEnd";
            this.m_lblEnd.Size = new System.Drawing.Size(256, 17);
            this.m_lblEnd.TabIndex = 19;
            this.m_lblEnd.Text = "End position in last segment  (0-100 %)";
            // 
            // m_numEndPosition
            // 
            this.m_numEndPosition.DecimalPlaces = 1;
            this.m_numEndPosition.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numEndPosition.Location = new System.Drawing.Point(29, 77);
            this.m_numEndPosition.Margin = new System.Windows.Forms.Padding(4);
            this.m_numEndPosition.Name = "m_numEndPosition";
            this.m_numEndPosition.Size = new System.Drawing.Size(85, 22);
            this.m_numEndPosition.TabIndex = 18;
            this.m_numEndPosition.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // m_lblStart
            // 
            this.m_lblStart.AutoSize = true;
            this.m_lblStart.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_lblStart.Location = new System.Drawing.Point(120, 46);
            this.m_lblStart.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_lblStart.Name = "m_lblStart";
            this.m_lblStart.Size = new System.Drawing.Size(262, 17);
            this.m_lblStart.TabIndex = 17;
            this.m_lblStart.Text = "Start position in first segment  (0-100 %)";
            // 
            // m_numStartPosition
            // 
            this.m_numStartPosition.DecimalPlaces = 1;
            this.m_numStartPosition.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numStartPosition.Location = new System.Drawing.Point(29, 41);
            this.m_numStartPosition.Margin = new System.Windows.Forms.Padding(4);
            this.m_numStartPosition.Name = "m_numStartPosition";
            this.m_numStartPosition.Size = new System.Drawing.Size(85, 22);
            this.m_numStartPosition.TabIndex = 16;
            // 
            // m_btnOk
            // 
            this.m_btnOk.Location = new System.Drawing.Point(123, 139);
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.Size = new System.Drawing.Size(75, 23);
            this.m_btnOk.TabIndex = 20;
            this.m_btnOk.Text = "OK";
            this.m_btnOk.UseVisualStyleBackColor = true;
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Location = new System.Drawing.Point(247, 139);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 21;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormEndPointSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(415, 200);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.m_lblEnd);
            this.Controls.Add(this.m_numEndPosition);
            this.Controls.Add(this.m_lblStart);
            this.Controls.Add(this.m_numStartPosition);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEndPointSetting";
            this.Text = "FormEndPointSetting";
            ((System.ComponentModel.ISupportInitialize)(this.m_numEndPosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numStartPosition)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
