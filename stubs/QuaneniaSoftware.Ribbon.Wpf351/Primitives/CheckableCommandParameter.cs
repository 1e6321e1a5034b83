// Stand-in for the control suite's ribbon primitives: the checkable parameter a ribbon button passes with its command.
using QuaneniaSoftware.Windows.Controls.Ribbon.Input;

namespace QuaneniaSoftware.Windows.Controls.Ribbon.Primitives
{
    internal class CheckableCommandParameter : ICheckableCommandParameter
    {
        public bool IsChecked { get; set; }

        public bool Handled { get; set; }
    }
}
