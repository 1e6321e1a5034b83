using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;

namespace Zalvarex.ControlCenter.Client.Utility
{
    /// <summary>
    /// Keeps the help ids of the modules and widgets that are active and opens the help site
    /// (CCHelp) with their chapters.
    /// </summary>
    public sealed class HelpManager
    {
        /// <summary> appSettings key of the help site's address, e.g. http://127.0.0.1:8080/CCHelp/ </summary>
        public const string HelpSiteUrlKey = "HelpSiteUrl";

        private const string IndexPage = "CC_Help_Index_en-US.aspx";

        private static readonly HelpManager _instance = new HelpManager();

        // In registration order; an id that is registered twice stays until it is unregistered twice.
        private readonly List<string> _helpIds = new List<string>();

        private HelpManager()
        {
        }

        public static HelpManager Instance
        {
            get { return _instance; }
        }

        public void Register(string id)
        {
            _helpIds.Add(id);
        }

        public void Unregister(string id)
        {
            _helpIds.Remove(id);
        }

        /// <summary>
        /// The index page with the registered ids as its cp list; redir sends the browser on to
        /// the first of their chapters, and the menu lists them all.
        /// </summary>
        public string GetHelpAddress()
        {
            string address = ConfigurationManager.AppSettings[HelpSiteUrlKey].TrimEnd('/') + "/" + IndexPage + "?redir=1";
            foreach (string id in _helpIds.Distinct())
            {
                address += "&cp=" + System.Uri.EscapeDataString(id);
            }
            return address;
        }

        public void ShowHelp()
        {
            Process.Start(GetHelpAddress());
        }
    }
}
