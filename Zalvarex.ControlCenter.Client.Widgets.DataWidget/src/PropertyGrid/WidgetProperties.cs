/*
 * Two view models for a property grid. DataWidgetProperties describes a widget: title, type, size,
 * time range and label styling, plus an observable collection with one ElementProperties entry per
 * element. Each ElementProperties shows type, color, thresholds, unit scaling, value statistics
 * and messages. Every setter stores the value and then raises PropertyChanged with the property's
 * C# name, which is what bindings match on, not the DisplayName text. Category attributes group
 * entries and ReadOnly(true) blocks editing in the grid, while the setters stay callable from
 * code. ElementProperties is expandable, so each element opens into its own sub-properties with
 * its name as the caption.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.PropertyGrid
{
    /// <summary>
    /// Representation of a custom propertygrid type.
    /// </summary>
    public class DataWidgetProperties : INotifyPropertyChanged
    {

        #region Properties
        /// <summary>
        /// String fields start empty rather than null, so the grid shows blank values before
        /// anything is assigned.
        /// </summary>
        private string _widgetTitle = "";
        private string _widgetType = "";

        private double _height;
        private double _width;

        private string _startTime = "";
        private string _endTime = "";
        private string _timeZone = "";

        private string _labelOrientation = "";
        private string _textVerticalAlignment = "";
        private string _textHorizontalAlignment = "";
        private string _labelTextWrapping = "";
        private string _labelTextTrimming = "";
        private double _fontSize;
        /// <summary>
        /// Brushes.White is a shared frozen brush; assign a new brush to change the color, because
        /// modifying the default one throws.
        /// </summary>
        private Brush _fontColor = Brushes.White;
        private double _sizePercent;
        private string _fontFamily = "";

        /// <summary>
        /// Created up front so Elements is never null unless null is assigned through the setter.
        /// </summary>
        private ObservableCollection<ElementProperties> _elementProperties = new ObservableCollection<ElementProperties>();

        /// <summary>
        /// These strings are the group headings shown in the grid; properties using the same
        /// constant appear together.
        /// </summary>
        private const string GENERAL_CATEGORY = "General";
        private const string SIZE_CATEGORY = "Size";
        private const string TIMERANGE_CATEGORY = "Timerange";
        private const string LABEL_CATEGORY = "Label";
        private const string ELEMENTINFO_CATEGORY = "Element Information";

        [ReadOnly(true)]
        [Category(GENERAL_CATEGORY)]
        [DisplayName("Title")]
        public string Title
        {
            get
            {
                return _widgetTitle;
            }
            set
            {
                _widgetTitle = value;
                // The notified name is the property name, not the DisplayName, since bindings
                // listen for the former.
                NotifyPropertyChanged("Title");
            }
        }

        [ReadOnly(true)]
        [Category(GENERAL_CATEGORY)]
        [DisplayName("Type")]
        public string Type
        {
            get
            {
                return _widgetType;
            }
            set
            {
                _widgetType = value;
                NotifyPropertyChanged("Type");
            }
        }

        #region Size

        [ReadOnly(true)]
        [Category(SIZE_CATEGORY)]
        [DisplayName("Height")]
        public double Height
        {
            get
            {
                return _height;
            }
            set
            {
                _height = value;
                NotifyPropertyChanged("Height");
            }
        }
        /// <summary>
        /// Width and Height are plain values with no range check; negative or zero values are
        /// stored as given.
        /// </summary>
        [ReadOnly(true)]
        [Category(SIZE_CATEGORY)]
        [DisplayName("Width")]
        public double Width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
                NotifyPropertyChanged("Width");
            }
        }

        #endregion

        #region Timerange
        /// <summary>
        /// Time values are kept as display strings; no parsing or ordering between StartTime and
        /// EndTime happens here.
        /// </summary>
        [ReadOnly(true)]
        [Category(TIMERANGE_CATEGORY)]
        [DisplayName("Start Time")]
        public string StartTime
        {
            get
            {
                return _startTime;
            }
            set
            {
                _startTime = value;
                NotifyPropertyChanged("StartTime");
            }
        }

        [ReadOnly(true)]
        [Category(TIMERANGE_CATEGORY)]
        [DisplayName("End Time")]
        public string EndTime
        {
            get
            {
                return _endTime;
            }
            set
            {
                _endTime = value;
                NotifyPropertyChanged("EndTime");
            }
        }


        [ReadOnly(true)]
        [Category(TIMERANGE_CATEGORY)]
        [DisplayName("Time Zone")]
        public string TimeZone
        {
            get
            {
                return _timeZone;
            }
            set
            {
                _timeZone = value;
                NotifyPropertyChanged("TimeZone");
            }
        }
        #endregion

        #region Label

        /// <summary>
        /// Label layout settings are stored as text for display only, not as the WPF enum types.
        /// </summary>
        [ReadOnly(true)]
        [Category(LABEL_CATEGORY)]
        [DisplayName("Orientation")]
        public string Orientation
        {
            get
            {
                return _labelOrientation;
            }
            set
            {
                _labelOrientation = value;
                NotifyPropertyChanged("Orientation");
            }
        }

        [ReadOnly(true)]
        [Category(LABEL_CATEGORY)]
        [DisplayName("Vertical Alignment")]
        public string VerticalAlignment
        {
            get
            {
                return _textVerticalAlignment;
            }
            set
            {
                _textVerticalAlignment = value;
                NotifyPropertyChanged("VerticalAlignment");
            }
        }

        [ReadOnly(true)]
        [Category(LABEL_CATEGORY)]
        [DisplayName("Horizontal Alignment")]
        public string HorizontalAlignment
        {
            get
            {
                return _textHorizontalAlignment;
            }
            set
            {
                _textHorizontalAlignment = value;
                NotifyPropertyChanged("HorizontalAlignment");
            }
        }

        [ReadOnly(true)]
        [Category(LABEL_CATEGORY)]
        [DisplayName("Test Wrapping")]
        public string TextWrapping
        {
            get
            {
                return _labelTextWrapping;
            }
            set
            {
                _labelTextWrapping = value;
                NotifyPropertyChanged("TextWrapping");
            }
        }

        [ReadOnly(true)]
        [Category(LABEL_CATEGORY)]
        [DisplayName("Text Trimming")]
        public string TextTrimming
        {
            get
            {
                return _labelTextTrimming;
            }
            set
            {
                _labelTextTrimming = value;
                NotifyPropertyChanged("TextTrimming");
            }
        }

        /// <summary>
        /// FontSize and SizePercent accept any double without validation.
        /// </summary>
        [ReadOnly(true)]
        [Category(LABEL_CATEGORY)]
        [DisplayName("Font Size")]
        public double FontSize
        {
            get
            {
                return _fontSize;
            }
            set
            {
                _fontSize = value;
                NotifyPropertyChanged("FontSize");
            }
        }

        [ReadOnly(true)]
        [Category(LABEL_CATEGORY)]
        [DisplayName("Font Color")]
        public Brush FontColor
        {
            get
            {
                return _fontColor;
            }
            set
            {
                _fontColor = value;
                NotifyPropertyChanged("FontColor");
            }
        }


        [ReadOnly(true)]
        [Category(LABEL_CATEGORY)]
        [DisplayName("Size Percent")]
        public double SizePercent
        {
            get
            {
                return _sizePercent;
            }
            set
            {
                _sizePercent = value;
                NotifyPropertyChanged("SizePercent");
            }
        }


        [ReadOnly(true)]
        [Category(LABEL_CATEGORY)]
        [DisplayName("Font Family")]
        public string FontFamily
        {
            get
            {
                return _fontFamily;
            }
            set
            {
                _fontFamily = value;
                NotifyPropertyChanged("FontFamily");
            }
        }
        #endregion

        /// <summary>
        /// Without a DisplayName the grid labels this entry with the property name "Elements".
        /// </summary>
        [ReadOnly(true)]
        [Category(ELEMENTINFO_CATEGORY)]
        public ObservableCollection<ElementProperties> Elements
        {
            get
            {
                return _elementProperties;
            }
            // Only replacing the whole collection raises this notification; adding or removing
            // entries is reported by the ObservableCollection's own CollectionChanged event
            // instead.
            set
            {
                _elementProperties = value;
                NotifyPropertyChanged("Elements");
            }
        }

        #endregion
        

        public event PropertyChangedEventHandler PropertyChanged;

        
        /// <summary>
        /// All values are filled in afterwards through the setters, each of which raises a
        /// notification.
        /// </summary>
        public DataWidgetProperties()
        {
        }

        /// <summary>
        /// Notifies the grid after a value has been changed.
        /// </summary>
        /// <param name="propertyName">Name of the changed property</param>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// ExpandableObjectConverter lets the grid expand each entry of the Elements collection into
    /// its own properties, and ReadOnly(true) on the class keeps the whole entry non-editable.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ReadOnly(true)]
    public class ElementProperties : INotifyPropertyChanged 
    {
        private string _name = "";
        private string _type = "";
        /// <summary>
        /// Shared frozen default brush, as for the widget font color.
        /// </summary>
        private SolidColorBrush _color = Brushes.White;
        private ObservableCollection<Threshold> _thresholds = new ObservableCollection<Threshold>();
        /// <summary>
        /// Starts at 0 until a divisor is assigned.
        /// </summary>
        private int _unitDivisor;
        private string _unitType = "";
        private string _scaleUnit = "";

        private double _scaledMaxValue;
        private double _average;
        private double _scaledAverage;
        private double _scaledSum;   

        private int _count;
        private int _valid;
        private int _error;
        private ObservableCollection<Message> _messages = new ObservableCollection<Message>();
        
        /// <summary>
        /// The name is fixed at construction; no property exposes or changes it.
        /// </summary>
        public ElementProperties(string name)
        {
            this._name = name;
        }

        /// <summary>
        /// The grid's converter shows this text as the collapsed entry's caption, so it is the
        /// element's name.
        /// </summary>
        public override string ToString()
        {
            return this._name;
        }

        [ReadOnly(true)]
        [DisplayName("Type")]
        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                NotifyPropertyChanged("Type");
            }
        }

        [ReadOnly(true)]
        [DisplayName("Color")]
        public SolidColorBrush Color
        {
            get
            {
                return _color;
            }
            set
            {
                _color = value;
                NotifyPropertyChanged("Color");
            }
        }

        /// <summary>
        /// Replacing the collection notifies; editing items inside it raises only
        /// CollectionChanged.
        /// </summary>
        [ReadOnly(true)]
        [DisplayName("Thresholds")]
        public ObservableCollection<Threshold> Thresholds
        {
            get
            {
                return _thresholds;
            }
            set
            {
                _thresholds = value;
                NotifyPropertyChanged("Thresholds");
            }
        }

        [ReadOnly(true)]
        [DisplayName("Unit Divisor")]
        public int UnitDivisor
        {
            get
            {
                return _unitDivisor;
            }
            set
            {
                _unitDivisor = value;
                NotifyPropertyChanged("UnitDivisor");
            }
        }

        [ReadOnly(true)]
        [DisplayName("Scale Unit")]
        public string ScaleUnit
        {
            get
            {
                return _scaleUnit;
            }
            set
            {
                _scaleUnit = value;
                NotifyPropertyChanged("ScaleUnit");
            }
        }

        /// <summary>
        /// The scaled fields are stored as given; this class does not apply UnitDivisor to Average
        /// or any other value.
        /// </summary>
        [ReadOnly(true)]
        [DisplayName("Scaled Max Value")]
        public double ScaledMaxValue
        {
            get
            {
                return _scaledMaxValue;
            }
            set
            {
                _scaledMaxValue = value;
                NotifyPropertyChanged("ScaledMaxValue");
            }
        }

        [ReadOnly(true)]
        [DisplayName("Average")]
        public double Average
        {
            get
            {
                return _average;
            }
            set
            {
                _average = value;
                NotifyPropertyChanged("Average");
            }
        }

        [ReadOnly(true)]
        [DisplayName("Scaled Average")]
        public double ScaledAverage
        {
            get
            {
                return _scaledAverage;
            }
            set
            {
                _scaledAverage = value;
                NotifyPropertyChanged("ScaledAverage");
            }
        }

        [ReadOnly(true)]
        [DisplayName("Scaled Sum")]
        public double ScaledSum
        {
            get
            {
                return _scaledSum;
            }
            set
            {
                _scaledSum = value;
                NotifyPropertyChanged("ScaledSum");
            }
        }



        /// <summary>
        /// Count, Valid and Error are independent setters; nothing keeps Valid plus Error equal to
        /// Count.
        /// </summary>
        [ReadOnly(true)]
        [DisplayName("Value Count")]
        public int Count
        {
            get
            {
                return _count;
            }
            set
            {
                _count = value;
                NotifyPropertyChanged("Count");
            }
        }

        [ReadOnly(true)]
        [DisplayName("Valid Values")]
        public int Valid
        {
            get
            {
                return _valid;
            }
            set
            {
                _valid = value;
                NotifyPropertyChanged("Valid");
            }
        }
        
        [ReadOnly(true)]
        [DisplayName("Error Values")]
        public int Error
        {
            get
            {
                return _error;
            }
            set
            {
                _error = value;
                NotifyPropertyChanged("Error");
            }
        }

        /// <summary>
        /// Same rule as Thresholds: only assigning a new collection raises the Messages
        /// notification.
        /// </summary>
        [ReadOnly(true)]
        [DisplayName("Messages")]
        public ObservableCollection<Message> Messages
        {
            get
            {
                return _messages;
            }
            set
            {
                _messages = value;
                NotifyPropertyChanged("Messages");
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Same raise-if-subscribed pattern as DataWidgetProperties; with no subscriber the change
        /// is silently ignored.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
