using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Browser;

namespace SilverlightGridWithTwitter
{
    public partial class App : Application
    {
        public App()
        {
            Startup += this.Application_Startup;
            Exit += this.Application_Exit;
            UnhandledException += this.Application_UnhandledException;

            InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            RootVisual = new Page();
        }

        private void Application_Exit(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Under a debugger the exception is left unhandled so the debugger can break on it.
        /// </summary>
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // If the app is running outside of the debugger then report the exception using
            // the browser's exception mechanism. On IE this will display it a yellow alert 
            // icon in the status bar and Firefox will display a script error.
            if (!Debugger.IsAttached)
            {
                // NOTE: This will allow the application to continue running after an exception has been thrown
                // but not handled.
                e.Handled = true;

                // Deferred through the dispatcher so the page script runs after this handler
                // returns.
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
            }
        }
        /// <summary>
        /// Raises the error as a script exception in the host page, so the browser reports it.
        /// </summary>
        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Double quotes and CRLF pairs would end or break the JavaScript string literal
                // built below; a lone newline is not escaped.
                errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", "\\n");

                // Any failure here, such as no browser host or script access being refused, is
                // swallowed so that reporting never throws again.
                HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight 2 Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }
    }
}
