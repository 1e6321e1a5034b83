using QuaneniaSoftware.Windows.Controls.Gauge.Primitives;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace QuaneniaSoftware.Windows.Controls.Gauge {
	/// <summary>Represents a linear gauge.</summary>
	/// <threadsafety static="true" instance="true" />
	[ContentProperty("Scales")]
	public class LinearGauge : QuaneniaSoftware.Windows.Controls.Gauge.Primitives.RectangularGaugeBase {
	
		private LinearScaleCollection scales;
		
		/// <summary>Identifies the Orientation dependency property.</summary>
		public static readonly DependencyProperty OrientationProperty = DependencyProperty.RegisterAttached("Orientation", typeof(Orientation), typeof(LinearGauge), new FrameworkPropertyMetadata(Orientation.Horizontal, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

		/// <summary>Initializes a new instance of the LinearGauge class.</summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public LinearGauge() {
			this.scales = new LinearScaleCollection(this);
		}

		/// <summary>Arranges the content of the control.</summary>
		/// <param name="finalSize">The <see cref="Size"/> that this control should use to arrange its child elements.</param>
		/// <returns>A <see cref="Size"/> that represents the arranged size of this control's children.</returns>
		protected override Size ArrangeOverride(Size finalSize) {
			foreach (LinearScale scale in this.Scales) {
				// Arrange
				scale.Arrange(new Rect(this.GetLocation(scale, finalSize), finalSize));
			}

			return base.ArrangeOverride(finalSize);
		}

		/// <summary>Gets the angle the entire frame is rotated around its center.</summary>
		/// <value>The angle the entire frame is rotated around its center.</value>
		protected override Double FrameAngle {		
			get {
				if (this.Orientation == Orientation.Vertical)
					return 0;
				else
				return 90;
			}

		}
		
		/// <summary>Gets the value of the Orientation dependency property.</summary>
		/// <param name="obj">The element from which to read the property value.</param>
		/// <returns>The value of the dependency property.</returns>
		/// <seealso cref="OrientationProperty"/>
		[AttachedPropertyBrowsableForChildren(IncludeDescendants = true)]
		public static Orientation GetOrientation(DependencyObject obj){
			if (obj == null) throw new ArgumentNullException("obj");
			return (Orientation)obj.GetValue(OrientationProperty);
		}
		
		/// <summary>Gets an enumerator that can iterate the logical child controls.</summary>
		protected override IEnumerator LogicalChildren {
			get { return QuaneniaSoftware.Windows.LogicalTreeHelperExtended.Merge(base.LogicalChildren, this.Scales); }
		}
		
		/// <summary>Measures the desired size for this control.</summary>
		/// <param name="availableSize">The available <see cref="Size"/> that has been given by the parent.</param>
		/// <returns>The <see cref="Size"/> that represents the desired size of the element.</returns>
		protected override Size MeasureOverride(Size availableSize) {
			foreach (LinearScale scale in this.Scales) {
				scale.Measure(availableSize);
			}

			return base.MeasureOverride(availableSize);
		}
		
		/// <summary>Gets or sets a value that indicates whether the gauge is displayed vertically or horizontally.</summary>
		/// <value>One of the <c>System.Windows.Controls.Orientation</c> values, indicating whether the gauge is displayed vertically or horizontally. The default is Horizontal.</value>
		/// <remarks>
		///		<para>If this value is set to Orientation.Vertical, any scales that are added to the gauge will always be displayed vertically. 
		///     If it is set to Orientation.Horizontal, scales will always be displayed horizontally.</para>
		///</remarks>
		/// <seealso cref="Scales"/>
		public Orientation Orientation {
			get { return (Orientation) this.GetValue(OrientationProperty); }
			set { this.SetValue(OrientationProperty, value); }
		}
		
		/// <summary>Gets the scale collection.</summary>
		/// <value>A <see cref="LinearScaleCollection"/> containing the scales of this gauge.</value>
		/// <seealso cref="Orientation"/>
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
		public LinearScaleCollection Scales {
			get { return this.scales; }
		}
		
		/// <summary>Sets the value of the Orientation dependency property.</summary>
		/// <param name="obj">The element on which to set the property value.</param>
		/// <param name="value">The new value of the property.</param>
		/// <seealso cref="OrientationProperty"/>
		public static void SetOrientation(DependencyObject obj, Orientation value){
			if (obj == null) throw new ArgumentNullException("obj");
			obj.SetValue(OrientationProperty, value);
		}
	}
}
