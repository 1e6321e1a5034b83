using System;
using System.Globalization;
using System.Reflection;
using QuaneniaSoftware.Windows.Themes;

namespace QuaneniaSoftware.Windows.Controls.TreeListView.Themes {

	/// <summary>
	/// Represents the "Luna.Homestead" theme.
	/// </summary>
	[CLSCompliant(false)]
	public sealed class TreeListViewLunaHomesteadDictionary : TreeListViewCommonDictionary {

		private static TreeListViewLunaHomesteadDictionary instance;
	
		/// <summary>
		/// Gets the single instance of the dictionary.
		/// </summary>
		public static TreeListViewLunaHomesteadDictionary Instance {
			get {
				if (instance == null)
					instance = new TreeListViewLunaHomesteadDictionary();
				return instance;
			}
		}

		/// <summary>
		/// Gets the relative location URI of the resource dictionary.
		/// </summary>
		public override Uri LocationUri {
			get { return new Uri(String.Format(CultureInfo.InvariantCulture, "/{0};component/Themes/Luna.Homestead.xaml", Assembly.GetExecutingAssembly().GetName().Name), UriKind.Relative);  }
		}
		
		/// <summary>
		/// Returns the theme association in the format 'Name.SubName...'.
		/// </summary>
		/// <returns>The theme association in the format 'Name.SubName...'.</returns>
		public override string Theme { get { return CommonThemeName.Luna_Homestead.ToString(); } }

	}
}
