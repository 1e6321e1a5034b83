using System.Windows;
using System.Windows.Media.Animation;
using QuaneniaSoftware.Windows.Themes;
using Zalvarex.ControlCenter.Client.Utility;

//---Logger
using Zalvarex.ControlCenter.Services.Logger;
using System.IO;
using System.Reflection;

using Zalvarex.ControlCenter.Client.Model;

namespace Zalvarex.ControlCenter.Client
{
    /// <summary>
    ///     This class represents the starting point of the application.
    /// </summary>
    public partial class App
    {
        public App()
        {
            //setup Logger
            Logger.Instance.LogDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The application ends when the main window closes, even if the login dialog or other
            // windows remain.
            Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;

            // Initialize the class UnhandledExceptionTracer
            UnhandledExceptionTracer.Initialize();

            // Enable this next line to use a non-default theme for your application.
            ThemeManager.CurrentTheme = "Office2007Black";

            #region *** Reduce CPU usage for animated MarqueeState effect ***
            // By default, the FPS (frames per second) for animations in WPF applications is 60, the highest possible.  
            // However, an FPS this high requires the GPU (graphics processing unit) to work 60X/sec.  This is not a problem
            // if the machine has a reasonable GPU chip, but could cause a problem if the GPU has limited capabilities.  On 
            // such a machine, it's possible that the huge amount of CPU usage required by the video card (and/or the hit to 
            // the system bus) could degrade the performance for the entire machine.  Long story short: it's a good idea to 
            // set the FPS to some lower value for any machine with a crappy graphics card, just so the GPU doesn't eat up too 
            // much CPU.  I haven't any data on this, but I bet you could bump up your CPU performance like 20% just by dropping 
            // the FPS from 60 to 20.  Here's the code to add to your app: 

            Timeline.DesiredFrameRateProperty.OverrideMetadata(typeof(Timeline), new FrameworkPropertyMetadata { DefaultValue = 20 });
            #endregion
        }
    }
}
