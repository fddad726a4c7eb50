using System;
using System.Collections.Generic;

namespace TpsView_Calibration
{
    /// <summary>
    /// Represent Rapid data and scope name.
    /// </summary>
    public class RDScopeItem
    {
        /// <summary>
        /// Creator
        /// </summary>
        /// <param name="rdName">rapid data name</param>
        /// <param name="rdType">rapid data tyep</param>
        public RDScopeItem(string rdName, string rdType)
        {
            // Holds one argument of a Rapid instruction as written in the code, together with its
            // type.
            _rdName = rdName;
            _rdType = rdType;
            // The flag is set when the argument text is itself a number (a literal value) rather
            // than the name of a data symbol.
            _bInputValue = SDKWrapper.IsNum(rdName);
        }

        /// <summary>
        /// Destroy fileds.
        /// </summary>
        public void Destory()
        {
            // Destory clears the fields but leaves the conflict state as it was.
            _modScope = String.Empty;
            _rdName = String.Empty;
            _bInputValue = false;
            _rdType = String.Empty;
        }

        #region Private fields

        /// <summary>
        /// Mod scope.
        /// </summary>
        private String _modScope = String.Empty;
        /// <summary>
        /// Rapid data name.
        /// </summary>
        private String _rdName = String.Empty;
        /// <summary>
        /// Rapid data type.
        /// </summary>
        private String _rdType = String.Empty;
        /// <summary>
        /// Rapid data conflict state.
        /// </summary>
        private TuningState _bConflict = TuningState.NotDefined;
        /// <summary>
        /// Is input data type.
        /// </summary>
        private Boolean _bInputValue = false;
        #endregion

        #region Public fields
        /// <summary>
        /// Gets or sets rapid data conflict state for this Rapid data.
        /// </summary>
        public TuningState ISCONFLICT
        {
            set { _bConflict = value; }
            get { return _bConflict; }
        }
        /// <summary>
        /// Gets or sets value which indicates if is input Rapid data.
        /// </summary>
        public Boolean ISINPUTVALUE
        {
            set { _bInputValue = value; }
            get { return _bInputValue; }
        }
        /// <summary>
        /// Gets or sets the value of Rapid data name.
        /// </summary>
        public string ARGRDNAME
        {
            set { _rdName = value; }
            get { return _rdName; }
        }
        /// <summary>
        /// Gets or sets mod scope of the Rapid data.
        /// </summary>
        public string MODSCOPE
        {
            set { _modScope = value; }
            get { return _modScope; }
        }
        /// <summary>
        /// Gets Rapid data type.
        /// </summary>
        public string RDTYPE
        {
            get { return _rdType; }
        }
        #endregion
    }
    /// <summary>
    /// Class represents middle layer between form tune module and Rapid program.
    /// </summary>
    public class MiddleLayer
    {
        #region private fields

        /// <summary>
        /// Tuning model for one cut-shape instruction line: the shape kind, its size arguments, and
        /// an ordered list of its other arguments.
        /// </summary>
        private TuningState _fdState = TuningState.NotDefined;
        private TuningState _ilcState = TuningState.NotDefined;
        private Boolean _bDirty = false;
        /// <summary>
        /// -1 marks a layer that has not been filled from a CommandItem yet.
        /// </summary>
        private Int32 _lineIndex = -1;
        private CutShapes _instructionName = CutShapes.End_define;             // cut command
        private ShapeType _shapeType = ShapeType.End_define;                   // shape type
        private ShowListName _showShapeName = ShowListName.End_define;          // show name of one row item of the shape list view
        /// <summary>
        /// This list is indexed by position: FillFromCI adds the focus-state argument first, then
        /// twelve more in a fixed order, so GetParam indices depend on that order.
        /// </summary>
        private List<RDScopeItem> _rdScopeCollect;

