/*
 * Wraps a RobotStudio instruction template and answers two questions about it: whether the move
 * instruction it is based on declares a given parameter, and whether its "Wire" argument is
 * switched on. The instruction description is looked up by the template's name in the task reached
 * three parents up from the template. Any failure in that lookup yields null, and both queries
 * then report false instead of throwing.
 */
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio;

namespace ProcessPac.ObjectLogic
{
    public class LgInstructionTemplate
    {
        /// <summary>
        /// Every query reads through this template, and GetMoveInstructionDescription expects its
        /// third parent to be an RsTask.
        /// </summary>
        public ABB.Robotics.RobotStudio.Stations.RsInstructionTemplate InstructionTemplate;

        public LgInstructionTemplate(ABB.Robotics.RobotStudio.Stations.RsInstructionTemplate InstructionTemplate)
        {
            this.InstructionTemplate = InstructionTemplate;
        }
        public bool WireArgumentOn
        {
            get
            {
                // True only when three checks all pass: the description is a move instruction, it
                // declares a "Wire" parameter, and the template holds an enabled "Wire" argument;
                // any failed step gives false.
                RsMoveInstructionDescription moveInstructionDescription = this.GetMoveInstructionDescription();
                if (moveInstructionDescription == null)
                {
                    return false;
                }
                if (moveInstructionDescription.FindInstructionParameter("Wire") == null)
                {
                    return false;
                }
                RsInstructionArgument instructionArgument = this.GetInstructionArgument("Wire");
                return instructionArgument != null && instructionArgument.Enabled;
            }
        }
        /// <summary>
        /// Checks the parameters declared by the instruction description, not the template's own
        /// arguments, so it can return true for an argument the template does not hold or has
        /// disabled.
        /// </summary>
        public bool HasArgument(string ArgumentName)
        {
            RsMoveInstructionDescription moveInstructionDescription = this.GetMoveInstructionDescription();
            if (moveInstructionDescription == null)
            {
                return false;
            }
            if (moveInstructionDescription.FindInstructionParameter(ArgumentName) != null)
            {
                return true;
            }
            return false;
        }
        private RsInstructionArgument GetInstructionArgument(string ArgumentName)
        {
            // The Contains check makes an unknown name return null rather than going to the
            // indexer.
            if (this.InstructionTemplate.InstructionArguments.Contains(ArgumentName))
            {
                return this.InstructionTemplate.InstructionArguments[ArgumentName];
            }
            return null;
        }
        private RsMoveInstructionDescription GetMoveInstructionDescription()
        {
            try
            {
                // A failed cast or lookup throws here and is swallowed by the empty catch, so the
                // caller just sees null.
                RsInstructionDescription instructionDescription = ((RsTask)(this.InstructionTemplate.Parent.Parent.Parent)).InstructionDescriptions[this.InstructionTemplate.Name];
                // Descriptions that are not move instructions are treated the same as a failed
                // lookup.
                if (instructionDescription is RsMoveInstructionDescription)
                {
                    return (RsMoveInstructionDescription)instructionDescription;
                }
                return null;
            }
            catch
            {
            }
            return null;
        }
    }
}
