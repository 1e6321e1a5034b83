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

        /// <summary>The look of a window that a container's template presents itself: its content alone.</summary>
        private static readonly ControlTemplate PresentedTemplate = CreatePresentedTemplate();

        private DragEventHandler _dragOver;
        private DragEventHandler _drop;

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

        /// <summary>
        /// Raised when a drag moves over the window's content. Its container shows the content beside the
        /// window's tab, not inside it, so the content hands its drag events to the window.
        /// </summary>
        public new event DragEventHandler DragOver
        {
            add { _dragOver += value; }
            remove { _dragOver -= value; }
        }

        /// <summary>Raised when something is dropped on the window's content.</summary>
        public new event DragEventHandler Drop
        {
            add { _drop += value; }
            remove { _drop -= value; }
        }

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

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            var handler = new DragEventHandler(OnContentDragEvent);
            var oldElement = oldContent as UIElement;
            if (oldElement != null)
            {
                oldElement.RemoveHandler(DragDrop.DragOverEvent, handler);
                oldElement.RemoveHandler(DragDrop.DropEvent, handler);
            }
            var newElement = newContent as UIElement;
            if (newElement != null)
            {
                newElement.AddHandler(DragDrop.DragOverEvent, handler);
                newElement.AddHandler(DragDrop.DropEvent, handler);
            }
        }

        private void OnContentDragEvent(object sender, DragEventArgs e)
        {
            DragEventHandler handlers = e.RoutedEvent == DragDrop.DropEvent ? _drop : _dragOver;
            if (handlers != null)
                handlers(this, e);
        }

        private static ControlTemplate CreatePresentedTemplate()
        {
            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetValue(ContentPresenter.ContentProperty, new TemplateBindingExtension(ContentProperty));
            return new ControlTemplate(typeof(DockingWindow)) { VisualTree = content };
        }

        /// <summary>A window that a container's template presents, instead of its tab, shows its content.</summary>
        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);
            if (VisualParent is ContentPresenter)
                Template = PresentedTemplate;
            else
                ClearValue(TemplateProperty);
        }
    }
}
