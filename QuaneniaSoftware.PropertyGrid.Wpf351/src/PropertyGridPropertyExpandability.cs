#region Using Directives


#endregion

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid
{
	/// <summary>Identifies how a property is expanded.</summary>
	public enum PropertyGridPropertyExpandability
	{
		/// <summary>Expand the property automatically.</summary>
		Default,
		/// <summary>Never expand the property automatically.</summary>
		None,
		/// <summary>Expand the property automatically if it is not simple.</summary>
		ForceSimple,
		/// <summary>Always expand the property automatically.</summary>
		ForceAlways
	}
}
