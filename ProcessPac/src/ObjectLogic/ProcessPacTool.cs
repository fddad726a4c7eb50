/*
 * Models a welding tool's search geometry and wraps a RobotStudio action instruction for the
 * process program. ProcessPacToolGeometryProperties derives wire and gas-cup clearances from its
 * vectors, and Validate clamps the stored values. LgActionInstruction is built from an existing
 * RsActionInstruction or from a parsed RAPID instruction, and remembers the owning RsTask for
 * every later description lookup. That task drives argument resolution, moving referenced data
 * into program or process/calibration data modules, rebuilding the instruction from its current
 * template, and classifying the instruction into one of the PP_ type codes.
 */
using System;
using System.Collections;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.InstTemplates;
using ProcessPac.ppSupport;

namespace ProcessPac.ObjectLogic {

    /// <summary>
    /// Public fields hold the raw tool geometry, and the clearance properties are recomputed from
    /// them on each read, so they always reflect the current field values.
    /// </summary>
    public class ProcessPacToolGeometryProperties {
        public string Name;
        public double NominalStickOut;
        public Vector3 SearchHitPoint;
        public double WireClearanceGasCupSearch;
        public Vector3 BottomOfGasCup;
        public double GasCupClearanceWireSearch;
        public double WireDiameter;
        public ProcessPacToolGeometryProperties() {
        }
        public ProcessPacToolGeometryProperties( string Name,
                                                 double NominalStickOut,
                                                 Vector3 SearchHitPoint,
                                                 double WireClearanceGasCupSearch,
                                                 Vector3 BottomOfGasCup,
                                                 double GasCupClearanceWireSearch,
                                                 double WireDiameter ) {
            this.Name                       = Name;
            this.NominalStickOut            = NominalStickOut;
            this.SearchHitPoint             = SearchHitPoint;
            this.WireClearanceGasCupSearch  = WireClearanceGasCupSearch;
            this.BottomOfGasCup             = BottomOfGasCup;
            this.GasCupClearanceWireSearch  = GasCupClearanceWireSearch;
            this.WireDiameter               = WireDiameter;
        }
        /// <summary>
        /// Gas-cup clearance limit is the height of the cup bottom plus the wire radius, e.g.
        /// BottomOfGasCup.z = 10 and WireDiameter = 1.2 give 10.6.
        /// </summary>
        public double MaxGasCupClearance { get { return BottomOfGasCup.z + WireDiameter / 2.0; } }

        /// <summary>
        /// Radial XY distance of the search hit point minus the wire radius, e.g. x = 3, y = 4,
        /// WireDiameter = 1 gives 5 - 0.5 = 4.5.
        /// </summary>
        public double MaxWireClearance { get { return Math.Sqrt( ( SearchHitPoint.x * SearchHitPoint.x ) + ( SearchHitPoint.y * SearchHitPoint.y ) ) - ( WireDiameter / 2.0 ); } }

        /// <summary>
        /// Negated radial XY distance of the cup bottom less the wire radius, so this limit is
        /// negative for a cup wider than the wire, e.g. x = 6, y = 8, WireDiameter = 2 gives -(10 -
        /// 1) = -9.
        /// </summary>
        public double MinWireClearance { get { return -( Math.Sqrt( ( BottomOfGasCup.x * BottomOfGasCup.x ) + ( BottomOfGasCup.y * BottomOfGasCup.y ) ) - ( WireDiameter / 2.0 ) ); } }
        
        /// <summary>
        /// Makes the diameter, the hit-point height and both clearances non-negative, then caps
        /// each clearance by the geometry it is searched against.
        /// </summary>
        public void Validate() {
            WireDiameter        = Math.Abs( WireDiameter );
            SearchHitPoint.z    = Math.Abs( SearchHitPoint.z );
            double RadiusToSearchHitPoint = Math.Sqrt( ( SearchHitPoint.x * SearchHitPoint.x ) + ( SearchHitPoint.y * SearchHitPoint.y ) );
            WireClearanceGasCupSearch   = Math.Abs( WireClearanceGasCupSearch );
            // The cap uses the hit-point radius without subtracting the wire radius, e.g. hit
            // point (3, 4) with clearance 7 becomes 5.
            if ( WireClearanceGasCupSearch > RadiusToSearchHitPoint ) WireClearanceGasCupSearch = RadiusToSearchHitPoint;
            
            SearchHitPoint.z            = Math.Abs( SearchHitPoint.z );

            GasCupClearanceWireSearch = Math.Abs( GasCupClearanceWireSearch );
            // Caps the wire-search clearance at the cup bottom height, e.g. clearance 12 with
            // BottomOfGasCup.z = 10 becomes 10.
            if ( GasCupClearanceWireSearch > BottomOfGasCup.z ) GasCupClearanceWireSearch = BottomOfGasCup.z;
        }
    }

