using System;
using QuaneniaSoftware.Windows.Controls.Gauge.Primitives;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace QuaneniaSoftware.Windows.Controls.Gauge.Automation.Peers
{
	/// <summary>
	/// Provides an automation peer implementation of the core PointerBase.
	/// Applies to all Pointers.
	/// </summary>
	public class PointerBaseAutomationPeer : FrameworkElementAutomationPeer, IRangeValueProvider
	{
		/// <summary>
		/// Initializes a new instance of the PointerBaseAutomationPeer class.
		/// </summary>
		/// <param name="owner">The PointerBase that is associated with this AutomationPeer.</param>
		public PointerBaseAutomationPeer(PointerBase owner)
			: base(owner)
		{
		}

		/// <summary>
		/// Raises an event to indicate property changes in the Maximum of the automation peer's element.
		/// </summary>
		/// <param name="oldValue">The previous value.</param>
		/// <param name="newValue">The current value</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void RaiseMaximumPropertyChangedEvent(double oldValue, double newValue)
		{
			// Only raise the event if the value changed
			if (oldValue == newValue) return;
			
			// Raise the event to indicate the change
			this.RaisePropertyChangedEvent(RangeValuePatternIdentifiers.MaximumProperty, oldValue, newValue);
		}

		/// <summary>
		/// Raises an event to indicate property changes in the Minimum of the automation peer's element.
		/// </summary>
		/// <param name="oldValue">The previous value.</param>
		/// <param name="newValue">The current value</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void RaiseMinimumPropertyChangedEvent(double oldValue, double newValue)
		{
			// Only raise the event if the value changed
			if (oldValue == newValue) return;
			
			// Raise the event to indicate the change
			this.RaisePropertyChangedEvent(RangeValuePatternIdentifiers.MinimumProperty, oldValue, newValue);
		}

		/// <summary>
		/// Raises an event to indicate property changes in the Value of the automation peer's element.
		/// </summary>
		/// <param name="oldValue">The previous value.</param>
		/// <param name="newValue">The current value</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void RaiseValuePropertyChangedEvent(double oldValue, double newValue)
		{
			// Only raise the event if the value changed
			if (oldValue == newValue) return;
			
			// Raise the event to indicate the change
			this.RaisePropertyChangedEvent(RangeValuePatternIdentifiers.ValueProperty, oldValue, newValue);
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

		/// <summary>
		/// Returns the object that supports the specified control pattern of the element that is associated with this instance.
		/// </summary>
		/// <param name="patternInterface">A value from the <see cref="T:System.Windows.Automation.Peers.PatternInterface"/> enumeration.</param>
		/// <returns>
		/// If <paramref name="patternInterface"/> is PatternInterface.RangeValue, returns a reference to the peer itself.
		/// Otherwise, null.
		/// </returns>
		public override object GetPattern(PatternInterface patternInterface)
		{
			if (PatternInterface.RangeValue == patternInterface) return this;
			
			return null;
		}

		#endregion

		#region IRangeValueProvider Members

		/// <summary>
		/// Gets a value that indicates whether the value of a control is read-only.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "This member can be invoked by inheriting Pointers.")]
		bool IRangeValueProvider.IsReadOnly
		{
			get { return true; }
		}
		
		/// <summary>
		/// Gets the value that is added to or subtracted from the IRangeValueProvider.Value property of a control.
		/// </summary>
		/// <remarks>This value is not supported on most Pointers.</remarks>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "This member can be invoked by inheriting Pointers.")]
		double IRangeValueProvider.LargeChange
		{
			get { return double.NaN; }
		}
		
		/// <summary>
		/// Gets the maximum value that is supported by a control.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "This member can be invoked by inheriting Pointers.")]
		double IRangeValueProvider.Maximum
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				var owner = (PointerBase)Owner;
				return owner.Maximum;
			}
		}
		
		/// <summary>
		/// Gets the minimum value that is supported by a control.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "This member can be invoked by inheriting Pointers.")]
		double IRangeValueProvider.Minimum
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				var owner = (PointerBase)Owner;
				return owner.Minimum;
			}
		}

#pragma warning disable 1591
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "This member can be invoked by inheriting Pointers.")]
		void IRangeValueProvider.SetValue(double value)
		{
		}
#pragma warning restore 1591
		
		/// <summary>
		/// Gets the value that is added to or subtracted from the IRangeValueProvider.Value property of a control when small change is invoked.
		/// </summary>
		/// <remarks>This value is not supported on most Pointers.</remarks>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "This member can be invoked by inheriting Pointers.")]
		double IRangeValueProvider.SmallChange
		{
			get { return double.NaN; }
		}
		
		/// <summary>
		/// Gets the value of a control.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "This member can be invoked by inheriting Pointers.")]
		double IRangeValueProvider.Value
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				var owner = (PointerBase)Owner;
				return owner.Value;
			}
		}

		#endregion
	}
}
