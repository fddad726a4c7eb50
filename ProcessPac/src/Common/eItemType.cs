namespace ProcessPac.Common
{
    /// <summary>
    /// Item kinds of the path view that PathItem.eType does not name.
    /// </summary>
    public enum eItemType
    {
        TaskEnd = 4096
    }
}
