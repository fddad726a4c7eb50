// Stand-in for the robot controller's PC API: what a RAPID symbol search looks for.
namespace ABB.Robotics.Controllers.RapidDomain
{
    public class RapidSymbolSearchProperties
    {
        private SymbolTypes _types = SymbolTypes.All;
        private bool _inUse;

        public SymbolSearchMethod SearchMethod = SymbolSearchMethod.Block;
        /// <summary>Global symbols are found when true, LOCAL ones of the searched module either way.</summary>
        public bool GlobalSymbols = true;
        /// <summary>Every declaration here is at module level, so there is nothing deeper to search.</summary>
        public bool Recursive;

        public static RapidSymbolSearchProperties CreateDefault()
        {
            return new RapidSymbolSearchProperties();
        }

        public static RapidSymbolSearchProperties CreateDefaultForRoutine()
        {
            RapidSymbolSearchProperties p = new RapidSymbolSearchProperties();
            p.Types = SymbolTypes.Routine;
            return p;
        }

        public static RapidSymbolSearchProperties CreateDefaultForRoutine(bool inUse)
        {
            RapidSymbolSearchProperties p = CreateDefaultForRoutine();
            p.InUse = inUse;
            return p;
        }

        public SymbolTypes SymbolType
        {
            get { return _types; }
            set { _types = value; }
        }

        public SymbolTypes Types
        {
            get { return _types; }
            set { _types = value; }
        }

        /// <summary>Only symbols that are referenced somewhere; RAPID is not analysed here, so every symbol counts as in use.</summary>
        public bool IsInUse
        {
            get { return _inUse; }
            set { _inUse = value; }
        }

        public bool InUse
        {
            get { return _inUse; }
            set { _inUse = value; }
        }
    }
}
