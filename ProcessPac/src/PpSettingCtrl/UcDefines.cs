/*
 * Form modes and button visibility choices for the setting user controls.
 */
namespace ProcessPac.PpSettingCtrl
{
	public enum eFormType
	{	None,
		CreateData,
		EditData,
		ShowInfo
	}

	public enum eUCShowButtonType
	{
		ShowAll = 0,
		HideAll,
		ShowApply,
		ShowApplyCancelOnly
	}
}
