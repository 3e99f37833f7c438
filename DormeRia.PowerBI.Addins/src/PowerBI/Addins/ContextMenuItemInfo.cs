/*
 * Holds a context menu entry's id, label, data and data type as settable strings, with no logic.
 */
namespace DormeRia.PowerBI.Addins
{
    public class ContextMenuItemInfo
    {
        public string Data { get; set; }
        public string DataType { get; set; }
        public string Id { get; set; }
        public string Label { get; set; }

    }
}
