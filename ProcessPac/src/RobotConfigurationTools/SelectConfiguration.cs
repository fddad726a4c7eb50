using System;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.ObjectLogic;
using ProcessPac.ppUserControls;

namespace ProcessPac.RobotConfigurationTools
{
    /// <summary>
    /// Class to hold a robot configuration and to move the robot to match a configuartion.
    /// </summary>
    public class SelectConfiguration
    { 
        private SolutionData[] _AllSolutions;
        private RobotConfiguration _ConfigSetting;
        private int _IndexBestSolution = 0;
        private Mechanism _Mech;
        private RsTask _Task;
        private LgPpMechData _MechData;

        /// <summary>
        /// Filled only by FillSolutionDataArray, one "[cf1,cf4,cf6,cfx]" string per solution in the
        /// same order as the solutions, so it stays null after the other two constructors.
        /// </summary>
        public string[] ConfigurationsAsText;

        /// <summary>
        /// Accepts a robottaget and fills an internal array of all different robot configurations that can reach the target.
        /// </summary>
        /// <param name="Target">A robottarget from a PathItem-object</param>
        public SelectConfiguration(RsTarget Target, int ControllerIndex, int TaskIndex)
        { 
            _AllSolutions = new SolutionData[] { };

            Station Station = (Station)Project.ActiveProject;
            _Task = Station.Irc5Controllers[ControllerIndex].Tasks[TaskIndex];
            _Mech = _Task.Mechanism;
            LgMech LgMech = new LgMech(_Mech);
            _MechData = LgMech.MechData;

            FillSolutionDataArray(Target);
        }

        /// <summary>
        /// Accepts a PathItem and populates an internal configurationarray with 
        /// all solutions, if said itesm can be reached.
        /// </summary> 
        /// <param name="Item">A PathItem whose target is to be reached</param>
        /// <param name="SearchSolutions">If true all solutions are searched, otherwise the current mechanism configuration is used</param>
        /// <param name="UpdateItem">If true the configuration of the item is updated</param>
        public SelectConfiguration(PathItem Item, bool SearchSolutions, bool UpdateItem)
        {
            _AllSolutions = new SolutionData[] { };
            _IndexBestSolution = 0; 

            _Task = LgTask.GetRsTask(Item.PathProcedure);
            _Mech = _Task.Mechanism;
            LgMech LgMech = new LgMech(_Mech);
            _MechData = LgMech.MechData;

            // When no search is run, the solution array stays empty, so HasSolutions is false and
            // ConfigData returns the default value.
            if (SearchSolutions)
            {
                if (Item.CanReach())
                {
                    FillSolutionDataArray(Item.LgTarget.Target);
                    // ConfigData and ConfigStatus are read only after the array is filled; if no
                    // solution was found, this writes the default configuration with
                    // NoConfiguration.
                    if (UpdateItem)
                    {
                        Item.LgTarget.SetConfiguration(ConfigData, ConfigStatus);
                    }
                }
                else
                {
                    if (UpdateItem)
                    {
                        Item.LgTarget.SetConfiguration(default(ConfigurationData), ConfigurationStatus.NoConfiguration);
                    }
                }
            }
            else
            {
                // The item takes whatever configuration the mechanism is in now, together with the
                // arm, wrist and tool setting derived from it.
                ConfigurationData Config = LgMech.Mechanism.GetConfiguration();
                RobotConfiguration RobotConfig = GetConfigSetting(LgMech.Mechanism, Config, _MechData);
                if (UpdateItem)
                { 
                    Item.LgTarget.SetConfiguration(Config, RobotConfig, ConfigurationStatus.NewConfiguration);
                }
            }
        }

