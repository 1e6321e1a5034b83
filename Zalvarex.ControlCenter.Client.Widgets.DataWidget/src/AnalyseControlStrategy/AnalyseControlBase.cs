using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using QuaneniaSoftware.Windows.Controls.Ribbon.Controls;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types;
using System.Windows.Threading;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.AnalyseControlStrategy
{
	public class AnalyseControlBase : UserControl, IAnalyseControl
	{
        /// <summary>
        /// Empty until a subclass assigns a help id; exposed only through the explicit
        /// IAnalyseControl.HelpId.
        /// </summary>
        protected string _helpId = "";
        /// <summary>
        /// Defaults to needing the full result; a subclass that can work from a preview result
        /// clears it.
        /// </summary>
        protected bool _needFullResult = true;
		private bool _supportMultipleElements = true;
        private AnalyseControlType _analyseControlType;
		/// <summary>
		/// Filled by InitRibbonGroups overrides; RibbonGroups hands out this same list, so callers
		/// see and can alter its contents.
		/// </summary>
		protected List<Group> _ribbonGroups = new List<Group>();
        protected IElement _currentElement;
        protected AnalyseMode _analyseMode;
        protected WidgetManager _widgetManager;

        /// <summary>
        /// The type of this anaylse control.
        /// </summary>
        public AnalyseControlType AnalyseControlType
        {
            get { return _analyseControlType; }
        }

        string IAnalyseControl.HelpId
        {
            get { return _helpId; }
        }

        /// <summary>
        /// The current selected element on this analyse control.
        /// </summary>
        public IElement CurrentElement
        {
            get { return _currentElement; }
        }

        /// <summary>
        /// If this analyse control needs a full result or can work with a preview result.
        /// </summary>
        public bool NeedFullResult
        {
            get { return _needFullResult; }
        }

        /// <summary>
		/// If this analyse control supports multiple elements or only one single element.
		/// This setting overides setting it corresponding to the AnalyseControlType parameter on the constructor.
        /// </summary>
        public bool SupportMultipleElements
        {
            get { return _supportMultipleElements; }
			set { _supportMultipleElements = value; }
        }

        public List<Group> RibbonGroups
        {
            get { return _ribbonGroups; }
        }

		public WidgetManager WidgetManager
		{
			get { return _widgetManager; }
			set { _widgetManager = value; }
		}
        #region ctor

        /// <summary>
        /// Default ctor.
        /// Supports design view.
        /// </summary>
        public AnalyseControlBase() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyseControlBase"/> class.
        /// </summary>
        /// <param name="analyseMode">The analyse mode.</param>
        /// <param name="widgetManager">This will enable you, to fire standard events and have access to common variables and objects.</param>
        /// <param name="analyseControlType">Setting this will automatically manage scalability.</param>
        public AnalyseControlBase(AnalyseMode analyseMode, WidgetManager widgetManager, AnalyseControlType analyseControlType)
        {
            // In the designer the constructor returns here, so the manager, mode, type and ribbon
            // groups keep their defaults and nothing is initialised.
            if (bool.Parse(DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue.ToString()))
                return;

            _widgetManager = widgetManager;
            // The multi-element flag is derived from the type even for preview controls, before
            // the preview return; a later set of SupportMultipleElements overrides it.
            _supportMultipleElements = AnalyseControlSupportsMultipleElements(analyseControlType);
            _analyseMode = analyseMode;

            // A preview control stops after storing the mode and the multi-element flag, so its
            // AnalyseControlType stays at the enum default and InitRibbonGroups never runs; ribbon
            // groups exist only for non-preview controls.
            if (_analyseMode == AnalyseMode.Preview)
                return;

            _analyseControlType = analyseControlType;
            // This is a virtual call from the base constructor, so an override runs before the
            // subclass constructor body and sees its fields still unset.
            InitRibbonGroups();
        }
        #endregion ctor

        #region methods
        /// <summary>
        /// Subclasses add their ribbon tool groups to _ribbonGroups here; it runs once per
        /// non-preview construction.
        /// </summary>
        protected virtual void InitRibbonGroups() { }

        /// <summary>
        /// Adds the data which should be displayed.
        /// </summary>
        /// <returns>True if the analysis was successful.</returns>
        public virtual bool AddElement(IElement element)
        {
            // The base accepts every element without storing it; subclasses that show data
            // override this.
            return true;
        }

        /// <summary>
        /// Removes the element with the key specified.
        /// </summary>
        /// <param name="elementBasics"></param>
        /// <returns>true if the element was successfully removed, otherwise false.</returns>
        public virtual bool RemoveElement(IElementBasics elementBasics)
        {
            return true;
        }

        /// <summary>
        /// Removes all elements from this analyse control.
        /// </summary>
        /// <returns>true if the elements were successfully removed, otherwise false.</returns>
        public virtual bool RemoveAllElements()
        {
            return true;
        }

        /// <summary>
        /// Returns the UserControl for this IAnalyseControl.
        /// </summary>
        /// <returns></returns>
        public UserControl GetAnalyseControl()
        {
            // The control is its own view, so the interface returns this instance.
            return this;
        }

        /// <summary>
        /// Is called when any property of the DataResultPacket of the Element changes.
        /// </summary>
        /// <returns>true if the data was successfully updated, otherwise false.</returns>
        public bool UpdateData(IElement element)
        {
            // Result-related properties are refreshed before ranges, so range handling in a
            // subclass can rely on the updated result. UpdateData is not virtual; subclasses
            // change it through these two hooks.
            UpdateDataResultRelatedProperties(element);
            HandleRanges(element);
            // Always reports success, whatever the two hooks return.
            return true;
        }

        /// <summary>
        /// Is called when the ElementInfo-Object modifies. There are sometimes settings which are more easily updated with the ElementInfo
        /// object directly. I.e. RASource.IsUsedForSpc.
        /// </summary>
        /// <returns>true if the data was successfully updated, otherwise false.</returns>
        public virtual bool HandleElementInfoChanged(IElement element)
        {
            // An ElementInfo change only re-evaluates the ranges; the result-related properties
            // are left as they are.
            HandleRanges(element);
            return true;
        }

        /// <summary>
        /// Updates the name of the specified Element.
        /// </summary>
        /// <param name="element">The element.</param>
        public virtual void UpdateElementName(IElement element)
        {
        }

        /// <summary>
        /// Is called when the data changes to enable preview analysen
        /// </summary>
        public virtual void ApplyPreviewData()
        {
        }

        /// <summary>
        /// Updates data result related properties of the element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>If the operation was successfule.</returns>
        protected virtual bool UpdateDataResultRelatedProperties(IElement element)
        {
            // A null element or one without ElementInfo yields false, so overrides calling the
            // base can stop early on it.
            if (element == null || element.ElementInfo == null)
                return false;

            return true;
        }
        /// <summary>
        /// Handles the ranges. These can be spec limits, LCL, UCL or optimum
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns></returns>
        protected virtual bool HandleRanges(IElement element)
        {
            // Same guard as for the result-related properties: false for a null element or missing
            // ElementInfo.
            if (element == null || element.ElementInfo == null)
                return false;

            return true;
        }

        /// <summary>
        /// Tells whether the specified type of analyse control supports multiple elements.
        /// </summary>
        /// <param name="analyseControlType">Type of the analyse control.</param>
        /// <returns></returns>
        internal static bool AnalyseControlSupportsMultipleElements(AnalyseControlType analyseControlType)
        {
            // Only line and bar charts accept several elements; every other type, including any
            // added later to the enum, falls to single-element.
            switch (analyseControlType)
            {
                case AnalyseControlType.LineChart:
                    {
                        return true;
                    }
                case AnalyseControlType.BarChart:
                    {
                        return true;
                    }
                default:
                    {
                        return false;
                    }
            }
        }

        /// <summary>
        /// Gets the color that was assigned to the specified element.
        /// </summary>
        /// <param name="elementBasicsKey">The key of the element basics.</param>
        /// <returns>Returns the color that has been assigned to the specified element</returns>
        public virtual SolidColorBrush GetElementColor(string elementBasicsKey)
        {
            // Fallback when a subclass assigns no per-element colours: every key, known or not,
            // gets black.
            return Brushes.Black;
        }

        /// <summary>
        /// Gets called when an AnalyseControl is about to be destroyed.
        /// </summary>
        public virtual void Destroy()
        {
        }
        #endregion
	}
}
