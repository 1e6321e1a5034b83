using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.ComponentModel;
using System.Windows.Automation.Peers;
using QuaneniaSoftware.Windows.Controls.Gauge.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Diagnostics.CodeAnalysis;
using QuaneniaSoftware.Windows.Controls.Gauge.Primitives;

namespace QuaneniaSoftware.Windows.Controls.Gauge {
	/// <summary>
	/// Represents a custom defined Gauge for display based on a circular range of angles.
	/// </summary>
	[ContentProperty("Scales")]
	public class CircularGauge : CircularGaugeBase {

		private CircularScaleCollection scales;
		
		/// <summary>
		/// Initializes a new instance of the CircularGauges class.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public CircularGauge() {
			scales = new CircularScaleCollection(this);
		}

		#region Overrides

		/// <summary>
		/// Provides derived classes an opportunity to handle changes to the logical tree.
		/// </summary>
		protected override IEnumerator LogicalChildren { get {
			return LogicalTreeHelperExtended.Merge(base.LogicalChildren, Scales);
		} }

		/// <summary>
		/// Provides the behavior for the Arrange pass of Silverlight layout. Classes can override this method to define their own Arrange pass behavior.
		/// </summary>
		/// <param name="finalSize">The final area within the parent that this object should use to arrange itself and its children.</param>
		/// <returns>The actual size that is used after the element is arranged in layout.</returns>
		protected override Size ArrangeOverride(Size finalSize) {
			foreach (CircularScale scale in Scales)
				if (scale != null)
					scale.Arrange(new Rect(GetLocation(scale, finalSize), finalSize));

			return base.ArrangeOverride(finalSize);
		}

		/// <summary>
		/// Provides the behavior for the Measure pass of Silverlight layout. Classes can override this method to define their own Measure pass behavior.
		/// </summary>
		/// <param name="availableSize">The available size that this object can give to child objects. Infinity (<see cref="F:System.Double.PositiveInfinity"/>) can be specified as a value to indicate that the object will size to whatever content is available.</param>
		/// <returns>The size that this object determines it needs during layout, based on its calculations of child object allotted sizes.</returns>
		protected override Size MeasureOverride(Size availableSize) {
			foreach (CircularScale scale in Scales)
				scale.Measure(availableSize);

			return base.MeasureOverride(availableSize);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gives Direct Access to the Scales collection of the Gauge.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public CircularScaleCollection Scales { get { return scales; } }

		#endregion
	}
}
