// Stand-in for Microsoft Office Core (office.dll, namespace Microsoft.Office.Core): the shared enums, the custom
// document properties and the ribbon interfaces that the add-in uses. Properties live in memory with their document.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoTrue = -1, msoFalse = 0, msoCTrue = 1 }

    public enum MsoFlipCmd { msoFlipHorizontal = 0, msoFlipVertical = 1 }

    public enum MsoZOrderCmd { msoSendBackward = 3 }

    public enum MsoLineDashStyle { msoLineSolid = 1 }

    public enum MsoPictureColorType { msoPictureAutomatic = 1 }

    public enum MsoShapeType { msoPicture = 13 }

    public enum MsoDocProperties { msoPropertyTypeString = 4 }

    /// <summary>
    /// The custom properties of one document. Enumerating walks the collection by index, as Office does, so a property
    /// deleted meanwhile moves the next one into its place.
    /// </summary>
    public class DocumentProperties : IEnumerable
    {
        internal readonly List<DocumentProperty> Items = new List<DocumentProperty>();

        public DocumentProperty Add(string Name, bool LinkToContent, MsoDocProperties Type, object Value)
        {
            var property = new DocumentProperty(this, Name, Value);
            Items.Add(property);
            return property;
        }

        public IEnumerator GetEnumerator()
        {
            for (var i = 0; i < Items.Count; i++)
                yield return Items[i];
        }
    }

    public class DocumentProperty
    {
        readonly DocumentProperties _owner;

        internal DocumentProperty(DocumentProperties owner, string name, object value)
        {
            _owner = owner;
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public dynamic Value { get; set; }

        public void Delete()
        {
            _owner.Items.Remove(this);
        }
    }

    /// <summary>
    /// Implemented by an add-in's ribbon: the host asks it for the ribbon XML.
    /// </summary>
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }

    /// <summary>
    /// The ribbon control that a callback is called for, as the host hands it in.
    /// </summary>
    public interface IRibbonControl
    {
        string Id { get; }

        string Tag { get; }
    }

    /// <summary>
    /// The host's ribbon, handed to the ribbon's onLoad callback; Invalidate makes the host read the callbacks again.
    /// </summary>
    public interface IRibbonUI
    {
        void Invalidate();
    }
}
