namespace DormeRia.PowerBI.Addins
{
    /// <summary>
    /// What a tree refresh reloads: the selected report, or the whole workspace it belongs to.
    /// </summary>
    public enum RefreshMode
    {
        ReportOnly,
        GroupOnly
    }
}
