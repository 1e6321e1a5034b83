namespace QuaneniaSoftware.Windows.Controls.Gauge.Automation.Peers
{
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.CompilerServices;
	using System.Windows;
	using System.Windows.Automation;
	using System.Windows.Automation.Peers;
	using System.Windows.Automation.Provider;

	/// <summary>
	/// An <see cref="AutomationPeer"/> for the <see cref="Led"/> element.
	/// </summary>
	public class LedAutomationPeer : GaugeBaseAutomationPeer, IValueProvider
	{
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="LedAutomationPeer" /> class.
		/// </summary>
		/// <param name="owner">The <see cref="Led" /> which is associated with this peer.</param>
		public LedAutomationPeer(Led owner) : base(owner)
		{
		}
		#endregion
		
		#region Methods

		/// <summary>
		/// Raises the value changed event when the LED state has changed.
		/// </summary>
		/// <param name="oldValue">The old value.</param>
		/// <param name="newValue">The new value.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void LedState_RaiseValueChangedEvent(LedState oldValue, LedState newValue)
		{
			if (oldValue != newValue)
				RaisePropertyChangedEvent(ValuePatternIdentifiers.ValueProperty, oldValue, newValue);
		}

		/// <summary>
		/// Returns the control pattern that is associated with the specified pattern interface.
		/// </summary>
		/// <param name="patternInterface">A value from the <see cref="System.Windows.Automation.Peers.PatternInterface" /> enumeration.</param>
		/// <returns>The object that implements the pattern interface, or <c>null</c> if the specified pattern interface is not implemented by this peer.</returns>
		public override object GetPattern(PatternInterface patternInterface)
		{
			if (patternInterface == PatternInterface.Value)
				return this;

			return null;
		}

		#endregion

		#region IValueProvider Implementation
				
		/// <summary>
		/// Gets a value indicating whether the value of the element is read-only.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if the value of the element is read-only; otherwise, <c>false</c>.
		/// </value>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		bool IValueProvider.IsReadOnly
		{
			get { return true; }
		}

		/// <summary>
		/// Sets the value of a control.
		/// </summary>
		/// <param name="value">The value to set.  The provider is responsible for converting the value to the appropriate data type.</param>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		void IValueProvider.SetValue(string value)
		{
		}

		/// <summary>
		/// Gets the value of the element.
		/// </summary>
		/// <value>The current LED state as text.</value>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		string IValueProvider.Value
		{
			get
			{
				var owner = (Led)Owner;
				return owner.LedState.ToString();
			}
		}

		#endregion
	}
}
