/*
 * Code-behind whose single handler switches the stackPanel and wrapPanel controls between vertical
 * and horizontal orientation.
 */
using System.Windows;
using System.Windows.Controls;

namespace PanelsExample {
	public partial class MainWindow : Window {
		public MainWindow() {
			InitializeComponent();
		}

		private void OnSwitchOrientation(object sender, RoutedEventArgs e) {
			stackPanel.Orientation = stackPanel.Orientation == Orientation.Vertical ? Orientation.Horizontal : Orientation.Vertical;
			// Each panel flips from its own current value, so panels that start with different
			// orientations stay different.
			wrapPanel.Orientation = wrapPanel.Orientation == Orientation.Vertical ? Orientation.Horizontal : Orientation.Vertical;
		}
	}
}
