/*
 * Holds the shared lookup keys for the property grid's theme resources: each public static
 * property returns a ComponentResourceKey built from the PropertyGrid type and a fixed resource
 * id. Every property creates its key on first read, stores it in a matching private static field,
 * and returns that same object on later reads. The theme classes in this document, from
 * Aero.NormalColor to Royale.NormalColor, derive from this class, so they all reach the same
 * static keys while each points its LocationUri at its own XAML file. A resource in any of those
 * files matches a key here only when its XAML key names the same type and the same id.
 */
using System.Windows;
using QuaneniaSoftware.Windows.Themes;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Themes {
	/// <summary>
	/// Defines a base class for dictionaries that should contain all the common resources for Aero, Royale, Luna and Office2007.
	/// </summary>
	public abstract class PropertyGridCommonDictionary : PropertyGridBaseDictionary {

		/// <summary>
		/// Cache fields, one per public key property below; each stays null until its property is
		/// first read, and only that property's getter assigns it.
		/// </summary>
		private static ResourceKey addPropertyChildHoverBrushKey;
		private static ResourceKey addPropertyChildNormalBrushKey;
		private static ResourceKey backgroundDisabledBrushKey;
		private static ResourceKey backgroundNormalBrushKey;
		private static ResourceKey borderBrushKey;
		private static ResourceKey categoryHeaderBackgroundBrushKey;
		private static ResourceKey categoryHeaderForegroundBrushKey;
		private static ResourceKey foregroundDisabledBrushKey;
		private static ResourceKey foregroundNormalBrushKey;
		private static ResourceKey marginBackgroundBrushKey;
		private static ResourceKey removePropertyChildHoverBrushKey;
		private static ResourceKey removePropertyChildNormalBrushKey;
		private static ResourceKey selectionActiveForegroundBrushKey;
		private static ResourceKey selectionActiveInnerBackgroundBrushKey;
		private static ResourceKey selectionActiveOuterBackgroundBrushKey;
		private static ResourceKey selectionActiveOuterBorderBrushKey;
		private static ResourceKey selectionInactiveForegroundBrushKey;
		private static ResourceKey selectionInactiveInnerBackgroundBrushKey;
		private static ResourceKey selectionInactiveOuterBackgroundBrushKey;
		private static ResourceKey selectionInactiveOuterBorderBrushKey;
		private static ResourceKey summaryBackgroundBrushKey;
		private static ResourceKey summarySplitterBackgroundBrushKey;
		/// <summary>
		/// The remaining cached keys are named for styles and a control template rather than
		/// brushes, but they are stored and built exactly like the brush keys.
		/// </summary>
		private static ResourceKey expansionToggleButtonStyleKey;
		private static ResourceKey nameCellControlTemplateKey;
		private static ResourceKey nameCellContainerStyleKey;
		private static ResourceKey popupButtonStyleKey;
		private static ResourceKey summarySplitterThumbStyleKey;
		private static ResourceKey valueCellContainerStyleKey;

		// AddPropertyChildNormalBrushKey

		/// <summary>
		/// Identifies the <b>AddPropertyChildNormalBrush</b> resource.
		/// </summary>
		public static ResourceKey AddPropertyChildNormalBrushKey {
			// Every getter in this class follows the same three steps: test its cache field, build
			// the key when the field is empty, then return the cached object.
			get {
				// Only a null field leads to construction, and nothing in this class clears a
				// field again, so once a key is stored, later reads skip construction.
				if (addPropertyChildNormalBrushKey == null)
					addPropertyChildNormalBrushKey = new ComponentResourceKey(typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid), "1BTtwUoP");
				// Later reads return the very object stored here, so callers can compare keys by
				// reference as well as by value.
				return addPropertyChildNormalBrushKey;
			}
		}

		// AddPropertyChildHoverBrushKey

		/// <summary>
		/// Identifies the <b>AddPropertyChildHoverBrush</b> resource.
		/// </summary>
		public static ResourceKey AddPropertyChildHoverBrushKey {
			// The type argument becomes TypeInTargetAssembly, which WPF uses to find the assembly
			// whose theme resources hold this key; every key in this class passes the PropertyGrid
			// type.
			get {
				if (addPropertyChildHoverBrushKey == null)
					addPropertyChildHoverBrushKey = new ComponentResourceKey(typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid), "p6l_L1zEX7");
				return addPropertyChildHoverBrushKey;
			}
		}

		// BackgroundDisabledBrushKey

		/// <summary>
		/// Identifies the <b>BackgroundDisabledBrush</b> resource.
		/// </summary>
		public static ResourceKey BackgroundDisabledBrushKey {
			// Renaming this property or its field does not change lookups; only the type and the
			// id string passed to the ComponentResourceKey constructor take part in matching.
			get {
				if (backgroundDisabledBrushKey == null)
					backgroundDisabledBrushKey = new ComponentResourceKey(typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid), "SGRLrfpDe");
				return backgroundDisabledBrushKey;
			}
		}

		// BackgroundNormalBrushKey

		/// <summary>
		/// Identifies the <b>BackgroundNormalBrush</b> resource.
		/// </summary>
		public static ResourceKey BackgroundNormalBrushKey {
			// ComponentResourceKey compares by its type and ResourceId, so a key created elsewhere
			// with the same pair finds the same resource; the cache saves repeated allocations but
			// is not needed for the match.
			get {
				if (backgroundNormalBrushKey == null)
					backgroundNormalBrushKey = new ComponentResourceKey(typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid), "QBsnMuzDdf");
				return backgroundNormalBrushKey;
			}
		}

		// BorderBrushKey

		/// <summary>
		/// Identifies the <b>BorderBrush</b> resource.
		/// </summary>
		public static ResourceKey BorderBrushKey {
			// XAML that refers to this key through x:Static on the property goes through this
			// getter and so receives the cached object.
			get {
				if (borderBrushKey == null)
					borderBrushKey = new ComponentResourceKey(typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid), "SGRLrfpDe");
				return borderBrushKey;
			}
		}

		// CategoryHeaderBackgroundBrushKey

		/// <summary>
		/// Identifies the <b>CategoryHeaderBackgroundBrush</b> resource.
		/// </summary>
		public static ResourceKey CategoryHeaderBackgroundBrushKey {
			// Changing the id string passed below stops this key from matching any XAML resource
			// still keyed by the old id, because the ids are compared as whole strings.
			get {
				if (categoryHeaderBackgroundBrushKey == null)
					categoryHeaderBackgroundBrushKey = new ComponentResourceKey(typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid), "BeT9IvBVC");
				return categoryHeaderBackgroundBrushKey;
			}
		}

		// CategoryHeaderForegroundBrushKey

		/// <summary>
		/// Identifies the <b>CategoryHeaderForegroundBrush</b> resource.
		/// </summary>
		public static ResourceKey CategoryHeaderForegroundBrushKey {
			// The id is passed as a string while ResourceId is typed as object, so the XAML side
			// has to supply an equal string, not some other value type, for the keys to compare
			// equal.
			get {
				if (categoryHeaderForegroundBrushKey == null)
					categoryHeaderForegroundBrushKey = new ComponentResourceKey(typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid), "1NrDw2dyx");
				return categoryHeaderForegroundBrushKey;
			}
		}

		// ForegroundDisabledBrushKey

		/// <summary>
		/// Identifies the <b>ForegroundDisabledBrush</b> resource.
		/// </summary>
		public static ResourceKey ForegroundDisabledBrushKey {
			// The field is static, so one key object serves every instance of every derived theme
			// dictionary in the application domain.
			get {
				if (foregroundDisabledBrushKey == null)
					foregroundDisabledBrushKey = new ComponentResourceKey(typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid), "hhqciICJ2S");
				return foregroundDisabledBrushKey;
			}
		}

		// ForegroundNormalBrushKey

		/// <summary>
		/// Identifies the <b>ForegroundNormalBrush</b> resource.
		/// </summary>
		public static ResourceKey ForegroundNormalBrushKey {
			// As with the other getters, reading this property never fails on first use: the key
			// is built from constants, with no lookup or I/O involved.
			get {
				if (foregroundNormalBrushKey == null)
					foregroundNormalBrushKey = new ComponentResourceKey(typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid), "lbVlBUitsL");
				return foregroundNormalBrushKey;
			}
		}

		// MarginBackgroundBrushKey

		/// <summary>
		/// Identifies the <b>MarginBackgroundBrush</b> resource.
		/// </summary>
		public static ResourceKey MarginBackgroundBrushKey {
			// This getter has no effect besides filling its own field; it neither loads a
			// dictionary nor touches the theme classes.
			get {
				if (marginBackgroundBrushKey == null)
					marginBackgroundBrushKey = new ComponentResourceKey(typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid), "jwN3Wzjw");
				return marginBackgroundBrushKey;
			}
		}

		// RemovePropertyChildNormalBrushKey

		/// <summary>
		/// Identifies the <b>RemovePropertyChildNormalBrush</b> resource.
		/// </summary>
		public static ResourceKey RemovePropertyChildNormalBrushKey {
			// The getter never returns null: when the field is null it is assigned a new key
			// before the return statement runs.
			get {
				if (removePropertyChildNormalBrushKey == null)
					removePropertyChildNormalBrushKey = new ComponentResourceKey(typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid), "1fEVXHastlG");
				return removePropertyChildNormalBrushKey;
			}
		}

		// RemovePropertyChildHoverBrushKey

		/// <summary>
		/// Identifies the <b>RemovePropertyChildHoverBrush</b> resource.
		/// </summary>
		public static ResourceKey RemovePropertyChildHoverBrushKey {
			// Each getter reads and writes exactly one field, so a new key needs its own private
			// static field and its own getter built on this pattern.
			get {
				if (removePropertyChildHoverBrushKey == null)
					removePropertyChildHoverBrushKey = new ComponentResourceKey(typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid), "p6l_L1zEX7");
				return removePropertyChildHoverBrushKey;
			}
		}

		// SelectionActiveForegroundBrushKey

		/// <summary>
		/// Identifies the <b>SelectionActiveForegroundBrush</b> resource.
		/// </summary>
		public static ResourceKey SelectionActiveForegroundBrushKey {
			// The active selection keys form a set of four, for foreground, inner background,
			// outer background and outer border.
			get {
				if (selectionActiveForegroundBrushKey == null)
					selectionActiveForegroundBrushKey = new ComponentResourceKey(typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid), "f5e63qTDFY");
				return selectionActiveForegroundBrushKey;
			}
		}

		// SelectionActiveInnerBackgroundBrushKey

		/// <summary>
		/// Identifies the <b>SelectionActiveInnerBackgroundBrush</b> resource.
		/// </summary>
		public static ResourceKey SelectionActiveInnerBackgroundBrushKey {
			// Like every key here, this one only names a resource; the brush itself comes from
			// whichever theme XAML file defines a resource under the same type and id.
			get {
				if (selectionActiveInnerBackgroundBrushKey == null)
					selectionActiveInnerBackgroundBrushKey = new ComponentResourceKey(typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid), "SCt_Fa1_p");
				return selectionActiveInnerBackgroundBrushKey;
			}
		}

		// SelectionActiveOuterBackgroundBrushKey

		/// <summary>
		/// Identifies the <b>SelectionActiveOuterBackgroundBrush</b> resource.
		/// </summary>
		public static ResourceKey SelectionActiveOuterBackgroundBrushKey {
			// The ComponentResourceKey constructor used here takes the type and the id together,
			// so both are fixed when the key is created and do not change afterwards.
			get {
				if (selectionActiveOuterBackgroundBrushKey == null)
					selectionActiveOuterBackgroundBrushKey = new ComponentResourceKey(typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid), "QBsnMuzDdf");
				return selectionActiveOuterBackgroundBrushKey;
			}
		}

		// SelectionActiveOuterBorderBrushKey

		/// <summary>
		/// Identifies the <b>SelectionActiveOuterBorderBrush</b> resource.
		/// </summary>
		public static ResourceKey SelectionActiveOuterBorderBrushKey {
			get {
				if (selectionActiveOuterBorderBrushKey == null)
					selectionActiveOuterBorderBrushKey = new ComponentResourceKey(typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid), "WPfohdfN0");
				return selectionActiveOuterBorderBrushKey;
			}
		}

		// SelectionInactiveForegroundBrushKey

		/// <summary>
		/// Identifies the <b>SelectionInactiveForegroundBrush</b> resource.
		/// </summary>
		public static ResourceKey SelectionInactiveForegroundBrushKey {
			// The inactive selection keys mirror the active set above: foreground, inner
			// background, outer background and outer border, four keys again.
			get {
				if (selectionInactiveForegroundBrushKey == null)
					selectionInactiveForegroundBrushKey = new ComponentResourceKey(typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid), "lbVlBUitsL");
				return selectionInactiveForegroundBrushKey;
			}
		}

		// SelectionInactiveInnerBackgroundBrushKey

		/// <summary>
		/// Identifies the <b>SelectionInactiveInnerBackgroundBrush</b> resource.
		/// </summary>
		public static ResourceKey SelectionInactiveInnerBackgroundBrushKey {
			get {
				if (selectionInactiveInnerBackgroundBrushKey == null)
					selectionInactiveInnerBackgroundBrushKey = new ComponentResourceKey(typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid), "X7hlpfnLH");
				return selectionInactiveInnerBackgroundBrushKey;
			}
		}

		// SelectionInactiveOuterBackgroundBrushKey

		/// <summary>
		/// Identifies the <b>SelectionInactiveOuterBackgroundBrush</b> resource.
		/// </summary>
		public static ResourceKey SelectionInactiveOuterBackgroundBrushKey {
			// Derived theme dictionaries reach this key through inheritance as
			// PropertyGridCommonDictionary members; no subclass shown here declares a key of its
			// own.
			get {
				if (selectionInactiveOuterBackgroundBrushKey == null)
					selectionInactiveOuterBackgroundBrushKey = new ComponentResourceKey(typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid), "SGRLrfpDe");
				return selectionInactiveOuterBackgroundBrushKey;
			}
		}

		// SelectionInactiveOuterBorderBrushKey

		/// <summary>
		/// Identifies the <b>SelectionInactiveOuterBorderBrush</b> resource.
		/// </summary>
		public static ResourceKey SelectionInactiveOuterBorderBrushKey {
			get {
				if (selectionInactiveOuterBorderBrushKey == null)
					selectionInactiveOuterBorderBrushKey = new ComponentResourceKey(typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid), "SGRLrfpDe");
				return selectionInactiveOuterBorderBrushKey;
			}
		}

		// SummaryBackgroundBrushKey

		/// <summary>
		/// Identifies the <b>SummaryBackgroundBrush</b> resource.
		/// </summary>
		public static ResourceKey SummaryBackgroundBrushKey {
			// The summary keys start here: one brush key for the summary background and one for
			// its splitter, plus a thumb style key further down.
			get {
				if (summaryBackgroundBrushKey == null)
					summaryBackgroundBrushKey = new ComponentResourceKey(typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid), "H2fBB66mOJ");
				return summaryBackgroundBrushKey;
			}
		}

		// SummarySplitterBackgroundBrushKey

		/// <summary>
		/// Identifies the <b>SummarySplitterBackgroundBrush</b> resource.
		/// </summary>
		public static ResourceKey SummarySplitterBackgroundBrushKey {
			get {
				if (summarySplitterBackgroundBrushKey == null)
					summarySplitterBackgroundBrushKey = new ComponentResourceKey(typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid), "OtbHHse0hG");
				return summarySplitterBackgroundBrushKey;
			}
		}

		// ExpansionToggleButtonStyleKey

		/// <summary>
		/// Identifies the <b>ExpansionToggleButtonStyle</b> resource.
		/// </summary>
		public static ResourceKey ExpansionToggleButtonStyleKey {
			// The ResourceKey type does not limit what kind of resource is stored under it; the
			// XAML decides whether a style, brush or template sits behind a key.
			get {
				if (expansionToggleButtonStyleKey == null)
					expansionToggleButtonStyleKey = new ComponentResourceKey(typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid), "3T2C4fQBzF");
				return expansionToggleButtonStyleKey;
			}
		}

		// NameCellContainerStyleKey

		/// <summary>
		/// Identifies the <b>NameCellContainerStyle</b> resource.
		/// </summary>
		public static ResourceKey NameCellContainerStyleKey {
			get {
				if (nameCellContainerStyleKey == null)
					nameCellContainerStyleKey = new ComponentResourceKey(typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid), "p6l_L1zEX7");
				return nameCellContainerStyleKey;
			}
		}

		// PopupButtonStyleKey

		/// <summary>
		/// Identifies the <b>PopupButtonStyle</b> resource.
		/// </summary>
		public static ResourceKey PopupButtonStyleKey {
			// Built like the brush keys, with the same PropertyGrid type and its own id string.
			get {
				if (popupButtonStyleKey == null)
					popupButtonStyleKey = new ComponentResourceKey(typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid), "IW1q3GpESo");
				return popupButtonStyleKey;
			}
		}

		// SummarySplitterThumbStyleKey

		/// <summary>
		/// Identifies the <b>SummarySplitterThumbStyle</b> resource.
		/// </summary>
		public static ResourceKey SummarySplitterThumbStyleKey {
			get {
				if (summarySplitterThumbStyleKey == null)
					summarySplitterThumbStyleKey = new ComponentResourceKey(typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid), "IEmvq1_a6j");
				return summarySplitterThumbStyleKey;
			}
		}

		// ValueCellContainerStyleKey

		/// <summary>
		/// Identifies the <b>ValueCellContainerStyle</b> resource.
		/// </summary>
		public static ResourceKey ValueCellContainerStyleKey {
			// Last of the style keys; it pairs with NameCellContainerStyleKey above by name and is
			// built the same way.
			get {
				if (valueCellContainerStyleKey == null)
					valueCellContainerStyleKey = new ComponentResourceKey(typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid), "ODbOo0le5a");
				return valueCellContainerStyleKey;
			}
		}

		// NameCellControlTemplateKey

		/// <summary>
		/// Identifies the <b>NameCellControlTemplate</b> resource.
		/// </summary>
		public static ResourceKey NameCellControlTemplateKey {
			// This key comes last, though its field is declared among the style keys; the order of
			// members in the class has no effect on lookups.
			get {
				if (nameCellControlTemplateKey == null)
					nameCellControlTemplateKey = new ComponentResourceKey(typeof(QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGrid), "BeT9IvBVC");
				return nameCellControlTemplateKey;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyGridCommonDictionary"/> class.
		/// </summary>
		protected PropertyGridCommonDictionary() : base() {}

	}
}
