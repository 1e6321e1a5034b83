/*
 * Holds one message reported by a widget (its type, source, action and text) and renders them as a
 * single sentence, which ToString also returns. Type Info renders as "info" and every other type
 * renders as "problem".
 */
namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.Utilities {
	public class WidgetMessage {

		#region fields

		private Types.StandardMessageType _messageType;
		private string _messageText = string.Empty;
		private string _source = string.Empty;
		private string _action = string.Empty;

		#endregion

		#region constructors

		public WidgetMessage(Types.StandardMessageType messageType, string source, string action, string message) {
			_messageType = messageType;
			_source = source;
			_action = action;
			_messageText = message;
		}

		/// <summary>
		/// Not callable from outside. It would leave the type at the enum default and the strings
		/// empty.
		/// </summary>
		private WidgetMessage() {

		}
		#endregion

		#region properties

		public Types.StandardMessageType MessageType {
			get { return _messageType; }
			set { _messageType = value; }
		}

		public string MessageText {
			get { return _messageText; }
			// Assigning null is ignored, so the previous text is kept.
			set {
				if (value != null) {
					_messageText = value;
				}
			}
		}

		public string MessageSource {
			get { return _source; }
			set { _source = value; }
		}

		public string MessageAction {
			get { return _action; }
			set { _action = value; }
		}

		/// <summary>
		/// For example, action "Load", source "Grid", type Info and text "OK" give "While
		/// performing action Load on Grid the following info occurred: OK".
		/// </summary>
		public string DisplayText {
			get {
				string displayText = string.Empty;
				//Render depending on the message type
				switch (_messageType) {
					case Types.StandardMessageType.Info:
						displayText = "info";
						break;
					default:
					displayText = "problem";
					break;

				}
				return "While performing action " + _action + " on " + _source + " the following " + displayText + " occurred: " + _messageText;
			}
		}

		#endregion

		#region methods

		public override string ToString() {
			return DisplayText;
		}

		/// <summary>
		/// Shortcut for a successful outcome: an Info message whose text is "OK".
		/// </summary>
		internal static WidgetMessage OkMessage(string source, string action) {
			return new WidgetMessage(Types.StandardMessageType.Info, source, action, "OK");
		}

		#endregion
	}
}
