/*
 * Wraps a mechanism and derives arm geometry data, plus a simplified arm, wrist and tool
 * configuration, from its joint limits, model and joint values. When the static and current limits
 * of joint index 1 span different ranges, a model table supplies offsets and lengths, and the arm
 * value is judged from joint angles; otherwise the configuration's Cfx value is mapped directly.
 * Mechanisms that are not robots get default results.
 */
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;

namespace ProcessPac.ObjectLogic
{
	public class LgMech
	{
		public Mechanism Mechanism;

		public LgMech(Mechanism Mechanism)
		{
			this.Mechanism = Mechanism;
		}

		public LgPpMechData MechData
		{
			get
			{
				if (Mechanism.MechanismType == MechanismType.Robot)
				{
					double[] StaticLo, StaticHi;
					Mechanism.GetStaticJointLimits(out StaticLo, out StaticHi);

					double[] DynamicLo, DynamicHi;
					Mechanism.GetJointLimits(out DynamicLo, out DynamicHi);

					// Both ranges use joint index 1; equal ranges give the default data, which
					// uses Cfx.
					double RangeA2 = StaticHi[1] - StaticLo[1];
					double RangeA3 = DynamicHi[1] - DynamicLo[1];

					if (RangeA2 == RangeA3)
					{
						return new LgPpMechData();
					}
					else
					{
						switch (Mechanism.ModelName)
						{
							case "IRB1400H_5_128__01":
								return new LgPpMechData(-150, 450, 120, 720);
							case "IRB1400_5_144__01":
							case "IRB1410_5_144__01":
                                return new LgPpMechData(150, 600, 120, 720);
							case "IRB2400L_7_180__01":
								return new LgPpMechData(100, 855, 150, 870);
							case "IRB2400_10_150__01":
							case "IRB2400_16_150__01":
								return new LgPpMechData(100, 705, 135, 755);
							default:
								// An unknown model logs a warning and falls back to the values
								// (100, 855, 150, 870).
								MainClass.OutputLog(LogMessageSeverity.Warning, "Mechanism data not found", Mechanism.ModelName);
								return new LgPpMechData(100, 855, 150, 870);
						}
					}

				}

				return new LgPpMechData();
			}
		}
        public bool HasParallelArm
        {
            get
            {
				// Same comparison as MechData, returning whether the two ranges differ.
				if (Mechanism.MechanismType == MechanismType.Robot)
				{
					double[] StaticLo, StaticHi;
					Mechanism.GetStaticJointLimits(out StaticLo, out StaticHi);

					double[] DynamicLo, DynamicHi;
					Mechanism.GetJointLimits(out DynamicLo, out DynamicHi);

					double RangeA2 = StaticHi[1] - StaticLo[1];
					double RangeA3 = DynamicHi[1] - DynamicLo[1];

					if (RangeA2 == RangeA3)
					{
						return false;
					}
					else
					{
						return true;
					}
				}
				return false;
            }
        }
		/// <summary>
		/// Uses the mechanism's present configuration and joints; the Config built here is replaced
		/// inside CalcConfigSetting.
		/// </summary>
		public RobotConfigurationTools.RobotConfiguration GetConfigSetting()
		{
			RsJointTarget JointTarget = null;
			ABB.Robotics.RobotStudio.Stations.ConfigurationData Config = new ABB.Robotics.RobotStudio.Stations.ConfigurationData();

			Config.Cf6 = 0;

			return CalcConfigSetting(Config, JointTarget, true);
		}
		
		/// <summary>
		/// Takes the axes from the joint target and computes the configuration for them, so the Cf6
		/// set here is overwritten.
		/// </summary>
		public RobotConfigurationTools.RobotConfiguration GetConfigSetting(RsJointTarget JointTarget)
		{
			ABB.Robotics.RobotStudio.Stations.ConfigurationData Config = new ABB.Robotics.RobotStudio.Stations.ConfigurationData();
			Config.Cf6 = 0;

			return CalcConfigSetting(Config, JointTarget, false);
		}

		public RobotConfigurationTools.RobotConfiguration GetConfigSetting (ABB.Robotics.RobotStudio.Stations.ConfigurationData Config)
		{
			RsJointTarget JointTarget = null;
			return CalcConfigSetting(Config, JointTarget, false);
		}

		private RobotConfigurationTools.RobotConfiguration CalcConfigSetting(ABB.Robotics.RobotStudio.Stations.ConfigurationData Config,
			RsJointTarget JointTarget, bool GetPresentConfiguration)
		{
			RobotConfigurationTools.RobotConfiguration ConfigOut = new RobotConfigurationTools.RobotConfiguration();

			if (Mechanism.MechanismType != MechanismType.Robot) 
				return ConfigOut;

			// Axis source order: the given config's joint values, replaced by the joint target's
			// axes when a target is given, and the mechanism's current joints when neither yields
			// values.
			double[] AxesVals = Config.GetJointValues();
			if (JointTarget != null)
			{
				AxesVals = JointTarget.GetRobotAxes(true).GetAxisValues();
				Config = Mechanism.GetConfiguration(AxesVals);
			}

			if (AxesVals.Length <= 0) AxesVals = Mechanism.GetJointValues();

			if (GetPresentConfiguration)
				Config = Mechanism.GetConfiguration();

			LgPpMechData PpMech = MechData;



			// Pairs of Cfx values map to arm values, e.g. Cfx 3 gives 2 and Cfx 5 gives -2; values
			// outside 0 to 7 leave ArmConfig as the new object had it.
			if (PpMech.UsesCfx)
			{
				switch (Config.Cfx)
				{
					case 0:
					case 1:
						ConfigOut.ArmConfig = 1;
						break;
					case 2:
					case 3:
						ConfigOut.ArmConfig = 2;
						break;
					case 4:
					case 5:
						ConfigOut.ArmConfig = -2;
						break;
					case 6:
					case 7:
						ConfigOut.ArmConfig = -1;
						break;
					default:
						break;
				}
			}
			else
			{
				if (PpMech.ElbowUpInfront(AxesVals[1], AxesVals[2]))
					ConfigOut.ArmConfig = 1;
				else
					ConfigOut.ArmConfig = -2;
			}

			// AxesVals needs at least five values; joint index 4 at zero or above gives wrist 1.
			if (AxesVals[4] >= 0.0)
				ConfigOut.WristConfig = 1;
			else
				ConfigOut.WristConfig = -1;

			// Cf6 of 0 or -1 gives tool 0, below -1 gives -1, and 1 or more gives 1, e.g. -2 gives
			// -1.
			if (Config.Cf6 == 0 || Config.Cf6 == -1)
				ConfigOut.ToolConfig = 0;
			else if (Config.Cf6 < -1)
				ConfigOut.ToolConfig = -1;
			else
				ConfigOut.ToolConfig = 1;

			return ConfigOut;
		}

	}
}
