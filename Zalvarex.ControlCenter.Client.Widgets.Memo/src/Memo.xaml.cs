using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;
using QuaneniaSoftware.Windows.Controls.Ribbon.Controls;
using QuaneniaSoftware.Windows.Controls.Ribbon.Input;
using Zalvarex.ControlCenter.Client.Widgets.Memo;
using Zalvarex.ControlCenter.Client.Widgets.Memo.IF;
using Zalvarex.ControlCenter.Client.Components.IF;
using Zalvarex.ControlCenter.Client.Utility;
using Zalvarex.ControlCenter.Client.Widgets.Memo.Properties; 

namespace Zalvarex.ControlCenter.Client.Widgets.Memo
{
    /// <summary>
    /// Interaction logic for Memo.xaml
    /// </summary>
    public partial class Memo: IMemo
    {
        #region Members

        private const string HELP_ID = "WI5000";

        private MemoGroup _memoGroup = new MemoGroup();
        private MemoPropertyGrid _memoPropGrid;

        private InteractionMode _interactionMode;
        private bool _isModified = false;

        #endregion


        #region Construction

        /// <summary>
        /// Initializes a new instance of the Memo class.
        /// </summary> 
        public Memo()
        {
            // Registration runs before InitializeComponent, so it is already in place when the
            // XAML elements are created.
            MemoCommands.RegisterUIProvidersForNonRibbonCommands();

            InitializeComponent();

            CommandBindings.Add(new CommandBinding(MemoCommands.FontFamily, OnFontFamilyExecute, OnFontFamilyCanExecute));
            CommandBindings.Add(new CommandBinding(MemoCommands.FontSize, OnFontSizeExecute, OnFontSizeCanExecute));	
            CommandBindings.Add(new CommandBinding(MemoCommands.ApplyDefaultForeground, OnApplyDefaultForegroundExecute));	
            CommandBindings.Add(new CommandBinding(MemoCommands.ApplyForeground, OnApplyForegroundExecute, OnApplyForegroundCanExecute));
            
            // _ribbonGroups is a field initializer, which runs before this constructor body, so
            // the list exists here. The group added is what RibbonGroups hands out.
            _ribbonGroups.Add(_memoGroup);
            _memoPropGrid = new MemoPropertyGrid(this);


            // Keeps the property grid's size in step with this control. See Memo_SizeChanged.
            SizeChanged += new SizeChangedEventHandler(Memo_SizeChanged);
        }

        #endregion


        #region Internal

        private MemoryStream _previewStream;

        /// <summary>
        /// Gets a value indicating whether preview mode is active.
        /// </summary>
        public bool IsPreviewModeActive
        {
            get
            {
                // The saved snapshot is the only preview flag. It exists from ActivatePreviewMode
                // until DeactivatePreviewMode.
                return (_previewStream != null);
            }
        }
        
        /// <summary>
        /// Gets/sets the font family of the selection.
        /// </summary>
        public System.Windows.Media.FontFamily SelectionFontFamily
        {
            get
            {
                // A null font family would imply that more than one different value has been found in the selection
                var value = _memo.Selection.GetPropertyValue(TextElement.FontFamilyProperty);
                if (value == DependencyProperty.UnsetValue)
                    return null;

                return (System.Windows.Media.FontFamily)value;
            }
            set
            {
                // A null from the getter means the selection has mixed families. Ignoring null
                // lets that value round-trip without flattening the selection to one family.
                if (value != null)
                    _memo.Selection.ApplyPropertyValue(TextElement.FontFamilyProperty, value);
            }
        }
        
        /// <summary>
        /// Gets/sets the font size of the selection.
        /// </summary>
        public double SelectionFontSize
        {
            get
            {
                // NaN would imply that more than one different value has been found in the selection
                var value = _memo.Selection.GetPropertyValue(TextElement.FontSizeProperty);
                if (value == DependencyProperty.UnsetValue)
                    return double.NaN;

                return (double)value;
            }
            set
            {
                // NaN would imply that no preview mode value, so don't do anything
                if (!Double.Equals(value, double.NaN))
                    _memo.Selection.ApplyPropertyValue(TextElement.FontSizeProperty, value);
            }
        }
       
        /// <summary>
        /// Gets/sets the foreground of the selection.
        /// </summary>
        public System.Windows.Media.Brush SelectionForeground
        {
            get
            {
                // A null value would imply that more than one different value has been found in the selection
                var value = _memo.Selection.GetPropertyValue(TextElement.ForegroundProperty);
                if (value == DependencyProperty.UnsetValue)
                    return null;

                return (System.Windows.Media.Brush)value;
            }
            set
            {
                // Null never clears the foreground. It applies Red, so "no brush" from either
                // foreground command paints the selection red.
                _memo.Selection.ApplyPropertyValue(TextElement.ForegroundProperty, value != null ? value : Brushes.Red);
            }
        }     

