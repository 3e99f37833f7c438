namespace DorviLin.Leads.Services
{
    public class LeadsServiceOptions
    {
        /// <summary>
        /// The address leads are posted to; blank uses the built-in default.
        /// </summary>
        public string LeadsApiUrl { get; set; }
    }
}
