using System;
using System.Collections.Generic;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.Math;
using System.Globalization;
using System.Windows.Forms;
using ProcessPac.ObjectLogic;
using ProcessPac.ppSupport;
using ProcessPac.GenericData;


namespace ProcessPac.CreateForms
{
    class CuttingHelper
    {
        /// <summary>
        /// Shared by every caller in the process; the first GetNewFeatureId() call returns 1 and
        /// nothing ever resets it.
        /// </summary>
        private static int featureId = 0;
        /// <summary>
        /// Method to get new Feature Id.
        /// This method only increments the stored feature ids by 1.
        /// </summary>
        /// <returns></returns>
        public static int GetNewFeatureId()
        {
            // This counter does not look at the task, so it can hand out an id that cutting
            // instructions already use. Use GetNewFeatureId(RsTask) when the id must be unique.
            featureId++;
            return featureId;
        }
        /// <summary>
        /// Method to by check for new Feature Id.
        /// This method checks existing features, including genericdata definition for feature Id, and returns a unique feature id that doesn't exist in instructions in task.
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        public static int GetNewFeatureId(RsTask task)
        {
            // Starting at 1 means a task with no cutting instructions gets 2.
            int newFeatureId = 1;
            List<int> fIdList = new List<int>();
            foreach (RsPathProcedure pp in task.PathProcedures)
            {
                foreach (RsInstruction inst in pp.Instructions)
                {
                    // Only move instructions whose name contains "cut" (in any case) and that have
                    // a FeatureId argument take part.
                    if (inst is RsMoveInstruction && inst.Name.ToLower().Contains("cut") && inst.InstructionArguments.Contains("FeatureId"))
                    {
                        int currIdVal = 0;
                        RsInstructionArgument is_arg = inst.InstructionArguments["FeatureId"];
                        if (!CuttingHelper.GetFeatureIdNumericalValue(task, is_arg.Value, out currIdVal))
                        {
                            // An id that cannot be resolved counts as one above the running
                            // maximum. That way the result still moves past it.
                            currIdVal = newFeatureId + 1;
                        }
                        if (!fIdList.Contains(currIdVal))
                        {
                            fIdList.Add(currIdVal);
                        }
                        if (newFeatureId < currIdVal)
                        {
                            newFeatureId = currIdVal;
                        }
                    }
                }
            }
            // The result is one above the highest id found. For example, ids 3 and 7 give 8. Gaps
            // between used ids are never reused here.
            newFeatureId = newFeatureId + 1;
            return newFeatureId;
        }
        /// <summary>
        /// This method tries to find shape number, which is Feature Id for the rapid cutting instruction.
        /// This method checks the shpno generic data definition if the string passed featureIdStr is not an actual number.
        /// </summary>
        /// <param name="task"></param>
        /// <param name="featureIdStrVal"></param>
        /// <param name="featureIdNumVal"></param>
        /// <returns></returns>
        public static bool GetFeatureIdNumericalValue(RsTask task, string featureIdStrVal, out int featureIdNumVal)
        {
            bool retVal = false;
            featureIdNumVal = 0;
            try
            {
                // Convert.ToInt16 only accepts values from -32768 to 32767. A larger number or a
                // non-numeric text throws, and the value is then looked up by name. A null string
                // converts to 0 and counts as success.
                featureIdNumVal = Convert.ToInt16(featureIdStrVal);
                retVal = true;
            }
            catch (Exception ex)
            {
                MainClass.OutputLog("Exception occured: ", ex.Message);
            }
            if (!retVal)
            {
                LgTask lgTask = new LgTask(task);
                // When the value is not a literal number, it is treated as the name of a shpno
                // data declaration, and that declaration's initial value is parsed instead.
                RsGenericDataDeclaration genData = lgTask.FindGenericDataByTypeAndName("shpno", featureIdStrVal);
                if (genData != null)
                {
                    try
                    {
                        featureIdNumVal = Convert.ToInt16(genData.InitialExpression);
                        retVal = true;
                    }
                    catch (Exception ex)
                    {
                        MainClass.OutputLog("Exception occured: ", ex.Message);
                    }
                }
            }
            // On false, featureIdNumVal is 0.
            return retVal;
        }
        /// <summary>
        /// This method checks the existing Feature Ids in the PP file and adjust the Feature Id parameter so that it doesn't overlap with the existing ones.
        /// </summary>
        /// <param name="task">Current Task</param>
        /// <param name="minVal">Minimum value of the validation range</param>
        /// <param name="maxVal">Maximum value of the validation range</param>
        /// <param name="featureId">Set this value, and get the adjusted feature Id in the same variable</param>
        /// <returns></returns>
        public static bool AdjustFeatureId(RsTask task, int minVal, int maxVal, ref int featureId)
        {
            // An empty range (min above max) can never hold an id, so featureId is left unchanged.
            if (minVal > maxVal)
            {
                return false;
            }
            // An id that is already inside the range is left unchanged and false is returned.
            // False therefore does not always mean failure.
            if (featureId >= minVal && featureId <= maxVal)
            {
                return false;
            }
            List<int> fIdList = new List<int>();
            foreach (RsPathProcedure pp in task.PathProcedures)
            {
                foreach (RsInstruction inst in pp.Instructions)
                {
                    if (inst is RsMoveInstruction && inst.Name.ToLower().Contains("cut") && inst.InstructionArguments.Contains("FeatureId"))
                    {
                        RsInstructionArgument is_arg = inst.InstructionArguments["FeatureId"];
                        int currIdVal = 0;
                        if (CuttingHelper.GetFeatureIdNumericalValue(task, is_arg.Value, out currIdVal))
                        {
                            if (!fIdList.Contains(currIdVal))
                            {
                                fIdList.Add(currIdVal);
                            }
                        }
                    }
                }
            }
            // The steps below depend on sorted, distinct ids. minInd is the first used id at or
            // above minVal. maxInd is the last used id at or below maxVal.
            fIdList.Sort();
            int minInd = -1;
            int maxInd = -1;
            int currInd = 0;
            foreach (int fId in fIdList)
            {
                if (minInd < 0 && fId >= minVal)
                {
                    minInd = currInd;
                }
                if (maxInd < 0 && fId > maxVal)
                {
                    maxInd = currInd - 1;
                    break;
                }
                currInd++;
            }
            // If no used id reaches minVal, the whole range is free and minVal is chosen.
            if (minInd < 0)
            {
                featureId = minVal;
                return true;
            }
            if (minInd >= 0)
            {
                if (maxInd < 0)
                {
                    maxInd = fIdList.Count - 1;
                }
                // The used ids fill the range when their count (maxInd - minInd + 1) reaches its
                // size (maxVal - minVal + 1). For example, range 1..3 with ids 1, 2, 3 gives 2 >=
                // 2.
                if ((maxInd - minInd) >= (maxVal-minVal))
                {
                    return false;
                }
                // Candidates are tried in this order: minVal if it is free, then one above the
                // highest used id in the range, then the first inner gap. For example, range
                // 10..20 with ids 10, 11, 13 gives 14. With ids 10, 11, 13, 20 it gives 12.
                if (fIdList[minInd] > minVal)
                {
                    featureId = minVal;
                    return true;
                }
                if (fIdList[maxInd] < maxVal)
                {
                    featureId = fIdList[maxInd] + 1;
                    return true;
                }

                int prevVal = fIdList[minInd];
                for (int ii = minInd+1; ii <= maxInd; ii++)
                {
                    if ((fIdList[ii] - prevVal) > 1)
                    {
                        featureId = prevVal + 1;
                        return true;
                    }
                    prevVal = fIdList[ii];
                }
            }
            return false;
        }
        /// <summary>
        /// This method checks and creates a list of unique Feature Ids used in the task.
        /// </summary>
        /// <param name="task">Current task</param>
        /// <param name="RemoveDuplicatedId">Pass true to remove duplicated Feature Ids</param>
        /// <returns></returns>
        public static List<int> GetUsedFeatureIdList(RsTask task, bool RemoveDuplicatedId)
        {
            List<int> fIdList = new List<int>();
            foreach (RsPathProcedure pp in task.PathProcedures)
            {
                foreach (RsInstruction inst in pp.Instructions)
                {
                    if (inst is RsMoveInstruction && inst.Name.ToLower().Contains("cut") && inst.InstructionArguments.Contains("FeatureId"))
                    {
                        RsInstructionArgument is_arg = inst.InstructionArguments["FeatureId"];
                        int currIdVal;
                        if (CuttingHelper.GetFeatureIdNumericalValue(task, is_arg.Value, out currIdVal))
                        {
                            // Pass false to keep one entry per instruction, in instruction order,
                            // so repeated ids can be counted.
                            if (RemoveDuplicatedId)
                            {
                                if (!fIdList.Contains(currIdVal))
                                {
                                    fIdList.Add(currIdVal);
                                }
                            }
                            else
                            {
                                fIdList.Add(currIdVal);
                            }
                        }
                    }
                }
            }
            return fIdList;
        }
        /// <summary>
        /// Get a default prefix attached to a generic data name.
        /// e.g. "dia_xx" for GenericData name for Diameter instruction argument.
        /// </summary>
        /// <param name="DataType">Rapid data type</param>
        /// <param name="ParamName">Instruction argument name</param>
        /// <param name="Prefix">Resultant prefix</param>
        /// <returns>true if prefix is found</returns>
        public static bool GetDefaultPrefixForDataName(string DataType, string ParamName, out string Prefix)
        {
            Prefix = String.Empty;

            // Special cases
            if (String.Compare(ParamName, "RefVectX") == 0)
            {
                Prefix = "refvX_";
            }
            else if (String.Compare(ParamName, "RefVectZ") == 0)
            {
                Prefix = "refvZ_";
            }
            else if (String.Compare(ParamName, "Diameter") == 0)
            {
                Prefix = "dia_";
            }
            else if (String.Compare(ParamName, "Radius") == 0)
            {
                Prefix = "rad_";
            }
            else if (String.Compare(ParamName, "X") == 0)
            {
                Prefix = "rectX_";
            }
            else if (String.Compare(ParamName, "Y") == 0)
            {
                Prefix = "rectY_";
            }

            // The fixed argument-name prefixes take precedence over the catalog prefix for the
            // data type.
            if (Prefix != String.Empty)
            {
                return true;
            }

            // Read default prefix from catalog file.
            Prefix = AppSettings.DefaultRapidData.GenericRapidDatas.GetGenericDataDefaultDataName(DataType);

            // False tells the caller that no prefix is known. CreateRapidGenDataDesc then uses the
            // data type plus "_".
            return (string.IsNullOrEmpty(Prefix) ? false : true);
        }
         /// <summary>
        /// Create new generic data object description for rapid data with data name set as per naming convention.
        /// </summary>
        /// <param name="Task">Task</param>
        /// <param name="DataType">Rapid data type</param>
        /// <param name="ParamName">Argument name</param>
        /// <param name="IndexNum">Integer value to add at the end of the data name.</param>
        /// <returns></returns>
        public static PpGenericDataDescription CreateRapidGenDataDesc(RsTask Task, string DataType, string ParamName, int IndexNum)
        {
            string prefix;
            LgTask lgTask = new LgTask(Task);
            if (!GetDefaultPrefixForDataName(DataType, ParamName, out prefix))
            {
                prefix = DataType + "_";
            }

            // For example, Diameter with index 3 gives "dia_3". GetValidRapidName may still change
            // it, so callers must read DataName back rather than rebuild the name.
            prefix = prefix + IndexNum.ToString();

            // Copy Generic Data of the respective type from the catalog file.
            PpGenericDataDescription genData = AppSettings.DefaultRapidData.GenericRapidDatas.CopyFirstGenericDataByDataType(DataType);
            genData.DataName = lgTask.GetValidRapidName(prefix);

            return genData; // Return Data description object to calling function.
        }

