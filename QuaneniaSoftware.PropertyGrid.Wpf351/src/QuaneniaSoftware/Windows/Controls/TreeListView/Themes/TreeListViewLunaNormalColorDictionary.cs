using System;
using System.Globalization;
using System.Reflection;
using QuaneniaSoftware.Windows.Themes;

namespace QuaneniaSoftware.Windows.Controls.TreeListView.Themes {

	/// <summary>
	/// Represents the "Luna.NormalColor" theme.
	/// </summary>
	[CLSCompliant(false)]
	public sealed class TreeListViewLunaNormalColorDictionary : TreeListViewCommonDictionary {

		private static TreeListViewLunaNormalColorDictionary instance;
	
		/// <summary>
		/// Gets the single instance of the dictionary.
		/// </summary>
		public static TreeListViewLunaNormalColorDictionary Instance {
			get {
				if (instance == null)
					instance = new TreeListViewLunaNormalColorDictionary();
				return instance;
			}
		}

		/// <summary>
		/// Gets the relative location URI of the resource dictionary.
		/// </summary>
		public override Uri LocationUri {
			get { return new Uri(String.Format(CultureInfo.InvariantCulture, "/{0};component/Themes/Luna.NormalColor.xaml", Assembly.GetExecutingAssembly().GetName().Name), UriKind.Relative);  }
		}
		
		/// <summary>
		/// Returns the theme association in the format 'Name.SubName...'.
		/// </summary>
		/// <returns>The theme association in the format 'Name.SubName...'.</returns>
		public override string Theme { get { return CommonThemeName.Luna_NormalColor.ToString(); } }
	}
}
