/*
 * Checks the help address that HelpManager.Instance builds from registered chapter ids.
 * AddressAfter writes a temporary config with HelpSiteUrl, runs the steps in a new application
 * domain, and reads back the string those steps stored under "address". Each step method must call
 * SetData with that key.
 */
using System;
using System.IO;
using Xunit;
using Zalvarex.ControlCenter.Client.Utility;

namespace ControlCenter.Tests.Utility
{
    /// <summary>
    /// Each test runs in its own application domain, whose configuration file stands in for the
    /// client's .exe.config, so HelpManager.Instance starts with no ids as it does in the program.
    /// </summary>
    [Collection("AppDomains")]
    public class HelpManagerTests
    {
        /// <summary>
        /// Expected prefix of every address in these tests; chapters follow it as "&amp;cp=" pairs.
        /// </summary>
        private const string Index = "http://localhost:8080/CCHelp/CC_Help_Index_en-US.aspx?redir=1";

        private static string AddressAfter(CrossAppDomainDelegate steps)
        {
            // A new Guid per call gives each domain its own config file.
            string config = Path.Combine(Path.GetTempPath(), "cchelp-" + Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(config, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                "<add key=\"HelpSiteUrl\" value=\"http://localhost:8080/CCHelp/\"/></appSettings></configuration>");
            AppDomain domain = AppDomain.CreateDomain("help", null, new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = config
            });
            try
            {
                // The steps run inside the new domain, so their result comes back only through
                // that domain's data.
                domain.DoCallBack(steps);
                return (string)domain.GetData("address");
            }
            finally
            {
                // Runs even when the steps throw, so no domain or temporary file is left behind.
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }

        private static void DashboardWithTwoMemos()
        {
            HelpManager.Instance.Register("AP_Dashboard");
            HelpManager.Instance.Register("WI5000");
            // Registered twice, yet the expected address lists WI5000 once.
            HelpManager.Instance.Register("WI5000");
            AppDomain.CurrentDomain.SetData("address", HelpManager.Instance.GetHelpAddress());
        }

        private static void SpaceAndOneMemoDisabled()
        {
            DashboardWithTwoMemos();
            HelpManager.Instance.Register("WI2002");
            // Registering then unregistering WI2002 leaves it out of both addresses.
            HelpManager.Instance.Unregister("WI2002");
            // Only one of the two WI5000 registrations goes here, so it still appears; the second
            // Unregister removes it.
            HelpManager.Instance.Unregister("WI5000");
            string oneMemoLeft = HelpManager.Instance.GetHelpAddress();
            HelpManager.Instance.Unregister("WI5000");
            // Joining both addresses with a space lets one stored string carry two results.
            AppDomain.CurrentDomain.SetData("address", oneMemoLeft + " " + HelpManager.Instance.GetHelpAddress());
        }

        [Fact]
        public void AddressListsTheRegisteredChaptersOnceInRegistrationOrder()
        {
            Assert.Equal(Index + "&cp=AP_Dashboard&cp=WI5000", AddressAfter(DashboardWithTwoMemos));
        }

        [Fact]
        public void UnregisteringRemovesOneRegistrationOfTheId()
        {
            Assert.Equal(Index + "&cp=AP_Dashboard&cp=WI5000 " + Index + "&cp=AP_Dashboard",
                AddressAfter(SpaceAndOneMemoDisabled));
        }
    }
}