    /// <summary>
    /// Holds a name plus user-frame, position and orientation vectors for a tool entry, with no
    /// validation of any value.
    /// </summary>
    public class ProcessPacToolRelatedToolData {

        public string Name { get; set; }
        public Vector3 UserFrame { get; set; }
        public Vector3 Position { get; set; }
        public Vector3 Orientation { get; set; }

        public ProcessPacToolRelatedToolData() {
        }

        public ProcessPacToolRelatedToolData( string Name, Vector3 UserFrame, Vector3 Position, Vector3 Orientation ) {
            this.Name        = Name;
            this.UserFrame   = UserFrame;
            this.Position    = Position;
            this.Orientation = Orientation;
        }
    }

    /// <summary>
    /// Wraps one RsActionInstruction and keeps the RsTask needed to look up its action instruction
    /// description.
    /// </summary>
    public class LgActionInstruction {

        /// <summary>
        /// Values compared against the SyncToModuleSetting of targets and data to choose which
        /// module they are moved into.
        /// </summary>
        private const int PP_SYNCTOMODULE_PROGRAMMODULE         = 2;
        private const int PP_SYNCTOMODULE_PROCESSPACPROCDATA    = 3;
        private const int PP_SYNCTOMODULE_PROCESSPACCALIBDATA   = 4;

        /// <summary>
        /// Type codes returned by InstructionType, each a distinct power of two.
        /// </summary>
        private const int PP_RAPIDINSTRUCTION   = 8;
        private const int PP_RECOVERYPOSRESET   = 16;
        private const int PP_RECOVERYPOSSET     = 32;
        private const int PP_SYNCMOVEEND        = 64;
        private const int PP_SYNCMOVESTART      = 128;
        private const int PP_WAITSYNCTASK       = 256;
        private const int PP_ACTIVATE           = 512;
        private const int PP_DEACTIVATE         = 1024;

        /// <summary>
        /// Set by the second constructor or through the ActionInstruction setter, and used by every
        /// description lookup in this class.
        /// </summary>
        private RsTask _Task;
        private RsActionInstruction _actionInstruction;
        public RsActionInstruction ActionInstruction {
            get { return _actionInstruction; }
            // The task is replaced only when one is found for the new instruction, so a failed
            // lookup keeps the previously known task.
            set {
                _actionInstruction = value;
                RsTask rs = LgTask.GetRsTask( _actionInstruction );
                if ( rs != null ) _Task = rs;
            }
        }

        /// <summary>
        /// Filled by GetPpInstructionArgumentDatas as a heading, an instruction line and a detail
        /// line describing why argument resolution failed or mismatched.
        /// </summary>
        public String[] ErrorMessage = new String[] { string.Empty, string.Empty, string.Empty };

        public LgActionInstruction( RsActionInstruction ActionInstruction ) {
            this.ActionInstruction = ActionInstruction;
        }

