/*
 * A WPF control that reports itself as a Space component and owns a property grid showing its
 * size. A SizeChanged handler keeps the grid's Height and Width equal to the control's rendered
 * size. The grid is created in the constructor before that handler is attached, so the handler
 * never finds it missing. Enable and Disable register and unregister this widget's help ID with
 * the shared HelpManager.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition;
using Zalvarex.ControlCenter.Client.Components;
using Zalvarex.ControlCenter.Client.Components.IF;
using Zalvarex.ControlCenter.Client.Widgets.Space.IF;
using Zalvarex.ControlCenter.Client.Utility;

namespace Zalvarex.ControlCenter.Client.Widgets.Space
{
    public partial class Space : UserControl, ISpace, IComponent, IActivator, IPropertyView
    {
        private const string HELP_ID = "WI2002";
        private SpacePropertyGrid _spacePropGrid;
        
        public Space()
        {
            InitializeComponent();

            // The control has not been laid out yet at this point. ActualHeight and ActualWidth
            // are therefore zero, and the grid starts at 0 by 0 until the first SizeChanged.
            _spacePropGrid = new SpacePropertyGrid(this);

            SizeChanged += new SizeChangedEventHandler(Space_SizeChanged);
        }

        void Space_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Sizes are rounded to whole units, so 120.6 becomes 121. Each assignment raises
            // PropertyChanged, which lets the grid refresh.
            _spacePropGrid.Properties.Height = Math.Round(ActualHeight,0);
            _spacePropGrid.Properties.Width = Math.Round(ActualWidth,0);
        }

        #region IData Members
        public ComponentType Type
        {
            get { return ComponentType.Space; }
        }
        #endregion

        #region IActivator Members
        public InteractionMode InteractionMode
        {
            get
            {
                // Always reports view mode. The setter keeps nothing that is assigned to it.
                return InteractionMode.View;
            }
            set
            {
                
            }
        }

        public void OnDestroy()
        {
        }

        #endregion

        #region IWorkItem Members

        public void Enable()
        {
            // Enable registers and Disable unregisters the same HELP_ID with the single
            // HelpManager instance.
            HelpManager.Instance.Register(HELP_ID);
        }
        public void Disable()
        {
            HelpManager.Instance.Unregister(HELP_ID);
        }

        #endregion

        #region IPropertyView Members

        public UserControl PropertyView
        {
            // The same grid instance is returned for the whole life of the control.
            get { return _spacePropGrid; }
        }

        #endregion
    }
}
