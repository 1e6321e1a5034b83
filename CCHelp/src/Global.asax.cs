/*
 * Application class for the site. Every application and session event handler it declares has an
 * empty body, so none of these events does any work here.
 */
using System;

namespace CCHelp
{
    public class Global : System.Web.HttpApplication
    {

        private void Application_Start(object sender, EventArgs e)
        {

        }

        private void Application_End(object sender, EventArgs e)
        {

        }

        private void Application_Error(object sender, EventArgs e)
        {

        }

        private void Session_Start(object sender, EventArgs e)
        {

        }

        private void Session_End(object sender, EventArgs e)
        {

        }
    }
}
