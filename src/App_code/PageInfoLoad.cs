/*
 * Loads a page set's pages, each joined to its object's object_table and ordered by page_seq, and
 * those pages' controls ordered by control_seq. Both go into one DataSet as the tables Page and
 * PageCtrl, which ScreenReader and Master read.
 */
using System;
using System.Data;

/// <summary>
/// PageInfoLoad: the pages of a page set (with their object's table) and their controls
/// </summary>
public class PageInfoLoad
{
    public DataSet GetPageSetPageCtrlInfo(string pagesetid)
    {
        HDDatabase objHDD = new HDDatabase();
        string strPgsId = pagesetid.Replace("'", "''");
        DataSet dse = new DataSet();
        DataTable dtPage = objHDD.GetDataTable("select p.*, o.object_table from sy_pg p join sy_obj o on o.object_id = p.object_id where p.pageset_id = '" + strPgsId + "' order by p.page_seq");
        // A control's page_id holds its page's af_row_id, not the page's page_id.
        DataTable dtCtrl = objHDD.GetDataTable("select c.* from sy_pg_ctr c join sy_pg p on p.af_row_id = c.page_id where p.pageset_id = '" + strPgsId + "' order by c.control_seq");
        dtPage.TableName = "Page";
        dtCtrl.TableName = "PageCtrl";
        dse.Tables.Add(dtPage.Copy());
        dse.Tables.Add(dtCtrl.Copy());
        return dse;
    }
}
