// Stand-in for the control suite's Int32EditBox: a text box that edits a whole number.
namespace QuaneniaSoftware.Windows.Controls.Editors
{
    public class Int32EditBox : EditBoxBase<int?>
    {
        protected override bool TryParse(string text, out int? value)
        {
            int number;
            bool parsed = int.TryParse(text, out number);
            value = parsed ? number : (int?)null;
            return parsed || string.IsNullOrWhiteSpace(text);
        }
    }
}
