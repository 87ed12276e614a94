// Stand-in for the MaxBlox sign-in (the application's sign-in is not part of these pages):
// a known user (sy_usr: user_id and user_password) gets the session values every page reads,
// userid, user_afrowid and Theme, and goes back to ReturnUrl; anyone else is refused.
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;

public class SignIn : IHttpHandler, IRequiresSessionState
{
    public bool IsReusable
    {
        get { return true; }
    }

    public void ProcessRequest(HttpContext context)
    {
        string message = "";
        string returnUrl = context.Request.QueryString["ReturnUrl"] ?? "";
        if (context.Request.HttpMethod == "POST")
        {
            string userid = context.Request.Form["userid"] ?? "";
            string password = context.Request.Form["password"] ?? "";
            DataRow user = new HDDatabase().GetTableRow("select af_row_id, user_id, user_theme from sy_usr where user_id='" + userid.Replace("'", "''") + "' and user_password='" + password.Replace("'", "''") + "'");
            if (user != null)
            {
                context.Session["userid"] = user["user_id"].ToString();
                context.Session["user_afrowid"] = user["af_row_id"].ToString();
                context.Session["Theme"] = user["user_theme"].ToString();
                // only a path of this site
                context.Response.Redirect(returnUrl.StartsWith("/") && !returnUrl.StartsWith("//") ? returnUrl : "~/messages.aspx");
                return;
            }
            context.Response.StatusCode = 403;
            message = "<p class=\"mbErrorMessage\">Unknown user or wrong password.</p>";
        }
        context.Response.ContentType = "text/html";
        context.Response.Write("<!DOCTYPE html><html><head><title>MaxBlox sign-in</title></head><body><h3>MaxBlox sign-in</h3>" + message
            + "<form method=\"post\" action=\"?ReturnUrl=" + HttpUtility.UrlEncode(returnUrl) + "\">"
            + "<p>User id <input name=\"userid\" /></p><p>Password <input name=\"password\" type=\"password\" /></p>"
            + "<p><input type=\"submit\" value=\"Sign in\" /></p></form></body></html>");
    }
}
