using System;
using System.Configuration;

namespace ASP
{
    /// <summary>
    /// global_asax: the application class (Global.asax); a new session starts with the default theme
    /// </summary>
    public class global_asax : System.Web.HttpApplication
    {
        protected void Session_Start(object sender, EventArgs e)
        {
            Session["Theme"] = ConfigurationManager.AppSettings["DefaultTheme"];
        }
    }
}
