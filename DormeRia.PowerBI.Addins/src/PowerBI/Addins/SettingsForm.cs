/*
 * Settings dialog that loads GlobalContext.Preferences into its controls when the form loads,
 * keeps dependent controls in step while the user edits, and writes the values back and persists
 * them when OK is clicked. SettingsForm_Load runs SetupGUI, which fills the locale lists and
 * selects the stored values. Changing the timestamp locale refills the pattern list, and every
 * pattern change refreshes the preview, which also enables or disables OK. btOk_Click copies each
 * control back into the preferences and ends with PersistSettings. The checkbox handlers enable or
 * disable the group that each checkbox governs.
 */
namespace DormeRia.PowerBI.Addins
{
    using DevComponents.Editors;
    using DormeRia.Framework.Common.Extensions;
    using DormeRia.PowerBI.Addins.AddInBase.Managers;
    using DormeRia.PowerBI.Addins.AddInBase.UI;
    using DormeRia.PowerBI.Addins.AddInBase.UI.Forms;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;

    public partial class SettingsForm : CloseWithEscapeForm
    {

        public SettingsForm()
        {
            this.InitializeComponent();

            var title = Assembly.GetExecutingAssembly().GetAssemblyVersion();
        }

        /// <summary>
        /// Order matters here: the locale loop runs first, because selecting a timestamp locale
        /// refills the pattern list and picks its first pattern, and only afterwards is the stored
        /// pattern written over it. SetTimestampUI and SetMarginSettingsUI are called explicitly
        /// near the end because CheckedChanged fires only when a value actually changes, so a
        /// stored false would otherwise leave the group enablement unset.
        /// </summary>
        private void SetupGUI()
        {
            // If TimestampSettings or its Locale is null, the timestamp locale falls back to the
            // general default culture.
            var timestampLCID = GlobalContext.Preferences.PBIRenderSettings.TimestampSettings?.Locale?.LCID ?? GlobalContext.Preferences.DefaultCulture.LCID;
            int defaultLCID = GlobalContext.Preferences.DefaultCulture.LCID;

            // Each specific culture is wrapped once, and that same MyCultureInfo object is added
            // to both locale combos, sorted by display name. The two combos therefore hold
            // identical item lists but keep separate selections.
            foreach (var culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .Where(p => !p.IsNeutralCulture).OrderBy(k => k.DisplayName).ToList())
            {
                var myCultureInfoTimestampLocale = new MyCultureInfo(culture);
                int iTimestampLocale = this.cbTimestampCultureLocale.Items.Add(myCultureInfoTimestampLocale);

                int iCultureLocale = this.cbCultureLocale.Items.Add(myCultureInfoTimestampLocale);

                // Setting SelectedIndex fires cbTimestampCultureLocale_SelectedIndexChanged, which
                // refills the pattern list.
                if (myCultureInfoTimestampLocale.LCID == timestampLCID)
                {
                    this.cbTimestampCultureLocale.SelectedIndex = iTimestampLocale;
                }

                // select the default culture
                if (myCultureInfoTimestampLocale.LCID == defaultLCID)
                {
                    this.cbCultureLocale.SelectedIndex = iCultureLocale;
                }
            }

            // This indexes the ten fixed designer items, so 0 is 1920 x 1080 and 9 is 768 x 1024.
            this.cbDefaultResolution.SelectedIndex = GlobalContext.Preferences.RenderResolutionIndex;

            // Both lists are built in milliseconds and labelled in whole seconds, so 30000 shows
            // as "30 secs". Delay steps go from 5000 by 5000 up to 90000; timeout steps go from
            // 15000 by 15000 up to 180000.
            ComboItemSeconds.FillComboSetValue(this.cbRenderWaitDelay, 5000, 90000, 5000,
                GlobalContext.Preferences.DefaultWaitRender,
                 1, i => string.Format("{0} secs", i / 1000));

            // time for timeout
            ComboItemSeconds.FillComboSetValue(this.cbMaxTimeout, 15000, 180000, 15000,
                GlobalContext.Preferences.DefaultRenderTimeout,
                 2, i => string.Format("{0} secs", i / 1000));

            // Timestamp pattern
            if (!string.IsNullOrEmpty(GlobalContext.Preferences.PBIRenderSettings.TimestampSettings?.DateTimeFormat))
            {
                // This must come after the locale loop, because the loop's selection had already
                // set the text to the locale's first pattern; this line overwrites it with the
                // saved format.
                this.cbCultureDatePattern.Text = GlobalContext.Preferences.PBIRenderSettings.TimestampSettings?.DateTimeFormat;
            }
            // Timestamp image location combobox
            this.cbTimestampLocation.SelectedIndex = (int)(GlobalContext.Preferences.PBIRenderSettings.TimestampSettings?.TimestampPosition);

            // default checked values
            this.chkAddTimestamp.Checked = GlobalContext.Preferences.PBIRenderSettings.TimestampSettings.AddTimeStampToShapes;
            this.chkAddMarginToShape.Checked = GlobalContext.Preferences.PBIRenderSettings.MarginSettings.AddMarginToShape;
            this.chkReport.Checked = GlobalContext.Preferences.PBIRenderSettings.AutoCropSettings.AutoCropReport;
            this.chkReportServer.Checked = GlobalContext.Preferences.PBIRenderSettings.AutoCropSettings.AutoCropReportServer;
            this.chkReportVisual.Checked = GlobalContext.Preferences.PBIRenderSettings.AutoCropSettings.AutoCropReportVisual;
            this.chkDashboard.Checked = GlobalContext.Preferences.PBIRenderSettings.AutoCropSettings.AutoCropDashboard;
            this.chkDashboardTile.Checked = GlobalContext.Preferences.PBIRenderSettings.AutoCropSettings.AutoCropDashboardTile;

            //ShapeLine
            this.chkAddShapeBorder.Checked = GlobalContext.Preferences.DefaultAddShapeBorder;
            this.colorShapeBorder.SelectedColor = GlobalContext.Preferences.DefaultShapeBorderColor;

            this.chkShowInfoWindow.Checked = GlobalContext.Preferences.ShowAddShapesInfoWindow;
            this.chkDevMode.Checked = GlobalContext.Preferences.EnableDeveloperMode;

            // The margin inputs and colour are loaded only when MarginSettings exists; otherwise
            // they keep their designer defaults of 0.
            if (GlobalContext.Preferences.PBIRenderSettings.MarginSettings != null)
            {
                //Margin Values
                this.inputLeftBorder.Value = GlobalContext.Preferences.PBIRenderSettings.MarginSettings.LeftBorder;
                this.inputRightBorder.Value = GlobalContext.Preferences.PBIRenderSettings.MarginSettings.RightBorder;
                this.inputTopBorder.Value = GlobalContext.Preferences.PBIRenderSettings.MarginSettings.TopBorder;
                this.inputBottomBorder.Value = GlobalContext.Preferences.PBIRenderSettings.MarginSettings.BottomBorder;
                this.colorPickerMargin.SelectedColor = GlobalContext.Preferences.PBIRenderSettings.MarginSettings.Color;
            }

            //Timestamp
            this.SetTimestampUI();

            //Margin Settings
            this.SetMarginSettingsUI();

            // get default api endpoint if there
            this.textBoxX1.Text = GlobalContext.Preferences.PowerBiApiEndpoint;

            // The designer opens the form on tab index 2, so this forces the General tab each time
            // the form loads.
            this.mainTab.SelectedTab = this.tabGeneral;
        }

