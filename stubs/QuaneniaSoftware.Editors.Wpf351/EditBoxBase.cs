// Stand-in for the control suite's edit boxes: a text box that edits a typed value and reports when it changes.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace QuaneniaSoftware.Windows.Controls.Editors
{
    public abstract class EditBoxBase<T> : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(T), typeof(EditBoxBase<T>),
            new FrameworkPropertyMetadata(default(T), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(
            "ValueChanged", RoutingStrategy.Bubble, typeof(EventHandler<PropertyChangedRoutedEventArgs<T>>), typeof(EditBoxBase<T>));

        protected EditBoxBase()
        {
            MinWidth = 60;
            Margin = new Thickness(2);
        }

        public T Value
        {
            get { return (T)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public event EventHandler<PropertyChangedRoutedEventArgs<T>> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        /// <summary>Reads a value from the typed text; false when the text is no value.</summary>
        protected abstract bool TryParse(string text, out T value);

        protected virtual string Format(T value)
        {
            return value == null ? string.Empty : value.ToString();
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            Commit();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key == Key.Enter)
                Commit();
        }

        /// <summary>Takes the typed value, or shows the current value again when the text is no value.</summary>
        private void Commit()
        {
            T value;
            if (TryParse(Text, out value))
                Value = value;
            Text = Format(Value);
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (EditBoxBase<T>)d;
            box.Text = box.Format((T)e.NewValue);
            box.RaiseEvent(new PropertyChangedRoutedEventArgs<T>(ValueChangedEvent, (T)e.OldValue, (T)e.NewValue));
        }
    }
}
