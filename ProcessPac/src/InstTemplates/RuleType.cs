/*
 * Rule categories numbered 1 to 5; despite the hex notation they are plain sequential values, not
 * combinable bits.
 */
namespace ProcessPac.InstTemplates
{
    #region Rule Defines
    public enum RuleType
    {   Gen2D           = 0x0001, 
        Special2D       = 0x0002, 
        Gen3D           = 0x0003,
        Special3D       = 0x0004,
        SpecialPiercing = 0x0005
    };
	#endregion
}
