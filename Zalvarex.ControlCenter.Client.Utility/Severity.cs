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

        // Properties rather than static fields: a field typed with a WPF brush makes the whole class
        // fail to load where PresentationCore is absent (the Mono test run), even when only levels
        // and names are used.
        public static SolidColorBrush ColorNormal { get { return CreateBrush(Colors.LimeGreen); } }
        public static SolidColorBrush ColorHarmless { get { return CreateBrush(Colors.DeepSkyBlue); } }
        public static SolidColorBrush ColorWarning { get { return CreateBrush(Colors.Gold); } }
        public static SolidColorBrush ColorMinor { get { return CreateBrush(Colors.Orange); } }
        public static SolidColorBrush ColorCritical { get { return CreateBrush(Colors.OrangeRed); } }
        public static SolidColorBrush ColorFatal { get { return CreateBrush(Colors.Red); } }
        public static SolidColorBrush ColorNone { get { return CreateBrush(Colors.Gray); } }

        public int CurrentSeverity { get; set; }

        /// <summary> The level's colour; an unknown level shows as none. </summary>
        public SolidColorBrush Background
        {
            get
            {
                switch (CurrentSeverity)
                {
                    case FATAL: return ColorFatal;
                    case CRITICAL: return ColorCritical;
                    case MINOR: return ColorMinor;
                    case WARNING: return ColorWarning;
                    case HARMLESS: return ColorHarmless;
                    case NORMAL: return ColorNormal;
                    default: return ColorNone;
                }
            }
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
