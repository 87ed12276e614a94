namespace ASP
{
    /// <summary>
    /// global_asax: the application class the pages' ApplicationInstance is typed as
    /// </summary>
    public class global_asax : System.Web.HttpApplication
    {
    }
}
