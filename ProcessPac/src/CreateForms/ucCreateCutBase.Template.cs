using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.RobotConfigurationTools;

namespace ProcessPac.CreateForms
{
	/// <summary>
	/// The shape-specific half of the cut form: each shape (hole, rectangle, slot, hexagon,
	/// 2D shape) gives its inputs, its frame, its preview and the instructions it creates.
	/// </summary>
	public abstract partial class ucCreateCutBase
	{
		/// <summary>
		/// Fills posInputData and posInputs and the template picture; the constructor calls it
		/// before BuildControls lays the inputs out.
		/// </summary>
		protected abstract void InitCutTemplate();

		/// <summary>
		/// Activates the position inputs for the shape and starts picking at the first one.
		/// </summary>
		protected abstract void ActivateGeometryTemplate();

		/// <summary>
		/// Computes the cut frame (center, normal, cutFrameX/Y, size) from the picked positions;
		/// sets infoLevel and msgErrorWarning when the input is not valid.
		/// </summary>
		protected abstract void UpdateMatrix();

		/// <summary>
		/// Fills cbActiveProcess with the instruction definitions of the task that fit the shape.
		/// </summary>
		protected abstract void AddRsInstructionTemplates(RsTask Task);

		/// <summary>
		/// Draws the preview of the cut at the current frame.
		/// </summary>
		protected abstract IndicatorObject CreateGeometryTemplate();

		/// <summary>
		/// Creates the cut instruction and its targets before InstBefore (at the end when null);
		/// LastIndex is advanced by each instruction added.
		/// </summary>
		protected abstract bool CreateCutInstruction(RsTask Task, RsInstruction InstBefore, ref int LastIndex, RobotConfiguration ConfigSetting);
	}
}
