/*
 * Reads a search type out of a move instruction description's information text.
 */
using System;
using ABB.Robotics.RobotStudio.Stations;

namespace ProcessPac.ObjectLogic
{
	/// <summary>
	/// Summary description for LgPpMoveInstructionDescription.
	/// </summary>
	internal class LgPpMoveInstructionDescription
	{
		public RsMoveInstructionDescription MoveInstructionDescription;

		public LgPpMoveInstructionDescription(RsMoveInstructionDescription MoveInstructionDescription)
		{
			this.MoveInstructionDescription = MoveInstructionDescription;
		}

		

		/// <summary>
		/// The first marker found wins, so text holding both markers gives PlaneProduct, and text
		/// holding neither gives NotDefined.
		/// </summary>
		public int SearchType
		{
			get
			{
				if (this.MoveInstructionDescription.InformationText.Contains("SearchType=1") )
					return (int) ppProductInstructionSearchType.PlaneProduct;
				else if (this.MoveInstructionDescription.InformationText.Contains("SearchType=2") )
					return (int) ppProductInstructionSearchType.VolumeProduct;
				else
					return (int) ppProductInstructionSearchType.NotDefined;
			}
		}
	}
}
