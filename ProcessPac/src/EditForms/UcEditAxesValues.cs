/*
 * Edits the robot and external joint values of one path item. The constructor builds six robot
 * sliders and six external-axis sliders once. ActivateControl then loads the active item and binds
 * the external sliders to mechanisms from the item's task, with limits and values in display
 * units. Dragging a slider moves the robot or mechanism live, about once every sixth change while
 * the left button is held. Apply converts the sliders back to SI into RobotAxesValues and
 * ExternalAxesValues, and OnFinished writes those to the target or joint target. Undo is bracketed
 * by Start and End events raised through UndoHandler. A one-second timer closes the bracket after
 * focus leaves the control that opened it, and _blockEventFlag silences slider handlers while code
 * sets values.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.ObjectLogic;
using ProcessPac.PathViews;
using ProcessPac.ppSupport;
using ProcessPac.ppUserControls;
using ProcessPac.UI;

namespace ProcessPac.EditForms
{
	/// <summary>
	/// User control for editing the robot and external axis values of a target.
	/// </summary>
	public partial class ucEditAxesValues : CommonUCInterface
	{
		#region Delegates and events

		/// <summary>
		/// Delegate to signal the adjusting of axes.
		/// </summary>
		public delegate void FormEditAxesValuesEventHandler(object r, EventArgs e);

		// This event is generated each time the user changes one of the joint values. The event signals
		// ProcessPac.cs that the Tool indicator must be updated.
		public event FormEditAxesValuesEventHandler UpdateToolIndicator;

		#endregion

		#region UI Controls

		/// <summary>
		/// Robot slider i shows joint i of the robot mechanism. External slider i shows logical
		/// axis i + 7. An external slider's Tag holds its ExtAxesMapping while it is bound and is
		/// null otherwise.
		/// </summary>
		SliderEx[] m_RobotAxes       = new SliderEx[6];
		SliderEx[] m_ExtAxes         = new SliderEx[6];
		/// <summary>
		/// Shared by every conversion in the class, so each method reassigns it to Length or Angle
		/// before reading ActiveMeasuringUnit. A conversion that skips this step would use whatever
		/// quantity the previous call left behind.
		/// </summary>
		Quantity   m_quantity        = Quantity.Angle;
		/// <summary>
		/// Holds the name of the control that last lost focus while an undo bracket was open. The
		/// timer tick compares it with UndoEventData.ObjectName to decide whether to close the
		/// bracket.
		/// </summary>
		string     _LastLostFocusControlName = string.Empty;

		public override event CommonUCInterface.CommonUCEventUndo UndoHandler;
		
		/// <summary>
		/// Returns the point just below cntrl at the given left edge. For example, Top 300, Height
		/// 17 and Spacing 0 give y = 317.
		/// </summary>
		private System.Drawing.Point LocationNextControl( Control cntrl, int Left, int Spacing)
		{
			return new Point(Left, cntrl.Top + cntrl.Height + Spacing);
		}

		/// <summary>
		/// Creates the control for editing axis values.
		/// </summary>		
		public ucEditAxesValues() 
		{
			// The step sizes are in SI units: metres for prismatic joints and radians for revolute
			// ones (1°, 5° and 45° give about 0.01745, 0.0873 and 0.785 rad). They must be set
			// before BuildControls, because it calls SetSliderDeltas, which reads them.
			UserControlHeader = ResManager.GetString("PathView_Edit") + " " + ResManager.GetString("PathView_Edit_JointTarget");
			UserControlType   = eUserControlType.EditTarget;
			_FineTunePrism    = 0.001;
			_SmallDeltaPrism  = 0.01;
			_LargeDeltaPrism  = 0.1;
			_FineTuneRot      = 1.0   * System.Math.PI / 180;
			_SmallDeltaRot    = 5.0   * System.Math.PI / 180;
			_LargeDeltaRot    = 45.0  * System.Math.PI / 180;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// BuildControls also creates m_ExtAxesMechs. InitData clears that table, so
			// DeactivateControl and Dispose rely on this call having run first.
			BuildControls();
		}

		/// <summary>
		/// Acts only while an undo bracket is open. Restarting the 1000 ms timer on every focus
		/// loss means the End event follows one second after the last loss, and the tick closes the
		/// bracket only when that control is the one that opened it.
		/// </summary>
		void Control_LostFocus(object sender, EventArgs e)
		{
			if (!_blockEventFlag && UndoEventData != null && UndoEventData.Action == (int)PathViews.PathViewEventData.eAction.Start)
			{
				tiUndoEnd.Stop();       // If Timer was already running... Stop it
				Control SenderControl = (Control)sender;
				_LastLostFocusControlName = SenderControl.Name;
				tiUndoEnd.Start();      // Restart the Timer
			}
		}

		/// <summary>
		/// Expects UndoEventData to have been created by ActivateControl. It updates ObjectName on
		/// every call but raises Start only when no bracket is open. Repeated calls during a drag
		/// therefore retarget the bracket instead of stacking new ones. Stopping the timer first
		/// keeps a pending tick from ending a bracket that is still in use.
		/// </summary>
		private void UndoStart(string ObjectName)
		{
			tiUndoEnd.Stop();      // If Timer was already running... Stop it

			UndoEventData.ObjectName = ObjectName;
			if (UndoEventData.Action != (int)PathViews.PathViewEventData.eAction.Start)
			{
				UndoEventData.Action = (int)PathViews.PathViewEventData.eAction.Start;
				if (UndoHandler != null)
				{
					UndoHandler(this, UndoEventData);
				}
			}
		}

		/// <summary>
		/// Raises End only for an open bracket. Calling it twice, or with no bracket open, does
		/// nothing.
		/// </summary>
		private void UndoEnd()
		{
			if (UndoEventData != null && UndoEventData.Action == (int)PathViews.PathViewEventData.eAction.Start)
			{
				UndoEventData.Action = (int)PathViews.PathViewEventData.eAction.End;
				if (UndoHandler != null)
				{
					UndoHandler(this, UndoEventData);
				}
			}
		}

		/// <summary>
		/// The timer runs once per start and stops itself on each tick. The exception is swallowed,
		/// so a tick that arrives after UndoEventData has been cleared has no effect.
		/// </summary>
		private void tiUndoEnd_Tick(object sender, EventArgs e)
		{
			try
			{
				tiUndoEnd.Stop();
				if (_LastLostFocusControlName == UndoEventData.ObjectName)
				{
					UndoEnd();
				}
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Reloads the sliders from the mechanisms' current joint values, with events blocked so
		/// nothing moves. Apply is enabled because the sliders may now differ from the stored
		/// values. The base handler runs even when events are blocked.
		/// </summary>
		public override void m_Present_Click(object sender, EventArgs e)
		{
			try
			{
				if (!_blockEventFlag)
				{
					UndoStart(m_Present.Name);
					if (m_RobotMech != null)
					{
						SetRobotSlidersToPresent();
					}
					SetExtAxesSlidersToPresent();
					m_Apply.Enabled = true;
				}
				base.m_Present_Click(sender, e);
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Robot sliders are always angles. For example, with degrees active, a slider at 90 gives
		/// 1.5708 rad. Only enabled external sliders are written, so unbound external axes keep the
		/// values loaded from the item.
		/// </summary>
		public override void m_Apply_Click(object sender, EventArgs e)
		{
			try
			{
				UndoStart("Edit Joint Axes: " + m_Apply.Name);
				if (m_RobotMech != null)
				{
					m_quantity = Quantity.Angle;
					RobotAxesValues.Rax_1 = m_quantity.ActiveMeasuringUnit.ConvertToSI(m_RobotAxes[0].Value);
					RobotAxesValues.Rax_2 = m_quantity.ActiveMeasuringUnit.ConvertToSI(m_RobotAxes[1].Value);
					RobotAxesValues.Rax_3 = m_quantity.ActiveMeasuringUnit.ConvertToSI(m_RobotAxes[2].Value);
					RobotAxesValues.Rax_4 = m_quantity.ActiveMeasuringUnit.ConvertToSI(m_RobotAxes[3].Value);
					RobotAxesValues.Rax_5 = m_quantity.ActiveMeasuringUnit.ConvertToSI(m_RobotAxes[4].Value);
					RobotAxesValues.Rax_6 = m_quantity.ActiveMeasuringUnit.ConvertToSI(m_RobotAxes[5].Value);
				}

				if (m_ExtAxes[0].Enabled) ExternalAxesValues.Eax_a = ConvertedExtAxesSliderValue(0);
				if (m_ExtAxes[1].Enabled) ExternalAxesValues.Eax_b = ConvertedExtAxesSliderValue(1);
				if (m_ExtAxes[2].Enabled) ExternalAxesValues.Eax_c = ConvertedExtAxesSliderValue(2);
				if (m_ExtAxes[3].Enabled) ExternalAxesValues.Eax_d = ConvertedExtAxesSliderValue(3);
				if (m_ExtAxes[4].Enabled) ExternalAxesValues.Eax_e = ConvertedExtAxesSliderValue(4);
				if (m_ExtAxes[5].Enabled) ExternalAxesValues.Eax_f = ConvertedExtAxesSliderValue(5);
				base.m_Apply_Click(sender, e);
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Requires the slider's Tag to hold an ExtAxesMapping, which SetSliderLimitsExtAx sets for
		/// every bound slider. The joint type picks length or angle units before converting back to
		/// SI.
		/// </summary>
		double ConvertedExtAxesSliderValue(int Index)
		{
			if ((((ExtAxesMapping)m_ExtAxes[Index].Tag).JointType == JointType.Prismatic))
			{
				m_quantity = Quantity.Length;
			}
			else
			{
				m_quantity = Quantity.Angle;
			}
            return m_quantity.ActiveMeasuringUnit.ConvertToSI(m_ExtAxes[Index].Value);
        }

        /// <summary>
        /// Closes any open bracket at once instead of waiting for the focus timer.
        /// </summary>
        public override void m_Cancel_Click(object sender, EventArgs e)
		{
			try
			{
				tiUndoEnd.Stop();
				UndoEnd();
				base.m_Cancel_Click(sender, e);
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Sets every slider to ±π rad, rounded to whole display units (±180 in degrees), with
		/// value 0, and hides it. The same angle range is applied to external sliders, whatever
		/// their joint type.
		/// </summary>
		private void ResetSliders(SliderEx[] Slider)
		{
			m_quantity = Quantity.Angle;
			for (int i = 0; i < Slider.Length; i++)
			{
				Slider[i].OuterMaxLimit = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(3.141592653589793), 0);
				Slider[i].InnerMaxLimit = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(3.141592653589793), 0);
				Slider[i].OuterMinLimit = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI((-3.141592653589793)), 0);
				Slider[i].InnerMinLimit = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI((-3.141592653589793)), 0);
				Slider[i].Value = m_quantity.ActiveMeasuringUnit.ConvertFromSI(0);
				Slider[i].Visible = false;
			}
		}

		/// <summary>
		/// Enable needs at least as many entries as there are sliders. Clearing Tag on disabled
		/// sliders makes Apply and Present skip them, and makes SetSliderDeltas treat them as
		/// revolute.
		/// </summary>
		private void EnableExtAxSliders(SliderEx[] Slider, bool[] Enable)
		{
			for (int i = 0; i < Slider.Length; i++)
			{
				Slider[i].Enabled = Enable[i];
				Slider[i].Visible = Enable[i];
				if (!Slider[i].Enabled)
				{
					Slider[i].Tag = null;
				}
			}
		}

		/// <summary>
		/// Loops over all six sliders, so Min, Max and Values need at least six entries. Inner and
		/// outer limits are set equal. Limits are rounded to whole display units but the value is
		/// not: for example, Max 2.967 rad gives a limit of 170 in degrees.
		/// </summary>
		private void SetSliderLimitsRobot(SliderEx[] Slider, ref double[] Min, ref double[] Max, ref double[] Values)
		{
			m_quantity = Quantity.Angle;
			for (int i = 0; i < Slider.Length; i++)
			{
				Slider[i].OuterMaxLimit = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(Max[i]), 0);
				Slider[i].InnerMaxLimit = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(Max[i]), 0);
				Slider[i].OuterMinLimit = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(Min[i]), 0);
				Slider[i].InnerMinLimit = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(Min[i]), 0);
				Slider[i].Value         = m_quantity.ActiveMeasuringUnit.ConvertFromSI(Values[i]);
			}
		}

		/// <summary>
		/// Maps logical axis to slider by subtracting 7, so axis 7 lands on slider 0 and axis 12 on
		/// slider 5. Any axis outside 7..12 indexes outside the array. Limits come from the
		/// mechanism's joint index, while the value comes from the logical position in the
		/// external-axis value array.
		/// </summary>
		private void SetSliderLimitsExtAx(SliderEx[] Slider, ExtAxesMapping ExtAxMap, ref double[] Min, ref double[] Max, ref double[] Values)
		{
			int SliderIndex= ExtAxMap.LogicalAxis - 7;
			int ValueIndex = SliderIndex;
			// Tag is set before SetSliderDeltas below, so the step sizes follow this joint's type.
			Slider[SliderIndex].Tag     = ExtAxMap;
			Slider[SliderIndex].Enabled = true;
			double MaxValue = Max[ExtAxMap.JointIndex];
			double MinValue = Min[ExtAxMap.JointIndex];
            if ((ExtAxMap.JointType == JointType.Prismatic))
            {
                m_quantity = Quantity.Length;
            }
            else
            {
                m_quantity = Quantity.Angle; 
                // Revolute limits beyond ±4π (±720°) are narrowed to ±4π, but only when the
                // current value lies inside that band, so the value stays in range. For example,
                // Max 100 rad with value 3 rad becomes 12.566 rad, which displays as 720°.
                if (MaxValue >= 4.0 * System.Math.PI && Values[ValueIndex] <= 4.0 * System.Math.PI) MaxValue = 4.0 * System.Math.PI;
                if (MinValue <= -4.0 * System.Math.PI && Values[ValueIndex] >= -4.0 * System.Math.PI) MinValue = -4.0 * System.Math.PI;            }

			SetSliderDeltas(Slider[SliderIndex]);
			Slider[SliderIndex].OuterMaxLimit = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(MaxValue), 0);
			Slider[SliderIndex].InnerMaxLimit = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(MaxValue), 0);
			Slider[SliderIndex].OuterMinLimit = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(MinValue), 0);
			Slider[SliderIndex].InnerMinLimit = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(MinValue), 0);
			Slider[SliderIndex].Value = m_quantity.ActiveMeasuringUnit.ConvertFromSI(Values[ValueIndex]);
		}

		/// <summary>
		/// Events are blocked so that setting Value neither moves the robot nor opens undo. For a
		/// linked arm the inner limits of axes 2 and 3 are later restored from GetJointLimits.
		/// Those are the mechanism's current limits, not the static limits used in ActivateControl.
		/// </summary>
		private void SetRobotSlidersToPresent()
		{
			m_quantity = Quantity.Angle;
			_blockEventFlag = true;
			if (_Axes23Linked)
			{
				// Since we are working external to the inverse kinemtics solutions, 
				// we need to loosen up the limits of 2 and 3.
				m_RobotAxes[1].InnerMaxLimit = m_RobotAxes[1].OuterMaxLimit;
				m_RobotAxes[2].InnerMaxLimit = m_RobotAxes[2].OuterMaxLimit;
				m_RobotAxes[1].InnerMinLimit = m_RobotAxes[1].OuterMinLimit;
				m_RobotAxes[2].InnerMinLimit = m_RobotAxes[2].OuterMinLimit;
			}
			//
			//
			double[] Values = m_RobotMech.GetJointValues();
			for (int i = 0; i < m_RobotAxes.Length; i++)
			{
				m_RobotAxes[i].Value = m_quantity.ActiveMeasuringUnit.ConvertFromSI(Values[i]);
			}
			if (_Axes23Linked)
			{
				//
				// Do not forget to restore the limits for 2 and 3
				//
				double[] Min, Max;
				m_RobotMech.GetJointLimits(out Min, out Max);
				m_RobotAxes[1].InnerMaxLimit = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(Max[1]), 0);
				m_RobotAxes[2].InnerMaxLimit = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(Max[2]), 0);
				m_RobotAxes[1].InnerMinLimit = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(Min[1]), 0);
				m_RobotAxes[2].InnerMinLimit = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(Min[2]), 0);
			}
			_blockEventFlag = false;
		}

		/// <summary>
		/// Only bound sliders are refreshed. The mechanism is looked up by its mechanism-and-unit
		/// key, and the whole joint array is read to pick out JointIndex.
		/// </summary>
		private void SetExtAxesSlidersToPresent()
		{
			_blockEventFlag = true;
			for (int i = 0; i < m_ExtAxes.Length; i++)
			{
				if (m_ExtAxes[i].Enabled && m_ExtAxes[i].Tag != null)
				{
                    ExtAxesMapping ExtAxMap = (ExtAxesMapping)m_ExtAxes[i].Tag;
                    if ((ExtAxMap.JointType == JointType.Prismatic))
                    {
                        m_quantity = Quantity.Length;
                    }
                    else
                    {
                        m_quantity = Quantity.Angle;
                    }
                    double[] Values = ((Mechanism)m_ExtAxesMechs[ExtAxMap.MechanismName]).GetJointValues();
                    m_ExtAxes[i].Value = m_quantity.ActiveMeasuringUnit.ConvertFromSI(Values[ExtAxMap.JointIndex]);
                }
            }
			_blockEventFlag = false;
		}

		/// <summary>
		/// The robot moves on the first change after mouse down. The counter then climbs while the
		/// button is held and wraps from 6 to 0. As a result, changes 1, 7, 13 and so on move the
		/// robot, and the others only update the slider.
		/// </summary>
		private void m_RobotAxesValues_ValueChanged(object sender, EventArgs e)
		{
			if (!_blockEventFlag)
			{
				Control SenderControl = (Control)sender;
				UndoStart(SenderControl.Name);
				if (_RobotAxesValueChangeCount == 0) MoveRobot(false);
				if (_LeftMouseButtonDown)
				{
					_RobotAxesValueChangeCount += 1;
					if (_RobotAxesValueChangeCount > 5)
					{
						_RobotAxesValueChangeCount = 0;
					}
				}
			}
		}

		/// <summary>
		/// Resetting the counter makes the first change of a new drag move the robot.
		/// _LeftMouseButtonDown is shared with the external-axis handlers.
		/// </summary>
		private void m_RobotAxesValues_MouseDown(object sender, MouseEventArgs e)
		{
			if (!_blockEventFlag)
			{
				_LeftMouseButtonDown       = true;
				_RobotAxesValueChangeCount = 0;
			}
		}

		private void m_RobotAxesValues_MouseUp(object sender, MouseEventArgs e)
		{
			if (!_blockEventFlag)
			{
				Control SenderControl = (Control)sender;
				// Records this slider as the bracket's object, so the timer started when it loses
				// focus can close the bracket.
				UndoStart(SenderControl.Name);
				_LeftMouseButtonDown = false;
				// A count other than 1 (0 after a multiple of six changes) means the last drag
				// changes were skipped by the throttle, so the robot is moved once more to land on
				// the final slider position.
				if (_RobotAxesValueChangeCount != 1) MoveRobot(false);
				_RobotAxesValueChangeCount = 0;
			}
		}

		/// <summary>
		/// Converts all six sliders to SI and writes them in one call. Every caller passes false
		/// for UpdateController. For a linked arm, the inner limits of axes 2 and 3 are then
		/// reloaded, so they follow the limits the mechanism reports after the move.
		/// </summary>
		private void MoveRobot(bool UpdateController)
		{
			if (m_RobotMech != null)
			{
				m_quantity = Quantity.Angle;
				double[] Values = new double[6];
				for (int i = 0; i < m_RobotAxes.Length; i++)
				{
					Values[i] = m_quantity.ActiveMeasuringUnit.ConvertToSI(m_RobotAxes[i].Value);
				}
				m_RobotMech.SetJointValues(Values, UpdateController);
				if (_Axes23Linked)
				{
					//
					// Do not forget to restore the limits for 2 and 3
					//
					double[] Min, Max;
					m_RobotMech.GetJointLimits(out Min, out Max);
					m_RobotAxes[1].InnerMaxLimit = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(Max[1]), 0);
					m_RobotAxes[1].InnerMinLimit = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(Min[1]), 0);
					m_RobotAxes[2].InnerMaxLimit = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(Max[2]), 0);
					m_RobotAxes[2].InnerMinLimit = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(Min[2]), 0);
				}
				if (!m_Apply.Enabled) m_Apply.Enabled = true;
			}
		}

		/// <summary>
		/// Uses the same one-in-six throttle as the robot sliders. Unlike the robot handler, it
		/// opens the undo bracket only on the changes that actually move the mechanism.
		/// </summary>
		private void m_ExtAxes_ValueChanged(object sender, EventArgs e)
		{
			if (!_blockEventFlag)
			{
				if (_ExtAxesValueChangeCount == 0)
				{
					SliderEx SenderControl        = (SliderEx)sender;
					ExtAxesMapping ExtAxMap       = (ExtAxesMapping)SenderControl.Tag;
					UndoStart(SenderControl.Name);
					MoveExtAxMech(ExtAxMap, SenderControl.Value, false);
				}
				if (_LeftMouseButtonDown)
				{
					_ExtAxesValueChangeCount += 1;
					if (_ExtAxesValueChangeCount > 5)
					{
						_ExtAxesValueChangeCount = 0;
					}
				}
			}
		}

		/// <summary>
		/// Starts a new drag count, so the first change moves the mechanism.
		/// </summary>
		private void m_ExtAxes_MouseDown(object sender, MouseEventArgs e)
		{
			_LeftMouseButtonDown     = true;
			_ExtAxesValueChangeCount = 0;
		}

		/// <summary>
		/// As for the robot sliders, a count other than 1 means the final position was skipped, so
		/// the mechanism is moved once more on release.
		/// </summary>
		private void m_ExtAxes_MouseUp(object sender, MouseEventArgs e)
		{
			if (!_blockEventFlag)
			{
				_LeftMouseButtonDown = false;
				if (_ExtAxesValueChangeCount != 1)
				{
					SliderEx SenderControl  = (SliderEx)sender;
					ExtAxesMapping ExtAxMap = (ExtAxesMapping)SenderControl.Tag;
					UndoStart(SenderControl.Name);
					MoveExtAxMech(ExtAxMap, SenderControl.Value, false);
				}
				_ExtAxesValueChangeCount = 0;
			}
		}

        /// <summary>
        /// Reads the mechanism's full joint array and replaces only the mapped joint before writing
        /// it back. Other joints of the same mechanism keep their current positions. Every move
        /// also raises UpdateToolIndicator.
        /// </summary>
        private void MoveExtAxMech(ExtAxesMapping ExtAxMap, double SliderValue, bool UpdateController)
        {
            if (ExtAxMap.JointType == JointType.Prismatic)
            {
                m_quantity = Quantity.Length;
            }
            else
            {
				m_quantity = Quantity.Angle;
            }
			Mechanism Mech = (Mechanism)m_ExtAxesMechs[ExtAxMap.MechanismName];
			double[] Values = Mech.GetJointValues();
			Values[ExtAxMap.JointIndex] = m_quantity.ActiveMeasuringUnit.ConvertToSI(SliderValue);
			Mech.SetJointValues(Values, UpdateController);
			if (!m_Apply.Enabled) m_Apply.Enabled = true;
			//
			// If the target is a ContinuousMove target - the tool indicator must be updated
			//
			EventArgs ea = new EventArgs();
			if (UpdateToolIndicator != null)
			{
				UpdateToolIndicator(this, ea);
			}
		}

		/// <summary>
		/// Recomputes the step sizes of all twelve sliders. The undo bracket is named after the
		/// checkbox, so its focus loss closes the bracket through the timer.
		/// </summary>
		private void m_FineTune_CheckedChanged(object sender, EventArgs e)
		{
			if (!_blockEventFlag)
			{
				UndoStart(m_FineTune.Name);
				for (int i = 0; i < m_RobotAxes.Length; i++)
				{
					SetSliderDeltas(m_RobotAxes[i]);
				}
				for (int i = 0; i < m_ExtAxes.Length; i++)
				{
					SetSliderDeltas(m_ExtAxes[i]);
				}
			}
		}

		/// <summary>
		/// Sliders without a Tag, which includes every robot slider, get the revolute step sizes
		/// through the placeholder mapping. Fine tune uses 1° small and 10° large steps, against 5°
		/// and 45° normally. Prismatic joints use 0.001 and 0.01 m for fine tune, or 0.01 and 0.1 m
		/// normally. All steps are rounded to whole display units.
		/// </summary>
		private void SetSliderDeltas(SliderEx Slider)
		{
			ExtAxesMapping exMap = new ExtAxesMapping("Dummy","Dummy", 0, 0, JointType.Revolute, string.Empty);
			if (Slider.Tag != null) exMap = (ExtAxesMapping)Slider.Tag;
			if (exMap.JointType == JointType.Prismatic)
			{
				m_quantity = Quantity.Length;
                if (m_FineTune.Checked)
                {
                    Slider.SmallDelta = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(_FineTunePrism), 0);
                    Slider.LargeDelta = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(10.0 * _FineTunePrism), 0);
                }
                else
                {
                    Slider.SmallDelta = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(_SmallDeltaPrism), 0);
                    Slider.LargeDelta = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(_LargeDeltaPrism), 0);
                }
            }
			else
			{
				m_quantity = Quantity.Angle;
                if (m_FineTune.Checked)
                {
                    Slider.SmallDelta = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(_FineTuneRot), 0);
                    Slider.LargeDelta = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(10.0 * _FineTuneRot), 0);
                }
                else
                {
                    Slider.SmallDelta = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(_SmallDeltaRot), 0);
                    Slider.LargeDelta = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(_LargeDeltaRot), 0);
                }
            }
		}

		private const double cAXIS_NOT_USED = 9.0E+9;

		#endregion
		#region Members

		public bool FormVisible;

		// Use this to determine whether robot has a linked arm.
		bool _Axes23Linked = false;

		// To handle the undo messages
		bool   _LeftMouseButtonDown       = false;
		/// <summary>
		/// Counts ValueChanged events while the left button is held. A value of 0 means the next
		/// change moves the mechanism.
		/// </summary>
		int    _RobotAxesValueChangeCount = 0;
		int 	_ExtAxesValueChangeCount   = 0;

		// Holds data about the current joint target
		public RobotAxisValues RobotAxesValues;
		/// <summary>
		/// Filled from the item in ActivateControl, overwritten in SI by Apply, and written back by
		/// OnFinished. InitData replaces both with fresh empty objects.
		/// </summary>
		public ExternalAxisValues ExternalAxesValues;

		/// <summary>
		/// Keyed by mechanism name plus "_" plus unit name. The Contains checks bind a unit only
		/// once per activation. Created in BuildControls and cleared in InitData.
		/// </summary>
		Hashtable m_ExtAxesMechs    = null;
		/// <summary>
		/// Stays null for Target items and for joint targets without a TcpRobot unit. It guards
		/// every robot-slider operation and backs IsRobot.
		/// </summary>
		Mechanism m_RobotMech       = null;

		/// <summary>
		/// Step sizes in SI units, set in the constructor and read by SetSliderDeltas.
		/// </summary>
		double _FineTunePrism;
		double _SmallDeltaPrism;
		double _LargeDeltaPrism;
		double _FineTuneRot;
		double _SmallDeltaRot;
		double _LargeDeltaRot;

		#endregion

		#region Methods

		public bool IsRobot
		{
			get
			{
				if (m_RobotMech != null) return true;
				return false;
			}
		}

		public bool IsApplyEnabled
		{
			get
			{
				return m_Apply.Enabled;
			}
		}

		/// <summary>
		/// Leaves the control deactivated for range selections, missing or invalid items, and path
		/// dividers. Otherwise it blocks events and calls InitData, which closes any previous undo
		/// bracket and drops old bindings. It then binds sliders: Target items get external axes
		/// only, while JointTarget items also get the TcpRobot axes.
		/// </summary>
		public override void ActivateControl(ItemListView View)
		{
			base.ActivateControl(View);

			PathItem PItem = View.ActivePathItem;
			if (View.RangeSelected || PItem == null || !PItem.IsValid || PItem.ItemType == (int)PathItem.eType.PathDivider)
			{
				DeactivateControl();
				return;
			}

			SuspendLayout();
			_blockEventFlag = true;

			InitData();

			bool UsesRobot = false;
			bool UsesExternalAxes = false;
			bool[] EnableExtAxSlider = new bool[6];

			// A fresh bracket starts at None, so the first UndoStart on this item raises Start.
			UndoEventData = new PathViewEventData((int)PathViews.PathViewEventData.eAction.None, View.TaskName + " " + Text);

			if (PItem.ItemType == (int)PathItem.eType.Target)
			{
				ExternalAxesValues = PItem.LgTarget.Target.RobTarget.GetExternalAxes(true);
				RsTask task = LgTask.GetRsTask(PItem.PathProcedure);
				// Only Floor and Gantry units in automatic activation mode become external-axis
				// sliders for a Target item.
				foreach (RsMechanicalUnit mu in RsIrc5Controller.FindMechanicalUnitsByTask(task))
				{
					if ((mu.MechanicalUnitType == MechanicalUnitType.Floor || mu.MechanicalUnitType == MechanicalUnitType.Gantry)
						&& mu.ActivationMode == MechanicalUnitActivationMode.Automatic)
					{
						string MechName = mu.Mechanism.Name + "_" + mu.Name;
						if (!m_ExtAxesMechs.Contains(MechName))
						{
							m_ExtAxesMechs.Add(MechName, mu.Mechanism);
							UsesExternalAxes = true;

							double[] ExtAxValues = ExternalAxesValues.GetAxisValues();
							double[] Min, Max;
							mu.Mechanism.GetJointLimits(out Min, out Max);
							if (Min == Max) MainClass.OutputLog("edit ext axes", "(staticMin == staticMax)");
							//
							string TypeName = string.Empty;
							if (mu.Mechanism.MechanismType == MechanismType.SerialRobot)
							{
								LgController LgCtrl = new LgController((RsIrc5Controller)task.Parent);
								if (LgCtrl != null) TypeName = LgCtrl.GetRobotTypeName(mu.Name);
							}
							// Get mapping
							int[] JointIndex      = mu.GetMechanismJointIndex();
							int[] LogicalAxis     = mu.GetLogicalAxis();
							JointType[] JointType = mu.Mechanism.GetJointTypes();
							for (int i = 0; i < JointIndex.Length; i++)
							{
								ExtAxesMapping ExtMap = new ExtAxesMapping(mu.Name, MechName, JointIndex[i], LogicalAxis[i], JointType[i], TypeName);
								// Only joints that the mapping reports as movable get a slider.
								// The others are logged and their sliders stay unbound. For
								// example, logical axis 8 binds slider 1 and sets flag 1.
								if (ExtMap.AxesCanBeMoved(ref Min, ref Max))
								{
									SetSliderLimitsExtAx(m_ExtAxes, ExtMap, ref Min, ref Max, ref ExtAxValues);
									EnableExtAxSlider[ExtMap.LogicalAxis - 7] = true;
									m_ToolTip.SetToolTip(m_ExtAxes[ExtMap.LogicalAxis - 7], ExtMap.InfoString);
								}
								else
								{
									MainClass.OutputLog(LogMessageSeverity.Information, "EditAxesValues", "Not moving" + i.ToString() + " jointIndex: " + JointIndex[i].ToString() + " logicalAxis: " + LogicalAxis[i].ToString());			
								}
							}
						}
					}
				}
			}
			else if (PItem.ItemType == (int)PathItem.eType.JointTarget)
			{
				ExternalAxesValues = PItem.JointTarget.GetExternalAxes(true);
				RsTask task = LgTask.GetRsTask(PItem.PathProcedure);
				foreach (RsMechanicalUnit mu in RsIrc5Controller.FindMechanicalUnitsByTask(task))
				{
					if (mu.MechanicalUnitType == MechanicalUnitType.TcpRobot)
					{
						UsesRobot      = true;
						m_RobotMech    = mu.Mechanism;
						RobotAxesValues = PItem.JointTarget.GetRobotAxes(true);
						double[] RobotValues   = RobotAxesValues.GetAxisValues();
						// Decides whether axes 2 and 3 need their limits widened and restored
						// around robot moves.
						_Axes23Linked = ProcessPac.ppSupport.RobotSupport.RobotHasParallelArm(m_RobotMech);

						double[] Min, Max;
						// Robot slider ranges use the static joint limits. Later moves reload the
						// inner limits of axes 2 and 3 from the current limits.
						m_RobotMech.GetStaticJointLimits(out Min, out Max);

						SetSliderLimitsRobot(m_RobotAxes, ref Min, ref Max, ref RobotValues);
						for (int i = 0; i < RobotValues.Length; i++)
						{
							m_RobotAxes[i].Visible = true;
							// The tooltip reads unit name, one-based axis number and mechanism
							// name. For example, index 0 shows "1".
							m_ToolTip.SetToolTip(m_RobotAxes[i], mu.Name + " : " + (i + 1).ToString() + " : " + mu.Mechanism.Name);
						}
					}
					else if ((mu.MechanicalUnitType == MechanicalUnitType.Floor || mu.MechanicalUnitType == MechanicalUnitType.Gantry)
						&& mu.ActivationMode == MechanicalUnitActivationMode.Automatic)
					{
						string MechName = mu.Mechanism.Name + "_" + mu.Name;
						if (!m_ExtAxesMechs.Contains(MechName))
						{
							m_ExtAxesMechs.Add(MechName, mu.Mechanism);
							UsesExternalAxes = true;

							double[] ExtAxValues = ExternalAxesValues.GetAxisValues();
							double[] Min, Max;
							mu.Mechanism.GetJointLimits(out Min, out Max);
							// Get mapping
							int[] JointIndex      = mu.GetMechanismJointIndex();
							int[] LogicalAxis     = mu.GetLogicalAxis();
							JointType[] JointType = mu.Mechanism.GetJointTypes();
							string TypeName = string.Empty;
							if (mu.Mechanism.MechanismType == MechanismType.SerialRobot)
							{
								LgController LgCtrl = new LgController((RsIrc5Controller)task.Parent);
								if (LgCtrl != null) TypeName = LgCtrl.GetRobotTypeName(mu.Name);
							}
							for (int i = 0; i < JointIndex.Length; i++)
							{
								ExtAxesMapping ExtMap = new ExtAxesMapping(mu.Name, MechName, JointIndex[i], LogicalAxis[i], JointType[i], TypeName);
								if (ExtMap.AxesCanBeMoved(ref Min, ref Max))
								{
									SetSliderLimitsExtAx(m_ExtAxes, ExtMap, ref Min, ref Max, ref ExtAxValues);
									EnableExtAxSlider[ExtMap.LogicalAxis - 7] = true;
									m_ToolTip.SetToolTip(m_ExtAxes[ExtMap.LogicalAxis - 7], ExtMap.InfoString);
								}
								else
								{
									MainClass.OutputLog("EditAxesValues", "Not moving" + i.ToString() + " jointIndex: " + JointIndex[i].ToString() + " logicalAxis: " + LogicalAxis[i].ToString());			
								}
							}
						}
					}
				}
			}
			// Enable and disable controls that should be disabled
			m_grRobotAxes.Enabled = UsesRobot;
			// Disabled groups are reset and hidden. EnableExtAxSliders then sets external slider
			// visibility from the binding flags, so only bound axes show.
			if (!m_grRobotAxes.Enabled) ResetSliders(m_RobotAxes);
			m_grExternalAxes.Enabled = UsesExternalAxes;
			if (!m_grExternalAxes.Enabled) ResetSliders(m_ExtAxes);
			EnableExtAxSliders(m_ExtAxes, EnableExtAxSlider);
			if (m_grRobotAxes.Enabled || m_grExternalAxes.Enabled)
			{
				m_Present.Enabled = true;
				// Apply stays off until a slider move or Present changes something.
				m_Apply.Enabled   = false;
				m_Cancel.Enabled  = true;
			}
			else
			{
				// With nothing to edit, the plain header replaces any item-specific text.
				Text = UserControlHeader;
				m_Present.Enabled = false;
				m_Apply.Enabled   = false;
				m_Cancel.Enabled  = true;
			}
			_RobotAxesValueChangeCount = 0;
			_ExtAxesValueChangeCount   = 0;
			// Items with PriorPath keep their loaded values, but all editing controls are
			// disabled, leaving only Cancel.
			if (View.RangeSelected || View.ActivePathItem.PriorPath) DisableControls();
			ResumeLayout(true);
			// Handlers are re-enabled only after every slider value has been set, so loading does
			// not move mechanisms.
			_blockEventFlag = false;		
		}


		/// <summary>
		/// Also called from Dispose. InitData closes an open undo bracket before the sliders are
		/// reset.
		/// </summary>
		public override void DeactivateControl()
		{
			Text = UserControlHeader;
			InitData();
			DisableControls();
			ResetSliders(m_RobotAxes);
			ResetSliders(m_ExtAxes);
		}

		// This function is the same as OnApply when the form uses the apply button. If the form does
		// not use the apply button, the function is unique.
		public override void OnFinished()
		{
			base.OnFinished();
			// Writes the values last stored by Apply. Target items receive only external axes and
			// then refresh their approach or depart point. Joint targets receive robot axes only
			// when a robot was bound.
			PathItem PItem = _itemLists.ActiveView.ActivePathItem;
			if (PItem.HasTarget)
			{
				PItem.LgTarget.SetExternalAxes(ExternalAxesValues, true, true);
				_itemLists.ActiveView.UpdateApproachOrDepartPoint(PItem.Index); 
			}
			else if (PItem.HasJointTarget)
			{
				if (IsRobot) PItem.JointTarget.SetRobotAxes(RobotAxesValues, true);
				PItem.JointTarget.SetExternalAxes(ExternalAxesValues, true);
			}
			// Must we also update synchronized moveAbsJ targets ...
			if (PItem.SyncMoveData.SyncIdentName != string.Empty)
			{
				// Visits every other view with open nodes and turns configuration off on the
				// target there that shares this item's sync identity.
				for (int i = 0; i < _itemLists.List.Count; i++)
				{
					ItemListView View = _itemLists.List[i];
					if (View.HasOpenNodes && View.PathViewListIndex != _itemLists.ActiveView.PathViewListIndex)
					{
						PathItem SyncPItem = View.GetPathItemBySyncIdentAndIdentNo(0, PItem.SyncMoveData);
						if (SyncPItem != null && SyncPItem.HasTarget) SyncPItem.LgTarget.SetConfiguration(ConfigurationStatus.Off);
					}
				}
			}
		}

		/// <summary>
		/// Cancel stays enabled so the user can always leave the editor.
		/// </summary>
		private void DisableControls()
		{
			m_grRobotAxes.Enabled    = false;
			m_grExternalAxes.Enabled = false;
			m_Present.Enabled        = false;
			m_Apply.Enabled          = false;
			m_Cancel.Enabled         = true;
		}

		/// <summary>
		/// Leaves _blockEventFlag set. ActivateControl clears it once loading has finished.
		/// </summary>
		private void InitData()
		{
			_blockEventFlag            = true;
			RobotAxesValues            = new RobotAxisValues();
			ExternalAxesValues         = new ExternalAxisValues();
			m_ToolTip.RemoveAll();
			m_RobotMech                = null;
			m_ExtAxesMechs.Clear();
			// Closes a pending bracket so undo never spans two items. A null UndoEventData then
			// makes Control_LostFocus and UndoEnd do nothing until the next activation.
			if (UndoEventData != null)
			{
				tiUndoEnd.Stop();       // If Timer was already running... Stop it
				UndoEnd();
				UndoEventData = null;
			}
			_LastLostFocusControlName = string.Empty;
		}

		/// <summary>
		/// Sliders are stacked with a one-pixel overlap (Height - 1). Each group's client height is
		/// fitted to them plus 8. For example, sliders 20 pixels high sit at y = 16, 35, 54 and so
		/// on, which gives a client height of 16 + 6 × 19 + 8 = 138.
		/// </summary>
		private void BuildControls()
		{
			SuspendLayout();
			_blockEventFlag = true;

			// Robot groupbox northwest, wide 
			int xOffset = 4;
			int yOffset = 4;
			m_grRobotAxes.Location = new Point(xOffset, yOffset);
			m_grRobotAxes.Width = ClientSize.Width - 2 * m_grRobotAxes.Left;

			m_quantity = Quantity.Angle;
			yOffset    = 16;
			m_grExternalAxes.Text = ResManager.GetString("Label_ExternalAxes");
			m_grRobotAxes.Text = ResManager.GetString("Label_RobotAxes");

			for (int i = 0; i < m_RobotAxes.Length; i++)
			{
				m_RobotAxes[i]             = new SliderEx();
				m_RobotAxes[i].Name        = "m_RobotAxes_" + i.ToString();
				m_RobotAxes[i].Tag         = null;
				m_grRobotAxes.Controls.Add(m_RobotAxes[i]);
				m_RobotAxes[i].Location   = new Point(xOffset, yOffset);
				m_RobotAxes[i].Width      = m_grRobotAxes.ClientSize.Width - xOffset * 2;
				m_RobotAxes[i].Anchor     = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
				m_RobotAxes[i].TabIndex   = i + 1;
				// Tag is null here, so the robot sliders get the revolute step sizes.
				SetSliderDeltas(m_RobotAxes[i]);
				m_RobotAxes[i].FineTune   = false;
				m_RobotAxes[i].AllowEdit  = true;
				yOffset += m_RobotAxes[i].Height - 1;
				m_RobotAxes[i].ValueChanged += new EventHandler(m_RobotAxesValues_ValueChanged);
				m_RobotAxes[i].MouseDown    += new MouseEventHandler(m_RobotAxesValues_MouseDown);
				m_RobotAxes[i].MouseUp      += new MouseEventHandler(m_RobotAxesValues_MouseUp);
				m_RobotAxes[i].LostFocus    += new EventHandler(Control_LostFocus);
			}
			// The group is sized before the external group is placed, because that placement reads
			// the robot group's Bottom.
			m_grRobotAxes.ClientSize = new Size(m_grRobotAxes.ClientSize.Width, yOffset + 8);

			// External axes groupbox
			m_grExternalAxes.Location = new Point(m_grRobotAxes.Left, m_grRobotAxes.Bottom + 8);
			m_grExternalAxes.Width    = m_grRobotAxes.Width;
			yOffset = 16;
			for (int i = 0; i < m_ExtAxes.Length; i++)
			{
				m_ExtAxes[i]            = new SliderEx();
				m_ExtAxes[i].Name       = "m_ExtAxes_" + i.ToString();
				m_ExtAxes[i].Tag        = null;
				m_grExternalAxes.Controls.Add(m_ExtAxes[i]);
				m_ExtAxes[i].Location   = new Point(xOffset, yOffset);
				m_ExtAxes[i].Width      = m_grExternalAxes.ClientSize.Width - xOffset * 2;
				m_ExtAxes[i].Anchor     = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
				m_ExtAxes[i].TabIndex   = i + 1;
				m_ExtAxes[i].SmallDelta = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(_SmallDeltaRot), 0);
				m_ExtAxes[i].LargeDelta = System.Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(_LargeDeltaRot), 0);
				SetSliderDeltas(m_ExtAxes[i]);
				m_ExtAxes[i].FineTune   = false;
				m_ExtAxes[i].AllowEdit  = true;
				yOffset += m_ExtAxes[i].Height - 1;
				m_ExtAxes[i].ValueChanged += new EventHandler(m_ExtAxes_ValueChanged);
				m_ExtAxes[i].MouseDown    += new MouseEventHandler(m_ExtAxes_MouseDown);
				m_ExtAxes[i].MouseUp      += new MouseEventHandler(m_ExtAxes_MouseUp);
				m_ExtAxes[i].LostFocus    += new EventHandler(Control_LostFocus);
			}
			m_grExternalAxes.ClientSize = new Size(m_grExternalAxes.ClientSize.Width, yOffset + 8);
			//
			// Fine tune
			//
			m_FineTune.Location = new Point(m_grExternalAxes.Left, m_grExternalAxes.Top + m_grExternalAxes.Height + 2);
			m_FineTune.Text = ResManager.GetString("Label_FineTune");
			// Bottom: Cancel, Apply and Present
			InterfaceHelper.DefineButton(this, m_Cancel,  4, -1);
			InterfaceHelper.DefineButton(this, m_Apply,  512, -1);
			InterfaceHelper.DefineButton(this, m_Present, 64, -1);
			// Cancel is right-aligned with the external group, just below the fine-tune checkbox.
			// Apply and Present follow to its left with 4-pixel gaps.
			m_Cancel.Location     = LocationNextControl(m_FineTune, m_grExternalAxes.Left + m_grExternalAxes.Width - m_Cancel.Width, 0);
			m_Apply.Location      = new Point(m_Cancel.Left - m_Apply.Width - 4, m_Cancel.Top);
			m_Present.Location    = new Point(m_Apply.Left - m_Present.Width - 4, m_Apply.Top);

			// Set Form properties
			MinimumSize = new Size(3 * m_Cancel.Width + 48, 100) ;
			MaximumSize = new Size(MaximumSize.Width, MaximumSize.Width);
			ClientSize = new Size(MinimumSize.Width, m_Cancel.Top + m_Cancel.Height + InterfaceHelper.BottomBorder);

			// Must not resize the window when it is a dockingwindow
			MinimumSize = new Size(MinimumSize.Width, Height);
			MaximumSize = new Size(MaximumSize.Width, Height);

			// Created last here, but before ActivateControl, InitData or Dispose can clear it.
			m_ExtAxesMechs = new Hashtable();

			// Only the checkbox and Present get the focus hook, besides the sliders, so only their
			// brackets close on the timer. Apply brackets are closed by Cancel or by InitData.
			m_FineTune.LostFocus += new EventHandler(Control_LostFocus);
			m_Present.LostFocus += new EventHandler(Control_LostFocus);

			ResumeLayout(true);
		}
        #endregion
    }
}