        /// <summary>
        /// The setup runs on Load rather than in the constructor, so it repeats each time the form
        /// is loaded.
        /// </summary>
        private void SettingsForm_Load(object sender, EventArgs e)
        {
            this.SetupGUI();
        }

        /// <summary>
        /// The pattern list is cleared first, so the patterns shown always belong to the current
        /// locale. Selecting index 0 fires cbCultureDatePattern_SelectedIndexChanged, which
        /// refreshes the preview for the new culture.
        /// </summary>
        private void cbTimestampCultureLocale_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.cbCultureDatePattern.Items.Clear();
            MyCultureInfo myInfo = this.cbTimestampCultureLocale.SelectedItem as MyCultureInfo;

            if (myInfo != null)
            {
                this.cbCultureDatePattern.Items.AddRange(CultureInfo.GetCultureInfo(myInfo.LCID).DateTimeFormat.GetAllDateTimePatterns());
                this.cbCultureDatePattern.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Selection, typing (TextUpdate) and leaving the box all lead to the same preview refresh,
        /// so typed custom patterns are checked on every keystroke.
        /// </summary>
        private void cbCultureDatePattern_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateTimestampPreviewLabel();
        }

        private void cbCultureDatePattern_Leave(object sender, EventArgs e)
        {
            this.UpdateTimestampPreviewLabel();
        }