        /// <summary>
        /// Turns on preview mode.
        /// </summary>
        public void ActivatePreviewMode()
        {
            // Save the current settings so we can reset them (if needed)
            // This is one way to implement preview mode (you can just as easily
            // do it manually).  This implementation applies and removes preview
            // values without dirtying the document, calling the command, updating
            // the undo stack, or raising the changed event.  At the same time,
            // it allows you to preview any type of value (including complex values).

            if (_previewStream == null)
            {
                // If there is no selection, select a character to preview
                if (_memo.Selection.IsEmpty)
                {
                    // First, try selecting a character to the right (which won't
                    // exist when at the end of a line). 
                    if (_memo.Selection.End != _memo.Selection.End.DocumentEnd)
                        EditingCommands.SelectRightByCharacter.Execute(null, this);
                    
                    // If that didn't select anything, try to select a character
                    // to the left (only fails if at the start of the document)
                    else if (_memo.Selection.Start != _memo.Selection.Start.DocumentStart)
                        EditingCommands.SelectLeftByCharacter.Execute(null, this);
                    
                    // Otherwise, there is no selection
                }

                // Only the first preview of a session takes a snapshot. Later previews change the
                // selection again, but cancelling still restores the state from before the first
                // preview.
                _previewStream = new MemoryStream();
                // The snapshot is taken after the selection is widened, so the restore covers the
                // same range that the preview changes.
                _memo.Selection.Save(_previewStream, DataFormats.Xaml);
            }
        }
        
        /// <summary>
        /// Turns off preview mode.
        /// </summary>
        /// <param name="restoreOldSettings">Whether to restore the saved settings.</param>
        public void DeactivatePreviewMode(bool restoreOldSettings)
        {
            if (_previewStream != null)
            {
                if (restoreOldSettings)
                {
                    // Save leaves the stream positioned at its end. Without the rewind, Load would
                    // read nothing.
                    _previewStream.Position = 0;
                    _memo.Selection.Load(_previewStream, DataFormats.Xaml);
                }
                // Dropping the stream is what ends preview mode. Executed passes false, so the
                // previewed formatting stays and the final value is applied over it.
                _previewStream.Dispose();
                _previewStream = null;
            }
        }
        
        /// <summary>
        /// Called when the FontFamily RoutedCommand Command is executed.
        /// </summary>
        private void OnFontFamilyExecute(object sender, ExecutedRoutedEventArgs e)
        {
            var valueParameter = e.Parameter as FontFamilyValueCommandParameter;
            if (valueParameter != null)
            {
                // Only Value is checked, whatever the action, and a null Value passes. An unknown
                // name aborts before any preview state changes.
                if ((valueParameter.Value != null) && (!FontFamilyComboBox.IsValidFontFamilyName(valueParameter.Value.Source)))
                {
                    MessageBox.Show(string.Format(Properties.Resources.ErrFontFamilyNotExists, valueParameter.Value), Properties.Resources.TitleSelectFontFamily, MessageBoxButton.OK,  MessageBoxImage.Warning, MessageBoxResult.OK);
                    // The command is marked handled even after a failure, so it does not route on
                    // to other bindings.
                    e.Handled = true;
                    return;
                }

                switch (valueParameter.Action)
                {
                    case ValueCommandParameterAction.Executed:
                        DeactivatePreviewMode(false);
                        SelectionFontFamily = valueParameter.Value;
                        break;

                    case ValueCommandParameterAction.Previewed:
                        ActivatePreviewMode();
                        SelectionFontFamily = valueParameter.PreviewValue;
                        break;

                    case ValueCommandParameterAction.PreviewCanceled:
                        DeactivatePreviewMode(true);
                        break;
                }
                
                e.Handled = true;
            }
        }

        /// <summary>
        /// Called when the FontFamily RoutedCommand Command is queried for its enabled state.
        /// </summary>
        private void OnFontFamilyCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var valueParameter = e.Parameter as FontFamilyValueCommandParameter;
            // During a preview, the current value is not reported back. Otherwise the previewed
            // font would be shown as the selection's real value.
            if (valueParameter != null && !IsPreviewModeActive)
            {
                valueParameter.UpdatedValue = SelectionFontFamily;
                valueParameter.Handled = true;
            }			

            // These commands are always enabled. CanExecute is used here only to push the
            // selection's current value into the parameter.
            e.CanExecute = true;
        }
        