        /// <summary>
        /// Use this constructor to create a Selectconfiguration-object knowing that a robot can reach the target.
        /// You have to know an feasable configuration.
        /// Different from the other constructor it do not seek out all possible solutions, 
        /// just the provided one and will update the configuration of the item if mentioned so.
        /// </summary>
        /// <param name="Item">PathItem</param>
        /// <param name="ConfigData">A valid Config Data  for the robot to reach the target</param>
        /// <param name="SetItemToExecuted">If true will set the configuration of the PathItem</param>
        public SelectConfiguration(PathItem Item, ConfigurationData ConfigData, bool SetItemToExecuted)
        {
            _Task = LgTask.GetRsTask(Item.PathProcedure);
            _Mech = _Task.Mechanism;
            LgMech LgMech = new LgMech(_Mech);
            _MechData = LgMech.MechData;
            RobotConfiguration RobotConfig = GetConfigSetting(LgMech.Mechanism, ConfigData, _MechData);

            // Exactly one solution, at index 0, so ConfigData always returns the configuration
            // passed in.
            _AllSolutions = new SolutionData[1] { new SolutionData(ConfigData, RobotConfig, _MechData) };
            _IndexBestSolution = 0;

            if (SetItemToExecuted)
            { 
                Item.SetConfiguration(ConfigData, RobotConfig, ConfigurationStatus.NewConfiguration);
            }
        }

        /// <summary>
        /// Use this property to set and read the current configuration, if you change the value the _IndexBestSolution woll be changed.
        /// </summary>
        public RobotConfiguration ConfigSetting
        {
            get { return _ConfigSetting; }
            // Assigning a new preference re-rates every solution and picks the best again; on an
            // empty array only the stored setting changes.
            set
            {
                _ConfigSetting = value;
                if (_AllSolutions.Length != 0)
                {
                    // SolutionData is a struct, so the write has to go through the array element
                    // itself; a copy in a local or a foreach variable would leave the stored
                    // rating unchanged.
                    for (int i = 0; i < _AllSolutions.Length; i++)
                    {
                        _AllSolutions[i].ConfigSetting = _ConfigSetting;
                    }
                    _IndexBestSolution = FindBestSolution();
                }
            }
        }

        /// <summary>
        /// Gets the ConfigurationData for the specified index.
        /// </summary>
        /// <param name="Index">Index of the solution wanted</param> 
        public ConfigurationData GetRobotConfiguration(int Index)
        {
            // An index at or past the end gives the default ConfigurationData instead of throwing.
            if (Index < _AllSolutions.Length)
            {
                return _AllSolutions[Index].ConfigData;
            }
            else
            {
                return default(ConfigurationData);
            }
        }

        /// <summary>
        /// Returns the ConfigurationData for the best solution.
        /// </summary>
        public ConfigurationData ConfigData
        {
            get
            {
                // With no solutions, or an index out of range, callers get
                // default(ConfigurationData), not an exception.
                if ((_AllSolutions.Length != 0 & _IndexBestSolution < _AllSolutions.Length) && _IndexBestSolution >= 0)
                {
                    return _AllSolutions[_IndexBestSolution].ConfigData;
                }
                else
                {
                    return default(ConfigurationData);
                }

            }
        }

