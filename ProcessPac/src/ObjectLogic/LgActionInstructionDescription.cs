/*
 * Wraps an action instruction description and, given a template name, builds a flat array of
 * parameter data by walking every parameter group in order. Index-based accessors map a position
 * in that array back to the description's parameter, or to the template's argument, by parameter
 * name. The class can also set or remove attribute keys on the description, and can tell whether
 * the description is a plain procedure call.
 */
using System;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;

using ProcessPac;
using ProcessPac.ppSupport;

namespace ProcessPac.ObjectLogic
{
	public class LgActionInstructionDescription
	{
		public RsActionInstructionDescription ActionInstructionDescription;
		public RsInstructionTemplate InstructionTemplate;
		public InstructionParameterData[] InstructionParameterDatas;

		const string cKeyPrivate = "Private";
		const string cKeyExcludeFromRapidNameValidation = "ExcludeFromRapidNameValidation";
	
            /// <summary>
            /// Leaves the template and the parameter array null, so InstructionParameter and
            /// InstructionArgument work only on objects built with the two-argument constructor.
            /// </summary>
            public LgActionInstructionDescription(RsActionInstructionDescription ActionInstructionDescription)
		{
			this.ActionInstructionDescription = ActionInstructionDescription;
			InstructionTemplate = null;
			InstructionParameterDatas = null;
		}

		public LgActionInstructionDescription(RsActionInstructionDescription ActionInstructionDescription, 
			string TemplateName)
		{
			this.ActionInstructionDescription = ActionInstructionDescription;
			// The template must be found before the parameter walk, because the walk reads its
			// argument count; a name that matches no template leaves it null, and the next call
			// then dereferences null.
			InstructionTemplate = ActionInstructionTemplate(TemplateName);
			InstructionParameterDatas = UpdateInstructionParameterDatas();
		}


		public RsInstructionParameter InstructionParameter(int Index)
		{
			return ActionInstructionDescription.FindInstructionParameter(InstructionParameterDatas[Index].ParameterName);
		}

		public RsInstructionArgument InstructionArgument(int Index)
		{
			return InstructionTemplate.InstructionArguments[InstructionParameterDatas[Index].ParameterName];
		}

		private InstructionParameterData[] UpdateInstructionParameterDatas()
		{
			if (InstructionTemplate.InstructionArguments.Count > 0)
			{
				InstructionParameterData[] NewInstructionParameterDatas;

				// The array is sized by the template's argument count but filled with every
				// parameter of every group, so the two counts must be equal; more parameters than
				// arguments would overflow it.
				NewInstructionParameterDatas = new InstructionParameterData[InstructionTemplate.InstructionArguments.Count];
				int Count = 0;
				
				for (int I = 0; I < ActionInstructionDescription.InstructionParameterGroups.Count; I++)
				{
					RsInstructionParameterGroup Group = ActionInstructionDescription.InstructionParameterGroups[I];
					for (int J = 0; J < Group.InstructionParameters.Count; J++)
					{
						RsInstructionParameter Param = Group.InstructionParameters[J];
						// J is the position within the group, so each group starts again at 0, and
						// this decides which prefix an optional parameter gets.
						NewInstructionParameterDatas[Count] = new InstructionParameterData(Param.Name, Param.Optional, Group.InstructionParameters.Count, J);
						Count++;
					}
				}
				return NewInstructionParameterDatas;
			}
			else 
				return null;
	
		}

		private RsInstructionTemplate ActionInstructionTemplate(string TemplateName)
		{
			// The match is exact and case-sensitive, and the first matching template wins.
			for (int I = 0; I < ActionInstructionDescription.InstructionTemplates.Count; I++)
				if (ActionInstructionDescription.InstructionTemplates[I].Name == TemplateName)
					return ActionInstructionDescription.InstructionTemplates[I];
			return null;

		}
            public void RemovePrivateKey()
            {
                // The key is removed only when it currently reads 1; the
                // ExcludeFromRapidNameValidation key written by SetPrivateKey stays in place.
                if (ObjAttributes.ReadInt(ActionInstructionDescription, cKeyPrivate) == 1)
                {
                    ObjAttributes.Remove(ActionInstructionDescription, cKeyPrivate);
                }
            }

            public void SetPrivateKey()
            {
                ObjAttributes.WriteInt(ActionInstructionDescription, cKeyPrivate, 1);
                ObjAttributes.WriteInt(ActionInstructionDescription, cKeyExcludeFromRapidNameValidation, 1);
            }

		
            public bool IsPathProcedureCall
            {
                get
                {
                    try
                    {
                        if (ActionInstructionDescription != null)
                        {
                            // True only for an information text of exactly "PROC" with a single
                            // template that takes no arguments; any exception while reading these
                            // gives false.
                            if (ActionInstructionDescription.InformationText == "PROC" &&
                                ActionInstructionDescription.InstructionTemplates.Count == 1 &&
                                ActionInstructionDescription.InstructionTemplates[0].InstructionArguments.Count == 0)
                            {
                                return true;
                            }
                            return false;
                        }
                        return false;
                    }
                    catch
                    {
                        return false;
                    }
                }
            }
	} // Class
}
