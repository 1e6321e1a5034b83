// Stand-in for the control suite's docking window: a titled window of a dock site that is docked, opened, closed, activated and destroyed.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.Docking
{
    public abstract class DockingWindow : TabItem
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title", typeof(string), typeof(DockingWindow), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register(
            "ImageSource", typeof(ImageSource), typeof(DockingWindow), new FrameworkPropertyMetadata(null));

        protected DockingWindow(DockSite dockSite)
        {
            DockSite = dockSite;
            UniqueId = Guid.NewGuid();
            var image = new Image { Width = 16, Height = 16, Margin = new Thickness(0, 0, 3, 0) };
            image.SetBinding(Image.SourceProperty, new Binding("ImageSource") { Source = this });
            var title = new TextBlock();
            title.SetBinding(TextBlock.TextProperty, new Binding("Title") { Source = this });
            var header = new StackPanel { Orientation = Orientation.Horizontal };
            header.Children.Add(image);
            header.Children.Add(title);
            Header = header;
        }

        public DockSite DockSite { get; private set; }

        public Guid UniqueId { get; private set; }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        /// <summary>True while the window is docked and not closed.</summary>
        public bool IsOpen
        {
            get { return Container != null && Visibility == Visibility.Visible; }
        }

        /// <summary>The container the window is docked in; it stays there while closed.</summary>
        internal ToolWindowContainer Container
        {
            get { return Parent as ToolWindowContainer; }
        }

        /// <summary>Where the window docks when it is opened before it was ever docked.</summary>
        internal abstract Direction DefaultDirection { get; }

        public void Dock(DockSite dockSite, Direction direction)
        {
            dockSite.Dock(this, null, direction);
        }

        public void Dock(DockingWindow target, Direction direction)
        {
            target.DockSite.Dock(this, target, direction);
        }

        public void Open()
        {
            if (Container == null)
            {
                Dock(DockSite, DefaultDirection);
                return;
            }
            Visibility = Visibility.Visible;
            DockSite.Relayout();
        }

        public void Close()
        {
            if (!IsOpen)
                return;
            ToolWindowContainer container = Container;
            Visibility = Visibility.Collapsed;
            DockSite.OnWindowClosed(this, container);
        }

        /// <summary>Opens the window, shows it in its container and makes it the dock site's active window.</summary>
        public void Activate()
        {
            if (!IsOpen)
                Open();
            Container.SelectedItem = this;
            DockSite.SetActiveWindow(this);
        }

        /// <summary>Closes the window and takes it out of its dock site for good.</summary>
        public void Destroy()
        {
            if (DockSite == null)
                return;
            Close();
            DockSite.Remove(this);
            DockSite = null;
        }
    }
}
