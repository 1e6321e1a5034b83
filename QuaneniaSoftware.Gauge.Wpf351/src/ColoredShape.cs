using System.Windows.Media;
using System.Windows.Shapes;

namespace QuaneniaSoftware.Windows.Controls.Gauge
{
	/// <summary>
	/// A shape whose geometry a subclass builds from its own description.
	/// </summary>
	internal abstract class ColoredShape : Shape
	{
		public abstract Geometry OnGetGeometry();

		protected override Geometry DefiningGeometry
		{
			get { return this.OnGetGeometry() ?? Geometry.Empty; }
		}
	}
}
