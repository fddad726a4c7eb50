/*
 * Holds one argument of a robot program instruction: its name, data type, access mode, optional
 * grouping and current value, plus editing flags. The constructor resolves BaseDataType through
 * the global alias table, keeps the first value as InitValue and clears Modified. It also decides
 * ModifyEnabled from the instruction type, data type and point type. ParameterText and ToolTipText
 * build the display strings, marking an optional argument with a backslash for group index 0 and a
 * bar for any other index.
 */
using System;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;

namespace ProcessPac.ppSupport
{
    public class PpInstructionArgumentData
    {
        /// <summary>
        /// Data type names. pvCheckIfModifyEnable compares the lower-cased DataType against
        /// TypeRobTarget, TypeJointTarget and TypeWObjData, which are all lower case.
        /// </summary>
        public const string TypeSwitch = "switch";
        public const string TypeJointTarget = "jointtarget";
        public const string TypeRobTarget = "robtarget";
        public const string TypeWObjData = "wobjdata";
        public const string TypeToolData = "tooldata";
        public const string TypeTasks = "tasks";
        public const string TypeSyncIdent = "syncident";
        public const string TypeSpeedData = "speeddata";
        public const string TypeZoneData = "zonedata";
        public const string TypeLsTableConf = "LsTableConf";
        public const string TypeNum = "num";
        public const string TypeString = "string";
        public const string TypeIdentNo = "identno";
        public const string TypePose = "pose";
        public const string TypePos = "pos";
        public const string TypeWeldData = "welddata";
        public const string TypeWeaveData = "weavedata";
        public const string TypeTrackData = "trackdata";
        public const string TypeSeamData = "seamdata";
        public const string TypeMenuData = "menudata";
        public const string TypePartData = "partdata";
        public const string TypeAdvPartData = "partadv";

        /// <summary>
        /// Parameter name strings; ParNameCircPoint holds the text CirPoint, not CircPoint.
        /// </summary>
        public const string ParNameWire = "Wire";
        public const string ParNameSeamName = "SeamName";
        public const string ParNameTool = "Tool";
        public const string ParNameWobj = "Wobj";
        public const string ParNameDispFrame = "DispFrame";
        public const string ParNameRefFrame = "RefFrame";
        public const string ParNameRefVectX = "RefVectX";
        public const string ParNameRefVectY = "RefVectY";
        public const string ParNameRefVectZ = "RefVectZ";
        public const string ParNameToPoint = "ToPoint";
        public const string ParNameCircPoint = "CirPoint";
        public const string ParNameID = "ID";
        public const string ParNameSpeed = "Speed";
        public const string ParNameZone = "Zone";
        #region "Seam"
        public const string ParNameLSTableConf = "udLSTableConf";
        public const string ParNameCutParams = "udCutParams";
        public const string ParNameFeatureId = "FeatureId";
        public const string ParNameSearchName = "SearchName";
        public const string ParNameMeasureName = "MeasureName";
        public const string ParNameSchSpeed = "SchSpeed";
        public const string ParNameSetupRadius = "SetupRadius";
        public const string ParNameNomWidth = "NomWidth";
        public const string ParNameInitSchL = "InitSchL";
#endregion
        /// <summary>
        /// Numeric instruction kind; pvCheckIfModifyEnable treats the values 1, 4 and 256
        /// specially.
        /// </summary>
        public int InstructionType;
        public int  ArgumentIndex;
        public string ParameterName;
        public string DataType;
        public bool Optional;
        public bool IsDataReferenced;
        public ParameterAccessMode AccessMode;
        public int Dimensions;
        public int ParameterGroupCount;
        /// <summary>
        /// Index 0 gives the backslash prefix in the display strings, and any other index of an
        /// optional argument gives the bar prefix.
        /// </summary>
        public int ParameterGroupIndex;
        public bool Enabled;
        public string Value;

        /// <summary>
        /// Copy of the Value passed to the constructor. Since strings are immutable, later
        /// assignments to Value leave it unchanged.
        /// </summary>
        public string InitValue;

        public bool ModifyEnabled;
        public string BaseDataType;
        public bool Modified;
        public RsPointType PointType;