        private void cbCultureDatePattern_TextUpdate(object sender, EventArgs e)
        {
            this.UpdateTimestampPreviewLabel();
        }

        /// <summary>
        /// The preview formats the current time with the typed pattern under the chosen timestamp
        /// culture. A pattern that DateTime.ToString rejects lands in the catch block, which also
        /// disables OK. If no locale is selected, the method returns without touching the label or
        /// the OK state.
        /// </summary>
        private void UpdateTimestampPreviewLabel()
        {
            // Default locale
            int selectedLCID = CultureInfo.CurrentCulture.LCID;

            string datePattern = this.cbCultureDatePattern.Text;

            MyCultureInfo myInfo = this.cbTimestampCultureLocale.SelectedItem as MyCultureInfo;

            if (myInfo == null)
            {
                return;
            }
            selectedLCID = myInfo.LCID;

            if (datePattern == null)
            {
                return;
            }
            try
            {
                this.lblTimestampPreview.Text = string.Format("Timestamp preview: <b>{0}</b>",
                    DateTime.Now.ToString(datePattern, CultureInfo.GetCultureInfo(selectedLCID)));

                // OK is re-enabled only here, once a pattern formats cleanly. btOk_Click does not
                // check the pattern again, so this gate is what keeps a pattern that failed to
                // format from being saved.
                this.btOk.Enabled = true;
            }
            catch (Exception)
            {
                this.lblTimestampPreview.Text = "Invalid DateTime format.";
                this.btOk.Enabled = false;
            }
        }

