using static TpsView_SelbeVia.SDKWrapper;
using System;
using System.Collections.Generic;
using ABB.Robotics.Controllers.RapidDomain;

namespace TpsView_SelbeVia
{
    /// <summary>
    /// This class is the subject for all the observers who interest what happened when the calibration
    /// data updated 
    /// </summary>
    class CalibrationData : Subject
    {
        // the only one instance
        static CalibrationData instance;
        #region private member
        private double _dErrMax = 0;
        private double _dErrMean = 0;
        private string _sCalibName = string.Empty;
        private string _sPicFulName = string.Empty;
        private string _sToolName = string.Empty;
        private string _sOldWobj = string.Empty;
        private string _sNewWobj = string.Empty;
        private string _sMidWobj = string.Empty;
        private string _sDate = string.Empty;
        private List<double> _dErrList = new List<double>();
        #endregion

        #region public member
        /// <summary>
        /// calibration targets
        /// </summary>
        public List<TpsView_Calibration.TargetData> targetList = new List<TpsView_Calibration.TargetData>();
        #endregion

        /// <summary>
        /// constructor
        /// </summary>
        protected CalibrationData()
        {

        }

        /// <summary>
        /// CalibrationData class interface
        /// </summary>
        /// <returns>the only one instance</returns>
        static public CalibrationData Instance()
        {
            // first time create this instance
            if (instance == null)
            {
                // call constructor
                instance = new CalibrationData();
                // Holds whatever object was created first; later calls return the same instance.
                return instance;
            }
            // return the only one instance defined in this class 
            return instance;
        }

        #region the get methods of member
        /// <summary>
        /// Get current calibration name
        /// </summary>
        public string CalibName
        {
            get
            {
                return _sCalibName;
            }
        }

        /// <summary>
        /// Get the std result picture fullname, that will be showed
        /// </summary>
        public string PicFulName
        {
            get
            {
                return _sPicFulName;
            }
        }

        /// <summary>
        /// Get current calibration tool name
        /// </summary>
        public string ToolName
        {
            get
            {
                return _sToolName;
            }
        }

        /// <summary>
        /// Get current calibration wobj name
        /// </summary>
        public string OldWobj
        {
            get
            {
                return _sOldWobj;
            }
        }

        /// <summary>
        /// Get current calibration wobj name
        /// </summary>
        public string NewWobj
        {
            get
            {
                return _sNewWobj;
            }
        }

        /// <summary>
        /// Get current calibration error MAXIMUM
        /// </summary>
        public double ErrMax
        {
            get
            {
                return _dErrMax;
            }
        }

        /// <summary>
        /// Get current calibration error MEAN
        /// </summary>
        public double ErrMean
        {
            get
            {
                return _dErrMean;
            }
        }

        /// <summary>
        /// Get current calibration date.Format is like "Mon Sep 11 15:59:13 2006"
        /// </summary>
        public string Date
        {
            get
            {
                return _sDate;
            }
        }

        /// <summary>
        /// Get current calibration error list
        /// </summary>
        public List<double> ErrList
        {
            get
            {
                return _dErrList;
            }
        }
        #endregion

        /// <summary>
        /// Called by SelbeViaSetupPage, read the new calibration result data
        /// </summary>
        public void UpdateCalib()
        {
            // The name must come from an earlier LoadCalib, otherwise it is still empty.
            CalibrationHelper.Instance().ReadRapidResultDate(_sCalibName, ref _dErrMax, ref _dErrMean, ref _sDate);
            Notify();
        }

        /// <summary>
        /// Called by SelbeViaSetupPage, load all the calibration data
        /// </summary>
        public void LoadCalib()
        {
            CalibrationHelper.Instance().ReadRapidDate
                (ref targetList, ref _sCalibName, ref _dErrMax, ref _dErrMean, ref _sDate, ref _sNewWobj, ref _sMidWobj, ref _sOldWobj, ref _sPicFulName, ref _sToolName);
            Notify();
        }

        /// <summary>
        /// Called by DataEditControl, move the tip arm to target point
        /// </summary>
        /// <param name="sPtUIName">point name shown in HMI</param>
        public void GoToPt(string sPtUIName)
        {
            // Only the first target whose UI name matches exactly is used; an unknown name does
            // nothing.
            foreach (TpsView_Calibration.TargetData item in targetList)
            {
                if (sPtUIName.Equals(item.sUIName))
                {
                    CalibrationHelper.Instance().GoToMethod(item.sTargetName);
                    break;
                }
            }

        }

        /// <summary>
        /// Called by DataEditControl, modify target data which get from this point arm position
        /// </summary>
        /// <param name="sPtUIName">point name which shown in HMI</param>
        public void ModifyPt(string sPtUIName)
        {
            // Maps the UI name to the controller target name; an unknown name changes nothing.
            foreach (TpsView_Calibration.TargetData item in targetList)
            {
                if (sPtUIName.Equals(item.sUIName))
                {
                    // in SelbeViaCalibHelper, this name will formatted
                    CalibrationHelper.Instance().ModifyPt(item.sTargetName);
                    break;
                }
            }
        }

        /// <summary>
        /// Called by DataEditControl, modify target point data which get from user's keyboard input value
        /// </summary>
        /// <param name="sPtUIName"></param>
        public void ModifyPt(string sPtUIName, RobTarget rt)
        {
            // Same lookup as above, but writes the given position instead of reading the arm
            // position.
            foreach (TpsView_Calibration.TargetData item in targetList)
            {
                if (sPtUIName.Equals(item.sUIName))
                {
                    // in SelbeViaCalibHelper, this name will formatted
                    CalibrationHelper.Instance().ModifyPt(item.sTargetName, rt);
                    break;
                }
            }
        }

    }// end class



    /// <summary>
    /// Links one point's display name to its calibration and CAD target names.
    /// </summary>
    public class TargetData
    {
        /// <summary>
        /// ui name
        /// </summary>
        public string sUIName;
        /// <summary>
        /// calib target name 
        /// </summary>
        public string sTargetName;
        /// <summary>
        /// cad target name
        /// </summary>
        public string sCADTargetName;
    }

}
