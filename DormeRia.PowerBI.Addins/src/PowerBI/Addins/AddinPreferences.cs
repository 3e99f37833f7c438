/*
 * Holds the add-in's user preferences and stores them as a JSON file, by default at the path
 * PBICacheUtils gives. Load reads and repairs a saved file, or returns fresh defaults when there
 * is none, and PersistSettings writes the object back. Both run AssertObjectPropertiesInitialized,
 * so BoolProperties and the timestamp settings are never null. RestoreControlState and
 * SaveControlState keep checkbox states in BoolProperties; those states reach disk only on the
 * next PersistSettings call.
 */
using DevComponents.DotNetBar;
using DormeRia.Framework.Common.Exceptions;
using DormeRia.PowerBI.Addins.AddInBase.Managers;
using DormeRia.PowerBI.Settings;
using Newtonsoft.Json;
using System.Linq;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace DormeRia.PowerBI.Addins
{
    /// <summary>
    /// One saved checkbox state, kept mutable so SaveControlState can update an existing entry in
    /// place.
    /// </summary>
    public class PropBoolKeyValue
    {
        public PropBoolKeyValue() { }
        public string Key { get; set; }
        public bool Value { get; set; }
    }

    public class AddinPreferences
    {
        public AddinPreferences()
        {
            DefaultWaitRender = 5000;
            PowerBiApiEndpoint = "https://app.powerbi.com";
            SetPBIHyperlinks = true;
            DefaultRenderTimeout = 45000;
            DefaultCulture = GlobalContext.MachineCulture;
            PBIRenderSettings = PBIRenderSettings.GetDefaultRenderSettings();

            AutoCropSettings = new AutoCropSettings();

            // Falls back to en-US when the machine culture has an empty name, as the invariant
            // culture does.
            if (string.IsNullOrWhiteSpace(DefaultCulture.Name))
                DefaultCulture = CultureInfo.CreateSpecificCulture("en-US");

            // BoolProperties is never set above, so this call fills it and the checkbox methods
            // can use it at once.
            AssertObjectPropertiesInitialized(this);
        }

        public Rectangle PbiAddFormArea { get; set; }
        public List<PropBoolKeyValue> BoolProperties { get; set; }

        public string PbiAddFormCurrentSelectedNodeKey { get; set; }

        public Rectangle PbiRefreshFormArea { get; set; }
        /// <summary>
        /// Load moves any value found here into PBIRenderSettings.TimestampSettings and then clears
        /// this property.
        /// </summary>
        public TimestampPreferences Timestamp { get; set; }
        public AutoCropSettings AutoCropSettings { get; set; }

        public int DefaultWaitRender { get; set; }

        public CultureInfo DefaultCulture { get; set; }

        public string PowerBiApiEndpoint { get; set; }

        public bool SetPBIHyperlinks { get; set; }

        public bool AutoCloseInsertAfterCompletion { get; set; } = true;

        public Size InteractiveSessionWindowSize { get; set; }

        public int DefaultRenderTimeout { get; set; }

        public bool DefaultAddShapeBorder { get; set; } = true;

        public Color DefaultShapeBorderColor { get; set; } = Color.DarkGray;

        public bool ShowAddShapesInfoWindow { get; set; } = true;

        public bool EnableDeveloperMode { get; set; }

        public int DefaultRenderWidth { get; set; } = 1920;
        public int DefaultRenderHeight { get; set; } = 1080;
        public int RenderResolutionIndex { get; set; } = 0;

        public PBIRenderSettings PBIRenderSettings { get; set; } = PBIRenderSettings.GetDefaultRenderSettings();

        public void PersistSettings(string filename = null)
        {
            if (filename == null)
                filename = PBICacheUtils.GetPreferencesFilename();

            // Replaces any nulls a caller has set, so the written file always holds both nested
            // objects.
            AssertObjectPropertiesInitialized(this);

            var json = JsonConvert.SerializeObject(this);
            File.WriteAllText(filename, json);
        }

        public static AddinPreferences Load(string filename = null)
        {
            if (filename == null)
                filename = PBICacheUtils.GetPreferencesFilename();

            if (!File.Exists(filename))
                return new AddinPreferences();

            // Json.NET runs the constructor first and then overwrites only the properties present
            // in the file, so settings missing from the file keep their constructor defaults.
            var prefs = JsonConvert.DeserializeObject<AddinPreferences>(File.ReadAllText(filename));

            // A top-level Timestamp replaces the one in the render settings and is set to null, so
            // it is not written again.
            if (prefs.Timestamp != null)
            {
                prefs.PBIRenderSettings.TimestampSettings = prefs.Timestamp;
                prefs.Timestamp = null;
            }

            AssertObjectPropertiesInitialized(prefs);

            if (prefs.DefaultWaitRender < 5000)
                prefs.DefaultWaitRender = 5000;

            // Values under 15000 are reset to the 45000 default rather than to 15000: 10000
            // becomes 45000, while 20000 is kept.
            if (prefs.DefaultRenderTimeout < 15000)
                prefs.DefaultRenderTimeout = 45000;

            // The file may hold a null culture. It then gets the machine culture and goes through
            // the same empty-name check as in the constructor.
            if (prefs.DefaultCulture == null)
                prefs.DefaultCulture = GlobalContext.MachineCulture;

            if (string.IsNullOrWhiteSpace(prefs.DefaultCulture.Name))
                prefs.DefaultCulture = CultureInfo.CreateSpecificCulture("en-US");

            return prefs;
        }

        /// <summary>
        /// Throws nothing; it replaces null nested members in place. It dereferences
        /// PBIRenderSettings, so that property must not be null.
        /// </summary>
        private static void AssertObjectPropertiesInitialized(AddinPreferences prefs)
        {
            // asserting object initialization
            if (prefs.PBIRenderSettings.TimestampSettings == null)
            {
                prefs.PBIRenderSettings.TimestampSettings = new TimestampPreferences();
            }

            // asserting object initialization
            if (prefs.BoolProperties == null)
            {
                prefs.BoolProperties = new List<PropBoolKeyValue>();
            }
        }

        // restore ui state
        internal void RestoreControlState(string contextKey, CheckBoxItem cboxControl)
        {
            // Joins the context and the control name, for example "Insert" and "cbBorder" give
            // "Insert_cbBorder". The same checkbox can therefore keep separate states in different
            // contexts.
            var ctlKey = $"{contextKey}_{cboxControl.Name}";
            // Case-sensitive match on the key. If no entry is found, the checkbox keeps its
            // current state.
            var savedState = BoolProperties.FirstOrDefault(k => k.Key.Equals(ctlKey, System.StringComparison.InvariantCulture));
            if (savedState != null)
            {
                cboxControl.Checked = savedState.Value;
            }
        }

        // store ui state
        internal void SaveControlState(string contextKey, CheckBoxItem cboxControl)
        {
            var ctlKey = $"{contextKey}_{cboxControl.Name}";
            var savedState = BoolProperties.FirstOrDefault(k => k.Key.Equals(ctlKey, System.StringComparison.InvariantCulture));
            // Adds an entry on the first save only; later saves update the entry found, so each
            // key appears once.
            if (savedState == null)
            {
                savedState = new PropBoolKeyValue { Key = ctlKey, Value = cboxControl.Checked };
                BoolProperties.Add(savedState);
            }
            savedState.Value = cboxControl.Checked;
        }
    }
}
