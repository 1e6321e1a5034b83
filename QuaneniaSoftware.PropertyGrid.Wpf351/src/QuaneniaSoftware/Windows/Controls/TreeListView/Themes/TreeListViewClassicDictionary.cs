using System;
using System.Globalization;
using System.Reflection;
using QuaneniaSoftware.Windows.Themes;

namespace QuaneniaSoftware.Windows.Controls.TreeListView.Themes {

	/// <summary>
	/// Represents the "Classic" theme.
	/// </summary>
	[CLSCompliant(false)]
	public sealed class TreeListViewClassicDictionary : TreeListViewCommonDictionary {

		private static TreeListViewClassicDictionary instance;
	
		/// <summary>
		/// Gets the single instance of the dictionary.
		/// </summary>
		public static TreeListViewClassicDictionary Instance {
			get {
				if (instance == null)
					instance = new TreeListViewClassicDictionary();
				return instance;
			}
		}

		/// <summary>
		/// Gets the relative location URI of the resource dictionary.
		/// </summary>
		public override Uri LocationUri {
			get { return new Uri(String.Format(CultureInfo.InvariantCulture, "/{0};component/Themes/Classic.xaml", Assembly.GetExecutingAssembly().GetName().Name), UriKind.Relative);  }
		}
		
		/// <summary>
		/// Returns the theme association in the format 'Name.SubName...'.
		/// </summary>
		/// <returns>The theme association in the format 'Name.SubName...'.</returns>
		public override string Theme { get { return CommonThemeName.Classic.ToString(); } }
	}
}
