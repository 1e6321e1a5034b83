/*
 * Provides the title, description and file version of the assembly this code runs in, as a shared
 * MEF export registered under the contract name "ComponentInfo". Each value is read again by
 * reflection on every property access, and nothing is cached.
 */
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Reflection;
using Zalvarex.ControlCenter.Client.Components.IF;
using Zalvarex.ControlCenter.Client.IF;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export("ComponentInfo", typeof(Zalvarex.ControlCenter.Client.Components.IF.IComponentInfo))]
    [ComponentMetadataAttribute(ComponentType.DataWidget)]
    public class ComponentInfo : IComponentInfo
    {
        #region IInformation Members
        public string ComponentName
        {
            get
            {
                // Only the first AssemblyTitleAttribute found is used. If the assembly declares
                // none, the name is an empty string, not null.
                object[] attr = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                if (attr.Length > 0)
                {
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attr[0];
                    return titleAttribute.Title;
                }
                return "";
            }
        }

        public string ComponentDescription
        {
            get
            {
                // Follows the same pattern as ComponentName. A missing
                // AssemblyDescriptionAttribute gives an empty string.
                object[] attr = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                if (attr.Length > 0)
                {
                    AssemblyDescriptionAttribute descriptionAttribute = (AssemblyDescriptionAttribute)attr[0];
                    return descriptionAttribute.Description;
                }
                return "";
            }
        }


        public FileVersionInfo FileVersionInfo
        {
            // Every access reads the executing assembly's file location and builds a new
            // FileVersionInfo.
            get { return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location); }
        }
        #endregion
    }
}
