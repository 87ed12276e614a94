/*
 * Drives the DMR wizard as alice and checks its lists, its grouping check and the DMR_TABLE row it
 * saves. It also checks that Cancel and Finish empty the two temporary tables and end the session.
 * AtCriteriaStep fills step one and walks to the criteria step, asserting each page on the way so
 * a failure shows where the wizard stopped. LeaveWork seeds the temporary tables directly, so the
 * emptying checks start from tables that hold rows.
 */
using System.Collections.Generic;
using Xunit;

namespace MaxBlox.Tests
{
    public class DmrTests
    {
        const string Page = "/DMR.aspx";

        /// <summary>
        /// table is a select_table option value, 1 by default; the list test passes 2 to see
        /// another table's columns.
        /// </summary>
        static Browser AtCriteriaStep(string user, string table = "1")
        {
            var browser = Browser.SignedIn(user, Page);
            // The name and category posted here are what the save test finds stored for table 1.
            browser.Post("StartNextButton", new Dictionary<string, string> { ["select_table"] = table, ["name"] = "Message titles", ["category"] = "1", [browser.NameOf("rbList")] = "rbList" });
            Assert.Contains("List Radio Option", browser.Html);
            browser.Post("StepNextButton");
            Assert.Contains("Step 2: Select records that fit this criteria:", browser.Html);
            return browser;
        }

        [Fact]
        public void OpensWithHeadingHeaderAndTheListsOfStepOne()
        {
            var browser = Browser.SignedIn("alice", Page);
            Assert.Contains("DMR Creation and Maintenance", browser.Html);
            // The breadcrumb's > arrives HTML-encoded as &gt;.
            Assert.Contains("DordeNia Application Services &gt; DMR Creation And Maintenance", browser.Html);
            Assert.Contains(("1", "my_message"), browser.Options("select_table"));
            Assert.Contains(("2", "Masks"), browser.Options("category"));
        }

        [Fact]
        public void UnbalancedGroupingIsReportedAndUpperCased()
        {
            var browser = Browser.SignedIn("alice", Page);
            // Two opening parentheses and one closing: save is refused with the mismatch message,
            // and the text area echoes the grouping with and upper-cased.
            browser.Post("btSave", new Dictionary<string, string> { ["update_grouping"] = "((1 and 2)" });
            Assert.Contains("The number of parentheses are not matching", browser.Html);
            Assert.Contains("((1 AND 2)</textarea>", browser.Html);
        }

        [Fact]
        public void NextListsTheColumnsAndTheirOperatorsAndPreviousGoesBack()
        {
            var browser = AtCriteriaStep("alice");
            // Exact list: a Select placeholder with value 0, then the columns by name with their
            // numbers, so msg_id 2 comes before msg_title 1.
            Assert.Equal(new List<(string, string)> { ("0", "Select"), ("2", "msg_id"), ("1", "msg_title") }, browser.Options("Column_Name"));

            // Operators follow the chosen column: msg_id gets Equal, Greater and Less Than, while
            // table 2's column gets Equal and Not Equal To.
            browser.Post(null, new Dictionary<string, string> { ["Column_Name"] = "2", ["__EVENTTARGET"] = browser.NameOf("Column_Name") });
            Assert.Equal(new List<(string, string)> { ("0", "Select"), ("1", "Equal To"), ("2", "Greater Than"), ("3", "Less Than") }, browser.Options("cmbOperator"));

            var masks = AtCriteriaStep("alice", "2");
            Assert.Equal(new List<(string, string)> { ("0", "Select"), ("3", "name") }, masks.Options("Column_Name"));
            masks.Post(null, new Dictionary<string, string> { ["Column_Name"] = "3", ["__EVENTTARGET"] = masks.NameOf("Column_Name") });
            Assert.Equal(new List<(string, string)> { ("0", "Select"), ("1", "Equal To"), ("2", "Not Equal To") }, masks.Options("cmbOperator"));

            // Previous from the criteria step returns to the list step, not to step one.
            browser.Post("StepPreviousButton");
            Assert.Contains("List Radio Option", browser.Html);
        }

        [Fact]
        public void SaveAtTheCriteriaStepStoresTheDmr()
        {
            var browser = AtCriteriaStep("alice");
            browser.Post("SaveButton");
            // TYPE_OF_ACTION is LIST from the rbList radio of step one.
            Assert.Equal("Message titles|1|LIST", Db.Scalar("select NAME || '|' || CATEGORY || '|' || TYPE_OF_ACTION from DMR_TABLE where TABLE_MASTER_NO = 1"));
        }

        static void LeaveWork()
        {
            // Direct inserts of one criterion row and one create row for table number 1; [NO] is
            // bracket-quoted, as SQLite accepts for identifiers.
            Db.Run("insert into DMR_SELSET_MASTER_TEMP (SELECT_NO, SELECT_COLUMN_NAME, CONDITION, VALUE, SEL_OPERATOR, [NO]) values (1, 'msg_title', '=', 'Welcome', 'AND', 1)");
            Db.Run("insert into DMR_CREATE_MASTER_TEMP ([NO], TABLE_MASTER_NO) values (1, 1)");
        }

        static void AssertWorkAndSessionEmptied(Browser browser)
        {
            // Both temporary tables must be empty, read as the string 0|0; then pages that need
            // the session must send the browser to login.
            Assert.Equal("0|0", Db.Scalar("select (select count(*) from DMR_SELSET_MASTER_TEMP) || '|' || (select count(*) from DMR_CREATE_MASTER_TEMP)"));
            browser.Get("/messages.aspx?pgs_id=ps_message&mn=mn_message");
            Assert.DoesNotContain("value=\"alice\"", browser.Html);
            Assert.StartsWith("/login.aspx", browser.Location);
            browser.Get("/format_masks.aspx?pgs_id=format_masks&mn=mn_format_masks");
            Assert.StartsWith("/login.aspx", browser.Location);
        }

        [Fact]
        public void CancelEmptiesTheWorkTablesAndTheSession()
        {
            var browser = AtCriteriaStep("alice");
            LeaveWork();
            browser.Post("CancelButton");
            AssertWorkAndSessionEmptied(browser);
        }

        [Fact]
        public void FinishEmptiesTheWorkTablesAndTheSessionAndGoesHome()
        {
            var browser = AtCriteriaStep("alice");
            // Finish is reached through the create and delete option steps; the work rows are
            // seeded only after those Next posts, just before Finish.
            browser.Post("StepNextButton");
            Assert.Contains("Create Radio Option", browser.Html);
            browser.Post("StepNextButton");
            Assert.Contains("Delete Radio Option", browser.Html);
            LeaveWork();

            browser.Post("FinishButton");
            Assert.Equal("/home.aspx", browser.Location);
            AssertWorkAndSessionEmptied(browser);
        }
    }
}
