/*
 * Routes smart paste work from the active Outlook inspector to the Word editor behind it, and
 * hands the actual insertion and refresh to WordSmartPasteManager. The Outlook application is read
 * from GlobalContext and cached in a static field that every insertion call shares. Insertion acts
 * only when the inspector uses the Word editor; other editor types are ignored without error.
 * Refreshing passes the Word application found through the inspector, which is null when none can
 * be found.
 */
using DormeRia.Framework.Common.Utils;
using DormeRia.PowerBI.Addins.AddInBase.Managers;
using Microsoft.Office.Interop.Word;
using System;
using Outlook = Microsoft.Office.Interop.Outlook;


namespace DormeRia.PowerBI.Addins
{
    public class OutlookSmartPasteManager
    {
        private static Outlook.Application _officeApplication;
        internal static Outlook.Application OfficeApplication
        {
            get
            {
                // Once cached, the application is returned without reading GlobalContext again.
                if (_officeApplication != null)
                {
                    return _officeApplication;
                }

                _officeApplication = GlobalContext.Application as Outlook.Application;
                // If the cast gives null, the field stays null, so a later access repeats the
                // lookup.
                Assert.IsNotNull(_officeApplication, "OfficeApplication cannot be null");

                return _officeApplication;
            }
        }

        /// <summary>
        /// Insert shape that can be smart paste item into current Word doc selection.
        /// </summary>
        /// <param name="item">SmartPasteItem</param>
        /// <param name="oAnchorRange">range obj in Word doc</param>
        /// <param name="moveSelectionToNextLine">whether to move the Word doc selection</param>
        internal static void InsertSmartPasteItemShape(SmartPasteItem item, object oAnchorRange = null, bool moveSelectionToNextLine = true)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            if (string.IsNullOrEmpty(item.TemporaryImageFilePath))
            {
                throw new ArgumentNullException("imagePath");
            }

            var activeInspector = OfficeApplication.ActiveInspector();

            // Only the Word editor case is handled; for any other editor type the method returns
            // without inserting anything.
            switch (activeInspector.EditorType)
            {
                case Outlook.OlEditorType.olEditorWord:
                    // Get Selection from Word Editor
                    Document wordDocument = activeInspector.WordEditor;
                    WordSmartPasteManager.InsertSmartPasteItemShape(wordDocument.Application, item, oAnchorRange, moveSelectionToNextLine);
                    break;
            }

        }

        public static Microsoft.Office.Interop.Word.Application GetEditorWordApplication()
        {
            // Get Active Outlook Inspector
            Outlook.Application outlookApplication = GlobalContext.Application as Outlook.Application;
            if (outlookApplication != null)
            {
                // The null-conditional calls turn a missing inspector or Word editor into a null
                // result instead of an exception.
                var activeInspector = outlookApplication?.ActiveInspector();

                Document wordDocument = activeInspector?.WordEditor;
                return wordDocument?.Application;
            }

            // Also reached when the global application is not an Outlook application.
            return null;
        }

        internal static void RefreshSmartPasteItemCollection(SmartPasteItemCollection checkedItems)
        {
            // The Word application may be null here and is passed on unchanged.
            WordSmartPasteManager.RefreshSmartPasteItemCollection(GetEditorWordApplication(), checkedItems);
        }
    }
}
