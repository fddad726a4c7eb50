/*
 * Shared enumerations for cut direction, interface button layout and button types, form nail
 * images and lead types. Button types are single bits, so a form can collect several in one mask.
 */
namespace ProcessPac
{
	public enum eCutDirection
	{
		/// <summary>
		/// The sign gives the turning sense and the magnitude the i or o variant, so negating a
		/// value flips CW and CCW.
		/// </summary>
		iCW = 1, iCCW = -1, oCW = 2, oCCW = -2
	};

	public enum eInterfaceButtonLayout
	{
		LeftToRight,
		RightToLeft,
		TopToBottom,
		BottomToTop
	};

	public enum eInterfaceButtonType
	{	None		= 0x00000001,
		Close		= 0x00000002,
		Cancel		= 0x00000004,
		Modify		= 0x00000008,
		Nail		= 0x00000010,
		OnTool		= 0x00000020,
		Present		= 0x00000040,
		Calculate	= 0x00000080,
		OK			= 0x00000100,
		Apply		= 0x00000200,
        Add         = 0x00000400,
        SyncToStation = 0x00000800,
        SyncToVC    = 0x00001000,
        Invert = 0x00002000

	};

	public enum eInterfaceFormImages
    {   NotNailed   = 0x00000000,
        Nailed      = 0x00000001
	};

	public enum eLeadType
	{
		None,
		Linear,
		Arc
	}
}
