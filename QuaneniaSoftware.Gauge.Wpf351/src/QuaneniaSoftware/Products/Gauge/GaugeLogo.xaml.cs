namespace QuaneniaSoftware.Products.Gauge
{
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows;
	using System.Windows.Controls;

	/// <summary>
	/// Represents the gauge product logo.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never), DesignTimeVisible(false)]
	public partial class GaugeLogo : Canvas
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="GaugeLogo" /> class.
		/// </summary>
		public GaugeLogo()
		{
			InitializeComponent();
		}

		#endregion
	}
}
