// Stand-in for the robot controller's PC API: where a program or motion pointer stands.
namespace ABB.Robotics.Controllers.RapidDomain
{
    public class ProgramPointer
    {
        private readonly string _module;
        private readonly string _routine;

        private readonly TextPosition _start;

        internal ProgramPointer(string module, string routine, TextPosition start)
        {
            _module = module;
            _routine = routine;
            _start = start;
        }

        public TextPosition Start
        {
            get { return _start; }
        }

        public string Module
        {
            get { return _module; }
        }

        public string Routine
        {
            get { return _routine; }
        }
    }
}
