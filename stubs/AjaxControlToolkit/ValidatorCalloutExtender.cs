// Stand-in for AjaxControlToolkit's ValidatorCalloutExtender (outside code, not served here):
// the real extender shows its validator's message in a callout beside the field; this one
// renders nothing, and the validator shows its message itself.
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class ValidatorCalloutExtender : Control
    {
        public string TargetControlID { get; set; }
    }
}
