/*
 * Drives the data manipulation rule wizard as alice, admin and bob. Each test checks the returned
 * page and, through Db.Scalar, the rows left in sy_dmr and sy_mnu_log. Posts within a test go to
 * the same browser in order, so each one acts on the state the previous one left, such as a column
 * picked before its values are listed. AtCriteriaStep is the shared start for tests that need the
 * criteria lists.
 */
using System.Collections.Generic;
using Xunit;

namespace MaxBlox.Tests
{
    public class DataRuleTests
    {
        /// <summary>
        /// The mn value is the menu id counted in sy_mnu_log below, and the save redirects keep
        /// this pgs_id and mn.
        /// </summary>
        const string Page = "/Page_DataRules/add_DataRule.aspx?pgs_id=data_manipulation_rule&mn=mn_dmr";
        /// <summary>
        /// Prefix of the grid controls' names: a row command posts this prefix plus the grid id as
        /// __EVENTTARGET, with an argument such as Delete$0.
        /// </summary>
        const string Grid = "ctl00$ContentPlaceHolder3$wz_DMR$";

        /// <summary>
        /// Posts step one with the System Messages table and the Update radio, the choice that
        /// leads to the criteria lists; radios are keyed by NameOf rather than by the bare id.
        /// </summary>
        static Browser AtCriteriaStep(string user)
        {
            var browser = Browser.SignedIn(user, Page);
            browser.Post("StartNextButton", new Dictionary<string, string> { ["select_table"] = "0b000000000000a1", [browser.NameOf("rbUpdate")] = "rbUpdate" });
            return browser;
        }

        [Fact]
        public void OpensWithThePageSetHeadingAndTheTablesTheUserMayRead()
        {
            var alice = Browser.SignedIn("alice", Page);
            Assert.Contains("<img src = /Images/pageset.gif style='vertical-align:middle;'></img>&nbsp;&nbsp;<span style='vertical-align:bottom;'>Data Manipulation Rules</span>", alice.Html);
            // Compared as a whole, so order counts: the empty-valued placeholder comes first, then
            // alice's readable tables in ascending name order, without Page Sets, which the admin
            // check finds.
            Assert.Equal(new List<(string, string)> { ("", "--Select a Table--"), ("0b000000000000a3", "Data Manipulation Rules"), ("0b000000000000a2", "Format Masks"), ("0b000000000000a1", "System Messages") }, alice.Options("select_table"));

            var admin = Browser.SignedIn("admin", Page);
            Assert.Contains(("0b000000000000a4", "Page Sets"), admin.Options("select_table"));
        }

        [Fact]
        public void NextWithListGoesToTheListStep()
        {
            var browser = Browser.SignedIn("alice", Page);
            browser.Post("StartNextButton", new Dictionary<string, string> { ["select_table"] = "0b000000000000a1", [browser.NameOf("rbList")] = "rbList" });
            // The List radio leads to the list step instead of the criteria step.
            Assert.Contains("List Radio Option", browser.Html);
        }

        [Fact]
        public void NextWithUpdateListsTheColumnsAndConditionsAndAColumnsValues()
        {
            var browser = AtCriteriaStep("alice");
            Assert.Contains(("msg_title", "Title"), browser.Options("Column_Name"));
            Assert.Contains(("owner_id", "Owner"), browser.Options("cmbConditionSet"));
            Assert.Contains(("=", "Equal To"), browser.Options("cmbCondition"));

            // Posting no button, with __EVENTTARGET set to the column list, acts as its
            // auto-postback; the value list then holds the chosen column's stored values, titles
            // for msg_title and user names such as bob for owner_id.
            browser.Post(null, new Dictionary<string, string> { ["Column_Name"] = "msg_title", ["__EVENTTARGET"] = browser.NameOf("Column_Name") });
            Assert.Contains(("Maintenance", "Maintenance"), browser.Options("cmbValue"));

            browser.Post(null, new Dictionary<string, string> { ["Column_Name"] = "owner_id", ["__EVENTTARGET"] = browser.NameOf("Column_Name") });
            Assert.Contains(("bob", "bob"), browser.Options("cmbValue"));
        }

        [Fact]
        public void AddAndAddSetFillTheGridsAndDeleteEmptiesThem()
        {
            var browser = AtCriteriaStep("alice");
            browser.Post(null, new Dictionary<string, string> { ["Column_Name"] = "msg_title", ["__EVENTTARGET"] = browser.NameOf("Column_Name") });
            // Needs the column chosen by the postback above; the grid row shows index 1, the label
            // Title rather than msg_title, the operator, the value and the AND joiner.
            browser.Post("btAdd", new Dictionary<string, string> { ["cmbCondition"] = "=", ["cmbValue"] = "Maintenance", [browser.NameOf("rbAND")] = "rbAND" });
            Assert.Contains("|1|Title|=|Maintenance|AND|", browser.Table("gridSelect"));
            browser.Post("btAddSet", new Dictionary<string, string> { ["cmbConditionSet"] = "msg_id", ["txtValueSet"] = "1001" });
            Assert.Contains("|1|MessageId|1001|", browser.Table("gridSet"));

            // Delete$0 removes the first row, though that row shows the number 1; each grid is
            // emptied by its own post.
            browser.Post(null, new Dictionary<string, string> { ["__EVENTTARGET"] = Grid + "gridSelect", ["__EVENTARGUMENT"] = "Delete$0" });
            Assert.DoesNotContain("Title", browser.Table("gridSelect"));
            browser.Post(null, new Dictionary<string, string> { ["__EVENTTARGET"] = Grid + "gridSet", ["__EVENTARGUMENT"] = "Delete$0" });
            Assert.DoesNotContain("1001", browser.Table("gridSet"));
        }

