using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Constants;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Utilities;
using Zalvarex.ControlCenter.SharedData;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy
{
	/// <summary>
	/// Identity of a poll-definition element: the ids it was first added with and the names that
	/// find it again in the service tree. The names fill the title macros, and the whole set is
	/// saved as one Element node.
	/// </summary>
	public class PollDefinitionElementBasics : IElementBasics
	{
		/// <summary>
		/// All supported macros joined with the title separator.
		/// </summary>
		public static string DefaultElementNamePattern
		{
			get { return TitleBuilder.BuildDefaultPattern(Const.SupportedTitleMacros); }
		}

		public PollDefinitionElementBasics()
		{
			CounterName = string.Empty;
			CounterType = string.Empty;
			SubTypeName = string.Empty;
			PollDefinitionTitle = string.Empty;
			NodeName = string.Empty;
			NodeTitle = string.Empty;
		}

		public int InitialPollDefinitionId { get; set; }
		public int InitialCounterId { get; set; }
		public int InitialNodeId { get; set; }
		public string CounterName { get; set; }
		public string CounterType { get; set; }
		public string SubTypeName { get; set; }
		public string PollDefinitionTitle { get; set; }
		public string NodeName { get; set; }
		public string NodeTitle { get; set; }

		/// <summary>
		/// A new key on every read, so changing it leaves the initial ids untouched.
		/// </summary>
		public CounterKey InitialCounterKey
		{
			get { return new CounterKey { PollDefinitionId = InitialPollDefinitionId, CounterId = InitialCounterId }; }
		}

		public ElementType ElementType
		{
			get { return ElementType.PollDefinition; }
		}

		/// <summary>
		/// Replaces $NodeTitle$ by the node title, $ElementName$ by the poll definition title and
		/// $Property$ by the counter name.
		/// </summary>
		public string BuildElementName(string pattern)
		{
			string name = pattern ?? string.Empty;
			foreach (KeyValuePair<string, string> component in GetTitleComponents(Const.SupportedTitleMacros))
			{
				name = name.Replace(component.Key, component.Value);
			}
			return name;
		}

		/// <summary>
		/// The value of each macro in the given order; macros this element does not know are left
		/// out.
		/// </summary>
		public List<KeyValuePair<string, string>> GetTitleComponents(List<string> order)
		{
			List<KeyValuePair<string, string>> components = new List<KeyValuePair<string, string>>();
			foreach (string macro in order)
			{
				switch (macro)
				{
					case Const.TITLE_MACRO_NODE_TITLE:
						components.Add(new KeyValuePair<string, string>(macro, NodeTitle));
						break;
					case Const.TITLE_MACRO_ELEMENT_NAME:
						components.Add(new KeyValuePair<string, string>(macro, PollDefinitionTitle));
						break;
					case Const.TITLE_MACRO_PROPERTY:
						components.Add(new KeyValuePair<string, string>(macro, CounterName));
						break;
				}
			}
			return components;
		}

		/// <summary>
		/// Builds the Element node in data's document; the caller appends it.
		/// </summary>
		public XmlNode GetXml(XmlNode data)
		{
			List<KeyValuePair<string, string>> attributes = new List<KeyValuePair<string, string>>
			{
				new KeyValuePair<string, string>(Const.XML_ATTR_ELEMENT_TYPE, ElementType.ToString()),
				new KeyValuePair<string, string>(Const.XML_ATTR_ELEMENT_POLLDEFINITION_ID, InitialPollDefinitionId.ToString(CultureInfo.InvariantCulture)),
				new KeyValuePair<string, string>(Const.XML_ATTR_ELEMENT_COUNTER_ID, InitialCounterId.ToString(CultureInfo.InvariantCulture)),
				new KeyValuePair<string, string>(Const.XML_ATTR_ELEMENT_COUNTER_NAME, CounterName),
				new KeyValuePair<string, string>(Const.XML_ATTR_ELEMENT_COUNTER_TYPE, CounterType),
				new KeyValuePair<string, string>(Const.XML_ATTR_ELEMENT_SUBTYPE_NAME, SubTypeName),
				new KeyValuePair<string, string>(Const.XML_ATTR_ELEMENT_POLLDEFINITION_TITLE, PollDefinitionTitle),
				new KeyValuePair<string, string>(Const.XML_ATTR_ELEMENT_NODE_ID, InitialNodeId.ToString(CultureInfo.InvariantCulture)),
				new KeyValuePair<string, string>(Const.XML_ATTR_ELEMENT_NODE_NAME, NodeName),
				new KeyValuePair<string, string>(Const.XML_ATTR_ELEMENT_NODE_TITLE, NodeTitle)
			};
			return XmlHelper.BuildElement(data, Const.XML_NODE_ELEMENT, attributes);
		}

		/// <summary>
		/// Reads an Element node written by GetXml; a missing attribute keeps its current value.
		/// </summary>
		public void LoadFromXml(XmlNode data)
		{
			InitialPollDefinitionId = ReadInt(data, Const.XML_ATTR_ELEMENT_POLLDEFINITION_ID, InitialPollDefinitionId);
			InitialCounterId = ReadInt(data, Const.XML_ATTR_ELEMENT_COUNTER_ID, InitialCounterId);
			InitialNodeId = ReadInt(data, Const.XML_ATTR_ELEMENT_NODE_ID, InitialNodeId);
			CounterName = ReadString(data, Const.XML_ATTR_ELEMENT_COUNTER_NAME, CounterName);
			CounterType = ReadString(data, Const.XML_ATTR_ELEMENT_COUNTER_TYPE, CounterType);
			SubTypeName = ReadString(data, Const.XML_ATTR_ELEMENT_SUBTYPE_NAME, SubTypeName);
			PollDefinitionTitle = ReadString(data, Const.XML_ATTR_ELEMENT_POLLDEFINITION_TITLE, PollDefinitionTitle);
			NodeName = ReadString(data, Const.XML_ATTR_ELEMENT_NODE_NAME, NodeName);
			NodeTitle = ReadString(data, Const.XML_ATTR_ELEMENT_NODE_TITLE, NodeTitle);
		}

		public string BuildBasicsKey()
		{
			return Utils.BuildCounterKey(this);
		}

		private static string ReadString(XmlNode data, string attribute, string current)
		{
			XmlAttribute node = data.Attributes[attribute];
			return node != null ? node.Value : current;
		}

		private static int ReadInt(XmlNode data, string attribute, int current)
		{
			XmlAttribute node = data.Attributes[attribute];
			int value;
			if (node != null && int.TryParse(node.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
			{
				return value;
			}
			return current;
		}
	}
}
