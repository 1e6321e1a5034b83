#region Using Directives


#endregion

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>Represents a data accessor that can notify of a <see cref="TreeListViewRow" /> to bring into view.</summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Notifier")]
	public interface IDataAccessorNotifier
	{
		/// <summary>Occurs when a notification is fired.</summary>
		event System.Windows.RoutedEventHandler Notify;
	}
}
