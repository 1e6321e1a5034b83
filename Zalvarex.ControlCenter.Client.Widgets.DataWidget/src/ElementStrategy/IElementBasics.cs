/*
 * Declares an element's basic identity: its type, its counter type, building a name from a
 * pattern, title parts in a given order, reading and writing XML, and a key.
 */
using System.Collections.Generic;
using System.Xml;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy
{
	public interface IElementBasics
	{
		ElementType ElementType { get; }
		string CounterType { get; }

		string BuildElementName(string pattern);
		List<KeyValuePair<string, string>> GetTitleComponents(List<string> order);
		XmlNode GetXml(XmlNode data);

		void LoadFromXml(XmlNode data);
		string BuildBasicsKey();
	}
}
