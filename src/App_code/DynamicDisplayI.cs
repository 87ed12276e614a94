using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// DynamicDisplayI: view mode and the user's date display
/// </summary>
public class DynamicDisplayI
{
    /// <summary>
    /// disableControls: every input and button under the control is disabled
    /// </summary>
    public void disableControls(Control ctrl)
    {
        if (ctrl is WebControl)
            ((WebControl)ctrl).Enabled = false;
        else if (ctrl is HtmlInputControl || ctrl is HtmlButton || ctrl is HtmlTextArea || ctrl is HtmlSelect)
            ((HtmlControl)ctrl).Disabled = true;
        foreach (Control child in ctrl.Controls)
            disableControls(child);
    }

    /// <summary>
    /// getUsersDateTime: the date and time as the user reads them (MM-dd-yyyy HH:mm:ss), "" when it is no date
    /// </summary>
    public string getUsersDateTime(string inp)
    {
        DateTime dt;
        if (!DateTime.TryParse(inp, out dt))
            return "";
        return dt.ToString("MM-dd-yyyy HH:mm:ss");
    }
}
