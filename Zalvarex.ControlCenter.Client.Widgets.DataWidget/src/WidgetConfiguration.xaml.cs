/*
 * Runs a data widget that shows a title label next to an analyse control drawing the widget's
 * poll-definition elements. The constructor sets up the label and the command bindings. Show then
 * builds the first analyse control, and AlterView swaps it later for another one. A WidgetManager
 * holds the elements and the current control. It calls back into OnElementsChanged and
 * OnDataChanged, which refresh the title, the spinner, the message panel and the property grid.
 * Save and Load round-trip the widget through a Data XML node. Load has to run before Show, so
 * that the loaded control type and elements are the ones shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml;
using QuaneniaSoftware.Windows.Controls.Ribbon.Controls;
using Zalvarex.ControlCenter.Client.Components.IF;
using Zalvarex.ControlCenter.Client.Model;
using Zalvarex.ControlCenter.Client.Utility;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.AnalyseControlStrategy;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.AnalyseControlStrategy.AnalyseControls;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Commands;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Constants;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Converter;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.IF;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.PropertyGrid;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.RibbonGroups;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Utilities;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget
{
	/// <summary>
	/// The data widget: a label with the widget's title beside the analyse control that draws the
	/// widget's elements. The configuration type gives the first analyse control; the ribbon
	/// groups and the context menu change the label and the control in design mode.
	/// </summary>
	public partial class WidgetConfiguration : IWidgetConfiguration, IInteractionMode
	{
		#region Dependency properties

		/// <summary>
		/// Defaults to View. Its change callback enables the context menu and dropping only in
		/// Design mode, and makes commands re-evaluate whether they can execute.
		/// </summary>
		public static readonly DependencyProperty InteractionModeProperty = DependencyProperty.Register(
			Const.DEP_PROPERTY_INTERACTION_MODE, typeof(InteractionMode), typeof(WidgetConfiguration), new PropertyMetadata(InteractionMode.View, OnInteractionModeChanged));

		/// <summary>
		/// Starts as null. The constructor assigns a first range. The change callback asks the
		/// manager for values only after Show has run.
		/// </summary>
		public static readonly DependencyProperty TimerangeProperty = DependencyProperty.Register(
			Const.DEP_PROPERTY_TIMERANGE, typeof(Timerange), typeof(WidgetConfiguration), new PropertyMetadata(null, OnTimerangeChanged));

		/// <summary>
		/// Has no change callback, so setting it triggers no request or refresh here.
		/// </summary>
		public static readonly DependencyProperty TimesliderProperty = DependencyProperty.Register(
			Const.DEP_PROPERTY_TIMESLIDER, typeof(Timeslider), typeof(WidgetConfiguration));

		/// <summary>
		/// EmptyTitleText is the default. UpdateTitle writes it back whenever the widget has no
		/// element with info.
		/// </summary>
		public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
			Const.DEP_PROPERTY_TITLE, typeof(string), typeof(WidgetConfiguration), new PropertyMetadata(Const.EmptyTitleText));

		public static readonly DependencyProperty LabelVisibilityProperty = DependencyProperty.Register(
			Const.DEP_PROPERTY_LABEL_VISIBILITY, typeof(Visibility), typeof(WidgetConfiguration), new PropertyMetadata(Visibility.Visible));

		public static readonly DependencyProperty ViewModeProperty = DependencyProperty.Register(
			Const.DEP_PROPERTY_VIEW_MODE, typeof(ViewMode), typeof(WidgetConfiguration), new PropertyMetadata(ViewMode.Normal));

		/// <summary>
		/// Changing the orientation re-runs UpdateLabelLayout, which moves the label and resizes
		/// the grid rows and columns. The other label options below only refresh the property grid.
		/// </summary>
		public static readonly DependencyProperty LabelOrientationProperty = DependencyProperty.Register(
			Const.DEP_PROPERTY_LABEL_ORIENTATION, typeof(LabelOrientation), typeof(WidgetConfiguration), new PropertyMetadata(LabelOrientation.Top, OnLabelLayoutChanged));

		/// <summary>
		/// Like the other text options, this is probably only bound in XAML; its callback just
		/// refreshes the property grid.
		/// </summary>
		public static readonly DependencyProperty LabelTextVerticalAlignmentProperty = DependencyProperty.Register(
			Const.DEP_PROPERTY_LABEL_TEXT_VERT_ALIGNMENT, typeof(VerticalAlignment), typeof(WidgetConfiguration), new PropertyMetadata(VerticalAlignment.Center, OnLabelOptionChanged));

		public static readonly DependencyProperty LabelTextHorizontalAlignmentProperty = DependencyProperty.Register(
			Const.DEP_PROPERTY_LABEL_TEXT_HORZ_ALIGNMENT, typeof(TextAlignment), typeof(WidgetConfiguration), new PropertyMetadata(TextAlignment.Left, OnLabelOptionChanged));

		public static readonly DependencyProperty LabelTextWrappingProperty = DependencyProperty.Register(
			Const.DEP_PROPERTY_LABEL_TEXT_WRAPPING, typeof(TextWrapping), typeof(WidgetConfiguration), new PropertyMetadata(TextWrapping.Wrap, OnLabelOptionChanged));

		public static readonly DependencyProperty LabelTextTrimmingProperty = DependencyProperty.Register(
			Const.DEP_PROPERTY_LABEL_TEXT_TRIMMING, typeof(TextTrimming), typeof(WidgetConfiguration), new PropertyMetadata(TextTrimming.WordEllipsis, OnLabelOptionChanged));

		/// <summary>
		/// The label's share of the widget in percent.
		/// </summary>
		public static readonly DependencyProperty LabelSizeProperty = DependencyProperty.Register(
			Const.DEP_PROPERTY_LABEL_SIZE, typeof(double), typeof(WidgetConfiguration), new PropertyMetadata(10d, OnLabelLayoutChanged));

		/// <summary>
		/// Default is 10. LoadLabelOptions takes any number that parses. The LabelFontSize command
		/// only accepts positive values.
		/// </summary>
		public static readonly DependencyProperty LabelFontSizeProperty = DependencyProperty.Register(
			Const.DEP_PROPERTY_LABEL_FONT_SIZE, typeof(double), typeof(WidgetConfiguration), new PropertyMetadata(10d, OnLabelOptionChanged));

		public static readonly DependencyProperty LabelFontFamilyProperty = DependencyProperty.Register(
			Const.DEP_PROPERTY_LABEL_FONT_FAMILY, typeof(FontFamily), typeof(WidgetConfiguration), new PropertyMetadata(new FontFamily(), OnLabelOptionChanged));

		public static readonly DependencyProperty LabelFontColorProperty = DependencyProperty.Register(
			Const.DEP_PROPERTY_LABEL_COLOR, typeof(Brush), typeof(WidgetConfiguration), new PropertyMetadata(Brushes.WhiteSmoke, OnLabelOptionChanged));

		/// <summary>
		/// False by default. OnInteractionModeChanged sets it to true in Design mode and false
		/// otherwise.
		/// </summary>
		public static readonly DependencyProperty IsContextMenuEnabledProperty = DependencyProperty.Register(
			Const.DEP_PROPERTY_IS_CONTEXT_MENU_ENABLED, typeof(bool), typeof(WidgetConfiguration), new PropertyMetadata(false));

		#endregion

		#region Fields

		/// <summary>
		/// Fixed by the constructor. Save writes it out, but Load never reads it back.
		/// </summary>
		private readonly WidgetConfigurationType _configurationType;
		/// <summary>
		/// Replaced by Load, SetAnalyseControl and AlterView. Show and GetPreview build their
		/// control from this value.
		/// </summary>
		private AnalyseControlType _analyseControlType;
		/// <summary>
		/// Holds the element dictionary, the current analyse control and the pending-request state.
		/// It is created with this widget so it can call back into it.
		/// </summary>
		private readonly WidgetManager _widgetManager;
		/// <summary>
		/// A list built from the supported macros, so the TitleBuilder works on its own list rather
		/// than the shared constant.
		/// </summary>
		private readonly List<string> _titleMacros = new List<string>(Const.SupportedTitleMacros);
		/// <summary>
		/// Holds the active title pattern. UpdateTitle, Save and Load read or write it.
		/// </summary>
		private readonly TitleBuilder _titleBuilder;
		private readonly LabelSizeConverter _labelSizeConverter = new LabelSizeConverter();
		/// <summary>
		/// Built on the first read of RibbonGroups and reused after that.
		/// </summary>
		private List<Group> _ribbonGroups;
		/// <summary>
		/// Built on the first read of PropertyView. Until then UpdatePropertyView does nothing.
		/// </summary>
		private DataWidgetPropertyGrid _propertyGrid;
		/// <summary>
		/// The help id currently registered with HelpManager, or null when none is registered.
		/// RegisterHelp keeps it in step.
		/// </summary>
		private string _helpId;
		private bool _isEnabled;
		/// <summary>
		/// Set by the first Show. It stops a second Show and gates the data request made when the
		/// time range changes.
		/// </summary>
		private bool _isShown;
		private bool _isModified;

		#endregion

		#region Constructor

		public WidgetConfiguration(WidgetConfigurationType configurationType, AnalyseControlType analyseControlType)
		{
			// Must come first. The label option setters below fire callbacks that reach named grid
			// parts, such as _topRow and _label, which this call creates.
			InitializeComponent();

			_configurationType = configurationType;
			_analyseControlType = analyseControlType;
			_titleBuilder = new TitleBuilder(_titleMacros);
			// Created before Timerange is assigned. OnTimerangeChanged checks that the manager
			// exists, and _isShown is still false, so no request is made yet.
			_widgetManager = new WidgetManager(this);
			// Goes through the copying setter, so the first range gets the client's time zone.
			Timerange = new Timerange();

			// Sets each label option from the defaults for the first control type. Options equal
			// to the current values raise no change callback.
			ApplyLabelOptions(LabelOptionsHelper.GetDefaultLabelOptions(analyseControlType));
			// Called directly because the layout callback fires only on a change. If the defaults
			// keep orientation Top and size 10, nothing else would lay out the label.
			UpdateLabelLayout();
			// Binds the widget's commands on the widget itself. RibbonGroups repeats this for each
			// of its groups.
			CreateCommandBindings(CommandBindings);

			// ActualHeight and ActualWidth feed the property grid, so each resize refreshes it.
			SizeChanged += (sender, e) => UpdatePropertyView();
			// Set on the field so no PropertyChanged is raised while constructing.
			_isModified = false;
		}

		/// <summary>
		/// The analyse control a configuration type starts with.
		/// </summary>
		public static AnalyseControlType GetDefaultAnalyseControlType(WidgetConfigurationType configurationType)
		{
			// Maps each standard configuration to its first control. For example,
			// StandardLinearGaugeConfiguration starts as LinearGaugeHorizontal. Any other type
			// gives None, for which CreateAnalyseControl returns null and the widget shows no
			// content.
			switch (configurationType)
			{
				case WidgetConfigurationType.StandardBulletConfiguration:
					return AnalyseControlType.Bullet;
				case WidgetConfigurationType.StandardCircularGaugeConfiguration:
					return AnalyseControlType.CircularGauge;
				case WidgetConfigurationType.StandardDigitalGaugeConfiguration:
					return AnalyseControlType.DigitalGauge;
				case WidgetConfigurationType.StandardLinearGaugeConfiguration:
					return AnalyseControlType.LinearGaugeHorizontal;
				case WidgetConfigurationType.StandardLineChartConfiguration:
					return AnalyseControlType.LineChart;
				case WidgetConfigurationType.StandardBarChartConfiguration:
					return AnalyseControlType.BarChart;
				default:
					return AnalyseControlType.None;
			}
		}

		#endregion

		#region Properties

		public AnalyseControlType AnalyseControlType
		{
			get { return _analyseControlType; }
		}

		/// <summary>
		/// The active title pattern; the controls name their series with it.
		/// </summary>
		public string ElementNamePattern
		{
			// Returned as TitleBuilder holds it. Load may have set any string here.
			get { return _titleBuilder.ActiveTitlePattern; }
		}

		public string Title
		{
			get { return (string)GetValue(TitleProperty); }
			set { SetValue(TitleProperty, value); }
		}

		public Visibility LabelVisibility
		{
			get { return (Visibility)GetValue(LabelVisibilityProperty); }
			set { SetValue(LabelVisibilityProperty, value); }
		}

		public double LabelSize
		{
			get { return (double)GetValue(LabelSizeProperty); }
			set { SetValue(LabelSizeProperty, value); }
		}

		public bool IsContextMenuEnabled
		{
			get { return (bool)GetValue(IsContextMenuEnabledProperty); }
			set { SetValue(IsContextMenuEnabledProperty, value); }
		}

		public bool IsModified
		{
			get { return _isModified; }
			// Raises PropertyChanged on every assignment, even when the value does not change.
			set
			{
				_isModified = value;
				NotifyPropertyChanged("IsModified");
			}
		}

		#endregion

		#region IComponent Members

		public ComponentType Type
		{
			get { return ComponentType.DataWidget; }
		}

		public InteractionMode InteractionMode
		{
			get { return (InteractionMode)GetValue(InteractionModeProperty); }
			set { SetValue(InteractionModeProperty, value); }
		}

		public void OnDestroy()
		{
			// Disable runs first, while the manager still holds the current control, so its help
			// id is unregistered before the manager is destroyed.
			Disable();
			_widgetManager.Destroy();
		}

		#endregion

		#region IWidgetConfiguration Members

		public WidgetConfigurationType ConfigurationType
		{
			get { return _configurationType; }
		}

		/// <summary>
		/// Creates the analyse control, hands it the elements and asks for their values.
		/// </summary>
		public void Show()
		{
			// A second call does nothing. Changing the control afterwards goes through AlterView.
			if (_isShown)
			{
				return;
			}
			_isShown = true;
			// Uses the type from the constructor, or the one Load read in its place.
			SetAnalyseControl(_analyseControlType);
		}

		/// <summary>
		/// A control of this widget's type in preview mode, with its sample values.
		/// </summary>
		public UserControl GetPreview()
		{
			// Builds a new Preview-mode control on each call, using the same manager.
			IAnalyseControl preview = CreateAnalyseControl(AnalyseMode.Preview, _analyseControlType);
			if (preview == null)
			{
				// A type with no control, such as None, gives an empty UserControl rather than
				// null.
				return new UserControl();
			}
			preview.ApplyPreviewData();
			return preview.GetAnalyseControl();
		}

		public void AddElement(PollDefinition pollDefinition)
		{
			// Copies the poll definition into a new identity. The poll definition's Name becomes
			// PollDefinitionTitle, which fills the element-name macro in titles.
			PollDefinitionElementBasics basics = new PollDefinitionElementBasics
			{
				InitialPollDefinitionId = pollDefinition.Id,
				InitialCounterId = pollDefinition.CounterId,
				InitialNodeId = pollDefinition.NodeId,
				CounterName = pollDefinition.CounterName,
				CounterType = pollDefinition.CounterType,
				SubTypeName = pollDefinition.SubTypeName,
				PollDefinitionTitle = pollDefinition.Name,
				NodeName = pollDefinition.NodeName,
				NodeTitle = pollDefinition.NodeTitle
			};
			_widgetManager.AddElement(basics);
			// Marks the widget modified after the manager has taken the element, whether or not
			// the manager added anything new.
			IsModified = true;
		}

		public void RemoveElement(PollDefinition pollDefinition)
		{
			// The key is built from the poll definition and counter ids. It finds the element only
			// if ElementDict is keyed the same way.
			string key = Utils.BuildCounterKey(pollDefinition.Id, pollDefinition.CounterId);
			IElement element;
			if (_widgetManager.ElementDict.TryGetValue(key, out element))
			{
				// Passes the stored element's own basics to the manager, not a new copy built from
				// the poll definition.
				_widgetManager.RemoveElement(element.ElementInfo.Basics);
				// Only a removal marks the widget modified. An unknown poll definition leaves
				// IsModified as it was.
				IsModified = true;
			}
		}

		public void RemoveAllElements()
		{
			_widgetManager.RemoveAllElements();
			// Marks the widget modified even when there were no elements.
			IsModified = true;
		}

		#endregion

		#region ITimerange, ITimeslider, IViewMode Members

		/// <summary>
		/// Held as the widget's own copy, so that every assignment, also of a range changed in place,
		/// asks for the values of that range; with the client's current time zone when the range
		/// brings none, since the zoom converts the range's times through it.
		/// </summary>
		public Timerange Timerange
		{
			get { return (Timerange)GetValue(TimerangeProperty); }
			set
			{
				if (value != null)
				{
					// A null range stays null. Otherwise each assignment stores a new object, so
					// the change callback fires even when the same object was changed in place and
					// set again.
					value = new Timerange { StartTime = value.StartTime, EndTime = value.EndTime, TimeZone = value.TimeZone ?? CurrentTimezone.Instance.TimeZoneInfo };
				}
				SetValue(TimerangeProperty, value);
			}
		}

		public Timeslider Timeslider
		{
			get { return (Timeslider)GetValue(TimesliderProperty); }
			set { SetValue(TimesliderProperty, value); }
		}

		public ViewMode ViewMode
		{
			get { return (ViewMode)GetValue(ViewModeProperty); }
			set { SetValue(ViewModeProperty, value); }
		}

		#endregion

		#region ILabelOptions Members

		public LabelOrientation LabelOrientation
		{
			get { return (LabelOrientation)GetValue(LabelOrientationProperty); }
			set { SetValue(LabelOrientationProperty, value); }
		}

		public TextAlignment LabelTextHorizontalAlignment
		{
			get { return (TextAlignment)GetValue(LabelTextHorizontalAlignmentProperty); }
			set { SetValue(LabelTextHorizontalAlignmentProperty, value); }
		}

		public VerticalAlignment LabelTextVerticalAlignment
		{
			get { return (VerticalAlignment)GetValue(LabelTextVerticalAlignmentProperty); }
			set { SetValue(LabelTextVerticalAlignmentProperty, value); }
		}

		public TextWrapping LabelTextWrapping
		{
			get { return (TextWrapping)GetValue(LabelTextWrappingProperty); }
			set { SetValue(LabelTextWrappingProperty, value); }
		}

		public TextTrimming LabelTextTrimming
		{
			get { return (TextTrimming)GetValue(LabelTextTrimmingProperty); }
			set { SetValue(LabelTextTrimmingProperty, value); }
		}

		public double LabelSizePercent
		{
			// Another name for LabelSize, so setting it also runs the layout callback.
			get { return LabelSize; }
			set { LabelSize = value; }
		}

		public double LabelFontSize
		{
			get { return (double)GetValue(LabelFontSizeProperty); }
			set { SetValue(LabelFontSizeProperty, value); }
		}

		public FontFamily LabelFontFamily
		{
			get { return (FontFamily)GetValue(LabelFontFamilyProperty); }
			set { SetValue(LabelFontFamilyProperty, value); }
		}

		public Brush LabelFontColor
		{
			get { return (Brush)GetValue(LabelFontColorProperty); }
			set { SetValue(LabelFontColorProperty, value); }
		}

		#endregion

		#region IRibbon Members

		/// <summary>
		/// The widget's own groups, whose buttons run the widget's commands, then those of the
		/// analyse control.
		/// </summary>
		public List<Group> RibbonGroups
		{
			get
			{
				if (_ribbonGroups == null)
				{
					// Each group gets the widget's command bindings, so its buttons' commands are
					// resolved within the group itself. LabelTextGroup also gets this widget.
					_ribbonGroups = new List<Group> { new DataWidgetGroup(), new LabelOrientationGroup(), new LabelTextAlignmentGroup(), new LabelTextGroup(this) };
					foreach (Group group in _ribbonGroups)
					{
						CreateCommandBindings(group.CommandBindings);
					}
				}
				// Returns a new list on each read, so the cached groups are never extended.
				// Callers should read again after AlterView to get the new control's groups.
				List<Group> groups = new List<Group>(_ribbonGroups);
				if (_widgetManager.CurrentAnalyseControl != null)
				{
					// The current control's groups come after the widget's own. Before Show, or
					// with no control, only the widget's groups are returned.
					groups.AddRange(_widgetManager.CurrentAnalyseControl.RibbonGroups);
				}
				return groups;
			}
		}

		#endregion

		#region IZoomable, IModifyable Members

		public event EventHandler<Zoom> ZoomChanged;

		public event PropertyChangedEventHandler PropertyChanged;

		public void ResetModified()
		{
			// Raises PropertyChanged through the IsModified setter.
			IsModified = false;
		}

		internal void RaiseZoomChanged(Zoom zoom)
		{
			// Does nothing when no one has subscribed.
			if (ZoomChanged != null)
			{
				ZoomChanged(this, zoom);
			}
		}

		private void NotifyPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		#region IActivator, IPropertyView Members

		/// <summary>
		/// Registers the help topic of the current analyse control while the widget is enabled.
		/// </summary>
		public void Enable()
		{
			_isEnabled = true;
			// Registers again even if already enabled. RegisterHelp first drops the old id, so at
			// most one id is held at a time.
			RegisterHelp();
		}

		public void Disable()
		{
			_isEnabled = false;
			RegisterHelp();
		}

		private void RegisterHelp()
		{
			// Drops the old id first, so a control swap or Disable never leaves a stale topic
			// registered.
			if (_helpId != null)
			{
				HelpManager.Instance.Unregister(_helpId);
				_helpId = null;
			}
			// Registers only while enabled and while a control exists. SetAnalyseControl calls
			// this again so the topic follows each new control.
			if (_isEnabled && _widgetManager.CurrentAnalyseControl != null)
			{
				_helpId = _widgetManager.CurrentAnalyseControl.HelpId;
				HelpManager.Instance.Register(_helpId);
			}
		}

		public UserControl PropertyView
		{
			get
			{
				if (_propertyGrid == null)
				{
					// The grid is filled only after it is assigned, because UpdatePropertyView
					// returns early while the field is null.
					_propertyGrid = new DataWidgetPropertyGrid { InitOK = true };
					UpdatePropertyView();
				}
				return _propertyGrid;
			}
		}

		#endregion

		#region ISerializeable Members

		/// <summary>
		/// Writes the configuration and control type, the content size, the elements, the label
		/// options and the title pattern into the widget's Data node.
		/// </summary>
		public void Save(XmlNode data)
		{
			// Type names are written with ToString and read back by Load with Enum.TryParse. This
			// one is written but not read back.
			XmlHelper.AppendXmlAttribute(data, data, Const.XML_ATTR_WIDGET_CONFIGURATION_TYPE, _configurationType.ToString());
			XmlHelper.AppendXmlAttribute(data, data, Const.XML_ATTR_ANALYSE_CONTROL, _analyseControlType.ToString());
			// Invariant culture matches TryReadDouble in Load. Before layout the actual size is 0,
			// which Load ignores.
			XmlHelper.AppendXmlAttribute(data, data, Const.XML_ATTR_CONTENT_HEIGHT, ActualHeight.ToString(CultureInfo.InvariantCulture));
			XmlHelper.AppendXmlAttribute(data, data, Const.XML_ATTR_CONTENT_WIDTH, ActualWidth.ToString(CultureInfo.InvariantCulture));

			// Created in the Data node's document, as each element's GetXml also creates its node
			// there.
			XmlNode elementList = data.OwnerDocument.CreateElement(Const.XML_NODE_ELEMENTLIST);
			foreach (IElement element in _widgetManager.ElementDict.Values)
			{
				// Elements with no info are not saved, so they are gone after the next Load.
				if (element.ElementInfo != null)
				{
					elementList.AppendChild(element.ElementInfo.Basics.GetXml(data));
				}
			}
			data.AppendChild(elementList);

			// The brush is written as a string with the invariant culture, and LoadLabelOptions
			// parses it back the same way. A null result is written as an empty string, which Load
			// skips.
			string fontColor = new BrushConverter().ConvertToString(null, CultureInfo.InvariantCulture, LabelFontColor);
			// LabelSize is written under both the height and the width attribute. LoadLabelOptions
			// reads back only the height.
			data.AppendChild(XmlHelper.BuildElement(data, Const.XML_NODE_LABEL_OPTIONS, new List<KeyValuePair<string, string>>
			{
				new KeyValuePair<string, string>(Const.XML_ATTR_LABEL_ORIENTATION, LabelOrientation.ToString()),
				new KeyValuePair<string, string>(Const.XML_ATTR_TEXT_HORZ_ALIGNMENT, LabelTextHorizontalAlignment.ToString()),
				new KeyValuePair<string, string>(Const.XML_ATTR_TEXT_VERT_ALIGNMENT, LabelTextVerticalAlignment.ToString()),
				new KeyValuePair<string, string>(Const.XML_ATTR_TEXT_WRAPPING, LabelTextWrapping.ToString()),
				new KeyValuePair<string, string>(Const.XML_ATTR_TEXT_TRIMMING, LabelTextTrimming.ToString()),
				new KeyValuePair<string, string>(Const.XML_ATTR_TEXT_FONT_SIZE, LabelFontSize.ToString(CultureInfo.InvariantCulture)),
				new KeyValuePair<string, string>(Const.XML_ATTR_LABEL_HEIGHT, LabelSize.ToString(CultureInfo.InvariantCulture)),
				new KeyValuePair<string, string>(Const.XML_ATTR_LABEL_WIDTH, LabelSize.ToString(CultureInfo.InvariantCulture)),
				new KeyValuePair<string, string>(Const.XML_ATTR_LABEL_FONT_FAMILY, LabelFontFamily.Source ?? string.Empty),
				new KeyValuePair<string, string>(Const.XML_ATTR_LABEL_FONT_COLOR, fontColor ?? string.Empty)
			}));

			data.AppendChild(XmlHelper.BuildElement(data, Const.XML_NODE_ACTIVE_TRANSFORMATION_SET, new List<KeyValuePair<string, string>>
			{
				new KeyValuePair<string, string>(Const.XML_ATTR_ACTIVE_TITLE_PATTERN, _titleBuilder.ActiveTitlePattern)
			}));
		}

		/// <summary>
		/// Reads what Save wrote. A template load leaves the elements out.
		/// </summary>
		public void Load(XmlNode data, bool templateOnly)
		{
			AnalyseControlType analyseControlType;
			XmlAttribute attribute = data.Attributes[Const.XML_ATTR_ANALYSE_CONTROL];
			// A missing or unparsable name keeps the type from the constructor.
			if (attribute != null && Enum.TryParse(attribute.Value, out analyseControlType))
			{
				_analyseControlType = analyseControlType;
			}

			// The saved size is the widget's first size only: once laid out, it follows its window.
			double size;
			// A size of 0 or less, or one that does not parse, leaves the current size. For
			// example, a widget saved before layout wrote 0.
			if (TryReadDouble(data, Const.XML_ATTR_CONTENT_HEIGHT, out size) && size > 0)
			{
				Height = size;
			}
			if (TryReadDouble(data, Const.XML_ATTR_CONTENT_WIDTH, out size) && size > 0)
			{
				Width = size;
			}
			// Each Load adds this handler, and the handler removes itself after one run.
			Loaded += OnLoadedWithSavedSize;

			XmlNode labelOptions = data.SelectSingleNode(XmlHelper.BuildXmlPath(Const.XML_NODE_LABEL_OPTIONS));
			if (labelOptions != null)
			{
				LoadLabelOptions(labelOptions);
			}

			XmlNode transformationSet = data.SelectSingleNode(XmlHelper.BuildXmlPath(Const.XML_NODE_ACTIVE_TRANSFORMATION_SET));
			// The pattern is taken as written, with no check against the supported macros.
			if (transformationSet != null && transformationSet.Attributes[Const.XML_ATTR_ACTIVE_TITLE_PATTERN] != null)
			{
				_titleBuilder.ActiveTitlePattern = transformationSet.Attributes[Const.XML_ATTR_ACTIVE_TITLE_PATTERN].Value;
			}

			if (!templateOnly)
			{
				// Elements are added to any that are already present. Load clears nothing. Each
				// Element node becomes new basics via LoadFromXml.
				foreach (XmlNode elementNode in data.SelectNodes(XmlHelper.BuildXmlPath(Const.XML_NODE_ELEMENTLIST, Const.XML_NODE_ELEMENT)))
				{
					PollDefinitionElementBasics basics = new PollDefinitionElementBasics();
					basics.LoadFromXml(elementNode);
					_widgetManager.AddElement(basics);
				}
			}
			// Runs after the pattern and the elements are in place, so the title uses both.
			UpdateTitle();
			// Set on the field, so the loaded state counts as unmodified and no PropertyChanged is
			// raised.
			_isModified = false;
		}

		private void OnLoadedWithSavedSize(object sender, RoutedEventArgs e)
		{
			// Unhooked first, so this runs once for each Load.
			Loaded -= OnLoadedWithSavedSize;
			// Posted at Loaded priority so the first layout can use the saved size. NaN then
			// clears the fixed size, and the widget fills its container again.
			Dispatcher.BeginInvoke(DispatcherPriority.Loaded, (Action)(() =>
			{
				Height = double.NaN;
				Width = double.NaN;
			}));
		}

		private void LoadLabelOptions(XmlNode node)
		{
			LabelOrientation orientation;
			TextAlignment horizontal;
			VerticalAlignment vertical;
			TextWrapping wrapping;
			TextTrimming trimming;
			double value;
			// Each option is set on its own. An option that is missing or does not parse keeps its
			// current value, because TryParse returns false on null.
			if (Enum.TryParse(ReadAttribute(node, Const.XML_ATTR_LABEL_ORIENTATION), out orientation))
				LabelOrientation = orientation;
			if (Enum.TryParse(ReadAttribute(node, Const.XML_ATTR_TEXT_HORZ_ALIGNMENT), out horizontal))
				LabelTextHorizontalAlignment = horizontal;
			if (Enum.TryParse(ReadAttribute(node, Const.XML_ATTR_TEXT_VERT_ALIGNMENT), out vertical))
				LabelTextVerticalAlignment = vertical;
			if (Enum.TryParse(ReadAttribute(node, Const.XML_ATTR_TEXT_WRAPPING), out wrapping))
				LabelTextWrapping = wrapping;
			if (Enum.TryParse(ReadAttribute(node, Const.XML_ATTR_TEXT_TRIMMING), out trimming))
				LabelTextTrimming = trimming;
			if (TryReadDouble(node, Const.XML_ATTR_TEXT_FONT_SIZE, out value))
				LabelFontSize = value;
			// Only the height attribute sets LabelSize, and any parsed number is accepted. A value
			// over 100 shrinks the content to 0 in UpdateLabelLayout.
			if (TryReadDouble(node, Const.XML_ATTR_LABEL_HEIGHT, out value))
				LabelSize = value;
			string fontFamily = ReadAttribute(node, Const.XML_ATTR_LABEL_FONT_FAMILY);
			// An empty or missing family keeps the current font.
			if (!string.IsNullOrEmpty(fontFamily))
				LabelFontFamily = new FontFamily(fontFamily);
			string fontColor = ReadAttribute(node, Const.XML_ATTR_LABEL_FONT_COLOR);
			// The string is parsed with the invariant culture, as Save wrote it.
			if (!string.IsNullOrEmpty(fontColor))
				LabelFontColor = (Brush)new BrushConverter().ConvertFromInvariantString(fontColor);
		}

		private static string ReadAttribute(XmlNode node, string name)
		{
			XmlAttribute attribute = node.Attributes[name];
			// Returns null when the attribute is missing, and the TryParse callers treat that as a
			// failed parse.
			return attribute != null ? attribute.Value : null;
		}

		private static bool TryReadDouble(XmlNode node, string name, out double value)
		{
			// Float style and the invariant culture match how Save writes doubles. A missing
			// attribute gives false.
			return double.TryParse(ReadAttribute(node, name), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		}

		#endregion

		#region Analyse control

		internal IAnalyseControl CreateAnalyseControl(AnalyseMode analyseMode, AnalyseControlType analyseControlType)
		{
			// Eight types map to controls, and each control gets the shared manager. None, or any
			// other value, gives null.
			switch (analyseControlType)
			{
				case AnalyseControlType.LineChart:
					return new LineChart(analyseMode, _widgetManager);
				case AnalyseControlType.BarChart:
					return new BarChart(analyseMode, _widgetManager);
				case AnalyseControlType.LinearGaugeHorizontal:
					return new LinearGaugeHorizontal(analyseMode, _widgetManager);
				case AnalyseControlType.LinearGaugeVertical:
					return new LinearGaugeVertical(analyseMode, _widgetManager);
				case AnalyseControlType.Bullet:
					return new Bullet(analyseMode, _widgetManager);
				case AnalyseControlType.CircularGauge:
					return new CircularGauge(analyseMode, _widgetManager);
				case AnalyseControlType.DigitalGauge:
					return new DigitalGauge(analyseMode, _widgetManager);
				case AnalyseControlType.TextLabelBox:
					return new TextLabelBox(analyseMode, _widgetManager);
				default:
					return null;
			}
		}

		private void SetAnalyseControl(AnalyseControlType analyseControlType)
		{
			// Builds a Show-mode control; null is possible.
			IAnalyseControl control = CreateAnalyseControl(AnalyseMode.Show, analyseControlType);
			_analyseControlType = analyseControlType;
			// The manager gets the control before help, title and data are updated, so those steps
			// see the new control.
			_widgetManager.CurrentAnalyseControl = control;
			// A null control leaves the content empty, but its type is still stored.
			_content.Content = control != null ? control.GetAnalyseControl() : null;
			// Runs after the manager's control is replaced, so the help topic follows the new
			// control.
			RegisterHelp();
			UpdateTitle();
			// Requested after the control is set, so the values go to the new control.
			_widgetManager.RequestData();
			UpdatePropertyView();
		}

		/// <summary>
		/// Shows the elements in another control that can show all their types; without a type,
		/// the next of those after the current one is taken.
		/// </summary>
		public void AlterView(AnalyseControlType? analyseControlType)
		{
			// Only elements with info count. Their element types decide which controls can show
			// all of them.
			List<ElementType> elementTypes = _widgetManager.ElementDict.Values
				.Where(element => element.ElementInfo != null)
				.Select(element => element.ElementInfo.Basics.ElementType)
				.ToList();
			List<AnalyseControlType> alternatives = Const.GetAlternativeAnalyseControlTypes(elementTypes);
			// No alternatives means the view stays as it is.
			if (alternatives.Count == 0)
			{
				return;
			}

			AnalyseControlType newType;
			if (analyseControlType.HasValue)
			{
				// An explicit type that cannot show every element is ignored.
				if (!alternatives.Contains(analyseControlType.Value))
					return;
				newType = analyseControlType.Value;
			}
			else
			{
				// Cycles through the alternatives. For example, with [LineChart, BarChart] and
				// current BarChart (index 1), (1+1)%2 picks LineChart. When the current type is
				// not in the list, the index is -1 and the first alternative is taken.
				int index = alternatives.IndexOf(_analyseControlType);
				newType = alternatives[(index + 1) % alternatives.Count];
			}

			// The same type is rebuilt only when no control exists yet.
			if (newType == _analyseControlType && _widgetManager.CurrentAnalyseControl != null)
			{
				return;
			}
			SetAnalyseControl(newType);
			IsModified = true;
		}

		#endregion

		#region Commands

		/// <summary>
		/// Called once for the widget and once for each ribbon group. Each call adds its own set of
		/// bindings.
		/// </summary>
		private void CreateCommandBindings(CommandBindingCollection bindings)
		{
			AddBinding(bindings, DataWidgetCommands.LabelOrientationNone, p => LabelOrientation = LabelOrientation.None);
			AddBinding(bindings, DataWidgetCommands.LabelOrientationLeft, p => LabelOrientation = LabelOrientation.Left);
			AddBinding(bindings, DataWidgetCommands.LabelOrientationRight, p => LabelOrientation = LabelOrientation.Right);
			AddBinding(bindings, DataWidgetCommands.LabelOrientationTop, p => LabelOrientation = LabelOrientation.Top);
			AddBinding(bindings, DataWidgetCommands.LabelOrientationBottom, p => LabelOrientation = LabelOrientation.Bottom);
			AddBinding(bindings, DataWidgetCommands.LabelVerticalAlignmentTop, p => LabelTextVerticalAlignment = VerticalAlignment.Top);
			AddBinding(bindings, DataWidgetCommands.LabelVerticalAlignmentCenter, p => LabelTextVerticalAlignment = VerticalAlignment.Center);
			AddBinding(bindings, DataWidgetCommands.LabelVerticalAlignmentBottom, p => LabelTextVerticalAlignment = VerticalAlignment.Bottom);
			AddBinding(bindings, DataWidgetCommands.LabelHorizontalAlignmentLeft, p => LabelTextHorizontalAlignment = TextAlignment.Left);
			AddBinding(bindings, DataWidgetCommands.LabelHorizontalAlignmentCenter, p => LabelTextHorizontalAlignment = TextAlignment.Center);
			AddBinding(bindings, DataWidgetCommands.LabelHorizontalAlignmentRight, p => LabelTextHorizontalAlignment = TextAlignment.Right);
			AddBinding(bindings, DataWidgetCommands.LabelFontFamily, p =>
			{
				// Takes a FontFamily or a family name. Any other parameter changes nothing.
				FontFamily fontFamily = p as FontFamily ?? (p is string ? new FontFamily((string)p) : null);
				if (fontFamily != null)
					LabelFontFamily = fontFamily;
			});
			AddBinding(bindings, DataWidgetCommands.LabelFontSize, p =>
			{
				double fontSize;
				// Parsed with the current culture and accepted only when above 0. For example,
				// "12" gives 12, and "0" is ignored.
				if (p != null && double.TryParse(p.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out fontSize) && fontSize > 0)
					LabelFontSize = fontSize;
			});
			// Uses its own handlers, because it can only run while the control has a current
			// element.
			bindings.Add(new CommandBinding(DataWidgetCommands.RemoveElement, OnRemoveElementExecuted, OnRemoveElementCanExecute));
			// A boxed AnalyseControlType asks for that control. Any other parameter, including
			// null, gives null, which moves to the next alternative.
			AddBinding(bindings, DataWidgetCommands.AlterView, p => AlterView(p is AnalyseControlType ? (AnalyseControlType?)p : null));
		}

		/// <summary>
		/// The widget's commands change it only in design mode, and each change marks it modified.
		/// </summary>
		private void AddBinding(CommandBindingCollection bindings, ICommand command, Action<object> execute)
		{
			bindings.Add(new CommandBinding(command,
				(sender, e) =>
				{
					// IsModified is set after execute returns, even when the handler rejected its
					// parameter.
					execute(e.Parameter);
					IsModified = true;
					// Marked handled so the routed command does not reach bindings further up.
					e.Handled = true;
				},
				(sender, e) =>
				{
					// Outside Design mode each of these commands is disabled.
					e.CanExecute = InteractionMode == InteractionMode.Design;
					e.Handled = true;
				}));
		}

		private void OnRemoveElementCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			IAnalyseControl control = _widgetManager.CurrentAnalyseControl;
			// Needs Design mode and an element currently selected in the control.
			e.CanExecute = InteractionMode == InteractionMode.Design && control != null && control.CurrentElement != null;
			e.Handled = true;
		}

		private void OnRemoveElementExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Reads the control without a null check. The can-execute handler only enables the
			// command when a control and a current element exist.
			IElement element = _widgetManager.CurrentAnalyseControl.CurrentElement;
			// An element without info has no basics to hand to the manager, so nothing is removed.
			if (element != null && element.ElementInfo != null)
			{
				_widgetManager.RemoveElement(element.ElementInfo.Basics);
				IsModified = true;
			}
			e.Handled = true;
		}

		#endregion

		#region Drag and drop

		protected override void OnDragOver(DragEventArgs e)
		{
			base.OnDragOver(e);
			// Offers Copy only for a dragged PollDefinition in Design mode. Otherwise the effects
			// set by the base class stay.
			if (InteractionMode == InteractionMode.Design && e.Data.GetDataPresent(typeof(PollDefinition)))
			{
				e.Effects = DragDropEffects.Copy;
				e.Handled = true;
			}
		}

		/// <summary>
		/// A poll definition dropped on the widget in design mode becomes one of its elements.
		/// </summary>
		protected override void OnDrop(DragEventArgs e)
		{
			base.OnDrop(e);
			if (InteractionMode == InteractionMode.Design && e.Data.GetDataPresent(typeof(PollDefinition)))
			{
				// Adds the element only when the data really is a PollDefinition.
				PollDefinition pollDefinition = e.Data.GetData(typeof(PollDefinition)) as PollDefinition;
				if (pollDefinition != null)
				{
					AddElement(pollDefinition);
					e.Handled = true;
				}
			}
		}

		#endregion

		#region Updates from the manager

		internal void OnElementsChanged()
		{
			// The title runs first, then the data refresh that updates spinner, messages and grid.
			UpdateTitle();
			OnDataChanged();
		}

		/// <summary>
		/// Shows the spinner while values are asked for and the first message of the elements.
		/// </summary>
		internal void OnDataChanged()
		{
			// The spinner is shown while the manager has a request pending.
			_busyImage.Visibility = _widgetManager.IsRequestPending ? Visibility.Visible : Visibility.Collapsed;
			// Collects the messages of every element in dictionary order.
			List<WidgetMessage> messages = _widgetManager.ElementDict.Values.SelectMany(element => element.WidgetMessages).ToList();
			// The message with the highest MessageType wins. Among equal ones the first in
			// dictionary order is kept, because the ordering is stable.
			WidgetMessage message = messages.OrderByDescending(m => m.MessageType).FirstOrDefault();
			_messagePanel.DataContext = message;
			// With no messages the panel collapses.
			_messagePanel.Visibility = message != null ? Visibility.Visible : Visibility.Collapsed;
			UpdatePropertyView();
		}

		/// <summary>
		/// The element's name under the active pattern; with several elements the first name
		/// followed by an ellipsis; without elements the request for a title of one's own.
		/// </summary>
		private void UpdateTitle()
		{
			// Elements without info are left out of the title.
			List<IElement> elements = _widgetManager.ElementDict.Values.Where(element => element.ElementInfo != null).ToList();
			if (elements.Count == 0)
			{
				Title = Const.EmptyTitleText;
				return;
			}
			string title = elements[0].ElementInfo.Basics.BuildElementName(_titleBuilder.ActiveTitlePattern);
			if (elements.Count > 1)
			{
				// For example, two elements give the first element's name, then the separator,
				// then the ellipsis.
				title += Const.TitleSeparator + Const.TitleEllipsis;
			}
			Title = title;
		}

		private void UpdatePropertyView()
		{
			// Does nothing until PropertyView has been read.
			if (_propertyGrid == null)
			{
				return;
			}
			_propertyGrid.SetGeneralProps(Title, _analyseControlType);
			_propertyGrid.SetSizeProps(ActualHeight, ActualWidth);
			_propertyGrid.SetTimeRangeProps(Timerange);
			_propertyGrid.SetLabelProps(this);
			_propertyGrid.SetElementProps(_widgetManager);
		}

		#endregion

		#region Label

		private void ApplyLabelOptions(ILabelOptions options)
		{
			// Goes through the dependency properties, so their change callbacks run.
			LabelOrientation = options.LabelOrientation;
			LabelTextVerticalAlignment = options.LabelTextVerticalAlignment;
			LabelTextHorizontalAlignment = options.LabelTextHorizontalAlignment;
			LabelTextWrapping = options.LabelTextWrapping;
			LabelTextTrimming = options.LabelTextTrimming;
			LabelFontSize = options.LabelFontSize;
			LabelSizePercent = options.LabelSizePercent;
			LabelFontFamily = options.LabelFontFamily;
			LabelFontColor = options.LabelFontColor;
		}

		/// <summary>
		/// Puts the label on the side its orientation names and gives it its share of the widget.
		/// </summary>
		private void UpdateLabelLayout()
		{
			GridLength zero = new GridLength(0);
			// The label gets LabelSize and the content gets the rest. For example, LabelSize 10
			// gives 10 and 90. Math.Max keeps the content at 0 when LabelSize is above 100.
			GridLength label = (GridLength)_labelSizeConverter.Convert(LabelSize, typeof(GridLength), null, CultureInfo.CurrentCulture);
			GridLength content = (GridLength)_labelSizeConverter.Convert(Math.Max(0, 100 - LabelSize), typeof(GridLength), null, CultureInfo.CurrentCulture);
			LabelOrientation orientation = LabelOrientation;

			// Only the row or column on the label's side gets its size. The other three edges
			// collapse to 0.
			_topRow.Height = orientation == LabelOrientation.Top ? label : zero;
			_bottomRow.Height = orientation == LabelOrientation.Bottom ? label : zero;
			_leftColumn.Width = orientation == LabelOrientation.Left ? label : zero;
			_rightColumn.Width = orientation == LabelOrientation.Right ? label : zero;
			// The center row and column take the content share only along the label's axis, and
			// fill the space otherwise. With None, both take the whole space.
			_centerRow.Height = orientation == LabelOrientation.Top || orientation == LabelOrientation.Bottom ? content : new GridLength(1, GridUnitType.Star);
			_centerColumn.Width = orientation == LabelOrientation.Left || orientation == LabelOrientation.Right ? content : new GridLength(1, GridUnitType.Star);

			// Places the label in row 0 for Top, row 2 for Bottom, column 0 for Left and column 2
			// for Right, and otherwise in the middle cell.
			Grid.SetRow(_label, orientation == LabelOrientation.Top ? 0 : orientation == LabelOrientation.Bottom ? 2 : 1);
			Grid.SetColumn(_label, orientation == LabelOrientation.Left ? 0 : orientation == LabelOrientation.Right ? 2 : 1);
			// None hides the label, and the center cell takes the whole widget.
			LabelVisibility = orientation == LabelOrientation.None ? Visibility.Collapsed : Visibility.Visible;
		}

		private static void OnLabelLayoutChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			WidgetConfiguration widget = (WidgetConfiguration)d;
			// Both the orientation and LabelSize change the grid, so both rerun the layout before
			// the grid refresh.
			widget.UpdateLabelLayout();
			widget.UpdatePropertyView();
		}

		private static void OnLabelOptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((WidgetConfiguration)d).UpdatePropertyView();
		}

		private static void OnInteractionModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			WidgetConfiguration widget = (WidgetConfiguration)d;
			// Only Design mode enables the context menu and dropping.
			bool design = (InteractionMode)e.NewValue == InteractionMode.Design;
			widget.IsContextMenuEnabled = design;
			widget.AllowDrop = design;
			// The bound commands' can-execute depends on the mode, so the buttons re-evaluate it
			// now.
			CommandManager.InvalidateRequerySuggested();
		}

		private static void OnTimerangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			WidgetConfiguration widget = (WidgetConfiguration)d;
			// The manager is checked because the callback can fire before the manager exists.
			// Before Show no request is made here.
			if (widget._widgetManager != null && widget._isShown)
			{
				widget._widgetManager.RequestData();
			}
			widget.UpdatePropertyView();
		}

		#endregion
	}
}
