// Test helper standing in for WPF's MessageBox under Mono: writes the message to standard error.
namespace System.Windows
{
    public enum MessageBoxButton { OK = 0 }

    public enum MessageBoxImage { None = 0, Error = 16 }

    public enum MessageBoxResult { None = 0, OK = 1 }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            Console.Error.WriteLine(caption + ": " + messageBoxText);
            return MessageBoxResult.OK;
        }
    }
}
