// Stand-in for the robot controller's PC API: a named RAPID symbol (data, routine or module).
using System;

namespace ABB.Robotics.Controllers.RapidDomain
{
    public class RapidSymbol : NamedObject, IDisposable
    {
        private readonly string _name;
        private readonly SymbolTypes _type;

        internal RapidSymbol(string name, SymbolTypes type)
        {
            _name = name;
            _type = type;
        }

        public override string Name
        {
            get { return _name; }
        }

        public SymbolTypes Type
        {
            get { return _type; }
        }

        public void Dispose()
        {
        }
    }
}
