/*
 * Fills a read-only property grid with a description of a data widget. DataWidgetPropertyGrid owns
 * one DataWidgetProperties object, which the constructor makes the grid's selected object. Its Set
 * methods copy values from the widget's configuration, size, time range and element manager into
 * that object, turning enums and numbers into display text. Each Set method does nothing until the
 * caller has set InitOK to true. Threshold and Message are small change-notifying records that
 * SetElementProps builds for each element's thresholds and messages, so they show as expandable,
 * read-only rows.
 */
using System;
using System.Globalization;
using System.ComponentModel;
using QuaneniaSoftware.Windows.Controls.PropertyGrid;
using Zalvarex.ControlCenter.Client.Components.IF;
using Zalvarex.ControlCenter.Client.Model;
using Zalvarex.ControlCenter.Client.Utility;
using Severity = Zalvarex.ControlCenter.Client.Utility.Severity;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy.ElementInfo;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Utilities;
using Zalvarex.ControlCenter.Services.Logger;
using Timerange = Zalvarex.ControlCenter.Client.Components.IF.Timerange;


namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.PropertyGrid
{
    /// <summary>
    /// Shown in the grid as an expandable, read-only row. The converter lets the row open to show
    /// Operator, Start, End and Color, and ToString gives the text of the collapsed row.
    /// </summary>
    [ReadOnly(true)]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class Threshold : INotifyPropertyChanged
    {
        #region Attributes

        /// <summary>
        /// All text fields start as empty strings and the color as white until a constructor or
        /// setter changes them.
        /// </summary>
        private string _name = "";
        private string _operator = "";
        private string _start = "";
        private string _end = "";
        private System.Windows.Media.SolidColorBrush _color = System.Windows.Media.Brushes.White;

        #endregion

        #region Constructor

        /// <summary>
        /// This is the constructor.
        /// </summary>
        public Threshold()
        {
        }

        /// <summary>
        /// This is the constructor.
        /// </summary>
        public Threshold(string name)
        {
            _name = name;
        }

        /// <summary>
        /// This is the constructor.
        /// </summary>
        public Threshold(string name, string op, double start, double end, System.Windows.Media.SolidColorBrush color)
        {
            _name = name;
            _operator = op;
            // double.MaxValue and double.MinValue stand for an open bound and are shown as
            // UNLIMITED. Any other value is formatted with the current culture, so 10.5 reads 10.5
            // under en-US and 10,5 under de-DE.
            if (start == double.MaxValue || start == double.MinValue)
            {
                _start = "UNLIMITED";
            }
            else
            {
                _start = start.ToString();
            }

            // The end bound is checked on its own, so a range can be open on one side only, such
            // as 50 to UNLIMITED.
            if (end == double.MaxValue || end == double.MinValue)
            {
                _end = "UNLIMITED";
            }
            else
            {
                _end = end.ToString();
            }

            _color = color;
        }

        #endregion

        /// <summary>
        /// The grid uses this as the text of the collapsed row, so a threshold is listed by its
        /// name.
        /// </summary>
        public override string ToString()
        {
            return _name;
        }

        #region Properties

        /// <summary>
        /// Every property here is marked read-only for the grid, so the setters are reached only
        /// from code, as in SetElementProps. Each setter raises PropertyChanged with its own name.
        /// </summary>
        [DisplayName("Operator")]
        [ReadOnly(true)]
        public string Operator
        {
            get
            {
                    return _operator; 
            }
            set
            {
                    _operator = value;
                    NotifyPropertyChanged("Operator");
            }
        }

        [DisplayName("Start")]
        [ReadOnly(true)]
        public string Start
        {
            get
            {
                    return _start; 
            }
            set
            {
                    _start = value;
                    NotifyPropertyChanged("Start");
            }
        }

        [DisplayName("End")]
        [ReadOnly(true)]
        public string End
        {
            get
            {
                    return _end; 
            }
            set
            {
                    _end = value;
                    NotifyPropertyChanged("End");
            }
        }

        [DisplayName("Color")]
        [ReadOnly(true)]
        public System.Windows.Media.SolidColorBrush Color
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
        #endregion

        #region Property Changed Event Handling

        /// <summary>
        /// Occurs when one or more properties on a component is changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when a handler is subscribed. With no handler, the setters
        /// just store the value.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }

    /// <summary>
    /// Collapsed, the row shows the message type through ToString. It expands to Type, Source and
    /// Text, all read-only.
    /// </summary>
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [ReadOnly(true)]
    public class Message : INotifyPropertyChanged
    {
        #region Attributes

        /// <summary>
        /// Defaults to Info, the same text the constructor uses for unknown message types.
        /// </summary>
        private string _type = "Info";
        private string _source = "";
        private string _text = "";

        #endregion

        #region Constructor

        /// <summary>
        /// This is the constructor.
        /// </summary>
        public Message()
        {
        }

        /// <summary>
        /// This is the constructor.
        /// </summary>
        public Message(StandardMessageType type, string source, string text)
        {
            // Maps the message type to its display word. Any value other than Info, Warning or
            // Error falls back to Info.
            switch (type)
            {
                case StandardMessageType.Info:
                    _type = "Info";
                    break;
                case StandardMessageType.Warning:
                    _type = "Warning";
                    break;
                case StandardMessageType.Error:
                    _type = "Error";
                    break;
                default:
                    _type = "Info";
                    break;
            }

            _source = source;
            _text = text;
        }

        #endregion 

        /// <summary>
        /// The collapsed row shows the type, for example Warning.
        /// </summary>
        public override string ToString()
        {
            return _type;
        }

        #region Properties

        [DisplayName("Type")]
        [ReadOnly(true)]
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

        [DisplayName("Source")]
        [ReadOnly(true)]
        public string Source
        {
            get
            {
                    return _source; 
            }
            set
            {
                    _source = value;
                    NotifyPropertyChanged("Source");
            }
        }

        [DisplayName("Text")]
        [ReadOnly(true)]
        public string Text
        {
            get
            {
                    return _text; 
            }
            set
            {
                    _text = value;
                    NotifyPropertyChanged("Text");
            }
        }
        #endregion

        #region Property Changed Event Handling

        /// <summary>
        /// Occurs when one or more properties on a component is changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String propertyName)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }

    public partial class DataWidgetPropertyGrid
    {
        #region Attributes

        /// <summary>
        /// False until a caller sets InitOK. While it is false, every Set method below returns
        /// without touching the grid data.
        /// </summary>
        private bool _bInitOK;

        /// <summary>
        /// The object the grid displays. The Properties setter only replaces this field, while the
        /// grid's SelectedObject is assigned once, in the constructor.
        /// </summary>
        private DataWidgetProperties _dataWidgetProps;

        #endregion

        #region Constructor

        /// <summary>
        /// This is the constructor.
        /// </summary>
        public DataWidgetPropertyGrid()
        {
            // InitializeComponent must run first because it creates _propGrid and the resources
            // looked up below.
            InitializeComponent();
            _dataWidgetProps = new DataWidgetProperties();
            // Fixes the first column at 145 device-independent pixels and clears any sort
            // descriptions set on the grid before the object is shown.
            _propGrid.Columns[0].Width = new System.Windows.GridLength(145);
            _propGrid.SortDescriptions.Clear();
            _propGrid.SelectedObject = _dataWidgetProps;

            // Each named ObjectDataProvider resource wraps a Severity instance, and here each one
            // gets its matching level, from NORMAL to FATAL. FindResource throws if a key is
            // missing from the XAML.
            var dp = FindResource("NormalColors") as System.Windows.Data.ObjectDataProvider;
            var s = dp.ObjectInstance as Severity;
            s.CurrentSeverity = Severity.NORMAL;
            dp = FindResource("HarmlessColors") as System.Windows.Data.ObjectDataProvider;
            s = dp.ObjectInstance as Severity;
            s.CurrentSeverity = Severity.HARMLESS;
            dp = FindResource("WarningColors") as System.Windows.Data.ObjectDataProvider;
            s = dp.ObjectInstance as Severity;
            s.CurrentSeverity = Severity.WARNING;
            dp = FindResource("MinorColors") as System.Windows.Data.ObjectDataProvider;
            s = dp.ObjectInstance as Severity;
            s.CurrentSeverity = Severity.MINOR;
            dp = FindResource("CriticalColors") as System.Windows.Data.ObjectDataProvider;
            s = dp.ObjectInstance as Severity;
            s.CurrentSeverity = Severity.CRITICAL;
            dp = FindResource("FatalColors") as System.Windows.Data.ObjectDataProvider;
            s = dp.ObjectInstance as Severity;
            s.CurrentSeverity = Severity.FATAL;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the class that holds the properties of the data widget
        /// </summary>
        public DataWidgetProperties Properties
        {
            get
            {
                return _dataWidgetProps;
            }
            set
            {
                _dataWidgetProps = value;
            }
        }

        /// <summary>
        /// Gets or sets if the property grid was initalized sucessfully. If not the property grid will not handle the SetXXX functions
        /// </summary>
        public bool InitOK
        {
            get
            {
                return _bInitOK;
            }
            set
            {
                _bInitOK = value;
            }
        }
        #endregion

        #region Methods

        public void SetGeneralProps(string title, AnalyseControlType type)
        {
            // The title is copied as given. The widget type enum becomes spaced display text, and
            // any type not listed shows as None.
            if (_bInitOK)
            {
                _dataWidgetProps.Title = title;
                switch (type)
                {
                    case AnalyseControlType.LineChart:
                        _dataWidgetProps.Type = "Line Chart";
                        break;
                    case AnalyseControlType.BarChart:
                        _dataWidgetProps.Type = "Bar Chart";
                        break;
                    case AnalyseControlType.LinearGaugeHorizontal:
                        _dataWidgetProps.Type = "Linear Gauge Horizontal";
                        break;
                    case AnalyseControlType.Bullet:
                        _dataWidgetProps.Type = "Bullet";
                        break;
                    case AnalyseControlType.CircularGauge:
                        _dataWidgetProps.Type = "Circular Gauge";
                        break;
                    case AnalyseControlType.DigitalGauge:
                        _dataWidgetProps.Type = "Digital Gauge";
                        break;
                    case AnalyseControlType.LinearGaugeVertical:
                        _dataWidgetProps.Type = "Linear Gauge Vertical";
                        break;
                    case AnalyseControlType.TextLabelBox:
                        _dataWidgetProps.Type = "Text Label Box";
                        break;
                    default:
                        _dataWidgetProps.Type = "None";
                        break;
                }
            }
        }

        public void SetSizeProps(double height, double width)
        {
            if (_bInitOK)
            {
                // Sizes are rounded to whole units with the default midpoint rule, which rounds to
                // even: 120.5 becomes 120 and 121.5 becomes 122.
                _dataWidgetProps.Height = Math.Round(height, 0);
                _dataWidgetProps.Width = Math.Round(width, 0);
            }
        }

        public void SetTimeRangeProps(Timerange timeRange)
        {
            // A null time range is ignored, which leaves the previous times in the grid.
            if (_bInitOK && timeRange != null)
            {
                DateTime startTime = timeRange.StartTime;
                DateTime endTime = timeRange.EndTime;
                // ConvertTime reads each DateTime's Kind. UTC and local values are converted from
                // their own zone, and unspecified ones are treated as local, into the zone held by
                // CurrentTimezone.
                startTime = TimeZoneInfo.ConvertTime(startTime, CurrentTimezone.Instance.TimeZoneInfo);
                endTime = TimeZoneInfo.ConvertTime(endTime, CurrentTimezone.Instance.TimeZoneInfo);
                // Each time is shown as the current culture's short date, a spaced hyphen, then
                // its short time.
                _dataWidgetProps.StartTime = startTime.ToShortDateString() + " - " + startTime.ToShortTimeString();
                _dataWidgetProps.EndTime = endTime.ToShortDateString() + " - " + endTime.ToShortTimeString();
                // The zone label is the same zone used for the conversion above.
                _dataWidgetProps.TimeZone = CurrentTimezone.Instance.TimeZoneInfo.DisplayName;
            }
        }

        public void SetLabelProps(WidgetConfiguration config)
        {
            // Each label setting becomes display text. Unmapped orientation and trimming values
            // fall back to None, while unmapped alignments and wrapping fall back to an empty
            // string.
            if(_bInitOK)
            {
                switch(config.LabelOrientation)
                {
                    case LabelOrientation.Bottom:
                        _dataWidgetProps.Orientation = "Bottom";
                        break;
                    case LabelOrientation.Left:
                        _dataWidgetProps.Orientation = "Left";
                        break;
                    case LabelOrientation.Right:
                        _dataWidgetProps.Orientation = "Right";
                        break;
                    case LabelOrientation.Top:
                        _dataWidgetProps.Orientation = "Top";
                        break;
                    default:
                        _dataWidgetProps.Orientation = "None";
                        break;
                }

                switch(config.LabelTextVerticalAlignment)
                {
                    case System.Windows.VerticalAlignment.Bottom:
                        _dataWidgetProps.VerticalAlignment = "Bottom";
                        break;
                    case System.Windows.VerticalAlignment.Center:
                        _dataWidgetProps.VerticalAlignment = "Center";
                        break;
                    case System.Windows.VerticalAlignment.Stretch:
                        _dataWidgetProps.VerticalAlignment = "Stretch";
                        break;
                    case System.Windows.VerticalAlignment.Top:
                        _dataWidgetProps.VerticalAlignment = "Top";
                        break;
                    default:
                        _dataWidgetProps.VerticalAlignment = "";
                        break;
                }

                switch(config.LabelTextHorizontalAlignment)
                {
                    case System.Windows.TextAlignment.Center:
                        _dataWidgetProps.HorizontalAlignment = "Center";
                        break;
                    case System.Windows.TextAlignment.Justify:
                        _dataWidgetProps.HorizontalAlignment = "Justify";
                        break;
                    case System.Windows.TextAlignment.Left:
                        _dataWidgetProps.HorizontalAlignment = "Left";
                        break;
                    case System.Windows.TextAlignment.Right:
                        _dataWidgetProps.HorizontalAlignment = "Right";
                        break;
                    default:
                        _dataWidgetProps.HorizontalAlignment = "";
                        break;
                }

                switch(config.LabelTextWrapping)
                {
                    case System.Windows.TextWrapping.NoWrap:
                        _dataWidgetProps.TextWrapping = "No Wrap";
                        break;
                    case System.Windows.TextWrapping.Wrap:
                        _dataWidgetProps.TextWrapping = "Wrap";
                        break;
                    case System.Windows.TextWrapping.WrapWithOverflow:
                        _dataWidgetProps.TextWrapping = "Wrap with Overflow";
                        break;
                    default:
                        _dataWidgetProps.TextWrapping = "";
                        break;
                }

                // TextTrimming.None has no case of its own and reaches the default, which also
                // yields None.
                switch(config.LabelTextTrimming)
                {
                    case System.Windows.TextTrimming.CharacterEllipsis:
                        _dataWidgetProps.TextTrimming = "Character Ellipsis";
                        break;
                    case System.Windows.TextTrimming.WordEllipsis:
                        _dataWidgetProps.TextTrimming = "Word Ellipsis";
                        break;
                    default:
                        _dataWidgetProps.TextTrimming = "None";
                        break;
                }

                // Font size, color and size percent are copied as they are; the font family is
                // shown through its ToString text.
                _dataWidgetProps.FontSize = config.LabelFontSize;
                _dataWidgetProps.FontColor = config.LabelFontColor;
                _dataWidgetProps.SizePercent = config.LabelSizePercent;
                _dataWidgetProps.FontFamily = config.LabelFontFamily.ToString();
            }
        }

        public void SetElementProps(WidgetManager mgr)
        {
            // Rebuilds the element list from scratch on each call. The old entries are cleared,
            // then one ElementProperties is added for each usable element, in the order
            // ElementDict.Values yields them.
            if(!_bInitOK)
                return;

            try
            {
                _dataWidgetProps.Elements.Clear();
                foreach (var element in mgr.ElementDict.Values)
                {
                    // An element is skipped, with no row, when it, its info or its basics is null.
                    if(element == null) continue;
                    var el = element.ElementInfo;
                    if (el == null) continue;
                    var elBasics = el.Basics;
                    if (elBasics == null) continue;
                    // This placeholder template is passed to BuildElementName, which produces the
                    // row name from the element's basics.
                    var title = "$NodeTitle$ - $ElementName$ - $Property$";
                    var newElementProp = new ElementProperties(elBasics.BuildElementName(title));
                    // Only nodes and poll definitions get a type label; other element types show
                    // an empty type.
                    switch (elBasics.ElementType)
                    {
                        case ElementType.Node:
                            newElementProp.Type = "Node";
                            break;
                        case ElementType.PollDefinition:
                            newElementProp.Type = "Poll Definition";
                            break;
                        default:
                            newElementProp.Type = "";
                            break;
                    }

                    // The color is taken from the active analyse control by the element's key. It
                    // keeps its default when no control is active.
                    if(mgr.CurrentAnalyseControl != null)
                    {
                        newElementProp.Color = mgr.CurrentAnalyseControl.GetElementColor(element.BuildElementKey());
                    }

                    newElementProp.Thresholds.Clear();
                    // Threshold rows follow the same UNLIMITED rule as the Threshold constructor.
                    // The set-wide operator is repeated on every row, the color is the background
                    // of the item's severity, and null items are skipped.
                    foreach (var item in el.ThresholdSet.Items)
                    {
                        if (item == null) continue;
                        var newPropSetItem = new Threshold(item.Name);
                        newPropSetItem.Operator = el.ThresholdSet.ThresholdSetOperator.ToString();
                        if(item.Start == double.MaxValue || item.Start == double.MinValue)
                        {
                            newPropSetItem.Start = "UNLIMITED";
                        }
                        else
                        {
                            newPropSetItem.Start = item.Start.ToString(CultureInfo.CurrentCulture);
                        }

                        if(item.End == double.MaxValue || item.End == double.MinValue)
                        {
                            newPropSetItem.End = "UNLIMITED";
                        }
                        else
                        {
                            newPropSetItem.End = item.End.ToString(CultureInfo.CurrentCulture);
                        }

                        newPropSetItem.Color = item.ItemSeverity.Background;

                        newElementProp.Thresholds.Add(newPropSetItem);
                    }

                    // Statistics are copied only when a data result exists; otherwise they keep
                    // whatever defaults a new ElementProperties has.
                    if(element.DataResult != null)
                    {
                        newElementProp.UnitDivisor = element.DataResult.UnitDivisor;
                        newElementProp.ScaleUnit = element.DataResult.ScaledUnit;
                        newElementProp.ScaledMaxValue = element.DataResult.ScaledMaxValue;
                        newElementProp.Average = element.DataResult.Average;
                        newElementProp.ScaledAverage = element.DataResult.ScaledAverage;
                        newElementProp.ScaledSum = element.DataResult.ScaledSum;
                        newElementProp.Count = element.DataResult.Count;
                        newElementProp.Valid = element.DataResult.CountValid;
                        newElementProp.Error = element.DataResult.CountError;
                    }

                    newElementProp.Messages.Clear();
                    // Message types are mapped exactly as in the Message constructor, so unknown
                    // types show as Info. Null entries are skipped.
                    foreach (var msg in element.WidgetMessages)
                    {
                        if (msg == null) continue;
                        var newMsg = new Message();
                        switch (msg.MessageType)
                        {
                            case StandardMessageType.Info:
                                newMsg.Type = "Info";
                                break;
                            case StandardMessageType.Warning:
                                newMsg.Type = "Warning";
                                break;
                            case StandardMessageType.Error:
                                newMsg.Type = "Error";
                                break;
                            default:
                                newMsg.Type = "Info";
                                break;
                        }
                        newMsg.Source = msg.MessageSource;
                        newMsg.Text = msg.DisplayText;
                        newElementProp.Messages.Add(newMsg);
                    }
                    // The element is added only after its thresholds, statistics and messages are
                    // filled, so a failure part-way through leaves that element out.
                    _dataWidgetProps.Elements.Add(newElementProp);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from a null manager, ends the rebuild and is logged
                // by its message only. Elements added before it stay in the list, so the grid may
                // show a partial set.
                Logger.Instance.Error(String.Format("There was an exception during the update of the PropertyView. Exception: {0}", ex.Message));
            }
        }

        #endregion
    }
}
