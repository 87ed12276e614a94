/*
 * Drives the sign-in flow through a Browser helper: an anonymous request for a protected page is
 * redirected to login with its URL as ReturnUrl, correct credentials lead back to that page, and a
 * wrong password gets a 403 with an error message.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Xunit;

namespace MaxBlox.Tests
{
    public class SignInTests
    {
        [Fact]
        public void KnownUserReachesThePageAskedFor()
        {
            var browser = new Browser().Get("/messages.aspx?pgs_id=ps_message&mn=mn_message");
            Assert.Equal(HttpStatusCode.Found, browser.Status);
            Assert.StartsWith("/login.aspx?ReturnUrl=/messages.aspx?pgs_id=ps_message&mn=mn_message", browser.Location);

            // Posting to the redirect target keeps the ReturnUrl query, which the login must echo
            // back as the next Location.
            browser.Send(HttpMethod.Post, browser.RawLocation, new Dictionary<string, string> { ["userid"] = "alice", ["password"] = "alice" });
            Assert.Equal("/messages.aspx?pgs_id=ps_message&mn=mn_message", browser.Location);
            browser.Get(browser.RawLocation);
            Assert.Equal(HttpStatusCode.OK, browser.Status);
            // The owner field showing the user id proves the page rendered for the signed-in user.
            Assert.Equal("alice", browser.Value("txt_p_message_owner_id"));
        }

        [Fact]
        public void UnknownUserIsRefused()
        {
            var browser = new Browser().Send(HttpMethod.Post, "/login.aspx?ReturnUrl=/messages.aspx", new Dictionary<string, string> { ["userid"] = "alice", ["password"] = "wrong" });
            Assert.Equal(HttpStatusCode.Forbidden, browser.Status);
            Assert.Contains("Unknown user or wrong password.", browser.Html);

            // Landing on login again shows the refused attempt did not sign the user in.
            browser.Get("/messages.aspx?pgs_id=ps_message&mn=mn_message");
            Assert.StartsWith("/login.aspx", browser.Location);
        }
    }
}
