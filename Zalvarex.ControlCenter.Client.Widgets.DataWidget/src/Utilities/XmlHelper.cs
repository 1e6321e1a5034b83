/*
 * Creates XML elements and attributes through the owner document of a given node, and builds
 * relative XPath strings that start with "./".
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.Utilities {
	public static class XmlHelper {

		/// <summary>
		/// The new element is not inserted anywhere, so the caller must append it. Attributes are
		/// added in list order. The data node must have an owner document; an XmlDocument itself
		/// has none.
		/// </summary>
		public static XmlNode BuildElement(XmlNode data, string element, List<KeyValuePair<string, string>> attributes) {
			XmlNode elementNode = data.OwnerDocument.CreateElement(element);
			foreach (KeyValuePair<string, string> kvp in attributes) {
				XmlHelper.AppendXmlAttribute(data, elementNode, kvp.Key, kvp.Value);
			}
			return elementNode;
		}

		public static void AppendXmlAttribute(XmlNode data, XmlNode xmlElement, string attribute, string value) {
			XmlAttribute attributeNode = data.OwnerDocument.CreateAttribute(attribute);
			attributeNode.Value = value;
			xmlElement.Attributes.Append(attributeNode);
		}

		public static string BuildXmlPath(string first) {
			return "./" + first;
		}

		/// <summary>
		/// For example, "Widget" and "Title" give "./Widget/Title".
		/// </summary>
		public static string BuildXmlPath(string first, string second) {
			return "./" + first + "/" + second;
		}
	}
}
