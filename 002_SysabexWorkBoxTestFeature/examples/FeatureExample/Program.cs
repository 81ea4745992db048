using System;
using System.IO;
using System.Xml;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;

// Activates and then deactivates the WorkBox feature as SharePoint would: the receiver named in
// feature.xml gets FeatureActivated, then FeatureDeactivating; the web.config file given (a copy:
// it is changed) is printed after each.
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
        receiver.FeatureDeactivating(new SPFeatureReceiverProperties());
        Console.WriteLine("== after FeatureDeactivating");
        Console.WriteLine(File.ReadAllText(args[0]));
        return 0;
    }
}
