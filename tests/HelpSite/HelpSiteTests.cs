/*
 * Starts the help site in the stub xsp4 server as a separate mono process and checks the pages it
 * serves over HTTP. HelpSiteServer is a class fixture, so xUnit builds it once before the tests of
 * HelpSiteTests and disposes it, killing the server, after them. Each test reads menus, redirects
 * and the index through its Get and GetPage. Pages are checked by regular expressions over the
 * markup, so the tests depend on its exact shape.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace ControlCenter.Tests.HelpSite
{
    /// <summary>Serves the built help site (005) on a free loopback port for the tests of this class.</summary>
    public sealed class HelpSiteServer : IDisposable
    {
        private readonly Process process;
        public readonly string BaseUrl;

        public HelpSiteServer()
        {
            // Walks up from the test output folder to the folder holding ControlCenter.sln; the
            // stub server and the site sources are found from there.
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "ControlCenter.sln")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));

            // Binding port 0 lets the system pick a free port; the listener is stopped at once so
            // the server can bind that port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();

            // The site's sources folder is served as the application /CCHelp, so every URL the
            // tests use starts with BaseUrl.
            process = Process.Start(new ProcessStartInfo("mono",
                "\"" + Path.Combine(root, "stubs", "xsp4", "bin", "xsp4.exe") + "\" --address 127.0.0.1 --port " + port +
                " --root \"" + Path.Combine(root, "CCHelp", "src") + "\" --applications /CCHelp:.")
            { UseShellExecute = false });
            BaseUrl = "http://127.0.0.1:" + port + "/CCHelp/";

            // The server needs time to start, so Default.aspx is requested every 250 ms; the
            // WebException is rethrown once 60 seconds pass or the server process ends, and the
            // fixture then fails.
            DateTime end = DateTime.UtcNow.AddSeconds(60);
            while (true)
            {
                try
                {
                    Get("Default.aspx");
                    return;
                }
                catch (WebException) when (DateTime.UtcNow < end && !process.HasExited)
                {
                    Thread.Sleep(250);
                }
            }
        }

        public HttpWebResponse Get(string pathAndQuery)
        {
            var request = (HttpWebRequest)WebRequest.Create(BaseUrl + pathAndQuery);
            // Redirects are not followed, so a test sees the 302 and its Location header itself.
            request.AllowAutoRedirect = false;
            request.Timeout = 60000;
            return (HttpWebResponse)request.GetResponse();
        }

        public string GetPage(string pathAndQuery)
        {
            using (HttpWebResponse response = Get(pathAndQuery))
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                return reader.ReadToEnd();
            }
        }

        public void Dispose()
        {
            process.Kill();
            // Waits up to 10 seconds for the killed process to end.
            process.WaitForExit(10000);
        }
    }

    public class HelpSiteTests : IClassFixture<HelpSiteServer>
    {
        private readonly HelpSiteServer site;

        public HelpSiteTests(HelpSiteServer site)
        {
            this.site = site;
        }

        private static string[] MenuLinks(string page, out string[] titles)
        {
            // Only first-level menu links are read. The hrefs are HTML-decoded so that &amp; in
            // the markup becomes & and the link can be requested as it stands; the titles are left
            // as written.
            var items = Regex.Matches(page, "<a class=\"level1\" href=\"([^\"]*)\">([^<]*)</a>").Cast<Match>();
            titles = items.Select(m => m.Groups[2].Value).ToArray();
            return items.Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)).ToArray();
        }

        [Fact]
        public void Menu_HoldsExactlyTheListedChapters_AndEachLinkOpensItsPage()
        {
            // The help ids that the client's dashboard and widgets register, and one that no chapter has.
            string[] ids = { "WI5000", "AP_Dashboard", "WI10", "WI11", "WI1000", "WI1002", "WI0003", "WI0004", "WI2002", "XX" };
            // Ten ids, one of them XX with no chapter, give nine chapters; the request passes the
            // ids comma-separated, but each link carries every id, XX included, as repeated cp
            // parameters.
            string cp = string.Join("&cp=", ids);

            string[] titles;
            string[] links = MenuLinks(site.GetPage("Default.aspx?cp=" + string.Join(",", ids)), out titles);

            Assert.Equal(new[] { "Dashboard", "Line Charts", "Bar Charts", "Linear Gauges", "Circle Gauges", "Digital Gauges",
                "State Bullets", "Group Panels", "Memos" }, titles);
            string[] urls = { "CC_Help_Dashboard", "CC_Help_LineCharts", "CC_Help_BarCharts", "CC_Help_LinearGauges", "CC_Help_CircleGauges",
                "CC_Help_DigitalGauges", "CC_Help_StateBullets", "CC_Help_GroupPanels", "CC_Help_Memos" };
            Assert.Equal(urls.Select(u => u + "_en-US.aspx?lang=en-US&fs=I&af=" + u + "&cp=" + cp), links);

            string[] again;
            // Each chapter page shows the same menu with the same links.
            foreach (string link in links)
            {
                Assert.Equal(links, MenuLinks(site.GetPage(link), out again));
            }
        }

        [Fact]
        public void Redir_RedirectsToTheFirstListedChapter()
        {
            // With redir=1 the default page answers with a 302 to the Line Charts chapter, keeping
            // both cp values in the order given.
            using (HttpWebResponse response = site.Get("Default.aspx?cp=WI5000&cp=WI10&redir=1"))
            {
                Assert.Equal(HttpStatusCode.Found, response.StatusCode);
                Assert.Equal("/CCHelp/CC_Help_LineCharts_en-US.aspx?lang=en-US&fs=I&af=CC_Help_LineCharts&cp=WI5000&cp=WI10",
                    response.Headers["Location"]);
            }
        }

        [Fact]
        public void QuotesInjectedIntoTheParameters_AreStripped()
        {
            string[] titles;
            // The %22 are encoded quotes around the lang and cp values; the page drops them, so
            // the menu and link are the same as for lang=en-US and cp=WI11.
            string[] links = MenuLinks(site.GetPage("Default.aspx?lang=%22en-US%22&cp=%22WI11%22"), out titles);

            Assert.Equal(new[] { "Bar Charts" }, titles);
            Assert.Equal(new[] { "CC_Help_BarCharts_en-US.aspx?lang=en-US&fs=I&af=CC_Help_BarCharts&cp=WI11" }, links);
        }

        [Fact]
        public void Index_ListsTheChaptersOfEachGroup()
        {
            string page = site.GetPage("CC_Help_Index_en-US.aspx?lang=en-US&fs=I&af=CC_Help_Index&cp=CC_Index");

            // Each h3 heading and the ul after it form one group, written as the heading followed
            // by its link texts; the dot does not match a newline, so each list must lie on one
            // line.
            string[] groups = Regex.Matches(page, "<h3>(\\w+)</h3>\\s*<ul>(.*?)</ul>").Cast<Match>()
                .Select(m => m.Groups[1].Value + ": " + string.Join(", ", Regex.Matches(m.Groups[2].Value, ">([^<]+)</a>").Cast<Match>().Select(t => t.Groups[1].Value)))
                .ToArray();
            Assert.Equal(new[]
            {
                "General: Contents, Dashboard, About",
                "Charts: Line Charts, Bar Charts, Stacked Bar Charts, Stepline Charts, Circle Charts",
                "Gauges: Linear Gauges, Circle Gauges, Digital Gauges, State Bullets",
                "Widgets: Event Grids, Group Panels, Memos",
            }, groups);
            // Index links are absolute paths under /CCHelp and carry cp=CC_Index, with the
            // ampersands encoded in the markup.
            Assert.Contains("<a href=\"/CCHelp/CC_Help_Memos_en-US.aspx?lang=en-US&amp;fs=I&amp;af=CC_Help_Memos&amp;cp=CC_Index\">Memos</a>", page);
        }
    }
}
