namespace ASP
{
    public partial class app_frame_help
    {
        /// <summary>
        /// mt_page_load: the work every page over these controls shares, run after the page has loaded its own values
        /// </summary>
        protected void mt_page_load()
        {
            putBreaksBeforeDIV();
            security objSecurity = new security();
            // Redirect ends the request, so nothing below runs without a logged-in user.
            if (Session["userid"] == null || Session["userid"].ToString() == "")
            {
                Response.Redirect(objSecurity.SessionExpiryURL);
            }

            // Icons and view mode are set on first load only.
            if (!IsPostBack)
            {
                getpageicons();
                isViewMode();
            }
        }
    }
}
