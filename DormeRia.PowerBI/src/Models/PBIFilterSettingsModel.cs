namespace DormeRia.PowerBI.Models
{
    /// <summary>
    /// One filter entry: a table, column and value, plus whether it is enabled.
    /// </summary>
    public class PBIFilterSettingsModel
    {
        public string Table { get; set; }
        public string Column { get; set; }
        public string Value { get; set; }
        public bool Enabled { get; set; }
        public PBIFilterType PBIFilterType { get; set; }
        /// <summary>
        /// The values as JSON, inserted as they are into the filter: array items for a table
        /// filter, one literal for a range filter.
        /// </summary>
        public string PBIFilterValuesInterpretation { get; set; }
        public int PBIRelativeDaysCount { get; set; }

        /// <summary>
        /// A basic filter on a placeholder target, filled in when the document filters are merged.
        /// </summary>
        public static readonly string BasicFilterStructureString = "{\"$schema\":\"http://powerbi.com/product/schema#basic\",\"target\":{\"table\":\"#TABLE#\",\"column\":\"#COLUMN#\"},\"operator\":\"In\",\"values\":[],\"filterType\":1}";

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
