using System.Windows;
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.Gauge.Primitives
{
	/// <summary>
	/// The glass layer over a rectangular gauge; <see cref="RectangularGlassType.None"/>, the only type, draws nothing.
	/// </summary>
	internal class RectangularGlassEffect : GaugeElement
	{
		static RectangularGlassEffect()
		{
			UIElement.IsHitTestVisibleProperty.OverrideMetadata(typeof(RectangularGlassEffect), new FrameworkPropertyMetadata(false));
		}

		private readonly RectangularGlassType type;

		internal RectangularGlassEffect(RectangularGlassType type)
		{
			this.type = type;
		}

		protected override void OnRender(DrawingContext drawingContext)
		{
			if (this.type == RectangularGlassType.None)
				return;
			base.OnRender(drawingContext);
		}
	}
}
