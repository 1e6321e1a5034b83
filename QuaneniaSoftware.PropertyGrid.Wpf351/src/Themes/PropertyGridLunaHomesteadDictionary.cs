using System;
using System.Reflection;
using QuaneniaSoftware.Windows.Themes;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Themes {
	/// <summary>
	/// Represents the "Luna.Homestead" theme.
	/// </summary>
	[CLSCompliant(false)]
	public sealed class PropertyGridLunaHomesteadDictionary : PropertyGridCommonDictionary {

		private static PropertyGridLunaHomesteadDictionary instance;

		/// <summary>
		/// Gets the single instance of the dictionary.
		/// </summary>
		public static PropertyGridLunaHomesteadDictionary Instance {
			get {
				if (instance == null)
					instance = new PropertyGridLunaHomesteadDictionary();
				return instance;
			}
		}

		/// <summary>
		/// Gets the relative location URI of the resource dictionary.
		/// </summary>
		public override Uri LocationUri {
			get { return GetLocationUri(Assembly.GetExecutingAssembly(), "Luna.Homestead.xaml"); }
		}

		/// <summary>
		/// Returns the theme association in the format 'Name.SubName...'.
		/// </summary>
		/// <returns>The theme association in the format 'Name.SubName...'.</returns>
		public override string Theme {
			get { return CommonThemeName.Luna_Homestead.ToString(); }
		}
	}
}
