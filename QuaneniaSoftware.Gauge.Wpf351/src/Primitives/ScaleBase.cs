using QuaneniaSoftware.Windows.Controls.Gauge.Automation.Peers;
using QuaneniaSoftware.Windows.Data;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.Gauge.Primitives
{
	/// <summary>Represents a base class for gauge scales.</summary>
	[DesignTimeVisible(false)]
	public abstract class ScaleBase : GaugeElement
	{
		/// <summary>Identifies the <see cref="Background"/> dependency property.</summary>
		public static readonly DependencyProperty BackgroundProperty;

		/// <summary>Identifies the <see cref="BarExtent"/> dependency property.</summary>
		public static readonly DependencyProperty BarExtentProperty;

		/// <summary>Identifies the <see cref="BorderBrush"/> dependency property.</summary>
		public static readonly DependencyProperty BorderBrushProperty;

		/// <summary>Identifies the <see cref="BorderDashStyle"/> dependency property.</summary>
		public static readonly DependencyProperty BorderDashStyleProperty;

		/// <summary>Identifies the <see cref="BorderWidth"/> dependency property.</summary>
		public static readonly DependencyProperty BorderWidthProperty;

		/// <summary>Identifies the <see cref="IsBarVisible"/> dependency property.</summary>
		public static readonly DependencyProperty IsBarVisibleProperty;

		static ScaleBase()
		{
			BackgroundProperty = GaugeBase.BackgroundProperty.AddOwner(typeof(ScaleBase),
				new FrameworkPropertyMetadata((object)Brushes.DarkGray,
					FrameworkPropertyMetadataOptions.AffectsRender));

			BarExtentProperty = DependencyProperty.RegisterAttached(
				"BarExtent",
				typeof(Unit),
				typeof(ScaleBase),
				new FrameworkPropertyMetadata((object)Unit.Percentage(90), FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits),
				Unit.ValidateIsPositive);

			BorderBrushProperty = Control.BorderBrushProperty.AddOwner(
				typeof(ScaleBase),
					new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.AffectsRender));

			BorderDashStyleProperty = DependencyProperty.Register(
				"BorderDashStyle",
				typeof(DashStyle),
				typeof(ScaleBase),
				new FrameworkPropertyMetadata(DashStyles.Solid, FrameworkPropertyMetadataOptions.AffectsRender));					

			BorderWidthProperty = DependencyProperty.Register(
				"BorderWidth",
				typeof(double),
				typeof(ScaleBase),
				new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsRender),
				ValidationHelper.ValidateDoubleIsPositive);

			IsBarVisibleProperty = DependencyProperty.Register(
				"IsBarVisible",
				typeof(bool),
				typeof(ScaleBase),
				new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));
		}

		/// <summary>Gets or sets the background brush.</summary>
		public Brush Background
		{
			get { return (Brush)GetValue(BackgroundProperty); }
			set { SetValue(BackgroundProperty, value); }
		}

		/// <summary>Gets a value that indicates how the width of the scale bar should be determined.</summary>
		[AttachedPropertyBrowsableForChildren(IncludeDescendants = true)]
		public static Unit GetBarExtent(DependencyObject obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			return (Unit)obj.GetValue(BarExtentProperty);
		}

		/// <summary>Gets or sets a value that indicates how the width of the scale bar should be determined.</summary>
		public Unit BarExtent
		{
			get { return (Unit)GetValue(BarExtentProperty); }
			set { SetValue(BarExtentProperty, value); }
		}

		/// <summary>Gets or sets the border brush.</summary>
		public Brush BorderBrush
		{
			get { return (Brush)GetValue(BorderBrushProperty); }
			set { SetValue(BorderBrushProperty, value); }
		}

		/// <summary>Gets or sets the border <see cref="DashStyle"/>.</summary>
		public DashStyle BorderDashStyle
		{
			get { return (DashStyle)GetValue(BorderDashStyleProperty); }
			set { SetValue(BorderDashStyleProperty, value); }
		}

		/// <summary>Gets or sets the border width.</summary>
		public double BorderWidth
		{
			get { return (double)GetValue(BorderWidthProperty); }
			set { SetValue(BorderWidthProperty, value); }
		}

		/// <summary>Sets a value that indicates how the width of the scale bar should be determined.</summary>
		public static void SetBarExtent(DependencyObject obj, Unit value)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			obj.SetValue(BarExtentProperty, value);
		}

		/// <summary>Gets or sets a value indicating whether the bar is visible on the scale.</summary>
		public bool IsBarVisible
		{
			get { return (bool)GetValue(IsBarVisibleProperty); }
			set { SetValue(IsBarVisibleProperty, value); }
		}

		/// <summary>When overridden in a derived class, returns class-specific <see cref="AutomationPeer"/> subclass to be used for the <see cref="ScaleBase"/> subclass.</summary>
		/// <returns>The class-specific subclass of <see cref="AutomationPeer"/>.</returns>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new ScaleBaseAutomationPeer(this);
		}
	}
}
