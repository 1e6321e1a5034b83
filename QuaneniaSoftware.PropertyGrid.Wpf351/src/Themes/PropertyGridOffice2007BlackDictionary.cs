using System;
using System.Reflection;
using QuaneniaSoftware.Windows.Themes;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Themes {
	/// <summary>
	/// Represents the "Office2007.Black" theme.
	/// </summary>
	[CLSCompliant(false)]
	public sealed class PropertyGridOffice2007BlackDictionary : PropertyGridCommonDictionary {

		private static PropertyGridOffice2007BlackDictionary instance;

		/// <summary>
		/// Gets the single instance of the dictionary.
		/// </summary>
		public static PropertyGridOffice2007BlackDictionary Instance {
			get {
				if (instance == null)
					instance = new PropertyGridOffice2007BlackDictionary();
				return instance;
			}
		}

		/// <summary>
		/// Gets the relative location URI of the resource dictionary.
		/// </summary>
		public override Uri LocationUri {
			get { return GetLocationUri(Assembly.GetExecutingAssembly(), "Office2007.Black.xaml"); }
		}

		/// <summary>
		/// Returns the theme association in the format 'Name.SubName...'.
		/// </summary>
		/// <returns>The theme association in the format 'Name.SubName...'.</returns>
		public override string Theme {
			get { return CommonThemeName.Office2007_Black.ToString(); }
		}
	}
}
