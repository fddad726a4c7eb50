/*
 * Lays out an operator screen for a laser head, a laser source and a gas supply, registers the
 * named application variables the screen runs on, and answers each button click with a command
 * handshake on controller I/O. All shared state lives in the ScreenMaker application-variable
 * collection. OnInstall fills it when it is empty, the designer bindings read its Bool entries to
 * show or hide the warning labels and the toggle buttons, and every click handler looks entries up
 * by name to get a command code and the wait, then writes the sampled Num results and their Bool
 * forms back. Head commands use the head command group with its own execute and failed flags.
 * Laser, optical-channel, teach and gas commands all use the laser group and the laser flags. The
 * names a handler uses must already be in the collection when it runs.
 */
using System;
using System.Drawing;
using ABB.Robotics;
using ABB.Robotics.Tps.Windows.Forms;
using ABB.Robotics.ScreenMaker.Windows.Forms;
using ABB.Robotics.DataBinding;
using ABB.Robotics.Controllers.RapidDomain;
using ABB.Robotics.ScreenMaker.Events;
using ABB.Robotics.ScreenMaker.Base;
using SmkMethods;

namespace LaserStdEqu
{
	/// <summary>
	/// Operator screen for the laser cell. Every button runs the same handshake on controller I/O:
	/// write a command code to a group output, clear the failed flag, raise the execute flag, wait,
	/// sample both flags, drop execute, then turn the samples into the booleans that show or hide
	/// the warning labels.
	/// </summary>
	public class MainScreen : ABB.Robotics.ScreenMaker.Windows.Forms.ScreenForm
	{
		/// <summary>
		/// Yellow head "TimeOut!" label whose Visible follows bHeadTimeOut, so it appears only
		/// after a head command finds execute still high. At (73,31) and 117 px wide, it covers
		/// most of tpsLabel2 at (60,31).
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel1;
		/// <summary>
		/// Red head "Failed!" label, shown while bHeadFailed is true. When both head flags are
		/// true, tpsLabel1 is drawn over it: each SetChildIndex call with 0 moves a control to the
		/// front, and tpsLabel1 is moved after this label. The same order puts each TimeOut! label
		/// over its Failed! partner.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel2;
		/// <summary>
		/// Yellow laser "TimeOut!" label driven by bLsTimeOut. It is written by the laser,
		/// optical-channel, teach and Cut Gas handlers' conversions only when the target is
		/// bLsTimeOut, which the gas handlers never target.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_LsTimeout;
		/// <summary>
		/// Laser Activate button, visible while bActive is true. It starts visible from the
		/// OnInstall default "True", and its own click hides it.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.Button button_Activate;
		/// <summary>
		/// Red laser "Failed!" label driven by bLsFailed, at (267,31). It sits 13 px left of the
		/// laser timeout label and shares its row.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_LsFail;
		/// <summary>
		/// Deactivate button, visible while bDeact is true. It has the same 140 by 35 box at
		/// (47,20) as Activate, so the operator sees one of the two at that spot.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.Button button_Deactivate;
		/// <summary>
		/// "Head Control" box at (10,65), 200 by 263. It holds the picture strip and the six head
		/// command buttons, stacked 40 px apart from y 20 to y 220.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.GroupBox groupBox_Head;
		/// <summary>
		/// "Laser Control" box at (220,65), 200 by 224. It holds the laser buttons, the three
		/// toggle pairs and a column of LEDs at x 7.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Status LED whose Value is bound to the I/O signal cwoLsReady_R1 rather than to an
		/// application variable, so it follows the controller with no handler writing to it.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.Led led_LsReady;
		/// <summary>
		/// Head Reference button at the bottom of the head column, y 220. Its click sends cmdHdRef.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.Button button_Ref;
		/// <summary>
		/// Head Retract button at the top of the head column, y 20. Its click sends cmdHdRetract.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.Button button_HdRetract;
		/// <summary>
		/// Head Lock button at y 140. Its click sends cmdHdLock.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.Button button_Lock;
		/// <summary>
		/// Head Prog Position button at y 100. Its click sends cmdHdProgPos.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.Button button_ProgPos;
		/// <summary>
		/// Head Off Position button at y 60. Its click sends cmdHdOffPos.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.Button button_OffPos;
		/// <summary>
		/// OptCh Reset button, visible while bOptReset is true. It shares the spot (47,60) with
		/// button_OptOn and starts hidden.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.Button button_OptReset;
		/// <summary>
		/// OptCh On button, visible while bOptOn is true. It starts visible, and its click swaps it
		/// for OptCh Reset.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.Button button_OptOn;
		/// <summary>
		/// LED at (7,60), level with the OptCh button pair.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.Led led_Opt;
		/// <summary>
		/// Teach Off button, bound to bTeachOff. It occupies the same spot (47,180) as Teach On and
		/// starts hidden.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.Button button_TeachOff;
		/// <summary>
		/// Teach On button, bound to bTeachOn. It starts visible, and its click swaps it for Teach
		/// Off.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.Button button_TeachOn;
		/// <summary>
		/// Pulse button at (47,140). Its click sends only the cmdLsPulse code on the laser group.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.Button button_LsPulse;
		/// <summary>
		/// Laser Reset button at (47,100). Its click sends cmdLsReset and swaps no button.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.Button button_LsReset;
		/// <summary>
		/// LED at (7,180), level with the Teach button pair.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.Led led_teach;
		/// <summary>
		/// LED bound directly to the signal cwoShowLaserOn_R1, placed beside the Pulse button at y
		/// 140.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.Led led_showlaseron;
		/// <summary>
		/// Yellow gas "TimeOut!" label driven by bGasTimeOut, which only the three gas handlers
		/// write.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel3;
		/// <summary>
		/// Red gas "Failed!" label driven by bGasFailed. At (480,31) and 121 wide, it lies mostly
		/// under tpsLabel3 at (492,31).
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel4;
		/// <summary>
		/// "Gas Control" box at (430,65), 200 by 143, holding the three gas buttons and two LEDs.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.GroupBox groupBox2;
		/// <summary>
		/// LED at (5,55) in the gas box, next to the Cut Gas On button.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.Led led1;
		/// <summary>
		/// LED at (5,20) in the gas box, next to the Pierce Gas On button.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.Led led2;
		/// <summary>
		/// Pierce Gas On button at (50,19). Its click sends cmdGasPierce through the laser command
		/// group.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.Button button_PierceGas;
		/// <summary>
		/// Gas Off button at (50,100). Its click sends cmdGasOff through the laser command group.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.Button button_GasOff;
		/// <summary>
		/// Cut Gas On button at (50,60). Its click sends cmdGasCut through the laser command group.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.Button button_CutGas;
		/// <summary>
		/// Caption "Head Standoff (mm)" at (10,330), just below the head box and above numEditor1
		/// at y 350.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_Standoff;
		/// <summary>
		/// Caption "Laser Power (W)" at (216,330), above numEditor2 at y 350.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel_LsPower;
		/// <summary>
		/// Vertical 29 by 184 picture at (15,31) in the head box, left of the buttons. Its image is
		/// loaded from the form's resources under the key "pictureBox1.Image".
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// Numeric editor under the standoff caption. It is disabled, so the operator cannot change
		/// it.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.NumEditor numEditor1;
		/// <summary>
		/// Numeric editor bound to the signal cwaoLaserPower_R1 and disabled, so it follows the
		/// signal without accepting input.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.NumEditor numEditor2;
		/// <summary>
		/// The only enabled numeric editor. Its binding to Delay3000ms updates on property change,
		/// so an edit here becomes the wait that the next handler call reads.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.NumEditor numEditor3;
		/// <summary>
		/// Caption "TimeOut (ms)" at (480,220), directly above numEditor3 at (480,250).
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel tpsLabel5;
		/// <summary>
		/// "Auto On" head button at (50,180). Its Click is wired to button_AutoOn_Click, whose name
		/// differs from this field's name.
		/// </summary>
		private ABB.Robotics.Tps.Windows.Forms.Button button_HdAON;
		/// <summary>
		/// The designer-built layout must exist before ScreenMaker binds application variables and
		/// signals to the controls.
		/// </summary>
		public MainScreen()
		{
			// This call is required by the TpsForm.
			InitializeComponent();
		}

