/*
 * Starts the add-in through ThisAddIn.Start with an Office application object. It then checks the
 * process-wide context, the preferences read from a prefs.json in the data folder, the ribbon's
 * callbacks and images, and what sign-in and sign-out leave behind. The constructor points
 * XDG_CONFIG_HOME at a fresh temp folder for each test instance, and Dispose restores the saved
 * variables and deletes that folder, so no test sees another's files. The collection runs these
 * tests one at a time because the environment and the add-in's static state are shared.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DormeRia.PowerBI.Addins;
using DormeRia.PowerBI.Addins.AddInBase.Managers;
using DormeRia.PowerBI.Addins.Helpers;
using DormeRia.PowerBI.Addins.License;
using Microsoft.Office.Core;
using Xunit;

namespace Tests
{
    /// <summary>The add-in's state is process-wide: its tests run alone, one after the other.</summary>
    [CollectionDefinition("AddIn", DisableParallelization = true)]
    public class AddInCollection
    {
    }

    /// <summary>J3 and J4 through the add-in's start class and its ribbon, as the Office host calls them.</summary>
    [Collection("AddIn")]
    public sealed class AddInStartTests : IDisposable
    {
        // Mono keeps ApplicationData and isolated storage under XDG_CONFIG_HOME.
        static readonly string[] Variables = { "XDG_CONFIG_HOME", "https_proxy" };
        /// <summary>
        /// This runs when the instance is built, before the constructor body changes
        /// XDG_CONFIG_HOME. Dispose restores the variables by index, so this array must stay
        /// aligned with Variables.
        /// </summary>
        readonly string[] saved = Variables.Select(Environment.GetEnvironmentVariable).ToArray();
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder name.
        /// </summary>
        readonly string home = Path.Combine(Path.GetTempPath(), "addin-" + Guid.NewGuid().ToString("N"));

        public AddInStartTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
        }

        /// <summary>
        /// On Unix the backslash is an ordinary character, so this names one folder directly under
        /// home, not two nested ones.
        /// </summary>
        string DataFolder => Path.Combine(home, @"DormeRia\PBITilesProDesktop");

        public void Dispose()
        {
            for (var i = 0; i < Variables.Length; i++)
                Environment.SetEnvironmentVariable(Variables[i], saved[i]);

            Directory.Delete(home, true);
        }

        [Theory]
        [InlineData(typeof(Microsoft.Office.Interop.PowerPoint.Application), OfficeApplications.Powerpoint)]
        [InlineData(typeof(Microsoft.Office.Interop.Word.Application), OfficeApplications.Word)]
        [InlineData(typeof(Microsoft.Office.Interop.Outlook.Application), OfficeApplications.Outlook)]
        public void StartsAndShutsDownInEachHost(Type application, OfficeApplications target)
        {
            Directory.CreateDirectory(DataFolder);
            // The file is written before Start, so the preferences load 7000 as DefaultWaitRender,
            // which the assertion below reads back.
            File.WriteAllText(Path.Combine(DataFolder, "prefs.json"), "{\"DefaultWaitRender\":7000}");
            var addIn = new ThisAddIn();

            // The given host type is instantiated and passed to Start, which returns the ribbon
            // object that the checks below use.
            var ribbon = addIn.Start(Activator.CreateInstance(application));

            Assert.Equal(target, GlobalContext.TargetApplication);
            Assert.Equal(target, LicenseManager.TargetOfficeApplication);
            Assert.Equal("16.0", GlobalContext.OfficeVersion);
            Assert.Equal(7000, GlobalContext.Preferences.DefaultWaitRender);

            // Every button names callbacks that the ribbon has, and an image that the resources hold.
            foreach (var button in XDocument.Parse(ribbon.GetCustomUI(null)).Descendants().Where(e => e.Name.LocalName == "button"))
            {
                // GetMethod without binding flags finds only public methods, so every callback
                // named in the ribbon XML must be a public method of the ribbon's runtime type. An
                // overloaded name would make GetMethod throw.
                Assert.All(button.Attributes().Where(a => a.Name.LocalName.StartsWith("on") || a.Name.LocalName.StartsWith("get")),
                    a => Assert.NotNull(ribbon.GetType().GetMethod(a.Value)));
                // A button without a tag attribute casts to a null Tag.
                Assert.NotNull(((Ribbon)ribbon).GetImage(new Control { Tag = (string)button.Attribute("tag") }));
            }

            var html = PBICacheUtils.CreateHtmlFile("<html></html>");
            Assert.Equal(DataFolder, Path.GetDirectoryName(html));

            addIn.Stop();

            // The HTML file created in the data folder must be gone once Stop has run.
            Assert.False(File.Exists(html));
        }

        [Fact]
        public void SignInFailsSoftlyAndTheAddInStaysUnlicensed()
        {
            var addIn = new ThisAddIn();
            var ribbon = (Ribbon)addIn.Start(new Microsoft.Office.Interop.Word.Application());

            // No RunningServices is started here. The test expects the sign-in to leave no token,
            // to keep the watermark on and to write an error to the log.
            ribbon.OnSignIn(null);

            Assert.False(Security.ReadToken());
            Assert.True(LicenseManager.AddWatermark);
            addIn.Stop();
            // Single throws unless the Logs folder holds exactly one file.
            Assert.Contains("[ERR]", File.ReadAllText(Directory.GetFiles(Path.Combine(DataFolder, "Logs")).Single()));
        }

        [Fact]
        public void SignOutClearsTheSavedTokenCache()
        {
            var addIn = new ThisAddIn();
            var ribbon = (Ribbon)addIn.Start(new Microsoft.Office.Interop.PowerPoint.Application());
            IsolatedStorage.WriteAuthenticationResult("a cache from an earlier sign-in");

            ribbon.OnSignOut(null);

            // After sign-out the saved cache reads back as an empty string, not null.
            Assert.Equal("", IsolatedStorage.ReadAuthenticationResult());
            Assert.False(Security.ReadToken());
            addIn.Stop();
        }

        /// <summary>
        /// A minimal ribbon control. GetImage is given only a Tag here.
        /// </summary>
        class Control : IRibbonControl
        {
            public string Id { get; set; }

            public string Tag { get; set; }
        }
    }
}
