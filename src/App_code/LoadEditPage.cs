using System;

/// <summary>
/// LoadEditPage: values an edit page shows for a record
/// </summary>
public class LoadEditPage
{
    /// <summary>
    /// GetUserIDFromAfrowid: the user id (sy_usr.user_id) of a user's af_row_id
    /// </summary>
    public string GetUserIDFromAfrowid(string afrowid)
    {
        return new HDDatabase().GetColumnValue("sy_usr", "user_id", "af_row_id='" + afrowid.Replace("'", "''") + "'");
    }
}
