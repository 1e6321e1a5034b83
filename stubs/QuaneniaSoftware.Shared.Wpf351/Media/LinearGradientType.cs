// Stand-in for the control suite's shared base: predefined linear gradient directions.
namespace QuaneniaSoftware.Windows.Media {
	/// <summary>The direction and stop layout of a gradient made by <see cref="LinearGradientBrushExtension"/>.</summary>
	public enum LinearGradientType {
		TopToBottom,
		BottomToTop,
		LeftToRight,
		TopLeftToBottomRight,
		TopRightToBottomLeft,
		BottomLeftToTopRight,
		BottomRightToTopLeft,
		Vertical,
		TopEdgeToBottomEdge,
		PrismDown,
		EightStop
	}
}
