/*
 * Checks that a Timerange written with ToString and read with Parse gives back the same UTC
 * instants, whatever the local time zone or culture. It also checks how Parse reads text that has
 * no zone. The tests that change the zone do so through the TZ variable, which is shared by the
 * whole process, so they sit in a collection that xUnit runs without parallel tests.
 */
using System;
using System.Globalization;
using System.Threading;
using Xunit;
using Zalvarex.ControlCenter.Client.Components.IF;

namespace ControlCenter.Tests.Model
{
    [CollectionDefinition("LocalTimeZone", DisableParallelization = true)]
    public class LocalTimeZoneCollection { }

    [Collection("LocalTimeZone")]
    public class TimerangeTests
    {
        private static readonly DateTime Start = new DateTime(2026, 1, 10, 8, 0, 0, DateTimeKind.Utc);
        private static readonly DateTime End = new DateTime(2026, 1, 11, 8, 0, 0, DateTimeKind.Utc);

        /// <summary>Runs the action with the process's local time zone set to the given one.</summary>
        private static void InLocalZone(string zone, Action action)
        {
            string old = Environment.GetEnvironmentVariable("TZ");
            Environment.SetEnvironmentVariable("TZ", zone);
            // The cached local zone is cleared so that TimeZoneInfo.Local reads TZ again, both on
            // entry and after the old value is restored.
            TimeZoneInfo.ClearCachedData();
            try
            {
                action();
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", old);
                TimeZoneInfo.ClearCachedData();
            }
        }

        [Theory]
        [InlineData("Europe/Berlin")]
        public void ATimerangeReadsBackTheInstantsItWrote(string zone)
        {
            InLocalZone(zone, () =>
            {
                // Guards the test: in a zone with no offset at Start, wrong handling of UTC would
                // go unnoticed.
                Assert.NotEqual(TimeSpan.Zero, TimeZoneInfo.Local.GetUtcOffset(Start));
                var range = new Timerange { StartTime = Start, EndTime = End };

                // Writes and reads twice, so text written by a parsed range must also read back.
                var back = Timerange.Parse(Timerange.Parse(range.ToString()).ToString());

                Assert.Equal(Start, back.StartTime);
                Assert.Equal(End, back.EndTime);
                Assert.Equal(DateTimeKind.Utc, back.StartTime.Kind);
            });
        }

        [Fact]
        public void ATimerangeWrittenUnderOneCultureReadsBackUnderAnother()
        {
            CultureInfo old = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                string text = new Timerange { StartTime = Start, EndTime = End }.ToString();
                // Text written under de-DE, whose dates and times are formatted differently, is
                // read back under en-US.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

                var back = Timerange.Parse(text);

                Assert.Equal(Start, back.StartTime);
                Assert.Equal(End, back.EndTime);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = old;
            }
        }

        [Fact]
        public void ParseReadsTextWithoutAZoneAsLocalTimeAndNeedsBothEnds()
        {
            InLocalZone("Europe/Berlin", () =>
            {
                CultureInfo old = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                try
                {
                    // The text is two times separated by a semicolon, read as local time: 09:00 in
                    // Berlin in January, at UTC+1, is 08:00 UTC, the Start and End above.
                    var range = Timerange.Parse("01/10/2026 09:00:00;01/11/2026 09:00:00");

                    Assert.Equal(Start, range.StartTime);
                    Assert.Equal(End, range.EndTime);
                    // A single time without the semicolon has no second part, so Parse throws.
                    Assert.Throws<IndexOutOfRangeException>(() => Timerange.Parse("01/10/2026 09:00:00"));
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = old;
                }
            });
        }
    }
}
