namespace DormeRia.PowerBI.Addins
{
    /// <summary>
    /// The saved state of a visual's tree node. The main form keeps a list of them and reads none yet.
    /// </summary>
    public class PbiVisualNodeState
    {
    }
}
