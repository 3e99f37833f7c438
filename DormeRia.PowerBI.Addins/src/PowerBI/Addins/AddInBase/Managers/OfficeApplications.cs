namespace DormeRia.PowerBI.Addins.AddInBase.Managers
{
    /// <summary>
    /// The Office program that hosts the add-in.
    /// </summary>
    public enum OfficeApplications
    {
        Powerpoint,
        Word,
        Outlook
    }
}
