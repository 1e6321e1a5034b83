using System;
using QuaneniaSoftware.Windows.Controls.Gauge.Primitives;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;

namespace QuaneniaSoftware.Windows.Controls.Gauge.Automation.Peers
{
	/// <summary>
	/// Provides an automation peer implementation of the core ScaleBase.
	/// Applies to all Scales.
	/// </summary>
	public class ScaleBaseAutomationPeer : FrameworkElementAutomationPeer
	{
		/// <summary>
		/// Initializes a new instance of the ScaleBaseAutomationPeer class.
		/// </summary>
		/// <param name="owner">The ScaleBase that is associated with this AutomationPeer.</param>
		public ScaleBaseAutomationPeer(ScaleBase owner)
			: base(owner)
		{
		}

		#region Automation Peer Overrides

		/// <summary>
		/// Gets the control type for the element that is associated with the automation peer.
		/// </summary>
		/// <returns>Returns the <see cref="F:AutomationControlType.Custom" /> enumeration value.</returns>
		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.Custom;
		}

		/// <summary>
		/// Gets the class name.
		/// </summary>
		/// <returns>The <see cref="Type.Name"/> property of the owner.</returns>
		protected override string GetClassNameCore()
		{
			return Owner.GetType().Name;
		}

		#endregion
	}
}
