// Stand-in for the control suite's contextual tab group: tabs the ribbon shows only while the group is active.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Markup;

namespace QuaneniaSoftware.Windows.Controls.Ribbon.Controls
{
    [ContentProperty("Tabs")]
    public class ContextualTabGroup : FrameworkElement
    {
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
            "IsActive", typeof(bool), typeof(ContextualTabGroup),
            new FrameworkPropertyMetadata(false, (d, e) => ((ContextualTabGroup)d).IsActiveChanged?.Invoke(d, EventArgs.Empty)));

        public ContextualTabGroup()
        {
            Tabs = new Collection<Tab>();
        }

        public Collection<Tab> Tabs { get; private set; }

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        internal event EventHandler IsActiveChanged;
    }
}
