using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace QuaneniaSoftware.Windows.Controls.Gauge.Automation.Peers {
	/// <summary>
	/// Provides an automation peer implementation of the core ToggleSwitch.
	/// </summary>
	public class ToggleSwitchAutomationPeer : GaugeBaseAutomationPeer, IToggleProvider {
		/// <summary>
		/// Initializes a new instance of the ToggleSwitchAutomationPeer class.
		/// </summary>
		/// <param name="owner">The ToggleSwitch that is associated with this AutomationPeer.</param>
		public ToggleSwitchAutomationPeer(ToggleSwitch owner) : base(owner) {
		}

		private static ToggleState ToIsCheckedState(bool? toggleState) {
			// True
			if (toggleState == true) {
				return ToggleState.On;
			} else if (toggleState == false) {
				return ToggleState.Off;
			} else {
				return ToggleState.Indeterminate;
			}
		}
		
		/// <summary>
		/// Raises the IsChecked property changed event.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void RaiseToggleStatePropertyChangedEvent(bool? oldValue, bool? newValue) {
			if (oldValue != newValue) {
				this.RaisePropertyChangedEvent(TogglePatternIdentifiers.ToggleStateProperty, ToIsCheckedState(oldValue), ToIsCheckedState(newValue));
			}
		}
		
		/// <summary>
		/// Returns the object that supports the specified control pattern of the element that is associated with this instance.
		/// </summary>
		/// <param name="patternInterface">A value from the <see cref="T:System.Windows.Automation.Peers.PatternInterface"/> enumeration.</param>
		/// <returns>
		/// If <paramref name="patternInterface"/> is PatternInterface.Toggle, returns a reference to the peer itself.
		/// Otherwise, null.
		/// </returns>
		public override object GetPattern(PatternInterface patternInterface) {
			if (PatternInterface.Toggle == patternInterface) return this;
			
			return null;
		}

#pragma warning disable 1591
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "This member can be invoked by inheriting toggle switches.")]
		void IToggleProvider.Toggle() {
			var owner = (ToggleSwitch)Owner;
			owner.OnToggle();
		}
		
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "This member can be invoked by inheriting toggle switches.")]
		ToggleState IToggleProvider.ToggleState {
			get {
				var owner = (ToggleSwitch)Owner;
				return ToIsCheckedState(owner.IsChecked);
			}
		}
#pragma warning restore 1591
		
	}
}
