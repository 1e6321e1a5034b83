/*
 * Shows one of two images depending on whether node tree filtering is on. It attaches to FilterOn
 * and FilterOff on the shared filter events object. FilterOn makes the "on" image visible and
 * hides the "off" image; FilterOff does the reverse.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Zalvarex.ControlCenter.Client.NodeTree
{
    /// <summary>
    /// Interaction logic for ShowButtonControl.xaml
    /// </summary>
    public partial class ShowButtonControl : UserControl
    {
        private NodeTreeFilterEvents _nodeTreeFilterEvents;
        private BitmapImage _filterOnImage;
        private BitmapImage _filterOffImage;
       
        //#####################################################################################
        public ShowButtonControl()
        {
            InitializeComponent();

            // Uses the shared instance, so raising FilterOn or FilterOff from anywhere updates
            // this control.
            _nodeTreeFilterEvents = NodeTreeFilterEventController.FilterEvents;
            _nodeTreeFilterEvents.FilterOn += new FilterOnEventHandler(nodeTreeFilterEvents_FilterOn);
            _nodeTreeFilterEvents.FilterOff += new FilterOffEventHandler(nodeTreeFilterEvents_FilterOff);            
        }

        void nodeTreeFilterEvents_FilterOff(object sender, EventArgs e)
        {
            // Hidden keeps the image's layout space, unlike Collapsed, so switching images does
            // not move the surrounding layout.
            _imgShowFilterOn.Visibility = Visibility.Hidden;
            _imgShowFilterOff.Visibility = Visibility.Visible;
        }

        void nodeTreeFilterEvents_FilterOn(object sender, EventArgs e)
        {
            _imgShowFilterOff.Visibility = Visibility.Hidden;
            _imgShowFilterOn.Visibility  = Visibility.Visible;
        }
    }
}
