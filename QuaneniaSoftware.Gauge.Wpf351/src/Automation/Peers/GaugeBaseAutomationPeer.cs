namespace QuaneniaSoftware.Windows.Controls.Gauge.Automation.Peers
{
	using System.Windows;
	using System.Windows.Automation.Peers;
	using QuaneniaSoftware.Windows.Controls.Gauge.Primitives;

	/// <summary>
	/// An <see cref="AutomationPeer"/> for the <see cref="GaugeBase"/> element.
	/// </summary>
	public class GaugeBaseAutomationPeer : FrameworkElementAutomationPeer
	{
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="GaugeBaseAutomationPeer" /> class.
		/// </summary>
		/// <param name="owner">The <see cref="GaugeBase" /> which is associated with this peer.</param>
		public GaugeBaseAutomationPeer(GaugeBase owner) : base(owner)
		{
		}
		#endregion

		#region Methods

		/// <summary>
		/// Gets the control type for the element that is associated with the UI Automation peer.
		/// </summary>
		/// <returns>The <see cref="System.Windows.Automation.Peers.AutomationControlType.Custom" /> control type.</returns>
		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.Custom;
		}

		/// <summary>
		/// Gets the class name that is associated with the element that is associated with this <see cref="AutomationPeer" />.
		/// </summary>
		/// <returns>The class name.</returns>
		protected override string GetClassNameCore()
		{
			return this.Owner.GetType().Name;
		}
		#endregion
	}
}
