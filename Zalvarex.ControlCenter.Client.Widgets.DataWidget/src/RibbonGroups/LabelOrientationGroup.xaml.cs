/*
 * Code-behind for the label orientation ribbon group; it only loads its XAML and adds no logic of
 * its own.
 */
namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.RibbonGroups
{
    using System.Windows;
    using Zalvarex.ControlCenter.Client.Components.IF;

    public partial class LabelOrientationGroup
    {
        public LabelOrientationGroup()
        {
            this.InitializeComponent();
        }
    }
}
