/*
 * Wraps a single instruction and provides static helpers that find an instruction's arguments by
 * name or by data type, and that read each argument's declared type and optional flag from the
 * instruction description. The writing helpers change an argument's value and enabled state, and
 * the rule depends on whether the declaration is a switch, optional or required. Lookups that find
 * nothing return null, an empty string or false.
 */
using System;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.Math;

using ProcessPac.WELSAVO;
using ProcessPac.ppSupport;

namespace ProcessPac.ObjectLogic
{
	public class LgInstruction
	{
		public RsInstruction Instruction;

		public LgInstruction(RsInstruction Instruction)
		{
			this.Instruction = Instruction;
		}

		public bool IsPpMoveInstruction
		{
			get
			{
				try
				{
					// A move counts only when LgMoveInstruction reports a to-point or a joint
					// position; other instructions and any exception give false.
					if (Instruction is RsMoveInstruction)
					{
						LgMoveInstruction LgMove = new LgMoveInstruction(((RsMoveInstruction)Instruction));
						if (LgMove.HasToPoint) return true;
						if (LgMove.HasJointPos) return true;

						return false;
					}
					else
						return false;
				}

				catch
				{
					return false;
				}
			}

		}

		public void ModifyArgument(PpInstructionArgumentData InstArgData)
		{
			try
			{
				// Chosen by position, not by name: a switch gets only its enabled flag, an
				// optional argument gets both the flag and the value, and a required one only its
				// value; any exception is logged as a warning.
				RsInstructionArgument Argument = Instruction.InstructionArguments[InstArgData.ArgumentIndex];
				if (Argument != null)
				{
					if (InstArgData.DataType.ToLower() == "switch")
						Argument.Enabled = InstArgData.Enabled;
					else if (InstArgData.Optional)
					{
						Argument.Enabled = InstArgData.Enabled;
						Argument.Value = InstArgData.Value;
					}
					else
						Argument.Value = InstArgData.Value;
				}
			}
			catch (Exception Ex)
			{
                MainClass.OutputLog(LogMessageSeverity.Warning, "ModifyArgument: ", Ex.Message);
			}
		}

		public void ModifyArgumentByParameterName(PpInstructionArgumentData InstArgData)
		{
			try
			{
				RsInstructionArgument Argument = null;

				for (int i = 0; i < Instruction.InstructionArguments.Count; i++)
				{
					Argument = Instruction.InstructionArguments[i];
					if (Argument.Name == InstArgData.ParameterName)
						break;
				}
				// When no name matched, the loop leaves the last argument here, so it is cleared
				// instead of changed; with no arguments it stays null.
				if (Argument != null && Argument.Name != InstArgData.ParameterName)
					Argument = null;

				if (Argument != null)
				{
					if (InstArgData.DataType.ToLower() == "switch")
						Argument.Enabled = InstArgData.Enabled;
					else if (InstArgData.Optional)
					{
						Argument.Enabled = InstArgData.Enabled;
						Argument.Value = InstArgData.Value;
					}
					else
						Argument.Value = InstArgData.Value;
				}
			}
			catch (Exception Ex)
			{
				MainClass.OutputLog(LogMessageSeverity.Warning, "ModifyArgument: ", Ex.Message);
			}
		}

		/// <summary>
		/// A missing instruction or argument gives an empty string, which looks the same as an
		/// argument whose value is empty.
		/// </summary>
		public static string GetArgumentValueByArgName(RsInstruction instruction, string ArgumentName)
		{
			RsInstructionArgument argument = GetInstructionArgument(instruction, ArgumentName);
			if (argument != null)
				return argument.Value;
			else
				return string.Empty;
		}

