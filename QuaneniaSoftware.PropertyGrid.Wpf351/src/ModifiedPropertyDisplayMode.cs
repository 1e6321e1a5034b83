#region Using Directives


#endregion

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid
{
	/// <summary>Identifies the display mode of modified properties.</summary>
	public enum ModifiedPropertyDisplayMode
	{
		/// <summary>No modification status is indicated.</summary>
		None,
		/// <summary>The value of modified properties appears bold.</summary>
		BoldValue,
		/// <summary>The name of modified properties appears bold.</summary>
		BoldName,
		/// <summary>The value of modified properties appears italic.</summary>
		ItalicValue,
		/// <summary>The name of modified properties appears italic.</summary>
		ItalicName
	}
}
