using System;
using System.Reflection;
using QuaneniaSoftware.Windows.Themes;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Themes {
	/// <summary>
	/// Represents the "Aero.NormalColor" theme.
	/// </summary>
	[CLSCompliant(false)]
	public sealed class PropertyGridAeroNormalColorDictionary : PropertyGridCommonDictionary {

		private static PropertyGridAeroNormalColorDictionary instance;

		/// <summary>
		/// Gets the single instance of the dictionary.
		/// </summary>
		public static PropertyGridAeroNormalColorDictionary Instance {
			get {
				if (instance == null)
					instance = new PropertyGridAeroNormalColorDictionary();
				return instance;
			}
		}

		/// <summary>
		/// Gets the relative location URI of the resource dictionary.
		/// </summary>
		public override Uri LocationUri {
			get { return GetLocationUri(Assembly.GetExecutingAssembly(), "Aero.NormalColor.xaml"); }
		}

		/// <summary>
		/// Returns the theme association in the format 'Name.SubName...'.
		/// </summary>
		/// <returns>The theme association in the format 'Name.SubName...'.</returns>
		public override string Theme {
			get { return CommonThemeName.Aero_NormalColor.ToString(); }
		}
	}
}
