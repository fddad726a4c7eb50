/*
 * Builds one string from an instruction's arguments, each with a leading space: an enabled switch
 * becomes "\Name", an optional argument becomes "Name:=Value", and any other argument becomes its
 * bare value. Types and optionality come from the instruction description held by the task that
 * owns the instruction's procedure. If the instruction, procedure, task or description is missing,
 * the result is empty. An optional list of type names limits which arguments are written.
 */
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.ObjectLogic;

namespace ProcessPac.ppUserControls
{
    class ArgumentListFormatter
    {
        /// <summary>
        /// A null ShowDataType means no filtering, while a non-null empty array drops every
        /// argument. Example: with arguments in the order required "p10", optional "V" = "v100" and
        /// enabled switch "Conc", the result is " p10 V:=v100 \Conc".
        /// </summary>
        public static string GetFormattedArgumentList(RsInstruction instruction, string[] ShowDataType)
        {
            if (instruction == null) return string.Empty;

            RsPathProcedure procedure = instruction.Parent as RsPathProcedure;

            if (procedure == null) return string.Empty;

            RsTask task = procedure.Parent as RsTask;

            if (task == null) return string.Empty;

            string fmlist = string.Empty;

            System.Collections.ArrayList selectDataType = new System.Collections.ArrayList();

            if (ShowDataType != null)
            {
                selectDataType.AddRange(ShowDataType);
            }


            // The description supplies each argument's type and whether it is optional, so without
            // it no argument can be classified.
            RsInstructionDescription Description = task.InstructionDescriptions[instruction.Name];

            if (Description == null) return string.Empty;

            foreach (RsInstructionArgument argument in instruction.InstructionArguments)
            {
                string ArgumentType = LgInstruction.GetDataDeclarationArgumentType(Description, argument);

                // The filter matches the declared type name by exact string equality.
                if (ShowDataType != null && !selectDataType.Contains(ArgumentType)) continue;

                if (ArgumentType == "switch")
                {
                    // format switch argument
                    if (!SwitchIsPresent(argument)) continue;
                    fmlist += GetFormattedSwitchArgument(argument);
                }
                else
                {
                    if (LgInstruction.GetDataDeclarationArgumentOptional(Description, argument))
                    {
                        // format optional argument
                        if (argument.Value == string.Empty || !argument.Enabled) continue;
                        fmlist += GetFormattedOptionalArgument(argument);
                    }
                    else
                    {
                        // Required arguments are skipped just like optional ones when empty or
                        // disabled, so they can be absent from the output.
                        if (argument.Value == string.Empty || !argument.Enabled) continue;
                        fmlist += " "+argument.Value;
                    }
                }
            }
            return fmlist;
        }

        private static bool SwitchIsPresent(RsInstructionArgument arg)
        {
            if (arg == null) return false;
            return arg.Enabled;
        }

        private static string GetFormattedOptionalArgument(RsInstructionArgument arg)
        {
            if (arg == null) return string.Empty;
            // Example: Name "V" and Value "v100" give " V:=v100".
            return " " + arg.Name + ":=" + arg.Value;
        }

        private static string GetFormattedSwitchArgument(RsInstructionArgument arg)
        {
            if (arg == null) return string.Empty;

            // Example: Name "Conc" gives " \Conc"; the doubled backslash in the literal produces
            // one backslash.
            return " " + "\\" + arg.Name;
        }
    }
}
