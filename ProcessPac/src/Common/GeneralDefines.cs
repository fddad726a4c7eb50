/*
 * Bit-flag project file types that can be OR-combined into one mask, plus feature levels.
 */
using System;

namespace ProcessPac.Common
{
	[Flags]
	public enum ProjectFileTypes
	{	rsstn	= 0x00000001,
		rslib	= 0x00000002,
		rsxml	= 0x00000004,
		rspag	= 0x00000008,
		mod		= 0x00000040,
		cfg		= 0x00000080
	};

	public enum FeatureLevel 
	{	Online, 
		Free, 
		Full 
	};
    
}
