namespace DormeRia.PowerBI.Models
{
    /// <summary>
    /// An element of the Power BI catalog tree (workspace, dashboard, report, tile...).
    /// </summary>
    public interface IPbiElement
    {
        PbiElementType ElementType { get; }
        object Tag { get; set; }
        string Title { get; set; }
    }
}
