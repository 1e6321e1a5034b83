// Stand-in for the control suite's ribbon button: shows the label, image and screen tip of its command, or those set on it.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using QuaneniaSoftware.Windows.Controls.Ribbon.Input;
using QuaneniaSoftware.Windows.Controls.Ribbon.Primitives;

namespace QuaneniaSoftware.Windows.Controls.Ribbon.Controls
{
    public class Button : System.Windows.Controls.Button
    {
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register(
            "Label", typeof(string), typeof(Button), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty ImageSourceSmallProperty = DependencyProperty.Register(
            "ImageSourceSmall", typeof(ImageSource), typeof(Button), new FrameworkPropertyMetadata(null, OnImageSourceChanged));

        public static readonly DependencyProperty ImageSourceLargeProperty = DependencyProperty.Register(
            "ImageSourceLarge", typeof(ImageSource), typeof(Button), new FrameworkPropertyMetadata(null, OnImageSourceChanged));

        public static readonly DependencyProperty ScreenTipDescriptionProperty = DependencyProperty.Register(
            "ScreenTipDescription", typeof(string), typeof(Button), new FrameworkPropertyMetadata(null));

        private readonly Image _image = new Image { Width = 16, Height = 16, Margin = new Thickness(0, 0, 3, 0) };

        public Button()
        {
            var label = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
            label.SetBinding(TextBlock.TextProperty, new Binding("Label") { Source = this });
            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(_image);
            panel.Children.Add(label);
            Content = panel;
            Margin = new Thickness(2);
            SetBinding(ToolTipProperty, new Binding("ScreenTipDescription") { Source = this });
            // Handlers that check or uncheck the button read this parameter.
            SetCurrentValue(CommandParameterProperty, new CheckableCommandParameter());
            // A provider registered after the command was set is taken when the button is shown,
            // unless the label is already bound or set.
            Loaded += (s, e) =>
            {
                if (ReadLocalValue(LabelProperty) == DependencyProperty.UnsetValue)
                    ApplyUIProvider();
            };
        }

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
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

        public string ScreenTipDescription
        {
            get { return (string)GetValue(ScreenTipDescriptionProperty); }
            set { SetValue(ScreenTipDescriptionProperty, value); }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == CommandProperty)
                ApplyUIProvider();
        }

        private void ApplyUIProvider()
        {
            // The button takes the label, images and screen tip of its command.
            RibbonCommandUIProvider provider = RibbonCommandUIManager.GetUIProvider(Command);
            if (provider == null)
                return;
            SetBinding(LabelProperty, new Binding("Label") { Source = provider });
            SetBinding(ImageSourceSmallProperty, new Binding("ImageSourceSmall") { Source = provider });
            SetBinding(ImageSourceLargeProperty, new Binding("ImageSourceLarge") { Source = provider });
            SetBinding(ScreenTipDescriptionProperty, new Binding("ScreenTipDescription") { Source = provider });
        }

        private static void OnImageSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var button = (Button)d;
            button._image.Source = button.ImageSourceSmall ?? button.ImageSourceLarge;
        }
    }
}