        public PpInstructionArgumentData(int InstructionType, bool IsActionInstruction,int ArgumentIndex, string ParameterName, string DataType, 
            bool Optional, bool SyncReferencedData, ParameterAccessMode AccessMode, int Dimensions, int ParameterGroupCount, int ParameterGroupIndex, 
            bool Enabled, string Value, RsPointType PointType)
        {
            this.InstructionType = InstructionType;
            this.ArgumentIndex = ArgumentIndex;
            this.ParameterName = ParameterName;
            this.DataType = DataType;
            // Looked up in AppSettings.Global.AliasDataTypes, so that global must be available
            // whenever an argument is constructed.
            BaseDataType = AppSettings.Global.AliasDataTypes.GetBaseDataType(DataType);
            this.Optional = Optional;
            // The SyncReferencedData parameter is stored under the name IsDataReferenced.
            IsDataReferenced = SyncReferencedData;
            this.AccessMode = AccessMode;
            this.Dimensions = Dimensions;
            this.ParameterGroupCount = ParameterGroupCount;
            this.ParameterGroupIndex = ParameterGroupIndex;
            this.Enabled = Enabled;
            this.Value = Value;
            InitValue = Value;
            this.PointType = PointType;

            // Arguments of action instructions are always modifiable; for other instructions the
            // instruction type, data type and point type decide.
            if (IsActionInstruction)
            {
                ModifyEnabled = true;
            }
            else
            {
                ModifyEnabled = pvCheckIfModifyEnable(this.InstructionType, this.DataType, this.PointType);
            }

            Modified = false;
        }

        /// <summary>
        /// Example: an optional Tool with group index 0 gives '\ Tool', with index 1 it gives '|
        /// Tool', and a required Tool gives just 'Tool'.
        /// </summary>
        public string ParameterText
        {
            get
            {
                if (Optional && ParameterGroupIndex == 0)
                {
                    return "\\ " + ParameterName;
                }
                else if (Optional)
                {
                    return "| " + ParameterName;
                }
                else
                {
                    return ParameterName;
                }
            }
        }

        /// <summary>
        /// Adds a PERS, INOUT or VAR prefix only for those access modes, then the data type, two
        /// spaces and the name. For example, an optional group-index-0 PERS tooldata Tool gives '\
        /// PERS tooldata  Tool'.
        /// </summary>
        public string ToolTipText
        {
            get
            {
                string PersText = string.Empty;
                if (AccessMode == ParameterAccessMode.PERS)
                {
                    PersText = "PERS ";
                }
                else if (AccessMode == ParameterAccessMode.INOUT)
                {
                    PersText = "INOUT ";
                }
                else if (AccessMode == ParameterAccessMode.VAR)
                {
                    PersText = "VAR ";
                }
                if (Optional && ParameterGroupIndex == 0)
                {
                    return "\\ " + PersText + DataType + "  " + ParameterName;
                }
                else if (Optional)
                {
                    return "| " + PersText + DataType + "  " + ParameterName;
                }
                else
                {
                    return PersText + DataType + "  " + ParameterName;
                }
            }
        }

        /// <summary>
        /// For robtarget, instruction types 1 and 4 are always modifiable, and any other type, 256
        /// included, only for Cartesian points. A jointtarget is modifiable only for instruction
        /// type 1, a wobjdata never, and any other data type always. DataType must be non-null
        /// because ToLower is called on it.
        /// </summary>
        private static bool pvCheckIfModifyEnable(int InstructionType, string DataType, RsPointType PointType)
        {
            switch (DataType.ToLower())
            {
                case TypeRobTarget:
                    {
                        if (InstructionType == 256)
                        {
                            if (PointType != RsPointType.Cartesian)
                                return false;
                            return true;
                        }
                        if (InstructionType == 1 || InstructionType == 4)
                            return true;
                        if (PointType != RsPointType.Cartesian)
                            return false;
                        return true;
                    }
                case TypeJointTarget:
                    {
                        if (InstructionType == 1)
                            return true;
                        else
                            return false;
                    }
                case TypeWObjData:
                    {
                        return false;
                    }
                default:
                    return true;
            }
        }
    }
}
