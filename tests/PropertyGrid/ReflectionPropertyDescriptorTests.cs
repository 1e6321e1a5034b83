using System.ComponentModel;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;
using Xunit;

namespace ControlCenter.Tests.PropertyGrid
{
    /// <summary>
    /// The attributes that the property grid shows for a property come from its descriptor: an
    /// override's own attribute wins over the one of the same type on the base class.
    /// </summary>
    public class ReflectionPropertyDescriptorTests
    {
        public class BaseItem
        {
            [Category("Base")]
            [Description("Set on the base class")]
            public virtual int Size { get; set; }
        }

        public class DerivedItem : BaseItem
        {
            [Description("Set on the override")]
            public override int Size { get; set; }
        }

        [Fact]
        public void AnOverridesAttributeWinsOverTheBaseClassOneAndTheOthersStay()
        {
            var descriptor = new ReflectionPropertyDescriptor(typeof(DerivedItem), typeof(DerivedItem).GetProperty("Size"), null);

            Assert.Equal("Set on the override", descriptor.Description);
            Assert.Equal("Base", descriptor.Category);
        }
    }
}
