/*
 * Wraps the reads, writes and routine calls this calibration view makes against the CalibData
 * RAPID module in the motion task. One shared instance caches the calibration name and the
 * calibration set name, both taken from the two-row CalibrationList array. Later lookups build
 * data names from these, such as the set name plus "__Pts" or the calibration name plus "__Input".
 * The routine-calling methods share one pattern: write any inputs into fixed module variables,
 * call a RAPID routine only when the task is stopped, and retry once with user confirmation on
 * NotMoveCompleted or IllegalWhenMotorsOn. On success they then read the output variable.
 * Controller errors are caught and become a false return, or are dropped silently in ModifyPt.
 */
using System;
using System.Resources;
using System.Text;

using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.RapidDomain;
using ABB.Robotics.Controllers.FileSystemDomain;
using ABB.Robotics.Controllers.Discovery;
using ABB.Robotics.Tps.Resources;
using ABB.Robotics.Math;
namespace TpsView_Calibration
{
    /// <summary>
    /// The protected constructor and Instance keep one shared object, so its cached names are seen
    /// by every caller until Dispose clears them.
    /// </summary>
    class CalibrationHelper
    {
        /// <summary>
        /// Supplies the warning text that each routine-calling method shows when it skips the call
        /// because the motion task is not stopped.
        /// </summary>
        TpsResourceManager _tpsRM = new TpsResourceManager();
        /// <summary>
        /// Every RAPID variable and array read or written in this class, CalibrationList included,
        /// is looked up in this module.
        /// </summary>
        const string sCalibrationModuleName = "CalibData";

        /// <summary>
        /// Substring that IsCircleCenter looks for in a point's UI name.
        /// </summary>
        const string sCCPtName = "_CC";
        /// <summary>
        /// Same name as the routine below: GoToMethod copies the chosen position into this
        /// variable, then calls the routine of that name.
        /// </summary>
        const string sCADGoToName = "GoTo_pos";

        const string sCalibToToRoutine = "GoTo_pos";
        /// <summary>
        /// Inputs and output of CircleCenterFr3Pts: CalcCircleCenter(Pos) writes the three points
        /// and reads the centre back.
        /// </summary>
        const string sCirclePtName_1 = "Calib_circle_1";
        const string sCirclePtName_2 = "Calib_circle_2";
        const string sCirclePtName_3 = "Calib_circle_3";
        const string sCircleCenterName = "Calib_circle_center";
        const string sCircleCenterRoutineName = "CircleCenterFr3Pts";

        /// <summary>
        /// CalcPtErr copies the measured position here and the CAD position into Calib_cpos, runs
        /// CalcPtErr, then reads Calib_ptErr.
        /// </summary>
        const string sErrPosName = "Calib_pos";

        const string sErrCPosName = "Calib_cpos";
        const string sPtErrRoutineName = "CalcPtErr";
        const string sErrName = "Calib_ptErr";

        /// <summary>
        /// Suffixes appended to a name to find its arrays: __Pts and __CADPts follow the set name,
        /// while __Input and __Result follow the calibration name.
        /// </summary>
        const string sPtsName = "__Pts";
        const string sCADPtsName = "__CADPts";
        const string sInputName = "__Input";
        const string sResult = "__Result";

        /// <summary>
        /// Empty means not yet loaded. The CalibrationName getter fills both fields from
        /// CalibrationList on first use, and Destroy resets them.
        /// </summary>
        string _calibSetName = string.Empty;
        string _calibrationName = string.Empty;

