/*
 * Page class with an empty Page_Load; it adds no server-side behavior.
 */
using System;

namespace CCHelp
{
    public partial class CC_EventGrids : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e) { }
    }
}
