/*
 * Code-behind for a busy indicator that runs its rotate storyboard only while the control is
 * visible.
 */
namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.Resources
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    public partial class BusyImage
    {
        public BusyImage()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Starts the storyboard when the control becomes visible and stops it when it is hidden.
        /// </summary>
        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var storyBoard = (Storyboard)this.FindResource("rotate");
            if ((bool)e.NewValue)
            {
                storyBoard.Begin();
            }
            else
            {
                storyBoard.Stop();
            }
        }
    }
}
