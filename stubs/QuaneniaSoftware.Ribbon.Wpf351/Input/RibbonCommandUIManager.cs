// Stand-in for the control suite's ribbon command UI manager: gives commands that are not ribbon commands a label and images.
using System.Collections.Generic;
using System.Windows.Input;

namespace QuaneniaSoftware.Windows.Controls.Ribbon.Input
{
    public static class RibbonCommandUIManager
    {
        private static readonly Dictionary<ICommand, RibbonCommandUIProvider> providers = new Dictionary<ICommand, RibbonCommandUIProvider>();

        public static void Register(ICommand command, RibbonCommandUIProvider provider)
        {
            providers[command] = provider;
        }

        /// <summary>The provider a ribbon button shows for the command, or null.</summary>
        internal static RibbonCommandUIProvider GetUIProvider(ICommand command)
        {
            var ribbonCommand = command as RibbonCommand;
            if (ribbonCommand != null)
                return ribbonCommand.UIProvider;
            RibbonCommandUIProvider provider;
            return command != null && providers.TryGetValue(command, out provider) ? provider : null;
        }
    }
}
