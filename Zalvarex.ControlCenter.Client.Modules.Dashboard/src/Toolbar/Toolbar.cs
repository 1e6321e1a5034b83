/*
 * Builds the dashboard's palette of drag sources and starts a copy drag when a tile is pressed.
 * The constructor adds tiles in a fixed order: group panel, memo, one tile per type in
 * ConfigurationTypes.CurrentWidgetConfigurationTypes, then spacer. Each handler puts a different
 * payload on the drag: the ComponentType value for memo and spacer, the GroupPanelItem instance
 * keyed by its type, or the tile's IWidgetConfiguration. Drop targets must therefore query these
 * formats.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Zalvarex.ControlCenter.Client.Components;
using Zalvarex.ControlCenter.Client.Components.IF;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.IF;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.IF.Types;

namespace Zalvarex.ControlCenter.Client.Modules.Dashboard.Toolbar {
	public partial class Toolbar : UserControl {
		public Toolbar() {
			InitializeComponent();
			ToolbarItem groupPanelItem = new ToolbarItem( new GroupPanelItem());
			groupPanelItem.MouseLeftButtonDown += GroupPanelMouseLeftButtonDown;
			_toolPanel.Children.Add( groupPanelItem);

      ToolbarItem memoPanelItem = new ToolbarItem(new MemoItem());
      memoPanelItem.MouseLeftButtonDown += MemoItemMouseLeftButtonDown;
      _toolPanel.Children.Add(memoPanelItem);

      foreach (var widgetConfigurationType in ConfigurationTypes.CurrentWidgetConfigurationTypes) {
        var combination = new ConfigurationControlCombination(widgetConfigurationType);
        // Each type is wrapped in a combination and turned into a configuration by the factory
        // from ComponentManager; the tile shows that configuration's preview and keeps it as the
        // drag payload.
        IWidgetConfiguration configuration = ComponentManager.Instance.GetComponent<IComponentFactory<IWidgetConfiguration>>().CreatePart(combination);
        var toolbarItem = new ToolbarItem(configuration);
        toolbarItem.MouseLeftButtonDown += DataWidgetMouseLeftButtonDown;

        _toolPanel.Children.Add(toolbarItem);
      }

      ToolbarItem spaceItem = new ToolbarItem(new SpaceItem());
      spaceItem.MouseLeftButtonDown += SpaceItemMouseLeftButtonDown;
      _toolPanel.Children.Add(spaceItem);
    }

    private void MemoItemMouseLeftButtonDown(Object sender, MouseButtonEventArgs e) {
      ToolbarItem toolbarItem = sender as ToolbarItem;
      if (toolbarItem == null) {
        return;
      }

      // Marker tiles are checked by structure: the sender must be a ToolbarItem whose content is a
      // Viewbox holding the expected control, otherwise the press is ignored and no drag starts.
      Viewbox viewbox = toolbarItem.Content as Viewbox;

      if (viewbox == null) {
        return;
      }

      MemoItem memoItem = viewbox.Child as MemoItem;

      if (memoItem == null) {
        return;
      }

      var data = new DataObject(typeof(ComponentType), ComponentType.Memo);
      // DoDragDrop runs until the drop completes or is cancelled, and only Copy is offered as an
      // effect.
      DragDrop.DoDragDrop(toolbarItem, data, DragDropEffects.Copy);
    }

    private void GroupPanelMouseLeftButtonDown(Object sender, MouseButtonEventArgs e)
    {
      ToolbarItem toolbarItem = sender as ToolbarItem;
      if (toolbarItem == null)
      {
        return;
      }

      Viewbox viewbox = toolbarItem.Content as Viewbox;

      if (viewbox == null)
      {
        return;
      }

      GroupPanelItem groupPanelItem = viewbox.Child as GroupPanelItem;

      if (groupPanelItem == null)
      {
        return;
      }

      // Unlike memo and spacer, the payload here is the marker control itself, with its type as
      // the format key.
      var data = new DataObject(typeof(GroupPanelItem), groupPanelItem);
      DragDrop.DoDragDrop(toolbarItem, data, DragDropEffects.Copy);
    }

    private void SpaceItemMouseLeftButtonDown(Object sender, MouseButtonEventArgs e) {
      ToolbarItem toolbarItem = sender as ToolbarItem;
      if (toolbarItem == null) {
        return;
      }

      Viewbox viewbox = toolbarItem.Content as Viewbox;

      if (viewbox == null) {
        return;
      }

      SpaceItem spaceItem = viewbox.Child as SpaceItem;

      if (spaceItem == null) {
        return;
      }

      var data = new DataObject(typeof(ComponentType), ComponentType.Space);
      DragDrop.DoDragDrop(toolbarItem, data, DragDropEffects.Copy);
    }

    private void DataWidgetMouseLeftButtonDown(Object sender, MouseButtonEventArgs e) {
      ToolbarItem item = sender as ToolbarItem;
      if (item == null) {
        return;
      }
      // There is no Viewbox check here, because this handler is attached only to tiles built from
      // a configuration, which sets WidgetConfiguration.
      var data = new DataObject(typeof(IWidgetConfiguration), item.WidgetConfiguration);
      DragDrop.DoDragDrop(item, data, DragDropEffects.Copy);
    }
	}
}
