/*
 * Keeps one shared calibration record whose fields CalibrationHelper fills, and tells the
 * observers attached through Subject when they change. LoadCalib fills the target list and every
 * text and error field. UpdateCalib refreshes only the error maximum, mean and date, and it reads
 * them by the calibration name that LoadCalib set. GoToPt and both ModifyPt overloads turn a
 * displayed point name into its target name through targetList and pass that on to the helper.
 * Dispose clears the state and drops the instance, so the next Instance call builds a new one.
 */
using ABB.Robotics.Controllers.RapidDomain;
using System;
using System.Collections.Generic;

namespace TpsView_Calibration
{
    class CalibrationData : Subject//表格中存储数据
    {
        /// <summary>
        /// Protected so that outside code gets the shared object from Instance rather than
        /// constructing its own.
        /// </summary>
        protected CalibrationData() { }
        static CalibrationData instance;
        /// <summary>
        /// Creates the object on the first call, or after Dispose has set instance to null, and
        /// returns that same object on later calls.
        /// </summary>
        public static CalibrationData Instance()
        {
            if (instance == null)
            {
                instance = new CalibrationData();
            }
            return instance;
        }

        public string CalibName { get { return _sCalibName; } }
        public string PicFulName { get { return _sPicFulName; } }
        public string ToolName { get { return _sToolName; } }
        public string OldWobj { get { return _sOldWobj; } }
        public string MidWobj { get { return _sMidWobj; } }
        public string NewWobj { get { return _sNewWobj; } }
        public double ErrMax { get { return _dErrMax; } }
        public double ErrMean { get { return _dErrMean; } }
        public string Date { get { return _sDate; } }
        /// <summary>
        /// Returns the stored list itself, not a copy, so callers and this object share one list.
        /// </summary>
        public List<double> ErrList { get { return _dErrList; } }

        double _dErrMax = 0;
        double _dErrMean = 0;
        string _sCalibName = string.Empty;
        string _sPicFulName = string.Empty;
        string _sToolName = string.Empty;
        string _sOldWobj = string.Empty;
        string _sMidWobj = string.Empty;
        string _sNewWobj = string.Empty;
        string _sDate = string.Empty;
        List<double> _dErrList = new List<double>();//kpnote:Err is an data

        /// <summary>
        /// Each entry links a name shown in the UI (sUIName) to the target name passed to
        /// CalibrationHelper. The lookups below stop at the first match, so if UI names repeat,
        /// only the first entry is used.
        /// </summary>
        public List<TargetData> targetList = new List<TargetData>();//kpnote:target is name list
        public void UpdateCalib()
        {
            // The fields are passed by ref so the helper writes the new error figures and date
            // straight into them before observers are told.
            CalibrationHelper.Instance().ReadRapidResultDate(_sCalibName, ref _dErrMax, ref _dErrMean, ref _sDate);
            Notify();

        }
        
        public void LoadCalib()
        {
            // Fills targetList and the text fields through ref arguments. Notify runs only after
            // the helper returns, so an exception from the helper skips it.
            CalibrationHelper.Instance().ReadRapidDate(ref targetList, ref _sCalibName, ref _dErrMax, ref _dErrMean, ref _sDate, ref _sNewWobj, ref _sMidWobj, ref _sOldWobj, ref _sPicFulName, ref _sToolName);
            Notify();
        }

        /// <summary>
        /// A UI name that is not in targetList does nothing. A null sPtUIName throws as soon as the
        /// list has an entry, because Equals is called on it.
        /// </summary>
        public void GoToPt(string sPtUIName)
        {
            foreach (TargetData target in targetList)
            {
                if (sPtUIName.Equals(target.sUIName))
                {
                    CalibrationHelper.Instance().GoToMethod(target.sTargetName);
                    break;
                }
            }
        }
        public void ModifyPt(string sPtUIName)
        {
            foreach (TargetData target in targetList)
            {
                if (sPtUIName.Equals(target.sUIName))
                {
                    CalibrationHelper.Instance().ModifyPt(target.sTargetName);
                    break;
                }
            }
        }

        /// <summary>
        /// Puts the fields back to their starting values and empties both lists. Only Dispose calls
        /// it.
        /// </summary>
        private void Destroy()
        {
            _dErrList.Clear();
            _dErrMax = 0;
            _dErrMean = 0;
            _sCalibName = string.Empty;
            _sDate = string.Empty;
            _sNewWobj = string.Empty;
            _sOldWobj = string.Empty;
            _sPicFulName = string.Empty;
            _sToolName = string.Empty;
            targetList.Clear();
        }

        public static void Dispose()
        {
            instance.Destroy();
            instance = null;//instance是一个类的实例
        }

        /// <summary>
        /// Same lookup as the one-argument ModifyPt, but the given RobTarget is also passed to the
        /// helper together with the target name.
        /// </summary>
        public void ModifyPt(string sPtUIName, RobTarget rt)
        {
            foreach (TargetData target in targetList)
            {
                if (sPtUIName.Equals(target.sUIName))
                {
                    CalibrationHelper.Instance().ModifyPt(target.sTargetName, rt);
                    break;
                }
            }
        }


    }

    /// <summary>
    /// Plain record of the names for one calibration point, matched on sUIName by the lookups in
    /// CalibrationData.
    /// </summary>
    public class TargetData
    {
        public string sUIName;
        public string sTargetName;
        public string sCADTargetName;
    }
}
