/*
 * Catches exceptions that nothing else handled, reports them and shuts the application down.
 * Initialize attaches two handlers: one to the AppDomain event for any thread, and one to the
 * dispatcher event for exceptions on the UI thread. It reads Application.Current, so it must run
 * after the Application object exists. Calling it twice attaches each handler twice. Both handlers
 * do the same steps in order. They log the exception and build a message from the exception and
 * its first inner exception. They then log the shutdown, show a modal error box and call Shutdown.
 * Only one level of inner exception goes into the text; deeper ones appear only in the logged
 * exception.
 */
using System;
using System.Diagnostics;
using System.Windows;
using Zalvarex.ControlCenter.Client.Properties;
using Zalvarex.ControlCenter.Services.Logger;
using MessageBox = System.Windows.MessageBox;


namespace Zalvarex.ControlCenter.Client.Utility
{
    /// <summary>
    ///     This class traces unhandled exceptions.
    /// </summary>
    internal static class UnhandledExceptionTracer
    {
        static UnhandledExceptionTracer()
        {
        }

        /// <summary>
        ///     Initializes the static class.
        /// </summary>
        public static void Initialize()
        {
            // The AppDomain event covers exceptions on any thread, including ones raised outside
            // the dispatcher.
            AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionEventHandler;
            // The dispatcher event covers exceptions thrown while the UI thread processes its
            // work.
            Application.Current.DispatcherUnhandledException += UnhandledUIExceptionEventHandler;
            
        }

        /// <summary>
        /// Handles an unhandled exception: Logging and showing an error dialog.
        /// </summary>
        /// <param name="sender">The event source</param>
        /// <param name="args"></param>
        static private void UnhandledExceptionEventHandler(object sender, UnhandledExceptionEventArgs args)
        {
            // ExceptionObject is typed as object, and this cast assumes it is an Exception.
            Exception ex = (Exception)args.ExceptionObject;

            //Logging
            Services.Logger.Logger.Instance.Exception(ex);

            //building error message, including inner exception
            var errormessage = ex.Message;
            // The message is built as parts separated by blank lines. For example, an outer "A"
            // with stack S1 and an inner "B" with stack S2 give: A, blank, S1, blank, "Inner
            // Exception: ", blank, B, blank, S2. A missing stack trace drops only its own part.
            if (ex.StackTrace != null)
            {
                errormessage = errormessage + Environment.NewLine;
                errormessage = errormessage + Environment.NewLine;
                errormessage = errormessage + ex.StackTrace;
            }
            if (ex.InnerException != null)
            {
                errormessage = errormessage + Environment.NewLine;
                errormessage = errormessage + Environment.NewLine;
                errormessage = errormessage + "Inner Exception: " + Environment.NewLine;
                errormessage = errormessage+ Environment.NewLine;
                errormessage = errormessage + ex.InnerException.Message;
                if (ex.InnerException.StackTrace != null)
                {
                    errormessage = errormessage + Environment.NewLine;
                    errormessage = errormessage + Environment.NewLine;
                    errormessage = errormessage + ex.InnerException.StackTrace;
                }
            }

            //Logging the shutdown
            Services.Logger.Logger.Instance.Information(Priority.Low, "The application has been shut down due to an unhandled exception!"); 
            //Showing the error dialog
            MessageBox.Show(errormessage, Resources.UnhandledExceptionTitle, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);

            // The dialog blocks until the user clicks OK, so Shutdown runs only after the user has
            // seen the error.
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Handles an unhandled UI exception: Logging and showing an error dialog.
        /// </summary>
        /// <param name="sender">The event source</param>
        /// <param name="e"></param>
        static private void UnhandledUIExceptionEventHandler(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            //Logging
            Services.Logger.Logger.Instance.Exception(e.Exception);

            //building error message, including inner exception
            var errormessage = e.Exception.Message;
            // Builds the same layout as the AppDomain handler, but from the dispatcher's
            // exception.
            if (e.Exception.StackTrace != null)
            {
                errormessage = errormessage + Environment.NewLine;
                errormessage = errormessage + Environment.NewLine;
                errormessage = errormessage + e.Exception.StackTrace;
            }
            if (e.Exception.InnerException != null)
            {
                errormessage = errormessage + Environment.NewLine;
                errormessage = errormessage + Environment.NewLine;
                errormessage = errormessage + "Inner Exception: " + Environment.NewLine;
                errormessage = errormessage + Environment.NewLine;
                errormessage = errormessage + e.Exception.InnerException.Message;
                if (e.Exception.InnerException.StackTrace != null)
                {
                    errormessage = errormessage + Environment.NewLine;
                    errormessage = errormessage + Environment.NewLine;
                    errormessage = errormessage + e.Exception.InnerException.StackTrace;
                }
            }

            //Logging the shutdown
            Services.Logger.Logger.Instance.Information(Priority.Low, "The application has been shut down due to an unhandled UI exception!"); 

            //Showing the error dialog
            MessageBox.Show(errormessage, Resources.UnhandledExceptionTitle, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
            
            // e.Handled stays false, so the dispatcher still treats the exception as unhandled
            // after this handler returns.
            Application.Current.Shutdown();
        }
    }

}
