// Stand-in for the control suite's checkable command parameter: lets a command handler set a ribbon button's checked state.
namespace QuaneniaSoftware.Windows.Controls.Ribbon.Input
{
    public interface ICheckableCommandParameter
    {
        bool IsChecked { get; set; }

        bool Handled { get; set; }
    }
}
