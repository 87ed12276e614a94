using System;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// app_frame: the class of app-frame.master; pages set its header label
/// </summary>
public class app_frame : MasterPage
{
    public Label header;
}
