/*
 * The property panel for one Space. It builds a SpaceProperties from the control's current size
 * and gives it to _propGrid as the object to display.
 */
using System.Windows;
using System.Windows.Controls;

namespace Zalvarex.ControlCenter.Client.Widgets.Space
{
    public partial class SpacePropertyGrid : UserControl
    {
        private Space _spacer;
        private SpaceProperties _spaceProps;

        public SpacePropertyGrid(Space space)
        {
            InitializeComponent();

            _spacer = space;
            _spaceProps = new SpaceProperties(_spacer.ActualHeight, _spacer.ActualWidth);

            _propGrid.SelectedObject = _spaceProps;

        }

        public SpaceProperties Properties
        {
            get
            {
                return _spaceProps;
            }
            set
            {
                // Only the stored field changes. _propGrid.SelectedObject is not reassigned.
                _spaceProps = value;
            }
        }
    }
}