        /// <summary>
        /// Create generic data object for the instruction argument and associate the data object with the argument, with expression and data name parameters set as per naming convention.
        /// </summary>
        /// <param name="Task">Task</param>
        /// <param name="InstArg">Instruction argument object</param>
        /// <param name="IndexNum">Integer value to add at the end of the data name.</param>
        /// <param name="DataType">Rapid data type</param>
        /// <param name="Expression">Default initial value expression for the generic data</param>
        /// <param name="ForceUseExp">Do not use expression from the catalog file use this as default initial value expression for the generic data</param>
        /// <returns>true if operation is successful.</returns>
        public static bool CreateDataVariableForArgument(RsTask Task, RsInstructionArgument InstArg, int IndexNum, string DataType, string Expression, bool ForceUseExp)
        {
            CreateGenericData cd = new CreateGenericData(Task);

            // The argument name picks the prefix, so RefVectX data is named refvX_<n> whatever its
            // data type.
            PpGenericDataDescription genData = CreateRapidGenDataDesc(Task, DataType, InstArg.Name, IndexNum);

            // Set expression
            if (ForceUseExp)
            {
                genData.Expression = Expression;
            }
            else
            {
                if (String.IsNullOrEmpty(genData.Expression))
                {
                    genData.Expression = Expression;
                }
            }

            // Set storagetype to variable.
            genData.RapidStorageType = (int)RapidStorageType.Variable;
            // Create data variable
            cd.CreateNew(genData, true);

            // The argument's value becomes the data name, so the instruction refers to the new
            // variable by name. The name must be assigned after it has been made valid.
            InstArg.Value = genData.DataName;
            return true;
        }

