/*
 * Ribbon group that edits one widget's label font color and tracks whether editing is allowed. The
 * widget is passed in at construction. Once the group has loaded, it copies the widget's color
 * into LabelFontColor, sets CanEditLabelOptions from the widget's interaction mode, and follows
 * the widget's focus events to turn editing on and off. Color changes made from code or from
 * bindings pass through the LabelFontColor setter, which writes back to the widget only in design
 * mode.
 */
namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.RibbonGroups
{
    using System.Windows;
    using System.Windows.Media;
    using Zalvarex.ControlCenter.Client.Components.IF;

    public partial class LabelTextGroup
    {
        /// <summary>
        /// Defaults to false, so editing stays off until the group has loaded with a widget.
        /// </summary>
        public static readonly DependencyProperty CanEditLabelOptionsProperty = DependencyProperty.Register("CanEditLabelOptions", typeof(bool), typeof(LabelTextGroup), new PropertyMetadata(false));

        public static readonly DependencyProperty LabelFontColorProperty = DependencyProperty.Register("LabelFontColor", typeof(Color), typeof(LabelTextGroup), new FrameworkPropertyMetadata(OnLabelFontColorChanged));

        private WidgetConfiguration _focusedWidget;

        public LabelTextGroup(WidgetConfiguration widget)
        {
            this.InitializeComponent();
            // Binds the XAML to this control's own properties.
            this.DataContext = this;

            this._focusedWidget = widget;

            this.Loaded += this.OnLabelTextGroupLoaded;
        }

        public bool CanEditLabelOptions
        {
            get { return (bool)GetValue(LabelTextGroup.CanEditLabelOptionsProperty); }
            set { SetValue(LabelTextGroup.CanEditLabelOptionsProperty, value); }
        }

        public Color LabelFontColor
        {
            get { return (Color) GetValue(LabelFontColorProperty); }
            set
            {
                SetValue(LabelFontColorProperty, value);

                // Writes back only in design mode and only when the color differs, so reloading
                // the same color does not mark the widget modified. The widget's brush is expected
                // to be a SolidColorBrush.
                if(this._focusedWidget != null && this._focusedWidget.InteractionMode == InteractionMode.Design)
                {
                    var newColor = new SolidColorBrush() { Color = value };
                    if((this._focusedWidget.LabelFontColor as SolidColorBrush).Color != newColor.Color)
                    {
                        this._focusedWidget.LabelFontColor = newColor;

                        this._focusedWidget.IsModified = true;
                    }
                }
            }
        }

        /// <summary>
        /// With a null widget the group keeps editing off and attaches no focus handlers.
        /// </summary>
        private void OnLabelTextGroupLoaded(object sender, RoutedEventArgs e)
        {
            if(this._focusedWidget == null)
                return;

            if(this._focusedWidget.InteractionMode == InteractionMode.View)
            {
                CanEditLabelOptions = false;
            }
            else
            {
                CanEditLabelOptions = true;
            }

            this.LabelFontColor = ((SolidColorBrush)this._focusedWidget.LabelFontColor).Color;

            this._focusedWidget.GotFocus += this.OnFocusedWidgetGotFocus;
            this._focusedWidget.LostFocus += this.OnFocusedWidgetLostFocus;
        }

        /// <summary>
        /// Losing focus always turns editing off; regaining it restores the value based on the
        /// interaction mode.
        /// </summary>
        private void OnFocusedWidgetLostFocus(object sender, RoutedEventArgs e)
        {
            this.CanEditLabelOptions = false;
        }

        private void OnFocusedWidgetGotFocus(object sender, RoutedEventArgs e)
        {
            if (this._focusedWidget.InteractionMode == InteractionMode.View)
            {
                CanEditLabelOptions = false;
            }
            else
            {
                CanEditLabelOptions = true;
            }
        }

        /// <summary>
        /// Bindings set the dependency property without calling the CLR setter, so this callback
        /// sends the new value through that setter to reach the widget. The setter's SetValue
        /// repeats the same value, raises no further change and so ends the chain.
        /// </summary>
        private static void OnLabelFontColorChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            LabelTextGroup control = source as LabelTextGroup;
            control.LabelFontColor = (Color)e.NewValue;
        }
    }
}
