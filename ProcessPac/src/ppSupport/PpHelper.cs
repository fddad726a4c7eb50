using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac.CreateForms;
using ProcessPac.InstTemplates;
using ProcessPac.ObjectLogic;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace ProcessPac.ppSupport
{
    class PpHelper
    {

        public static string RapidNumValue(string Value, string DefaultValue, bool CheckDuringEnter)
        {
            if ((Value == "-") && CheckDuringEnter)
	                return Value;
            if ((Value == "+") && CheckDuringEnter)
                return Value;

            string RetValue;
            try
            {
                if (CheckDuringEnter)
                {
                    if ((Value.EndsWith(".")) || (Value.EndsWith(",")))
                    {
                        RetValue = Value;
                    }
                    else
                    {
                        RetValue = System.Decimal.Parse(Value.Replace(',', '.'), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                    }
                }
                else
                {
                    RetValue = System.Decimal.Parse(Value.Replace(',', '.'), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("OUTPUT_InvalidNumEntry"), ex.Message);
                RetValue = DefaultValue;
            }
            return RetValue;
        }

        public static double ConvertToDouble(string Value, double DefaultValue)
        {
            try
            {
                return Double.Parse(Value, CultureInfo.InvariantCulture);
            }
            catch
            {
                return DefaultValue;
            }
        }

        public static bool ConvertToBoolean(string Value, bool DefaultValue)
        {
            try
            {
                return Boolean.Parse(Value);
            }
            catch
            {
                return DefaultValue;
            }
        }

        public static int ConvertToInt(string Value, int DefaultValue)
        {
            try
            {
                return Int32.Parse(Value, CultureInfo.InvariantCulture);
            }
            catch
            {
                return DefaultValue;
            }
        }

        public static float ConvertToFloat(string Value, float DefaultValue)
        {
            try
            {
                return float.Parse(Value, CultureInfo.InvariantCulture);
            }
            catch
            {
                return DefaultValue;
            }
        }

        public static bool IsRapidNumValue(string Value)
        {
            try
            {
                Decimal.Parse(Value, CultureInfo.InvariantCulture);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static string RapidStringValue(string Value)
        {
            return RapidStringValue(Value, false);
        }

        public static string RapidStringValue(string Value, bool IfEmptyReturnQuotes)
        {
            string RetValue = Value;
            bool EvenNumberOfQuotes = false;
            // kolla hur många Quotes (") det finns i Value
            // Inget att göra om fler än ett quote finns i sting och quotes är jämt fördelat
            if ((GetNumberOfQuotes(RetValue, out EvenNumberOfQuotes) > 0) && EvenNumberOfQuotes)
                return RetValue;

            if (true == IsFunctionUsed(RetValue))
                return RetValue;

            RetValue = string.Empty;
            string RemDoubleQuotes = RemoveDoubleQuotes(Value);
            
            if (RemDoubleQuotes.Length > 0)
            {
                char Quote = '"';
                if (RemDoubleQuotes.Length > 80)
                {
                    RetValue = Quote.ToString() + RemDoubleQuotes.Remove(79) + Quote.ToString();
                }
                else
                {
                    RetValue = Quote.ToString() + RemDoubleQuotes + Quote.ToString();
                }
            }
            else if (IfEmptyReturnQuotes)
            {
                StringBuilder Empty = new StringBuilder();
                Empty.Append('"', 2);
                RetValue = Empty.ToString();
            }

            return RetValue;
        }

        // kolla hur många quotes en string innehåller, samt kolla Even/Odd antal  
        static int GetNumberOfQuotes(string InString, out bool EvenNumberOfQuotes)
        {
            char Quote = '"';
            int Numquote = 0;
            EvenNumberOfQuotes = true;
            for (int i = 0; i < InString.Length; i++)
            {
                if (InString[i] == Quote)
                {
                    Numquote++;
                    EvenNumberOfQuotes = !EvenNumberOfQuotes;
                }
            }
            return Numquote;
        }

		/// <summary>
		/// returns true if a open ( bracket has a matching closing ) on a later point in the string
		/// </summary>
        static bool IsFunctionUsed(string InString)
        {
            char OpenPar = '(';
            char ClosePar = ')';
            bool OpenParFound = false;
            bool ClosePARAfterOpenPar = false;
            for (int i = 0; i < InString.Length; i++)
            {
                if ((InString[i] == OpenPar) && !ClosePARAfterOpenPar)
                {
                    OpenParFound = true;
                    continue;
                }
                if ((InString[i] == ClosePar) && OpenParFound)
                {
                    ClosePARAfterOpenPar = true;
                }
            }

            if (OpenParFound && ClosePARAfterOpenPar)
                return true;

            return false;
        }

        public static string RemoveDoubleQuotes(string Value)
        {

            string NewValue = string.Empty;

            if (Value.Length > 0)
            {
                char Quote = '"';
                string TrimValue = Value.Trim();
                for (int i = 0; i < TrimValue.Length; i++)
                {
                    if (TrimValue[i] != Quote)
                        NewValue += TrimValue[i].ToString();
                }
            }
            return NewValue;
        }        


        public static string RemoveIndexNumber(string InString, out int IndexNumber)
        {

            IndexNumber = 0;
            string RetStr = string.Empty;
            string IndStr = string.Empty;
            bool IfDigis = true;
            if (InString.Length > 0)
            {
                string TrimIn = InString.Trim();
                for (int i = TrimIn.Length - 1; i >= 0; i--)
                {
                    char c = TrimIn[i];
                    if (Char.IsDigit(TrimIn[i]) && IfDigis)
                    {
                        IndStr += TrimIn[i].ToString();
                    }
                    else
                    {
                        IfDigis = false;
                        RetStr += TrimIn[i].ToString();
                    }
                }
            }

            if (IndStr.Length > 0)
            {
                // revert
                IndexNumber = Convert.ToInt32(pvReverseString(IndStr));
            }

            return pvReverseString(RetStr);
        }


        static string pvReverseString(string In)
        {
            string Out = string.Empty;
            if (In.Length > 0)
            {
                for (int i = In.Length - 1; i >= 0; i--)
                {
                    Out += In[i].ToString();
                }
            }
            return Out;
        }

        public static string TrimStringLengthKeepEnd(string InString, int MaxLength, bool RemoveFirstUnderscore = false)
        {
            string Out = InString;

            if (InString.Length > MaxLength)
            {
                Out = InString.Substring(InString.Length - MaxLength);
            }

            if (RemoveFirstUnderscore)
            {
                char underscore = '_';
                if (Out.Length > 0 && Out[0] == underscore)
                {
                    Out = Out.Remove(0, 1);
                }
            }

            return Out;
        }

        public static double ReadCellAsDouble(DataGridViewCell Cell, double DefaultValue)
        {
            try
            {
                return Double.Parse((string)Cell.Value);
            }
            catch
            {
                Cell.Value = DefaultValue;
                return DefaultValue;
            }
        }

        public static bool ConvertCellValueToDouble(DataGridViewCell Cell, out double Value)
        {
            try
            {
                double Num = Double.Parse((string)Cell.Value);
                Value = Num;
                return true;
            }
            catch
            {
                Value = 0;
            }
            return false;
        }

        public static Point AdjustedFormStartLocation(int Location_X, int Location_Y, int FormWidth, int FormHeight)
        {
            int Left = 0;
            int Right = 900;
            int Bottom = 900;     
           
            for (int i = 0; i < Screen.AllScreens.GetLength(0); i++)
            {
                Screen s = Screen.AllScreens[i];
                if (Location_X >= s.WorkingArea.Location.X)
                {
                    if (Location_X <= (s.WorkingArea.Location.X + s.WorkingArea.Size.Width))
                    {
                        Left = s.WorkingArea.Location.X;
                        Bottom = s.WorkingArea.Size.Height;
                        Right = Left + s.WorkingArea.Size.Width;
                        break;
                    }
                }
            }   
      
            if (Location_X + FormWidth > Right)
            {
                Location_X = Right - FormWidth - 50;
            }

            if (Location_X < (Left + 10))
            {
                Location_X = Left + 10;
            }

            if ((Location_Y + FormHeight) > Bottom)
            {
                Location_Y = Bottom - FormHeight - 50;
            }

            if (Location_Y < 10)
            {
                Location_Y = 10;
            }

            return new Point(Location_X, Location_Y);
        }

        public static Point AdjustedFormStartLocation(int Location_X, int Location_Y, int FormWidth, int FormHeight, bool SetToCenterOfScreen)
        {
            int Left = 0;
            int Right = 900;
            int Bottom = 900;

            for (int i = 0; i < Screen.AllScreens.GetLength(0); i++)
            {
                Screen s = Screen.AllScreens[i];
                if (Location_X >= s.WorkingArea.Location.X)
                {
                    if (Location_X <= (s.WorkingArea.Location.X + s.WorkingArea.Size.Width))
                    {
                        Left = s.WorkingArea.Location.X;
                        Bottom = s.WorkingArea.Size.Height;
                        Right = Left + s.WorkingArea.Size.Width;
                        break;
                    }
                }
            }

            Location_X = (Left + Right) / 2 - FormWidth / 2;
            Location_Y = (Bottom / 2 - FormHeight / 2);


            if (Location_X + FormWidth > Right)
            {
                Location_X = Right - FormWidth ;
            }

            if (Location_X < (Left + 10))
            {
                Location_X = Left + 10;
            }

            if ((Location_Y + FormHeight) > Bottom)
            {
                Location_Y = Bottom - FormHeight ;
            }

            if (Location_Y < 10)
            {
                Location_Y = 10;
            }

            return new Point(Location_X, Location_Y);
        }

        // metoden skriver objektet obj i filen med namnet FileName
        public static bool writeXmlFile(string FileName, Type type, object obj)
        {
            bool RetBool = true;
            TextWriter textWriter = null;

            try
	        {
                textWriter = new StreamWriter(FileName);
                XmlSerializer xmlSerializer = new XmlSerializer(type);
                xmlSerializer.Serialize(textWriter, obj);
                textWriter.Close();
	        }
	        catch 
	        {
                RetBool = false;
                if (textWriter != null)
                    textWriter.Close();
	        }

            if (textWriter != null)
                textWriter.Close();

            return RetBool;
        }

        // metoden laser in objektet obj från den XML-fil som har namnet FileName
        public static bool ReadXmlFile(string FileName, Type type, out object obj)
        {
            obj = null;
            TextReader textReader = null;
            try
	        {
                textReader = new StreamReader(FileName);
                XmlTextReader XmlReader = new XmlTextReader(textReader);
                XmlReader.XmlResolver = null;

                XmlSerializer serializer = new XmlSerializer(type);
                obj = serializer.Deserialize(XmlReader);
	        }
	        catch (Exception ex)
	        {
                if (obj != null)
                    obj = null;
                PPDebug.WriteToLog("SystemException with ReadXmlFile " + ex.Message,
                    DebugLevel.General);
	        }
            finally
            {
                if (textReader != null)
                    textReader.Close();
            }

            return (obj != null);
        }

        public static string GetTableConfName(bool is3D, double size, LgTask lgtask)
        {
            // locals
            string[] tableName = { "TableConf11", "TableConf21", "TableConf31", "TableConf41", "TableConf52" };
            string tableConfName = string.Empty;
            LsTableRules conf = lgtask.SavedCuttingTableRule;
            LsTableRule rule;
            if (conf == null)
            {
                return tableConfName;
            }
            for (int i = 0; i < conf.rules.Count; i++)
            {
                rule = conf.rules[i];
                if (((rule.type == RuleType.Special2D) || (rule.type == RuleType.Gen2D)) && !is3D)
                {
                    if (size > rule.min && size <= rule.max)
                    {
                        if (rule.index > 5)
                        {
                            break;
                        }
                        tableConfName = tableName[rule.index - 1];
                        break;
                    }
                    continue;
                }
                if (is3D)
                {
                    if ((size < 0.0) && (rule.type == RuleType.Gen3D))
                    {
                        if (rule.index > 5)
                        {
                            break;
                        }
                        tableConfName = tableName[rule.index - 1];
                        break;
                    }
                    if ((size < 30.0) && (rule.type == RuleType.Special3D))
                    {
                        if (rule.index > 5)
                        {
                            break;
                        }
                        tableConfName = tableName[rule.index - 1];
                        break;
                    }
                    if ((size > 30.0) && (rule.type == RuleType.Gen3D))
                    {
                        if (rule.index > 5)
                        {
                            break;
                        }
                        tableConfName = tableName[rule.index - 1];
                        break;
                    }
                }
            }
            if (tableConfName == string.Empty)
            {
                tableConfName = tableName[0];
            }
            return tableConfName;
        }

        public static bool GetPointDataFromFile(string fileName, out List<Vector3> listPoint, out List<Vector3> entryPointVectY, out List<int> listPtType)
        {
            listPoint = new List<Vector3>();
            entryPointVectY = new List<Vector3>();
            listPtType = new List<int>();

            if (!File.Exists(fileName))
            {
                return false;
            }

            StreamReader rdr = new StreamReader(fileName);
            string strText = rdr.ReadToEnd();
            rdr.Close();

            strText = strText.ToLower();
            string strDataStr = "";

            string line;
            foreach (char c in strText)
            {
                if (c == '\r' || c == '\n')
                    continue;
                strDataStr += c;
            }

            // Match entry point convect string
            Regex reErreryptVecty = new Regex(@"pos\s+entrypointvecty\b\s*\{[0-9]*\}\s*:=\s*\[(?<points>.*?\])\]", RegexOptions.Compiled);
            // Apply regx on string
            Match matEntryPointVectY = reErreryptVecty.Match(strDataStr);
            strText = matEntryPointVectY.Groups["points"].Value;

            line = "";
            foreach (char c in strText)
            {
                if (c == ' ')
                    continue;
                line += c;
            }

            // Match entry point vector string
            Regex reArray = new Regex(@"\[(?<x>-?[0-9]+[.[0-9]*]?),(?<y>-?[0-9]+[.[0-9]*]?),(?<z>-?[0-9]+[.[0-9]*]?)\]", RegexOptions.Compiled);
            // Apply regx on string
            for (Match mat = reArray.Match(line); mat.Success; mat = mat.NextMatch())
            {
                Vector3 point = new Vector3();
                point.x = Convert.ToDouble(mat.Groups["x"].Value, CultureInfo.InvariantCulture);
                point.y = Convert.ToDouble(mat.Groups["y"].Value, CultureInfo.InvariantCulture);
                point.z = Convert.ToDouble(mat.Groups["z"].Value, CultureInfo.InvariantCulture);
                entryPointVectY.Add(point);
            }

            Regex reEntryPoints = new Regex(@"pthpos\s+[a-z]+\b\s*\{[0-9]*\}\s*:=\s*\[(?<points>.*\])\]", RegexOptions.Compiled);
            // Apply regx on string
            Match matEntryPoint = reEntryPoints.Match(strDataStr);
            strText = matEntryPoint.Groups["points"].Value;

            strDataStr = "";

            foreach (char c in strText)
            {
                if (c == ' ')
                    continue;
                strDataStr += c;
            }

            Regex reArray1 = new Regex(@"\[\[(?<x>-?[0-9]+[.[0-9]*]?),(?<y>-?[0-9]+[.[0-9]*]?),(?<z>-?[0-9]+[.[0-9]*]?)],(?<type>[0-9]+)", RegexOptions.Compiled);
            // Apply regx on string
            for (Match mat = reArray1.Match(strDataStr); mat.Success; mat = mat.NextMatch())
            {
                listPoint.Add(new Vector3((Convert.ToDouble(mat.Groups["x"].Value, CultureInfo.InvariantCulture) / 1000.0), (Convert.ToDouble(mat.Groups["y"].Value, CultureInfo.InvariantCulture) / 1000.0), (Convert.ToDouble(mat.Groups["z"].Value, CultureInfo.InvariantCulture) / 1000.0)));
                
                listPtType.Add(Convert.ToInt32(mat.Groups["type"].Value));
            }

            return true;
        }

        public static bool GetMinumRadiusFromFile(string fileName, out double minRadius)
        {
            minRadius = Double.MaxValue;

            List<Vector3> listPoint;
            List<Vector3> listEntryPoint;
            List<int> listPtType;
            if (!GetPointDataFromFile(fileName, out listPoint, out listEntryPoint, out listPtType))
            {
                return false;
            }

            bool circleMove = false;
            int liPtTypeCount = listPtType.Count - 1;
            for (int i = 1; i < liPtTypeCount; i++)
            {
                if (listPtType[i] == 2 && listPtType[i + 1] == 2)
                {
                    double minR = -1;
                    Vector3 centre = new Vector3();
                    Vector3 normDir = new Vector3();
                    if (MathFunctions.ThreePointCircle(listPoint[i - 1], listPoint[i], listPoint[i + 1], ref minR, ref centre, ref normDir))
                    {
                        minRadius = Math.Min(minRadius, minR);
                        circleMove = true;
                    }
                    i++; // this loop makes a pair of circles i an i+1 so we skip to the point after the end of the circle
                }
            }
            return circleMove;
        }


        public static LgTarget GetCurrentTargetFromMoveInst(RsMoveInstruction inst)
        {
            LgTarget RetTarget = null;

            try
            {
                LgMoveInstruction lgInst = new LgMoveInstruction(inst);
                RetTarget = new LgTarget(lgInst.ToPoint);
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, InterfaceHelper.TextApplicationName, "SetServiceDataName: " + ex.Message);
            }
            return RetTarget;
        }

        public static bool GetGlobalReferenceVectorsFromMoveInst(RsMoveInstruction inst, out Vector3 refVecX, out Vector3 refVecZ)
        {
            bool RetVal = false;
            refVecX = Vector3.ZeroVector;
            refVecZ = Vector3.ZeroVector;
            if (!inst.InstructionArguments.Contains("RefVectX") ||
                !inst.InstructionArguments.Contains("RefVectZ"))
                return RetVal;

            LgTarget CurrentTarget = GetCurrentTargetFromMoveInst(inst);
            if (CurrentTarget == null)
                return RetVal;

            refVecX = new Vector3(CurrentTarget.Target.ReferenceFrame.GlobalMatrix.x);
            refVecZ = new Vector3(CurrentTarget.Target.ReferenceFrame.GlobalMatrix.z);

            RetVal = true;
            return RetVal;
        }

        public static bool GetGlobalCutFrameFromMoveInst(RsMoveInstruction inst, out Vector3 cutFrameX, out Vector3 cutFrameY)
        {
            cutFrameX = Vector3.ZeroVector;
            cutFrameY = Vector3.ZeroVector;

            Vector3 refVectX, refVectZ;
            if (!GetGlobalReferenceVectorsFromMoveInst(inst, out refVectX, out refVectZ))
                return false;

            cutFrameX = refVectX;
            cutFrameY = refVectZ.Cross(refVectX);
            cutFrameY.Normalize();

            return true;
        }

        public static string GetReferenceVectorStringInMoveInst(RsMoveInstruction inst, Axis axisType)
        {
            string RetStr = string.Empty;
            LgTarget CurrentTarget = GetCurrentTargetFromMoveInst(inst);
            if (CurrentTarget != null)
            {
                switch (axisType)
	            {
                    case Axis.x: RetStr = CurrentTarget.RefVectXAsPos; break;
                    case Axis.y: RetStr = CurrentTarget.RefVectYAsPos; break;
                    case Axis.z: RetStr = CurrentTarget.RefVectZAsPos; break;
	            }
            }
            return RetStr;
        }

        public static void UpdateTargetRefMatrixInMoveInstByRefVect(RsMoveInstruction inst, Vector3 refVect, Axis axisType)
        {
            bool tryFormForcedAxis = false;
            switch (axisType)
            {
                case Axis.x: tryFormForcedAxis = true; break;
                case Axis.z: break;
                default:
                    return;
            }

            LgTarget CurrentTarget = GetCurrentTargetFromMoveInst(inst);
            if (CurrentTarget == null)
                return;

            LgTargetMath ttMath = new LgTargetMath(CurrentTarget.Target);
            refVect.Normalize();

            Vector3 refVectInTargetFrame;
            Matrix4 tmpObjMatrix = CurrentTarget.Target.Transform.GlobalMatrix;
            tmpObjMatrix = tmpObjMatrix.Multiply(CurrentTarget.Target.RobTarget.Frame.Matrix.Inverse());
            refVectInTargetFrame = tmpObjMatrix.MultiplyVector(refVect);

            // Update Ref Frame
            if (tryFormForcedAxis)
            {
                Matrix4 matrix = ttMath.RefMatrix;
                Vector3 orgZAxis = matrix.GetAxisVector(Axis.z);
                // zet x axisen på refframet
                ttMath.RefMatrix_SetX(refVectInTargetFrame, false);
                // få zeta axeln att vara den originella. Om den inte är ändrad behöver den samma värde igen
                ttMath.RefMatrix_SetZ(orgZAxis, false);
            }
            else
			{
				// z axeln är forcerad i armkonfigurationerna, ändra den inte.  
				ttMath.RefMatrix_SetZ(refVectInTargetFrame, false);	
			}

            // Set new ref
            CurrentTarget.SetTargetMatrix(ttMath);
        }
        
        /// <summary>
        /// Update RefVectX and RefVectZ to correct values
        /// </summary>
        public static void UpdateReferencVectorsInMoveInst(RsTask task, RsMoveInstruction inst)
        {
            LgTask lgTask = new LgTask(task);
            LgMoveInstruction lgInst = new LgMoveInstruction(inst);
            PpInstructionArgumentData[] pPData = lgInst.GetPpInstructionArgumentDatas();
            // RefVects
            if (inst.InstructionArguments.Contains("RefVectX") && inst.InstructionArguments["RefVectX"].Enabled &&
                inst.InstructionArguments["RefVectX"].Value != "")
            {
                string RefVectXOnlyPos = GetReferenceVectorStringInMoveInst(inst, Axis.x);

                PpInstructionArgumentData PPData = CuttingHelper.GetInstructionArgDataByArgName(pPData, "RefVectX");
                CuttingHelper.SetVectorValueToArgData(lgTask, PPData, RefVectXOnlyPos);
            }

            if (inst.InstructionArguments.Contains("RefVectZ") && inst.InstructionArguments["RefVectZ"].Enabled &&
                inst.InstructionArguments["RefVectZ"].Value != "")
            {
                string RefVectZOnlyPos = GetReferenceVectorStringInMoveInst(inst, Axis.z);

                PpInstructionArgumentData PPData = CuttingHelper.GetInstructionArgDataByArgName(pPData, "RefVectZ");
                CuttingHelper.SetVectorValueToArgData(lgTask, PPData, RefVectZOnlyPos);
            }

        }

        public static void OutputLog(string text, LogMessageSeverity Severity)
        {
            try
            {
                Logger.AddMessage(new LogMessage(text, Severity));
#if DEBUG
                if (Severity != LogMessageSeverity.Information)
                {
                    OutputLogDebug(text, Severity);
                }
#endif

            }
            catch (Exception e)
            {
                string loggerDebugMessage = e.Message;
                Logger.AddMessage(new LogMessage(text, Severity));
# if DEBUG
                OutputLogDebug("logger: " + loggerDebugMessage + " Message: " + text, Severity);
#endif
            }
        }

        public static void OutputLog(string text, string category, string detailedText, LogMessageSeverity severity)
        {

            try
            {
                Logger.AddMessage(new LogMessage(text, category, detailedText, severity));
#if DEBUG
                if (severity != LogMessageSeverity.Information)
                {
                    OutputLogDebug(text, severity);
                }
#endif
            }
            catch (Exception logException)
            {
                Logger.AddMessage(new LogMessage(logException.Message, category, logException.StackTrace, LogMessageSeverity.Warning));
#if DEBUG
                OutputLogDebug(logException.ToString(), LogMessageSeverity.Warning);
#endif
            }
        }

        public static void OutputLogDebug(Exception ex)
        {
            OutputLogDebug(ex.ToString(), LogMessageSeverity.Warning);
        }

        public static void OutputLogDebug(string text)
        {
            OutputLogDebug(text, LogMessageSeverity.Information);
        }

        public static void OutputLogDebug(string text, LogMessageSeverity Severity)
        {
        }

        public static void DrawSphere(Vector3 pointion, ref TemporaryGraphic tempGO)
        {
            tempGO = GraphicHelper.GetGraphicControl().TemporaryGraphics.DrawSphere(pointion,
                AppSettings.Global.TemporaryObjectSizes.SphereRadius,
                Color.FromArgb(150, Color.Yellow));
        }

        public static void DrawCircle(Matrix4 center, double radius, ref TemporaryGraphic tempGO)
        {
            tempGO = GraphicHelper.GetGraphicControl().TemporaryGraphics.DrawCircle(center,
                radius,
                2d,
                Color.FromArgb(150, Color.Yellow));
        }

        public static GraphicControl GetMainGraphicControl()
        {
            foreach (Window win in UIEnvironment.Windows)
            {
                if ((win.Control is GraphicControl) && ((win is DocumentWindow)))
                {
                    return (GraphicControl)win.Control;
                }
            }
            return null;
        }

        public static void ShowMainGraphicControl()
        {
            foreach (Window win in UIEnvironment.Windows)
            {
                if ((win.Control is GraphicControl) && ((win is DocumentWindow)))
                {
                    Window.ActiveWindow = win;
                    return;
                }
            }
        }

        public static void ShowInGraphicControl(GraphicControl graphicControl, GraphicComponent gc)
        {
            if (graphicControl == null)
            {
                return;
            }

            graphicControl.RootObject = gc;

            if (gc != null)
            {
                gc.Visible = true;
            }
        }

        public static void ShowInGraphicControl(GraphicControl graphicControl)
        {
            if (graphicControl == null)
            {
                return;
            }
            Station station = Project.ActiveProject as Station;

            graphicControl.RootObject = station;
            if (station != null)
            {
                foreach (ProjectObject item in station.GraphicComponents)
                {
                    graphicControl.SetObjectVisible(item, false);
                }

                foreach (ProjectObject item in station.ActiveTask.Targets)
                {
                    graphicControl.SetObjectVisible(item, false);
                }
            }
        }

        public static void RemoveGCFromStn(GraphicComponent gc)
        {
            if (gc == null)
                return;
            try
            {
                if (gc.ContainingProject != null)
                {
                    Station station = gc.Parent as Station;
                    if (station != null)
                    {
                        station.GraphicComponents.Remove(gc);
                    }
                }
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, InterfaceHelper.TextApplicationName, "SetServiceDataName: " + ex.Message);
            }
        }

        public static void AddGCIntoStn(GraphicComponent gc)
        {
            try
            {
                Station station = Project.ActiveProject as Station;

                if (station != null)
                {
                    if ((gc != null) && (gc.ContainingProject == null))
                    {
                        // manually removed from stn.
                        // Add back in
                        station.GraphicComponents.Add(gc);
                    }
                }
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, InterfaceHelper.TextApplicationName, "SetServiceDataName: " + ex.Message);
            }
        }

        public static GraphicComponent FindGCInStn(string strName)
        {
            Station station = Project.ActiveProject as Station;
            if (station != null)
            {
                return FindGCInStn(strName, station);
            }

            return null;
        }

        public static GraphicComponent FindGCInStn(string strName, Station station)
        {
            foreach (GraphicComponent gc in station.GraphicComponents)
            {
                // find part
                if ((gc is Part) && gc.Name.Equals(strName))
                {
                    return gc;
                }
            }
            return null;
        }

        public static void ExamineObjectBySize(GraphicControl graphicControl, GraphicComponent gc)
        {
            ExamineObjectBySize(graphicControl, GetBoundingBoxFromGC(gc) );
        }

        public static void ExamineObjectBySize(GraphicControl graphicControl, BoundingBox objectBoundingBox)
        {
            ExamineObjectBySize(graphicControl, objectBoundingBox, Matrix4.Identity);
        }

        public static void ExamineObjectBySize(GraphicControl graphicControl, BoundingBox objectBoundingBox, Matrix4 objectOrigin)
        {
            // move boundingbox
            BoundingBox movedBB = PpHelper.MoveBoundingBox(objectBoundingBox, objectOrigin);

            Vector3 centerOfBB = (movedBB.max + movedBB.min) / 2;
            Vector3 sizeBB = movedBB.max - movedBB.min;
            sizeBB = new Vector3(Math.Abs(sizeBB.x), Math.Abs(sizeBB.y), Math.Abs(sizeBB.z));

            ExamineObjectBySize(graphicControl, centerOfBB, sizeBB);
        }

        public static void ExamineObjectBySize(GraphicControl graphicControl, Vector3 center, Vector3 size)
        {
            if (graphicControl != null)
            {
                
                if (!size.AlmostEquals(new Vector3()))
                {
                    graphicControl.ExaminePoint(center, Math.Max(size.x, Math.Max(size.y, size.z)) / 2, .5f);
                }
            }
        }

        public static BoundingBox MoveBoundingBox(BoundingBox bb, Matrix4 offset)
        {
            Vector3 a = offset.MultiplyPoint(bb.max);
            Vector3 b = offset.MultiplyPoint(bb.min);
            double minX = a.x > b.x ? b.x : a.x;
            double minY = a.y > b.y ? b.y : a.y;
            double minZ = a.z > b.z ? b.z : a.z;
            double maxX = a.x < b.x ? b.x : a.x;
            double maxY = a.y < b.y ? b.y : a.y;
            double maxZ = a.z < b.z ? b.z : a.z;
            return new BoundingBox(new Vector3(minX, minY, minZ), new Vector3(maxX, maxY, maxZ));
        }

        public static BoundingBox GetBoundingBoxFromGC(GraphicComponent originalGC)
        {
            return GetBoundingBoxFromGC(originalGC, true);
        }

        public static BoundingBox GetBoundingBoxFromGC(GraphicComponent originalGC, bool globalReference)
        {
            Vector3 objMax = new Vector3();
            Vector3 objMin = new Vector3();
            try
            {
                if (originalGC != null)
                {
                    BoundingBox partBoundingBox = originalGC.GetBoundingBox(globalReference);
                    objMax = partBoundingBox.max;
                    objMin = partBoundingBox.min;
                }
            }
            catch (Exception ex)
            {
                if (originalGC != null)
                {
                    objMin = originalGC.Transform.Translation;
                    objMax = originalGC.Transform.Translation;
                }
                MainClass.OutputLog(LogMessageSeverity.Error, "", ex.ToString());
            }
            return new BoundingBox(objMin, objMax);
        }

        public static string GetSerializationString<T>(T obj) where T : class
        {
            string attStr = string.Empty;
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                StringBuilder strBuilder = new StringBuilder();
                StringWriter strWriter = new StringWriter(strBuilder);
                xmlSerializer.Serialize(strWriter, obj);
                attStr = strBuilder.ToString();
            }
            catch (Exception exp)
            {
                PpHelper.OutputLogDebug(exp);
            }
            return attStr;
        }

        public static T GetObjectFromString<T>(string attrStr) where T : class
        {
            T obj = null;

            if (!string.IsNullOrWhiteSpace(attrStr))
            {
                try
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                    StringReader reader = new StringReader(attrStr);
                    obj = xmlSerializer.Deserialize(reader) as T;
                }
                catch (Exception exp)
                {
                    PpHelper.OutputLogDebug(exp);
                }
            }
            return obj;
        }
    }
}
