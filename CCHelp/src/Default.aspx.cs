/*
 * Page class whose Page_Load handler is empty, so it adds no server-side behavior.
 */
using System;

namespace CCHelp
{
    public partial class _Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e) { }
    }
}
