// Stand-in for Microsoft.Office.Interop.Outlook: Outlook with one mail open in an inspector whose editor is a Word
// document of the stand-in's Word, and only the members the add-in calls.
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlEditorType { olEditorWord }

    /// <summary>
    /// Outlook with one mail being written. A new application's mail is empty.
    /// </summary>
    public class Application
    {
        readonly Inspector _inspector = new Inspector();

        public string Version => "16.0";

        public Inspector ActiveInspector()
        {
            return _inspector;
        }
    }

    /// <summary>
    /// The window of the mail being written.
    /// </summary>
    public class Inspector
    {
        internal Inspector()
        {
        }

        public OlEditorType EditorType => OlEditorType.olEditorWord;

        /// <summary>
        /// The mail's body, a Word document with its own Word application.
        /// </summary>
        public dynamic WordEditor { get; } = new Word.Application().ActiveDocument;
    }
}
