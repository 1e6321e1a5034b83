using System.Windows.Media;

namespace Zalvarex.ControlCenter.Client.Utility
{
    /// <summary>
    /// A severity level as the server's status ids give it (6 normal down to 1 fatal, 0 none),
    /// with its colour and name. The XAML resources create it with the default constructor.
    /// </summary>
    public class Severity
    {
        public enum Severities
        {
            None = 0,
            Fatal = 1,
            Critical = 2,
            Minor = 3,
            Warning = 4,
            Harmless = 5,
            Normal = 6
        }

        public const int NORMAL = (int)Severities.Normal;
        public const int HARMLESS = (int)Severities.Harmless;
        public const int WARNING = (int)Severities.Warning;
        public const int MINOR = (int)Severities.Minor;
        public const int CRITICAL = (int)Severities.Critical;
        public const int FATAL = (int)Severities.Fatal;
        public const int NONE = (int)Severities.None;

        public static readonly SolidColorBrush ColorNormal = CreateBrush(Colors.LimeGreen);
        public static readonly SolidColorBrush ColorHarmless = CreateBrush(Colors.DeepSkyBlue);
        public static readonly SolidColorBrush ColorWarning = CreateBrush(Colors.Gold);
        public static readonly SolidColorBrush ColorMinor = CreateBrush(Colors.Orange);
        public static readonly SolidColorBrush ColorCritical = CreateBrush(Colors.OrangeRed);
        public static readonly SolidColorBrush ColorFatal = CreateBrush(Colors.Red);
        public static readonly SolidColorBrush ColorNone = CreateBrush(Colors.Gray);

        // Indexed by the level, NONE first.
        private static readonly SolidColorBrush[] _colors =
            { ColorNone, ColorFatal, ColorCritical, ColorMinor, ColorWarning, ColorHarmless, ColorNormal };

        public int CurrentSeverity { get; set; }

        /// <summary> The level's colour; an unknown level shows as none. </summary>
        public SolidColorBrush Background
        {
            get { return CurrentSeverity >= NONE && CurrentSeverity <= NORMAL ? _colors[CurrentSeverity] : ColorNone; }
        }

        public string Name
        {
            get { return ((Severities)CurrentSeverity).ToString(); }
        }

        private static SolidColorBrush CreateBrush(Color color)
        {
            SolidColorBrush brush = new SolidColorBrush(color);
            brush.Freeze();
            return brush;
        }
    }
}
