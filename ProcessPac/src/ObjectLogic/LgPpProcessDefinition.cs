/*
 * Wraps a process definition: it flags the definition private through an object attribute and
 * finds the search type of the move instruction behind its first linear template.
 */
using ABB.Robotics.RobotStudio;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.RobotStudio.Stations;
using System.Windows.Forms;
using ProcessPac.ppSupport;

namespace ProcessPac.ObjectLogic
{
	/// <summary>
	/// Summary description for LgPpProcessDefinition.
	/// </summary>
	internal class LgPpProcessDefinition
	{
		public RsProcessDefinition ProcessDefinition;

		public LgPpProcessDefinition(RsProcessDefinition ProcessDefinition)
		{
			this.ProcessDefinition = ProcessDefinition;
		}

		

		public void SetToPrivate()
		{
			ObjAttributes.WriteInt(this.ProcessDefinition, "Private", 1);
		}

		

		/// <summary>
		/// The parent must be an RsTask. Only the first process template is examined. With no
		/// template, no linear template or no matching move instruction description, the result is
		/// NotDefined; otherwise it is that description's SearchType.
		/// </summary>
		public int SearchInstructionType
		{
			get
			{
				var Task = new LgTask((RsTask) this.ProcessDefinition.Parent);
				if (this.ProcessDefinition.ProcessTemplates.Count == 0)
					return (int) ppInstructionType.NotDefined;
				var TemplateBase = this.ProcessDefinition.ProcessTemplates[0].GetTemplate( MotionType.Linear);
				if (TemplateBase == null)
					return (int) ppInstructionType.NotDefined;
				
				var MoveInstDesc = Task.GetRsMoveInstructionDescription(TemplateBase.Name);
				if (MoveInstDesc == null)
					return (int) ppInstructionType.NotDefined;
				
				var MoveInstructionDescription = new LgPpMoveInstructionDescription(MoveInstDesc);
				return MoveInstructionDescription.SearchType;
			}
		}
	}
}