        /// <summary>
        /// Called when the FontSize RoutedCommand Command is executed.
        /// </summary>
        private void OnFontSizeExecute(object sender, ExecutedRoutedEventArgs e)
        {
            var valueParameter = e.Parameter as DoubleValueCommandParameter;
            if (valueParameter != null)
            {
                // A size that failed to convert arrives as an exception on the parameter. It is
                // reported and then swallowed, with no change to the selection or the preview
                // state.
                if (valueParameter.ConversionException != null)
                {
                    MessageBox.Show(valueParameter.ConversionException.Message, Properties.Resources.TitleSelectFontSize, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                    e.Handled = true;
                    return;
                }

                switch (valueParameter.Action)
                {
                    case ValueCommandParameterAction.Executed:
                        DeactivatePreviewMode(false);
                        SelectionFontSize = valueParameter.Value;
                        break;

                    case ValueCommandParameterAction.Previewed:
                        ActivatePreviewMode();
                        SelectionFontSize = valueParameter.PreviewValue;
                        break;

                    case ValueCommandParameterAction.PreviewCanceled:
                        DeactivatePreviewMode(true);
                        break;
                }
                
                e.Handled = true;
            }
        }

        /// <summary>
        /// Called when the FontSize RoutedCommand Command is queried for its enabled state.
        /// </summary>
        private void OnFontSizeCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var valueParameter = e.Parameter as DoubleValueCommandParameter;
            if (valueParameter != null)
            {
                // Unlike the family and foreground handlers, this one reports even while a preview
                // is active.
                valueParameter.UpdatedValue = SelectionFontSize;
                valueParameter.Handled = true;
            }
            
            e.CanExecute = true;
        }

        /// <summary>
        /// Called when the ApplyForeground RoutedCommand Command is queried for its enabled state.
        /// </summary>
        private void OnApplyForegroundCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var valueParameter = e.Parameter as BrushValueCommandParameter;
            if (valueParameter != null && !IsPreviewModeActive)
            {
                valueParameter.UpdatedValue = SelectionForeground;
                valueParameter.Handled = true;
            }			

