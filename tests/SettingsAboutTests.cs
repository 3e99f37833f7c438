/*
 * Starts the add-in against a PowerPoint application, then drives its Settings, About, error and
 * update-check dialogs and checks the licence status, the watermark and the trial lead. Each test
 * gets its own XDG_CONFIG_HOME folder, set in the constructor and removed in Dispose after the
 * add-in is stopped, so preference files, logs and token caches never carry over between tests.
 * Modal boxes are read and closed by CloseBox, a WinForms timer ticking on the test thread while
 * the box's own message loop runs. Reflection reaches private state of ConfigurationManager and
 * ADAL, to point settings at the RunningServices URLs and to build a sign-in without a web view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using DevComponents.Editors;
using DormeRia.PowerBI;
using DormeRia.PowerBI.Addins;
using DormeRia.PowerBI.Addins.AddInBase.Extensions;
using DormeRia.PowerBI.Addins.AddInBase.Managers;
using DormeRia.PowerBI.Addins.Leads;
using DormeRia.PowerBI.Models;
using DorviLin.Licensing.Helpers;
using DorviLin.Licensing.Models;
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using Newtonsoft.Json.Linq;
using Xunit;
using LicenseManager = DormeRia.PowerBI.Addins.License.LicenseManager;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace Tests
{
    /// <summary>J12-J14: the Settings and About dialogs, the licence status and its watermark, errors, the trial lead and the update check.</summary>
    [Collection("AddIn")]
    public sealed class SettingsAboutTests : IDisposable
    {
        /// <summary>
        /// Reflection handle on ConfigurationManager's private static configSystem field; both the
        /// module initializer and SetSetting read it, and both throw if the runtime has no field of
        /// that name.
        /// </summary>
        private static readonly FieldInfo ConfigSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);

        /// <summary>
        /// Mono's System.Web, on its first use (About's HttpUtility), puts its own configuration in ConfigurationManager,
        /// which reads the test host's file instead of this assembly's: that first use is made before any test runs, and
        /// undone.
        /// </summary>
        [ModuleInitializer]
        internal static void KeepThisAssemblysConfiguration()
        {
            // Captured before the first System.Web call so that it can be put back afterwards.
            var system = ConfigSystem.GetValue(null);
            // The encoded result is discarded; the call is made only to trigger System.Web's first
            // use.
            System.Web.HttpUtility.HtmlAttributeEncode(string.Empty);
            ConfigSystem.SetValue(null, system);
        }

        // Mono keeps ApplicationData (prefs.json, logs) and isolated storage (the token cache) under XDG_CONFIG_HOME.
        private readonly string saved = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets a different folder
        /// name; the "N" format gives 32 hex digits and no hyphens.
        /// </summary>
        private readonly string home = Path.Combine(Path.GetTempPath(), "addin-" + Guid.NewGuid().ToString("N"));
        private readonly ThisAddIn addIn = new ThisAddIn();
        /// <summary>
        /// Stays null until StartAddIn runs; Dispose uses that to decide whether to stop the
        /// add-in.
        /// </summary>
        private Ribbon ribbon;

        public SettingsAboutTests()
        {
            // Set before any test body runs, so the add-in resolves its data paths under this
            // run's folder when it is started later.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
        }

        /// <summary>
        /// CreateDirectory also returns a folder that already exists, so the property can be read
        /// any number of times. On Unix the backslash is an ordinary character, so this is a single
        /// folder whose name contains it.
        /// </summary>
        private string DataFolder => Directory.CreateDirectory(Path.Combine(home, @"DormeRia\PBITilesProDesktop")).FullName;

        /// <summary>The Office host's part: PowerPoint loads the add-in.</summary>
        private void StartAddIn() => ribbon = (Ribbon)addIn.Start(new PowerPoint.Application());

        /// <summary>
        /// The add-in is stopped before its folder is deleted, so it stops while the files it may
        /// still write to are there.
        /// </summary>
        public void Dispose()
        {
            // A test that fails before StartAddIn leaves ribbon null, and the add-in is then not
            // stopped.
            if (ribbon != null)
                addIn.Stop();
            // When the variable was unset, saved is null, and setting null removes the variable
            // again.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", saved);
            if (Directory.Exists(home))
                Directory.Delete(home, true);
        }

        /// <summary>
        /// Points a setting of the add-in's configuration (this test assembly's) at this run's stand-in. Mono's
        /// ConfigurationManager keeps the configuration it loaded (RefreshSection reloads nothing), so that one is changed.
        /// </summary>
        private static void SetSetting(string key, string value)
        {
            // Reading AppSettings forces the configuration to load, so configSystem and its cfg
            // field are filled in before reflection reads them.
            _ = ConfigurationManager.AppSettings;
            var system = ConfigSystem.GetValue(null);
            // cfg is a private instance field of the runtime's configuration system and holds the
            // loaded Configuration whose settings the add-in reads.
            var config = (Configuration)system.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(system);
            // Removing first means Add always starts with no entry for the key, so a value set by
            // an earlier test is replaced.
            config.AppSettings.Settings.Remove(key);
            config.AppSettings.Settings.Add(key, value);
        }

        /// <summary>The ADAL result of a sign-in (interactive sign-in needs a Windows web view, so it is built here).</summary>
        private static AuthenticationResult SignedIn(string email, string givenName, string familyName)
        {
            // The ADAL cache types are not public, so they are looked up by name in the assembly
            // that defines AuthenticationResult.
            var adal = typeof(AuthenticationResult).Assembly;
            var flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            var user = Activator.CreateInstance(adal.GetType("Microsoft.Identity.Core.Cache.AdalUserInfo"));
            foreach (var (name, value) in new[] { ("DisplayableId", email), ("GivenName", givenName), ("FamilyName", familyName) })
                user.GetType().GetProperty(name).SetValue(user, value);
            // Non-public constructor taking token type, access token text and expiry; the expiry
            // is one hour ahead so that the result is not already expired when it is used.
            var result = Activator.CreateInstance(adal.GetType("Microsoft.Identity.Core.Cache.AdalResult"), flags, null, new object[] { "Bearer", "token", DateTimeOffset.UtcNow.AddHours(1) }, null);
            result.GetType().GetProperty("UserInfo").SetValue(result, user);
            // The built AdalResult is wrapped in an AuthenticationResult; the tests later read
            // UserInfo from it, as LeadsManager.RegisterTrial does.
            return (AuthenticationResult)Activator.CreateInstance(typeof(AuthenticationResult), flags, null, new[] { result }, null);
        }

        /// <summary>
        /// Searches every nested level. Single throws unless exactly one control has the name, so a
        /// renamed or duplicated control fails the test here.
        /// </summary>
        private static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        /// <summary>
        /// Runs open, which shows a modal box; a timer on this thread reads the texts of the first form of the given
        /// type name and closes it (after 20 s it closes whatever is open, so nothing waits for ever).
        /// </summary>
        private static List<string> CloseBox(string typeName, Action open)
        {
            // Stays null when no box was ever closed, and a caller that indexes [0] then throws.
            List<string> texts = null;
            var deadline = DateTime.Now.AddSeconds(20);
            // The WinForms timer ticks through this thread's message loop. The modal loop inside
            // open() pumps those ticks, which is how the box is read while open() is blocked.
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    var forms = Application.OpenForms.Cast<Form>().ToList();
                    // Before the deadline a tick with no matching form does nothing. After the
                    // deadline the last open form is taken instead, so an unexpected box cannot
                    // hang the test.
                    var box = forms.FirstOrDefault(f => f.GetType().Name == typeName) ?? (DateTime.Now > deadline ? forms.LastOrDefault() : null);
                    if (box == null)
                        return;
                    // Texts of all nested controls, each parent before its children; the form's
                    // type name is then put at index 0, which callers assert on.
                    texts = Descendants(box).Select(c => c.Text).ToList();
                    texts.Insert(0, box.GetType().Name);
                    // Closing the box ends its modal loop, so open() returns and the timer is
                    // disposed.
                    box.Close();
                };
                timer.Start();
                open();
            }
            return texts;
        }

        /// <summary>
        /// Recursive pre-order walk: each child is listed, then all of its descendants.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

        /// <summary>
        /// A report with one page; the page points back at its report through ParentReport, and the
        /// report's render settings are taken from the page's.
        /// </summary>
        private static PbiReport ReportPage()
        {
            var report = new PbiReport { Id = "r1", Name = "Sales", Title = "Sales", EmbedUrl = "https://app.powerbi.com/reportEmbed?reportId=r1&groupId=g1", WebUrl = "https://app.powerbi.com/groups/g1/reports/r1" };
            report.Page = new PbiReport.ReportPage { Name = "ReportSection1", DisplayName = "Overview", ParentReport = report, RenderSettings = new FrameRenderSettings() };
            report.RenderSettings = report.Page.RenderSettings.Clone();
            return report;
        }

        [Fact]
        public void SettingsOpenWithTheSavedPreferencesCancelKeepsThemAndOkSavesThemForTheNextRender()
        {
            var prefsFile = Path.Combine(DataFolder, "prefs.json");
            // Written before the add-in starts so that the add-in loads these values when it
            // starts.
            File.WriteAllText(prefsFile, "{\"DefaultRenderTimeout\":60000,\"RenderResolutionIndex\":8,\"DefaultRenderWidth\":1024,\"DefaultRenderHeight\":768," +
                "\"PBIRenderSettings\":{\"TimestampSettings\":{\"AddTimeStampToShapes\":false},\"MarginSettings\":{\"LeftBorder\":3}}}");
            StartAddIn();
            // Kept so the test can show that Cancel leaves the timestamp locale unchanged.
            var locale = GlobalContext.Preferences.PBIRenderSettings.TimestampSettings.Locale.LCID;

            using (var form = new SettingsForm())
            {
                form.Show();
                Assert.Equal("60 secs", Find<ComboBox>(form, "cbMaxTimeout").Text);
                Assert.Equal("1024x768", Find<ComboBox>(form, "cbDefaultResolution").Text);
                Assert.False(Find<CheckBox>(form, "chkAddTimestamp").Checked);
                Assert.Equal(3, Find<DoubleInput>(form, "inputLeftBorder").Value);

                Find<ComboBox>(form, "cbMaxTimeout").SelectedIndex = 0;
                var locales = Find<ComboBox>(form, "cbTimestampCultureLocale");
                // The modulo wraps to index 0 from the last item, so the selection changes
                // whenever there are at least two locales.
                locales.SelectedIndex = (locales.SelectedIndex + 1) % locales.Items.Count;
                Find<Button>(form, "btCancel").PerformClick();
            }
            // After Cancel, neither the preferences in memory nor the saved file has changed.
            Assert.Equal(60000, GlobalContext.Preferences.DefaultRenderTimeout);
            Assert.Equal(locale, GlobalContext.Preferences.PBIRenderSettings.TimestampSettings.Locale.LCID);
            Assert.Equal(60000, (int)JObject.Parse(File.ReadAllText(prefsFile))["DefaultRenderTimeout"]);

            using (var form = new SettingsForm())
            {
                form.Show();
                var timeouts = Find<ComboBox>(form, "cbMaxTimeout");
                // The last timeout item; the saved file is expected to hold 180000 ms for it.
                timeouts.SelectedIndex = timeouts.Items.Count - 1;
                Find<CheckBox>(form, "chkAddTimestamp").Checked = true;
                Find<ComboBox>(form, "cbCultureDatePattern").Text = "yyyy-MM-dd HH:mm";
                // Setting the index from the enum value depends on the combo's items being in enum
                // order.
                Find<ComboBox>(form, "cbTimestampLocation").SelectedIndex = (int)TimestampPreferences.InprintPosition.BottomRight;
                Find<CheckBox>(form, "chkAddMarginToShape").Checked = true;
                foreach (var side in new[] { "inputLeftBorder", "inputRightBorder", "inputTopBorder", "inputBottomBorder" })
                    Find<DoubleInput>(form, side).Value = 12;
                Find<DevComponents.DotNetBar.ColorPickerButton>(form, "colorPickerMargin").SelectedColor = Color.Blue;
                Find<CheckBox>(form, "chkReport").Checked = false;
                Find<Button>(form, "btOk").PerformClick();
            }

            var json = JObject.Parse(File.ReadAllText(prefsFile));
            Assert.Equal(180000, (int)json["DefaultRenderTimeout"]);
            Assert.Equal("yyyy-MM-dd HH:mm", (string)json["PBIRenderSettings"]["TimestampSettings"]["DateTimeFormat"]);
            Assert.True((bool)json["PBIRenderSettings"]["TimestampSettings"]["AddTimeStampToShapes"]);
            Assert.Equal(12, (int)json["PBIRenderSettings"]["MarginSettings"]["TopBorder"]);

            // The next render: the add-in's render call with the preferences just saved and the licence's watermark.
            PBIRenderResponse response = null;
            var worker = new BackgroundWorker { WorkerReportsProgress = true };
            // One page is rendered with the preferences just saved; LicenseManager.AddWatermark is
            // passed as the watermark flag, and the callback keeps the response so its image file
            // can be opened.
            Assert.True(RenderItemsHelper.RenderItemsIntoDocument(new List<IPbiRenderableElement> { ReportPage() }, worker, false, false, 5000, null, LicenseManager.AddWatermark, r => response = r));
            using (var bmp = new Bitmap(new MemoryStream(File.ReadAllBytes(response.Items.Single().TemporaryImageFilePath))))
            {
                // Worked example: 1024 x 768 plus a 12-pixel margin on each side gives 1048 x 792.
                Assert.Equal(new Size(1024 + 24, 768 + 24), bmp.Size);
                // Pixel (11, 11) lies inside the 12-pixel top and left margins, so it must be the
                // margin colour.
                Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(11, 11).ToArgb());
                // The timestamp in the bottom right corner, the unlicensed watermark in red in the middle.
                Assert.Contains(Pixels(bmp, new Rectangle(bmp.Width - 150, bmp.Height - 30, 150, 30)), c => c.R < 90 && c.G < 90 && c.B < 90);
                Assert.Contains(Pixels(bmp, new Rectangle(bmp.Width / 2 - 150, bmp.Height / 2 - 30, 300, 60)), c => c.R > 180 && c.G < 80 && c.B < 80);
            }
            // The rendered image file is removed once it has been checked.
            File.Delete(response.Items.Single().TemporaryImageFilePath);
        }

        /// <summary>
        /// Reads every pixel of the area, one column at a time; GetPixel throws if the area reaches
        /// outside the bitmap.
        /// </summary>
        private static IEnumerable<Color> Pixels(Bitmap bmp, Rectangle area) =>
            Enumerable.Range(area.Left, area.Width).SelectMany(x => Enumerable.Range(area.Top, area.Height).Select(y => bmp.GetPixel(x, y)));

        [Fact]
        public void AboutShowsTheRefusedLicenceAndTheSupportTextWithTheHardwareId()
        {
            StartAddIn();
            using (var services = new RunningServices())
            {
                // Licence requests go to the licence route of RunningServices.
                SetSetting("LicenseApiUrl", services.BaseUrl + "/license/api/v3/License");
                try
                {
                    // Nobody signed in: no licence is asked for.
                    LicenseManager.ClearLicenseManagerCache();
                    Assert.Null(LicenseManager.License);
                    Assert.Equal("Not licensed", LicenseManager.GetLicenseStatus());
                    Assert.True(LicenseManager.AddWatermark);

                    // Signed in: the licence server refuses.
                    GlobalContext.AuthenticationResult = SignedIn("ann@contoso.test", "Ann", "Lee");
                    // Cleared again after the sign-in, so the next read asks the licence server.
                    LicenseManager.ClearLicenseManagerCache();
                    // CustomError is the status the test expects when the server refuses the
                    // licence.
                    Assert.Equal(ActivateLicenseResultStatusEnum.CustomError, LicenseManager.License.Status);
                    Assert.Equal("Not licensed", LicenseManager.GetLicenseStatus());
                    Assert.True(LicenseManager.AddWatermark);

                    using (var about = new AboutForm())
                    {
                        about.Show();
                        Assert.Equal("Not licensed", Find<Label>(about, "label2").Text);
                        Assert.Equal("Version " + ClickOnceManager.AssemblyVersion, Find<Label>(about, "prodversion").Text);

                        // The Activate button opens the SendEmailManually box, whose texts
                        // CloseBox returns.
                        var support = CloseBox(nameof(SendEmailManually), () => Find<Button>(about, "btnActivate").PerformClick());
                        Assert.Equal(nameof(SendEmailManually), support[0]);
                        Assert.Contains("License activation support required for PowerBI Tiles Pro Desktop.", support);
                        // The message body is the one text that starts with this greeting.
                        var body = support.Single(t => t.StartsWith("Hello DormeRia Support"));
                        Assert.Contains("License : Trial", body);
                        // The hardware id is computed on the machine the test runs on, so the
                        // expected text is built the same way.
                        Assert.Contains("HID: " + LicenseTools.GetHardwareIdV3(), body);
                        Assert.Contains("Email: ann@contoso.test", body);
                        Assert.Contains("License API access: True", body);
                    }
                }
                finally
                {
                    // Run even when an assertion fails, so later tests in the collection start
                    // signed out with an empty licence cache.
                    GlobalContext.AuthenticationResult = null;
                    LicenseManager.ClearLicenseManagerCache();
                }
            }
        }

        [Fact]
        public void BackgroundErrorsShowTheErrorFormWithDetailsAndCancelsShowNothing()
        {
            StartAddIn();
            var worker = new BackgroundWorker { WorkerSupportsCancellation = true };
            // The Cancel flag of these arguments is checked afterwards.
            var failed = new DoWorkEventArgs(null);
            // The work throws; the test expects ExecuteBackgroundWork to catch the exception and
            // show ErrorForm.
            var shown = CloseBox("ErrorForm", () => worker.ExecuteBackgroundWork(failed, () => throw new InvalidOperationException("The catalog could not be loaded")));
            Assert.Equal("ErrorForm", shown[0]);
            Assert.Contains("The catalog could not be loaded", shown);
            // One of the texts is the exception's full string: type, message and a stack trace
            // that names this test method.
            Assert.Contains(shown, t => t.StartsWith("System.InvalidOperationException: The catalog could not be loaded") && t.Contains(nameof(BackgroundErrorsShowTheErrorFormWithDetailsAndCancelsShowNothing)));
            Assert.False(failed.Cancel);

            // Sets CancellationPending, which the next run's CheckCancel is expected to act on.
            worker.CancelAsync();
            var cancelled = new DoWorkEventArgs(null);
            var boxes = 0;
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                // Every open form is counted and closed, so any box from the cancelled run makes
                // boxes non-zero.
                timer.Tick += (s, e) => { foreach (var f in Application.OpenForms.Cast<Form>().ToList()) { boxes++; f.Close(); } };
                timer.Start();
                // If CheckCancel returned normally, Assert.Fail would throw inside the work.
                worker.ExecuteBackgroundWork(cancelled, () => { worker.CheckCancel(); Assert.Fail("not cancelled"); });
                // Handles pending messages, including a timer tick that is due, before the timer
                // is disposed.
                Application.DoEvents();
            }
            Assert.True(cancelled.Cancel);
            Assert.Equal(0, boxes);
        }

        [Fact]
        public void CheckForUpdatesSaysTheAddInWasNotInstalledByClickOnce()
        {
            StartAddIn();
            // A null control is passed, as in the other callbacks driven by these tests.
            var shown = CloseBox("ErrorForm", () => ribbon.OnCheckForUpdates(null));
            Assert.Equal("ErrorForm", shown[0]);
            Assert.Contains("This application cannot be updated using ClickOnce.", shown);
        }

        [Fact]
        public void SigningInUnlicensedRegistersOneTrialLeadADay()
        {
            StartAddIn();
            // Collects console output; the lead is found there as a line starting with "Lead ".
            var output = new StringWriter();
            var console = Console.Out;
            using (var services = new RunningServices())
            {
                SetSetting("LicenseApiUrl", services.BaseUrl + "/license/api/v3/License");
                SetSetting("LeadsApiUrl", services.BaseUrl + "/leads/api/v1/Leads");
                // Synchronized, because this thread polls output while another thread may be
                // writing to it.
                Console.SetOut(TextWriter.Synchronized(output));
                try
                {
                    // What the ribbon's Sign in does once ADAL has signed the user in.
                    GlobalContext.AuthenticationResult = SignedIn("ann@contoso.test", "Ann", "Lee");
                    LicenseManager.ClearLicenseManagerCache();
                    LeadsManager.ClearLeadCache();
                    // True means unlicensed; reading it after the cache was cleared also loads the
                    // licence for the signed-in user.
                    Assert.True(LicenseManager.AddWatermark);
                    // Registered twice for the same user on the same day; only one lead is
                    // expected.
                    LeadsManager.RegisterTrial(GlobalContext.AuthenticationResult.UserInfo);
                    LeadsManager.RegisterTrial(GlobalContext.AuthenticationResult.UserInfo);

                    // Polls for up to 100 x 100 ms = 10 s until the first lead text appears.
                    for (var i = 0; i < 100 && !output.ToString().Contains("Lead"); i++)
                        Thread.Sleep(100);
                    // The extra half second gives a duplicate lead time to appear before the lines
                    // are counted.
                    Thread.Sleep(500);
                }
                finally
                {
                    // Console output is restored even when the test fails.
                    Console.SetOut(console);
                    GlobalContext.AuthenticationResult = null;
                    LicenseManager.ClearLicenseManagerCache();
                    LeadsManager.ClearLeadCache();
                }
            }

            // A Windows line end leaves a trailing carriage return on each line; JSON parsing
            // ignores it.
            var lead = output.ToString().Split('\n').Where(l => l.StartsWith("Lead ")).ToList();
            Assert.Single(lead);
            // The JSON starts at the first brace after the "Lead " prefix.
            var json = JObject.Parse(lead[0].Substring(lead[0].IndexOf('{')));
            Assert.Equal(new[] { "TRIAL", "Power BI Tiles Desktop", "Ann Lee", "ann@contoso.test" },
                new[] { "Source", "Application", "Name", "Email" }.Select(k => (string)json[k]));
        }
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>The attribute C# looks for to run a module initializer; .NET Framework 4.8 does not have it.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}
