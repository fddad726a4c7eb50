namespace ProcessPac.ObjectLogic
{
    /// <summary>
    /// How a search move instruction finds the product: along a plane or in a volume.
    /// </summary>
    public enum ppProductInstructionSearchType
    {
        NotDefined = -1,
        PlaneProduct = 1,
        VolumeProduct = 2
    }
}
