// Stand-in for the control suite's dock site layout serializer: saves and restores, by window name, which windows are open, in which containers and in which order.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace QuaneniaSoftware.Windows.Controls.Docking.Serialization
{
    public class DockSiteLayoutSerializer
    {
        /// <summary>The dock site this serializer last saved or loaded.</summary>
        private DockSite _dockSite;

        public string SaveToString(DockSite dockSite)
        {
            _dockSite = dockSite;
            var layout = new XElement("DockSiteLayout");
            foreach (ToolWindowContainer container in dockSite.Containers)
            {
                var element = new XElement("Container",
                    new XAttribute("Direction", container.Direction),
                    new XAttribute("Width", container.Width.ToString(CultureInfo.InvariantCulture)),
                    new XAttribute("Height", container.Height.ToString(CultureInfo.InvariantCulture)));
                foreach (DockingWindow window in container.Items.OfType<DockingWindow>())
                {
                    element.Add(new XElement("Window",
                        new XAttribute("Name", window.Name),
                        new XAttribute("IsOpen", window.IsOpen),
                        new XAttribute("IsSelected", container.SelectedItem == window)));
                }
                layout.Add(element);
            }
            return layout.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>Restores a layout on the dock site this serializer last saved or loaded.</summary>
        public void LoadFromString(string layout)
        {
            if (_dockSite == null)
                throw new InvalidOperationException("The serializer has not saved or loaded a dock site yet.");
            LoadFromString(layout, _dockSite);
        }

        /// <summary>
        /// Puts the named windows of the dock site into containers as the layout lists them. Windows the layout
        /// does not name keep their places; names the dock site has no window for are skipped.
        /// </summary>
        public void LoadFromString(string layout, DockSite dockSite)
        {
            _dockSite = dockSite;
            XElement root = XElement.Parse(layout);
            Dictionary<string, DockingWindow> windows = dockSite.Windows
                .Where(window => !string.IsNullOrEmpty(window.Name))
                .GroupBy(window => window.Name)
                .ToDictionary(group => group.Key, group => group.First());
            var restored = new List<ToolWindowContainer>();
            foreach (XElement element in root.Elements("Container"))
            {
                var direction = (Direction)Enum.Parse(typeof(Direction), (string)element.Attribute("Direction"));
                var container = new ToolWindowContainer(dockSite, direction);
                container.Width = double.Parse((string)element.Attribute("Width"), CultureInfo.InvariantCulture);
                container.Height = double.Parse((string)element.Attribute("Height"), CultureInfo.InvariantCulture);
                foreach (XElement windowElement in element.Elements("Window"))
                {
                    DockingWindow window;
                    if (!windows.TryGetValue((string)windowElement.Attribute("Name"), out window))
                        continue;
                    if (window.Container != null)
                        window.Container.Items.Remove(window);
                    window.Visibility = (bool)windowElement.Attribute("IsOpen") ? Visibility.Visible : Visibility.Collapsed;
                    container.Items.Add(window);
                    if ((bool)windowElement.Attribute("IsSelected"))
                        container.SelectedItem = window;
                }
                if (container.Items.Count > 0)
                {
                    container.SelectOpenWindow();
                    restored.Add(container);
                }
            }
            restored.AddRange(dockSite.Containers.Where(container => container.Items.Count > 0));
            dockSite.Containers.Clear();
            dockSite.Containers.AddRange(restored);
            if (dockSite.ActiveWindow != null && !dockSite.ActiveWindow.IsOpen)
                dockSite.SetActiveWindow(null);
            dockSite.Relayout();
        }
    }
}
