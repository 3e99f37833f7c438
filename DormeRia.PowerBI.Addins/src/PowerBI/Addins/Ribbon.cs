/*
 * The Office host calls these methods. The ribbon markup is loaded from an embedded resource,
 * button images are looked up by each control's Tag, and each button runs a sign-in, opens a
 * dialog or refreshes pictures. Refreshes collect the inserted Power BI items, per slide in
 * PowerPoint or from the Word instance for Word and Outlook, and hand them to
 * RenderItemsHelper.RefreshSmartPasteItems together with that host's replace callback.
 * GlobalContext.TargetApplication picks the manager at every step. ShowForSelectedItem opens an
 * editing dialog for the selected item and re-renders it only when the dialog ends with OK.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DormeRia.Framework.Common.Extensions;
using DormeRia.PowerBI.Addins.AddInBase.Managers;
using DormeRia.PowerBI.Addins.FilterSettings;
using DormeRia.PowerBI.Addins.Helpers;
using DormeRia.PowerBI.Addins.Leads;
using DormeRia.PowerBI.Addins.License;
using DormeRia.PowerBI.Models;
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using Microsoft.Office.Core;

namespace DormeRia.PowerBI.Addins
{
    /// <summary>
    /// The add-in's ribbon: the host reads Ribbon.xml and calls back the methods that its buttons name.
    /// </summary>
    [ComVisible(true)]
    public class Ribbon : IRibbonExtensibility
    {
        public string GetCustomUI(string RibbonID)
        {
            // The name must match the manifest name of the embedded Ribbon.xml exactly; any other
            // name hands the host null.
            return Assembly.GetExecutingAssembly().GetResourceAsString("DormeRia.PowerBI.Addins.Ribbon.xml");
        }

        public Bitmap GetImage(IRibbonControl control)
        {
            // The control's Tag names the resource. An unknown name yields null, and a resource
            // that is not a Bitmap makes the cast throw.
            return (Bitmap)Properties.Resources.ResourceManager.GetObject(control.Tag);
        }

        public bool IsPowerPoint(IRibbonControl control)
        {
            // OnRefreshAll calls this directly too; the control argument is never read.
            return GlobalContext.TargetApplication == OfficeApplications.Powerpoint;
        }

        /// <summary>
        /// A failed sign-in leaves the add-in signed out and unlicensed; Security.Login has logged why.
        /// </summary>
        public void OnSignIn(IRibbonControl control)
        {
            // SelectAccount has the user pick the account to sign in with.
            if (!Security.Login(PromptBehavior.SelectAccount))
            {
                return;
            }

            Security.SaveTokenCache();
            // The license cache is cleared before AddWatermark is read below, so that check does
            // not use a value cached before this sign-in.
            LicenseManager.ClearLicenseManagerCache();

            if (LicenseManager.AddWatermark)
            {
                // Only accounts that still get the watermark are registered as trial users.
                LeadsManager.RegisterTrial(GlobalContext.AuthenticationResult.UserInfo);
            }
        }

        public void OnSignOut(IRibbonControl control)
        {
            Security.Logout();
            // The cache is saved after logout as well, so the stored cache matches the signed-out
            // state.
            Security.SaveTokenCache();
        }

        public void OnAddVisuals(IRibbonControl control)
        {
            using (var form = new PbiAddSmartShapes())
            {
                form.ShowDialog();
            }
        }

        public void OnRefreshAll(IRibbonControl control)
        {
            if (IsPowerPoint(control))
            {
                // Each slide's items go through their own Refresh call, so each slide gets its own
                // progress window and render.
                foreach (var items in PowerPointSmartPasteManager.GetExistingSmartPasteItemsPerSlide().Values)
                {
                    Refresh(items);
                }
            }
            else
            {
                // Both Word and Outlook take this branch; WordApplication chooses Word itself or
                // Outlook's mail editor.
                Refresh(WordSmartPasteManager.GetAllSmartPasteItems(WordApplication));
            }
        }

        public void OnRefreshSelected(IRibbonControl control)
        {
            // This reads the PowerPoint selection whatever the host is.
            Refresh(PowerPointSmartPasteManager.GetSelectedSmartPasteItems());
        }

        public void OnRefreshFailed(IRibbonControl control)
        {
            foreach (var items in PowerPointSmartPasteManager.GetExistingSmartPasteItemsPerSlide(false, true).Values)
            {
                Refresh(items);
            }
        }

        public void OnUnlink(IRibbonControl control)
        {
            PowerPointSmartPasteManager.UnLinkSmartPasteItems(PowerPointSmartPasteManager.GetSelectedSmartPasteItems());
        }

        public void OnProperties(IRibbonControl control)
        {
            ShowForSelectedItem(element => new PropertySettingsForm(element));
        }

        public void OnEditFilters(IRibbonControl control)
        {
            // Report visuals open the visual filter editor; every other element type opens the
            // report page filter editor.
            ShowForSelectedItem(element => element.ElementType == PbiElementType.ReportVisual
                ? (Form)new EditVisualFiltersForm(element) : new EditReportPageFiltersForm(element));
        }

        public void OnFilterSettings(IRibbonControl control)
        {
            // With nothing selected, the filter settings dialog for the whole document opens
            // instead.
            if (!ShowForSelectedItem(element => new FilterSetingsVisualForm(element)))
            {
                using (var form = new FilterSettingsBaseForm())
                {
                    form.ShowDialog();
                }
            }
        }

        public void OnSettings(IRibbonControl control)
        {
            using (var form = new SettingsForm())
            {
                form.ShowDialog();
            }
        }

        public void OnAbout(IRibbonControl control)
        {
            using (var form = new AboutForm())
            {
                form.ShowDialog();
            }
        }

        public void OnCheckForUpdates(IRibbonControl control)
        {
            ClickOnceManager.OpenUpdateUrl();
        }

        /// <summary>
        /// Word's own application, or the one that edits Outlook's mail.
        /// </summary>
        private static Microsoft.Office.Interop.Word.Application WordApplication =>
            GlobalContext.TargetApplication == OfficeApplications.Word ? WordSmartPasteManager.OfficeApplication : OutlookSmartPasteManager.GetEditorWordApplication();

        /// <summary>
        /// Renders the items again and replaces their pictures in the slide, document or mail.
        /// </summary>
        private static void Refresh(SmartPasteItemCollection items)
        {
            // The cast gives both branches one delegate type. PowerPoint's method fits as it is,
            // while Word's needs the application bound in a lambda.
            RenderItemsHelper.RefreshSmartPasteItems(items, GlobalContext.TargetApplication == OfficeApplications.Powerpoint
                ? PowerPointSmartPasteManager.RefreshSmartPasteItemCollection
                : (Action<SmartPasteItemCollection>)(rendered => WordSmartPasteManager.RefreshSmartPasteItemCollection(WordApplication, rendered)));
        }

        /// <summary>
        /// Opens the form for the element of the first selected inserted picture, and saves and refreshes the item when
        /// the form ends with OK; with none selected, nothing opens and false is returned.
        /// </summary>
        private static bool ShowForSelectedItem(Func<IPbiRenderableElement, Form> createForm)
        {
            // PowerPoint takes the first selected item. Word and Outlook scan every item for the
            // first one whose shape is selected.
            var item = GlobalContext.TargetApplication == OfficeApplications.Powerpoint
                ? PowerPointSmartPasteManager.GetSelectedSmartPasteItems().FirstOrDefault()
                : WordSmartPasteManager.GetAllSmartPasteItems(WordApplication).FirstOrDefault(i => i.IsShapeSelected);

            if (item == null)
            {
                return false;
            }

            using (var form = createForm(item.PbiElement))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Only this single item is rendered again. A dialog closed any other way
                    // changes no picture, yet the method still returns true.
                    Refresh(new SmartPasteItemCollection { item });
                }
            }

            return true;
        }
    }
}