        static CalibrationHelper instance;
        protected CalibrationHelper()
        {
        }
        public static CalibrationHelper Instance()
        {
            if (instance == null)
            {
                instance = new CalibrationHelper();
            }
            return instance;
        }
        public string CalibrationModuleName
        {
            get
            {
                return sCalibrationModuleName;
            }
        }
        /// <summary>
        /// Returns true when sCCPtName occurs anywhere in the name, so "P1_CC2" matches as well as
        /// "P1_CC". A null name throws.
        /// </summary>
        public static bool IsCircleCenter(string ptUIName)
        {
            if (ptUIName.IndexOf(sCCPtName) == -1)
            {
                return false;
            }
            return true;
        }
        public string CalibSetName
        {
            get
            {
                if (_calibSetName != string.Empty)
                {
                    return _calibSetName;
                }
                // Read only for its side effect, because the CalibrationName getter loads
                // _calibSetName together with the calibration name. If a calibration name is
                // already cached but the set name is empty, the getter returns early and the set
                // name stays empty.
                string calibrationName = CalibrationName;  // get _calibSetName
                return _calibSetName;
            }
        }
        public string CalibrationName
        {
            get
            {
                // Once a name is cached, including one assigned through the setter, the controller
                // is not read again until Destroy.
                if (_calibrationName != string.Empty)
                {
                    return _calibrationName;
                }
                
                Task currentTask = SDKWrapper.MotionTask;
                string[] path = new string[2];
                path[0] = sCalibrationModuleName;
                path[1] = "CalibrationList";
                // CalibrationList is a two-row array with one pair per column: row 1 holds set
                // names and row 2 holds calibration names.
                RapidData CalibrationList = currentTask.GetRapidData(path);
                if (CalibrationList.IsArray)
                {
                    ArrayData arrayData = (ArrayData)CalibrationList.Value;
                    // Requires a two-dimensional array with at least one column. Otherwise both
                    // names stay empty and an empty string is returned.
                    if (arrayData.Rank == 2 && arrayData.GetLength(1) > 0 && arrayData.Length > 0)
                    {
                        // RAPID indices start at 1, so [2,1] is the calibration name and [1,1] the
                        // set name of the first column.
                        int[] setIndex = new int[2];
                        setIndex[0] = 2;
                        setIndex[1] = 1;
                        _calibrationName = (string)((ABB.Robotics.Controllers.RapidDomain.String)CalibrationList.ReadItem(setIndex));
                        int[] nameIndex = new int[2];
                        nameIndex[0] = 1;
                        nameIndex[1] = 1;
                        _calibSetName = (string)((ABB.Robotics.Controllers.RapidDomain.String)CalibrationList.ReadItem(nameIndex));
                    }
                }
                return _calibrationName;
            }
            set
            {
                // The name is stored even when no column matches it. In that case the set name is
                // not updated and keeps its previous value.
                _calibrationName = value;
                Task currentTask = SDKWrapper.MotionTask;
                string[] path = new string[2];
                path[0] = sCalibrationModuleName;
                path[1] = "CalibrationList";
                RapidData CalibrationList = currentTask.GetRapidData(path);
                if (CalibrationList.IsArray)
                {
                    ArrayData arrayData = (ArrayData)CalibrationList.Value;
                    if (arrayData.Rank == 2 && arrayData.GetLength(1) > 0 && arrayData.Length > 0)
                    {
                        // Scans every column, so if the name appears more than once, the last
                        // matching column supplies the set name.
                        for (int Index = 1; Index <= arrayData.GetLength(1); Index++)
                        {
                            string tmpName = (string)((ABB.Robotics.Controllers.RapidDomain.String)arrayData[2, Index]);
                            if (_calibrationName.Equals(tmpName))
                            {
                                _calibSetName = (string)((ABB.Robotics.Controllers.RapidDomain.String)arrayData[1, Index]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the named position into GoTo_pos and calls the GoTo_pos routine. Returns false
        /// when the call gives an unhandled start result or anything throws.
        /// </summary>
        public bool GoToMethod(string posName)
        {
            bool returnVal=true;
            try
            {
                Task currentTask = SDKWrapper.MotionTask;
                RapidData data = currentTask.GetRapidData(sCalibrationModuleName, posName);
                RapidData andProtoData = currentTask.GetRapidData(sCalibrationModuleName, sCADGoToName);
                // The routine reads GoTo_pos, so the target has to be written before the call.
                andProtoData.Value = data.Value;
                // Routines are only called on a stopped task. Otherwise a warning is shown and
                // true is still returned.
                if (currentTask.ExecutionState == ExecutionState.Stopped)
                {
                    StartResult sr = 0;
                    sr = currentTask.CallRoutine(sCalibToToRoutine);
                    switch (sr)
                    {
                        case StartResult.Ok:
                            break;
                        // These two start results get one retry, in which the controller asks the
                        // user to confirm. True is returned whatever the retry gives.
                        case StartResult.NotMoveCompleted:
                        case StartResult.IllegalWhenMotorsOn:
                            {
                                sr = currentTask.CallRoutine(sCalibToToRoutine, RegainMode.UserConfirm);

                            }
                            break;
                        // Any other start result counts as failure.
                        default:
                            returnVal = false;
                            break;
                    }
                }
                else
                {
                    GRM.ShowWarningMsg(null, _tpsRM.GetString("VIEWPROD_TXT_NONEPP"));
                }
                return returnVal;
            }
            catch (Exception e)
            {
                returnVal = false;
                return returnVal;
            }
        }
        /// <summary>
        /// Copies the measured and CAD points into the fixed Calib_pos and Calib_cpos slots, runs
        /// CalcPtErr, and then reads Calib_ptErr. dPtErr is only written when the routine call
        /// or its retry returns Ok.
        /// </summary>
        public bool CalcPtErr(string posName, string cposName, ref double dPtErr)
        {
            bool returnVal = true;
            try
            {
                // Both positions are copied before the stopped check, so Calib_pos and Calib_cpos
                // change even when the routine is not called.
                Task currentTask = SDKWrapper.MotionTask;
                RapidData data = currentTask.GetRapidData(sCalibrationModuleName, posName);
                RapidData ptErrData = currentTask.GetRapidData(sCalibrationModuleName, sErrPosName);
                ptErrData.Value = data.Value;

                RapidData cData = currentTask.GetRapidData(sCalibrationModuleName, cposName);
                RapidData pt_cData = currentTask.GetRapidData(sCalibrationModuleName, sErrCPosName);
                pt_cData.Value = cData.Value;
                
                if (currentTask.ExecutionState == ExecutionState.Stopped)
                {
                    StartResult sr = 0;
                    sr = currentTask.CallRoutine(sPtErrRoutineName);
                    switch (sr)
                    {
                        // After the retry, Calib_ptErr is read only on Ok. A failed retry breaks
                        // out with false and leaves dPtErr as passed in.
                        case StartResult.NotMoveCompleted:
                        case StartResult.IllegalWhenMotorsOn:
                            {
                                sr = currentTask.CallRoutine(sPtErrRoutineName, RegainMode.UserConfirm);
                                if (sr != StartResult.Ok)
                                {
                                    returnVal = false;
                                    break;
                                }
                                Num num = (Num)(currentTask.GetRapidData(sCalibrationModuleName, sErrName).Value);
                                dPtErr = (double)num;
                            }
                            break;
                        case StartResult.Ok:
                            {
                                Num num = (Num)(currentTask.GetRapidData(sCalibrationModuleName, sErrName).Value);
                                dPtErr = (double)num;
                            }
                            break;
                        default:
                            returnVal = false;
                            break;
                    }
                }
                else
                {
                    // When the task is not stopped, the warning is shown, true is returned and
                    // dPtErr keeps its incoming value.
                    GRM.ShowWarningMsg(null, _tpsRM.GetString("VIEWPROD_TXT_NONEPP"));
                }
                return returnVal;
            }
            catch (Exception e)
            {
                returnVal = false;
                return returnVal;
            }
        }
        /// <summary>
        /// Runs the RAPID routine named by the cached calibration name, with the same stopped check
        /// and single confirmed retry as GoToMethod.
        /// </summary>
        public bool CalcNewWobj()
        {
            bool returnVal = true;
            try
            {
                Task currentTask = SDKWrapper.MotionTask;
                if( currentTask.ExecutionState == ExecutionState.Stopped )
                {
                    StartResult sr = 0;
                    // Uses the field, not the property, so CalibrationName must have been read or
                    // assigned before this call.
                    sr = currentTask.CallRoutine(_calibrationName);
                    switch (sr)
                    {
                        case StartResult.Ok:
                            break;
                        case StartResult.NotMoveCompleted:
                        case StartResult.IllegalWhenMotorsOn:
                            {
                                // As in GoToMethod, the retry's result does not change the return
                                // value.
                                sr = currentTask.CallRoutine(_calibrationName, RegainMode.UserConfirm);
                                
                            }
                            break;
                        default:
                            returnVal = false;
                            break;
                    }
                }
                else
                {
                    GRM.ShowWarningMsg(null, _tpsRM.GetString("VIEWPROD_TXT_NONEPP"));
                }
                return returnVal;
            }
            catch (Exception e)
            {
                returnVal = false;
                return returnVal;
            }
        }
        /// <summary>
        /// The three points are written whether or not the task is stopped. pcc is only written
        /// when the routine call or its retry returns Ok.
        /// </summary>
        public bool CalcCircleCenter(Pos p1, Pos p2, Pos p3, ref Pos pcc)
        {
            bool returnVal = true;
            try
            {
                Task currentTask = SDKWrapper.MotionTask;
                RapidData data = currentTask.GetRapidData(sCalibrationModuleName, sCirclePtName_1);
                data.Value = p1;
                RapidData data2 = currentTask.GetRapidData(sCalibrationModuleName, sCirclePtName_2);
                data2.Value = p2;
                RapidData data3 = currentTask.GetRapidData(sCalibrationModuleName, sCirclePtName_3);
                data3.Value = p3;
                if (currentTask.ExecutionState == ExecutionState.Stopped)
                {
                    StartResult sr = 0;
                    sr = currentTask.CallRoutine(sCircleCenterRoutineName);
                    switch (sr)
                    {
                        case StartResult.NotMoveCompleted:
                        case StartResult.IllegalWhenMotorsOn:
                            {
                                // Only an Ok retry reads Calib_circle_center into pcc; anything
                                // else returns false.
                                sr = currentTask.CallRoutine(sCircleCenterRoutineName, RegainMode.UserConfirm);
                                if (sr != StartResult.Ok)
                                {
                                    returnVal = false;
                                    break;
                                }
                                pcc = (Pos)(currentTask.GetRapidData(sCalibrationModuleName, sCircleCenterName).Value);

                            }
                            break;
                        case StartResult.Ok:
                            {
                                pcc = (Pos)(currentTask.GetRapidData(sCalibrationModuleName, sCircleCenterName).Value);
                            }
                            break;
                        default:
                            returnVal = false;
                            break;
                    }
                }
                else
                {
                    // Returns true here with pcc unchanged.
                    GRM.ShowWarningMsg(null, _tpsRM.GetString("VIEWPROD_TXT_NONEPP"));
                }
                return returnVal;
            }
            catch (Exception e)
            {
                returnVal = false;
                return returnVal;
            }
        }
        /// <summary>
        /// Computes the centre of the circle through three points in the XY plane with a
        /// closed-form determinant formula. The z of the result is the mean of the three z values.
        /// Returns false for a == 0 or on any exception, leaving the centre as passed in.
        /// </summary>
        public bool CalcCircleCenter(Vector3 pt1, Vector3 pt2, Vector3 pt3, ref Vector3 cirCenterPt)
        {
            bool retVal = false;
            try
            {
                // a is the determinant of the rows (x, y, 1) of the three points, which is twice
                // the signed area of their triangle. b and c weight each point's x²+y² by
                // coordinate differences of the other two points.
                double a = pt1.x * (pt2.y - pt3.y) - pt1.y * (pt2.x - pt3.x) + pt2.x * pt3.y - pt3.x * pt2.y;
                double b = (pt1.x * pt1.x + pt1.y * pt1.y) * (pt3.y - pt2.y) + (pt2.x * pt2.x + pt2.y * pt2.y) * (pt1.y - pt3.y) + (pt3.x * pt3.x + pt3.y * pt3.y) * (pt2.y - pt1.y);
                double c = (pt1.x * pt1.x + pt1.y * pt1.y) * (pt2.x - pt3.x) + (pt2.x * pt2.x + pt2.y * pt2.y) * (pt3.x - pt1.x) + (pt3.x * pt3.x + pt3.y * pt3.y) * (pt1.x - pt2.x);
                // With a == 0 there is no circle, and the method returns false with the centre
                // untouched. Example: (1,0),(0,1),(-1,0) give a=-2, b=0, c=0, so the centre is (0,0).
                if (a == 0) return retVal;
                // Worked example: (0,0), (2,0), (0,2) give a=4, b=-8 and c=-8, so x = 8/8 = 1 and
                // y = 1, which yields the centre (1,1).
                double x = -b / (2 * a);
                double y = -c / (2 * a);
                // The comparison with zero replaces a negative zero produced by the negation with
                // plain zero.
                cirCenterPt.x = (x == 0) ? 0 : x;
                cirCenterPt.y = (y == 0) ? 0 : y;
                // The formula ignores height, so z is the average; for example, z values of 10, 12
                // and 14 give 12.
                cirCenterPt.z = (pt1.z + pt2.z + pt3.z) / 3.0d;
                retVal = true;
            }
            catch
            {
            }
            return retVal;
        }
        /// <summary>
        /// Reads the four strings of the calibration's __Input array. An empty name falls back to
        /// the cached CalibrationName property.
        /// </summary>
        public bool ReadRapidInputDate(string CalibrationName, ref string sNewWobj, ref string sMidWobj, ref string sOldWobj, ref string sPicFulName)
        {
            bool returnVal = true;
            string _CalibrationName = CalibrationName;
            if (_CalibrationName == string.Empty)
            {
                _CalibrationName = this.CalibrationName;
            }
            try
            {
                Task currentTask = SDKWrapper.MotionTask;
                RapidData rapidInputData = currentTask.GetRapidData(CalibrationModuleName, _CalibrationName + sInputName);
                if (rapidInputData.IsArray)
                {
                    ArrayData arrayData = (ArrayData)rapidInputData.Value;
                    // Only an array of exactly four items is read. Otherwise the outputs keep
                    // their incoming values and the method still returns true.
                    if (arrayData.Length == 4)
                    {
                        int[] index = new int[1];
                        index[0] = 1;
                        // The array order is sOldWobj, sMidWobj, sNewWobj, then sPicFulName, which
                        // differs from the parameter order.
                        sOldWobj = ((ABB.Robotics.Controllers.RapidDomain.String)rapidInputData.ReadItem(index));
                        int[] index2 = new int[1];
                        index2[0] = 2;
                        sMidWobj = ((ABB.Robotics.Controllers.RapidDomain.String)rapidInputData.ReadItem(index2));
                        int[] index3 = new int[1];
                        index3[0] = 3;
                        sNewWobj = ((ABB.Robotics.Controllers.RapidDomain.String)rapidInputData.ReadItem(index3));
                        int[] index4 = new int[1];
                        index4[0] = 4;
                        sPicFulName = ((ABB.Robotics.Controllers.RapidDomain.String)rapidInputData.ReadItem(index4));
                    }
                }
                return returnVal;
            }
            catch (Exception e)
            {
                returnVal = false;
                return returnVal;
            }
        }
        /// <summary>
        /// The result array holds max error, mean error and date as strings. Numbers are parsed
        /// with the invariant culture. Any parse failure makes
        /// the method return false.
        /// </summary>
        public bool ReadRapidResultDate(string CalibrationName, ref double dErrMax, ref double dErrMean, ref string sDate)
        {
            bool returnVal = true;
            string _CalibrationName = CalibrationName;
            if( _CalibrationName == string.Empty )
            {
                _CalibrationName = this.CalibrationName;
            }
            try
            {
                Task currentTask = SDKWrapper.MotionTask;
                // The result array is named after the calibration, not the set: the calibration
                // name plus __Result.
                RapidData rapidResultData = currentTask.GetRapidData(CalibrationModuleName, _CalibrationName + sResult);
                if (rapidResultData.IsArray)
                {
                    ArrayData arrayData = (ArrayData)rapidResultData.Value;
                    // With any length other than three, nothing is read and true is returned.
                    if (arrayData.Length == 3)
                    {
                        int[] maxIndex = new int[1];
                        maxIndex[0] = 1;
                        string maxString = ((ABB.Robotics.Controllers.RapidDomain.String)rapidResultData.ReadItem(maxIndex));
                        dErrMax = Double.Parse(maxString, System.Globalization.CultureInfo.InvariantCulture);
                        int[] meanIndex = new int[1];
                        meanIndex[0] = 2;
                        string meanString = ((ABB.Robotics.Controllers.RapidDomain.String)rapidResultData.ReadItem(meanIndex));
                        // If the mean fails to parse, dErrMax has already been written before
                        // false is returned.
                        dErrMean = Double.Parse(meanString, System.Globalization.CultureInfo.InvariantCulture);
                        int[] dateIndex = new int[1];
                        dateIndex[0] = 3;
                        sDate = ((ABB.Robotics.Controllers.RapidDomain.String)rapidResultData.ReadItem(dateIndex));
                    }
                }
                return returnVal;
            }
            catch (Exception e)
            {
                returnVal = false;
                return returnVal;
            }
        }
        /// <summary>
        /// Gathers what the view shows for the current calibration: target names from the set's
        /// __Pts array, CAD names from __CADPts, then the input and result arrays through the two
        /// read methods. sCalibName and sToolName are set before anything can fail.
        /// </summary>
        public bool ReadRapidDate(ref System.Collections.Generic.List<TargetData> targetList, ref string sCalibName, ref double dErrMax, ref double dErrMean, 
                                                    ref string sDate, ref string sNewWobj, ref string sMidWobj, ref string sOldWobj, ref string sPicFulName, ref string sToolName)
        {
            bool returnVal = true;
            // Reading CalibrationName also loads the cached set name, so CalibSetName below is
            // already filled when the list has an entry.
            sCalibName = CalibrationName;
            sToolName = SDKWrapper.GetCurrentToolName();
            RapidData ptData = null;
            try
            {
                // The list is cleared first, so after an exception it holds only the targets read
                // before it.
                targetList.Clear();
                Task currentTask = SDKWrapper.MotionTask;
                ptData = currentTask.GetRapidData(CalibrationModuleName, CalibSetName + sPtsName);
                if (ptData.IsArray)
                {
                    ArrayData arrayData = (ArrayData)ptData.Value;
                    int itemSize = arrayData.Length;
                    for (int i = 1; i <= itemSize; i++)
                    {
                        int[] index = new int[1];
                        index[0] = i;
                        string strTarget = ((ABB.Robotics.Controllers.RapidDomain.String)ptData.ReadItem(index));

                        TargetData targetData = new TargetData();
                        targetData.sTargetName = strTarget;
                        // The UI name drops the first CalibSetName.Length + 2 characters. For
                        // example, with a 4-character set name, a 9-character target keeps its
                        // last 3. Shorter names are used whole.
                        if ((CalibSetName.Length + 2) <= strTarget.Length)
                        {
                            targetData.sUIName = strTarget.Substring(CalibSetName.Length + 2);
                        }
                        else
                        {
                            targetData.sUIName = strTarget;
                        }
                        targetList.Add(targetData);
                    }
                }
                currentTask = SDKWrapper.MotionTask;
                ptData = currentTask.GetRapidData(CalibrationModuleName, CalibSetName + sCADPtsName);
                if (ptData.IsArray)
                {
                    ArrayData arrayData = (ArrayData)ptData.Value;
                    int itemSize = arrayData.Length;
                    // CAD names are attached by position, item i to list entry i-1, only when both
                    // arrays have the same length. Otherwise sCADTargetName is not set here.
                    if (itemSize == targetList.Count)
                    {
                        for (int i = 1; i <= itemSize; i++)
                        {
                            int[] index = new int[1];
                            index[0] = i;
                            string strTarget = ((ABB.Robotics.Controllers.RapidDomain.String)ptData.ReadItem(index));
                            targetList[i-1].sCADTargetName = strTarget;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                returnVal = false;
            }
            // The && chain skips the later reads once a step has failed, so an exception above
            // leaves the work object and result outputs untouched.
            returnVal = returnVal && ReadRapidInputDate(sCalibName, ref sNewWobj, ref sMidWobj, ref sOldWobj, ref sPicFulName);
            returnVal = returnVal && ReadRapidResultDate(sCalibName, ref dErrMax, ref dErrMean, ref sDate);
            return returnVal;
        }
        /// <summary>
        /// Formats the user frame of the named work object as a string. If the value is not
        /// WobjData, strWobj keeps its incoming value and true is returned.
        /// </summary>
        public bool ReadWobj(string wobjName, ref string strWobj)
        {
            bool returnVal = true;
            try
            {
                Task currentTask = SDKWrapper.MotionTask;
                RapidData data = currentTask.GetRapidData(CalibrationModuleName, wobjName );
                if (data.Value is WobjData)
                {
                    WobjData wobj = (WobjData)data.Value;
                    strWobj = wobj.Uframe.ToString();
                }
            }
            catch (Exception e)
            {
                returnVal = false;
            }
            return returnVal;
        }

        /// <summary>
        /// Clears both cached names so the next getter call reloads them from CalibrationList.
        /// </summary>
        private void Destroy()
        {
            _calibrationName = string.Empty;
            _calibSetName = string.Empty;
        }
        public static void Dispose()
        {
            // Instance() creates an object if none exists, so Dispose also works before first use.
            // The next Instance call then starts with empty caches.
            CalibrationHelper.Instance().Destroy();
            instance = null;
        }

        /// <summary>
        /// Stores the robot's current position, read through GetRobTarget relative to wobj0, into
        /// the named module variable. Errors are ignored, so the caller gets no sign of a failed
        /// write.
        /// </summary>
        public void ModifyPt(string sPtName)
        {
            try
            {
                RobTarget rt = SDKWrapper.MotionTask.GetRobTarget(string.Empty, "wobj0");
                Task currentTask = SDKWrapper.MotionTask;
                RapidData data = currentTask.GetRapidData(CalibrationModuleName, sPtName);
                data.Value = rt;
            }
            catch (Exception e)
            {
            }
        }
        /// <summary>
        /// Same write with a target supplied by the caller; exceptions are dropped here as well.
        /// </summary>
        public void ModifyPt(string sPtName, RobTarget rt)
        {
            try
            {
                Task currentTask = SDKWrapper.MotionTask;
                RapidData data = currentTask.GetRapidData(CalibrationModuleName, sPtName);
                data.Value = rt;
            }
            catch (Exception e)
            {
            }
        }
    }
}
