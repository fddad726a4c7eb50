/*
 * Pairs a byte value with a position name, and displays the text that ResManager returns for that
 * name rather than the name itself.
 */
using System.Text;

namespace ProcessPac.TreeViewUserControls {
	class PpGapValidPosition {
        /// <summary>
        /// Value of selected position
        /// </summary>
		public byte Value;
        /// <summary>
        /// Position Description
        /// </summary>
		public string PositionName = "GAP_SHOW_NEVER";
		/// <summary>
		/// Leaves Value at zero and PositionName at its initial default.
		/// </summary>
		public PpGapValidPosition() {
		}

		public PpGapValidPosition(string PositionName, byte Value) {
			this.PositionName = PositionName;
			this.Value = Value;
		}

		/// <summary>
		/// The displayed text is looked up by PositionName on each call.
		/// </summary>
		public override string ToString() {
			return ResManager.GetString(PositionName);
		}
    }
}