        //Argument for cutting shape
        private RDScopeItem _xSize;
        private RDScopeItem _ySize;
        private RDScopeItem _diameter;
        private RDScopeItem _radius;
        private RDScopeItem _cadShapeName;
        private Boolean _bILCOK = false;
        /// <summary>
        /// Date, time and iteration count stay empty until FillILC is called.
        /// </summary>
        private string _ildDate = String.Empty;
        private string _ilcTime = String.Empty;
        private string _ilcIterCount = String.Empty;
        #endregion

        #region Public fields

        /// <summary>
        /// Gets ILC date.
        /// </summary>
        public string ILCDATE
        {
            get { return _ildDate; }
        }
        /// <summary>
        /// Gets ILC time.
        /// </summary>
        public string ILCTIME
        {
            get { return _ilcTime; }
        }
        /// <summary>
        /// Gets ILC iteration count.
        /// </summary>
        public string ILCITERCOUNT
        {
            get { return _ilcIterCount; }
        }
        /// <summary>
        /// Gets a value which indicates if ILC file status is ok.
        /// </summary>
        public Boolean ISILCOK
        {
            get { return _bILCOK; }
        }
        /// <summary>
        /// Gets or sets Line index.
        /// </summary>
        public Int32 LINEINDEX
        {
            set { _lineIndex = value; }
            get { return _lineIndex; }
        }
        /// <summary>
        /// Gets or sets Focal data tuning state.
        /// </summary>
        public TuningState FDSTATE
        {
            get { return _fdState; }
            set { _fdState = value; }
        }
        /// <summary>
        /// Gets or sets ILC data tuning state.
        /// </summary>
        public TuningState ILCSTATE
        {
            get { return _ilcState; }
            set { _ilcState = value; }
        }
        /// <summary>
        /// Gets or sets show name of the tune list item.
        /// </summary>
        public ShowListName SHOWSHAPENAME
        {
            set { _showShapeName = value; }
            get { return _showShapeName; }
        }
        /// <summary>
        /// Gets or sets form instruction name.
        /// </summary>
        public CutShapes INSTRUCTIONNAME
        {
            set { _instructionName = value; }
            get { return _instructionName; }
        }
        /// <summary>
        /// Gets or sets cutting shape type.
        /// </summary>
        public ShapeType SHAPETYPE
        {
            set { _shapeType = value; }
            get { return _shapeType; }
        }
        /// <summary>
        /// Gets or sets Rapid data of xSize.
        /// </summary>
        public RDScopeItem XSIZE
        {
            set { _xSize = value; }
            get { return _xSize; }
        }
        /// <summary>
        /// Gets or sets Rapid data of ySize.
        /// </summary>
        public RDScopeItem YSIZE
        {
            get { return _ySize; }
            set { _ySize = value; }
        }
        /// <summary>
        /// Gets or sets Rapid data of diameter.
        /// </summary>
        public RDScopeItem DIAMETER
        {
            get { return _diameter; }
            set { _diameter = value; }
        }
        /// <summary>
        /// Gets or sets Rapid data of radius.
        /// </summary>
        public RDScopeItem RADIUS
        {
            get { return _radius; }
            set { _radius = value; }
        }
        /// <summary>
        /// Gets or sets Rapid data of CAD shape.
        /// </summary>
        public RDScopeItem CADSHAPENAME
        {
            set { _cadShapeName = value; }
            get { return _cadShapeName; }
        }
        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public MiddleLayer()
        {
            _rdScopeCollect = new List<RDScopeItem>();
        }

        /// <summary>
        /// Destruct.
        /// </summary>
        public void Dispose()
        {
            // After Dispose the collection is null, so AddParam and GetParam throw; the instance
            // is not meant to be reused.
            if (_rdScopeCollect != null)
            {
                _rdScopeCollect.Clear();
                _rdScopeCollect = null;
            }
            if (_xSize != null)
            {
                _xSize.Destory();
            }
            if (_ySize != null)
            {
                _ySize.Destory();
            }
            if (_diameter != null)
            {
                _diameter.Destory();
            }
            if (_radius != null)
            {
                _radius.Destory();
            }
            if (_cadShapeName != null)
            {
                _cadShapeName.Destory();
            }
        }
        #endregion