        /// <summary>
        /// Creates the instruction from the first template of the description matching the RAPID
        /// instruction name. If no description or template exists, ActionInstruction is left null.
        /// _Task is assigned after the null assignment, so it is the given task until the setter
        /// finds the new instruction's own task.
        /// </summary>
        public LgActionInstruction( RsTask Task, PpRapidInstruction RapidInstruction ) {
            ActionInstruction = null;
            _Task               = Task;
            RsActionInstructionDescription aid = LgTask.GetRsActionInstructionDescription( Task, RapidInstruction.InstructionName() );
            if ( aid != null ) {
                if ( aid.InstructionTemplates.Count > 0 ) {
                    ActionInstruction = new RsActionInstruction( Task, aid.Name, aid.InstructionTemplates[ 0 ].Name );
                    // All optional arguments are disabled and cleared first, so only those named
                    // in the RAPID text end up enabled.
                    PpInstructionArgumentData[] IArguments = GetPpInstructionArgumentDatas();
                    for ( int index = 0; index < IArguments.Length; index++ ) {
                        PpInstructionArgumentData pp = IArguments[ index ];
                        if ( pp.Optional ) {
                            ActionInstruction.InstructionArguments[ pp.ArgumentIndex ].Enabled = false;
                            ActionInstruction.InstructionArguments[ pp.ArgumentIndex ].Value = string.Empty;
                        }
                    }

                    // Named arguments are set by name, which also enables them. Positional
                    // arguments are matched in order to the non-optional parameters, e.g. for
                    // "Inst a, \Opt:=c, b" a goes to the first mandatory parameter, Opt is set by
                    // name and b goes to the second mandatory parameter.
                    PpRapidInstructionArguments InstArgs = RapidInstruction.InstructionArguments();
                    int InstArgNumber = 0;
                    for ( int index = 0; index < InstArgs.Count; index++ ) {
                        PpRapidInstructionArgument ia = InstArgs[ index ];
                        if ( ia.ArgumentName.Length > 0 ) {
                            SetArgumentValueByArgName( ia.ArgumentName, ia.ArgumentValue );
                        }
                        else {
                            int count = 0;
                            // Counts mandatory parameters until it reaches the positional index,
                            // so a positional value beyond the number of mandatory parameters is
                            // not stored.
                            for ( int ii = 0; ii < IArguments.Length; ii++ ) {
                                PpInstructionArgumentData pp = IArguments[ ii ];
                                if ( pp.Optional == false ) {
                                    if ( count == InstArgNumber ) ActionInstruction.InstructionArguments[ pp.ArgumentIndex ].Value = ia.ArgumentValue;
                                    count++;
                                }
                            }
                            // Advanced only for positional arguments, so named arguments between
                            // them do not shift the positions.
                            InstArgNumber++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An empty seam name leaves the argument untouched, and any other value is converted by
        /// PpHelper.RapidStringValue before it is stored.
        /// </summary>
        public void SetSeamName( string SeamName ) {
            if ( SeamName.Length > 0 ) SetArgumentValueByArgName( "SeamName", PpHelper.RapidStringValue( SeamName ) );
        }

        public string GetArgumentValueByArgName( string ArgumentName ) {
            return LgInstruction.GetArgumentValueByArgName( ActionInstruction, ArgumentName );
        }

        /// <summary>
        /// An unknown argument name does nothing. A disabled optional argument is enabled before
        /// its value is assigned.
        /// </summary>
        public void SetArgumentValueByArgName( string ArgumentName, string ArgumentValue ) {
            RsInstructionArgument ia = GetInstructionArgumentByArgName( ArgumentName );
            if ( ia != null ) {
                if ( !ia.Enabled ) {
                    ia.Enabled  = true;
                }
                ia.Value = ArgumentValue;
            }
        }

        public RsInstructionArgument GetInstructionArgumentByArgName( string ArgumentName ) {
            return LgInstruction.GetInstructionArgument( ActionInstruction, ArgumentName );
        }

        /// <summary>
        /// For each argument that references data and is not a point, finds the referenced
        /// robtarget, jointtarget or generic data in the task. It then sets its Synchronize flag
        /// from ShouldDataBeSynchronized and moves it to the module chosen by its
        /// SyncToModuleSetting. Any exception is logged and swallowed, so arguments handled before
        /// the failure keep their changes.
        /// </summary>
        public void UpdateSyncReferences( string ProgramModuleName, bool RealControllerMode, Hashtable UpdatedData ) {
            try {
                LgTask lgTask               = new LgTask( _Task );
                string ProcDataModuleName   = lgTask.VcProcDataModuleName;
                string CalibDataModuleName  = lgTask.VcCalibDataModuleName;

                PpInstructionArgumentData[] IArguments = GetPpInstructionArgumentDatas();
                if ( IArguments != null ) {
                    for ( int idx = 0; idx < IArguments.Length; idx++ ) {
                        PpInstructionArgumentData pp = IArguments[ idx ];
                        if ( pp.IsDataReferenced && pp.PointType == RsPointType.None ) {
                            if ( pp.DataType.ToLower() == "robtarget" ) {
                                // Only the first target that uses the named robtarget is updated.
                                RsTarget[] aTargets = lgTask.Task.FindTargetsByRobTarget( lgTask.FindRsRobTargetByName( pp.Value ) );
                                if ( aTargets.Length > 0 ) {
                                    LgTarget lgTarget = new LgTarget( aTargets[ 0 ] );
                                    pvUpdateModuleName( lgTarget, ProgramModuleName, ProcDataModuleName, CalibDataModuleName );
                                    lgTarget.Target.RobTarget.Synchronize = lgTask.ShouldDataBeSynchronized(
                                        aTargets[ 0 ].RobTarget.TypeDisplayName,
                                        aTargets[ 0 ].Name,
                                        RealControllerMode,
                                        UpdatedData );
                                }
                            }
                            else if ( pp.DataType.ToLower() == "jointtarget" ) {
                                RsJointTarget aTarget = lgTask.FindJointTargetByName( pp.Value );
                                if ( aTarget != null ) {
                                    LgPpJointTarget lgJointTarget = new LgPpJointTarget( aTarget );
                                    pvUpdateModuleName( lgJointTarget, ProgramModuleName, ProcDataModuleName, CalibDataModuleName );
                                    aTarget.Synchronize = lgTask.ShouldDataBeSynchronized(
                                        aTarget.TypeDisplayName,
                                        aTarget.Name,
                                        RealControllerMode,
                                        UpdatedData );
                                }
                            }
                            else {
                                RsGenericDataDeclaration aData = lgTask.FindGenericDataByTypeAndName( pp.DataType, pp.Value );
                                if ( aData != null ) {
                                    // Synchronize is set even for program manager data, which is
                                    // the only kind kept out of the module move below.
                                    aData.Synchronize = lgTask.ShouldDataBeSynchronized( aData.DataType, aData.Name, RealControllerMode, UpdatedData );
                                    LgGenericDataDeclaration lgData = new LgGenericDataDeclaration( aData );
                                    if ( lgData.IsProgramManagerData == false ) {
                                        // Settings other than the three module codes leave the
                                        // module name unchanged.
                                        switch ( lgData.SyncToModuleSetting ) {
                                            case PP_SYNCTOMODULE_PROGRAMMODULE:
                                                lgData.GenericDataDeclaration.ModuleName = ProgramModuleName;
                                                break;
                                            case PP_SYNCTOMODULE_PROCESSPACPROCDATA:
                                                lgData.GenericDataDeclaration.ModuleName = ProcDataModuleName;
                                                break;
                                            case PP_SYNCTOMODULE_PROCESSPACCALIBDATA:
                                                lgData.GenericDataDeclaration.ModuleName = CalibDataModuleName;
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch ( Exception e ) {
                MainClass.OutputLog( ABB.Robotics.RobotStudio.LogMessageSeverity.Error, InterfaceHelper.TextApplicationName, "ActionInstruction UpdateSyncReferences: " + e.Message );
            }
        }

        /// <summary>
        /// Moves the robtarget behind a target using the same setting-to-module mapping as generic
        /// data.
        /// </summary>
        private void pvUpdateModuleName( LgTarget lgTarget, string ProgramModuleName, string ProcDataModuleName, string CalibDataModuleName ) {
            switch ( lgTarget.SyncToModuleSetting ) {
                case PP_SYNCTOMODULE_PROGRAMMODULE:
                    lgTarget.Target.RobTarget.ModuleName = ProgramModuleName;
                    break;
                case PP_SYNCTOMODULE_PROCESSPACPROCDATA:
                    lgTarget.Target.RobTarget.ModuleName = ProcDataModuleName;
                    break;
                case PP_SYNCTOMODULE_PROCESSPACCALIBDATA:
                    lgTarget.Target.RobTarget.ModuleName = CalibDataModuleName;
                    break;
            }
        }

        /// <summary>
        /// Same mapping as the target overload, applied to the jointtarget's own module name.
        /// </summary>
        private void pvUpdateModuleName( LgPpJointTarget lgJointTarget, string ProgramModuleName, string ProcDataModuleName, string CalibDataModuleName ) {
            switch ( lgJointTarget.SyncToModuleSetting ) {
                case PP_SYNCTOMODULE_PROGRAMMODULE:
                    lgJointTarget.JointTarget.ModuleName = ProgramModuleName;
                    break;
                case PP_SYNCTOMODULE_PROCESSPACPROCDATA:
                    lgJointTarget.JointTarget.ModuleName = ProcDataModuleName;
                    break;
                case PP_SYNCTOMODULE_PROCESSPACCALIBDATA:
                    lgJointTarget.JointTarget.ModuleName = CalibDataModuleName;
                    break;
            }
        }

        /// <summary>
        /// Resolves per-argument data for the current instruction against its description and fills
        /// ErrorMessage along the way. Returns null when the description cannot be found.
        /// </summary>
        public PpInstructionArgumentData[] GetPpInstructionArgumentDatas() {
            ErrorMessage[ 0 ] = ResManager.GetString( "MSG_SelectedActionInstruction" );
            ErrorMessage[ 2 ] = string.Empty;
            RsActionInstructionDescription rsInstDesc = LgTask.GetRsActionInstructionDescription( _Task, ActionInstruction.Name );
            if ( rsInstDesc == null ) {
                ErrorMessage[ 1 ] = ResManager.GetString( "MSG_MissingActionInstructionDescription" ) + ": " + ActionInstruction.Name;
                return null;
            }
            else {
                ErrorMessage[ 1 ] = ResManager.GetString( "MSG_AndInstruction" ) + ": " + rsInstDesc.Name;
            }

            int index = -1;
            RsInstructionParameter rsInstParam = null;
            // Preset before the lookup and replaced only when a name mismatch index is reported,
            // so after success it still holds the count-mismatch text.
            ErrorMessage[ 2 ] = ResManager.GetString( "MSG_NotHaveSameNumberOfArguments" );

            // A non-negative index reports the first argument whose name differs from the expected
            // parameter, which is returned in rsInstParam.
            PpInstructionArgumentData[] PpIADs = LgTask.GetPpInstructionArgumentDatas( ActionInstruction.InstructionArguments, rsInstDesc, InstructionType, false, out index, out rsInstParam );
            
            if ( index >= 0 ) {
                ErrorMessage[ 1 ] = ResManager.GetString( "MSG_AndInstruction" ) + ": " + rsInstDesc.Name;
                ErrorMessage[ 2 ] = ResManager.GetString( "MSG_HasArgumentNameMissMatch" ) + ", Index: " + index.ToString() + " Argument: " + ActionInstruction.InstructionArguments[ index ].Name + " and " + rsInstParam.Name;
            }
            return PpIADs;
        }

        /// <summary>
        /// Rebuilds the instruction from the current description and the template with the same
        /// name, and copies argument values across by name. Returns null if the description or
        /// template is missing or any step throws.
        /// </summary>
        public RsActionInstruction GetCopyBasedOnUpdatedTemplate() {
            try {
                RsActionInstructionDescription rsActionInstructionDescription = LgTask.GetRsActionInstructionDescription( _Task, ActionInstruction.Name );
                if ( rsActionInstructionDescription == null ) return null;

                RsInstructionTemplate rsInstructionTemplate = null;
                for ( int index = 0; index < rsActionInstructionDescription.InstructionTemplates.Count; index++ ) {
                    if ( rsActionInstructionDescription.InstructionTemplates[ index ].Name == ActionInstruction.InstructionTemplateName ) {
                        rsInstructionTemplate = rsActionInstructionDescription.InstructionTemplates[ index ];
                        break;
                    }
                }
                if ( rsInstructionTemplate == null ) return null;

                RsActionInstruction rsActionInstruction = new RsActionInstruction( _Task, rsActionInstructionDescription.Name, rsInstructionTemplate.Name );
                for ( int index = 0; index < rsActionInstruction.InstructionArguments.Count; index++ ) {
                    RsInstructionArgument argTemplate   = rsActionInstruction.InstructionArguments[ index ];
                    // Arguments that exist only in the new template keep their template defaults.
                    if ( ActionInstruction.InstructionArguments.Contains( argTemplate.Name ) ) {
                        RsInstructionArgument argInstruc        = ActionInstruction.InstructionArguments[ argTemplate.Name ];
                        RsInstructionParameter parameterTemplate = rsActionInstructionDescription.FindInstructionParameter( argTemplate.Name );
                        if ( parameterTemplate != null ) {
                            // An enabled old argument is copied and enabled. A disabled one
                            // disables the new argument only when its parameter is optional, so a
                            // mandatory one stays enabled with the template value.
                            if ( argInstruc.Enabled ) {
                                argTemplate.Enabled = true;
                                argTemplate.Value   = argInstruc.Value;
                            }
                            else {
                                if ( parameterTemplate.Optional ) argTemplate.Enabled = false;
                            }
                        }
                    }
                }

                return rsActionInstruction;
            }
            catch {
                return null;
            }
        }

        /// <summary>
        /// Built-in instruction names are matched case-insensitively first, then the configured
        /// DefaultActUnitInstructions also map to PP_ACTIVATE. Anything else is
        /// PP_RAPIDINSTRUCTION, e.g. "ActUnit" gives 512 and "MoveL" gives 8.
        /// </summary>
        public int InstructionType {
            get {
                switch ( ActionInstruction.Name.ToLower() ) {
                    case "waitsynctask"     : return PP_WAITSYNCTASK;
                    case "syncmoveon"       : return PP_SYNCMOVESTART;
                    case "syncmoveoff"      : return PP_SYNCMOVEEND;
                    case "recoveryposset"   : return PP_RECOVERYPOSSET;
                    case "recoveryposreset" : return PP_RECOVERYPOSRESET;
                    case "actunit"          : return PP_ACTIVATE;
                    case "deactunit"        : return PP_DEACTIVATE;
                }
                for ( int i = 0; i < AppSettings.Global.DefaultActUnitInstructions.Count; i++ ) {
                    if ( AppSettings.Global.DefaultActUnitInstructions[ i ].ToLower() == ActionInstruction.Name.ToLower() ) return PP_ACTIVATE;
                }
                return PP_RAPIDINSTRUCTION;
            }
        }

        /// <summary>
        /// PP_RAPIDINSTRUCTION has no case and falls through to "Rapid Instruction".
        /// </summary>
        public string InstructionTypeAsText {
            get {
                switch ( InstructionType ) {
                    case PP_WAITSYNCTASK      : return "WaitSyncTask";
                    case PP_SYNCMOVESTART     : return "SyncMoveOn";
                    case PP_SYNCMOVEEND       : return "SynMoveOff";
                    case PP_RECOVERYPOSSET    : return "RecoveryPosSet";
                    case PP_RECOVERYPOSRESET  : return "RecoveryPosReset";
                    case PP_ACTIVATE          : return "ActUnit";
                    case PP_DEACTIVATE        : return "DeactUnit";
                }
                return "Rapid Instruction";
            }
        }

        /// <summary>
        /// True only for a description whose InformationText is exactly "PROC" and which has one
        /// template with no arguments. A missing description or any exception gives false.
        /// </summary>
        public bool IsPathProcedureCall {
            get {
                try {
                    RsActionInstructionDescription inst = LgTask.GetRsActionInstructionDescription( _Task, ActionInstruction.Name );
                    if ( inst != null ) {
                        if ( inst.InformationText == "PROC" && inst.InstructionTemplates.Count == 1 && inst.InstructionTemplates[ 0 ].InstructionArguments.Count == 0 ) return true;
                    }
                    return false;
                }
                catch {
                    return false;
                }
            }
        }

        /// <summary>
        /// Scans enabled, non-empty arguments whose names match a configured procedure-argument
        /// name case-insensitively. The break leaves only the inner loop, so when several arguments
        /// match, the last one wins. Returns the value without double quotes, or an empty string
        /// when nothing matches.
        /// </summary>
        public string GetProcCallsByArgumentValue() {
            string ProcedureToCall = string.Empty;
            if ( ActionInstruction.InstructionArguments.Count > 0 ) {
                for ( int i = 0; i < ActionInstruction.InstructionArguments.Count; i++ ) {
                    RsInstructionArgument ia = ActionInstruction.InstructionArguments[ i ];
                    if ( ia.Enabled && ia.Value.Length > 0 ) {
                        for ( int j = 0; j < AppSettings.Global.DefaultProcedureArgumentNames.Count; j++ ) {
                            if ( AppSettings.Global.DefaultProcedureArgumentNames[ j ].ToLower() == ia.Name.ToLower() ) {
                                ProcedureToCall = PpHelper.RemoveDoubleQuotes( ia.Value );
                                break;
                            }
                        }
                    }
                }
            }
            return ProcedureToCall;
        }
    }
}
