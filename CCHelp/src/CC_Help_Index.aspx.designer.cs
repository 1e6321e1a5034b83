namespace CCHelp
{
    public partial class CC_Index
    {
        public new CCHelp.SiteMaster Master
        {
            get
            {
                return ((CCHelp.SiteMaster)(base.Master));
            }
        }
    }
}
