using System.Windows.Forms;
using ABB.Robotics.Tps.Windows.Forms;

namespace TpsView_SelbeVia
{
	/// <summary>
	/// This class is the base class of all visitors of a parameter table.
	///    VisitorShowTableEditor, for showing data of parameter table in the UI
	///    VisitorSaveTableEditor, for saving UI Information into parameter table obj.
	///    VisitorValid,for vaildating parameter table
	/// </summary>
	public abstract class LsVisitor
	{
		protected LsVisitor()
		{
			
		}

		public abstract bool VisitTable(object obj,CuttingParamTable table);
		public abstract bool VisitGroup(object obj,ParamGroup group);
		public abstract bool VisitAtt(object obj,ParamAtt att);
	}
}
