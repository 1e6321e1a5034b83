// Stand-in for the control suite's ribbon value controls: a combo box that executes its command with the value picked in it and shows the value the command's handler reports.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuaneniaSoftware.Windows.Controls.Ribbon.Input;

namespace QuaneniaSoftware.Windows.Controls.Ribbon.Controls
{
    public abstract class ValueComboBox<T> : ComboBox
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command", typeof(ICommand), typeof(ValueComboBox<T>), new FrameworkPropertyMetadata(null));

        private readonly EventHandler _requerySuggested;
        private bool _isUpdating;

        protected ValueComboBox()
        {
            // Kept in a field: the command manager holds its handlers weakly.
            _requerySuggested = (s, e) => UpdateFromHandler();
            CommandManager.RequerySuggested += _requerySuggested;
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>A new parameter of the type the command's handler reads.</summary>
        protected abstract ValueCommandParameter<T> CreateParameter();

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (!_isUpdating && SelectedItem is T)
            {
                var parameter = CreateParameter();
                parameter.Action = ValueCommandParameterAction.Executed;
                parameter.Value = (T)SelectedItem;
                Execute(parameter);
            }
        }

        protected void Execute(ValueCommandParameter<T> parameter)
        {
            var routedCommand = Command as RoutedCommand;
            if (routedCommand != null)
                routedCommand.Execute(parameter, this);
            else if (Command != null)
                Command.Execute(parameter);
        }

        /// <summary>Shows the value the handler reports for its current target, without executing.</summary>
        private void UpdateFromHandler()
        {
            var routedCommand = Command as RoutedCommand;
            if (routedCommand == null || IsDropDownOpen || IsKeyboardFocusWithin)
                return;
            var parameter = CreateParameter();
            routedCommand.CanExecute(parameter, this);
            if (!parameter.Handled)
                return;
            _isUpdating = true;
            SelectedItem = parameter.UpdatedValue;
            _isUpdating = false;
        }
    }
}
