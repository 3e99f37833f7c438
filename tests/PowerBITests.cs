/*
 * Tests PowerBIService in each sign-in mode against a RunningServices instance started with the
 * sample catalog and known credentials, then the model rules: element type mapping, cloning,
 * render dimensions, filter merging and temporary files. StartServices writes the token file named
 * in App.config and starts the services; SignIn builds a PowerBIService on their base URL and
 * calls the sign-in method for the mode, and both must run before any catalog call. The refusal
 * theory starts the services with values the client never sends, so each mode must end in
 * ApplicationException.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DormeRia.PowerBI;
using DormeRia.PowerBI.Helpers;
using DormeRia.PowerBI.Models;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    /// <summary>J5, the service half: PowerBIService in each powerbi:AuthType mode against stubs/Services and its sample catalog.</summary>
        public class PowerBIServiceTests
    {
        /// <summary>
        /// Resolved next to the test assembly, so the sample catalog has to be in the output
        /// folder.
        /// </summary>
        private static readonly string Catalog = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-catalog.json");
        /// <summary>Starts the stand-in knowing the given user password, application secret, command-line token and F5 authorization; the tests' App.config names the user "ann@contoso.test", the password "s3cret" and the token file.</summary>
        private static RunningServices StartServices(string password = "s3cret", string appSecret = "app-secret", string token = "cli-token", string f5 = "F5 abc123")
        {
            // The token file is rewritten on every start and always holds cli-token, so it matches
            // the default token and is refused when the services are started with token "other".
            File.WriteAllText(ConfigurationManager.AppSettings["powerbi:TokenFile"], "{\"tokenType\":\"Bearer\",\"accessToken\":\"cli-token\"}");
            // Each setting goes to the services as a name=value argument; appid app-1 matches the
            // id SignIn passes.
            return new RunningServices("catalog=" + Catalog, "user=ann@contoso.test", "password=" + password, "appid=app-1", "appsecret=" + appSecret, "token=" + token, "f5=" + f5);
        }

        /// <summary>Signs in the way the form does for each powerbi:AuthType, with the app secret "app-secret" and the F5 authorization "F5 abc123".</summary>
        private static PowerBIService SignIn(RunningServices services, string authType)
        {
            // Authority, resource, app id and secret are the same in every mode; only the sign-in
            // call after it differs.
            var service = new PowerBIService(services.BaseUrl + "/common", "https://analysis.windows.net/powerbi/api", "app-1", "app-secret", services.BaseUrl);
            // Any authType other than token, ropc or f5 falls through to client credentials, which
            // is how "credentials" is reached.
            if (authType == "token") service.UpdateAuthenticationResultFromPbi();
            else if (authType == "ropc") service.AuthenticateWithUsernameAndPassword();
            else if (authType == "f5") service.AuthenticateWithF5("F5 abc123");
            else service.AuthenticateWithCredentials();
            return service;
        }

        [Fact]
        public async Task CatalogListsWorkspacesReportsDashboardsAndTiles()
        {
            using (var services = StartServices())
            {
                var service = SignIn(services, "ropc");

                var groups = service.GetGroups();
                // Titles must come back in this order, Sales first, since groups[0] is taken as
                // Sales below.
                Assert.Equal(new[] { "Sales", "Human Resources" }, groups.Select(g => g.Title));
                // Listed groups are not expanded: Reports stays null until reports are fetched
                // separately.
                Assert.All(groups, g => Assert.Null(g.Reports));

                var sales = groups[0].Id;
                // A null token is passed after the ropc sign-in;
                // TokenPassedInIsUsedAndAnUnknownOneRefused covers passing a token instead.
                var reports = await service.GetReports(null, sales);
                Assert.Equal(new[] { "Sales Analysis", "Regional Sales" }, reports.Select(r => r.Title));
                // Each report's embed URL must carry its own id.
                Assert.All(reports, r => Assert.Contains(r.Id, r.EmbedUrl));

                var dashboard = (await service.GetDashboards(null, sales)).Single();
                Assert.Equal("Sales Dashboard", dashboard.GetTitle());
                // A listed dashboard has no tiles yet; GetDashboardTiles fetches them by dashboard
                // and group id.
                Assert.Null(dashboard.Tiles);
                var tiles = await service.GetDashboardTiles(null, dashboard.Id, sales);
                Assert.Equal(new[] { "this year", "by revenue" }, tiles.Select(t => t.GetTitle()));
                // Both tiles carry a ColSpan of 2 from the catalog.
                Assert.All(tiles, t => Assert.Equal(2, t.ColSpan));

                // My Workspace: no group id.
                Assert.Equal("Personal Budget", (await service.GetReports(null, null)).Single().Title);
                // A null group id selects My Workspace for reports, dashboards and tiles alike.
                var mine = (await service.GetDashboards(null, null)).Single();
                Assert.Equal("Spending", (await service.GetDashboardTiles(null, mine.Id, null)).Single().Title);
            }
        }

        [Theory]
        [InlineData("token")]
        [InlineData("f5")]
        [InlineData("credentials")]
        public void EachModeSignsInWithWhatTheServerKnows(string authType)
        {
            // ropc is left out because CatalogListsWorkspacesReportsDashboardsAndTiles already
            // signs in that way.
            using (var services = StartServices())
                Assert.Equal(2, SignIn(services, authType).GetGroups().Count);
        }

        [Theory]
        [InlineData("ropc")]
        [InlineData("token")]
        [InlineData("f5")]
        [InlineData("credentials")]
        public void WhatTheServerDoesNotKnowEndsInTheApplicationExceptionTheFormCatches(string authType)
        {
            // Every value the services accept is set to "other"; the lambda covers both SignIn and
            // GetGroups, so the ApplicationException may come from either step.
            using (var services = StartServices(password: "other", appSecret: "other", token: "other", f5: "other"))
                Assert.Throws<ApplicationException>(() => SignIn(services, authType).GetGroups());
        }

        [Fact]
        public async Task TokenPassedInIsUsedAndAnUnknownOneRefused()
        {
            using (var services = StartServices())
            {
                // No sign-in is made; the token goes with each call.
                var service = new PowerBIService(services.BaseUrl + "/common", null, "app-1", null, services.BaseUrl);
                Assert.Equal(2, (await service.GetGroups("cli-token")).Count);
                // The same service, given a token the services don't know, must refuse the My
                // Workspace report list.
                await Assert.ThrowsAsync<ApplicationException>(() => service.GetReports("forged", null));
            }
        }
    }

    /// <summary>The model rules the catalog tree, the insert and the render rest on.</summary>
    public class PowerBIModelTests
    {
        [Fact]
        public void ElementTypeSynonymsMatchInTheCallersSwitches()
        {
            // Mirrors the callers' switches: since Page and ReportPage are equal values, only one
            // of them can be a case label, as two equal labels don't compile.
            string Kind(IPbiRenderableElement element)
            {
                switch (element.ElementType)
                {
                    case PbiElementType.Tile: return "tile";
                    case PbiElementType.ReportVisual: return "visual";
                    case PbiElementType.Report: return "report";
                    case PbiElementType.ReportPage: return "page";
                    case PbiElementType.Dashboard: return "dashboard";
                    case PbiElementType.ReportServer: return "server";
                    default: return "other";
                }
            }
            Assert.Equal("tile", Kind(new PbiDashboardTile()));
            Assert.Equal("visual", Kind(new PbiReportVisual()));
            Assert.Equal("report", Kind(new PbiReport()));
            Assert.Equal("dashboard", Kind(new PbiDashboard()));
            Assert.Equal("server", Kind(new PBIReportServer()));
            // LazyLoadGroup has no case in Kind, so its type is checked directly.
            Assert.Equal(PbiElementType.LazyLoadGroup, new PbiLazyGroup().ElementType);
            // Page is a synonym of ReportPage, so code switching on ReportPage also handles Page.
            Assert.Equal(PbiElementType.Page, PbiElementType.ReportPage);
        }

        [Fact]
        public void ClonesKeepWhatAnInsertNeeds()
        {
            var group = new PbiGroup { Id = "g" };
            var page = new PbiReport.ReportPage { Name = "ReportSection1" };
            var report = new PbiReport { Id = "r", Name = "Sales", Title = "Sales", EmbedUrl = "embed", WebUrl = "web", Group = group, Page = page };
            var copy = (PbiReport)report.Clone();
            // Compared element by element, so the copy's Group and Page must equal the originals'
            // objects.
            Assert.Equal(new object[] { "r", "Sales", "Sales", "embed", "web", group, page },
                new object[] { copy.Id, copy.Name, copy.Title, copy.EmbedUrl, copy.WebUrl, copy.Group, copy.Page });

            // A dashboard not expanded yet has no tiles, and its copy neither.
            Assert.Null(((PbiDashboard)new PbiDashboard { Id = "d" }.Clone()).Tiles);

            var setting = new PBIFilterSettingsModel { Table = "Sales", PBIFilterType = PBIFilterType.Range };
            var visual = new PbiReportVisual { FilterSettings = new Dictionary<string, PBIFilterSettingsModel> { ["a"] = setting } };
            var visualCopy = (PbiReportVisual)visual.Clone();
            // Changing the copy's model must leave the original untouched, so FilterSettings is
            // copied down to each model, not only the dictionary.
            visualCopy.FilterSettings["a"].Table = "Other";
            Assert.Equal("Sales", setting.Table);
            // The copied model keeps its other fields, here the Range filter type.
            Assert.Equal(PBIFilterType.Range, visualCopy.FilterSettings["a"].PBIFilterType);
        }

        [Theory]
        [InlineData(false, false, 1024, 768)]
        [InlineData(true, true, 800, 600)]
        [InlineData(true, false, 800, 768)]
        [InlineData(false, true, 1024, 600)]
        public void RenderDimensionsFollowTheSizeMode(bool widthEnabled, bool heightEnabled, int width, int height)
        {
            // The absolute size replaces the 1024×768 canvas only on an axis whose flag is on,
            // e.g. width on and height off gives 800×768.
            var settings = new FrameRenderSettings { AbsoluteWidth = 800, AbsoluteHeight = 600, AbsoluteWidthEnabled = widthEnabled, AbsoluteHeightEnabled = heightEnabled };
            Assert.Equal(new Size(width, height), new PbiReport { RenderSettings = settings }.GetRenderDimensions(new Size(1024, 768)));
            // A report server ignores the absolute settings and always takes the canvas size.
            Assert.Equal(new Size(1024, 768), new PBIReportServer { RenderSettings = settings }.GetRenderDimensions(new Size(1024, 768)));
        }

        [Fact]
        public void MergeFiltersAppendsTheDocumentFiltersToTheSavedOnes()
        {
            var saved = "[{\"$schema\":\"http://powerbi.com/product/schema#basic\",\"target\":{\"table\":\"Region\",\"column\":\"Name\"},\"operator\":\"In\",\"values\":[\"East\"],\"filterType\":1}]";
            var settings = new Dictionary<string, PBIFilterSettingsModel>
            {
                ["t"] = new PBIFilterSettingsModel { Table = "Store", PBIFilterType = PBIFilterType.Table, PBIFilterValuesInterpretation = "\"A\", \"B\"" },
                ["r"] = new PBIFilterSettingsModel { Table = "Sales", Column = "Amount", PBIFilterType = PBIFilterType.Range, PBIFilterValuesInterpretation = "100" },
                ["d"] = new PBIFilterSettingsModel { Table = "Calendar", Column = "Date", PBIFilterType = PBIFilterType.RelativeDate, PBIRelativeDaysCount = 7 },
                ["n"] = new PBIFilterSettingsModel { Table = "Untyped" }
            };

            // MergeFilters returns a JSON array string, parsed here to inspect each filter.
            var merged = JArray.Parse(FilePropertiesHelper.MergeFilters(saved, settings));

            // Saved filters stay first, then one filter per typed setting in the order the
            // dictionary yields them; "n", with no filter type, adds nothing.
            Assert.Equal(new[] { "Region", "Store", "Sales", "Calendar" }, merged.Select(f => (string)f["target"]["table"]));
            // The table setting's interpretation string "A", "B" becomes two separate values, A
            // and B.
            Assert.Equal(new[] { "A", "B" }, merged[1]["values"].Select(v => (string)v));
            // The range setting's "100" becomes a numeric value of 100.
            Assert.Equal(100, (int)merged[2]["value"]);
            // The relative date setting's day count 7 lands in timeUnitsCount.
            Assert.Equal(7, (int)merged[3]["timeUnitsCount"]);
            // A null saved string counts as no saved filters, leaving only the single table
            // filter.
            Assert.Single(JArray.Parse(FilePropertiesHelper.MergeFilters(null, new Dictionary<string, PBIFilterSettingsModel> { ["t"] = settings["t"] })));
        }

        [Fact]
        public void TempFilesGoToThePlatformsTempFolder()
        {
            // The extension is passed without a dot.
            using (var file = TempFile.GenerateTempFileNameWithExtension("bmp"))
            {
                // The file exists as soon as its name is generated, not only once written.
                Assert.True(File.Exists(file.TempFilePath));
                // GetTempPath ends with a separator and GetDirectoryName drops it, so one is added
                // back; GetFullPath normalises the expected side.
                Assert.Equal(Path.GetFullPath(Path.GetTempPath()), Path.GetDirectoryName(file.TempFilePath) + Path.DirectorySeparatorChar);
            }
        }
    }
}
