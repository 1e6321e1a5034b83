/*
 * Tests two shared-data types: ImageKey as a dictionary key, where equality needs both the id and
 * the size to match, and PersistObject, whose typed properties read and write entries in its
 * string-keyed PropertyTable.
 */
using System.Collections.Generic;
using Xunit;
using Zalvarex.ControlCenter.SharedData.Main;

namespace ControlCenter.Tests.SharedData
{
    public class SharedDataTests
    {
        [Fact]
        public void ImageKeysAreEqualOnlyForTheSameIdAndSize()
        {
            var cache = new Dictionary<ImageKey, string> { { new ImageKey("home", 16), "small" } };

            Assert.True(cache.ContainsKey(new ImageKey("home", 16)));
            // The same id with a different size must miss the lookup.
            Assert.False(cache.ContainsKey(new ImageKey("home", 32)));
            // These two ids share a hash code: the keys must still differ.
            Assert.Equal(new ImageKey("icon427436", 16).GetHashCode(), new ImageKey("icon1044228", 16).GetHashCode());
            Assert.NotEqual(new ImageKey("icon427436", 16), new ImageKey("icon1044228", 16));
            // ToString joins the id and the size with a question mark.
            Assert.Equal("home?16", new ImageKey("home", 16).ToString());
        }

        [Fact]
        public void PersistObjectReadsTheKeysTheDashboardWrites()
        {
            // 010 writes the table under these literal keys; the properties must read them back.
            var dashboard = new PersistObject(PersistObjectType.DASHBOARD) { Name = "Overview" };
            // Before anything is stored, Identifier reads back as -1.
            Assert.Equal(-1, dashboard.Identifier);

            // Writing to the table rather than the property checks that Identifier reads the
            // "Identifier" entry.
            dashboard.PropertyTable["Identifier"] = 42;

            Assert.Equal(42, dashboard.Identifier);
            Assert.Equal("Overview", dashboard.PropertyTable["Name"]);
            Assert.Equal(PersistObjectType.DASHBOARD, dashboard.ObjectType);
        }
    }
}
