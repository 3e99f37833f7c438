namespace DormeRia.PowerBI.Addins
{
    public static class Constants
    {
        /// <summary>
        /// A filter with no value: the script receives null, and the filter editors show an empty
        /// box for it.
        /// </summary>
        public const string DefaultEmptyFilterValue = "null";

        public static class AddInLogger
        {
            /// <summary>
            /// The add-in's folder under the user's application data, the same one the logs, the
            /// preferences and the temporary pages use.
            /// </summary>
            public const string AddInDataFolderName = @"DormeRia\PBITilesProDesktop";
        }
    }
}