        /// <summary>
        /// Designer layout. Several controls share one position on purpose: Activate/Deactivate,
        /// OptCh On/OptCh Reset and Teach On/Teach Off overlap, and bound application variables
        /// decide which of each pair is visible. Each TimeOut!/Failed! label pair also overlaps and
        /// is shown only while its bound flag is true.
        /// </summary>
        private void InitializeComponent()
        {
            ABB.Robotics.Tps.Resources.TpsResourceManager resources = new ABB.Robotics.Tps.Resources.TpsResourceManager(this.GetType().ToString());
            this.button_HdAON = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.tpsLabel1 = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel2 = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel_LsTimeout = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.button_Activate = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.tpsLabel_LsFail = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.button_Deactivate = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.groupBox_Head = new ABB.Robotics.Tps.Windows.Forms.GroupBox();
            this.pictureBox1 = new ABB.Robotics.Tps.Windows.Forms.PictureBox();
            this.button_Ref = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.button_HdRetract = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.button_Lock = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.button_ProgPos = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.button_OffPos = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.groupBox1 = new ABB.Robotics.Tps.Windows.Forms.GroupBox();
            this.led_teach = new ABB.Robotics.Tps.Windows.Forms.Led();
            this.led_showlaseron = new ABB.Robotics.Tps.Windows.Forms.Led();
            this.button_TeachOff = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.button_TeachOn = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.button_LsPulse = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.button_LsReset = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.led_Opt = new ABB.Robotics.Tps.Windows.Forms.Led();
            this.button_OptReset = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.button_OptOn = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.led_LsReady = new ABB.Robotics.Tps.Windows.Forms.Led();
            this.tpsLabel3 = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel4 = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.groupBox2 = new ABB.Robotics.Tps.Windows.Forms.GroupBox();
            this.led1 = new ABB.Robotics.Tps.Windows.Forms.Led();
            this.led2 = new ABB.Robotics.Tps.Windows.Forms.Led();
            this.button_PierceGas = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.button_GasOff = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.button_CutGas = new ABB.Robotics.Tps.Windows.Forms.Button();
            this.tpsLabel_Standoff = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.tpsLabel_LsPower = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.numEditor1 = new ABB.Robotics.Tps.Windows.Forms.NumEditor();
            this.numEditor2 = new ABB.Robotics.Tps.Windows.Forms.NumEditor();
            this.numEditor3 = new ABB.Robotics.Tps.Windows.Forms.NumEditor();
            this.tpsLabel5 = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.groupBox_Head.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_HdAON
            // 
            this.button_HdAON.BackColor = System.Drawing.SystemColors.Control;
            this.button_HdAON.BaseValue = 1;
            this.button_HdAON.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.button_HdAON.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_HdAON.Location = new System.Drawing.Point(50, 180);
            this.button_HdAON.Size = new System.Drawing.Size(130, 35);
            this.button_HdAON.Text = "Auto On";
            this.button_HdAON.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.ABB_TopLeft;
            this.button_HdAON.Click += new System.EventHandler(this.button_AutoOn_Click);
            // 
            // tpsLabel1
            // 
            this.tpsLabel1.BackColor = System.Drawing.Color.Yellow;
            this.tpsLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Visible", new ABB.Robotics.ScreenMaker.Windows.Forms.ApplicationVariableBindingSource("bHeadTimeOut"), "Value", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.tpsLabel1.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tpsLabel1.Location = new System.Drawing.Point(73, 31);
            this.tpsLabel1.Multiline = true;
            this.tpsLabel1.Size = new System.Drawing.Size(117, 31);
            this.tpsLabel1.Title = "TimeOut!";
            // 
            // tpsLabel2
            // 
            this.tpsLabel2.BackColor = System.Drawing.Color.Red;
            this.tpsLabel2.DataBindings.Add(new System.Windows.Forms.Binding("Visible", new ABB.Robotics.ScreenMaker.Windows.Forms.ApplicationVariableBindingSource("bHeadFailed"), "Value", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.tpsLabel2.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tpsLabel2.Location = new System.Drawing.Point(60, 31);
            this.tpsLabel2.Multiline = true;
            this.tpsLabel2.Size = new System.Drawing.Size(120, 31);
            this.tpsLabel2.Title = "Failed!";
            // 
            // tpsLabel_LsTimeout
            // 
            this.tpsLabel_LsTimeout.BackColor = System.Drawing.Color.Yellow;
            this.tpsLabel_LsTimeout.DataBindings.Add(new System.Windows.Forms.Binding("Visible", new ABB.Robotics.ScreenMaker.Windows.Forms.ApplicationVariableBindingSource("bLsTimeOut"), "Value", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.tpsLabel_LsTimeout.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel_LsTimeout.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tpsLabel_LsTimeout.Location = new System.Drawing.Point(280, 31);
            this.tpsLabel_LsTimeout.Multiline = true;
            this.tpsLabel_LsTimeout.Size = new System.Drawing.Size(127, 31);
            this.tpsLabel_LsTimeout.Title = "TimeOut!";
            // 
            // button_Activate
            // 
            this.button_Activate.BackColor = System.Drawing.SystemColors.Control;
            this.button_Activate.BaseValue = 1;
            this.button_Activate.DataBindings.Add(new System.Windows.Forms.Binding("Visible", new ABB.Robotics.ScreenMaker.Windows.Forms.ApplicationVariableBindingSource("bActive"), "Value", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.button_Activate.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.button_Activate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_Activate.Location = new System.Drawing.Point(47, 20);
            this.button_Activate.Size = new System.Drawing.Size(140, 35);
            this.button_Activate.Text = "Acitvate";
            this.button_Activate.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.ABB_TopLeft;
            this.button_Activate.Click += new System.EventHandler(this.button_Activate_Click);
            // 
            // tpsLabel_LsFail
            // 
            this.tpsLabel_LsFail.BackColor = System.Drawing.Color.Red;
            this.tpsLabel_LsFail.DataBindings.Add(new System.Windows.Forms.Binding("Visible", new ABB.Robotics.ScreenMaker.Windows.Forms.ApplicationVariableBindingSource("bLsFailed"), "Value", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.tpsLabel_LsFail.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel_LsFail.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tpsLabel_LsFail.Location = new System.Drawing.Point(267, 31);
            this.tpsLabel_LsFail.Multiline = true;
            this.tpsLabel_LsFail.Size = new System.Drawing.Size(127, 31);
            this.tpsLabel_LsFail.Title = "Failed!";
            // 
            // button_Deactivate
            // 
            this.button_Deactivate.BackColor = System.Drawing.SystemColors.Control;
            this.button_Deactivate.BaseValue = 1;
            this.button_Deactivate.DataBindings.Add(new System.Windows.Forms.Binding("Visible", new ABB.Robotics.ScreenMaker.Windows.Forms.ApplicationVariableBindingSource("bDeact"), "Value", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.button_Deactivate.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.button_Deactivate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_Deactivate.Location = new System.Drawing.Point(47, 20);
            this.button_Deactivate.Size = new System.Drawing.Size(140, 35);
            this.button_Deactivate.Text = "Deactivate";
            this.button_Deactivate.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.ABB_TopLeft;
            this.button_Deactivate.Click += new System.EventHandler(this.button_Deactivate_Click);
            // 
            // groupBox_Head
            // 
            this.groupBox_Head.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.groupBox_Head.AutoScroll = false;
            this.groupBox_Head.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.groupBox_Head.Controls.Add(this.pictureBox1);
            this.groupBox_Head.Controls.Add(this.button_Ref);
            this.groupBox_Head.Controls.Add(this.button_HdRetract);
            this.groupBox_Head.Controls.Add(this.button_Lock);
            this.groupBox_Head.Controls.Add(this.button_ProgPos);
            this.groupBox_Head.Controls.Add(this.button_OffPos);
            this.groupBox_Head.Controls.Add(this.button_HdAON);
            this.groupBox_Head.Dock = System.Windows.Forms.DockStyle.None;
            this.groupBox_Head.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font10b;
            this.groupBox_Head.HorizontalAlign = ABB.Robotics.Tps.Windows.Forms.HorAlign.ABB_Left;
            this.groupBox_Head.LineStyle = ABB.Robotics.Tps.Windows.Forms.LineStyle.ABB_Group;
            this.groupBox_Head.Location = new System.Drawing.Point(10, 65);
            this.groupBox_Head.Name = "groupBox_Head";
            this.groupBox_Head.Size = new System.Drawing.Size(200, 263);
            this.groupBox_Head.Tag = null;
            this.groupBox_Head.Title = "Head Control";
            this.groupBox_Head.VerticalAlign = ABB.Robotics.Tps.Windows.Forms.VerAlign.ABB_Center;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(15, 31);
            this.pictureBox1.Size = new System.Drawing.Size(29, 184);
            // 
            // button_Ref
            // 
            this.button_Ref.BackColor = System.Drawing.SystemColors.Control;
            this.button_Ref.BaseValue = 1;
            this.button_Ref.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.button_Ref.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_Ref.Location = new System.Drawing.Point(50, 220);
            this.button_Ref.Size = new System.Drawing.Size(130, 35);
            this.button_Ref.Text = "Reference";
            this.button_Ref.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.ABB_TopLeft;
            this.button_Ref.Click += new System.EventHandler(this.button_Ref_Click);
            // 
            // button_HdRetract
            // 
            this.button_HdRetract.BackColor = System.Drawing.SystemColors.Control;
            this.button_HdRetract.BaseValue = 1;
            this.button_HdRetract.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.button_HdRetract.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_HdRetract.Location = new System.Drawing.Point(50, 20);
            this.button_HdRetract.Size = new System.Drawing.Size(130, 35);
            this.button_HdRetract.Text = "Retract";
            this.button_HdRetract.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.ABB_TopLeft;
            this.button_HdRetract.Click += new System.EventHandler(this.button_HdRetract_Click);
            // 
            // button_Lock
            // 
            this.button_Lock.BackColor = System.Drawing.SystemColors.Control;
            this.button_Lock.BaseValue = 1;
            this.button_Lock.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.button_Lock.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_Lock.Location = new System.Drawing.Point(50, 140);
            this.button_Lock.Size = new System.Drawing.Size(130, 35);
            this.button_Lock.Text = "Lock";
            this.button_Lock.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.ABB_TopLeft;
            this.button_Lock.Click += new System.EventHandler(this.button_Lock_Click);
            // 
            // button_ProgPos
            // 
            this.button_ProgPos.BackColor = System.Drawing.SystemColors.Control;
            this.button_ProgPos.BaseValue = 1;
            this.button_ProgPos.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.button_ProgPos.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_ProgPos.Location = new System.Drawing.Point(50, 100);
            this.button_ProgPos.Size = new System.Drawing.Size(130, 35);
            this.button_ProgPos.Text = "Prog Position";
            this.button_ProgPos.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.ABB_TopLeft;
            this.button_ProgPos.Click += new System.EventHandler(this.button_ProgPos_Click);
            // 
            // button_OffPos
            // 
            this.button_OffPos.BackColor = System.Drawing.SystemColors.Control;
            this.button_OffPos.BaseValue = 1;
            this.button_OffPos.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.button_OffPos.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_OffPos.Location = new System.Drawing.Point(50, 60);
            this.button_OffPos.Size = new System.Drawing.Size(130, 35);
            this.button_OffPos.Text = "Off Position";
            this.button_OffPos.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.ABB_TopLeft;
            this.button_OffPos.Click += new System.EventHandler(this.button_OffPos_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.groupBox1.AutoScroll = false;
            this.groupBox1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.groupBox1.Controls.Add(this.led_teach);
            this.groupBox1.Controls.Add(this.led_showlaseron);
            this.groupBox1.Controls.Add(this.button_TeachOff);
            this.groupBox1.Controls.Add(this.button_TeachOn);
            this.groupBox1.Controls.Add(this.button_LsPulse);
            this.groupBox1.Controls.Add(this.button_LsReset);
            this.groupBox1.Controls.Add(this.led_Opt);
            this.groupBox1.Controls.Add(this.button_OptReset);
            this.groupBox1.Controls.Add(this.button_OptOn);
            this.groupBox1.Controls.Add(this.led_LsReady);
            this.groupBox1.Controls.Add(this.button_Deactivate);
            this.groupBox1.Controls.Add(this.button_Activate);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.None;
            this.groupBox1.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font10b;
            this.groupBox1.HorizontalAlign = ABB.Robotics.Tps.Windows.Forms.HorAlign.ABB_Left;
            this.groupBox1.LineStyle = ABB.Robotics.Tps.Windows.Forms.LineStyle.ABB_Group;
            this.groupBox1.Location = new System.Drawing.Point(220, 65);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 224);
            this.groupBox1.Tag = null;
            this.groupBox1.Title = "Laser Control";
            this.groupBox1.VerticalAlign = ABB.Robotics.Tps.Windows.Forms.VerAlign.ABB_Center;
            // 
            // led_teach
            // 
            this.led_teach.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.led_teach.ForeColor = System.Drawing.SystemColors.ControlText;
            this.led_teach.Location = new System.Drawing.Point(7, 180);
            this.led_teach.Size = new System.Drawing.Size(32, 35);
            this.led_teach.Text = "led1";
            // 
            // led_showlaseron
            // 
            this.led_showlaseron.DataBindings.Add(new System.Windows.Forms.Binding("Value", new ABB.Robotics.ScreenMaker.Windows.Forms.SingleBindingSource(new ABB.Robotics.DataBinding.SignalObject("cwoShowLaserOn_R1")), "Value", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.led_showlaseron.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.led_showlaseron.ForeColor = System.Drawing.SystemColors.ControlText;
            this.led_showlaseron.Location = new System.Drawing.Point(7, 140);
            this.led_showlaseron.Size = new System.Drawing.Size(32, 35);
            this.led_showlaseron.Text = "";
            // 
            // button_TeachOff
            // 
            this.button_TeachOff.BackColor = System.Drawing.SystemColors.Control;
            this.button_TeachOff.BaseValue = 1;
            this.button_TeachOff.DataBindings.Add(new System.Windows.Forms.Binding("Visible", new ABB.Robotics.ScreenMaker.Windows.Forms.ApplicationVariableBindingSource("bTeachOff"), "Value", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.button_TeachOff.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.button_TeachOff.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_TeachOff.Location = new System.Drawing.Point(47, 180);
            this.button_TeachOff.Size = new System.Drawing.Size(140, 35);
            this.button_TeachOff.Text = "Teach Off";
            this.button_TeachOff.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.ABB_TopLeft;
            this.button_TeachOff.Click += new System.EventHandler(this.button_TeachOff_Click);
            // 
            // button_TeachOn
            // 
            this.button_TeachOn.BackColor = System.Drawing.SystemColors.Control;
            this.button_TeachOn.BaseValue = 1;
            this.button_TeachOn.DataBindings.Add(new System.Windows.Forms.Binding("Visible", new ABB.Robotics.ScreenMaker.Windows.Forms.ApplicationVariableBindingSource("bTeachOn"), "Value", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.button_TeachOn.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.button_TeachOn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_TeachOn.Location = new System.Drawing.Point(47, 180);
            this.button_TeachOn.Size = new System.Drawing.Size(140, 35);
            this.button_TeachOn.Text = "Teach On";
            this.button_TeachOn.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.ABB_TopLeft;
            this.button_TeachOn.Click += new System.EventHandler(this.button_TeachOn_Click);
            // 
            // button_LsPulse
            // 
            this.button_LsPulse.BackColor = System.Drawing.SystemColors.Control;
            this.button_LsPulse.BaseValue = 1;
            this.button_LsPulse.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.button_LsPulse.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_LsPulse.Location = new System.Drawing.Point(47, 140);
            this.button_LsPulse.Size = new System.Drawing.Size(140, 35);
            this.button_LsPulse.Text = "Pulse Laser 0.2s";
            this.button_LsPulse.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.ABB_TopLeft;
            this.button_LsPulse.Click += new System.EventHandler(this.button_LsPulse_Click);
            // 
            // button_LsReset
            // 
            this.button_LsReset.BackColor = System.Drawing.SystemColors.Control;
            this.button_LsReset.BaseValue = 1;
            this.button_LsReset.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.button_LsReset.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_LsReset.Location = new System.Drawing.Point(47, 100);
            this.button_LsReset.Size = new System.Drawing.Size(140, 35);
            this.button_LsReset.Text = "Laser Reset";
            this.button_LsReset.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.ABB_TopLeft;
            this.button_LsReset.Click += new System.EventHandler(this.button_LsReset_Click);
            // 
            // led_Opt
            // 
            this.led_Opt.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.led_Opt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.led_Opt.Location = new System.Drawing.Point(7, 60);
            this.led_Opt.Size = new System.Drawing.Size(32, 35);
            this.led_Opt.Text = "led1";
            // 
            // button_OptReset
            // 
            this.button_OptReset.BackColor = System.Drawing.SystemColors.Control;
            this.button_OptReset.BaseValue = 1;
            this.button_OptReset.DataBindings.Add(new System.Windows.Forms.Binding("Visible", new ABB.Robotics.ScreenMaker.Windows.Forms.ApplicationVariableBindingSource("bOptReset"), "Value", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.button_OptReset.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.button_OptReset.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_OptReset.Location = new System.Drawing.Point(47, 60);
            this.button_OptReset.Size = new System.Drawing.Size(140, 35);
            this.button_OptReset.Text = "OptCh Reset";
            this.button_OptReset.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.ABB_TopLeft;
            this.button_OptReset.Click += new System.EventHandler(this.button_OptReset_Click);
            // 
            // button_OptOn
            // 
            this.button_OptOn.BackColor = System.Drawing.SystemColors.Control;
            this.button_OptOn.BaseValue = 1;
            this.button_OptOn.DataBindings.Add(new System.Windows.Forms.Binding("Visible", new ABB.Robotics.ScreenMaker.Windows.Forms.ApplicationVariableBindingSource("bOptOn"), "Value", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.button_OptOn.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.button_OptOn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_OptOn.Location = new System.Drawing.Point(47, 60);
            this.button_OptOn.Size = new System.Drawing.Size(140, 35);
            this.button_OptOn.Text = "OptCh On";
            this.button_OptOn.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.ABB_TopLeft;
            this.button_OptOn.Click += new System.EventHandler(this.button_OptOn_Click);
            // 
            // led_LsReady
            // 
            this.led_LsReady.DataBindings.Add(new System.Windows.Forms.Binding("Value", new ABB.Robotics.ScreenMaker.Windows.Forms.SingleBindingSource(new ABB.Robotics.DataBinding.SignalObject("cwoLsReady_R1")), "Value", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.led_LsReady.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.led_LsReady.ForeColor = System.Drawing.SystemColors.ControlText;
            this.led_LsReady.Location = new System.Drawing.Point(7, 25);
            this.led_LsReady.Size = new System.Drawing.Size(32, 35);
            this.led_LsReady.Text = "led1";
            // 
            // tpsLabel3
            // 
            this.tpsLabel3.BackColor = System.Drawing.Color.Yellow;
            this.tpsLabel3.DataBindings.Add(new System.Windows.Forms.Binding("Visible", new ABB.Robotics.ScreenMaker.Windows.Forms.ApplicationVariableBindingSource("bGasTimeOut"), "Value", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.tpsLabel3.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tpsLabel3.Location = new System.Drawing.Point(492, 31);
            this.tpsLabel3.Multiline = true;
            this.tpsLabel3.Size = new System.Drawing.Size(118, 31);
            this.tpsLabel3.Title = "TimeOut!";
            // 
            // tpsLabel4
            // 
            this.tpsLabel4.BackColor = System.Drawing.Color.Red;
            this.tpsLabel4.DataBindings.Add(new System.Windows.Forms.Binding("Visible", new ABB.Robotics.ScreenMaker.Windows.Forms.ApplicationVariableBindingSource("bGasFailed"), "Value", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.tpsLabel4.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tpsLabel4.Location = new System.Drawing.Point(480, 31);
            this.tpsLabel4.Multiline = true;
            this.tpsLabel4.Size = new System.Drawing.Size(121, 31);
            this.tpsLabel4.Title = "Failed!";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.groupBox2.AutoScroll = false;
            this.groupBox2.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.groupBox2.Controls.Add(this.led1);
            this.groupBox2.Controls.Add(this.led2);
            this.groupBox2.Controls.Add(this.button_PierceGas);
            this.groupBox2.Controls.Add(this.button_GasOff);
            this.groupBox2.Controls.Add(this.button_CutGas);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.None;
            this.groupBox2.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font10b;
            this.groupBox2.HorizontalAlign = ABB.Robotics.Tps.Windows.Forms.HorAlign.ABB_Left;
            this.groupBox2.LineStyle = ABB.Robotics.Tps.Windows.Forms.LineStyle.ABB_Group;
            this.groupBox2.Location = new System.Drawing.Point(430, 65);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(200, 143);
            this.groupBox2.Tag = null;
            this.groupBox2.Title = "Gas Control";
            this.groupBox2.VerticalAlign = ABB.Robotics.Tps.Windows.Forms.VerAlign.ABB_Center;
            // 
            // led1
            // 
            this.led1.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.led1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.led1.Location = new System.Drawing.Point(5, 55);
            this.led1.Size = new System.Drawing.Size(32, 35);
            this.led1.Text = "led_Gas2";
            // 
            // led2
            // 
            this.led2.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.led2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.led2.Location = new System.Drawing.Point(5, 20);
            this.led2.Size = new System.Drawing.Size(32, 35);
            this.led2.Text = "led_Gas1";
            // 
            // button_PierceGas
            // 
            this.button_PierceGas.BackColor = System.Drawing.SystemColors.Control;
            this.button_PierceGas.BaseValue = 1;
            this.button_PierceGas.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.button_PierceGas.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_PierceGas.Location = new System.Drawing.Point(50, 19);
            this.button_PierceGas.Size = new System.Drawing.Size(130, 35);
            this.button_PierceGas.Text = "Pierce Gas On";
            this.button_PierceGas.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.ABB_TopLeft;
            this.button_PierceGas.Click += new System.EventHandler(this.button_PierceGas_Click);
            // 
            // button_GasOff
            // 
            this.button_GasOff.BackColor = System.Drawing.SystemColors.Control;
            this.button_GasOff.BaseValue = 1;
            this.button_GasOff.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.button_GasOff.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_GasOff.Location = new System.Drawing.Point(50, 100);
            this.button_GasOff.Size = new System.Drawing.Size(130, 35);
            this.button_GasOff.Text = "Gas Off";
            this.button_GasOff.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.ABB_TopLeft;
            this.button_GasOff.Click += new System.EventHandler(this.button_GasOff_Click);
            // 
            // button_CutGas
            // 
            this.button_CutGas.BackColor = System.Drawing.SystemColors.Control;
            this.button_CutGas.BaseValue = 1;
            this.button_CutGas.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.button_CutGas.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_CutGas.Location = new System.Drawing.Point(50, 60);
            this.button_CutGas.Size = new System.Drawing.Size(130, 35);
            this.button_CutGas.Text = "Cut Gas On";
            this.button_CutGas.TextAlign = ABB.Robotics.Tps.Windows.Forms.ContentAlignmentABB.ABB_TopLeft;
            this.button_CutGas.Click += new System.EventHandler(this.button_CutGas_Click);
            // 
            // tpsLabel_Standoff
            // 
            this.tpsLabel_Standoff.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel_Standoff.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tpsLabel_Standoff.Location = new System.Drawing.Point(10, 330);
            this.tpsLabel_Standoff.Multiline = true;
            this.tpsLabel_Standoff.Size = new System.Drawing.Size(200, 24);
            this.tpsLabel_Standoff.TextAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.tpsLabel_Standoff.Title = "Head Standoff (mm)";
            // 
            // tpsLabel_LsPower
            // 
            this.tpsLabel_LsPower.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel_LsPower.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tpsLabel_LsPower.Location = new System.Drawing.Point(216, 330);
            this.tpsLabel_LsPower.Multiline = true;
            this.tpsLabel_LsPower.Size = new System.Drawing.Size(200, 24);
            this.tpsLabel_LsPower.TextAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.tpsLabel_LsPower.Title = "Laser Power (W)";
            // 
            // numEditor1
            // 
            this.numEditor1.Enabled = false;
            this.numEditor1.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.numEditor1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.numEditor1.Location = new System.Drawing.Point(60, 350);
            this.numEditor1.Size = new System.Drawing.Size(103, 29);
            // 
            // numEditor2
            // 
            this.numEditor2.DataBindings.Add(new System.Windows.Forms.Binding("Value", new ABB.Robotics.ScreenMaker.Windows.Forms.SingleBindingSource(new ABB.Robotics.DataBinding.SignalObject("cwaoLaserPower_R1")), "Value", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.numEditor2.Enabled = false;
            this.numEditor2.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.numEditor2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.numEditor2.Location = new System.Drawing.Point(267, 350);
            this.numEditor2.Size = new System.Drawing.Size(109, 28);
            // 
            // numEditor3
            // 
            this.numEditor3.DataBindings.Add(new System.Windows.Forms.Binding("Value", new ABB.Robotics.ScreenMaker.Windows.Forms.ApplicationVariableBindingSource("Delay3000ms"), "Value", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.numEditor3.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.numEditor3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.numEditor3.Location = new System.Drawing.Point(480, 250);
            this.numEditor3.Size = new System.Drawing.Size(130, 30);
            // 
            // tpsLabel5
            // 
            this.tpsLabel5.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.tpsLabel5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tpsLabel5.Location = new System.Drawing.Point(480, 220);
            this.tpsLabel5.Multiline = true;
            this.tpsLabel5.Size = new System.Drawing.Size(141, 24);
            this.tpsLabel5.Title = "TimeOut (ms)";
            // 
            // MainScreen
            // 
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.tpsLabel5);
            this.Controls.Add(this.numEditor3);
            this.Controls.Add(this.numEditor2);
            this.Controls.Add(this.numEditor1);
            this.Controls.Add(this.tpsLabel_LsPower);
            this.Controls.Add(this.tpsLabel_Standoff);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.tpsLabel3);
            this.Controls.Add(this.tpsLabel4);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox_Head);
            this.Controls.Add(this.tpsLabel_LsTimeout);
            this.Controls.Add(this.tpsLabel_LsFail);
            this.Controls.Add(this.tpsLabel1);
            this.Controls.Add(this.tpsLabel2);
            this.Text = "Laser Standard Equipment";
            this.Controls.SetChildIndex(this.tpsLabel2, 0);
            this.Controls.SetChildIndex(this.tpsLabel1, 0);
            this.Controls.SetChildIndex(this.tpsLabel_LsFail, 0);
            this.Controls.SetChildIndex(this.tpsLabel_LsTimeout, 0);
            this.Controls.SetChildIndex(this.groupBox_Head, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.tpsLabel4, 0);
            this.Controls.SetChildIndex(this.tpsLabel3, 0);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.tpsLabel_Standoff, 0);
            this.Controls.SetChildIndex(this.tpsLabel_LsPower, 0);
            this.Controls.SetChildIndex(this.numEditor1, 0);
            this.Controls.SetChildIndex(this.numEditor2, 0);
            this.Controls.SetChildIndex(this.numEditor3, 0);
            this.Controls.SetChildIndex(this.tpsLabel5, 0);
            this.groupBox_Head.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Head "Auto On" handshake. Sends cmdHdOn on the head command group and judges the result
        /// after the configurable wait. The UI thread is blocked for the whole wait, so the screen
        /// does not respond during it.
        /// </summary>
        private void button_AutoOn_Click(object sender, System.EventArgs e)
        {
            // Any failure in parsing, signal lookup or the casts is caught here and shown as a
            // message box instead of stopping the pendant application.
            try
            {
                // Looks up the head on-code by name. With the OnInstall default "1", the parse
                // below yields 1.0, and that value goes onto cwgoHdCommand_R1.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable cmdHdOn = this.ScreenServices.ApplicationVariables["cmdHdOn"];
                // The code is written before execute is raised, so the controller sees a valid
                // command when it reacts to the execute edge. The variable's text is parsed as
                // float because group signal values are floats; the parse depends on the current
                // culture and throws on text that is not numeric.
                ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwgoHdCommand_R1").Value = float.Parse(cmdHdOn.Value.ToString());
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdCommandFailed_R1")).Reset();
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdExecCommand_R1")).Set();

                // The wait length is read on every click, so a change in the TimeOut (ms) editor,
                // which is bound to this same variable, applies to the next command. With the
                // default "3000" the handler waits 3000 before sampling.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable Delay3000ms = this.ScreenServices.ApplicationVariables["Delay3000ms"];
                // Blocking wait. The handshake result is only sampled after this returns, so a
                // longer value gives the controller more time but freezes the screen for longer.
                SmkMethods.Methods.Delay(double.Parse(Delay3000ms.Value.ToString()));

                // The failed flag is sampled after the wait; it was cleared just before execute
                // was raised, so a 1 here belongs to this command.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iHeadFailed = this.ScreenServices.ApplicationVariables["iHeadFailed"];
                // Copies the failed signal's current value into the Num holder. A digital signal
                // is 0 or 1, so the holder gets 1 when the controller flagged a failure and 0
                // otherwise.
                iHeadFailed.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdCommandFailed_R1").Value;

                // Both samples in this handler fall between the wait and the execute reset. Here
                // the failed flag is read first and execute second; the other head and laser
                // handlers read them in the opposite order.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iHeadTimeOut = this.ScreenServices.ApplicationVariables["iHeadTimeOut"];
                // Execute is still high after the wait when the controller has not cleared it, and
                // that 1 is what turns into the timeout warning. It must be sampled before the
                // Reset below, or it would always read 0.
                iHeadTimeOut.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdExecCommand_R1").Value;

                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdExecCommand_R1")).Reset();
            
                // The Num copies are read back and converted so that the Visible bindings on the
                // warning labels get a boolean. A 0 hides the label and any nonzero value shows
                // it, provided Int2Bool keeps that meaning.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bHeadFailed = this.ScreenServices.ApplicationVariables["bHeadFailed"];
                // Looks up iHeadFailed again under the same name, so the value converted is the
                // one stored a few steps earlier, not a fresh read of the signal.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iHeadFailed2 = this.ScreenServices.ApplicationVariables["iHeadFailed"];
                // Worked case: the failed flag read 1, so the stored text parses to 1.0 and
                // bHeadFailed is set to show the red Failed! label at (60,31). A reading of 0
                // gives 0.0 and keeps it hidden.
                bHeadFailed.Value = SmkMethods.Methods.Int2Bool(double.Parse(iHeadFailed2.Value.ToString()));
                
                // bHeadTimeOut drives the yellow head TimeOut! label, which overlaps the Failed!
                // label and is drawn on top of it when both are shown.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bHeadTimeOut = this.ScreenServices.ApplicationVariables["bHeadTimeOut"];
                // Reads back, by name, the execute sample stored before the reset.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iHeadTimeOut2 = this.ScreenServices.ApplicationVariables["iHeadTimeOut"];
                // Worked case: the controller cleared execute within the 3000 wait, so the sample
                // was 0, the parse gives 0.0, and the yellow label stays hidden even if Failed! is
                // showing.
                bHeadTimeOut.Value = SmkMethods.Methods.Int2Bool(double.Parse(iHeadTimeOut2.Value.ToString()));
            }
            catch (Exception ex)
            {
                // ex.ToString() includes the stack trace, and the title names the handler, so the
                // operator can report where the failure happened.
                ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, null, ex.ToString(), "Unexpected Error in button_AutoOn_Click", System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Laser "Activate" handshake on the laser command group. On completion it hides Activate
        /// and shows Deactivate, whatever the sampled result was.
        /// </summary>
        private void button_Activate_Click(object sender, System.EventArgs e)
        {
            // An exception inside this block ends the handler at the step that threw. Later steps,
            // including the execute reset, the label updates and the button swap, do not run, and
            // the error box below is shown instead.
            try
            {
                // Looks up the Activate code, default "1". The head Auto On code is also 1; the
                // target group output, not the number, tells the two commands apart.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable cmdLsAct = this.ScreenServices.ApplicationVariables["cmdLsAct"];
                // Laser, gas, optical-channel and teach commands all share this one group output
                // and are told apart only by the code value.
                ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwgoLsCommand_R1").Value = float.Parse(cmdLsAct.Value.ToString());
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsCommandFailed_R1")).Reset();
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1")).Set();

                // Same configurable wait as the head commands; one value governs every handshake
                // on this screen.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable Delay3000ms = this.ScreenServices.ApplicationVariables["Delay3000ms"];
                // With Delay3000ms holding "3000", double.Parse gives 3000.0, and Delay blocks for
                // that value before either flag is read.
                SmkMethods.Methods.Delay(double.Parse(Delay3000ms.Value.ToString()));

                // Sampled before the execute reset below, for the same reason as in the head
                // handlers: after the reset the timeout reading would always be 0.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsTimeOut = this.ScreenServices.ApplicationVariables["iLsTimeOut"];
                // Execute is read as the controller left it. A 1 means execute was not cleared
                // within the wait, and that 1 becomes the laser TimeOut! label.
                iLsTimeOut.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1").Value;

                // iLsFailed is the Num holder used by the laser, optical-channel and teach
                // handlers and by Cut Gas On. Gas Off and Pierce Gas On use iGasFailed instead.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsFailed = this.ScreenServices.ApplicationVariables["iLsFailed"];
                // Stores the failed flag, which was reset just before execute was raised, so a 1
                // here marks a failure of this Activate command.
                iLsFailed.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsCommandFailed_R1").Value;

                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1")).Reset();

                // These updates drive the laser TimeOut!/Failed! labels. They are overwritten on
                // every laser command, so a label shows only the result of the most recent one.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bLsTimeOut = this.ScreenServices.ApplicationVariables["bLsTimeOut"];
                // Reads back the stored timeout sample by name for conversion.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsTimeOut2 = this.ScreenServices.ApplicationVariables["iLsTimeOut"];
                // Worked case: execute still 1 after the wait gives 1.0 here, which shows the
                // yellow laser TimeOut! label at (280,31).
                bLsTimeOut.Value = SmkMethods.Methods.Int2Bool(double.Parse(iLsTimeOut2.Value.ToString()));
                
                // bLsFailed drives the red laser Failed! label at (267,31).
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bLsFailed = this.ScreenServices.ApplicationVariables["bLsFailed"];
                // Reads back the failed sample stored a few steps earlier.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsFailed2 = this.ScreenServices.ApplicationVariables["iLsFailed"];
                // Worked case: a failed flag of 0 gives 0.0 and hides the red label, which also
                // clears a warning left by the previous laser command.
                bLsFailed.Value = SmkMethods.Methods.Int2Bool(double.Parse(iLsFailed2.Value.ToString()));
                
                // Activate and Deactivate sit at the same spot. Hiding one and showing the other
                // makes the pair behave as a toggle.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bDeact = this.ScreenServices.ApplicationVariables["bDeact"];
                // bDeact true makes Deactivate visible at (47,20) inside the laser box. Adding the
                // box origin (220,65) puts it at (267,85) on the screen.
                bDeact.Value = SmkMethods.Methods.ConvertBool(true);
                
                // This runs after the result flags are set, even when a timeout or failure was
                // sampled, so the toggle flips whatever the controller answered.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bActive = this.ScreenServices.ApplicationVariables["bActive"];
                // With bDeact set just before, Activate and Deactivate are never shown together
                // after this handler, given that OnInstall starts them as "True" and "False".
                bActive.Value = SmkMethods.Methods.ConvertBool(false);
            }
            catch (Exception ex)
            {
                // The title names this handler, so the operator can tell which button's handshake
                // raised the exception.
                ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, null, ex.ToString(), "Unexpected Error in button_Activate_Click", System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }
    
        /// <summary>
        /// Laser "Deactivate" handshake. It mirrors Activate, with cmdLsDeact as the code and the
        /// visibility swap in the other direction.
        /// </summary>
        private void button_Deactivate_Click(object sender, System.EventArgs e)
        {
            // Deactivate runs the same steps as Activate, in the same order: code, clear failed,
            // raise execute, wait, sample, drop execute, convert.
            try
            {
                // cmdLsDeact defaults to 5, which is also the head's cmdHdOffPos code. The two do
                // not clash because they go to different group outputs.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable cmdLsDeact = this.ScreenServices.ApplicationVariables["cmdLsDeact"];
                // The Deactivate code, default "5", parses to 5.0 and is written to the laser
                // group before execute is raised.
                ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwgoLsCommand_R1").Value = float.Parse(cmdLsDeact.Value.ToString());
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsCommandFailed_R1")).Reset();
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1")).Set();

                // Looks up the shared wait variable by name on this click.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable Delay3000ms = this.ScreenServices.ApplicationVariables["Delay3000ms"];
                // The wait is read when the click starts. Because Delay blocks the UI thread, an
                // edit in the TimeOut (ms) editor can only take effect from a later click.
                SmkMethods.Methods.Delay(double.Parse(Delay3000ms.Value.ToString()));

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsTimeOut = this.ScreenServices.ApplicationVariables["iLsTimeOut"];
                // Sampled before the reset below. A 1 means the controller left execute high for
                // the whole wait.
                iLsTimeOut.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1").Value;
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsFailed = this.ScreenServices.ApplicationVariables["iLsFailed"];
                // Stores the failed flag. It was cleared before this command's execute, so the
                // value belongs to Deactivate.
                iLsFailed.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsCommandFailed_R1").Value;

                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1")).Reset();

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bLsTimeOut = this.ScreenServices.ApplicationVariables["bLsTimeOut"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsTimeOut2 = this.ScreenServices.ApplicationVariables["iLsTimeOut"];
                // Converts the laser timeout sample. A 0 hides the yellow label, and a 1 shows it.
                bLsTimeOut.Value = SmkMethods.Methods.Int2Bool(double.Parse(iLsTimeOut2.Value.ToString()));
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bLsFailed = this.ScreenServices.ApplicationVariables["bLsFailed"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsFailed2 = this.ScreenServices.ApplicationVariables["iLsFailed"];
                // Converts the laser failed sample. A 1 shows the red label at (267,31), and a 0
                // hides it.
                bLsFailed.Value = SmkMethods.Methods.Int2Bool(double.Parse(iLsFailed2.Value.ToString()));
                
                // Show Activate again and hide Deactivate, which overlaps it.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bActive = this.ScreenServices.ApplicationVariables["bActive"];
                // bActive true brings Activate back at the shared spot (47,20).
                bActive.Value = SmkMethods.Methods.ConvertBool(true);
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bDeact = this.ScreenServices.ApplicationVariables["bDeact"];
                // bDeact false hides Deactivate, so the pair is back in its OnInstall starting
                // state.
                bDeact.Value = SmkMethods.Methods.ConvertBool(false);
            }
            catch (Exception ex)
            {
                // The title names this handler, so a failure is traced to the Deactivate button.
                ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, null, ex.ToString(), "Unexpected Error in button_Deactivate_Click", System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Optical channel "On" handshake. It swaps to the OptCh Reset button afterwards, just as
        /// Activate swaps to Deactivate.
        /// </summary>
        private void button_OptOn_Click(object sender, System.EventArgs e)
        {
            // OptCh On runs the laser-group handshake with a different code and swaps a different
            // button pair.
            try
            {
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable cmdLsOptOn = this.ScreenServices.ApplicationVariables["cmdLsOptOn"];
                // cmdLsOptOn defaults to "2", so 2.0 is written to the laser group.
                ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwgoLsCommand_R1").Value = float.Parse(cmdLsOptOn.Value.ToString());
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsCommandFailed_R1")).Reset();
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1")).Set();

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable Delay3000ms = this.ScreenServices.ApplicationVariables["Delay3000ms"];
                // Blocks for the shared wait, 3000 by default, before the flags are read.
                SmkMethods.Methods.Delay(double.Parse(Delay3000ms.Value.ToString()));

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsTimeOut = this.ScreenServices.ApplicationVariables["iLsTimeOut"];
                // Execute is sampled before it is dropped. A 1 becomes the laser TimeOut! label.
                iLsTimeOut.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1").Value;
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsFailed = this.ScreenServices.ApplicationVariables["iLsFailed"];
                // Failed flag for this OptCh On command, cleared just before execute was raised.
                iLsFailed.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsCommandFailed_R1").Value;
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1")).Reset();

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bLsTimeOut = this.ScreenServices.ApplicationVariables["bLsTimeOut"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsTimeOut2 = this.ScreenServices.ApplicationVariables["iLsTimeOut"];
                // Worked case: a timeout sample of 1 gives 1.0, and the yellow laser label
                // appears.
                bLsTimeOut.Value = SmkMethods.Methods.Int2Bool(double.Parse(iLsTimeOut2.Value.ToString()));
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bLsFailed = this.ScreenServices.ApplicationVariables["bLsFailed"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsFailed2 = this.ScreenServices.ApplicationVariables["iLsFailed"];
                // Worked case: a failed sample of 0 gives 0.0, and the red laser label stays
                // hidden.
                bLsFailed.Value = SmkMethods.Methods.Int2Bool(double.Parse(iLsFailed2.Value.ToString()));
                
                // OptCh On and OptCh Reset overlap at the same point, and the pair is swapped here
                // the same way as Activate/Deactivate.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bOptReset = this.ScreenServices.ApplicationVariables["bOptReset"];
                // bOptReset true shows OptCh Reset at (47,60) in the laser box.
                bOptReset.Value = SmkMethods.Methods.ConvertBool(true);
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bOptOn = this.ScreenServices.ApplicationVariables["bOptOn"];
                // bOptOn false hides OptCh On at the same spot, which completes the swap.
                bOptOn.Value = SmkMethods.Methods.ConvertBool(false);
            }
            catch (Exception ex)
            {
                // The title names this handler, so the operator knows the OptCh On handshake
                // failed.
                ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, null, ex.ToString(), "Unexpected Error in button_OptOn_Click", System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Optical channel "Reset" handshake. It swaps back to OptCh On after the sampling.
        /// </summary>
        private void button_OptReset_Click(object sender, System.EventArgs e)
        {
            // The same handshake as OptCh On, with cmdLsOptReset as the code and the swap
            // reversed.
            try
            {
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable cmdLsOptReset = this.ScreenServices.ApplicationVariables["cmdLsOptReset"];
                // cmdLsOptReset defaults to "3", so 3.0 goes onto the laser group.
                ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwgoLsCommand_R1").Value = float.Parse(cmdLsOptReset.Value.ToString());
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsCommandFailed_R1")).Reset();
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1")).Set();

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable Delay3000ms = this.ScreenServices.ApplicationVariables["Delay3000ms"];
                // Blocks for the shared wait before the flags are sampled.
                SmkMethods.Methods.Delay(double.Parse(Delay3000ms.Value.ToString()));

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsTimeOut = this.ScreenServices.ApplicationVariables["iLsTimeOut"];
                // Execute is read as the controller left it, before the reset below.
                iLsTimeOut.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1").Value;
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsFailed = this.ScreenServices.ApplicationVariables["iLsFailed"];
                // Failed flag for this OptCh Reset command.
                iLsFailed.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsCommandFailed_R1").Value;
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1")).Reset();

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bLsTimeOut = this.ScreenServices.ApplicationVariables["bLsTimeOut"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsTimeOut2 = this.ScreenServices.ApplicationVariables["iLsTimeOut"];
                // Turns the timeout sample into the value bound to the yellow laser label.
                bLsTimeOut.Value = SmkMethods.Methods.Int2Bool(double.Parse(iLsTimeOut2.Value.ToString()));
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bLsFailed = this.ScreenServices.ApplicationVariables["bLsFailed"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsFailed2 = this.ScreenServices.ApplicationVariables["iLsFailed"];
                // Turns the failed sample into the value bound to the red laser label.
                bLsFailed.Value = SmkMethods.Methods.Int2Bool(double.Parse(iLsFailed2.Value.ToString()));
                
                // Show OptCh On again and hide OptCh Reset, which overlaps it.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bOptOn = this.ScreenServices.ApplicationVariables["bOptOn"];
                // bOptOn true shows OptCh On again at (47,60).
                bOptOn.Value = SmkMethods.Methods.ConvertBool(true);
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bOptReset = this.ScreenServices.ApplicationVariables["bOptReset"];
                // bOptReset false hides OptCh Reset, which returns the pair to its starting state.
                bOptReset.Value = SmkMethods.Methods.ConvertBool(false);
            }
            catch (Exception ex)
            {
                // The title names this handler for the operator's report.
                ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, null, ex.ToString(), "Unexpected Error in button_OptReset_Click", System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Laser "Reset" handshake. It only updates the laser warning labels and has no button pair
        /// to swap.
        /// </summary>
        private void button_LsReset_Click(object sender, System.EventArgs e)
        {
            // Laser Reset runs the laser-group handshake. Only the laser warning labels change on
            // screen.
            try
            {
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable cmdLsReset = this.ScreenServices.ApplicationVariables["cmdLsReset"];
                // cmdLsReset defaults to "4", which parses to 4.0 on the laser group.
                ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwgoLsCommand_R1").Value = float.Parse(cmdLsReset.Value.ToString());
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsCommandFailed_R1")).Reset();
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1")).Set();

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable Delay3000ms = this.ScreenServices.ApplicationVariables["Delay3000ms"];
                // Blocks for the shared wait. The operator cannot press another button until it
                // returns.
                SmkMethods.Methods.Delay(double.Parse(Delay3000ms.Value.ToString()));

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsTimeOut = this.ScreenServices.ApplicationVariables["iLsTimeOut"];
                // Timeout sample, taken while execute still holds the controller's value.
                iLsTimeOut.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1").Value;
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsFailed = this.ScreenServices.ApplicationVariables["iLsFailed"];
                // Failed sample for this reset command.
                iLsFailed.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsCommandFailed_R1").Value;

                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1")).Reset();

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bLsTimeOut = this.ScreenServices.ApplicationVariables["bLsTimeOut"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsTimeOut2 = this.ScreenServices.ApplicationVariables["iLsTimeOut"];
                // Worked case: the controller cleared execute, so the sample is 0, and the yellow
                // laser label hides.
                bLsTimeOut.Value = SmkMethods.Methods.Int2Bool(double.Parse(iLsTimeOut2.Value.ToString()));
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bLsFailed = this.ScreenServices.ApplicationVariables["bLsFailed"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsFailed2 = this.ScreenServices.ApplicationVariables["iLsFailed"];
                // This is the handler's last step. With no toggle to swap, the updated laser
                // labels are its only visible result.
                bLsFailed.Value = SmkMethods.Methods.Int2Bool(double.Parse(iLsFailed2.Value.ToString()));
            }
            catch (Exception ex)
            {
                // The title names this handler, so a failure here is told apart from the other
                // laser buttons.
                ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, null, ex.ToString(), "Unexpected Error in button_LsReset_Click", System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Laser pulse command. The code is cmdLsPulse (default 6). The pulse length shown on the
        /// button text is not set anywhere in this code; only the code value is sent.
        /// </summary>
        private void button_LsPulse_Click(object sender, System.EventArgs e)
        {
            // Pulse runs the laser-group handshake and swaps no button.
            try
            {
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable cmdLsPulse = this.ScreenServices.ApplicationVariables["cmdLsPulse"];
                // cmdLsPulse defaults to "6", which parses to 6.0 on the laser group.
                ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwgoLsCommand_R1").Value = float.Parse(cmdLsPulse.Value.ToString());
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsCommandFailed_R1")).Reset();
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1")).Set();

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable Delay3000ms = this.ScreenServices.ApplicationVariables["Delay3000ms"];
                // Blocks for the shared wait before the flags are read.
                SmkMethods.Methods.Delay(double.Parse(Delay3000ms.Value.ToString()));

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsTimeOut = this.ScreenServices.ApplicationVariables["iLsTimeOut"];
                // Execute is sampled before it is dropped. A 1 after the wait is reported as a
                // timeout.
                iLsTimeOut.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1").Value;

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsFailed = this.ScreenServices.ApplicationVariables["iLsFailed"];
                // Failed sample, cleared before execute was raised for this pulse.
                iLsFailed.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsCommandFailed_R1").Value;

                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1")).Reset();

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bLsTimeOut = this.ScreenServices.ApplicationVariables["bLsTimeOut"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsTimeOut2 = this.ScreenServices.ApplicationVariables["iLsTimeOut"];
                // Converts the timeout sample for the yellow laser label.
                bLsTimeOut.Value = SmkMethods.Methods.Int2Bool(double.Parse(iLsTimeOut2.Value.ToString()));
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bLsFailed = this.ScreenServices.ApplicationVariables["bLsFailed"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsFailed2 = this.ScreenServices.ApplicationVariables["iLsFailed"];
                // Converts the failed sample for the red laser label. This is the last step of the
                // pulse handler.
                bLsFailed.Value = SmkMethods.Methods.Int2Bool(double.Parse(iLsFailed2.Value.ToString()));
            }
            catch (Exception ex)
            {
                // The title names this handler.
                ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, null, ex.ToString(), "Unexpected Error in button_LsPulse_Click", System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Laser "Teach On" handshake. It swaps to the Teach Off button afterwards.
        /// </summary>
        private void button_TeachOn_Click(object sender, System.EventArgs e)
        {
            // Teach On runs the laser-group handshake and then swaps the Teach pair.
            try
            {
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable cmdLsTeachOn = this.ScreenServices.ApplicationVariables["cmdLsTeachOn"];
                // cmdLsTeachOn defaults to "7", the same number as the head Reference code. This
                // one goes onto the laser group, so the two do not meet.
                ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwgoLsCommand_R1").Value = float.Parse(cmdLsTeachOn.Value.ToString());
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsCommandFailed_R1")).Reset();
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1")).Set();

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable Delay3000ms = this.ScreenServices.ApplicationVariables["Delay3000ms"];
                // Blocks for the shared wait before sampling.
                SmkMethods.Methods.Delay(double.Parse(Delay3000ms.Value.ToString()));

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsTimeOut = this.ScreenServices.ApplicationVariables["iLsTimeOut"];
                // Timeout sample, read before the execute reset.
                iLsTimeOut.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1").Value;

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsFailed = this.ScreenServices.ApplicationVariables["iLsFailed"];
                // Failed sample for this Teach On command.
                iLsFailed.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsCommandFailed_R1").Value;

                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1")).Reset();

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bLsTimeOut = this.ScreenServices.ApplicationVariables["bLsTimeOut"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsTimeOut2 = this.ScreenServices.ApplicationVariables["iLsTimeOut"];
                // Converts the timeout sample for the yellow laser label.
                bLsTimeOut.Value = SmkMethods.Methods.Int2Bool(double.Parse(iLsTimeOut2.Value.ToString()));
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bLsFailed = this.ScreenServices.ApplicationVariables["bLsFailed"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsFailed2 = this.ScreenServices.ApplicationVariables["iLsFailed"];
                // Converts the failed sample for the red laser label.
                bLsFailed.Value = SmkMethods.Methods.Int2Bool(double.Parse(iLsFailed2.Value.ToString()));
                
                // Teach On and Teach Off overlap; show Teach Off and hide Teach On.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bTeachOff = this.ScreenServices.ApplicationVariables["bTeachOff"];
                // bTeachOff true shows Teach Off at (47,180) in the laser box.
                bTeachOff.Value = SmkMethods.Methods.ConvertBool(true);
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bTeachOn = this.ScreenServices.ApplicationVariables["bTeachOn"];
                // bTeachOn false hides Teach On at the same spot.
                bTeachOn.Value = SmkMethods.Methods.ConvertBool(false);
            }
            catch (Exception ex)
            {
                // The title names this handler.
                ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, null, ex.ToString(), "Unexpected Error in button_TeachOn_Click", System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Laser "Teach Off" handshake. It swaps back to Teach On.
        /// </summary>
        private void button_TeachOff_Click(object sender, System.EventArgs e)
        {
            // Teach Off mirrors Teach On, with cmdLsTeachOff as the code and the swap reversed.
            try
            {
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable cmdLsTeachOff = this.ScreenServices.ApplicationVariables["cmdLsTeachOff"];
                // cmdLsTeachOff defaults to "8", the highest laser code, which parses to 8.0.
                ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwgoLsCommand_R1").Value = float.Parse(cmdLsTeachOff.Value.ToString());
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsCommandFailed_R1")).Reset();
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1")).Set();

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable Delay3000ms = this.ScreenServices.ApplicationVariables["Delay3000ms"];
                // Blocks for the shared wait before sampling.
                SmkMethods.Methods.Delay(double.Parse(Delay3000ms.Value.ToString()));

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsTimeOut = this.ScreenServices.ApplicationVariables["iLsTimeOut"];
                // Timeout sample, read while execute still holds the controller's value.
                iLsTimeOut.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1").Value;
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsFailed = this.ScreenServices.ApplicationVariables["iLsFailed"];
                // Failed sample for this Teach Off command.
                iLsFailed.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsCommandFailed_R1").Value;

                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1")).Reset();

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bLsTimeOut = this.ScreenServices.ApplicationVariables["bLsTimeOut"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsTimeOut2 = this.ScreenServices.ApplicationVariables["iLsTimeOut"];
                // Converts the timeout sample for the yellow laser label.
                bLsTimeOut.Value = SmkMethods.Methods.Int2Bool(double.Parse(iLsTimeOut2.Value.ToString()));
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bLsFailed = this.ScreenServices.ApplicationVariables["bLsFailed"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsFailed2 = this.ScreenServices.ApplicationVariables["iLsFailed"];
                // Converts the failed sample for the red laser label.
                bLsFailed.Value = SmkMethods.Methods.Int2Bool(double.Parse(iLsFailed2.Value.ToString()));
                
                // Teach On and Teach Off overlap; show Teach On again and hide Teach Off.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bTeachOn = this.ScreenServices.ApplicationVariables["bTeachOn"];
                // bTeachOn true shows Teach On again at (47,180).
                bTeachOn.Value = SmkMethods.Methods.ConvertBool(true);
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bTeachOff = this.ScreenServices.ApplicationVariables["bTeachOff"];
                // bTeachOff false hides Teach Off, so the Teach pair is back in its starting
                // state.
                bTeachOff.Value = SmkMethods.Methods.ConvertBool(false);
            }
            catch (Exception ex)
            {
                // The title names this handler.
                ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, null, ex.ToString(), "Unexpected Error in button_TeachOff_Click", System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Head "Retract" handshake. It has the same steps and the same warning labels as Auto On,
        /// with cmdHdRetract as the code.
        /// </summary>
        private void button_HdRetract_Click(object sender, System.EventArgs e)
        {
            // Retract writes no toggle variable; only the head warning labels change.
            try
            {
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable cmdHdRetract = this.ScreenServices.ApplicationVariables["cmdHdRetract"];
                // cmdHdRetract defaults to "3", the same number as OptCh Reset. Here 3.0 goes onto
                // cwgoHdCommand_R1, not the laser group.
                ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwgoHdCommand_R1").Value = float.Parse(cmdHdRetract.Value.ToString());
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdCommandFailed_R1")).Reset();
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdExecCommand_R1")).Set();

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable Delay3000ms = this.ScreenServices.ApplicationVariables["Delay3000ms"];
                // Blocks for the shared wait, the same value the laser handlers use.
                SmkMethods.Methods.Delay(double.Parse(Delay3000ms.Value.ToString()));

                // Sampled while execute is still as the controller left it; the reset below must
                // come after this read.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iHeadTimeOut = this.ScreenServices.ApplicationVariables["iHeadTimeOut"];
                iHeadTimeOut.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdExecCommand_R1").Value;

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iHeadFailed = this.ScreenServices.ApplicationVariables["iHeadFailed"];
                // Failed sample for this Retract command. The head failed flag was cleared just
                // before the head execute was raised.
                iHeadFailed.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdCommandFailed_R1").Value;

                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdExecCommand_R1")).Reset();

                // Drives the head TimeOut!/Failed! labels. They are shared by every head command,
                // so they show only the most recent result.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bHeadTimeOut = this.ScreenServices.ApplicationVariables["bHeadTimeOut"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iHeadTimeOut2 = this.ScreenServices.ApplicationVariables["iHeadTimeOut"];
                // Worked case: head execute still 1 after the wait gives 1.0, which shows the
                // yellow head label at (73,31).
                bHeadTimeOut.Value = SmkMethods.Methods.Int2Bool(double.Parse(iHeadTimeOut2.Value.ToString()));
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bHeadFailed = this.ScreenServices.ApplicationVariables["bHeadFailed"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iHeadFailed2 = this.ScreenServices.ApplicationVariables["iHeadFailed"];
                // Worked case: a head failed sample of 0 gives 0.0 and hides the red head label.
                bHeadFailed.Value = SmkMethods.Methods.Int2Bool(double.Parse(iHeadFailed2.Value.ToString()));
            }
            catch (Exception ex)
            {
                // The title names this handler.
                ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, null, ex.ToString(), "Unexpected Error in button_HdRetract_Click", System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Head "Off Position" handshake, using cmdHdOffPos (default 5) on the head command group.
        /// </summary>
        private void button_OffPos_Click(object sender, System.EventArgs e)
        {
            // Off Position runs the head-group handshake. The head labels are its only effect on
            // screen.
            try
            {
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable cmdHdOffPos = this.ScreenServices.ApplicationVariables["cmdHdOffPos"];
                // cmdHdOffPos defaults to "5", which parses to 5.0 on the head group.
                ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwgoHdCommand_R1").Value = float.Parse(cmdHdOffPos.Value.ToString());
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdCommandFailed_R1")).Reset();
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdExecCommand_R1")).Set();

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable Delay3000ms = this.ScreenServices.ApplicationVariables["Delay3000ms"];
                // Blocks for the shared wait before the head flags are read.
                SmkMethods.Methods.Delay(double.Parse(Delay3000ms.Value.ToString()));

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iHeadTimeOut = this.ScreenServices.ApplicationVariables["iHeadTimeOut"];
                // Head execute sample, read before the reset below.
                iHeadTimeOut.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdExecCommand_R1").Value;
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iHeadFailed = this.ScreenServices.ApplicationVariables["iHeadFailed"];
                // Head failed sample for this Off Position command.
                iHeadFailed.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdCommandFailed_R1").Value;
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdExecCommand_R1")).Reset();

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bHeadTimeOut = this.ScreenServices.ApplicationVariables["bHeadTimeOut"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iHeadTimeOut2 = this.ScreenServices.ApplicationVariables["iHeadTimeOut"];
                // Converts the head timeout sample for the yellow head label.
                bHeadTimeOut.Value = SmkMethods.Methods.Int2Bool(double.Parse(iHeadTimeOut2.Value.ToString()));
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bHeadFailed = this.ScreenServices.ApplicationVariables["bHeadFailed"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iHeadFailed2 = this.ScreenServices.ApplicationVariables["iHeadFailed"];
                // Converts the head failed sample for the red head label. No head button is
                // swapped afterwards.
                bHeadFailed.Value = SmkMethods.Methods.Int2Bool(double.Parse(iHeadFailed2.Value.ToString()));
            }
            catch (Exception ex)
            {
                // The title names this handler.
                ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, null, ex.ToString(), "Unexpected Error in button_OffPos_Click", System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }
    
        /// <summary>
        /// Head "Prog Position" handshake, using cmdHdProgPos (default 4) on the head command
        /// group.
        /// </summary>
        private void button_ProgPos_Click(object sender, System.EventArgs e)
        {
            // Prog Position runs the head-group handshake with its own code.
            try
            {
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable cmdHdProgPos = this.ScreenServices.ApplicationVariables["cmdHdProgPos"];
                // cmdHdProgPos defaults to "4", which parses to 4.0 on the head group.
                ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwgoHdCommand_R1").Value = float.Parse(cmdHdProgPos.Value.ToString());
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdCommandFailed_R1")).Reset();
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdExecCommand_R1")).Set();

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable Delay3000ms = this.ScreenServices.ApplicationVariables["Delay3000ms"];
                // Blocks for the shared wait before sampling.
                SmkMethods.Methods.Delay(double.Parse(Delay3000ms.Value.ToString()));

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iHeadTimeOut = this.ScreenServices.ApplicationVariables["iHeadTimeOut"];
                // Head execute sample. A 1 becomes the head TimeOut! label.
                iHeadTimeOut.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdExecCommand_R1").Value;
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iHeadFailed = this.ScreenServices.ApplicationVariables["iHeadFailed"];
                // Head failed sample for this command.
                iHeadFailed.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdCommandFailed_R1").Value;
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdExecCommand_R1")).Reset();

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bHeadTimeOut = this.ScreenServices.ApplicationVariables["bHeadTimeOut"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iHeadTimeOut2 = this.ScreenServices.ApplicationVariables["iHeadTimeOut"];
                // Converts the head timeout sample.
                bHeadTimeOut.Value = SmkMethods.Methods.Int2Bool(double.Parse(iHeadTimeOut2.Value.ToString()));
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bHeadFailed = this.ScreenServices.ApplicationVariables["bHeadFailed"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iHeadFailed2 = this.ScreenServices.ApplicationVariables["iHeadFailed"];
                // Converts the head failed sample. It replaces any head warning left by an earlier
                // head command.
                bHeadFailed.Value = SmkMethods.Methods.Int2Bool(double.Parse(iHeadFailed2.Value.ToString()));
            }
            catch (Exception ex)
            {
                // The title names this handler.
                ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, null, ex.ToString(), "Unexpected Error in button_ProgPos_Click", System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Head "Lock" handshake, using cmdHdLock (default 2) on the head command group.
        /// </summary>
        private void button_Lock_Click(object sender, System.EventArgs e)
        {
            // Lock runs the head-group handshake with its own code.
            try
            {
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable cmdHdLock = this.ScreenServices.ApplicationVariables["cmdHdLock"];
                // cmdHdLock defaults to "2", which parses to 2.0 on the head group.
                ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwgoHdCommand_R1").Value = float.Parse(cmdHdLock.Value.ToString());
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdCommandFailed_R1")).Reset();
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdExecCommand_R1")).Set();

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable Delay3000ms = this.ScreenServices.ApplicationVariables["Delay3000ms"];
                // Blocks for the shared wait before sampling.
                SmkMethods.Methods.Delay(double.Parse(Delay3000ms.Value.ToString()));

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iHeadTimeOut = this.ScreenServices.ApplicationVariables["iHeadTimeOut"];
                // Head execute sample, read before the reset.
                iHeadTimeOut.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdExecCommand_R1").Value;
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iHeadFailed = this.ScreenServices.ApplicationVariables["iHeadFailed"];
                // Head failed sample for this Lock command.
                iHeadFailed.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdCommandFailed_R1").Value;

                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdExecCommand_R1")).Reset();

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bHeadTimeOut = this.ScreenServices.ApplicationVariables["bHeadTimeOut"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iHeadTimeOut2 = this.ScreenServices.ApplicationVariables["iHeadTimeOut"];
                // Converts the head timeout sample for the yellow head label.
                bHeadTimeOut.Value = SmkMethods.Methods.Int2Bool(double.Parse(iHeadTimeOut2.Value.ToString()));
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bHeadFailed = this.ScreenServices.ApplicationVariables["bHeadFailed"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iHeadFailed2 = this.ScreenServices.ApplicationVariables["iHeadFailed"];
                // Converts the head failed sample for the red head label.
                bHeadFailed.Value = SmkMethods.Methods.Int2Bool(double.Parse(iHeadFailed2.Value.ToString()));
            }
            catch (Exception ex)
            {
                // The title names this handler.
                ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, null, ex.ToString(), "Unexpected Error in button_Lock_Click", System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Head "Reference" handshake, using cmdHdRef (default 7) on the head command group.
        /// </summary>
        private void button_Ref_Click(object sender, System.EventArgs e)
        {
            // Reference runs the head-group handshake with its own code.
            try
            {
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable cmdHdRef = this.ScreenServices.ApplicationVariables["cmdHdRef"];
                // cmdHdRef defaults to "7". The head defaults are 1, 2, 3, 4, 5 and 7, so no head
                // button sends 6.
                ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwgoHdCommand_R1").Value = float.Parse(cmdHdRef.Value.ToString());
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdCommandFailed_R1")).Reset();
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdExecCommand_R1")).Set();

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable Delay3000ms = this.ScreenServices.ApplicationVariables["Delay3000ms"];
                // Blocks for the shared wait before sampling.
                SmkMethods.Methods.Delay(double.Parse(Delay3000ms.Value.ToString()));

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iHeadTimeOut = this.ScreenServices.ApplicationVariables["iHeadTimeOut"];
                // Head execute sample, read before the reset.
                iHeadTimeOut.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdExecCommand_R1").Value;
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iHeadFailed = this.ScreenServices.ApplicationVariables["iHeadFailed"];
                // Head failed sample for this Reference command.
                iHeadFailed.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdCommandFailed_R1").Value;
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoHdExecCommand_R1")).Reset();

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bHeadTimeOut = this.ScreenServices.ApplicationVariables["bHeadTimeOut"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iHeadTimeOut2 = this.ScreenServices.ApplicationVariables["iHeadTimeOut"];
                // Converts the head timeout sample.
                bHeadTimeOut.Value = SmkMethods.Methods.Int2Bool(double.Parse(iHeadTimeOut2.Value.ToString()));
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bHeadFailed = this.ScreenServices.ApplicationVariables["bHeadFailed"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iHeadFailed2 = this.ScreenServices.ApplicationVariables["iHeadFailed"];
                // Converts the head failed sample. This is the last step of the Reference
                // handshake.
                bHeadFailed.Value = SmkMethods.Methods.Int2Bool(double.Parse(iHeadFailed2.Value.ToString()));
            }
            catch (Exception ex)
            {
                // The title names this handler.
                ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, null, ex.ToString(), "Unexpected Error in button_Ref_Click", System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// "Cut Gas On" handshake. Gas commands go through the laser command group and laser
        /// handshake flags; only the displayed labels are the gas ones.
        /// </summary>
        private void button_CutGas_Click(object sender, System.EventArgs e)
        {
            // Cut Gas On sends its code on the laser group and reports the result on the gas
            // labels.
            try
            {
                // Looks up the cut gas code by name.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable cmdGasCut = this.ScreenServices.ApplicationVariables["cmdGasCut"];
                // cmdGasCut defaults to 15. The gas codes 13–15 lie above the laser codes 1–8, so
                // they can share this group output without overlapping.
                ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwgoLsCommand_R1").Value = float.Parse(cmdGasCut.Value.ToString());
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsCommandFailed_R1")).Reset();
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1")).Set();

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable Delay3000ms = this.ScreenServices.ApplicationVariables["Delay3000ms"];
                // Blocks for the shared wait. The gas commands get no wait value of their own.
                SmkMethods.Methods.Delay(double.Parse(Delay3000ms.Value.ToString()));

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsTimeOut = this.ScreenServices.ApplicationVariables["iLsTimeOut"];
                // Stores the execute sample in iLsTimeOut, replacing whatever the last laser
                // command left there.
                iLsTimeOut.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1").Value;
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsFailed = this.ScreenServices.ApplicationVariables["iLsFailed"];
                // Stores the failed sample in iLsFailed, also replacing the last laser command's
                // value.
                iLsFailed.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsCommandFailed_R1").Value;
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1")).Reset();

                // The laser Num holders are used as scratch values here, but the results go to the
                // gas labels, so the laser labels stay unchanged.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bGasTimeOut = this.ScreenServices.ApplicationVariables["bGasTimeOut"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsTimeOut2 = this.ScreenServices.ApplicationVariables["iLsTimeOut"];
                // Worked case: a laser execute still at 1 gives 1.0, which shows the yellow gas
                // TimeOut! label at (492,31).
                bGasTimeOut.Value = SmkMethods.Methods.Int2Bool(double.Parse(iLsTimeOut2.Value.ToString()));
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bGasFailed = this.ScreenServices.ApplicationVariables["bGasFailed"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iLsFailed2 = this.ScreenServices.ApplicationVariables["iLsFailed"];
                // Worked case: a failed sample of 0 gives 0.0 and hides the red gas label at
                // (480,31).
                bGasFailed.Value = SmkMethods.Methods.Int2Bool(double.Parse(iLsFailed2.Value.ToString()));
            }
            catch (Exception ex)
            {
                // The title names this handler.
                ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, null, ex.ToString(), "Unexpected Error in button_CutGas_Click", System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// "Gas Off" handshake, using cmdGasOff (default 13) on the laser command group.
        /// </summary>
        private void button_GasOff_Click(object sender, System.EventArgs e)
        {
            // Gas Off runs the laser-group handshake and keeps its samples in the gas Num holders.
            try
            {
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable cmdGasOff = this.ScreenServices.ApplicationVariables["cmdGasOff"];
                // cmdGasOff defaults to "13", the lowest gas code, which parses to 13.0 on the
                // laser group.
                ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwgoLsCommand_R1").Value = float.Parse(cmdGasOff.Value.ToString());
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsCommandFailed_R1")).Reset();
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1")).Set();

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable Delay3000ms = this.ScreenServices.ApplicationVariables["Delay3000ms"];
                // Blocks for the shared wait before sampling.
                SmkMethods.Methods.Delay(double.Parse(Delay3000ms.Value.ToString()));

                // The sampled values are held in the gas Num variables before conversion into the
                // gas labels' booleans.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iGasTimeout = this.ScreenServices.ApplicationVariables["iGasTimeout"];
                // The key is spelled iGasTimeout with a lowercase "o", and every gas handler and
                // OnInstall use that exact spelling.
                iGasTimeout.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1").Value;
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iGasFailed = this.ScreenServices.ApplicationVariables["iGasFailed"];
                // Failed sample for this Gas Off command, taken from the laser failed flag.
                iGasFailed.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsCommandFailed_R1").Value;

                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1")).Reset();

                // Only the gas labels change; the laser labels keep the result of the last laser
                // command.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bGasTimeOut = this.ScreenServices.ApplicationVariables["bGasTimeOut"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iGasTimeout2 = this.ScreenServices.ApplicationVariables["iGasTimeout"];
                // Converts the gas timeout sample for the yellow gas label.
                bGasTimeOut.Value = SmkMethods.Methods.Int2Bool(double.Parse(iGasTimeout2.Value.ToString()));
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bGasFailed = this.ScreenServices.ApplicationVariables["bGasFailed"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iGasFailed2 = this.ScreenServices.ApplicationVariables["iGasFailed"];
                // Converts the gas failed sample for the red gas label.
                bGasFailed.Value = SmkMethods.Methods.Int2Bool(double.Parse(iGasFailed2.Value.ToString()));
            }
            catch (Exception ex)
            {
                // The title names this handler.
                ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, null, ex.ToString(), "Unexpected Error in button_GasOff_Click", System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// "Pierce Gas On" handshake, using cmdGasPierce (default 14) on the laser command group.
        /// </summary>
        private void button_PierceGas_Click(object sender, System.EventArgs e)
        {
            // Pierce Gas On runs the same steps as Gas Off with its own code.
            try
            {
                // Looks up the pierce code, default "14", which parses to 14.0.
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable cmdGasPierce = this.ScreenServices.ApplicationVariables["cmdGasPierce"];
                // The handshake runs on the laser command group, just as the other gas commands
                // do.
                ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwgoLsCommand_R1").Value = float.Parse(cmdGasPierce.Value.ToString());
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsCommandFailed_R1")).Reset();
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1")).Set();

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable Delay3000ms = this.ScreenServices.ApplicationVariables["Delay3000ms"];
                // Blocks for the shared wait before sampling.
                SmkMethods.Methods.Delay(double.Parse(Delay3000ms.Value.ToString()));

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iGasTimeout = this.ScreenServices.ApplicationVariables["iGasTimeout"];
                // Execute sample stored in the gas timeout holder, read before the reset.
                iGasTimeout.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1").Value;
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iGasFailed = this.ScreenServices.ApplicationVariables["iGasFailed"];
                // Failed sample stored in the gas failed holder.
                iGasFailed.Value = ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsCommandFailed_R1").Value;
                
                ((ABB.Robotics.Controllers.IOSystemDomain.DigitalSignal)ABB.Robotics.ScreenMaker.Windows.Forms.DataManager.GetSignal(this, "IOSYSTEM/SIGNALS/cwoLsExecCommand_R1")).Reset();

                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bGasTimeOut = this.ScreenServices.ApplicationVariables["bGasTimeOut"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iGasTimeout2 = this.ScreenServices.ApplicationVariables["iGasTimeout"];
                // Worked case: a sample of 1 gives 1.0, which shows the yellow gas label.
                bGasTimeOut.Value = SmkMethods.Methods.Int2Bool(double.Parse(iGasTimeout2.Value.ToString()));
                
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable bGasFailed = this.ScreenServices.ApplicationVariables["bGasFailed"];
                ABB.Robotics.ScreenMaker.Base.IApplicationVariable iGasFailed2 = this.ScreenServices.ApplicationVariables["iGasFailed"];
                // Worked case: a sample of 0 gives 0.0, which hides the red gas label.
                bGasFailed.Value = SmkMethods.Methods.Int2Bool(double.Parse(iGasFailed2.Value.ToString()));
            }
            catch (Exception ex)
            {
                // The title names this handler.
                ABB.Robotics.Tps.Windows.Forms.GTPUMessageBox.Show(this, null, ex.ToString(), "Unexpected Error in button_PierceGas_Click", System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }        


		/// <summary>
		/// Registers the screen's application variables with their defaults. Every handler looks
		/// these names up by string, so a name changed here must be changed in the handlers and in
		/// the designer bindings too.
		/// </summary>
		protected override void OnInstall(ABB.Robotics.ScreenMaker.Base.IScreenServices services)
		{
			// The variables are created only when the collection is empty. Reinstalling then never
			// resets values already there, such as a wait edited in the UI. The catch is that if
			// any variable already exists, none of these defaults are added.
			if(services.ApplicationVariables.Count == 0)
			{
				// Num holder for the head execute sample, starting at "0". The head handlers
				// overwrite it on every click before converting it.
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable iHeadTimeOut = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("iHeadTimeOut","0",typeof(ABB.Robotics.Controllers.RapidDomain.Num));
				// Num holder for the head failed sample, starting at "0".
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable iHeadFailed = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("iHeadFailed","0",typeof(ABB.Robotics.Controllers.RapidDomain.Num));
				// Command codes are stored as Num text and parsed on every click. Editing a
				// default here changes what the controller receives without touching any handler.
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable cmdHdOn = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("cmdHdOn","1",typeof(ABB.Robotics.Controllers.RapidDomain.Num));
				// Starts at "False", so the yellow head TimeOut! label is hidden until a head
				// command finds execute still high.
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable bHeadTimeOut = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("bHeadTimeOut","False",typeof(ABB.Robotics.Controllers.RapidDomain.Bool));
				// Starts at "False", so the red head Failed! label is hidden at first.
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable bHeadFailed = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("bHeadFailed","False",typeof(ABB.Robotics.Controllers.RapidDomain.Bool));
				// Laser timeout Num holder, starting at "0". Cut Gas On writes it too.
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable iLsTimeOut = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("iLsTimeOut","0",typeof(ABB.Robotics.Controllers.RapidDomain.Num));
				// Laser failed Num holder, starting at "0". Cut Gas On writes it too.
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable iLsFailed = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("iLsFailed","0",typeof(ABB.Robotics.Controllers.RapidDomain.Num));
				// Starts at "False", so the yellow laser label is hidden.
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable bLsTimeOut = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("bLsTimeOut","False",typeof(ABB.Robotics.Controllers.RapidDomain.Bool));
				// Starts at "False", so the red laser label is hidden.
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable bLsFailed = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("bLsFailed","False",typeof(ABB.Robotics.Controllers.RapidDomain.Bool));
				// Laser command codes on the laser group: Activate 1, OptCh On 2, OptCh Reset 3,
				// Reset 4, Deactivate 5, Pulse 6, Teach On 7, Teach Off 8.
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable cmdLsAct = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("cmdLsAct","1",typeof(ABB.Robotics.Controllers.RapidDomain.Num));
				// Deactivate code "5", parsed by button_Deactivate_Click.
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable cmdLsDeact = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("cmdLsDeact","5",typeof(ABB.Robotics.Controllers.RapidDomain.Num));
				// OptCh On code "2".
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable cmdLsOptOn = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("cmdLsOptOn","2",typeof(ABB.Robotics.Controllers.RapidDomain.Num));
				// OptCh Reset code "3".
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable cmdLsOptReset = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("cmdLsOptReset","3",typeof(ABB.Robotics.Controllers.RapidDomain.Num));
				// The initial visibility of the toggles: Activate, OptCh On and Teach On start
				// visible, and their partners start hidden.
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable bActive = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("bActive","True",typeof(ABB.Robotics.Controllers.RapidDomain.Bool));
				// Starts at "False", so Deactivate is hidden and Activate alone shows at their
				// shared spot.
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable bDeact = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("bDeact","False",typeof(ABB.Robotics.Controllers.RapidDomain.Bool));
				// Starts at "True", so OptCh On is visible at first.
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable bOptOn = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("bOptOn","True",typeof(ABB.Robotics.Controllers.RapidDomain.Bool));
				// Starts at "False", so OptCh Reset is hidden at first.
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable bOptReset = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("bOptReset","False",typeof(ABB.Robotics.Controllers.RapidDomain.Bool));
				// Laser Reset code "4".
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable cmdLsReset = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("cmdLsReset","4",typeof(ABB.Robotics.Controllers.RapidDomain.Num));
				// Pulse code "6".
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable cmdLsPulse = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("cmdLsPulse","6",typeof(ABB.Robotics.Controllers.RapidDomain.Num));
				// Teach On code "7".
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable cmdLsTeachOn = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("cmdLsTeachOn","7",typeof(ABB.Robotics.Controllers.RapidDomain.Num));
				// Teach Off code "8".
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable cmdLsTeachOff = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("cmdLsTeachOff","8",typeof(ABB.Robotics.Controllers.RapidDomain.Num));
				// Starts at "True", so Teach On is visible at first.
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable bTeachOn = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("bTeachOn","True",typeof(ABB.Robotics.Controllers.RapidDomain.Bool));
				// Starts at "False", so Teach Off is hidden at first.
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable bTeachOff = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("bTeachOff","False",typeof(ABB.Robotics.Controllers.RapidDomain.Bool));
				// Head command codes on the head group: Auto On 1, Lock 2, Retract 3, Prog
				// Position 4, Off Position 5, Reference 7.
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable cmdHdOffPos = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("cmdHdOffPos","5",typeof(ABB.Robotics.Controllers.RapidDomain.Num));
				// Lock code "2".
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable cmdHdLock = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("cmdHdLock","2",typeof(ABB.Robotics.Controllers.RapidDomain.Num));
				// Retract code "3".
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable cmdHdRetract = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("cmdHdRetract","3",typeof(ABB.Robotics.Controllers.RapidDomain.Num));
				// Prog Position code "4".
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable cmdHdProgPos = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("cmdHdProgPos","4",typeof(ABB.Robotics.Controllers.RapidDomain.Num));
				// Reference code "7".
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable cmdHdRef = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("cmdHdRef","7",typeof(ABB.Robotics.Controllers.RapidDomain.Num));
				// Gas codes share the laser group: Gas Off 13, Pierce 14, Cut 15.
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable cmdGasPierce = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("cmdGasPierce","14",typeof(ABB.Robotics.Controllers.RapidDomain.Num));
				// Cut code "15".
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable cmdGasCut = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("cmdGasCut","15",typeof(ABB.Robotics.Controllers.RapidDomain.Num));
				// Gas Off code "13".
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable cmdGasOff = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("cmdGasOff","13",typeof(ABB.Robotics.Controllers.RapidDomain.Num));
				// Starts at "False", so the yellow gas label is hidden.
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable bGasTimeOut = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("bGasTimeOut","False",typeof(ABB.Robotics.Controllers.RapidDomain.Bool));
				// Starts at "False", so the red gas label is hidden.
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable bGasFailed = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("bGasFailed","False",typeof(ABB.Robotics.Controllers.RapidDomain.Bool));
				// Gas failed Num holder, starting at "0". Gas Off and Pierce Gas On write it.
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable iGasFailed = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("iGasFailed","0",typeof(ABB.Robotics.Controllers.RapidDomain.Num));
				// Gas timeout Num holder, starting at "0". Gas Off and Pierce Gas On write it.
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable iGasTimeout = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("iGasTimeout","0",typeof(ABB.Robotics.Controllers.RapidDomain.Num));
				// The default handshake wait, "3000", is the value every handler parses before
				// sampling. It is also bound to the TimeOut (ms) editor, so an operator edit
				// replaces it for the session.
				ABB.Robotics.ScreenMaker.Base.ApplicationVariable Delay3000ms = new ABB.Robotics.ScreenMaker.Base.ApplicationVariable("Delay3000ms","3000",typeof(ABB.Robotics.Controllers.RapidDomain.Num));
				// Each Add uses the same string as the variable's own name. The handlers and
				// bindings find entries only by this key, so the two strings must stay equal.
				services.ApplicationVariables.Add("iHeadTimeOut",iHeadTimeOut);
				services.ApplicationVariables.Add("iHeadFailed",iHeadFailed);
				// Registers the Auto On code under the key that button_AutoOn_Click looks up.
				services.ApplicationVariables.Add("cmdHdOn",cmdHdOn);
				services.ApplicationVariables.Add("bHeadTimeOut",bHeadTimeOut);
				services.ApplicationVariables.Add("bHeadFailed",bHeadFailed);
				services.ApplicationVariables.Add("iLsTimeOut",iLsTimeOut);
				services.ApplicationVariables.Add("iLsFailed",iLsFailed);
				services.ApplicationVariables.Add("bLsTimeOut",bLsTimeOut);
				services.ApplicationVariables.Add("bLsFailed",bLsFailed);
				services.ApplicationVariables.Add("cmdLsAct",cmdLsAct);
				services.ApplicationVariables.Add("cmdLsDeact",cmdLsDeact);
				services.ApplicationVariables.Add("cmdLsOptOn",cmdLsOptOn);
				services.ApplicationVariables.Add("cmdLsOptReset",cmdLsOptReset);
				// Registers the Activate visibility flag under the key that the Activate button's
				// binding reads.
				services.ApplicationVariables.Add("bActive",bActive);
				services.ApplicationVariables.Add("bDeact",bDeact);
				services.ApplicationVariables.Add("bOptOn",bOptOn);
				services.ApplicationVariables.Add("bOptReset",bOptReset);
				services.ApplicationVariables.Add("cmdLsReset",cmdLsReset);
				services.ApplicationVariables.Add("cmdLsPulse",cmdLsPulse);
				services.ApplicationVariables.Add("cmdLsTeachOn",cmdLsTeachOn);
				services.ApplicationVariables.Add("cmdLsTeachOff",cmdLsTeachOff);
				services.ApplicationVariables.Add("bTeachOn",bTeachOn);
				services.ApplicationVariables.Add("bTeachOff",bTeachOff);
				// Head codes are registered in the same order as they are created, starting with
				// Off Position.
				services.ApplicationVariables.Add("cmdHdOffPos",cmdHdOffPos);
				services.ApplicationVariables.Add("cmdHdLock",cmdHdLock);
				services.ApplicationVariables.Add("cmdHdRetract",cmdHdRetract);
				services.ApplicationVariables.Add("cmdHdProgPos",cmdHdProgPos);
				services.ApplicationVariables.Add("cmdHdRef",cmdHdRef);
				// Gas codes are added next. Their keys are the names the three gas handlers look
				// up.
				services.ApplicationVariables.Add("cmdGasPierce",cmdGasPierce);
				services.ApplicationVariables.Add("cmdGasCut",cmdGasCut);
				services.ApplicationVariables.Add("cmdGasOff",cmdGasOff);
				services.ApplicationVariables.Add("bGasTimeOut",bGasTimeOut);
				services.ApplicationVariables.Add("bGasFailed",bGasFailed);
				services.ApplicationVariables.Add("iGasFailed",iGasFailed);
				services.ApplicationVariables.Add("iGasTimeout",iGasTimeout);
				// Delay3000ms is added last. After this Add the collection holds 36 entries, one
				// for each variable created above.
				services.ApplicationVariables.Add("Delay3000ms",Delay3000ms);
			}
			// The base install runs after the variables exist, so anything it starts can already
			// resolve them.
			base.OnInstall(services);
		}
    }
}
