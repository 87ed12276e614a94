/*
 * Rewrites every string cell of every table in a DataSet in place, HTML-encoding or HTML-decoding
 * it. encodeData and decodeData only choose the direction for the shared ConvertData.
 */
using System;
using System.Data;
using System.Web;

/// <summary>
/// CommonFunctions: text is stored HTML-encoded and decoded when it is read back
/// </summary>
public class CommonFunctions
{
    /// <summary>
    /// Encoding twice encodes twice: 'a&amp;b' becomes 'a&amp;amp;b', and a second call gives
    /// 'a&amp;amp;amp;b'.
    /// </summary>
    public static void encodeData(DataSet dse)
    {
        ConvertData(dse, true);
    }

    public static void decodeData(DataSet dse)
    {
        ConvertData(dse, false);
    }

    private static void ConvertData(DataSet dse, bool encode)
    {
        foreach (DataTable dt in dse.Tables)
        {
            foreach (DataRow dr in dt.Rows)
            {
                foreach (DataColumn dc in dt.Columns)
                {
                    // DBNull and non-string cells are left unchanged.
                    if (dr[dc] is string)
                        dr[dc] = encode ? HttpUtility.HtmlEncode((string)dr[dc]) : HttpUtility.HtmlDecode((string)dr[dc]);
                }
            }
        }
    }
}
