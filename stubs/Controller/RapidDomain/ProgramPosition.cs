// Stand-in for the robot controller's PC API: a place in a task's program (module, routine, text range).
namespace ABB.Robotics.Controllers.RapidDomain
{
    public class ProgramPosition
    {
        private readonly string _module;
        private readonly string _routine;
        private readonly TextRange _range;

        internal ProgramPosition(string module, string routine, TextRange range)
        {
            _module = module;
            _routine = routine;
            _range = range;
        }

        public string Module
        {
            get { return _module; }
        }

        public string Routine
        {
            get { return _routine; }
        }

        public TextRange Range
        {
            get { return _range; }
        }
    }
}
