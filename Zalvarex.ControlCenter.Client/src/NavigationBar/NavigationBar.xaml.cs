using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using Zalvarex.ControlCenter.Client.IF;
using Zalvarex.ControlCenter.Client.Model;
using Zalvarex.ControlCenter.Client.NodeTree;
using Zalvarex.ControlCenter.Client.Components;
using QuaneniaSoftware.Windows.Controls.Navigation;
using System.Windows.Media;
using Zalvarex.ControlCenter.Client.Utility;
using System.Windows.Media.Imaging;
using Zalvarex.ControlCenter.Services.Logger;
using System.Windows.Threading;
using System.Windows.Interop;
using System.Windows.Media.Effects;
using System.Collections.Generic;
using System.ComponentModel;
using Zalvarex.ControlCenter.Client.Components.IF;
using Zalvarex.ControlCenter.SharedData;
using Zalvarex.ControlCenter.Client.Dialogs.Privileges;



namespace Zalvarex.ControlCenter.Client.NavigationBar
{
    /// <summary>
    /// The class, that manages the content of the NavigationBar.
    /// </summary>
    [Export("NavigationBar", typeof(INavigationBar))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class NavigationBar : QuaneniaSoftware.Windows.Controls.Navigation.NavigationBar, INavigationBar
    {
        /// <summary>
        /// MEF imports are lazy, so the shell and property view manager are only resolved on first
        /// use, after ComposePart has run.
        /// </summary>
        [Import("ShellView")]
        private Lazy<IShellView> _shellView;
        private IShellView ShellView { get { return _shellView.Value; } }

        [Import("PropertyViewManager")]
        private Lazy<IPropertyViewManager> _propertyViewManager;
        private IPropertyViewManager PropertyViewManager { get { return _propertyViewManager.Value; } }


        /// <summary>
        /// Stays null until Loaded has run; a node selection arriving before that would throw in
        /// OnNodeSelectionChanged.
        /// </summary>
        private NodePropertyView _nodePropertyView;

        /// <summary>
        /// An event that clients can use to be notified whenever the selection of a node has changed.
        /// </summary>
        public event EventHandler<NodeSelectionChangedEventArgs> NodeSelectionChanged;

        /// <summary>
        /// An event that clients can use to be notified whenever a node or group was double clicked.
        /// </summary>
        public event EventHandler<NodeDoubleClickedEventArgs> NodeDoubleClicked;

        /// <summary>
        /// An event that clients can use to be notified whenever the selection of a group has changed.
        /// </summary>
        public event EventHandler<GroupSelectionChangedEventArgs> GroupSelectionChanged;

        /// <summary>
        /// An event that clients can use to be notified whenever a group was double clicked.
        /// </summary>
        public event EventHandler<GroupDoubleClickedEventArgs> GroupDoubleClicked;
        

        /// <summary>
        /// Add a navigation expander.
        /// </summary>
        /// <param name="title"></param>
        /// <param name="ImageSourceLarge"></param>
        /// <param name="ImageSourceSmall"></param>
        /// <param name="content"></param>
        public void AddExpander(string title, ImageSource ImageSourceLarge, ImageSource ImageSourceSmall, UserControl content)
        {
            // Create new NavigationPane and Add StackPanel into expander
            NavigationPane NP = new NavigationPane();

            NP.Title = title;
            NP.ImageSourceLarge = ImageSourceLarge;
            NP.ImageSourceSmall = ImageSourceSmall;
            NP.IsExpanded = true;
            NP.Content = content;

            // The bar's minimum width only ever grows to fit the widest pane added; removing a
            // pane does not shrink it again.
            if (this.MinWidth < content.MinWidth)
                this.MinWidth = content.MinWidth;

            _navigationBar.Items.Add(NP);
            Logger.Instance.Information(Priority.Medium, string.Format("Navigation-Pane added: {0}", NP.Title));
        }

        /// <summary>
        /// Removes a navigation expander.
        /// </summary>
        /// <param name="content"></param>
        public void RemoveExpander(UserControl content)
        {

            // The loop breaks right after removing an item, so the collection is never enumerated
            // again after it changes, which would throw.
            foreach (NavigationPane navigationPane in _navigationBar.Items)
            {
                if (navigationPane.Content == content)
                {
                    // set the content to null so that it really gets disposed
                    navigationPane.Content = null;
                    _navigationBar.Items.Remove(navigationPane);
                    // After a removal the first remaining pane is selected; when no panes are
                    // left, SelectedIndex is left alone.
                    if (_navigationBar.Items.Count > 0)
                        _navigationBar.SelectedIndex = 0;
                    Logger.Instance.Information(Priority.Medium, string.Format("Navigation-Pane removed: {0}", navigationPane.Title));
                    break;
                }
            }


        }



        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public NavigationBar()
        {
            try
            {
                InitializeComponent();

                // In the designer the constructor stops here, so no composition, node tree or
                // handlers are set up.
                if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
                    return;

                // Import components.
                ComponentManager.Instance.ComposePart(this);

                // Create the NodeTree.
                var nodeTreeControl = new NodeTreeControl();
                nodeTreeControl.NodeSelectionChanged += OnNodeSelectionChanged;
                nodeTreeControl.NodeDoubleClicked += OnNodeDoubleClicked;
                nodeTreeControl.GroupSelectionChanged += OnGroupSelectionChanged;
                nodeTreeControl.GroupDoubleClicked += OnGroupDoubleClicked;

                // Add the NodeTree.
                _navigationContent.Content = nodeTreeControl;

                //handle loading event
                Loaded += OnLoaded;

                // Logs only when construction succeeded; failures go to the exception log below
                // and are then rethrown.
                Logger.Instance.Information(Priority.Medium, "NavigationBar created.");
            }
            catch (Exception ex)
            {
                Logger.Instance.Exception(ex);
                // Rethrowing with "throw ex" resets the stack trace to this line; the logged
                // exception still holds the original trace.
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// Outside listeners are told first, then the property view is updated with the newly
        /// selected node.
        /// </summary>
        private void OnNodeSelectionChanged(object sender, NodeSelectionChangedEventArgs e)
        {
            if (NodeSelectionChanged != null)
            {
                NodeSelectionChanged(this, e);
            }
            _nodePropertyView.NodeSelectionChanged(e.SelectedNode);
        }

        private void OnNodeDoubleClicked(object sender, NodeDoubleClickedEventArgs e)
        {
            if (NodeDoubleClicked != null)
            {
                NodeDoubleClicked(this, e);
            }        
        }

        private void OnGroupSelectionChanged(object sender, GroupSelectionChangedEventArgs e)
        {
            if (GroupSelectionChanged != null)
            {
                GroupSelectionChanged(this, e);
            }
        }

        private void OnGroupDoubleClicked(object sender, GroupDoubleClickedEventArgs e)
        {
            if (GroupDoubleClicked != null)
            {
                GroupDoubleClicked(this, e);
            }
        }


        /// <summary>
        /// The property view is created and registered only once the control is loaded, because
        /// PropertyViewManager is an imported part resolved on demand.
        /// </summary>
        private void OnLoaded(object sender, EventArgs e)
        {
            _nodePropertyView = new NodePropertyView();
            // Pack-style relative URI into this client assembly's resources; the image has to be
            // compiled in as a resource there.
            ImageSource imageSource = new BitmapImage(new Uri("/Zalvarex.ControlCenter.Client;Component/Images/gear_16.png", UriKind.Relative));
            PropertyViewManager.RegisterPropertyView(_nodePropertyView, "Node_Properties", "Node Properties", imageSource);    
        }
    }
}
