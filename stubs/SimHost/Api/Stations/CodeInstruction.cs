// Stand-in for the simulation host's station model: an instruction written into the RAPID code (the base of move and action instructions).
namespace ABB.Robotics.RobotStudio.Stations
{
    public class CodeInstruction : RsInstruction
    {
    }
}
