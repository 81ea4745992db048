using System;
using System.Windows;
using System.Windows.Threading;

namespace WBDesignerProto4
{
    public partial class App
    {
        /// <summary>
        /// Silverlight's Application.UnhandledException: raised for an exception that nothing on
        /// the dispatcher handled; Handled in the arguments goes back to the dispatcher.
        /// </summary>
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        protected override void OnStartup(StartupEventArgs e)
        {
            this.DispatcherUnhandledException += this.App_DispatcherUnhandledException;
            base.OnStartup(e);
        }

        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            ApplicationUnhandledExceptionEventArgs args = new ApplicationUnhandledExceptionEventArgs(e.Exception, e.Handled);
            if (UnhandledException != null)
            {
                UnhandledException(this, args);
            }
            e.Handled = args.Handled;
        }
    }
}
