using System;

/// <summary>
/// PageIcons: the icon of a page set (sy_pgs.pageset_icon), at the given size
/// </summary>
public class PageIcons
{
    public static string strdefaulticon = "/Images/default_icon.gif";

    /// <summary>
    /// geticonsfrompageset: the icon's path, or the default icon
    /// </summary>
    public string geticonsfrompageset(string pagesetid, int size)
    {
        string strIcon = new HDDatabase().GetColumnValue("sy_pgs", "pageset_icon", "pageset_id='" + pagesetid.Replace("'", "''") + "'");
        return strIcon == "" ? strdefaulticon : strIcon;
    }

    /// <summary>
    /// geticontextfrompageset: the icon as an img tag, 8 pixels high a size step
    /// </summary>
    public string geticontextfrompageset(string pagesetid, int size)
    {
        return "<img src=\"" + geticonsfrompageset(pagesetid, size) + "\" height=\"" + (size * 8) + "\" alt=\"\"></img>";
    }
}
