// Stand-in for the robot controller's PC API: a RAPID data declaration of a module, with its current value.
namespace ABB.Robotics.Controllers.RapidDomain
{
    public class RapidData : RapidSymbol
    {
        private readonly Module _module;
        private readonly string _rapidType;
        private readonly int[] _dims;
        private string _text;
        private readonly bool _isLocal;
        private readonly bool _isTask;

        internal RapidData(Module module, RapidModuleParser.Decl decl, string text)
            : base(decl.Name, decl.Storage)
        {
            _module = module;
            _rapidType = decl.Type;
            _dims = decl.Dims;
            _isLocal = decl.IsLocal;
            _isTask = decl.IsTask;
            _text = text ?? RapidValues.Create(decl.Type, decl.Dims).ToString();
        }

        public event DataValueChangedEventHandler ValueChanged;

        public string ModuleName
        {
            get { return _module.Name; }
        }

        public string RapidType
        {
            get { return _rapidType; }
        }

        /// <summary>Declared TASK PERS.</summary>
        public bool IsTaskPers
        {
            get { return _isTask && Type == SymbolTypes.Persistent; }
        }

        internal bool IsLocal
        {
            get { return _isLocal; }
        }

        /// <summary>Array items are numbered from 1, as in RAPID.</summary>
        public int BaseIndex
        {
            get { return 1; }
        }

        public bool IsArray
        {
            get { return _dims != null && _dims.Length > 0; }
        }

        /// <summary>The value in RAPID literal form.</summary>
        public string StringValue
        {
            get { return _text; }
        }

        /// <summary>Each get returns a fresh copy; only a set writes to the controller.</summary>
        public IRapidData Value
        {
            get { return RapidValues.Parse(_rapidType, _dims, _text); }
            set
            {
                if (Type == SymbolTypes.Constant)
                {
                    throw new GeneralException("Constant " + Name + " cannot be written");
                }
                // Read back through the type so that a value of the wrong type is refused.
                string text = RapidValues.Parse(_rapidType, _dims, value.ToString()).ToString();
                _module.WriteValue(this, text);
                _text = text;
                DataValueChangedEventHandler handler = ValueChanged;
                if (handler != null)
                {
                    handler(this, new DataValueChangedEventArgs());
                }
            }
        }

        public IRapidData ReadItem(params int[] indices)
        {
            return ((ArrayData)Value).GetItem(indices);
        }

        public void WriteItem(IRapidData item, params int[] indices)
        {
            ArrayData array = (ArrayData)Value;
            array.SetItem(indices, item);
            Value = array;
        }
    }
}
