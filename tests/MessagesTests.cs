/*
 * Checks the message form for new, save, refused save, edit, copy, reset, view mode and record
 * refusal, reading my_message through Db.Scalar. New and copied forms propose an msg_id. The save
 * tests read that id from the form first, so they can find the inserted row by it.
 */
using System.Collections.Generic;
using System.Net;
using Xunit;

namespace MaxBlox.Tests
{
    public class MessagesTests
    {
        const string Page = "/messages.aspx?pgs_id=ps_message&mn=mn_message";

        [Fact]
        public void NewMessageShowsTheNextIdAndTheSignedInOwner()
        {
            var browser = Browser.SignedIn("alice", Page);
            // The proposed id is one above the largest msg_id cast to an integer: ids 1000 and
            // 1001 give 1002. Without the cast, the text maximum of '999' and '1000' would be
            // '999'.
            Assert.Equal((int.Parse(Db.Scalar("select max(cast(msg_id as int)) from my_message")) + 1).ToString(), browser.Value("p_message_msg_id"));
            Assert.Equal("alice", browser.Value("txt_p_message_owner_id"));
            Assert.Equal("a11ce00000000001", browser.Value("p_message_owner_id"));
            Assert.Null(browser.Value("btnUpdate"));
        }

        [Fact]
        public void SaveStoresTheMessageAndReturns()
        {
            var browser = Browser.SignedIn("alice", Page);
            string id = browser.Value("p_message_msg_id");
            browser.Post("btnSave", new Dictionary<string, string> { ["p_message_msg_title"] = "Holiday", ["p_message_msg_desc"] = "Closed on Monday." });
            Assert.Equal("/DisplayGrid.aspx?pgs_id=ps_message&mn=mn_message", browser.Location);
            // msg_id is compared as a quoted string, using the form's value read before saving;
            // the stored owner is alice's row id.
            Assert.Equal("Holiday|Closed on Monday.|a11ce00000000001", Db.Scalar("select msg_title || '|' || msg_desc || '|' || owner_id from my_message where msg_id = '" + id + "'"));
        }

        [Fact]
        public void SaveWithoutTitleIsRefusedWithTheReason()
        {
            var browser = Browser.SignedIn("alice", Page);
            string id = browser.Value("p_message_msg_id");
            // A title of only a space is refused with the reason while the page still answers 200
            // OK, and no row with the proposed id is written.
            browser.Post("btnSave", new Dictionary<string, string> { ["p_message_msg_title"] = " " });
            Assert.Equal(HttpStatusCode.OK, browser.Status);
            Assert.Contains("Data Insert not successful. Error:Title is required.", browser.Html);
            Assert.Equal("0", Db.Scalar("select count(*) from my_message where msg_id = '" + id + "'"));
        }

        [Fact]
        public void EditLoadsTheMessageAndUpdateStoresTheChange()
        {
            var browser = Browser.SignedIn("alice", Page + "&PK=e000000000001000");
            Assert.Equal("1000", browser.Value("p_message_msg_id"));
            Assert.Equal("Welcome", browser.Value("p_message_msg_title"));
            // The description is checked in the page text rather than as a field value.
            Assert.Contains("Welcome to MaxBlox.", browser.Html);
            Assert.Null(browser.Value("btnSave"));

            browser.Post("btnUpdate", new Dictionary<string, string> { ["p_message_msg_title"] = "Welcome back" });
            Assert.Equal("/DisplayGrid.aspx?pgs_id=ps_message&mn=mn_message", browser.Location);
            // Update keeps the row's af_row_id and msg_id while storing the new title.
            Assert.Equal("Welcome back|1000", Db.Scalar("select msg_title || '|' || msg_id from my_message where af_row_id = 'e000000000001000'"));
        }

        [Fact]
        public void CopyGetsANewIdAndSaveStoresANewMessage()
        {
            var browser = Browser.SignedIn("alice", Page + "&PK=e000000000001001&CPY=0");
            string id = browser.Value("p_message_msg_id");
            // The copy proposes an id other than the source's 1001 and takes the signed-in user as
            // owner; saving leaves the source row with its previous owner id.
            Assert.NotEqual("1001", id);
            Assert.Equal("Maintenance", browser.Value("p_message_msg_title"));
            Assert.Equal("alice", browser.Value("txt_p_message_owner_id"));

            browser.Post("btnSave");
            Assert.Equal("Maintenance|a11ce00000000001", Db.Scalar("select msg_title || '|' || owner_id from my_message where msg_id = '" + id + "'"));
            Assert.Equal("e51e0327224a2eb9", Db.Scalar("select owner_id from my_message where af_row_id = 'e000000000001001'"));
        }

        [Fact]
        public void ResetEmptiesTitleAndDescription()
        {
            var browser = Browser.SignedIn("alice", Page + "&PK=e000000000001001");
            browser.Post(null, new Dictionary<string, string> { ["__EVENTTARGET"] = browser.NameOf("btnReset") });
            // Reset empties the title field and removes the description text from the page.
            Assert.Equal("", browser.Value("p_message_msg_title"));
            Assert.DoesNotContain("The system is down", browser.Html);
        }

        [Fact]
        public void ViewModeShowsTheFieldsDisabled()
        {
            var browser = Browser.SignedIn("alice", Page + "&PK=e000000000001001&VMODE=1");
            Assert.Equal("Maintenance", browser.Value("p_message_msg_title"));
            // View mode keeps the values but disables the title and the Update button.
            Assert.True(browser.IsDisabled("p_message_msg_title"));
            Assert.True(browser.IsDisabled("btnUpdate"));
        }

        [Fact]
        public void RecordTheUserMayNotOpenIsRefused()
        {
            var browser = Browser.SignedIn("bob", Page + "&PK=e000000000001000");
            Assert.Contains("You do not have sufficient access permission.", browser.Html);
            Assert.Null(browser.Value("p_message_msg_title"));

            // The refusal holds without pgs_id in the URL too.
            browser.Get("/messages.aspx?mn=mn_message&PK=e000000000001000");
            Assert.Contains("You do not have sufficient access permission.", browser.Html);

            // a page set whose table has no owner column: the record count fails, which is no access
            Db.Run("insert or ignore into sy_pg values ('0c000000000000b5', 'user', 'ps_user', 'user', 1)");
            Db.Run("insert or ignore into sy_obj values ('0b000000000000a5', 'user', 'Users', 'sy_usr', 'e51e0327224a2eb9')");
            // The PK is the owner id the copy test finds on message 1001, used here as a record
            // key in the ps_user page set.
            browser.Get("/messages.aspx?pgs_id=ps_user&mn=mn_message&PK=e51e0327224a2eb9");
            Assert.Contains("You do not have sufficient access permission.", browser.Html);
        }
    }
}
