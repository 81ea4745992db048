/*
 * Sets a new Page as the root visual on startup. When no debugger is attached, it marks unhandled
 * exceptions as handled so the application keeps running, and passes their message and stack trace
 * to the hosting browser page as a JavaScript error.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Controls.Primitives;
using System.Diagnostics;
using System.Windows.Media.Animation;

using System.Xml.Serialization;

namespace WBDesignerProto4
{
    public partial class App : Application
    {
        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            this.RootVisual = new Page();
        }

        private void Application_Exit(object sender, EventArgs e)
        {
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (!System.Diagnostics.Debugger.IsAttached)
            {
                // This allows the application to continue running after an exception has been thrown
                // but not handled.
                e.Handled = true;
                try
                {
                    String errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                    // Double quotes become single quotes and CRLF pairs become a literal
                    // backslash-n, so the text cannot end the double-quoted JavaScript string
                    // literal built below or split it across lines.
                    errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", "\\n");

                    // Any failure of this browser call is caught and ignored, so reporting one
                    // unhandled exception cannot raise another.
                    System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight 2 Application " + errorMsg + "\");");
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
