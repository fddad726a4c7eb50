using System;

namespace ProcessPac.PathViews
{
	public enum InstNonMoveType
	{
		/// <summary>
		/// Rapid is 0; the rest follow as 1 to 5.
		/// </summary>
		Rapid = 0,
		RecoveryPosReset,
		RecoveryPosSet,
		SyncMoveOff,
		SyncMoveOn,
		WaitSyncTask
	};

	public enum eFormType
	{	None,
		CreateData,
		EditData,
		ShowInfo
	}
		
	/// <summary>
	/// Values rise with speed from 0 to 4, so they can be compared numerically.
	/// </summary>
	public enum eMoveToSpeed
	{	Slowest	= 0,
		Slow	= 1,
		Normal	= 2,
		Fast	= 3,
		Fastest	= 4
	}
		
	/// <summary>
	/// Only OK is 0; any nonzero value means the operation did not complete.
	/// </summary>
	public enum eOperationResult
	{	OK			= 0,
		UserAbort	= 1,
		Failed		= 2,
		Error		= 3
	}
	
	/// <summary>
	/// These are indexes starting from 0 of toolbar buttons. They relate to an
	/// index in the toolbar images.
	/// </summary>
	public enum eToolBarImage
	{	SetViewCenter			= 19,
		ActiveDataForm			= 11,
		InsertProcSection       =  9,
		InsertProcInst          =  8,
		InsertAirInst           =  8,
		InsertSearchInst        =  8,
		EditInstForm			=  5,
		EditPosForm				=  7,
		EditOrientForm			=  6,
		EditExtAxForm			=  4,
		Cut						=  3,
		Copy					=  2,
		PasteOn					= 15,
		PasteOff				= 16,
		ConfigAutoCalcOn		=  1,
		ConfigAutoCalcOff		=  0,
		ConfigCheck				= 24,
		ConfigSet				=  5,
		ArmElbowUpInFront		= 24,
		ArmElbowUpBehind		= 23,
		ArmElbowDownInFront		= 22,
		ArmElbowDownBehind		= 21,
		WristPositive			= 29,
		WristNegative			= 28,
		ToolPositive			= 27,
		ToolNeutral				= 26,
		ToolNegative			= 25,
		ExecJumpTo              = 12,
		ExecJumpToRev           = 10,
		ExecMoveTo              = 14,
		ExecMoveToRev           = 13,
		ExecPath				= 18,
		ExecStop				= 20,
		CutCircle				= 30,
		CutWristCircle			= 31,
		CutRect					= 32,
		CutSlot					= 33,
		CutHex					= 34,
		CutCad					= 35
	}

    /// <summary>
    /// This Enum is used to work around the problems with the tool windows recalling the hidden window data.
    /// </summary>
    public enum eToolWindowShownHiddenOperator
    { CreateCancelButton = 0, TabChange = 1, Others = 3 };

	public enum eUserControlType
	{	None,
		CreateTarget,
		CreateInstruction,
		EditTarget,
		EditInstruction,
		EditTemplate,
		ShowInfo
	}
	
}