            e.CanExecute = true;
        }

        /// <summary>
        /// Called when the ApplyForeground RoutedCommand Command is executed.
        /// </summary>
        private void OnApplyForegroundExecute(object sender, ExecutedRoutedEventArgs e)
        {
            var valueParameter = e.Parameter as BrushValueCommandParameter;
            if (valueParameter != null)
            {
                switch (valueParameter.Action)
                {
                    case ValueCommandParameterAction.Executed:
                        DeactivatePreviewMode(false);
                        SelectionForeground = valueParameter.Value;
                        // Only a committed colour becomes the new default. Previews never touch
                        // the default-foreground button.
                        UpdateApplyDefaultForegroundSmallImageSource(valueParameter.Value);
                        break;
                    
                    case ValueCommandParameterAction.Previewed:
                        ActivatePreviewMode();
                        SelectionForeground = valueParameter.PreviewValue;
                        break;
                    
                    case ValueCommandParameterAction.PreviewCanceled:
                        DeactivatePreviewMode(true);
                        break;
                }
            }
            else
            {
                // Simulate CommandParameter being Color.Empty
                SelectionForeground = null;
                UpdateApplyDefaultForegroundSmallImageSource(null);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Updates the ImageSourceSmall of the ApplyDefaultForeground in the RoutedUI helper class.
        /// </summary>
        private void UpdateApplyDefaultForegroundSmallImageSource(Brush brush)
        {
            // Bail if we already have the current color applied
            if (MemoCommands.ApplyDefaultForeground.Tag == brush)
                return;
            // Tag holds the brush that OnApplyDefaultForegroundExecute reapplies. The check above
            // compares references, so two equal colours held in different brush instances still
            // rebuild the icon.
            MemoCommands.ApplyDefaultForeground.Tag = brush;

            // We do not want a monochromatic icon (i.e. ColorCommandParameterPortion.Foreground)
            // because it would show up solid rather than gradient, so dynamically create
            // a DrawingImage to apply the current color
            DrawingImage drawingImage = new DrawingImage();
            DrawingGroup drawingGroup = new DrawingGroup();
            drawingImage.Drawing = drawingGroup;

            // Add the image drawing
            ImageDrawing imageDrawing = new ImageDrawing(
                new BitmapImage(new Uri("pack://application:,,,/Zalvarex.ControlCenter.Client.Widgets.DataWidget;component/Images/FontColor16.png")),
                new Rect(0, 0, 16, 16));
            // Children draw in order. The bitmap goes first, so the colour bar added next is
            // painted over it.
            drawingGroup.Children.Add(imageDrawing);

            // Add the geometry drawing
            GeometryDrawing geometryDrawing = new GeometryDrawing();
            // With no brush the bar is transparent, and the plain bitmap shows through.
            geometryDrawing.Brush = brush ?? Brushes.Transparent;
            drawingGroup.Children.Add(geometryDrawing);
            
            // Create the geometry
            RectangleGeometry rectangleGeometry = new RectangleGeometry(new Rect(0, 12, 16, 4));
            geometryDrawing.Geometry = rectangleGeometry;

            // Update the image
            MemoCommands.ApplyDefaultForeground.ImageSourceSmall = drawingImage;
        }

        /// <summary>
        /// Called when the ApplyDefaultForeground RoutedCommand Command is executed.
        /// </summary>
        private void OnApplyDefaultForegroundExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // A null Tag, meaning no colour has been committed yet, goes through the setter and
            // applies Red.
            SelectionForeground = MemoCommands.ApplyDefaultForeground.Tag as Brush;
            e.Handled = true;
        }

        private void _memo_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Every text change marks the memo as modified. See IsModified for when the change is
            // announced.
            IsModified = true;
        }

        private void _memo_DragOver(object sender, DragEventArgs e)
        {
            OnDragOver(e); 
        }

        private void _memo_Drop(object sender, DragEventArgs e)
        {
            OnDrop(e);
        }

        private void Memo_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Sizes are rounded to whole units, for example 200.6 becomes 201.
            _memoPropGrid.Properties.Height = Math.Round(ActualHeight, 0);
            _memoPropGrid.Properties.Width = Math.Round(ActualWidth, 0);
        }
        #endregion
        #region IComponent Member


        public ComponentType Type
        {
            get { return ComponentType.Memo; }
        }



        public InteractionMode InteractionMode
        {
            get { return _interactionMode; }
            set
            {
                _interactionMode = value;
                // Only View and Design are handled. Any other mode updates the stored value but
                // leaves the menu, read-only state and focusability as they were.
                if(value == InteractionMode.View)
                {
                    _memo.ContextMenu = (ContextMenu)Resources["_richTextBoxContextMenuInteractionModeView"];
                    _memo.IsReadOnly = true;
                    _memo.Focusable = false;
                }
                else if(value == InteractionMode.Design)
                {
                    _memo.ContextMenu = (ContextMenu)Resources["_richTextBoxContextMenuInteractionModeDesign"];
                    _memo.IsReadOnly = false;
                    _memo.Focusable = true;
                }
            }
        }

        public void OnDestroy()
        {
            
        }

        #endregion

        #region IRibbon Member

        private List<Group> _ribbonGroups = new List<Group>();

        public List<Group> RibbonGroups
        {
            get { return _ribbonGroups; }
        }

        #endregion

        #region ISerializeable Member

        public void Load(XmlNode data, Boolean templateOnly)
        {
            // Only the first Memo child is read. With none, the current document is kept.
            XmlNode node = data.SelectSingleNode(@"./Memo");
            if (node != null)
            {
                // A Memo element without a Text attribute throws here. The parse also throws if
                // the markup's root is not a FlowDocument.
                var xaml = node.Attributes["Text"].Value;
                var doc = (FlowDocument)System.Windows.Markup.XamlReader.Parse(xaml);
                _memo.Document = doc;
            }
        }

        public void Save(XmlNode data)
        {
            // Each call appends a new Memo element. The caller must pass a node without one, or
            // Load will keep reading the first.
            XmlNode root = data.OwnerDocument.CreateElement("Memo");
            XmlAttribute attr = data.OwnerDocument.CreateAttribute("Text");
            // The whole document is stored as XAML text in one attribute, which is the same form
            // that Load parses back.
            var xaml = System.Windows.Markup.XamlWriter.Save(_memo.Document);
            attr.Value = xaml;
            root.Attributes.Append(attr);

            data.AppendChild(root);
        }



        #endregion

        #region IActivator Member

        public void Enable()
        {
            // Enable and Disable must stay paired on the same help id.
            HelpManager.Instance.Register(HELP_ID);
        }

        #endregion

        #region IActivator Member

        public void Disable()
        {
            HelpManager.Instance.Unregister(HELP_ID);
        }

        #endregion

        #region IModiafyable Member

        public bool IsModified
        {
            get { return _isModified; }
            // PropertyChanged is raised only when the value is set to true, and it is raised on
            // every such set, even when the value was already true. Resetting to false is silent.
            private set { _isModified = value; if (_isModified) { if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("IsModified")); } }
        }

        public void ResetModified()
        {
            // Listeners are not told of the reset, because the setter raises the event only for
            // true.
            IsModified = false; ;
        }

        #endregion

        #region INotifyPropertyChanged Member

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region IPropertyView Member

        public UserControl PropertyView
        {
            get { return _memoPropGrid; }
        }

        #endregion
    }
}
