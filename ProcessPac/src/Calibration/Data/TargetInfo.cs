/*
 * Holds one calibration target: the instruction argument it fills, the station object assigned,
 * its move instruction, reference frame and pose matrix.
 */
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ProcessPac.InstTemplates;
using ProcessPac.ppSupport;

namespace ProcessPac.Calibration.Data
{
    public class TargetInfo
    {
        public PpInstructionArgumentData TargetLabel { get; set; }

        public ProjectObject Target { get; set; }

        public Definition Instruction { get; set; }

        public ReferenceFrame ReferenceFrame { get; set; }

        public Matrix4 TargetMatrix4 { get; set; }
    }
}