        /// <summary>
        /// This method is used to add Rapid data.
        /// </summary>
        /// <param name="param">param a RDScopeItem object.</param>
        public void AddParam(ref RDScopeItem param)
        {
            // Entries are appended in the order they are added; duplicates and null are kept as
            // they are.
            _rdScopeCollect.Add(param);
        }

        /// <summary>
        /// This method is used to get Rapid data by a specific index.
        /// </summary>
        /// <param name="paraIndex">Index of the parameter value.</param>
        /// <returns>FocusDataInfo value.</returns>
        public RDScopeItem GetParam(Int32 paraIndex)
        {
            // An index out of range throws, unlike CommandItem.GetParam, which returns null.
            return _rdScopeCollect[paraIndex];
        }

        /// <summary>
        /// This method is used to parser ILC file and fill it in the middle layer.
        /// </summary>
        /// <param name="ilcD">ILC date.</param>
        /// <param name="ilcT">ILC time.</param>
        /// <param name="ilcITC">ILC iteration count.</param>
        /// <returns>Return true if method executed successfully, otherwise false.</returns>
        public Boolean FillILC(string ilcD, string ilcT, string ilcITC)
        {
            _ildDate = ilcD;
            _ilcTime = ilcT;
            _ilcIterCount = ilcITC;
            //ILC state is ok.
            _ilcState = TuningState.OKTune;
            _bILCOK = true;

            return true;
        }

        /// <summary>
        /// Fill the middle layer const collection.
        /// </summary>
        /// <param name="argName">Argument name.</param>
        /// <param name="ci">Command item.</param>
        /// <param name="cutInstr">Cut instruction.</param>
        private void _FillRDCollect(ArgNames argName, CommandItem ci, CutShapes cutInstr)
        {
            // ArgIndexCollect maps instruction and argument name to the position of that argument
            // within this instruction's parameters.
            Int32 paraIndex = SDKWrapper.ArgIndexCollect[(Int32)cutInstr][(int)argName];
            ParamItem param = ci.GetParam(paraIndex);
            RDScopeItem rdItem = null;
            // An absent or valueless argument still adds a null entry, so the positions of the
            // entries after it do not shift.
            if (param != null && param.Value != null)
            {
                rdItem = new RDScopeItem(param.Value, param.Type);
            }
            _rdScopeCollect.Add(rdItem);
        }

