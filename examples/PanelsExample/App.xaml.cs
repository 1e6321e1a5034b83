using System.Windows;

namespace PanelsExample {
	public partial class App : Application {}
}
