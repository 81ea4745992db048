/*
 * Registers a set of web.config changes on the SharePoint content web service when the feature is
 * activated, and withdraws some of them when it is deactivated. Both hooks call the nested
 * manager. The manager builds one SPWebConfigModification per XML element from a node name and an
 * attribute dictionary. It adds each one to, or removes it from, the service's modification
 * collection, then saves the service and applies the collection. The entries cover compiled
 * assemblies, an HTTP handler, workflow authorized types, and a WCF client binding with its
 * endpoint; the installed and uninstalling hooks do nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System.Web;
using System.Reflection;
using System.Collections.Generic;

namespace Sysabex.WorkBoxTest.Feature
{
    [Guid("0d6658b5-1a2e-445f-8a96-b110301dc645")]
    public class WorkBoxTestFeatureReciever : SPFeatureReceiver
    {
        internal static int InstallCount;

        public override void FeatureInstalled(SPFeatureReceiverProperties properties)
        {
        }


#pragma warning disable 1591
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            WBWebConfigManager.WriteWebConfig();
        }
#pragma warning restore 1591

        /// <summary>
        /// Deactivation removes only the entries that the manager handles in clear mode, which are
        /// the two compilation assembly entries.
        /// </summary>
        public override void FeatureDeactivating(SPFeatureReceiverProperties properties)
        {
            WBWebConfigManager.ClearWebConfig();
        }

        public override void FeatureUninstalling(SPFeatureReceiverProperties properties)
        {
        }

        /// <summary>
        /// Static helper around a shared web service reference: _manageModification reads
        /// _webService without setting it, so it relies on _manageWebConfig having assigned it
        /// first.
        /// </summary>
        public class WBWebConfigManager
        {
            /// <summary>
            /// Stamped on every modification written here and compared on removal, so clearing
            /// never matches entries whose owner differs.
            /// </summary>
            private static string _owner = "Sysabex.WorkBoxTest.Feature.WorkBoxTestFeatureReciever";
            /// <summary>
            /// Reassigned to SPWebService.ContentService at the start of every _manageWebConfig
            /// call.
            /// </summary>
            private static SPWebService _webService;
            private static SPSite _site;

            public static void WriteWebConfig()
            {
                _manageWebConfig(true);
            }

            public static void ClearWebConfig()
            {
                _manageWebConfig(false);
            }

            /// <summary>
            /// In write mode this builds every entry below. In clear mode only the two compilation
            /// calls run, because every later block sits inside an if (write) check. Both modes
            /// finish by saving the service and applying its modifications.
            /// </summary>
            private static void _manageWebConfig(bool write)
            {
                _webService = SPWebService.ContentService;
                // Both compilation entries share this parent path and the node name add; only the
                // assembly attribute differs, so each gets its own Name predicate and removal can
                // tell them apart.
                var path = "configuration/system.web/compilation/assemblies";
                var nodeName = "add";
                var attributes = new Dictionary<string, string>();

                attributes.Add("assembly", "WorkboxWebServiceTest, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cb0d086fbde7ae6d");
                _manageModification(path, nodeName, attributes, write);

                attributes = new Dictionary<string, string>();
                attributes.Add("assembly", "Sysabex.WorkBoxTest.Pages, Version=1.0.0.0, Culture=neutral, PublicKeyToken=ae26d49d51572843");
                _manageModification(path, nodeName, attributes, write);


                // Handler and authorized-type entries are only added, so deactivation leaves them
                // registered.
                if (write)
                {
                    path = @"configuration/system.web/httpHandlers";
                    nodeName = "add";
                    attributes = new Dictionary<string, string>();
                    attributes.Add("verb", "GET,HEAD");
                    attributes.Add("path", "ScriptResource.axd");
                    attributes.Add("type", "System.Web.Handlers.ScriptResourceHandler, System.Web.Extensions, Version=3.5.0.0, Culture=neutral, PublicKeyToken=31BF3856AD364E35");
                    attributes.Add("validate", "false");
                    _manageModification(path, nodeName, attributes, write);


                    // Each authorizedType entry except the last uses TypeName * to cover every
                    // type in its namespace.
                    path = "configuration/System.Workflow.ComponentModel.WorkflowCompiler/authorizedTypes";
                    nodeName = "authorizedType";
                    attributes = new Dictionary<string, string>();
                    attributes.Add("Assembly", "WBWindowsServiceHelper, Version=1.0.0.0, Culture=neutral, PublicKeyToken=f274c0799f974e86");
                    attributes.Add("Namespace", "WBS");
                    attributes.Add("TypeName", "*");
                    attributes.Add("Authorized", "True");
                    _manageModification(path, nodeName, attributes, write);
                    attributes = new Dictionary<string, string>();
                    attributes.Add("Assembly", "Sysabex.WorkBoxTest.Activities, Version=1.0.0.0, Culture=neutral, PublicKeyToken=ae26d49d51572843");
                    attributes.Add("Namespace", "Sysabex.WorkBoxTest.Activities");
                    attributes.Add("TypeName", "*");
                    attributes.Add("Authorized", "True");
                    _manageModification(path, nodeName, attributes, write);
                    attributes = new Dictionary<string, string>();
                    attributes.Add("Assembly", "Sysabex.WorkBox.Activities, Version=1.0.0.0, Culture=neutral, PublicKeyToken=271166e142f58425");
                    attributes.Add("Namespace", "Sysabex.WorkBox.Activities");
                    attributes.Add("TypeName", "*");
                    attributes.Add("Authorized", "True");
                    _manageModification(path, nodeName, attributes, write);

                    // Of the SharePoint assembly only the single SPWorkflow type is authorized here.
                    attributes = new Dictionary<string, string>();
                    attributes.Add("Assembly", "Microsoft.SharePoint, Version=12.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c");
                    attributes.Add("Namespace", "Microsoft.SharePoint.Workflow");
                    attributes.Add("TypeName", "SPWorkflow");
                    attributes.Add("Authorized", "True");
                    _manageModification(path, nodeName, attributes, write);
                }

                if (write)
                {
                    // The WCF containers system.serviceModel, bindings and wsHttpBinding are
                    // registered with empty attribute sets. That gives each a Name equal to the
                    // bare element name and a Value such as <bindings />. As a result, the deeper
                    // paths below refer to nodes that this same set of modifications ensures.
                    path = "configuration";
                    nodeName = "system.serviceModel";
                    attributes = new Dictionary<string, string>();
                    if (write)
                        _manageModification(path, nodeName, attributes, write);
                    path = "configuration/system.serviceModel";
                    nodeName = "bindings";
                    attributes = new Dictionary<string, string>();
                    if (write)
                        _manageModification(path, nodeName, attributes, write);
                    path = "configuration/system.serviceModel/bindings";
                    nodeName = "wsHttpBinding";
                    attributes = new Dictionary<string, string>();
                    if (write)
                        _manageModification(path, nodeName, attributes, write);
                    // Every attribute of the binding, not only name, ends up in its Name
                    // predicate, so the whole attribute set identifies the element.
                    path = "configuration/system.serviceModel/bindings/wsHttpBinding";
                    nodeName = "binding";
                    attributes = new Dictionary<string, string>();
                    attributes.Add("name", "WSHttpBinding_IPudelko");
                    attributes.Add("closeTimeout", "00:01:00");
                    attributes.Add("openTimeout", "00:01:00");
                    attributes.Add("receiveTimeout", "00:10:00");
                    attributes.Add("sendTimeout", "00:01:00");
                    attributes.Add("bypassProxyOnLocal", "false");
                    attributes.Add("transactionFlow", "false");
                    attributes.Add("hostNameComparisonMode", "StrongWildcard");
                    attributes.Add("maxBufferPoolSize", "524288");
                    attributes.Add("maxReceivedMessageSize", "65536");
                    attributes.Add("messageEncoding", "Text");
                    attributes.Add("textEncoding", "utf-8");
                    attributes.Add("useDefaultWebProxy", "true");
                    attributes.Add("allowCookies", "false");
                    _manageModification(path, nodeName, attributes, write);
                    // The child path reuses the dictionary just passed to _manageModification, so
                    // its predicate always matches that binding exactly. For example, it reads
                    // .../binding[@name='WSHttpBinding_IPudelko'][@closeTimeout='00:01:00'] and
                    // continues with one predicate per attribute through allowCookies.
                    path = @"configuration/system.serviceModel/bindings/wsHttpBinding/binding" + _getPathFromAttributes(attributes);
                    nodeName = "readerQuotas";
                    attributes = new Dictionary<string, string>();
                    attributes.Add("maxDepth", "32");
                    attributes.Add("maxStringContentLength", "8192");
                    attributes.Add("maxArrayLength", "16384");
                    attributes.Add("maxBytesPerRead", "4096");
                    attributes.Add("maxNameTableCharCount", "16384");
                    _manageModification(path, nodeName, attributes, write);
                    // readerQuotas, reliableSession and security are siblings; the binding path is
                    // left unchanged between their calls.
                    nodeName = "reliableSession";
                    attributes = new Dictionary<string, string>();
                    attributes.Add("ordered", "true");
                    attributes.Add("inactivityTimeout", "00:10:00");
                    attributes.Add("enabled", "false");
                    _manageModification(path, nodeName, attributes, write);
                    nodeName = "security";
                    attributes = new Dictionary<string, string>();
                    attributes.Add("mode", "Message");
                    _manageModification(path, nodeName, attributes, write);
                    // Appends /security[@mode='Message'], built from the security entry's single
                    // attribute, so transport and message are placed as children of that element.
                    path = path + "/security" + _getPathFromAttributes(attributes);
                    nodeName = "transport";
                    attributes = new Dictionary<string, string>();
                    attributes.Add("clientCredentialType", "Windows");
                    attributes.Add("proxyCredentialType", "None");
                    attributes.Add("realm", "");
                    _manageModification(path, nodeName, attributes, write);
                    nodeName = "message";
                    attributes = new Dictionary<string, string>();
                    attributes.Add("clientCredentialType", "Windows");
                    attributes.Add("negotiateServiceCredential", "true");
                    attributes.Add("algorithmSuite", "Default");
                    attributes.Add("establishSecurityContext", "true");
                    _manageModification(path, nodeName, attributes, write);
                    // Returns to the serviceModel root to ensure the client container before its
                    // endpoint is added beneath it.
                    path = "configuration/system.serviceModel";
                    nodeName = "client";
                    attributes = new Dictionary<string, string>();
                    if (write)
                        _manageModification(path, nodeName, attributes, write);
                    path = "configuration/system.serviceModel/client";
                    nodeName = "endpoint";
                    attributes = new Dictionary<string, string>();
                    attributes.Add("address", "http://localhost:4973/WBPudelko/WindowsPudelkoService");
                    attributes.Add("binding", "wsHttpBinding");
                    attributes.Add("bindingConfiguration", "WSHttpBinding_IPudelko");
                    attributes.Add("contract", "IPudelko");
                    attributes.Add("name", "WSHttpBinding_IPudelko");
                    _manageModification(path, nodeName, attributes, write);
                    // The endpoint path carries all five attribute predicates, in the dictionary's
                    // enumeration order, matching the Name computed for the endpoint entry.
                    path = "configuration/system.serviceModel/client/endpoint" + _getPathFromAttributes(attributes);
                    nodeName = "identity";
                    attributes = new Dictionary<string, string>();
                    _manageModification(path, nodeName, attributes, write);
                    // identity was registered with no attributes, so its path step is just
                    // /identity with no predicate.
                    path = path + "/identity";
                    nodeName = "servicePrincipalName";
                    attributes = new Dictionary<string, string>();
                    attributes.Add("value", "host/localhost");
                    _manageModification(path, nodeName, attributes, write);
                }


                // Update saves the changed modification collection on the service object;
                // ApplyWebConfigModifications then pushes the modifications to the web
                // applications' web.config files.
                _webService.Update();
                _webService.ApplyWebConfigModifications();
            }

            private static void _manageModification(string path, string nodeName, Dictionary<string, string> attributes, bool write)
            {

                var trueName = nodeName;
                foreach (var attribute in attributes)
                    trueName += @"[@" + attribute.Key + @"='" + attribute.Value + @"']";

                var value = @"<" + nodeName + @" ";
                foreach (var attribute in attributes)
                    value += attribute.Key + @"='" + attribute.Value + @"' ";
                value += @"/>";


                var modification = new SPWebConfigModification();
                modification.Path = path;
                modification.Name = trueName;
                // Every entry uses Sequence 0 and EnsureChildNode, which adds Value under Path
                // when no node there matches Name.
                modification.Sequence = 0;
                modification.Owner = _owner;
                modification.Type = SPWebConfigModification.SPWebConfigModificationType.EnsureChildNode;

                modification.Value = value;


                try
                {
                    // Remove looks up the stored entry with the same owner, path and name.
                    // Any exception from Add or Remove is swallowed, so failures go unreported.
                    if (write) _webService.WebConfigModifications.Add(modification);
                    else
                    {
                        // The break stops enumeration right after Remove changes the collection
                        // being iterated, and it also means only the first matching entry is
                        // removed.
                        foreach (var existing in _webService.WebConfigModifications)
                        {
                            if (existing.Owner == modification.Owner && existing.Path == modification.Path && existing.Name == modification.Name)
                            {
                                _webService.WebConfigModifications.Remove(existing);
                                break;
                            }
                        }
                    }
                }
                catch { }
            }

            private static void _clearModification()
            {
            }

            private static string _getPathFromAttributes(Dictionary<string, string> attributes)
            {
                string result = string.Empty;
                foreach (var attribute in attributes)
                {
                    result += @"[@" + attribute.Key + @"='" + attribute.Value + @"']";
                }
                return result;
            }
        }

    }
}
