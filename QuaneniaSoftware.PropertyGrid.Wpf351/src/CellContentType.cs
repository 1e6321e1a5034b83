#region Using Directives


#endregion

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid
{
	/// <summary>Identifies how a property cell shows content.</summary>
	public enum CellContentType
	{
		/// <summary>No content should be shown.</summary>
		None,
		/// <summary>The content should be automatically determined when the property is inline-edited.</summary>
		Auto,
		/// <summary>Only the property display member should be shown, regardless of IsReadOnly status.</summary>
		DisplayMemberOnly,
		/// <summary>Only the inline presenter content should be shown, regardless of IsReadOnly status.</summary>
		PresenterContentOnly
	}
}
