using System.Windows;
using System.Windows.Controls;

namespace Zalvarex.ControlCenter.Client.Utility
{
    /// <summary>
    /// A RichTextBox that refuses drag and drop: it takes no drop and leaves the drag events
    /// unhandled, so they go on to its parents.
    /// </summary>
    public class DragDisabledRichTextBox : RichTextBox
    {
        protected override void OnDragEnter(DragEventArgs e)
        {
            e.Effects = DragDropEffects.None;
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            e.Effects = DragDropEffects.None;
        }

        protected override void OnDrop(DragEventArgs e)
        {
            e.Effects = DragDropEffects.None;
        }
    }
}
