// Own type of the property grid: the data of the ItemContextMenuOpening event.
using System.Windows;
using System.Windows.Controls;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid {
	/// <summary>
	/// Provides data for an event that concerns the context menu of an item.
	/// </summary>
	public class ContextMenuItemRoutedEventArgs : RoutedEventArgs {

		private ContextMenu item;

		/// <summary>Initializes a new instance of the <see cref="ContextMenuItemRoutedEventArgs"/> class.</summary>
		public ContextMenuItemRoutedEventArgs(ContextMenu item, RoutedEvent routedEvent, object source) : base(routedEvent, source) {
			this.item = item;
		}

		/// <summary>Gets or sets the context menu to show; <see langword="null"/> shows none.</summary>
		public ContextMenu Item {
			get { return this.item; }
			set { this.item = value; }
		}
	}
}
