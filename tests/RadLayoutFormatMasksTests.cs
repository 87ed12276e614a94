/*
 * Checks the RadLayout format mask page, which picks its record by i rather than PK and reports
 * save and update on the same page; results are confirmed by reading af_format_masks. Tests cover
 * the owner drop-down, loading, the owner and name checks, reset, view mode and the sign-in
 * redirect. DatabaseConnections reads /proc/net/tcp, so the test that uses it needs a Linux host.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace MaxBlox.Tests
{
    public class RadLayoutFormatMasksTests
    {
        const string Page = "/RadLayout/FormatMasks.aspx";

        [Fact]
        public void NewFormListsTheOwnersAndHasNoUpdate()
        {
            var browser = Browser.SignedIn("alice", Page);
            // A new form lists owners as value and label pairs and offers Save without Update.
            Assert.Contains(("org1", "Organization"), browser.Options("p_format_masks_owner_id_dd"));
            Assert.NotNull(browser.Value("btnSave"));
            Assert.Null(browser.Value("btnUpdate"));

            // the owner list's connection goes back to the pool: new forms open no more database connections
            int before = DatabaseConnections();
            // Five more loads must add fewer than five connections to the database port; keeping
            // one open per load would add at least five.
            for (int i = 0; i < 5; i++) browser.Get(Page);
            Assert.True(DatabaseConnections() - before < 5);
        }

        /// <summary>The open connections to the database port (14330, in src/web.config).</summary>
        static int DatabaseConnections()
        {
            // The third space-separated field of each /proc/net/tcp entry is the remote address as
            // hex IP:port, so this counts IPv4 sockets whose remote port is 37FA. The header's
            // rem_address never matches, and /proc/net/tcp6 is not read.
            return System.IO.File.ReadAllLines("/proc/net/tcp").Count(line => line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)[2].EndsWith(":37FA"));
        }

        [Fact]
        public void MaskIsLoadedWithoutSave()
        {
            // i=1 loads the mask with row id 1: its name, selected type and validation expression,
            // with Update shown and Save absent.
            var browser = Browser.SignedIn("alice", Page + "?i=1");
            Assert.Equal("Zip code", browser.Value("p_format_masks_name"));
            Assert.Equal("Number", browser.Selected("p_format_masks_type"));
            Assert.Equal("^[0-9]{5}$", browser.Value("p_format_masks_validation_expression"));
            Assert.Null(browser.Value("btnSave"));
            Assert.NotNull(browser.Value("btnUpdate"));
        }

        [Fact]
        public void SaveChecksOwnerAndNameThenStoresTheMask()
        {
            var browser = Browser.SignedIn("alice", Page);
            // One dictionary is changed between posts, so each post differs in one field: no
            // owner, then an owner with a blank name, then a valid name.
            var mask = new Dictionary<string, string> { ["p_format_masks_name"] = "Year", ["p_format_masks_type"] = "Number", ["p_format_masks_owner_id_dd"] = "" };
            browser.Post("btnSave", mask);
            Assert.Contains("Please select tha task owner.", browser.Html);

            // Counted after the owner error and compared after the blank-name error, so it shows
            // only that the blank name wrote no row.
            string count = Db.Scalar("select count(*) from af_format_masks");
            mask["p_format_masks_owner_id_dd"] = "org1";
            mask["p_format_masks_name"] = "  ";
            browser.Post("btnSave", mask);
            Assert.Contains("Please give a proper value for format_masks_name", browser.Html);
            Assert.Equal(count, Db.Scalar("select count(*) from af_format_masks"));

            mask["p_format_masks_name"] = "Year";
            browser.Post("btnSave", mask);
            Assert.Contains("The format mask has been saved.", browser.Html);
            // The stored owner is the drop-down value org1 as picked.
            Assert.Equal("Number|org1", Db.Scalar("select format_masks_type || '|' || owner_id from af_format_masks where format_masks_name = 'Year'"));
        }

        [Fact]
        public void UpdateChecksTheNameThenStoresTheChange()
        {
            var browser = Browser.SignedIn("alice", Page + "?i=2");
            // An empty name is refused and row 2 keeps Phone number. The valid update then stores
            // name and tooltip, while the owner stays usr1, which the post does not name.
            browser.Post("btnUpdate", new Dictionary<string, string> { ["p_format_masks_name"] = "" });
            Assert.Contains("Please give a proper value for format_masks_name", browser.Html);
            Assert.Equal("Phone number", Db.Scalar("select format_masks_name from af_format_masks where af_row_id = 2"));

            browser.Post("btnUpdate", new Dictionary<string, string> { ["p_format_masks_name"] = "Mobile", ["p_format_masks_tooltip_message"] = "Ten digits" });
            Assert.Contains("The format mask has been saved.", browser.Html);
            Assert.Equal("Mobile|Ten digits|usr1", Db.Scalar("select format_masks_name || '|' || format_masks_tooltip_message || '|' || owner_id from af_format_masks where af_row_id = 2"));
        }

        [Fact]
        public void ResetLoadsTheStoredValuesAgain()
        {
            var browser = Browser.SignedIn("alice", Page + "?i=1");
            string stored = browser.Value("p_format_masks_name");
            // Reset reloads the stored name over the typed one, where the message form's reset
            // empties its fields.
            browser.Post(null, new Dictionary<string, string> { ["p_format_masks_name"] = "Typed over", ["__EVENTTARGET"] = browser.NameOf("btnReset") });
            Assert.Equal(stored, browser.Value("p_format_masks_name"));
        }

        [Fact]
        public void SharedPageWorkKeepsWhatThePageLoaded()
        {
            var browser = Browser.SignedIn("alice", Page + "?i=1&VMODE=1");
            // View mode renders the spacer label disabled and shows the default icon, and the
            // loaded name stays filled but disabled.
            Assert.Contains("lbl_space_1\" class=\"aspNetDisabled\"><br /></span>", browser.Html);
            Assert.Contains("<img src =/Images/default_icon.gif>", browser.Html);
            Assert.Equal("Zip code", browser.Value("p_format_masks_name"));
            Assert.True(browser.IsDisabled("p_format_masks_name"));
        }

        [Fact]
        public void WithoutASessionTheBrowserGoesToSignIn()
        {
            var browser = new Browser().Get(Page + "?i=1");
            Assert.StartsWith("/login.aspx?ReturnUrl=/RadLayout/FormatMasks.aspx", browser.Location);
        }
    }
}
