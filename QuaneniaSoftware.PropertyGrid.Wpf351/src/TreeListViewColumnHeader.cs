#region Using Directives

using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

#endregion

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid
{
    /// <summary>Represents a column header.</summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class TreeListViewColumnHeader : ButtonBase
    {
        /// <summary>Identifies the IsMouseOverSplitter dependency property.</summary>
        public static readonly DependencyProperty IsMouseOverSplitterProperty = DependencyProperty.Register("IsMouseOverSplitter", typeof(bool), typeof(TreeListViewColumnHeader), new FrameworkPropertyMetadata(false));

        /// <summary>Initializes static members of the <see cref="TreeListViewColumnHeader" /> class.</summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        static TreeListViewColumnHeader()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListViewColumnHeader), new FrameworkPropertyMetadata(typeof(TreeListViewColumnHeader)));
        }

        /// <summary>Gets or sets a value indicating whether the mouse is over the header splitter.</summary>
        public bool IsMouseOverSplitter
        {
            get { return (bool)this.GetValue(TreeListViewColumnHeader.IsMouseOverSplitterProperty); }
            set { this.SetValue(TreeListViewColumnHeader.IsMouseOverSplitterProperty, value); }
        }
    }
}