        /// <summary>
        /// Check if start cutting reference vector is valid and point outwards (we do not have to check end cut reference vector (the input ends in z) because of the validation already done for start cut) 
        /// If RefVectX is empty check only if ToPoint is not ZeroVector
        /// </summary>
        /// <param name="lgTask"></param>
        /// <param name="argRefVector"></param>
        /// <param name="valVec"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public static bool ValidateRefVector(LgTask lgTask, PpInstructionArgumentData argRefVector, out Vector3 valVec, out string errMsg)
        {
            errMsg = string.Empty;
            valVec = Vector3.ZeroVector;
            VectorValueError err = VectorValueError.Valid;

            //Throw Error if we can't find RefVect data
            if (argRefVector != null && argRefVector.Enabled && lgTask != null)
            {
                // A disabled or missing argument, or a null lgTask, skips every check and returns
                // true with valVec at zero.
                try
                {
                    valVec = CuttingHelper.GetVectorValueFromArgData(lgTask, argRefVector, ref err);

                    if ((valVec == Vector3.ZeroVector && err.Equals(VectorValueError.Invalid_name__of_reference_vector)) || err.Equals(VectorValueError.Wrong_data_type_of_reference_vector) || err.Equals(VectorValueError.Null_Arguments_Passed))
                    {
                        errMsg = argRefVector.ParameterName + ResManager.GetString("MSG_ZeroVector");
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    // The full exception text follows the parameter name in the message shown to
                    // the user.
                    errMsg = argRefVector.ParameterName + ex.ToString();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Check angle between RefVect on x and TCP direction. Should be between 20 and 160 degrees. Ignore if RefVectX is not active, and no data has been input. Use TCP Z if RefVectZ is not active.
        /// </summary>
        /// <param name="lgTask"></param>
        /// <param name="InstructionArgumentDatas"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public static bool ValidateAngleBetweenRefVectorXZ(LgTask lgTask, PpInstructionArgumentData[] InstructionArgumentDatas, out string errMsg)
        {
            errMsg = string.Empty;
            PpInstructionArgumentData refVectXArg = GetInstructionArgDataByArgName(InstructionArgumentDatas, "RefVectX");
            PpInstructionArgumentData refVectZArg = GetInstructionArgDataByArgName(InstructionArgumentDatas, "RefVectZ");
            Vector3 refVect = Vector3.ZeroVector;
            Vector3 tcpVect = Vector3.ZeroVector;
            VectorValueError err = VectorValueError.Valid;

            // When RefVectX is missing or disabled, no angle check is made and the result is true.
            if (refVectXArg != null && refVectXArg.Enabled)
            {
                try
                {
                    refVect = CuttingHelper.GetVectorValueFromArgData(lgTask, refVectXArg, ref err);

                    if (err.Equals(VectorValueError.Invalid_name__of_reference_vector) || err.Equals(VectorValueError.Wrong_data_type_of_reference_vector) || err.Equals(VectorValueError.Null_Arguments_Passed))
                    {
                        errMsg = refVectXArg.ParameterName + ResManager.GetString("MSG_ZeroVector");
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    errMsg = refVectXArg.ParameterName + ex.ToString();
                    return false;
                }

                if (refVectZArg != null && refVectZArg.Enabled)
                {
                    try
                    {
                        err = VectorValueError.Valid;

                        tcpVect = GetVectorValueFromArgData(lgTask, refVectZArg, ref err);

                        if (err.Equals(VectorValueError.Invalid_name__of_reference_vector) || err.Equals(VectorValueError.Wrong_data_type_of_reference_vector) || err.Equals(VectorValueError.Null_Arguments_Passed))
                        {
                            errMsg = refVectXArg.ParameterName + ResManager.GetString("MSG_ZeroVector");
                            return false;
                        }
                    }
                    catch (Exception ex)
                    {
                        errMsg = refVectZArg.ParameterName + ex.ToString();
                        return false;
                    }
                }
                else // Use TCP Z if RefVectZ is not used
                {
                    // Without RefVectZ, the reference is the negated TCP Z axis of ToPoint,
                    // expressed in the work object frame.
                    tcpVect = CuttingHelper.GetTCPVectorInWObjFrame(lgTask, InstructionArgumentDatas, Axis.Z, true);
                }

                // Limits are in degrees.
                double rangeMin = 20.0;
                double rangeMax = 160.0;

                // Calculate the active angle between RefVect and TCP direction
                double lenProduct = Math.Sqrt(refVect.Dot(refVect) * tcpVect.Dot(tcpVect));
                double angle = Math.Acos(lenProduct > 0 ? Math.Min(1.0, Math.Abs(refVect.Dot(tcpVect)) / lenProduct) : 0);
                angle = Globals.RadToDeg(angle);

                if (angle < rangeMin || angle > rangeMax)
                {
                    // The message depends on whether the compared direction came from RefVectZ or
                    // from the TCP.
                    if (refVectZArg == null || !refVectZArg.Enabled)
                    {
                        errMsg = ResManager.GetString("MSG_RANGE_RefVectX_2") + "[" + rangeMin.ToString() + ", " + rangeMax.ToString() + "]";
                    }
                    else
                    {
                        errMsg = ResManager.GetString("MSG_RANGE_RefVectX_1") + "[" + rangeMin.ToString() + ", " + rangeMax.ToString() + "]";
                    }
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Get instructionArgument instance by instructionArgumentName
        /// </summary>
        /// <param name="InstructionArgumentDatas"></param>
        /// <param name="argName"></param>
        /// <returns></returns>
        public static PpInstructionArgumentData GetInstructionArgDataByArgName(PpInstructionArgumentData[] InstructionArgumentDatas, string argName)
        {
            // The first argument with a matching ParameterName wins. The comparison is
            // case-sensitive, and null means no match.
            for (int i = 0; i < InstructionArgumentDatas.Length; i++)
            {
                if (InstructionArgumentDatas[i].ParameterName.CompareTo(argName) == 0)
                {
                    return InstructionArgumentDatas[i];
                }
            }
            return null;
        }

        public enum VectorValueError
        {
            Wrong_data_type_of_reference_vector,
            Invalid_name__of_reference_vector,
            Null_Arguments_Passed,
            Valid
        }
        /// <summary>
        /// Use LgTask and argData info to find corresponding GenericData in Task then get Initial value of the GenericData. Return the Vector if successful, return the zero vector if unsuccessful (e.g. non-pos type argData or the task doesn't have the correct GenericData instance).
        /// </summary>
        /// <param name="lgTask"></param>
        /// <param name="argData"></param>
        /// <returns></returns>
        public static Vector3 GetVectorValueFromArgData(LgTask lgTask, PpInstructionArgumentData argData, ref VectorValueError code)
        {
            Vector3 valVec = Vector3.ZeroVector;
            if (lgTask != null && argData != null)
            {
                // Only arguments whose base type is pos can hold a reference vector. Any other
                // type yields the zero vector.
                if (argData.BaseDataType != "pos")
                {
                    code = VectorValueError.Wrong_data_type_of_reference_vector;
                    return valVec;
                }
                else
                {
                    // The argument value is used as a data name, looked up together with the
                    // argument's data type.
                    RsGenericDataDeclaration gData = lgTask.FindGenericDataByTypeAndName(argData.DataType, argData.Value);
                    if (gData != null)
                    {
                        valVec = CuttingHelper.ConvertStringToVector(gData.InitialExpression);
                        code = VectorValueError.Valid;
                        return valVec;
                    }
                    else
                    {
                        code = VectorValueError.Invalid_name__of_reference_vector;
                        return valVec;
                    }
                }
            }
            code = VectorValueError.Null_Arguments_Passed;
            return valVec;
        }

        /// <summary>
        /// Find the Generic data in task
        /// </summary>
        /// <param name="lgTask"></param>
        /// <param name="argData"></param>
        /// <param name="strVec"></param>
        public static void SetVectorValueToArgData(LgTask lgTask, PpInstructionArgumentData argData, string strVec)
        {
            if (argData == null)
            {
                return;
            }
            // Arguments that are not pos are ignored without any message.
            if (argData.BaseDataType != "pos")
            {
                return;
            }
            RsGenericDataDeclaration gData = lgTask.FindGenericDataByTypeAndName(argData.DataType, argData.Value);
            if (gData != null)
            {
                gData.InitialExpression = strVec;
            }
        }

        /// <summary>
        /// Convert string input to Vector3
        /// </summary>
        /// <param name="strVec"></param>
        /// <returns></returns>
        public static Vector3 ConvertStringToVector(string strVec)
        {
            Vector3 valVec = Vector3.ZeroVector;

            // Null, empty or blank text gives the zero vector.
            if (string.IsNullOrWhiteSpace(strVec))
            {
                return valVec;
            }

            try
            {
                // Only the outer brackets are trimmed. For example, "[1,0.5,0]" gives (1, 0.5, 0).
                // Fewer than three parts, or any part that does not parse, gives the zero vector.
                // Parts after the third are ignored.
                string[] vecList = strVec.Trim('[', ']').Split(',');//"[1,1,1]"
                valVec = new Vector3(Convert.ToDouble(vecList[0], CultureInfo.InvariantCulture), Convert.ToDouble(vecList[1], CultureInfo.InvariantCulture), Convert.ToDouble(vecList[2], CultureInfo.InvariantCulture));
            }
            catch
            {
                valVec = Vector3.ZeroVector;
            }

            return valVec;
        }

        /// <summary>
        /// Convert Vector3 to string
        /// </summary>
        /// <param name="vec"></param>
        /// <returns></returns>
        public static string ConvertVectorToString(Vector3 vec)
        {
            // Invariant culture keeps the decimal point as "." so that ConvertStringToVector can
            // read the text back on any system locale.
            return "[" + vec.x.ToString(CultureInfo.InvariantCulture) + "," + vec.y.ToString(CultureInfo.InvariantCulture) + "," + vec.z.ToString(CultureInfo.InvariantCulture) + "]";
        }

        /// <summary>
        /// Use Instruction Arguments to find ToPoint and WObj. Dervie Vector from the Global Matrix in WObj frame (Global matrix is read-only)
        /// Use Axis X, Y or Z to get x, y or z vector
        /// </summary>
        /// <param name="lgTask"></param>
        /// <param name="InstructionArgumentDatas"></param>
        /// <param name="vecType"></param>
        /// <returns></returns>
        public static Vector3 GetTCPVectorInWObjFrame(LgTask lgTask, PpInstructionArgumentData[] InstructionArgumentDatas, Axis vecType, bool negativeFlag)
        {
            Vector3 valVec = Vector3.ZeroVector;
            PpInstructionArgumentData argToPoint = GetInstructionArgDataByArgName(InstructionArgumentDatas, "ToPoint");
            PpInstructionArgumentData argWObj = GetInstructionArgDataByArgName(InstructionArgumentDatas, "WObj");

            // A missing ToPoint or WObj argument, or an unresolved target or work object, gives
            // the zero vector.
            if (argToPoint == null || argWObj == null)
            {
                return valVec;
            }

            RsRobTarget toPoint = lgTask.FindRsRobTargetByName(argToPoint.Value);
            RsWorkObject wObj = lgTask.FindWorkObject(argWObj.Value);

            if (toPoint == null || wObj == null)
            {
                return valVec;
            }

            // Pairs the robtarget with its work object so that the global matrix reflects the
            // target's placement in the station.
            RsTarget target = new RsTarget(wObj, toPoint);

            switch (vecType)
            {
                case Axis.X:
                    valVec = new Vector3(target.Transform.GlobalMatrix.x);
                    break;
                case Axis.Y:
                    valVec = new Vector3(target.Transform.GlobalMatrix.y);
                    break;
                case Axis.Z:
                    valVec = new Vector3(target.Transform.GlobalMatrix.z);
                    break;
                default:
                    return valVec;
            }

            // The negation happens before the frame change, which flips the direction of the axis
            // in the result.
            if (negativeFlag)
            {
                valVec = -valVec;
            }
            // The world axis is expressed in the work object frame, made from the user frame
            // multiplied by the object frame in that order.
            valVec = valVec.TransformVector(Matrix4.Identity, wObj.UserFrame.Matrix.Multiply(wObj.ObjectFrame.Matrix));
            
            return valVec;
        }
    }
}
