namespace UpdateDeal
{
    /// <summary>
    /// Empty type with no members; nothing in the library refers to it.
    /// </summary>
    public class UpdateDealPlaceholder
    {

    }
}