		public static void SetArgumentValueByArgName(RsTask Task, RsInstruction instruction, string ArgumentName, string Value)
		{
			RsInstructionArgument argument = GetInstructionArgument(instruction, ArgumentName);
			if (argument != null)
			{
				// An optional argument is enabled exactly when the new value is non-empty, so ""
				// disables it, while a required argument only gets the value; the description is
				// looked up in the task by the instruction's name.
				if (GetDataDeclarationArgumentOptional(Task, instruction, argument.Name))
				{
					if (Value != string.Empty)
					{
						argument.Enabled = true;
					}
					else
					{
						argument.Enabled = false;
					}
				}
				argument.Value = Value;
			}
		}

		public static RsInstructionArgument GetInstructionArgument(RsInstruction instruction, string ArgumentName)
		{
			// Names are compared ignoring case, unlike the declaration lookups below, which need
			// an exact match; the first match wins.
			if (instruction == null) return null;
			for (int i = 0; i < instruction.InstructionArguments.Count; i++)
			{
				if (instruction.InstructionArguments[i].Name.ToLower() == ArgumentName.ToLower())
				{
					return instruction.InstructionArguments[i];
				}
			}
			return null;
		}

		public static string GetDataDeclarationArgumentType(RsInstructionDescription instrDesc, RsInstructionArgument arg)
		{
			if (instrDesc == null || arg == null) return string.Empty;
			return GetDataDeclarationArgumentType(instrDesc, arg.Name);
		}

		public static string GetDataDeclarationArgumentType(RsInstructionDescription instrDesc, string argName)
		{
			if (instrDesc == null || argName == null) return string.Empty;

			// Searches every group in order and returns the data type of the first parameter with
			// exactly this name; an empty string means it was not found.
			foreach (RsInstructionParameterGroup paramgrp in instrDesc.InstructionParameterGroups)
			{
				foreach (RsInstructionParameter param in paramgrp.InstructionParameters)
				{
					if (param.Name == argName)
					{
						return param.DataType;
					}
				}
			}
			return string.Empty;
		}

		public static bool GetDataDeclarationArgumentOptional(RsInstructionDescription instrDesc, RsInstructionArgument arg)
		{
			if (instrDesc == null || arg == null) return false;
			return GetDataDeclarationArgumentOptional(instrDesc, arg.Name);
		}

        public static bool GetDataDeclarationArgumentOptional(RsTask task, RsInstruction Instruction, string argName)
        {
            return GetDataDeclarationArgumentOptional(task.InstructionDescriptions[Instruction.Name], argName);

        }
        /// <summary>
        /// False means either not optional or not declared, and callers cannot tell the two apart.
        /// </summary>
        public static bool GetDataDeclarationArgumentOptional(RsInstructionDescription instrDesc, string argName)
		{
			if (instrDesc == null || argName == null) return false;

			foreach (RsInstructionParameterGroup paramgrp in instrDesc.InstructionParameterGroups)
			{
				foreach (RsInstructionParameter param in paramgrp.InstructionParameters)
				{
					if (param.Name == argName)
					{
						return param.Optional;
					}
				}
			}
			return false;
		}


		/// <summary>
		/// Matches parameters by data type, not by name, ignoring case, then returns the
		/// instruction's argument named after the first such parameter; lookup failures are logged
		/// and give null.
		/// </summary>
		public static RsInstructionArgument GetDataDeclarationArgument(RsTask Task, RsInstruction Instruction, string argumentName)
		{
			try
			{
				RsInstructionDescription instrDesc = Task.InstructionDescriptions[Instruction.Name];
				if (instrDesc == null) return null;
				foreach (RsInstructionParameterGroup paramgrp in instrDesc.InstructionParameterGroups)
				{
					foreach (RsInstructionParameter param in paramgrp.InstructionParameters)
					{
						if (param.DataType.ToLower() == argumentName.ToLower())
						{
							return Instruction.InstructionArguments[param.Name];
						}
					}
				}
			}
			catch (Exception Ex)
			{
				MainClass.OutputLog("Exception occured: ", Ex.Message);
			}
			return null;

		}


    } // class

}
