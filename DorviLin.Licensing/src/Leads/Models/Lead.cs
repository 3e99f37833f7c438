namespace DorviLin.Leads.Models
{
    /// <summary>
    /// A prospective customer, such as a user who started a trial; sent to the leads service.
    /// </summary>
    public class Lead
    {
        public string Application { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Source { get; set; }
        public string Message { get; set; }
        public string Company { get; set; }
        public string Country { get; set; }
        public string PhoneNumber { get; set; }
    }
}
