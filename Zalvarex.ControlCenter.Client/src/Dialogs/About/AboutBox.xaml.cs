using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Navigation;
using System.Xml;
using QuaneniaSoftware.Windows.Media;
using Zalvarex.ControlCenter.Client.Components;

namespace Zalvarex.ControlCenter.Client.Dialogs.About {
    /// <summary>
    /// Interaction logic for AboutBox.xaml
    /// </summary>	
    public partial class AboutBox : Window {

        // PropertyNames
        private const string propertyNameTitle = "Title";
        /// <summary>
        /// Property names looked up by reflection on the matching assembly attribute types; each
        /// must equal a public instance property of that attribute, or the lookup yields an empty
        /// string.
        /// </summary>
        private const string propertyNameDescription = "Description";
        private const string propertyNameProduct = "Product";
        private const string propertyNameCopyright = "Copyright";
        private const string propertyNameCompany = "Company";

        // XPath
        private const string xPathRoot = "ApplicationInfo/";
        /// <summary>
        /// XPath strings addressing ApplicationInfo elements; none of the shown members reads them.
        /// </summary>
        private const string xPathTitle = "ApplicationInfo/Title";
        private const string xPathVersion = "ApplicationInfo/Version";
        private const string xPathDescription = "ApplicationInfo/ComponentDescription";
        private const string xPathProduct = "ApplicationInfo/Product";
        private const string xPathCopyright = "ApplicationInfo/Copyright";
        private const string xPathCompany = "ApplicationInfo/Company";

        // Internal states
        private XmlDocument xmlDoc;

        /// <summary>
        /// DataContext is set to the window itself before InitializeComponent, so bindings in the
        /// markup resolve against ProductTitle, Version and the other properties below.
        /// </summary>
        protected AboutBox() {
            this.DataContext = this;
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the protected constructor first, so DataContext and the loaded markup already
        /// exist before Owner and the list sources are set.
        /// </summary>
        public AboutBox(DependencyObject parent) : this() {
            // We need to do it this way because we may not be launched from
            // a window.
            Window window = (Window)VisualTreeHelperExtended.GetAncestor(parent, typeof(Window));
            // Owner is left unset when no enclosing Window exists above parent.
            if (window != null) {
                this.Owner = window;
            }

            // moduleList and componentList come from the markup; their contents are the shared
            // ComponentManager collections, not copies made here.
            moduleList.ItemsSource = ComponentManager.Instance.Modules;
            componentList.ItemsSource = ComponentManager.Instance.Components;
        }

        /// <summary>
        /// Starts the link's absolute URI as a new process and marks the event handled. A null or
        /// empty URI is ignored, leaving the event unhandled.
        /// </summary>
        private void hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e) {
            if (e.Uri != null) {
                if (!string.IsNullOrEmpty(e.Uri.OriginalString)) {
                    string url = e.Uri.AbsoluteUri;
                    Process.Start(new ProcessStartInfo(url));
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Prefers AssemblyTitleAttribute.Title. When it is empty or missing, it uses the assembly
        /// file name without extension, for example "Client" from a CodeBase ending in
        /// "/Client.exe".
        /// </summary>
        public string ProductTitle {
            get {
                string retVal;
                retVal = this.CalculatePropertyValue<AssemblyTitleAttribute>(propertyNameTitle, xPathTitle);
                if (string.IsNullOrEmpty(retVal)) {
                    retVal = Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
                }
                return retVal;
            }
        }

        /// <summary>
        /// Returns the executing assembly's four-part version text, or an empty string when no
        /// version is available.
        /// </summary>
        public string Version {
            get {
                string retVal = string.Empty;
                Version ver = Assembly.GetExecutingAssembly().GetName().Version;
                if (ver != null) {
                    retVal = ver.ToString();
                }
                return retVal;
            }
        }

        public string Description {
            get { return this.CalculatePropertyValue<AssemblyDescriptionAttribute>(propertyNameDescription, xPathDescription); }
        }

        /// <summary>
        /// Inserts AssemblyProductAttribute.Product into the Resources.TitleAboutBox format string.
        /// </summary>
        public string AboutTitle {
            get { return String.Format(Properties.Resources.TitleAboutBox, this.CalculatePropertyValue<AssemblyProductAttribute>(propertyNameProduct, xPathProduct)); }
        }

        public string Copyright {
            get { return this.CalculatePropertyValue<AssemblyCopyrightAttribute>(propertyNameCopyright, xPathCopyright); }
        }

        public string Company {
            get { return this.CalculatePropertyValue<AssemblyCompanyAttribute>(propertyNameCompany, xPathCompany); }
        }

        private string CalculatePropertyValue<T>(string propertyName, string xpathQuery) {
            // Get value from Assembly attributes
            string retVal = string.Empty;
            object[] atts = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(T), false);
            if (atts.Length > 0) {
                T att = (T)atts[0];
                PropertyInfo pi = att.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
                if (pi != null) {
                    retVal = pi.GetValue(atts[0], null) as string;
                }
            }
            return retVal;
        }
    }
}
