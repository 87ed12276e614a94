using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

/// <summary>
/// PageCommonFunctions: pieces that MaxBlox pages share
/// </summary>
public class PageCommonFunctions
{
    /// <summary>
    /// AddSearchLink: a link in the cell that opens the search popup of a bind; the choice goes to the hidden field (value) and the text box (text)
    /// </summary>
    public void AddSearchLink(ref HtmlTableCell td, string keyfield, string hiddenid, string textid, string bindid)
    {
        Control container = td.NamingContainer;
        string url = "SearchPopup.aspx?bind_id=" + HttpUtility.UrlEncode(bindid) + "&key=" + HttpUtility.UrlEncode(keyfield)
            + "&hf=" + container.FindControl(hiddenid).ClientID + "&tb=" + container.FindControl(textid).ClientID;
        td.Controls.Add(new LiteralControl("&nbsp;<a id=\"lnk_search_" + textid + "\" href=\"javascript:void(0);\" onclick=\"window.open('" + url + "','search','width=400,height=400,scrollbars=yes');\"><img src=\"Images/search.gif\" alt=\"Search\" border=\"0\"></img></a>"));
    }
}
