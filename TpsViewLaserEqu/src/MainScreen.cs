/*
 * Builds a pendant screen for laser equipment: a title, three group boxes that pair buttons with
 * LEDs for head, laser and gas functions, and two numeric editors with captions for standoff and
 * power. The constructor calls InitializeComponent, which creates and places every control and
 * wires each button's Click to a handler. Each handler opens a Yes/No warning through
 * GTPUMessageBox and passes a callback, so the user's answer reaches a separate Ack method instead
 * of being returned. OnInstall passes the screen services on to the base class.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using ABB.Robotics.ScreenMaker.Base;
using ABB.Robotics.ScreenMaker.Windows.Forms;
using ABB.Robotics.Tps.Windows.Forms;
using ABB.Robotics.Tps.Taf;
using GroupBox = ABB.Robotics.Tps.Windows.Forms.GroupBox;
using Button = ABB.Robotics.Tps.Windows.Forms.Button;

namespace LaserEqu
{
	public class MainScreen : ScreenForm
	{
		private TpsLabel tpsLabel2;
		private GroupBox groupBox1;
		private GroupBox groupBox2;
		private GroupBox groupBox3;
		/// <summary>
		/// Each Led sits in the same group box as a Button, left of it, with its bottom edge near
		/// the button's bottom edge.
		/// </summary>
		private Led led_HdLock;
		private Button btn_HdLock;
		private Led led_HdAuto;
		private Button btn_HdAuto;
		private Led led_HdRetract;
		private Button btn_HdRetract;
		private Led led_LsEnable;
		private Button btn_LsEnable;
		private Led led_LsTeach;
		private Button btn_Teach;
		private Led led_LsPulse;
		private Button btn_LsPulse;
		private Led led_Gas;
		private Button btn_Gas;
		/// <summary>
		/// These editors only get their look and position here. Their captions are tpsLabel3 and
		/// tpsLabel4, placed just above them.
		/// </summary>
		private NumEditor numEditor_Power;
		private NumEditor numEditor_Standoff;
		private TpsLabel tpsLabel3;
		private TpsLabel tpsLabel4;
		private TpsLabel tpsLabel1;

		public MainScreen()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Layout is suspended on the three group boxes and the form while children are added and
		/// sized, and ResumeLayout(false) turns it back on without forcing a layout pass. Each
		/// SetChildIndex(x, 0) moves x to the front, so the last one called, tpsLabel3, ends up in
		/// front.
		/// </summary>
		private void InitializeComponent()
		{
			this.tpsLabel1 = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
			this.tpsLabel2 = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
			this.groupBox1 = new ABB.Robotics.Tps.Windows.Forms.GroupBox();
			this.led_HdLock = new ABB.Robotics.Tps.Windows.Forms.Led();
			this.btn_HdLock = new ABB.Robotics.Tps.Windows.Forms.Button();
			this.led_HdAuto = new ABB.Robotics.Tps.Windows.Forms.Led();
			this.btn_HdAuto = new ABB.Robotics.Tps.Windows.Forms.Button();
			this.led_HdRetract = new ABB.Robotics.Tps.Windows.Forms.Led();
			this.btn_HdRetract = new ABB.Robotics.Tps.Windows.Forms.Button();
			this.groupBox2 = new ABB.Robotics.Tps.Windows.Forms.GroupBox();
			this.led_LsEnable = new ABB.Robotics.Tps.Windows.Forms.Led();
			this.btn_LsEnable = new ABB.Robotics.Tps.Windows.Forms.Button();
			this.led_LsTeach = new ABB.Robotics.Tps.Windows.Forms.Led();
			this.btn_Teach = new ABB.Robotics.Tps.Windows.Forms.Button();
			this.led_LsPulse = new ABB.Robotics.Tps.Windows.Forms.Led();
			this.btn_LsPulse = new ABB.Robotics.Tps.Windows.Forms.Button();
			this.groupBox3 = new ABB.Robotics.Tps.Windows.Forms.GroupBox();
			this.led_Gas = new ABB.Robotics.Tps.Windows.Forms.Led();
			this.btn_Gas = new ABB.Robotics.Tps.Windows.Forms.Button();
			this.numEditor_Power = new ABB.Robotics.Tps.Windows.Forms.NumEditor();
			this.numEditor_Standoff = new ABB.Robotics.Tps.Windows.Forms.NumEditor();
			this.tpsLabel3 = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
			this.tpsLabel4 = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// tpsLabel1
			// 
			this.tpsLabel1.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
			this.tpsLabel1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tpsLabel1.Location = new System.Drawing.Point(117, 31);
			this.tpsLabel1.Multiline = true;
			this.tpsLabel1.Size = new System.Drawing.Size(371, 39);
			this.tpsLabel1.TextAlignment = System.Drawing.ContentAlignment.TopCenter;
			this.tpsLabel1.Title = "My Laser System";
			// 
			// tpsLabel2
			// 
			this.tpsLabel2.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font10;
			this.tpsLabel2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tpsLabel2.Location = new System.Drawing.Point(25, 63);
			this.tpsLabel2.Multiline = true;
			this.tpsLabel2.Size = new System.Drawing.Size(602, 32);
			this.tpsLabel2.TextAlignment = System.Drawing.ContentAlignment.TopCenter;
			this.tpsLabel2.Title = "Modify it with ScreenMaker. (...\\Robotics IT\\Mediapool\\CUTTING\\ScreenMaker\\LaserEqu)";
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.groupBox1.AutoScroll = false;
			this.groupBox1.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this.groupBox1.Controls.Add(this.led_HdLock);
			this.groupBox1.Controls.Add(this.btn_HdLock);
			this.groupBox1.Controls.Add(this.led_HdAuto);
			this.groupBox1.Controls.Add(this.btn_HdAuto);
			this.groupBox1.Controls.Add(this.led_HdRetract);
			this.groupBox1.Controls.Add(this.btn_HdRetract);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.None;
			this.groupBox1.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font10b;
			this.groupBox1.HorizontalAlign = ABB.Robotics.Tps.Windows.Forms.HorAlign.Left;
			this.groupBox1.LineStyle = ABB.Robotics.Tps.Windows.Forms.LineStyle.Flat;
			this.groupBox1.Location = new System.Drawing.Point(15, 92);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(200, 224);
			this.groupBox1.Tag = null;
			this.groupBox1.Title = "Head Control";
			this.groupBox1.VerticalAlign = ABB.Robotics.Tps.Windows.Forms.VerAlign.Top;
			// 
			// led_HdLock
			// 
			this.led_HdLock.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
			this.led_HdLock.ForeColor = System.Drawing.SystemColors.ControlText;
			this.led_HdLock.Location = new System.Drawing.Point(14, 183);
			this.led_HdLock.Size = new System.Drawing.Size(27, 24);
			this.led_HdLock.Text = "led3";
			// 
			// btn_HdLock
			// 
			this.btn_HdLock.BackColor = System.Drawing.SystemColors.Control;
			this.btn_HdLock.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
			this.btn_HdLock.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btn_HdLock.Location = new System.Drawing.Point(47, 172);
			this.btn_HdLock.Size = new System.Drawing.Size(140, 35);
			this.btn_HdLock.Text = "Lock On/Off";
			this.btn_HdLock.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.MiddleLeft;
			this.btn_HdLock.Click += new System.EventHandler(this.btn_HdLock_Click);
			// 
			// led_HdAuto
			// 
			this.led_HdAuto.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
			this.led_HdAuto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.led_HdAuto.Location = new System.Drawing.Point(14, 111);
			this.led_HdAuto.Size = new System.Drawing.Size(27, 24);
			this.led_HdAuto.Text = "led2";
			// 
			// btn_HdAuto
			// 
			this.btn_HdAuto.BackColor = System.Drawing.SystemColors.Control;
			this.btn_HdAuto.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
			this.btn_HdAuto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btn_HdAuto.Location = new System.Drawing.Point(47, 100);
			this.btn_HdAuto.Size = new System.Drawing.Size(140, 35);
			this.btn_HdAuto.Text = "Auto On/Off";
			this.btn_HdAuto.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.MiddleLeft;
			this.btn_HdAuto.Click += new System.EventHandler(this.btn_HdAuto_Click);
			// 
			// led_HdRetract
			// 
			this.led_HdRetract.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
			this.led_HdRetract.ForeColor = System.Drawing.SystemColors.ControlText;
			this.led_HdRetract.Location = new System.Drawing.Point(14, 39);
			this.led_HdRetract.Size = new System.Drawing.Size(27, 24);
			this.led_HdRetract.Text = "led1";
			// 
			// btn_HdRetract
			// 
			this.btn_HdRetract.BackColor = System.Drawing.SystemColors.Control;
			this.btn_HdRetract.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
			this.btn_HdRetract.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btn_HdRetract.Location = new System.Drawing.Point(47, 28);
			this.btn_HdRetract.Size = new System.Drawing.Size(140, 35);
			this.btn_HdRetract.Text = "Retract";
			this.btn_HdRetract.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.MiddleLeft;
			this.btn_HdRetract.Click += new System.EventHandler(this.btn_HdRetract_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.groupBox2.AutoScroll = false;
			this.groupBox2.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this.groupBox2.Controls.Add(this.led_LsEnable);
			this.groupBox2.Controls.Add(this.btn_LsEnable);
			this.groupBox2.Controls.Add(this.led_LsTeach);
			this.groupBox2.Controls.Add(this.btn_Teach);
			this.groupBox2.Controls.Add(this.led_LsPulse);
			this.groupBox2.Controls.Add(this.btn_LsPulse);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.None;
			this.groupBox2.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font10b;
			this.groupBox2.HorizontalAlign = ABB.Robotics.Tps.Windows.Forms.HorAlign.Left;
			this.groupBox2.LineStyle = ABB.Robotics.Tps.Windows.Forms.LineStyle.Flat;
			this.groupBox2.Location = new System.Drawing.Point(221, 92);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(200, 224);
			this.groupBox2.Tag = null;
			this.groupBox2.Title = "Laser Control";
			this.groupBox2.VerticalAlign = ABB.Robotics.Tps.Windows.Forms.VerAlign.Top;
			// 
			// led_LsEnable
			// 
			this.led_LsEnable.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
			this.led_LsEnable.ForeColor = System.Drawing.SystemColors.ControlText;
			this.led_LsEnable.Location = new System.Drawing.Point(14, 39);
			this.led_LsEnable.Size = new System.Drawing.Size(27, 24);
			this.led_LsEnable.Text = "led6";
			// 
			// btn_LsEnable
			// 
			this.btn_LsEnable.BackColor = System.Drawing.SystemColors.Control;
			this.btn_LsEnable.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
			this.btn_LsEnable.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btn_LsEnable.Location = new System.Drawing.Point(47, 28);
			this.btn_LsEnable.Size = new System.Drawing.Size(140, 35);
			this.btn_LsEnable.Text = "Enable/Disable";
			this.btn_LsEnable.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.MiddleLeft;
			this.btn_LsEnable.Click += new System.EventHandler(this.button6_Click);
			// 
			// led_LsTeach
			// 
			this.led_LsTeach.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
			this.led_LsTeach.ForeColor = System.Drawing.SystemColors.ControlText;
			this.led_LsTeach.Location = new System.Drawing.Point(14, 183);
			this.led_LsTeach.Size = new System.Drawing.Size(27, 24);
			this.led_LsTeach.Text = "led5";
			// 
			// btn_Teach
			// 
			this.btn_Teach.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Teach.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
			this.btn_Teach.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btn_Teach.Location = new System.Drawing.Point(47, 172);
			this.btn_Teach.Size = new System.Drawing.Size(140, 35);
			this.btn_Teach.Text = "Teach On/Off";
			this.btn_Teach.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.MiddleLeft;
			this.btn_Teach.Click += new System.EventHandler(this.button5_Click);
			// 
			// led_LsPulse
			// 
			this.led_LsPulse.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
			this.led_LsPulse.ForeColor = System.Drawing.SystemColors.ControlText;
			this.led_LsPulse.Location = new System.Drawing.Point(14, 111);
			this.led_LsPulse.Size = new System.Drawing.Size(27, 24);
			this.led_LsPulse.Text = "led4";
			// 
			// btn_LsPulse
			// 
			this.btn_LsPulse.BackColor = System.Drawing.SystemColors.Control;
			this.btn_LsPulse.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
			this.btn_LsPulse.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btn_LsPulse.Location = new System.Drawing.Point(47, 100);
			this.btn_LsPulse.Size = new System.Drawing.Size(140, 35);
			this.btn_LsPulse.Text = "Pulse Laser 0.2s";
			this.btn_LsPulse.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.MiddleLeft;
			this.btn_LsPulse.Click += new System.EventHandler(this.button4_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.groupBox3.AutoScroll = false;
			this.groupBox3.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this.groupBox3.Controls.Add(this.led_Gas);
			this.groupBox3.Controls.Add(this.btn_Gas);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.None;
			this.groupBox3.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font10b;
			this.groupBox3.HorizontalAlign = ABB.Robotics.Tps.Windows.Forms.HorAlign.Left;
			this.groupBox3.LineStyle = ABB.Robotics.Tps.Windows.Forms.LineStyle.Flat;
			this.groupBox3.Location = new System.Drawing.Point(427, 92);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(200, 143);
			this.groupBox3.Tag = null;
			this.groupBox3.Title = "Gas Control";
			this.groupBox3.VerticalAlign = ABB.Robotics.Tps.Windows.Forms.VerAlign.Top;
			// 
			// led_Gas
			// 
			this.led_Gas.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
			this.led_Gas.ForeColor = System.Drawing.SystemColors.ControlText;
			this.led_Gas.Location = new System.Drawing.Point(12, 39);
			this.led_Gas.Size = new System.Drawing.Size(27, 24);
			this.led_Gas.Text = "led7";
			// 
			// btn_Gas
			// 
			this.btn_Gas.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Gas.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
			this.btn_Gas.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btn_Gas.Location = new System.Drawing.Point(45, 28);
			this.btn_Gas.Size = new System.Drawing.Size(140, 35);
			this.btn_Gas.Text = "Gas On/Off";
			this.btn_Gas.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.MiddleLeft;
			this.btn_Gas.Click += new System.EventHandler(this.button7_Click);
			// 
			// numEditor_Power
			// 
			this.numEditor_Power.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
			this.numEditor_Power.ForeColor = System.Drawing.SystemColors.ControlText;
			this.numEditor_Power.Location = new System.Drawing.Point(268, 352);
			this.numEditor_Power.Size = new System.Drawing.Size(140, 28);
			// 
			// numEditor_Standoff
			// 
			this.numEditor_Standoff.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
			this.numEditor_Standoff.ForeColor = System.Drawing.SystemColors.ControlText;
			this.numEditor_Standoff.Location = new System.Drawing.Point(62, 352);
			this.numEditor_Standoff.Size = new System.Drawing.Size(140, 27);
			// 
			// tpsLabel3
			// 
			this.tpsLabel3.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
			this.tpsLabel3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tpsLabel3.Location = new System.Drawing.Point(265, 329);
			this.tpsLabel3.Multiline = true;
			this.tpsLabel3.Size = new System.Drawing.Size(156, 24);
			this.tpsLabel3.Title = "Laser Power (w)";
			// 
			// tpsLabel4
			// 
			this.tpsLabel4.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
			this.tpsLabel4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tpsLabel4.Location = new System.Drawing.Point(41, 329);
			this.tpsLabel4.Multiline = true;
			this.tpsLabel4.Size = new System.Drawing.Size(197, 24);
			this.tpsLabel4.Title = "Head Standoff (mm)";
			// 
			// MainScreen
			// 
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.Controls.Add(this.tpsLabel3);
			this.Controls.Add(this.numEditor_Standoff);
			this.Controls.Add(this.tpsLabel4);
			this.Controls.Add(this.numEditor_Power);
			this.Controls.Add(this.tpsLabel1);
			this.Controls.Add(this.tpsLabel2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Text = "Laser Equipment";
			this.Controls.SetChildIndex(this.groupBox2, 0);
			this.Controls.SetChildIndex(this.groupBox3, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.tpsLabel2, 0);
			this.Controls.SetChildIndex(this.tpsLabel1, 0);
			this.Controls.SetChildIndex(this.numEditor_Power, 0);
			this.Controls.SetChildIndex(this.tpsLabel4, 0);
			this.Controls.SetChildIndex(this.numEditor_Standoff, 0);
			this.Controls.SetChildIndex(this.tpsLabel3, 0);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// The user's choice reaches btn_HdRetract_Click_Ack through the delegate, not as a return
		/// value from Show.
		/// </summary>
		private void btn_HdRetract_Click(object sender, System.EventArgs e)
		{
			try
			{
				ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, 
					new ABB.Robotics.Tps.Windows.Forms.MessageBoxEventHandler(btn_HdRetract_Click_Ack), 
					"Please add action to trigger the related signals !", "Warning", 
					MessageBoxIcon.Exclamation, MessageBoxButtons.YesNo);
			}
			catch(System.Exception ex)
			{
				 // If showing the warning throws, the exception text appears in an OK-only box
				 // with a null callback, so no Ack handler runs for that click.
				 ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, null, 
					ex.ToString(), "Unexpected Error in btn_HdRetract_Click", MessageBoxIcon.Hand, MessageBoxButtons.OK);
			}		
		}
		private void btn_HdRetract_Click_Ack(object sender, MessageBoxEventArgs e)
		{
			// Only a Yes answer enters this branch. No and any other result fall through with no
			// effect.
			if(e.DialogResult == DialogResult.Yes)
			{
			}
		}

		/// <summary>
		/// Same pattern as the retract handler, routed to btn_HdAuto_Click_Ack. The error caption
		/// names this method so a failure can be traced to the Auto button.
		/// </summary>
		private void btn_HdAuto_Click(object sender, System.EventArgs e)
		{
			try
			{
				ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, 
					new ABB.Robotics.Tps.Windows.Forms.MessageBoxEventHandler(btn_HdAuto_Click_Ack), 
					"Please add action to trigger the related signals !", "Warning", 
					MessageBoxIcon.Exclamation, MessageBoxButtons.YesNo);
			}
			catch(System.Exception ex)
			{
				 ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, null, 
					ex.ToString(), "Unexpected Error in btn_HdAuto_Click", MessageBoxIcon.Hand, MessageBoxButtons.OK);
			}		
		}
		private void btn_HdAuto_Click_Ack(object sender, MessageBoxEventArgs e)
		{
			if(e.DialogResult == DialogResult.Yes)
			{
			}
		}

		/// <summary>
		/// Same pattern, for btn_HdLock, with btn_HdLock_Click_Ack receiving the answer.
		/// </summary>
		private void btn_HdLock_Click(object sender, System.EventArgs e)
		{
			try
			{
				ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, 
					new ABB.Robotics.Tps.Windows.Forms.MessageBoxEventHandler(btn_HdLock_Click_Ack), 
					"Please add action to trigger the related signals !", "Warning", 
					MessageBoxIcon.Exclamation, MessageBoxButtons.YesNo);
			}
			catch(System.Exception ex)
			{
				 ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, null, 
					ex.ToString(), "Unexpected Error in btn_HdLock_Click", MessageBoxIcon.Hand, MessageBoxButtons.OK);
			}		
		}
		private void btn_HdLock_Click_Ack(object sender, MessageBoxEventArgs e)
		{
			if(e.DialogResult == DialogResult.Yes)
			{
			}
		}

		/// <summary>
		/// Wired to btn_LsEnable's Click even though its name doesn't say so. Renaming it means
		/// updating the handler hookup in InitializeComponent.
		/// </summary>
		private void button6_Click(object sender, System.EventArgs e)
		{
			try
			{
				ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, 
					new ABB.Robotics.Tps.Windows.Forms.MessageBoxEventHandler(button6_Click_Ack), 
					"Please add action to trigger the related signals !", "Warning", 
					MessageBoxIcon.Exclamation, MessageBoxButtons.YesNo);
			}
			catch(System.Exception ex)
			{
				 ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, null, 
					ex.ToString(), "Unexpected Error in button6_Click", MessageBoxIcon.Hand, MessageBoxButtons.OK);
			}		
		}
		private void button6_Click_Ack(object sender, MessageBoxEventArgs e)
		{
			if(e.DialogResult == DialogResult.Yes)
			{
			}
		}

		/// <summary>
		/// Wired to btn_LsPulse, the "Pulse Laser 0.2s" button.
		/// </summary>
		private void button4_Click(object sender, System.EventArgs e)
		{
			try
			{
				ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, 
					new ABB.Robotics.Tps.Windows.Forms.MessageBoxEventHandler(button4_Click_Ack), 
					"Please add action to trigger the related signals !", "Warning", 
					MessageBoxIcon.Exclamation, MessageBoxButtons.YesNo);
			}
			catch(System.Exception ex)
			{
				 ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, null, 
					ex.ToString(), "Unexpected Error in button4_Click", MessageBoxIcon.Hand, MessageBoxButtons.OK);
			}		
		}
		private void button4_Click_Ack(object sender, MessageBoxEventArgs e)
		{
			if(e.DialogResult == DialogResult.Yes)
			{
			}
		}

		/// <summary>
		/// Wired to btn_Teach, whose LED is led_LsTeach.
		/// </summary>
		private void button5_Click(object sender, System.EventArgs e)
		{
			try
			{
				ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, 
					new ABB.Robotics.Tps.Windows.Forms.MessageBoxEventHandler(button5_Click_Ack), 
					"Please add action to trigger the related signals !", "Warning", 
					MessageBoxIcon.Exclamation, MessageBoxButtons.YesNo);
			}
			catch(System.Exception ex)
			{
				 ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, null, 
					ex.ToString(), "Unexpected Error in button5_Click", MessageBoxIcon.Hand, MessageBoxButtons.OK);
			}		
		}
		private void button5_Click_Ack(object sender, MessageBoxEventArgs e)
		{
			if(e.DialogResult == DialogResult.Yes)
			{
			}
		}

		/// <summary>
		/// Wired to btn_Gas, the only button in the Gas Control box.
		/// </summary>
		private void button7_Click(object sender, System.EventArgs e)
		{
			try
			{
				ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, 
					new ABB.Robotics.Tps.Windows.Forms.MessageBoxEventHandler(button7_Click_Ack), 
					"Please add action to trigger the related signals !", "Warning", 
					MessageBoxIcon.Exclamation, MessageBoxButtons.YesNo);
			}
			catch(System.Exception ex)
			{
				 ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, null, 
					ex.ToString(), "Unexpected Error in button7_Click", MessageBoxIcon.Hand, MessageBoxButtons.OK);
			}		
		}
		private void button7_Click_Ack(object sender, MessageBoxEventArgs e)
		{
			if(e.DialogResult == DialogResult.Yes)
			{
			}
		}
		/// <summary>
		/// Runs with the screen services at install time. It reads ApplicationVariables.Count
		/// first, then calls base.OnInstall with the same services.
		/// </summary>
		protected override void OnInstall(IScreenServices services)
		{
			int variableCount = services.ApplicationVariables.Count;
			base.OnInstall(services);
		}
	}
}
