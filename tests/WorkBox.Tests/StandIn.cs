using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Web;
using System.Web.Configuration;
using Microsoft.SharePoint;
using Xunit;

// The tests share the stand-in's one in-memory content and the box service's port.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace WorkBox.Tests
{
    /// <summary>
    /// The SharePoint stand-in's sample content, loaded afresh, and requests to it as the web host
    /// makes them, with a user signed in.
    /// </summary>
    public static class StandIn
    {
        /// <summary>
        /// Mono's System.Web, once started (HttpUtility starts it), serves every configuration
        /// section from a web application's configuration; the tests are no web application, so the
        /// process keeps reading the test's App.config, for the box service's host and client too.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void KeepAppConfig()
        {
            // the application's folder, where pages read their web configuration
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            FieldInfo system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            ConfigurationManager.GetSection("appSettings");
            object appConfig = system.GetValue(null);
            typeof(WebConfigurationManager).GetMethod("Init", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            system.SetValue(null, appConfig);
        }

        public static void Load()
        {
            SPContent.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleContent.xml"));
        }

        /// <summary>Gives the page the current request, as ASP.NET does before it runs it (Mono's internal Page.SetContext).</summary>
        public static void Attach(System.Web.UI.Page page)
        {
            typeof(System.Web.UI.Page).GetMethod("SetContext", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { HttpContext.Current });
        }

        public static void Request(string url, string user = "alice")
        {
            Uri uri = new Uri(url);
            HttpContext.Current = new HttpContext(new HttpRequest("", uri.GetLeftPart(UriPartial.Path), uri.Query.TrimStart('?')), new HttpResponse(new StringWriter()));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity(user), new string[0]);
        }
    }
}