        /// <summary>
        /// OK carries DialogResult.OK from the designer, so the dialog closes after this handler
        /// runs. The casts of SelectedItem expect the combos to have had a selection set by
        /// SetupGUI.
        /// </summary>
        private void btOk_Click(object sender, System.EventArgs e)
        {
            string datePattern = this.cbCultureDatePattern.Text;

            if (datePattern == null) { return; }

            GlobalContext.Preferences.DefaultRenderTimeout = ((ComboItemSeconds)cbMaxTimeout.SelectedItem).Value;
            GlobalContext.Preferences.DefaultWaitRender = ((ComboItemSeconds)cbRenderWaitDelay.SelectedItem).Value;
            GlobalContext.Preferences.PBIRenderSettings.TimestampSettings.DateTimeFormat = datePattern;
            // If no timestamp locale is selected, the previously stored locale is kept.
            if (this.cbTimestampCultureLocale.SelectedItem is MyCultureInfo timestampInfo)
                GlobalContext.Preferences.PBIRenderSettings.TimestampSettings.Locale = new CultureInfo(timestampInfo.LCID);
            // The combo index is cast straight to the enum, so Top Left, Top Right, Bottom Left
            // and Bottom Right map to 0, 1, 2 and 3; the enum order has to match the combo order.
            GlobalContext.Preferences.PBIRenderSettings.TimestampSettings.TimestampPosition = (TimestampPreferences.InprintPosition)this.cbTimestampLocation.SelectedIndex;

            MyCultureInfo myInfo = this.cbCultureLocale.SelectedItem as MyCultureInfo;
            // The general locale becomes DefaultCulture, which SetupGUI also uses as the fallback
            // for the timestamp locale.
            GlobalContext.Preferences.DefaultCulture = CultureInfo.GetCultureInfo(myInfo.LCID);

            GlobalContext.Preferences.PBIRenderSettings.TimestampSettings.AddTimeStampToShapes = this.chkAddTimestamp.Checked;
            GlobalContext.Preferences.DefaultAddShapeBorder = this.chkAddShapeBorder.Checked;
            GlobalContext.Preferences.DefaultShapeBorderColor = this.colorShapeBorder.SelectedColor;
            GlobalContext.Preferences.ShowAddShapesInfoWindow = this.chkShowInfoWindow.Checked;

            GlobalContext.Preferences.EnableDeveloperMode = this.chkDevMode.Checked;

            GlobalContext.Preferences.PBIRenderSettings.MarginSettings.AddMarginToShape = this.chkAddMarginToShape.Checked;

            GlobalContext.Preferences.PBIRenderSettings.AutoCropSettings.AutoCropReport = this.chkReport.Checked;
            GlobalContext.Preferences.PBIRenderSettings.AutoCropSettings.AutoCropReportServer = this.chkReportServer.Checked;
            GlobalContext.Preferences.PBIRenderSettings.AutoCropSettings.AutoCropReportVisual = this.chkReportVisual.Checked;
            GlobalContext.Preferences.PBIRenderSettings.AutoCropSettings.AutoCropDashboard = this.chkDashboard.Checked;
            GlobalContext.Preferences.PBIRenderSettings.AutoCropSettings.AutoCropDashboardTile = this.chkDashboardTile.Checked;

            // Converting to Integer rounds to the nearest whole number.
            GlobalContext.Preferences.PBIRenderSettings.MarginSettings.LeftBorder = Convert.ToInt32(this.inputLeftBorder.Value);
            // Convert.ToInt32 rounds midpoints to even, so 2.5px is stored as 2 and 3.5px as 4.
            // The designer caps each input at 10000, which keeps the value well inside the int
            // range.
            GlobalContext.Preferences.PBIRenderSettings.MarginSettings.RightBorder = Convert.ToInt32(this.inputRightBorder.Value);
            GlobalContext.Preferences.PBIRenderSettings.MarginSettings.TopBorder = Convert.ToInt32(this.inputTopBorder.Value);
            GlobalContext.Preferences.PBIRenderSettings.MarginSettings.BottomBorder = Convert.ToInt32(this.inputBottomBorder.Value);
            GlobalContext.Preferences.PBIRenderSettings.MarginSettings.Color = this.colorPickerMargin.SelectedColor;

            // Set render resolution
            GlobalContext.Preferences.RenderResolutionIndex = this.cbDefaultResolution.SelectedIndex;
            // Splitting on 'x' gives the width and the height, for example "1920" and "1080". If
            // the item's string is the display text, the parts carry surrounding spaces, which
            // int.Parse accepts.
            var rRes = cbDefaultResolution.SelectedItem?.ToString()?.Split(new char[] { 'x' }, StringSplitOptions.RemoveEmptyEntries);
            if (rRes != null)
            {
                var selectedWidth = int.Parse(rRes[0]);
                var selectedHeight = int.Parse(rRes[1]);

                GlobalContext.Preferences.DefaultRenderWidth = selectedWidth;
                GlobalContext.Preferences.DefaultRenderHeight = selectedHeight;
            }

            // Persisting comes last, so every assignment above is included in the saved settings.
            GlobalContext.Preferences.PersistSettings();
        }

        private void chkAddTimestamp_CheckedChanged(object sender, EventArgs e)
        {
            this.SetTimestampUI();
        }

        /// <summary>
        /// The chained assignment gives both the format group and the location group the checkbox
        /// state.
        /// </summary>
        private void SetTimestampUI()
        {
            this.grpBoxTimestampFormat.Enabled = this.grpBoxTimestampLocation.Enabled = this.chkAddTimestamp.Checked;
        }

        private void SetMarginSettingsUI()
        {
            this.groupMarginSettings.Enabled = this.chkAddMarginToShape.Checked;
        }

        private void LabelX15_Click(object sender, EventArgs e)
        {

        }

        private void ChkAddMarginToShape_CheckedChanged(object sender, EventArgs e)
        {
            this.SetMarginSettingsUI();
        }

        private void CbDefaultResolution_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void chkAddShapeBorder_CheckedChanged(object sender, EventArgs e)
        {
            groupBorderSettings.Enabled = chkAddShapeBorder.Checked;
        }
    }

}
