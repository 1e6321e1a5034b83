#region References
using System.Windows;
using System.Windows.Threading;
using QuaneniaSoftware.Windows;
using QuaneniaSoftware.Windows.Themes;
#endregion

namespace QuaneniaSoftware.Windows.Controls.Editors.Interop.Ribbon {
	/// <summary>
	/// Represents a resource dictionary that contains theme-specific resources.
	/// </summary>
	public sealed class RibbonEditorsResourceDictionary : ResourceDictionary {
		
		#region Private Fields
		
		#region s_instance
		
		private static RibbonEditorsResourceDictionary s_instance;
		
		#endregion
		
		#endregion
		
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="RibbonEditorsResourceDictionary"/> class. 
		/// </summary>
		private RibbonEditorsResourceDictionary() {
			this.Source = ThemedResourceDictionary.GetLocationUri(
				System.Reflection.Assembly.GetExecutingAssembly(),
				"RibbonEditors.xaml"
			);
		}
		
		#endregion
		
		#region Public Properties
		
		#region Instance
		
		/// <summary>
		/// Gets the singleton instance.
		/// </summary>
		/// <value>The singleton instance.</value>
		public static RibbonEditorsResourceDictionary Instance {
			get {
				if (s_instance == null)
					s_instance = new RibbonEditorsResourceDictionary();

				return s_instance;
			}
		}
		
		#endregion
		
		#endregion
	}
}