        [Fact]
        public void PreviousEmptiesTheGrids()
        {
            var browser = AtCriteriaStep("alice");
            browser.Post("btAddSet", new Dictionary<string, string> { ["cmbConditionSet"] = "msg_id", ["txtValueSet"] = "1001" });
            // Previous then Next does not keep the set grid: the 1001 entry is gone after
            // returning.
            browser.Post("StepPreviousButton");
            browser.Post("StepNextButton");
            Assert.DoesNotContain("1001", browser.Table("gridSet"));
        }

        [Fact]
        public void SaveStoresTheRuleAndReturns()
        {
            var browser = Browser.SignedIn("alice", Page);
            // Saves straight from step one with the List radio; the & in the description lets the
            // check below see it stored HTML-encoded as &amp;.
            browser.Post("btSave", new Dictionary<string, string> { ["select_table"] = "0b000000000000a2", ["name"] = "Masks rule", ["description"] = "Masks & more", ["update_grouping"] = "(1)", [browser.NameOf("rbList")] = "rbList" });
            Assert.Equal("/Page_DataRules/DisplayGrid.aspx?pgs_id=data_manipulation_rule&mn=mn_dmr", browser.Location);
            // SQLite's || packs table id, description, grouping, action and owner into one string;
            // LIST comes from the radio and the owner is alice's row id.
            Assert.Equal("0b000000000000a2|Masks &amp; more|(1)|LIST|a11ce00000000001", Db.Scalar("select select_table || '|' || description || '|' || update_grouping || '|' || action || '|' || owner_id from sy_dmr where name = 'Masks rule'"));
        }

        [Fact]
        public void StepSaveDoesWhatSaveData1Does()
        {
            var browser = AtCriteriaStep("alice");
            string count = Db.Scalar("select count(*) from sy_dmr");
            // SaveButton at the criteria step, with no name entered, redirects like btSave, but
            // the sy_dmr row count stays the same.
            browser.Post("SaveButton");
            Assert.Equal("/Page_DataRules/DisplayGrid.aspx?pgs_id=data_manipulation_rule&mn=mn_dmr", browser.Location);
            Assert.Equal(count, Db.Scalar("select count(*) from sy_dmr"));
        }

        [Fact]
        public void CancelEmptiesTheFields()
        {
            var browser = Browser.SignedIn("alice", Page);
            // Cancel clears name and description and unchecks every radio, seen as no checked=
            // attribute anywhere in the page.
            browser.Post("btCancel", new Dictionary<string, string> { ["name"] = "Draft", ["description"] = "Not kept", [browser.NameOf("rbList")] = "rbList" });
            Assert.Equal("", browser.Value("name"));
            Assert.DoesNotContain("Not kept", browser.Html);
            Assert.DoesNotContain("checked=", browser.Html);
        }

        [Fact]
        public void MenuOrRecordTheUserMayNotOpenIsRefused()
        {
            // Refusal shows as no name field: bob is refused both the menu and a record, and alice
            // may open that same record.
            Assert.Null(Browser.SignedIn("bob", Page).Value("name"));
            Assert.Null(Browser.SignedIn("bob", "/Page_DataRules/add_DataRule.aspx?pgs_id=data_manipulation_rule&PK=0700000000000001").Value("name"));
            Assert.NotNull(Browser.SignedIn("alice", "/Page_DataRules/add_DataRule.aspx?pgs_id=data_manipulation_rule&PK=0700000000000001").Value("name"));
        }

        [Fact]
        public void TheMenuClickIsLogged()
        {
            // Exactly one log row is added per load for bob's row id and this menu, e.g. 3 before
            // means 4 after, even though bob is refused the page.
            string clicks = Db.Scalar("select count(*) from sy_mnu_log where menu_id = 'mn_dmr' and user_afrowid = 'b0b0000000000001'");
            Browser.SignedIn("bob", Page);
            Assert.Equal(int.Parse(clicks) + 1, int.Parse(Db.Scalar("select count(*) from sy_mnu_log where menu_id = 'mn_dmr' and user_afrowid = 'b0b0000000000001'")));
        }

        [Fact]
        public void WithoutASessionTheBrowserGoesToSignIn()
        {
            // A browser that never signed in is redirected to login with the page path as
            // ReturnUrl.
            var browser = new Browser().Get(Page);
            Assert.StartsWith("/login.aspx?ReturnUrl=/Page_DataRules/add_DataRule.aspx", browser.Location);
        }
    }
}
