/*
 * Supplies the tree list view's Royale NormalColor theme as a single shared resource dictionary
 * built on the common dictionary base. Callers reach it through Instance, which creates it on
 * first read. LocationUri points to the theme's XAML file inside the component assembly, and Theme
 * reports the Royale name as text.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using QuaneniaSoftware.Windows.Controls.Grids;
using QuaneniaSoftware.Windows.Controls.Grids.Primitives;
using QuaneniaSoftware.Windows.Controls.TreeList;
using QuaneniaSoftware.Windows.Controls.TreeList.Primitives;
using QuaneniaSoftware.Windows.Media;
using QuaneniaSoftware.Windows.Media.Animation;
using QuaneniaSoftware.Windows.Themes;

namespace QuaneniaSoftware.Windows.Controls.TreeListView.Themes {
	/// <summary>
	/// Provides a Royale theme NormalColor <see cref="ResourceDictionary"/>.
	/// </summary>
	public sealed class TreeListViewRoyaleNormalColorDictionary : TreeListViewCommonDictionary {

		#region Fields

		/// <summary>
		/// Backing field for Instance; it stays null until Instance is first read.
		/// </summary>
		private static TreeListViewRoyaleNormalColorDictionary instance;

		#endregion

		#region TreeListViewRoyaleNormalColorDictionary

		/// <summary>
		/// Gets the singleton instance.
		/// </summary>
		public static TreeListViewRoyaleNormalColorDictionary Instance {
			get {
				// Created on first access, so later reads return the same object.
				if (instance == null) instance = new TreeListViewRoyaleNormalColorDictionary();
				return instance;
			}
		}
		
		/// <summary>
		/// Retrieves the <see cref="Uri"/> of the file that contains the <see cref="ResourceDictionary"/>.
		/// </summary>
		public override Uri LocationUri {
			// Builds a new relative component Uri on every read, pointing at the Royale
			// NormalColor XAML in the assembly's Themes folder.
			get { return new Uri(string.Format(System.Globalization.CultureInfo.InvariantCulture, "/QuaneniaSoftware.PropertyGrid.Wpf351;component/Themes/TreeListView.Royale.NormalColor.xaml", Assembly.GetExecutingAssembly()), UriKind.Relative); }
		}
		
		/// <summary>
		/// Gets the theme.
		/// </summary>
		public override string Theme {
			// Enum ToString yields the member name, so this returns "Royale".
			get { return CommonThemeName.Royale.ToString(); }
		}
		
		#endregion

	}
}
