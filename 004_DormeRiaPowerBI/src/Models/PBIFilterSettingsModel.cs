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

        
        public static readonly string BasicFilterStructureString;
       
    }
}