        /// <summary>
        /// This method is used to fill middle layer with CommandItem.
        /// </summary>
        /// <param name="ci">CommandItem</param>
        /// <returns>Return true if method is OK, false if not.</returns>
        public Boolean FillFromCI(CommandItem ci, CutShapes cutInstr, CommandFormat cmdFormat)
        {
            // The property is set before the branches below so that their inner checks see the
            // current instruction.
            INSTRUCTIONNAME = cutInstr;
            _lineIndex = ci.LineIndex;
            ParamItem param = null;
            Int32 paraIndex = -1;
            RDScopeItem rdItem = null;

            //circle type
            if (cutInstr == CutShapes.CutCircleL || cutInstr == CutShapes.CutCircleJ)
            {
                if (INSTRUCTIONNAME == CutShapes.CutCircleL)
                {
                    SHOWSHAPENAME = ShowListName.CircleL;
                }
                else if (INSTRUCTIONNAME == CutShapes.CutCircleJ)
                {
                    SHOWSHAPENAME = ShowListName.CircleJ;
                }

                SHAPETYPE = ShapeType.Circle;

                //arg diameter
                paraIndex = SDKWrapper.ArgIndexCollect[(Int32)cutInstr][(int)ArgNames.Diameter];
                param = ci.GetParam(paraIndex);
                // Shape arguments are read without a null check, so a missing required argument
                // makes this throw NullReferenceException.
                _diameter = new RDScopeItem(param.Value, param.Type);
            }
            //Rect Type
            else if (cutInstr == CutShapes.CutRectL || cutInstr == CutShapes.CutRectJ)
            {
                if (INSTRUCTIONNAME == CutShapes.CutRectL)
                {
                    SHOWSHAPENAME = ShowListName.RectL;
                }
                else if (INSTRUCTIONNAME == CutShapes.CutRectJ)
                {
                    SHOWSHAPENAME = ShowListName.RectJ;
                }

                SHAPETYPE = ShapeType.Rect;

                //xSize
                paraIndex = SDKWrapper.ArgIndexCollect[(Int32)cutInstr][(int)ArgNames.SizeX];
                param = ci.GetParam(paraIndex);
                _xSize = new RDScopeItem(param.Value, param.Type);

                //ySize
                paraIndex = SDKWrapper.ArgIndexCollect[(Int32)cutInstr][(int)ArgNames.SizeY];
                param = ci.GetParam(paraIndex);
                _ySize = new RDScopeItem(param.Value, param.Type);

                //Radius
                paraIndex = SDKWrapper.ArgIndexCollect[(Int32)cutInstr][(int)ArgNames.Radius];
                param = ci.GetParam(paraIndex);
                _radius = new RDScopeItem(param.Value, param.Type);
            }
            //Slot type
            else if (cutInstr == CutShapes.CutSlotL || cutInstr == CutShapes.CutSlotJ)
            {
                if (INSTRUCTIONNAME == CutShapes.CutSlotL)
                {
                    SHOWSHAPENAME = ShowListName.SlotL;
                }
                else if (INSTRUCTIONNAME == CutShapes.CutSlotJ)
                {
                    SHOWSHAPENAME = ShowListName.SlotJ;
                }

                SHAPETYPE = ShapeType.Slot;

                //xSize
                paraIndex = SDKWrapper.ArgIndexCollect[(Int32)cutInstr][(int)ArgNames.SizeX];
                param = ci.GetParam(paraIndex);
                _xSize = new RDScopeItem(param.Value, param.Type);
                //ySize
                paraIndex = SDKWrapper.ArgIndexCollect[(Int32)cutInstr][(int)ArgNames.SizeY];
                param = ci.GetParam(paraIndex);
                _ySize = new RDScopeItem(param.Value, param.Type);
            }
            //Hex type
            else if (cutInstr == CutShapes.CutHexL || cutInstr == CutShapes.CutHexJ)
            {
                if (INSTRUCTIONNAME == CutShapes.CutHexL)
                {
                    SHOWSHAPENAME = ShowListName.HexL;
                }
                else if (INSTRUCTIONNAME == CutShapes.CutHexJ)
                {
                    SHOWSHAPENAME = ShowListName.HexJ;
                }

                SHAPETYPE = ShapeType.Hexagon;

                //ySize
                paraIndex = SDKWrapper.ArgIndexCollect[(Int32)cutInstr][(int)ArgNames.SizeY];
                param = ci.GetParam(paraIndex);
                _ySize = new RDScopeItem(param.Value, param.Type);
                //Radius
                paraIndex = SDKWrapper.ArgIndexCollect[(Int32)cutInstr][(int)ArgNames.Radius];
                param = ci.GetParam(paraIndex);
                _radius = new RDScopeItem(param.Value, param.Type);
            }
            //WristCutCircle
            else if (cutInstr == CutShapes.WristCutCircleL || cutInstr == CutShapes.WristCutCircleJ)
            {
                if (INSTRUCTIONNAME == CutShapes.WristCutCircleL)
                {
                    // The wrist circle variants reuse the plain circle display names; only
                    // SHAPETYPE tells them apart.
                    SHOWSHAPENAME = ShowListName.CircleL;
                }
                else if (INSTRUCTIONNAME == CutShapes.WristCutCircleJ)
                {
                    SHOWSHAPENAME = ShowListName.CircleJ;
                }

                SHAPETYPE = ShapeType.WristCircle;

                //arg diameter
                paraIndex = SDKWrapper.ArgIndexCollect[(Int32)cutInstr][(int)ArgNames.Diameter];
                param = ci.GetParam(paraIndex);
                _diameter = new RDScopeItem(param.Value, param.Type);
            }
            else if (cutInstr == CutShapes.CutCadL || cutInstr == CutShapes.CutCadJ)
            {
                if (INSTRUCTIONNAME == CutShapes.CutCadL)
                {
                    SHOWSHAPENAME = ShowListName.CadL;
                }
                else if (INSTRUCTIONNAME == CutShapes.CutCadJ)
                {
                    SHOWSHAPENAME = ShowListName.CadJ;
                }

                //cad shape name
                paraIndex = SDKWrapper.ArgIndexCollect[(Int32)cutInstr][(int)ArgNames.CadShapeName];
                param = ci.GetParam(paraIndex);
                _cadShapeName = new RDScopeItem(param.Value, param.Type);

                // An instruction that matches no branch keeps the shape fields from earlier calls,
                // and SHAPETYPE keeps its previous value.
                SHAPETYPE = ShapeType.CAD;
            }

            #region Fill cutting shape arguments

            //argFocusState
            paraIndex = SDKWrapper.ArgIndexCollect[(Int32)cutInstr][(int)ArgNames.ExFocusState];
            param = ci.GetParam(paraIndex);
            // Focus state is optional: an absent argument means NotDefined, and a present one
            // starts as NotTune.
            if (param == null || param.Value == null)
            {
                FDSTATE = TuningState.NotDefined;
            }
            else
            {
                FDSTATE = TuningState.NotTune;
                rdItem = new RDScopeItem(param.Value, param.Type);
            }
            // This entry sits at index 0 of the collection and is null when the focus state is
            // absent.
            _rdScopeCollect.Add(rdItem);


            //Arg featureId
            _FillRDCollect(ArgNames.FeatureId, ci, cutInstr);
            //Arg toPoint
            _FillRDCollect(ArgNames.ToPoint, ci, cutInstr);
            //argRefVectX
            _FillRDCollect(ArgNames.RefVectX, ci, cutInstr);
            //Arg argRefVectZ
            _FillRDCollect(ArgNames.RefVectZ, ci, cutInstr);
            //Arg argCutParam
            _FillRDCollect(ArgNames.CutParam, ci, cutInstr);
            //Arg argTableConf
            _FillRDCollect(ArgNames.udLSTableConf, ci, cutInstr);
            //Arg udCutParam
            _FillRDCollect(ArgNames.udCutParams, ci, cutInstr);
            //Arg offset
            _FillRDCollect(ArgNames.Offset, ci, cutInstr);
            //Arg argLeadParam
            _FillRDCollect(ArgNames.LeadParam, ci, cutInstr);
            //Arg argCutDirection
            _FillRDCollect(ArgNames.CutDirection, ci, cutInstr);
            //Arg argTool
            _FillRDCollect(ArgNames.Tool, ci, cutInstr);
            //Arg argWobj
            _FillRDCollect(ArgNames.WObj, ci, cutInstr);
            #endregion

            #region Init ILC state
            // initial ilc state to formtunestate
            paraIndex = SDKWrapper.ArgIndexCollect[(Int32)cutInstr][(int)ArgNames.ExILCState];
            param = ci.GetParam(paraIndex);
            // Only the presence of the ILC state argument is checked, not its value, unlike the
            // focus state check.
            if (param == null)
            {
                ILCSTATE = TuningState.NotDefined;
            }
            else
            {
                ILCSTATE = TuningState.NotTune;
            }
            #endregion

            // Always returns true; failures show up as exceptions instead.
            return true;
        }
    }
}
