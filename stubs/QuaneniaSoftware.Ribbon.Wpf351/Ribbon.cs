// Stand-in for the control suite's Ribbon: an application menu button, quick access toolbar and tab control.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using QuaneniaSoftware.Windows.Controls.Ribbon.Controls;

namespace QuaneniaSoftware.Windows.Controls.Ribbon
{
    public class Ribbon : ContentControl
    {
        public static readonly DependencyProperty IsMinimizedProperty = DependencyProperty.Register(
            "IsMinimized", typeof(bool), typeof(Ribbon), new FrameworkPropertyMetadata(false, OnIsMinimizedChanged));

        public static readonly RoutedEvent IsMinimizedChangedEvent = EventManager.RegisterRoutedEvent(
            "IsMinimizedChanged", RoutingStrategy.Bubble, typeof(System.EventHandler<BooleanPropertyChangedRoutedEventArgs>), typeof(Ribbon));

        private readonly TabControl _tabControl = new TabControl();
        private readonly ToolBar _quickAccessToolBar = new ToolBar();
        private readonly ItemsControl _tabPanel = new ItemsControl();
        private readonly System.Windows.Controls.Button _applicationButton = new System.Windows.Controls.Button();
        private ApplicationMenu _applicationMenu;

        public Ribbon()
        {
            Tabs = new ObservableCollection<Tab>();
            ContextualTabGroups = new ObservableCollection<ContextualTabGroup>();
            Tabs.CollectionChanged += (s, e) => UpdateTabs();
            ContextualTabGroups.CollectionChanged += OnContextualTabGroupsChanged;

            _tabPanel.ItemsPanel = Tab.HorizontalPanel;
            _applicationButton.Content = "Menu";
            _applicationButton.Margin = new Thickness(2);
            _applicationButton.Click += OnApplicationButtonClick;

            var header = new DockPanel();
            DockPanel.SetDock(_applicationButton, Dock.Left);
            DockPanel.SetDock(_quickAccessToolBar, Dock.Left);
            DockPanel.SetDock(_tabPanel, Dock.Right);
            header.Children.Add(_applicationButton);
            header.Children.Add(_quickAccessToolBar);
            header.Children.Add(_tabPanel);
            header.Children.Add(new Border());

            var root = new DockPanel();
            DockPanel.SetDock(header, Dock.Top);
            root.Children.Add(header);
            root.Children.Add(_tabControl);
            Content = root;
        }

        /// <summary>The tabs that are always shown.</summary>
        public ObservableCollection<Tab> Tabs { get; private set; }

        /// <summary>Groups of tabs that are shown while they are active.</summary>
        public ObservableCollection<ContextualTabGroup> ContextualTabGroups { get; private set; }

        public Tab SelectedTab
        {
            get { return _tabControl.SelectedItem is TabItem item ? item.Content as Tab : null; }
            set
            {
                foreach (TabItem item in _tabControl.Items)
                    if (item.Content == value)
                        _tabControl.SelectedItem = item;
            }
        }

        /// <summary>Items shown at the right of the tab row.</summary>
        public ItemCollection TabPanelItems
        {
            get { return _tabPanel.Items; }
        }

        public ItemCollection QuickAccessToolBarItems
        {
            get { return _quickAccessToolBar.Items; }
        }

        public ApplicationMenu ApplicationMenu
        {
            get { return _applicationMenu; }
            set
            {
                _applicationMenu = value;
                // As the button's context menu the menu routes its commands through the ribbon.
                _applicationButton.ContextMenu = value;
            }
        }

        /// <summary>When minimized only the tab headers are shown.</summary>
        public bool IsMinimized
        {
            get { return (bool)GetValue(IsMinimizedProperty); }
            set { SetValue(IsMinimizedProperty, value); }
        }

        public event System.EventHandler<BooleanPropertyChangedRoutedEventArgs> IsMinimizedChanged
        {
            add { AddHandler(IsMinimizedChangedEvent, value); }
            remove { RemoveHandler(IsMinimizedChangedEvent, value); }
        }

        private static void OnIsMinimizedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ribbon = (Ribbon)d;
            ribbon.UpdateTabs();
            ribbon.RaiseEvent(new BooleanPropertyChangedRoutedEventArgs(IsMinimizedChangedEvent, (bool)e.OldValue, (bool)e.NewValue));
        }

        private void OnApplicationButtonClick(object sender, RoutedEventArgs e)
        {
            if (_applicationMenu == null)
                return;
            _applicationMenu.PlacementTarget = _applicationButton;
            _applicationMenu.Placement = PlacementMode.Bottom;
            _applicationMenu.IsOpen = true;
        }

        private void OnContextualTabGroupsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (ContextualTabGroup group in e.OldItems)
                    group.IsActiveChanged -= OnContextualTabGroupIsActiveChanged;
            if (e.NewItems != null)
                foreach (ContextualTabGroup group in e.NewItems)
                    group.IsActiveChanged += OnContextualTabGroupIsActiveChanged;
            UpdateTabs();
        }

        private void OnContextualTabGroupIsActiveChanged(object sender, System.EventArgs e)
        {
            UpdateTabs();
        }

        /// <summary>Shows the plain tabs followed by the tabs of the active contextual groups.</summary>
        private void UpdateTabs()
        {
            Tab selected = SelectedTab;
            // A tab can be the content of one tab item only, so the old items let go of theirs.
            foreach (TabItem item in _tabControl.Items)
                item.Content = null;
            _tabControl.Items.Clear();
            foreach (Tab tab in Tabs)
                AddTab(tab);
            foreach (ContextualTabGroup group in ContextualTabGroups)
                if (group.IsActive)
                    foreach (Tab tab in group.Tabs)
                        AddTab(tab);
            _tabControl.SelectedIndex = _tabControl.Items.Count > 0 ? 0 : -1;
            if (selected != null)
                SelectedTab = selected;
        }

        private void AddTab(Tab tab)
        {
            tab.Visibility = IsMinimized ? Visibility.Collapsed : Visibility.Visible;
            _tabControl.Items.Add(new TabItem { Header = tab.GetType().Name, Content = tab });
        }
    }
}
