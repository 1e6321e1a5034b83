/*
 * Holds the string keys the data widget uses for actions, help ids, titles, XML attributes,
 * dependency properties and commands. It also builds the tables that link element types, data
 * types and analyse controls, once, when the type is loaded. The static constructor fills the
 * element-to-data-type and data-type-to-control maps from switch statements, then inverts each
 * into its reverse map, so the reverse maps have keys only for values that appear in some forward
 * list. GetMatchingDataType and GetAlternativeAnalyseControlTypes answer queries through the
 * private GetMatchingDataTypes, which intersects an element type's data types with a control's
 * data types.
 */
using System;
using System.Collections.Generic;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types;
using Zalvarex.ControlCenter.Services.Logger;


namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.Constants
{
	/// <summary>
	/// Class to hold other constants
	/// </summary>
	internal class Const
	{
		// The action ids used when calling GenericActionExecutor
		public const string ACTION_TEXT_QUERY_ELEMENT_INFO = "Query Element Info";
		public const string ACTION_TEXT_LOOKUP_ELEMENT = "Lookup Element in Service Tree";
		public const string ACTION_TEXT_REQUEST_DATA = "Request Data";
		public const string ACTION_TEXT_ACCESS_STATVAL_SERVICE = "Access StatisticalValues Service";

		// HelpIDs for all analyse controls
		public const string HELP_ID_ANALYSECONTROL_NONE				= "";
		public const string HELP_ID_ANALYSECONTROL_LINE_CHART		= "WI10";
		public const string HELP_ID_ANALYSECONTROL_BAR_CHART		= "WI11";
		public const string HELP_ID_ANALYSECONTROL_LINEAR_GAUGE_HORZ = "WI1000";
		public const string HELP_ID_ANALYSECONTROL_LINEAR_GAUGE_VERT = "WI1000";
		public const string HELP_ID_ANALYSECONTROL_CIRCULAR_GAUGE	= "WI1002";
		public const string HELP_ID_ANALYSECONTROL_DIGITAL_GAUGE	= "WI0003";
		public const string HELP_ID_ANALYSECONTROL_BULLET			= "WI0004";

		public const string TitleSeparator = " - ";
		public const string TitleEllipsis = "...";
		public const string EmptyTitleText = "Please specify your own title here!";

		// macro displaying handling
		public const string MACRO_START_STRING = "$";
		/// <summary>
		/// Start and end markers are the same character, so a macro is a name wrapped in that
		/// marker on both sides, as the TITLE_MACRO_ values show.
		/// </summary>
		public const string MACRO_END_STRING = "$";
		public const string TITLE_MACRO_NODE_TITLE = "$NodeTitle$";
		public const string TITLE_MACRO_ELEMENT_NAME = "$ElementName$";
		public const string TITLE_MACRO_PROPERTY = "$Property$";
		
		/// <summary>
		/// A static mutable list built from the three macro constants, so a change made through it
		/// is seen by every caller.
		/// </summary>
		public static List<string> SupportedTitleMacros = new List<string>() { TITLE_MACRO_NODE_TITLE, TITLE_MACRO_ELEMENT_NAME, TITLE_MACRO_PROPERTY };


		// XML depending const
		public const string XML_ATTR_WIDGET_CONFIGURATION_TYPE = "WIDGET_CONFIGURATION_TYPE";

		public const string XML_NODE_ELEMENTLIST = "ElementList";

		public const string XML_NODE_ELEMENT = "Element";
		public const string XML_ATTR_ELEMENT_TYPE = "ElementType";
		public const string XML_ATTR_ELEMENT_POLLDEFINITION_ID = "PollDefinitionId";
		public const string XML_ATTR_ELEMENT_COUNTER_ID = "CounterId";
		public const string XML_ATTR_ELEMENT_COUNTER_NAME = "CounterName";
		public const string XML_ATTR_ELEMENT_COUNTER_TYPE = "CounterType";
		public const string XML_ATTR_ELEMENT_SUBTYPE_NAME = "SubTypeName";
		public const string XML_ATTR_ELEMENT_POLLDEFINITION_TITLE = "PollDefinitionTitle";
		public const string XML_ATTR_ELEMENT_NODE_ID = "NodeId";
		public const string XML_ATTR_ELEMENT_NODE_NAME = "NodeName";
		public const string XML_ATTR_ELEMENT_NODE_TITLE = "NodeTitle";

		public const string XML_NODE_LABEL_OPTIONS = "LabelOptions";
		public const string XML_ATTR_LABEL_ORIENTATION = "LabelOrientation";
		public const string XML_ATTR_TEXT_HORZ_ALIGNMENT = "TextHorizontalAlignment";
		public const string XML_ATTR_TEXT_VERT_ALIGNMENT = "TextVerticalAlignment";
		public const string XML_ATTR_TEXT_WRAPPING = "TextWrapping";
		public const string XML_ATTR_TEXT_TRIMMING = "TextTrimming";
		public const string XML_ATTR_TEXT_FONT_SIZE = "TextFontSize";
		public const string XML_ATTR_LABEL_HEIGHT = "LabelHeight";
		public const string XML_ATTR_LABEL_WIDTH = "LabelWidth";
		public const string XML_ATTR_LABEL_FONT_FAMILY = "LabelFontFamily";
		public const string XML_ATTR_LABEL_FONT_COLOR = "LabelFontColor";

		public const string XML_ATTR_CONTENT_HEIGHT = "ContentHeight";
		public const string XML_ATTR_CONTENT_WIDTH = "ContentWidth";

		public const string XML_NODE_ACTIVE_TRANSFORMATION_SET = "ActiveTransformationSet";
		public const string XML_ATTR_ACTIVE_TITLE_PATTERN = "ActiveTitlePattern";
		
		public const string XML_ATTR_ANALYSE_CONTROL = "AnalyseControl";


		// DependencyProperties

		public const string DEP_PROPERTY_INTERACTION_MODE = "InteractionMode";
		public const string DEP_PROPERTY_TIMERANGE = "Timerange";
		public const string DEP_PROPERTY_TIMESLIDER = "Timeslider";
		public const string DEP_PROPERTY_TITLE = "Title";
		public const string DEP_PROPERTY_LABEL_VISIBILITY = "LabelVisibility";
		public const string DEP_PROPERTY_VIEW_MODE = "ViewMode";
		public const string DEP_PROPERTY_LABEL_ORIENTATION = "LabelOrientation";
		public const string DEP_PROPERTY_LABEL_TEXT_VERT_ALIGNMENT = "LabelTextVerticalAlignment";
		public const string DEP_PROPERTY_LABEL_TEXT_HORZ_ALIGNMENT = "LabelTextHorizontalAlignment";
		public const string DEP_PROPERTY_LABEL_TEXT_WRAPPING = "LabelTextWrapping";
		public const string DEP_PROPERTY_LABEL_TEXT_TRIMMING = "LabelTextTrimming";
		public const string DEP_PROPERTY_LABEL_SIZE = "LabelSize";
		public const string DEP_PROPERTY_LABEL_FONT_SIZE = "LabelFontSize";
		public const string DEP_PROPERTY_LABEL_FONT_FAMILY = "LabelFontFamily";
		public const string DEP_PROPERTY_LABEL_COLOR = "LabelFontColor";
		public const string DEP_PROPERTY_IS_CONTEXT_MENU_ENABLED = "IsContextMenuEnabled";

		// Commands
		public const string COMMAND_LABEL_ORIENTATION_NONE = "LabelOrientationNone";
		public const string COMMAND_LABEL_ORIENTATION_LEFT = "LabelOrientationLeft";
		public const string COMMAND_LABEL_ORIENTATION_RIGHT = "LabelOrientationRight";
		public const string COMMAND_LABEL_ORIENTATION_TOP = "LabelOrientationTop";
		public const string COMMAND_LABEL_ORIENTATION_BOTTOM = "LabelOrientationBottom";
		public const string COMMAND_LABEL_VERT_ALIGNMENT_TOP = "LabelVerticalAlignmentTop";
		public const string COMMAND_LABEL_VERT_ALIGNMENT_CENTER = "LabelVerticalAlignmentCenter";
		public const string COMMAND_LABEL_VERT_ALIGNMENT_BOTTOM = "LabelVerticalAlignmentBottom";
		public const string COMMAND_LABEL_HORZ_ALIGNMENT_LEFT = "LabelHorizontalAlignmentLeft";
		public const string COMMAND_LABEL_HORZ_ALIGNMENT_CENTER = "LabelHorizontalAlignmentCenter";
		public const string COMMAND_LABEL_HORZ_ALIGNMENT_RIGHT = "LabelHorizontalAlignmentRight";
		public const string COMMAND_LABEL_FONT_FAMILY = "LabelFontFamily";
		public const string COMMAND_LABEL_FONT_SIZE = "LabelFontSize";

		public const string COMMAND_REMOVE_ELEMENT = "RemoveElement";
		public const string COMMAND_ALTER_VIEW = "AlterView";


		/// <summary>
		/// Element Type to DataType Mapping
		/// </summary>
		public static Dictionary<ElementType, List<DataType>> ElementTypeToDataTypeMapping = new Dictionary<ElementType, List<DataType>>();

		/// <summary>
		/// Filled by inverting ElementTypeToDataTypeMapping in the static constructor. A data type
		/// that no element type reaches has no key here, so look-ups need a ContainsKey check
		/// first.
		/// </summary>
		public static Dictionary<DataType, List<ElementType>> DataTypeToElementTypeMapping = new Dictionary<DataType, List<ElementType>>();

		public static Dictionary<DataType, List<AnalyseControlType>> DataTypeToControlMapping = new Dictionary<DataType, List<AnalyseControlType>>();

		/// <summary>
		/// Filled by inverting DataTypeToControlMapping. With the current switch, LineChart, Bullet
		/// and the gauges map to StatisticalValueCollection and BarChart maps to
		/// StatisticalValueGroupedCollection, while TextLabelBox and None get no key.
		/// </summary>
		public static Dictionary<AnalyseControlType, List<DataType>> ControlToDataTypeMapping = new Dictionary<AnalyseControlType, List<DataType>>();
		
		public const string COUNTER_TYPE_TIME = "Time";
		public const string COUNTER_TYPE_CAPACITY = "/CAPACITY/";
		public const string COUNTER_TYPE_PERCENT = "%";

		public const string COUNTER_UNIT_PERCENT = "%";
		public const string COUNTER_UNIT_MS = "ms";
		public const string COUNTER_UNIT_BYTE = "B";
		public const string COUNTER_UNIT_KILOBYTE = "KB";
		public const string COUNTER_UNIT_MEGABYTE = "MB";
		public const string COUNTER_UNIT_GIGABYTE = "GB";
		public const string COUNTER_UNIT_TERABYTE = "TB";

		public const string COUNTER_NAME_RESPONSE_TIME = "Response Time";


		/// <summary>
		/// Field initializers run before this body, so the four dictionaries exist empty when it
		/// starts. Each forward map must be complete before the loop that inverts it runs.
		/// </summary>
		static Const()
		{
			foreach (ElementType elementType in Enum.GetValues(typeof(ElementType)))
			{
				List<DataType> dataTypeList = new List<DataType>();
				// Only PollDefinition yields data types. None and any element type without a case
				// still get a key with an empty list, so every ElementType value is a key
				// afterwards.
				switch (elementType)
				{
					case ElementType.None:
						break;
					case ElementType.PollDefinition:
						dataTypeList.Add(DataType.StatisticalValue);
						dataTypeList.Add(DataType.StatisticalValueCollection);
						dataTypeList.Add(DataType.StatisticalValueGrouped);
						dataTypeList.Add(DataType.StatisticalValueGroupedCollection);
						break;
				}
				ElementTypeToDataTypeMapping[elementType] = dataTypeList;
			}

			// Inverts the map by adding each element type to the list of every data type it
			// supports, creating that list the first time the data type is seen. For example,
			// PollDefinition produces four reverse entries, each holding only PollDefinition.
			foreach (ElementType elementType in ElementTypeToDataTypeMapping.Keys)
			{
				List<DataType> dataTypes = ElementTypeToDataTypeMapping[elementType];
				foreach (DataType dataType in dataTypes)
				{
					if (DataTypeToElementTypeMapping.ContainsKey(dataType))
					{
						DataTypeToElementTypeMapping[dataType].Add(elementType);
					}
					else
					{
						DataTypeToElementTypeMapping[dataType] = new List<ElementType>() { elementType };
					}
				}
			} 
 
			// Builds the data-type-to-control map. Data types with no case, or with an empty case,
			// get an empty list, so every DataType value becomes a key here.
			foreach (DataType dataType in Enum.GetValues(typeof(DataType)))
			{
				List<AnalyseControlType> analyseControlList = new List<AnalyseControlType>();
				switch (dataType)
				{
					// setting other values to empty list because that works for me right now...
					case DataType.None:
					case DataType.StatisticalValue:
					case DataType.StatisticalValueGrouped:
					case DataType.StatisticalValueCollectionUngrouped:
						break;
					case DataType.StatisticalValueCollection:
						analyseControlList.Add(AnalyseControlType.LineChart);
						analyseControlList.Add(AnalyseControlType.Bullet);
						analyseControlList.Add(AnalyseControlType.LinearGaugeHorizontal);
						analyseControlList.Add(AnalyseControlType.LinearGaugeVertical);
						analyseControlList.Add(AnalyseControlType.CircularGauge);
						analyseControlList.Add(AnalyseControlType.DigitalGauge);
						break;
					case DataType.StatisticalValueGroupedCollection:
						analyseControlList.Add(AnalyseControlType.BarChart);
						break;
				}
				DataTypeToControlMapping[dataType] = analyseControlList;
			}

			// Same inversion as for element types: a control appearing under two data types would
			// collect both in ControlToDataTypeMapping, in enum order of the data types.
			foreach (DataType dataType in DataTypeToControlMapping.Keys)
			{
				List<AnalyseControlType> analyseControlTypes = DataTypeToControlMapping[dataType];
				foreach (AnalyseControlType analyseControlType in analyseControlTypes)
				{
					if (ControlToDataTypeMapping.ContainsKey(analyseControlType))
					{
						ControlToDataTypeMapping[analyseControlType].Add(dataType);
					}
					else
					{
						ControlToDataTypeMapping[analyseControlType] = new List<DataType>() { dataType };
					}
				}
			}
		}


		/// <summary>
		/// Keeps those of the element type's data types that the control also supports, in the
		/// element's order. It returns an empty list when either side has no key. For example,
		/// PollDefinition with LineChart checks StatisticalValue, StatisticalValueCollection,
		/// StatisticalValueGrouped and StatisticalValueGroupedCollection against LineChart's single
		/// StatisticalValueCollection and returns that one.
		/// </summary>
		private static List<DataType> GetMatchingDataTypes(ElementType elementType, AnalyseControlType analyseControlType)
		{
			List<DataType> result = new List<DataType>();

			if (!ElementTypeToDataTypeMapping.ContainsKey(elementType))
			{
				return result;
			}

			// Controls listed under no data type, such as TextLabelBox or None, have no key and
			// end here with an empty result.
			if (!ControlToDataTypeMapping.ContainsKey(analyseControlType))
			{
				return result;
			}

			List<DataType> elementDataTypes = ElementTypeToDataTypeMapping[elementType];
			List<DataType> analyseControlDataTypes = ControlToDataTypeMapping[analyseControlType];
			foreach (DataType dataType in elementDataTypes)
			{
				if (analyseControlDataTypes.Contains(dataType))
				{
					result.Add(dataType);
				}
			}

			// Writes a medium-priority information entry whenever the match count is not exactly
			// one, zero included. The list is returned unchanged either way.
			if (result.Count != 1)
			{
				Logger.Instance.Information(Priority.Medium, "Please check: Some map allows an analyse control to show multiple data type of the same element");
			}

			return result;
		}


		/// <summary>
		/// Takes the first match, or DataType.None when nothing matches. For example,
		/// PollDefinition with BarChart returns StatisticalValueGroupedCollection, and
		/// PollDefinition with TextLabelBox returns None.
		/// </summary>
		public static DataType GetMatchingDataType(ElementType elementType, AnalyseControlType analyseControlType)
		{
			List<DataType> dataTypes = GetMatchingDataTypes(elementType, analyseControlType);
			if (dataTypes.Count > 0)
			{
				return dataTypes[0];
			}
			return DataType.None;
		}

		
		/// <summary>
		/// Returns, in enum order, each analyse control other than TextLabelBox and None that can
		/// show one data type shared by all the given element types. An empty element list yields
		/// an empty result, because no hit is ever counted.
		/// </summary>
		public static List<AnalyseControlType> GetAlternativeAnalyseControlTypes(List<ElementType> elementTypes)
		{
			List<AnalyseControlType> AlternativeAnalyseControlTypes = new List<AnalyseControlType>();
			foreach (AnalyseControlType analyseControlType in Enum.GetValues(typeof(AnalyseControlType)))
			{
				if (analyseControlType != AnalyseControlType.TextLabelBox && analyseControlType != AnalyseControlType.None)
				{
					// The dicontarty is used to count the number of hits of a given AnalyseControlType, the AnalyseControlType 
					// has to apply to all the elements in the elementtype list!
					Dictionary<DataType, int> DataTypeHitRate = new Dictionary<DataType, int>();
					// Counts, per data type, how many entries of elementTypes match this control.
					// Duplicate entries are counted separately, so a data type only reaches
					// elementTypes.Count if every entry, duplicates included, matches it.
					foreach (ElementType elementType in elementTypes)
					{
						List<DataType> dataTypes = Const.GetMatchingDataTypes(elementType, analyseControlType);
						foreach (DataType dataType in dataTypes)
						{
							if (DataTypeHitRate.ContainsKey(dataType))
							{
								DataTypeHitRate[dataType] += 1;
							}
							else
							{
								DataTypeHitRate[dataType] = 1;
							}
						}
					}
					foreach (DataType dataType in DataTypeHitRate.Keys)
					{
						// For example, [PollDefinition, PollDefinition] with LineChart gives
						// StatisticalValueCollection two hits, equal to the count of 2, so
						// LineChart is added. Adding None to that list leaves every count at 2 of
						// 3, because None has no data types, so no control qualifies.
						if (DataTypeHitRate[dataType] == elementTypes.Count)
						{
							AlternativeAnalyseControlTypes.Add(analyseControlType);
							// Stopping at the first qualifying data type adds each control at most
							// once.
							break;
						}
					}
				}
			}

			return AlternativeAnalyseControlTypes;
		}

	}
}
