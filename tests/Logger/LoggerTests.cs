/*
 * Tests the logger singleton end to end. Each test writes a configuration file into its own
 * temporary directory, runs a static body in a new application domain that reads that file, and
 * then inspects the log files or config left behind. WriteConfig has to run before
 * RunInFreshProcessDomain, because the domain takes its configuration file when it is created. The
 * bodies are static, and the only value they get from the test is the directory, passed with
 * SetData under the key "dir".
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using Zalvarex.ControlCenter.Services.Logger;

namespace ControlCenter.Tests.Logger
{
    /// <summary>
    /// Each test runs the logger in its own application domain, whose configuration file stands in
    /// for the executable's config, so Logger.Instance starts afresh as it does in the program.
    /// Mono's AppDomain.CreateDomain is not safe to call from two threads at once, so every test
    /// class that creates domains is in the one collection "AppDomains", whose tests run one by one.
    /// </summary>
    [Collection("AppDomains")]
    public class LoggerTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format gives each test instance its own hyphen-free directory, which
        /// Dispose deletes with its contents.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "cclog-" + Guid.NewGuid().ToString("N"));

        public LoggerTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private string WriteConfig(string options, string logDirectory = null)
        {
            string config = Path.Combine(dir, "app.config");
            // A null options string writes an empty configuration with no Logger section, which
            // the section-creation test needs. An empty string writes the section with only the
            // directory and file name, so every other setting takes the logger's own default.
            string section = options == null ? "" :
                "<configSections><sectionGroup name=\"Logger\"><section name=\"LogFileOptions\" " +
                "type=\"Zalvarex.ControlCenter.Services.Logger.LoggerConfigurationHandler, Zalvarex.ControlCenter.Services.Logger\"/>" +
                "</sectionGroup></configSections><Logger><LogFileOptions LogDirectory=\"" + (logDirectory ?? dir) + "\" LogfileName=\"cc.log\" " + options + "/></Logger>";
            File.WriteAllText(config, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration>" + section + "</configuration>");
            return config;
        }

        private void RunInFreshProcessDomain(string config, CrossAppDomainDelegate body)
        {
            // ApplicationBase is this domain's base directory, so the new domain can load the test
            // and logger assemblies. ConfigurationFile makes it read the file just written.
            AppDomain domain = AppDomain.CreateDomain("logger", null, new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = config
            });
            try
            {
                domain.SetData("dir", dir);
                domain.DoCallBack(body);
            }
            finally
            {
                // Unloading in finally discards the domain and its Logger.Instance even when the
                // body throws, so the next test starts with a new singleton.
                AppDomain.Unload(domain);
            }
        }

        private string[] EntryLines(string file)
        {
            // Only lines starting "->[" are entries. Header lines are skipped so that counts cover
            // entries alone.
            return File.ReadAllLines(Path.Combine(dir, file)).Where(l => l.StartsWith("->[")).ToArray();
        }

        private static void LogErrorAndInformation()
        {
            Zalvarex.ControlCenter.Services.Logger.Logger.Instance.Error("first entry");
            Zalvarex.ControlCenter.Services.Logger.Logger.Instance.Information(Priority.High, "second entry");
        }

        [Fact]
        public void WritesHeaderAndOneFormattedLinePerEntry()
        {
            RunInFreshProcessDomain(WriteConfig(""), LogErrorAndInformation);

            string text = File.ReadAllText(Path.Combine(dir, "cc.log"));
            Assert.Contains("LogDirectory", text);
            Assert.Contains("Severity Level            : Information", text);
            string[] entries = EntryLines("cc.log");
            Assert.Equal(2, entries.Length);
            // An Error call passes no priority, yet its line shows [H]. The caller's namespace
            // appears before the message.
            Assert.Matches(@"^->\[\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\] \[E\] \[H\] .*ControlCenter\.Tests\.Logger .*first entry$", entries[0]);
            Assert.Matches(@"^->\[.*\] \[I\] \[H\] .*second entry$", entries[1]);
        }

        private static void LogAtEachLevel()
        {
            ILogger log = Zalvarex.ControlCenter.Services.Logger.Logger.Instance;
            log.Information(Priority.High, "information is below the severity level");
            log.Warning(Priority.Low, "low is past the priority level");
            log.Warning(Priority.Medium, "medium warning passes");
            log.Error("error passes");
        }

        [Fact]
        public void DropsEntriesPastTheConfiguredSeverityOrPriority()
        {
            // With Warning severity and Medium priority, the High information entry and the Low
            // warning are dropped. That leaves the Medium warning and the error.
            RunInFreshProcessDomain(WriteConfig("SeverityLevel=\"Warning\" PriorityLevel=\"Medium\""), LogAtEachLevel);

            string[] entries = EntryLines("cc.log");
            Assert.Equal(2, entries.Length);
            Assert.EndsWith("medium warning passes", entries[0]);
            Assert.EndsWith("error passes", entries[1]);
        }

        private static void LogFiveErrors()
        {
            for (int i = 1; i <= 5; i++)
                Zalvarex.ControlCenter.Services.Logger.Logger.Instance.Error("entry " + i);
        }

        [Theory]
        [InlineData("")]
        [InlineData("/")]
        public void RotatesIntoHistoryFilesPastMaxFileSize(string closingSeparator)
        {
            // The header alone passes the 1 KiB minimum, so every entry starts a new file.
            RunInFreshProcessDomain(WriteConfig("MaxFileSize=\"1024\" MaxHistoryFiles=\"2\"", dir + closingSeparator), LogFiveErrors);

            // Each of the five entries rotates the file, pushing older files to 001 and then 002.
            // With two history files kept, entries 1 and 2 fall off the end.
            Assert.Equal(new[] { "cc.log", "cc001.log", "cc002.log" },
                Directory.GetFiles(dir, "cc*.log").Select(Path.GetFileName).OrderBy(n => n).ToArray());
            Assert.EndsWith("entry 5", EntryLines("cc.log").Single());
            Assert.EndsWith("entry 4", EntryLines("cc001.log").Single());
            Assert.EndsWith("entry 3", EntryLines("cc002.log").Single());
        }

        private static void SetDirectoryAndLog()
        {
            // There is no section to give a directory, so the body sets it from the domain data
            // before logging.
            Zalvarex.ControlCenter.Services.Logger.Logger.Instance.LogDirectory = (string)AppDomain.CurrentDomain.GetData("dir");
            Zalvarex.ControlCenter.Services.Logger.Logger.Instance.Error("with a created section");
        }

        [Fact]
        public void CreatesTheMissingSectionInTheExecutablesConfig()
        {
            string config = WriteConfig(null);
            RunInFreshProcessDomain(config, SetDirectoryAndLog);

            string text = File.ReadAllText(config);
            Assert.Contains("<sectionGroup name=\"Logger\"", text);
            Assert.Contains("<section name=\"LogFileOptions\" type=\"Zalvarex.ControlCenter.Services.Logger.LoggerConfigurationHandler", text);
            // Exactly one log file in the test directory shows the entry went to the directory set
            // in code.
            Assert.Single(Directory.GetFiles(dir, "*.log"));
        }
    }
}
