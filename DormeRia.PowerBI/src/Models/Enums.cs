namespace DormeRia.PowerBI.Models
{
    /// <summary>
    /// Kind of a catalog element; the synonyms are equal values.
    /// </summary>
    public enum PbiElementType
    {
        Unknown,
        Group,
        LazyGroup,
        LazyLoadGroup = LazyGroup,
        Dashboard,
        DashboardTile,
        Tile = DashboardTile,
        Report,
        ReportPage,
        Page = ReportPage,
        ReportVisual,
        Visual = ReportVisual,
        ReportServer,
        PaginatedReport
    }

    public enum PBIRenderItemResultStatus
    {
        Unknown,
        Successfully,
        SuccessfullyPartially,
        Canceled,
        ReportError,
        CommunicationError,
        Failed,
        Unavailable
    }

    /// <summary>
    /// How the embed script is given the access token.
    /// </summary>
    public enum TokenType
    {
        Aad,
        Embed
    }

    public enum ExportDataType
    {
        Summarized,
        Underlying
    }

    public enum PBIFilterType
    {
        None,
        Table,
        Range,
        RelativeDate
    }

    public enum RenderSizeMode
    {
        Maximum,
        Fixed,
        ProportionalWidth,
        ProportionalHeight
    }

    public enum PbiRenderableElementType
    {
        Unknown,
        DashboardReportTile
    }
}
