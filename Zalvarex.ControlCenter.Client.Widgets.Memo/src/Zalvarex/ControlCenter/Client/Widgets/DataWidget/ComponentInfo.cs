/*
 * Publishes the component's name, description and file version to the host through MEF, reading
 * each value afresh from the attributes and file of the assembly this class is built into.
 */
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Reflection;
using Zalvarex.ControlCenter.Client.Components.IF;
using Zalvarex.ControlCenter.Client.IF;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget
{
    /// <summary>
    /// Shared means the container hands out one instance, so every importer of the ComponentInfo
    /// contract gets the same object.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export("ComponentInfo", typeof (IComponentInfo))]
    [ComponentMetadata(ComponentType.DataWidget)]
    public class ComponentInfo : IComponentInfo
    {
        #region Members

        public string ComponentName
        {
            get
            {
                // GetExecutingAssembly yields this class's own assembly, not the caller's; without
                // an AssemblyTitle the getter returns an empty string.
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof (AssemblyTitleAttribute), false);
                if (attributes.Length > 0)
                {
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute) attributes[0];
                    return titleAttribute.Title;
                }
                return "";
            }
        }

        public string ComponentDescription
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof (AssemblyDescriptionAttribute), false);
                if (attributes.Length > 0)
                {
                    AssemblyDescriptionAttribute descriptionAttribute = (AssemblyDescriptionAttribute) attributes[0];
                    return descriptionAttribute.Description;
                }
                return "";
            }
        }

        public FileVersionInfo FileVersionInfo
        {
            // The version is read from the assembly file at its Location on every get.
            get { return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location); }
        }

        #endregion
    }
}
