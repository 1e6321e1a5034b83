// Stand-in for the control suite's NavigationPane: a pane of a navigation bar with a title and images; its title shows while it is expanded.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.Navigation
{
    public class NavigationPane : TabItem
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title", typeof(string), typeof(NavigationPane), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty ImageSourceSmallProperty = DependencyProperty.Register(
            "ImageSourceSmall", typeof(ImageSource), typeof(NavigationPane), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty ImageSourceLargeProperty = DependencyProperty.Register(
            "ImageSourceLarge", typeof(ImageSource), typeof(NavigationPane), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(
            "IsExpanded", typeof(bool), typeof(NavigationPane), new FrameworkPropertyMetadata(false));

        public NavigationPane()
        {
            var image = new Image { Width = 16, Height = 16, Margin = new Thickness(0, 0, 3, 0) };
            image.SetBinding(Image.SourceProperty, new Binding("ImageSourceSmall") { Source = this });
            var title = new TextBlock();
            title.SetBinding(TextBlock.TextProperty, new Binding("Title") { Source = this });
            title.SetBinding(VisibilityProperty, new Binding("IsExpanded") { Source = this, Converter = new BooleanToVisibilityConverter() });
            var header = new StackPanel { Orientation = Orientation.Horizontal };
            header.Children.Add(image);
            header.Children.Add(title);
            Header = header;
            SetBinding(ToolTipProperty, new Binding("Title") { Source = this });
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public ImageSource ImageSourceSmall
        {
            get { return (ImageSource)GetValue(ImageSourceSmallProperty); }
            set { SetValue(ImageSourceSmallProperty, value); }
        }

        public ImageSource ImageSourceLarge
        {
            get { return (ImageSource)GetValue(ImageSourceLargeProperty); }
            set { SetValue(ImageSourceLargeProperty, value); }
        }

        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }
    }
}
