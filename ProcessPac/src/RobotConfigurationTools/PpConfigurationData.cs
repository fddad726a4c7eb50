using System;
using System.Linq;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;


namespace ProcessPac.RobotConfigurationTools
{
    /// <summary>
    /// Process Pac robot configuraton container class
    /// </summary>
    class PpConfigurationData : IComparable
    {
        /// <summary>
        /// The wrapped configuration; ConfigNumber and the text output both read its Cf1, Cf4, Cf6
        /// and Cfx fields.
        /// </summary>
        private ConfigurationData ConfigurationData;
        private int _SolutionIndex;
        /// <summary>
        /// Reference configuration that every candidate is measured against. The one-argument
        /// constructor sets it to a new ConfigurationData, so ranking then measures distance from
        /// that default.
        /// </summary>
        private ConfigurationData _ConfDataLastMotionInst;

        /// <summary>
        /// Starts as an empty array so GetJointValuesAsText can check Length without a null test.
        /// </summary>
        public double[] jointValues = new double[0];
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ConfigurationData"></param>
        public PpConfigurationData(ConfigurationData ConfigurationData)
        {
            this.ConfigurationData = ConfigurationData;

            //Save the joint values
            jointValues = this.ConfigurationData.GetJointValues();

            //Reset the solution index
            _SolutionIndex = 0;

            //Reset the configuration data
            _ConfDataLastMotionInst = new ConfigurationData();

        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ConfigurationData"></param>
        public PpConfigurationData(ConfigurationData ConfigurationData, int SolutionIndex, ConfigurationData ConfDataLastMotionInst)
        {
            this.ConfigurationData = ConfigurationData;
            
            //Save the joint values
            jointValues = this.ConfigurationData.GetJointValues();
            
            //Save the solution index
            _SolutionIndex = SolutionIndex;
            // Stored as given; ConfigNumber reads it, so a null here makes CompareTo throw.
            _ConfDataLastMotionInst = ConfDataLastMotionInst;

        }

        /// <summary>
        /// Compare this config data with the supplied config data. This call assume that both has the same target position
        /// Returns a negative number if this config data is lower than the supplied config data
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(Object obj)
        {
            // Any other type, null included, falls through to the ArgumentException.
            if (obj is PpConfigurationData)
            {
                //Get this object config data
                PpConfigurationData PpConfigurationDataObj = (PpConfigurationData)obj;
                int PpConfigurationDataObjConfigNumber = ConfigNumber(PpConfigurationDataObj.ConfigurationData);
                // Ascending order puts the configuration nearest the last motion instruction first
                // when a list of these is sorted.
                return (ConfigNumber(ConfigurationData).CompareTo(PpConfigurationDataObjConfigNumber));

            }
            throw new ArgumentException("object is not a PpConfigurationData");
        }


        /// <summary>
        /// Calculate a number that is a relative measure for the current config
        /// Lower config is closer to last motion instruction config == "simplest config" and so get a lower number
        /// Cfx change have a magnitude of 10000
        /// Cf1 change have a magnitude of 1000
        /// Cf4 change have a magnitude of 100
        /// Cf6 change have a magnitude of 10
        /// </summary>
        /// <param name="ConfigurationData"></param>
        /// <returns></returns>
        private int ConfigNumber(ConfigurationData ConfigurationData)
        {
            // Each field's absolute change is weighted so that a change in a higher field usually
            // outranks the lower ones. Example: a Cfx change of 1 with Cf6 changed by 2 gives
            // 10000 + 20 = 10020. A Cf1 change of 1 gives only 1000. Weights do not fully separate
            // the fields: a change of 10 or more in one field reaches the next weight up.
            return ((System.Math.Abs(ConfigurationData.Cfx - _ConfDataLastMotionInst.Cfx)*10000) +
                (System.Math.Abs(ConfigurationData.Cf1 - _ConfDataLastMotionInst.Cf1)*1000) +
                (System.Math.Abs(ConfigurationData.Cf4 - _ConfDataLastMotionInst.Cf4)*100) +
                (System.Math.Abs(ConfigurationData.Cf6 - _ConfDataLastMotionInst.Cf6)*10));
        }


        
        /// <summary>
        /// Return the solution index
        /// </summary>
        public int SolutionIndex
        {
            get { return _SolutionIndex; }
        }


        /// <summary>
        /// Return the Configuration data as a string ready to be printed on the ConfigurationData Representation string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return (GetConfigurationAsText() + GetJointValuesAsText());
        }


        /// <summary>
        /// Return the Configuration data as a string
        /// </summary>
        /// <returns></returns>
        private string GetConfigurationAsText()
        {
            // The order here is Cf1, Cf4, Cf6, Cfx, which differs from the weighting order in
            // ConfigNumber.
            return ("[ " + ConfigurationData.Cf1.ToString() + ", " + ConfigurationData.Cf4.ToString() + ", " + ConfigurationData.Cf6.ToString() + ", " + ConfigurationData.Cfx.ToString() + " ]");
        }



        /// <summary>
        /// Return the joint values if they exist
        /// </summary>
        /// <returns></returns>
        private string GetJointValuesAsText()
        {
            string str = string.Empty;
            
            // With no joint values only the bracketed configuration is printed.
            if ((jointValues.Length != 0))
            {
                str = "     ( ";
                
                //Iterate all robot axis
                for (int index = 0; (index < jointValues.Length); index++)
                {
                    //Convert from SI to Deg
                    double jointValueInDeg = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(jointValues[index]);

                    // The first value gets no leading separator, so the list reads "( a, b, c )".
                    if ((index == 0))
                    {
                        str = (str + jointValueInDeg.ToString("0"));
                    }
                    else
                    {
                        str = (str + (", " + jointValueInDeg.ToString("0")));
                    }
                    
                }

                str += " )";
            }
            return str;
        }

    }
}
