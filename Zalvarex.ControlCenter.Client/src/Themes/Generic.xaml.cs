/*
 * Code-behind whose constructor only runs InitializeComponent to load the markup-defined part of
 * this class.
 */
using Zalvarex.ControlCenter.Client.NodeTree;
using System.Windows.Threading;
using Zalvarex.ControlCenter.Client.Model;
using QuaneniaSoftware.Windows.Controls.Docking;


namespace Zalvarex.ControlCenter.Client.Themes
{
    public partial class Generic
    {
        public Generic()
        {
            InitializeComponent();
        }
    }
} 
