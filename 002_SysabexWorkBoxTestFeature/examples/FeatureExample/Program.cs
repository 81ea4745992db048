using System;
using System.IO;
using System.Web.UI;
using System.Xml;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;

// Activates and then deactivates the WorkBox feature as SharePoint would: the receiver named in
// feature.xml gets FeatureActivated, then FeatureDeactivating; the web.config file given (a copy:
// it is changed) is printed after each. After activation, the control that elements.xml names as
// the AdditionalPageHead delegate control is created and its markup printed, as the master page
// renders it in every page's head.
//   FeatureExample.exe <web.config>
class Program
{
    static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.WriteLine("usage: FeatureExample <web.config>");
            return 1;
        }
        XmlDocument feature = new XmlDocument();
        feature.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "feature.xml"));
        XmlElement root = feature.DocumentElement;
        Type type = Type.GetType(root.GetAttribute("ReceiverClass") + ", " + root.GetAttribute("ReceiverAssembly"), true);
        SPFeatureReceiver receiver = (SPFeatureReceiver)Activator.CreateInstance(type);
        SPWebService.ContentService.WebConfigFile = args[0];

        receiver.FeatureActivated(new SPFeatureReceiverProperties());
        Console.WriteLine("== after FeatureActivated");
        Console.WriteLine(File.ReadAllText(args[0]));
        XmlDocument elements = new XmlDocument();
        elements.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "elements.xml"));
        XmlNamespaceManager ns = new XmlNamespaceManager(elements.NameTable);
        ns.AddNamespace("sp", "http://schemas.microsoft.com/sharepoint/");
        XmlElement control = (XmlElement)elements.SelectSingleNode("/sp:Elements/sp:Control[@Id='AdditionalPageHead']", ns);
        Type controlType = Type.GetType(control.GetAttribute("ControlClass") + ", " + control.GetAttribute("ControlAssembly"), true);
        Console.WriteLine("== AdditionalPageHead");
        ((Control)Activator.CreateInstance(controlType)).RenderControl(new HtmlTextWriter(Console.Out));
        Console.WriteLine();
        receiver.FeatureDeactivating(new SPFeatureReceiverProperties());
        Console.WriteLine("== after FeatureDeactivating");
        Console.WriteLine(File.ReadAllText(args[0]));
        return 0;
    }
}
