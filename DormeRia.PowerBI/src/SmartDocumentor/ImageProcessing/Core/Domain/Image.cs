namespace SmartDocumentor.ImageProcessing.Core.Domain
{
    /// <summary>
    /// Default image processing parameters.
    /// </summary>
    internal static class Image
    {
        public const float DEFAULT_SAUVOLA_TH_FACTOR = 0.12f;
        public const int DEFAULT_SAUVOLA_WINDOW_SIZE = 12;
    }
}
