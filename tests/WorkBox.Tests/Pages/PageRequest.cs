/*
 * Mimics the ASP.NET page processing that the page tests rely on. Open sets a new current
 * HttpContext and user, attaches it to the page, and fills the page's protected control fields
 * with fresh controls. Call then invokes a handler by name and reports any redirect. Get reads a
 * field by name, and Render turns a control into markup. Open must come first, because Call reads
 * the redirect from HttpContext.Current.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Web;
using System.Web.UI;
using Microsoft.SharePoint;
using Xunit;

namespace WorkBox.Tests.Pages
{
    // A request to a page on the stand-in's sample content (reloaded for each test): the page
    // class with the controls its markup declares, as ASP.NET would give them to it.
    public static class PageRequest
    {
        public const string ListId = "33333333-3333-3333-3333-333333333333";
        public const string InstanceId = "66666666-6666-6666-6666-666666666666";

        public static T Open<T>(string user, string url) where T : Control, new()
        {
            T page = new T();
            StandIn.Request("http://localhost" + url, user);
            StandIn.Attach(page as Page ?? new Page());
            // The loop climbs from the page class up to Control, so control fields declared on
            // base page classes are filled too. DeclaredOnly keeps each field from being visited
            // twice.
            for (Type type = typeof(T); type != typeof(Control); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // IsFamily limits this to protected fields. Abstract control types cannot be
                    // created, so they are left null.
                    if (field.IsFamily && typeof(Control).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract)
                    {
                        Control control = (Control)Activator.CreateInstance(field.FieldType);
                        // The control's ID is the field's name, as a markup declaration would set
                        // it.
                        control.ID = field.Name;
                        field.SetValue(page, control);
                    }
                }
            }
            return page;
        }

        /// <summary>Calls a handler as ASP.NET would; a redirect gives its location.</summary>
        public static string Call(Control page, string method, object sender = null, EventArgs e = null)
        {
            try
            {
                MethodInfo handler = page.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                // Skip drops the first (2 minus the parameter count) arguments. A two-parameter
                // handler gets sender and args; a parameterless method gets Skip(2), which is an
                // empty array.
                object[] args = { sender ?? page, e ?? EventArgs.Empty };
                handler.Invoke(page, args.Skip(2 - handler.GetParameters().Length).ToArray());
            }
            catch (TargetInvocationException ex) when (!(ex.InnerException is System.Threading.ThreadAbortException))
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
            catch (TargetInvocationException)
            {
                System.Threading.Thread.ResetAbort();
            }
            // This is null when the handler made no redirect.
            return HttpContext.Current.Response.RedirectLocation;
        }

        public static T Get<T>(Control page, string field)
        {
            return (T)page.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(page);
        }

        public static string Render(Control control)
        {
            StringWriter writer = new StringWriter();
            control.RenderControl(new HtmlTextWriter(writer));
            return writer.ToString();
        }
    }
}
