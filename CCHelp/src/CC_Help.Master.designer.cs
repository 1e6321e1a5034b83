namespace CCHelp
{
    public partial class SiteMaster
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder HeadContent;

        protected global::System.Web.UI.WebControls.Menu NavMenu;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder MainContent;
    }
}
