/*
 * Checks the format mask form as alice, admin and bob: new, save, edit, copy, reset, view mode,
 * refusals, the sign-in redirect and the owner search link. PK in the query string picks a record,
 * and CPY and VMODE open it for copying or viewing. Stored results are read from sy_format_masks
 * through Db.Scalar.
 */
using System.Collections.Generic;
using Xunit;

namespace MaxBlox.Tests
{
    public class FormatMasksTests
    {
        const string Page = "/format_masks.aspx?pgs_id=format_masks&mn=mn_format_masks";

        [Fact]
        public void NewFormShowsTheSignedInOwner()
        {
            var browser = Browser.SignedIn("alice", Page);
            // The owner appears twice: the text field holds the user name and
            // p_format_masks_owner_id holds her row id; a new form has Save but no Update.
            Assert.Equal("alice", browser.Value("txt_p_format_masks_owner_id"));
            Assert.Equal("a11ce00000000001", browser.Value("p_format_masks_owner_id"));
            Assert.Null(browser.Value("btnUpdate"));
        }

        [Fact]
        public void SaveStoresTheMaskWithTheOwnerOfBind92()
        {
            var browser = Browser.SignedIn("admin", Page);
            // Admin types a user name as owner, and the stored owner_id is that user's row id, the
            // one alice's new form shows.
            browser.Post("btnSave", new Dictionary<string, string> { ["p_format_masks_name"] = "Postcode", ["p_format_masks_type"] = "Number", ["p_format_masks_mask_string"] = "9999", ["txt_p_format_masks_owner_id"] = "alice" });
            Assert.Equal("/DisplayGrid.aspx?pgs_id=format_masks&mn=mn_format_masks", browser.Location);
            Assert.Equal("Number|9999|a11ce00000000001", Db.Scalar("select type || '|' || mask_string || '|' || owner_id from sy_format_masks where name = 'Postcode'"));

            browser = Browser.SignedIn("admin", Page);
            browser.Post("btnSave", new Dictionary<string, string> { ["p_format_masks_name"] = "Zip", ["p_format_masks_type"] = "Number", ["txt_p_format_masks_owner_id"] = "Smith & Sons" });
            // An owner name matching no user fails the insert and echoes the name with & encoded
            // as &amp;; no Zip row is written.
            Assert.Contains("Data Insert not successful. Error:Invalid data for Owner :Smith &amp; Sons", browser.Html);
            Assert.Equal("0", Db.Scalar("select count(*) from sy_format_masks where name = 'Zip'"));
        }

        [Fact]
        public void EditLoadsTheDecodedMaskAndUpdateStoresTheChange()
        {
            var browser = Browser.SignedIn("admin", Page + "&PK=f000000000000002");
            // Edit by PK loads the row, with the tooltip read back as Day & month and the owner as
            // a name; only Update is offered.
            Assert.Equal("Birth date", browser.Value("p_format_masks_name"));
            Assert.Equal("Day & month", browser.Value("p_format_masks_tooltip_message"));
            Assert.Equal("admin", browser.Value("txt_p_format_masks_owner_id"));
            Assert.Null(browser.Value("btnSave"));

            // The post names only the mask string, and the stored name is still Birth date
            // afterwards.
            browser.Post("btnUpdate", new Dictionary<string, string> { ["p_format_masks_mask_string"] = "99-99-9999" });
            Assert.Equal("/DisplayGrid.aspx?pgs_id=format_masks&mn=mn_format_masks", browser.Location);
            Assert.Equal("Birth date|99-99-9999", Db.Scalar("select name || '|' || mask_string from sy_format_masks where af_row_id = 'f000000000000002'"));
        }

        [Fact]
        public void CopySavesANewMaskOwnedByTheUser()
        {
            // CPY=0 with a PK fills the form from Phone but makes the signed-in user the owner;
            // saving under a new name inserts a row owned by alice and leaves a single Phone row.
            var browser = Browser.SignedIn("alice", Page + "&PK=f000000000000001&CPY=0");
            Assert.Equal("Phone", browser.Value("p_format_masks_name"));
            Assert.Equal("alice", browser.Value("txt_p_format_masks_owner_id"));
            browser.Post("btnSave", new Dictionary<string, string> { ["p_format_masks_name"] = "Phone copy" });
            Assert.Equal("999-999-9999|a11ce00000000001", Db.Scalar("select mask_string || '|' || owner_id from sy_format_masks where name = 'Phone copy'"));
            Assert.Equal("1", Db.Scalar("select count(*) from sy_format_masks where name = 'Phone'"));
        }

        [Fact]
        public void ResetSetsTheTypeBack()
        {
            var browser = Browser.SignedIn("alice", Page + "&PK=f000000000000001");
            Assert.Equal("Number", browser.Selected("p_format_masks_type"));
            // Reset is raised through __EVENTTARGET, not as a posted button, and clears the type
            // from Number to the empty choice.
            browser.Post(null, new Dictionary<string, string> { ["__EVENTTARGET"] = browser.NameOf("btnReset") });
            Assert.Equal("", browser.Selected("p_format_masks_type"));
        }

        [Fact]
        public void ViewModeShowsTheFieldsDisabled()
        {
            // VMODE=1 still fills the fields but disables them and the Update button.
            var browser = Browser.SignedIn("alice", Page + "&PK=f000000000000001&VMODE=1");
            Assert.Equal("Phone", browser.Value("p_format_masks_name"));
            Assert.True(browser.IsDisabled("p_format_masks_name"));
            Assert.True(browser.IsDisabled("btnUpdate"));
        }

        [Fact]
        public void MenuOrRecordTheUserMayNotOpenIsRefused()
        {
            // bob is refused the menu, the record, and the record without pgs_id and mn; each
            // refusal shows the message and no name field.
            var menu = Browser.SignedIn("bob", Page);
            Assert.Contains("You do not have sufficient access permission.", menu.Html);
            Assert.Null(menu.Value("p_format_masks_name"));

            var record = Browser.SignedIn("bob", "/format_masks.aspx?pgs_id=format_masks&PK=f000000000000001");
            Assert.Contains("You do not have sufficient access permission.", record.Html);
            Assert.Null(record.Value("p_format_masks_name"));

            record.Get("/format_masks.aspx?PK=f000000000000001");
            Assert.Contains("You do not have sufficient access permission.", record.Html);
        }

        [Fact]
        public void WithoutASessionTheBrowserGoesToSignIn()
        {
            var browser = new Browser().Get(Page);
            Assert.StartsWith("/login.aspx?ReturnUrl=/format_masks.aspx", browser.Location);
        }

        [Fact]
        public void OnlyAUserWhoMayChangeTheOwnerGetsTheSearchLink()
        {
            var admin = Browser.SignedIn("admin", Page);
            // Admin gets the search link, carrying bind_id=92 and key=owner_id, and an enabled
            // owner field; for alice the field is disabled and the link absent.
            Assert.Contains("SearchPopup.aspx?bind_id=92&key=owner_id", admin.Html);
            Assert.False(admin.IsDisabled("txt_p_format_masks_owner_id"));

            var alice = Browser.SignedIn("alice", Page);
            Assert.DoesNotContain("SearchPopup.aspx", alice.Html);
            Assert.True(alice.IsDisabled("txt_p_format_masks_owner_id"));
        }
    }
}