        /// <summary>
        /// Returns true if there is allready some solutions
        /// </summary> 
        public bool HasSolutions
        {
            get
            {
                if (_AllSolutions.Length != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets solutioncount
        /// </summary> 
        public int SolutionCount
        {
            get
            {
                return _AllSolutions.Length;
            }
        }

        public ConfigurationStatus ConfigStatus
        {
            get
            {
                if (_AllSolutions.Length != 0)
                {
                    return ConfigurationStatus.Present;
                }
                else
                {
                    return ConfigurationStatus.NoConfiguration;
                }
            }
        }

        /// <summary>
        /// Changes the index of the best solution. 
        /// Setting this property updates the configuration setting to match the solution at the new index.
        /// </summary>
        public int IndexBestSolution
        {
            get { return _IndexBestSolution; }
            // The value must lie in 0 to SolutionCount - 1 because it indexes the array directly.
            // The preference is rebuilt from the chosen solution, but the ratings are not
            // recalculated.
            set
            {
                _IndexBestSolution = value;
                _ConfigSetting = GetConfigSetting(_Mech, _AllSolutions[_IndexBestSolution].ConfigData, _MechData);
            }
        }

        /// <summary>
        /// Moves the mech to the position by looking up the mech joint values using the index provided.
        /// </summary>
        /// <param name="SolutionIndex">The index of the solution in the Solution Array</param>
        public RobotConfiguration MoveMechToIndex(int SolutionIndex)
        { 
            return MoveMechByIndex(SolutionIndex); 
        }


        /// <summary>
        /// Uses an index to search for the mech joint values which is used to move the robot to the configuration.
        /// </summary>
        /// <param name="Index">The index of the solution in the Solution Array</param>
        private RobotConfiguration MoveMechByIndex(int Index)
        {
            RobotConfiguration ReturnConfig = new RobotConfiguration();
            // An out-of-range index, or fewer or more than six joint values, leaves the robot
            // where it is and returns an unfilled RobotConfiguration.
            if (Index >= 0 && Index < _AllSolutions.Length && _AllSolutions.Length != 0)
            {
                double[] JointValues = _AllSolutions[Index].ConfigData.GetJointValues();
                if (JointValues.Length == 6)
                {
                    if (_Mech.SetJointValues(JointValues, false))
                    {
                        LgMech LgMech = new LgMech(_Mech);
                        // The returned setting is read back from the mechanism after the move, not
                        // copied from the stored solution.
                        ReturnConfig = LgMech.GetConfigSetting(_Mech.GetConfiguration());
                    }
                    else
                    {
                        MainClass.OutputLog(LogMessageSeverity.Error, "SelectConfiguration", "Failed to move Mechanism");
                    }
                }
            }
            return ReturnConfig;
        }

        /// <summary>
        /// Fills the internal solution array with all configurations that can reach the target.
        /// </summary>
        /// <param name="Target">The target to reach</param>
        private void FillSolutionDataArray(RsTarget Target)
        {
            try
            {
                LgTarget LgTarget = new LgTarget(Target); 
                // The target's own preference must be read before the solutions are built, because
                // each SolutionData is rated against it in its constructor.
                _ConfigSetting = LgTarget.ConfigSetting; 

                ConfigurationData CurrentAngleCfg = Target.RobTarget.ConfigurationData;
                ConfigurationData[] NewSolutions = _Mech.GetAllConfigurations(Target, _Task.ActiveTool, true);
                if (NewSolutions.Length != 0)
                {
                    _AllSolutions = new SolutionData[NewSolutions.Length];
                    ConfigurationsAsText = new string[NewSolutions.Length];
                    for (int i = 0; i < NewSolutions.Length; i++)
                    {
                        NewSolutions[i].GetJointValues();
                        _AllSolutions[i] = new SolutionData(NewSolutions[i], _ConfigSetting, _MechData);
                        ConfigurationsAsText[i] = GetConfigurationAsText(_AllSolutions[i]);
                    }

                    bool Result = false;
                    // An existing configuration on the target is kept if it is among the
                    // solutions. Only when it is absent, or the target has none, does the highest
                    // rating decide.
                    if (Target.RobTarget.ConfigurationStatus == ConfigurationStatus.NewConfiguration | Target.RobTarget.ConfigurationStatus == ConfigurationStatus.Present)
                    {
                        _IndexBestSolution = FindPresentSolution(Target.RobTarget.ConfigurationData, out Result);
                    }
                    if (!Result)
                    {
                        _IndexBestSolution = FindBestSolution();
                    }
                }
                else
                {
                    _AllSolutions = new SolutionData[] { };
                    ConfigurationsAsText = new string[] { };
                }
            }
            catch (Exception e)
            {
                _AllSolutions = new SolutionData[] { };
                ConfigurationsAsText = new string[] { };
                MainClass.OutputLog("GetAllSoulutions", e.Message);
            }
        }

        /// <summary>
        /// Indentify the index of the specified ConfigurationData in the solutions array.
        /// </summary>
        /// <param name="PresentConfData">the ConfigurationData of the wanted solution</param> 
        /// <param name="Result">true if solution was found</param>
        private int FindPresentSolution(ConfigurationData PresentConfData, out bool Result)
        {
            Result = false;
            if (_AllSolutions.Length != 0)
            {
                int Index = 0;
                for (int i = 0; i < _AllSolutions.Length; i++)
                {
                    // Only cf1, cf4, cf6 and cfx are compared; joint values are ignored.
                    if (_AllSolutions[i].ConfigData.Cf1 == PresentConfData.Cf1 && 
                        _AllSolutions[i].ConfigData.Cf4 == PresentConfData.Cf4 && 
                        _AllSolutions[i].ConfigData.Cf6 == PresentConfData.Cf6 && 
                        _AllSolutions[i].ConfigData.Cfx == PresentConfData.Cfx)
                    {
                        Index = i;
                        Result = true;
                        break;
                    }
                }
                // Returns 0 when nothing matches, so callers must check Result rather than the
                // index.
                return Index;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Finds the best solution, highest rating gives best index...
        /// </summary>
        private int FindBestSolution()
        {
            if (_AllSolutions.Length != 0)
            { 
                int BestRating = 0;
                int BestIndex = 0;
                for (int i = 0; i < _AllSolutions.Length; i++)
                {
                    // Strictly greater, so among equal ratings the first solution wins, and index
                    // 0 is returned if no rating is above 0.
                    if (_AllSolutions[i].Rating > BestRating)
                    {
                        BestRating = _AllSolutions[i].Rating;
                        BestIndex = i;
                    }
                }
                return BestIndex;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Gets the configuration as text in the format [cf1,cf4,cf6,cfx]
        /// </summary>
        /// <param name="SolutionData">the configurationdata</param> 
        private string GetConfigurationAsText(SolutionData SolutionData)
        {
            // Example: cf1 0, cf4 -1, cf6 2, cfx 1 gives "[0,-1,2,1]".
            return "[" + SolutionData.ConfigData.Cf1.ToString() + "," + SolutionData.ConfigData.Cf4.ToString() + "," + SolutionData.ConfigData.Cf6.ToString() + "," + SolutionData.ConfigData.Cfx.ToString() + "]";
        } 

        /// <summary>
        /// Gets the configuration settings from a configuration data using the mechanism and its values and joint values.
        /// </summary>
        private RobotConfiguration GetConfigSetting(Mechanism Mech, ConfigurationData Config, LgPpMechData MechData)
        {
            RobotConfiguration ConfigSetting = new RobotConfiguration();
            double[] JointValues = Config.GetJointValues();

            // Cfx maps pairwise to the arm setting: 0-1 to 1, 2-3 to 2, 4-5 to -2, 6-7 to -1. Any
            // other value leaves ArmConfig as constructed.
            if (MechData.UsesCfx)
            {
                switch (Config.Cfx)
                {
                    case 0:
                    case 1:
                        ConfigSetting.ArmConfig = 1;
                        break;
                    case 2:
                    case 3:
                        ConfigSetting.ArmConfig = 2;
                        break;
                    case 4:
                    case 5:
                        ConfigSetting.ArmConfig = -2;
                        break;
                    case 6:
                    case 7:
                        ConfigSetting.ArmConfig = -1;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Without cfx only two arm settings can come out, 1 or -2, decided by the second
                // and third joint values.
                if (JointValues.Length == 6)
                {
                    if (_MechData.ElbowUpInfront(JointValues[1], JointValues[2]))
                    {
                        ConfigSetting.ArmConfig = 1; // ELBOW UP INFRONT 
                    }
                    else
                    {
                        ConfigSetting.ArmConfig = -2; // ELBOW DOWN REAR
                    }
                }
                else
                {
                    ConfigSetting.ArmConfig = 1; // ELBOW UP INFRONT
                }
            }

            if (JointValues.Length == 6)
            {
                // Joint five at exactly 0 counts as wrist setting 1.
                if (JointValues[4] >= 0)
                {
                    ConfigSetting.WristConfig = 1;
                }
                else
                {
                    ConfigSetting.WristConfig = -1;
                }
            }
            else
            {
                ConfigSetting.WristConfig = 1;
                MainClass.OutputLog(LogMessageSeverity.Error, "SolutionData", "RobotConfiguration missing joint values");
            }

            // Cf6 0 or -1 gives tool setting 0, below -1 gives -1, and 1 or above gives 1. For
            // example, -2 gives -1 and 1 gives 1.
            if (Config.Cf6 == 0 || Config.Cf6 == -1)
            {
                ConfigSetting.ToolConfig = 0;
            }
            else
            {
                if (Config.Cf6 < -1)
                {
                    ConfigSetting.ToolConfig = -1;
                }
                else
                {
                    ConfigSetting.ToolConfig = 1;
                }
            }

            return ConfigSetting;
        }

        /// <summary>
        /// Struct to hold configurationdata in an array together with a value that indicates how good the solution is.
        /// </summary>
        private struct SolutionData
        {
            public ConfigurationData ConfigData;
            public int Rating;
            private LgPpMechData _MechData;
            private RobotConfiguration _ConfigSetting;

            public SolutionData(ConfigurationData ConfigData, RobotConfiguration ConfigSetting, LgPpMechData MechData)
            {
                this.ConfigData = ConfigData;
                _MechData = MechData;
                _ConfigSetting = ConfigSetting;
                Rating = 0;
                SetRating();
            }

            /// <summary>  
            /// By changing the confgigsetting the rating will change...
            /// </summary>
            public RobotConfiguration ConfigSetting
            {
                set
                {
                    _ConfigSetting = value;
                    SetRating();
                }
            }

            /// <summary>
            /// Calculates the rating for the solution using the configurationsetting specified by the user.
            /// </summary>
            private void SetRating()
            {
                // Reset first, since the setter calls this again on an already rated solution.
                Rating = 0;
                double[] Jointvalues = ConfigData.GetJointValues();

                if (_MechData.UsesCfx)
                {
                    // Same cfx pairs as in GetConfigSetting, so a solution rated as matching also
                    // shows the same arm setting.
                    switch (ConfigData.Cfx)
                    {
                        case 0:
                        case 1:
                            if (_ConfigSetting.ArmConfig == 1)
                                Rating += 1000;
                            break;
                        case 2:
                        case 3:
                            if (_ConfigSetting.ArmConfig == 2)
                                Rating += 1000;
                            break;
                        case 4:
                        case 5:
                            if (_ConfigSetting.ArmConfig == -2)
                                Rating += 1000;
                            break;
                        case 6:
                        case 7:
                            if (_ConfigSetting.ArmConfig == -1)
                                Rating += 1000;
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // Without cfx, only preferences 1 and -2 can earn the arm points, and only
                    // when all six joint values are present.
                    if (Jointvalues.Length == 6)
                    {
                        if (_MechData.ElbowUpInfront(Jointvalues[1], Jointvalues[2]))
                        {
                            if (_ConfigSetting.ArmConfig == 1)
                            {
                                Rating += 1000;
                            }
                        }
                        else if (_ConfigSetting.ArmConfig == -2)
                        {
                            Rating += 1000;
                        }
                    }
                }

                if (Jointvalues.Length == 6)
                {
                    if (Jointvalues[4] >= 0 & _ConfigSetting.WristConfig == 1)
                    {
                        Rating += 100;
                    }
                    else if (Jointvalues[4] < 0 & _ConfigSetting.WristConfig == -1)
                    {
                        Rating += 100;
                    }
                    // Every cf4 value earns 12 to 15 points, favouring values near zero. 0 and -1
                    // give 15, 1 and -2 give 14, 2 and -3 give 13, and anything further out gives
                    // 12. For example, cf4 -2 gives 14 and 3 gives 12.
                    if (ConfigData.Cf4 < 0)
                    {
                        if (ConfigData.Cf4 <= -4)
                        {
                            Rating += 12;
                        }
                        else if (ConfigData.Cf4 == -3)
                        {
                            Rating += 13;
                        }
                        else if (ConfigData.Cf4 == -2)
                        {
                            Rating += 14;
                        }
                        else if (ConfigData.Cf4 == -1)
                        {
                            Rating += 15;
                        }
                    }
                    else
                    {
                        if (ConfigData.Cf4 >= 3)
                        {
                            Rating += 12;
                        }
                        else if (ConfigData.Cf4 == 2)
                        {
                            Rating += 13;
                        }
                        else if (ConfigData.Cf4 == 1)
                        {
                            Rating += 14;
                        }
                        else if (ConfigData.Cf4 == 0)
                        {
                            Rating += 15;
                        }
                    }
                }
                else
                {
                    MainClass.OutputLog(LogMessageSeverity.Error, "SolutionData", ResManager.GetString("OUTPUT_RobotConfigurationMissingJointValues") + ": ( " + ConfigData.Cf1.ToString() + ", " + ConfigData.Cf4.ToString() + ", " + ConfigData.Cf6.ToString() + ", " + ConfigData.Cfx.ToString() + " )");
                }

                // Tool setting 0 favours cf6 near zero: 0 or -1 gives 3, 1 or -2 gives 2, 2 or -3
                // gives 1, and anything further gives 0.
                if (_ConfigSetting.ToolConfig == 0)
                {
                    if (ConfigData.Cf6 == 0 | ConfigData.Cf6 == -1)
                    {
                        Rating += 3;
                    }
                    else if (ConfigData.Cf6 == 1 | ConfigData.Cf6 == -2)
                    {
                        Rating += 2;
                    }
                    else if (ConfigData.Cf6 == 2 | ConfigData.Cf6 == -3)
                    {
                        Rating += 1;
                    }
                }
                else if (_ConfigSetting.ToolConfig == -1)
                {
                    // Tool setting -1 favours more negative cf6: -5 or lower gives 5, -4 gives 4,
                    // -3 gives 3, -2 gives 2, -1 or 0 gives 1, and positive values give 0.
                    if (ConfigData.Cf6 < -4)
                    {
                        Rating += 5;
                    }
                    else if (ConfigData.Cf6 < -3)
                    {
                        Rating += 4;
                    }
                    else if (ConfigData.Cf6 < -2)
                    {
                        Rating += 3;
                    }
                    else if (ConfigData.Cf6 < -1)
                    {
                        Rating += 2;
                    }
                    else if (ConfigData.Cf6 <= 0)
                    {
                        Rating += 1;
                    }
                }
                else if (_ConfigSetting.ToolConfig == 1)
                {
                    // Tool setting 1 mirrors -1: 5 or higher gives 5, down to 0 or 1 giving 1, and
                    // negative values giving 0.
                    if (ConfigData.Cf6 > 4)
                    {
                        Rating += 5;
                    }
                    else if (ConfigData.Cf6 > 3)
                    {
                        Rating += 4;
                    }
                    else if (ConfigData.Cf6 > 2)
                    {
                        Rating += 3;
                    }
                    else if (ConfigData.Cf6 > 1)
                    {
                        Rating += 2;
                    }
                    else if (ConfigData.Cf6 >= 0)
                    {
                        Rating += 1;
                    }
                }
            }
        }
    }
}
