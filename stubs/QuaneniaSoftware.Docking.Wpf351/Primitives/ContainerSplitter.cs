// Stand-in for the control suite's container splitter: the bar beside a docked container that resizes it when dragged.
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace QuaneniaSoftware.Windows.Controls.Docking.Primitives
{
    public class ContainerSplitter : Thumb
    {
        private const double MinimumSize = 20;
        private readonly ToolWindowContainer _container;

        internal ContainerSplitter(ToolWindowContainer container)
        {
            _container = container;
            DragDelta += OnDragDelta;
        }

        /// <summary>Lays the splitter along the side of the container that faces the rest of the dock site.</summary>
        internal void Orient()
        {
            bool vertical = _container.Direction == Direction.Left || _container.Direction == Direction.Right;
            Width = vertical ? 4 : double.NaN;
            Height = vertical ? double.NaN : 4;
            Cursor = vertical ? Cursors.SizeWE : Cursors.SizeNS;
        }

        private void OnDragDelta(object sender, DragDeltaEventArgs e)
        {
            switch (_container.Direction)
            {
                case Direction.Left:
                    _container.Width = Math.Max(MinimumSize, _container.ActualWidth + e.HorizontalChange);
                    break;
                case Direction.Right:
                    _container.Width = Math.Max(MinimumSize, _container.ActualWidth - e.HorizontalChange);
                    break;
                case Direction.Top:
                    _container.Height = Math.Max(MinimumSize, _container.ActualHeight + e.VerticalChange);
                    break;
                case Direction.Bottom:
                    _container.Height = Math.Max(MinimumSize, _container.ActualHeight - e.VerticalChange);
                    break;
            }
        }
    }
}
