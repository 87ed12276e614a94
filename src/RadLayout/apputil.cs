using System;
using System.Web.UI;

namespace app_libclass
{
    public class apputil
    {
        /// <summary>
        /// getQueryStringValue: the query string's value of that name, "" when it is absent
        /// </summary>
        public static string getQueryStringValue(Page page, string name)
        {
            // Both an absent name and an empty value give "", so callers compare against "" and
            // never null.
            return page.Request.QueryString[name] ?? "";
        }
    }
}
