using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Constants;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types {
	/// <summary>
	/// It is responsible for building the title of specific widget based on its
	/// supported title options and the user defined option
	/// </summary>
	public class TitleBuilder {
		private string _defaultTitlePattern = string.Empty;
		private string _activeTitlePattern = string.Empty;
		private List<string> _titleMacros = new List<string>();

		public TitleBuilder(List<string> macroList) {
			// The list is kept by reference, so setting ActiveTitlePattern later clears and
			// refills the caller's list.
			_titleMacros = macroList;
			_defaultTitlePattern = BuildDefaultPattern(macroList);
			_activeTitlePattern = _defaultTitlePattern;
		}

		public string DefaultTitlePattern {
			get { return _defaultTitlePattern; }
			set { _defaultTitlePattern = value; }
		}

		public string ActiveTitlePattern {
			get { 
				return _activeTitlePattern;
			}
			set {
				_activeTitlePattern = value;
				// Update the macro
				_titleMacros.Clear();
				foreach (string macro in Const.SupportedTitleMacros) {
					int position = _activeTitlePattern.IndexOf(macro);
					// Add to the title if it is present
					if (position >= 0) {
						_titleMacros.Add(macro);
					}
				}
			}
		}

		public List<string> TitleMacros {
			get { 
				return _titleMacros; 
			}
		}

		/// <summary>
		/// Joins macros with " - ", e.g. {A, B, C} gives "A - B - C"; an empty list gives an empty
		/// pattern.
		/// </summary>
		public static string BuildDefaultPattern(List<string> macroList) {
			string pattern = string.Empty;
			foreach (string macro in macroList) {
				if (pattern.Length > 0) {
					pattern += " - ";
				}
				pattern += macro;
			}
			return pattern;
		}

		/// <summary>
		/// Removes from the pattern every supported macro that is not part of the defined macro list.
		/// </summary>
		public static string BuildPattern(List<string> macroList, string pattern) {
			foreach (string macro in Const.SupportedTitleMacros) {
				int position = pattern.IndexOf(macro);
				// Add to the title if it is present
				if (position >= 0) {
					if (!macroList.Contains(macro)) {
						// Remove from the pattern
						// There might be many different ways, we are trying them all
						pattern = pattern.Replace(" - " + macro, "");
						pattern = pattern.Replace(macro + " - ", "");
						// Plain Replace also strips the macro text where it occurs inside other
						// text.
						pattern = pattern.Replace(macro, "");
					}
				}
			}
			return pattern;
		}

		internal bool IsDefaultTitleActive() {
			// Plain string comparison, so a pattern equal to the default counts as default even
			// when set by the user.
			if (_activeTitlePattern != _defaultTitlePattern) {
				return false;
			}
			return true;
		}
	}
}
