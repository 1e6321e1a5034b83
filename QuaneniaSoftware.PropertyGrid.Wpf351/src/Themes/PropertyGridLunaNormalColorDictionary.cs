using System;
using System.Reflection;
using QuaneniaSoftware.Windows.Themes;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Themes {
	/// <summary>
	/// Represents the "Luna.NormalColor" theme.
	/// </summary>
	[CLSCompliant(false)]
	public sealed class PropertyGridLunaNormalColorDictionary : PropertyGridCommonDictionary {

		private static PropertyGridLunaNormalColorDictionary instance;

		/// <summary>
		/// Gets the single instance of the dictionary.
		/// </summary>
		public static PropertyGridLunaNormalColorDictionary Instance {
			get {
				if (instance == null)
					instance = new PropertyGridLunaNormalColorDictionary();
				return instance;
			}
		}

		/// <summary>
		/// Gets the relative location URI of the resource dictionary.
		/// </summary>
		public override Uri LocationUri {
			get { return GetLocationUri(Assembly.GetExecutingAssembly(), "Luna.NormalColor.xaml"); }
		}

		/// <summary>
		/// Returns the theme association in the format 'Name.SubName...'.
		/// </summary>
		/// <returns>The theme association in the format 'Name.SubName...'.</returns>
		public override string Theme {
			get { return CommonThemeName.Luna_NormalColor.ToString(); }
		}
	}
}
