/// <summary>
/// RadLayout/FormatMasks.aspx over the format masks control tree: its own handlers and its owner list.
/// </summary>
public partial class formatmasks
{
    public formatmasks()
    {
        // Binds this class to its .aspx so the page resolves at that path.
        AppRelativeVirtualPath = "~/RadLayout/FormatMasks.aspx";
    }

    protected override void WireControls()
    {
        btnSave.ServerClick += btnSave_ServerClick;
        btnUpdate.ServerClick += btnUpdate_ServerClick;
        btnReset.ServerClick += btnreset_ServerClick;
        // The owner is picked from the drop-down; the free-text owner box is hidden.
        p_format_masks_owner_id_dd.Visible = true;
        txt_p_format_masks_owner_id.Visible = false;
    }
}
