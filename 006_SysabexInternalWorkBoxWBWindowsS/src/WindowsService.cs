/*
 * Runs as a Windows service that, on start, loads the functions listed by the XML parser from
 * assembly files, starts each one, then opens a WCF host. The WCF service objects forward every
 * request to the static Pudelko instance, which is the only state shared between the service
 * lifetime and WCF calls. Ask picks a loaded function by name. On stop the host closes first, then
 * each function is stopped.
 */
using System.ServiceProcess;
using System;
using System.Collections.Generic;
using System.Reflection;
using WBWindowsServiceHelper;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace Sysabex.Internal.WorkBox.WBWindowsService
{
   [Obfuscation(Exclude=true, ApplyToMembers=false)]
   public class WindowsPudelkoService : ServiceBase
   {
      public ServiceHost serviceHost = null;
      public static Pudelko pudelkoInstance;

      public static void Main()
      {
         ServiceBase.Run(new WindowsPudelkoService());
      }

      public WindowsPudelkoService()
      {
         // The service's name 
         this.ServiceName = "WBPudelko";
      }

      protected override void OnStart(string[] args)
      {
         // The instance is built and started before the host opens, so WCF calls that arrive after
         // Open find the static field set.
         pudelkoInstance = new Pudelko();
         pudelkoInstance.Start(new Dictionary<object, object>());

         // This closes any host left from an earlier start that had no matching stop, before it is
         // replaced.
         if (serviceHost != null)
         {
            serviceHost.Close();
         }

         serviceHost = new ServiceHost(typeof(WcfPudelkoService));
         serviceHost.Open();
      }

      protected override void OnStop()
      {
         if (serviceHost != null)
         {
            serviceHost.Close();
            serviceHost = null;
         }

         // This runs after the host is closed, so requests stop arriving before the functions shut
         // down.
         pudelkoInstance.Stop(new Dictionary<object, object>());
      }
   }

   [Obfuscation(Exclude=true, ApplyToMembers=false)]
   public sealed class Pudelko
   {
      private List<IWBPudelkoFunction> functionList;
      public String functionXml = string.Empty;

      public Pudelko()
      {
         functionList = new List<IWBPudelkoFunction>();
      }

      /// <summary>
      /// This is a linear search comparing each function's ToString with the name, and the first
      /// match wins. With no match the string "Error" is returned instead of throwing.
      /// </summary>
      public Object Ask(String functionName, Dictionary<Object, Object> parameters)
      {
         for (int i = 0; i < functionList.Count; i++)
         {
            if (functionList[i].ToString().Equals(functionName))
            {
               return functionList[i].Ask(parameters);
            }
         }

         return "Error";
      }

      public void Start(Dictionary<Object, Object> parameters)
      {
         WBPudelkoXmlParser parser = new WBPudelkoXmlParser();
         List<WBPudelkoXmlFunctionData> list = parser.GetWBPudelkoXmlFunctionsDataFromStdPath();
         functionXml = parser.functionXml;

         // The cache is keyed by file name, so two functions from one file load that assembly
         // once.
         Dictionary<String, Assembly> assemblyDictionary = new Dictionary<String, Assembly>();
         for (int i = 0; i < list.Count; i++)
         {
            Assembly asm = null;
            // The indexer throws on a missing key; the empty catch leaves asm null, which triggers
            // the load below.
            try
            {
               asm = assemblyDictionary[list[i].FileName];
            }
            catch 
            {
            }
            if(asm==null)
               assemblyDictionary.Add(list[i].FileName, Assembly.LoadFrom(parser.pudelkoDllLocation + list[i].FileName));

            // The function is added before Start runs, and an exception here aborts loading of the
            // remaining entries.
            IWBPudelkoFunction function = (IWBPudelkoFunction)assemblyDictionary[list[i].FileName].CreateInstance(list[i].Name);
            functionList.Add(function);
            function.Start(new Dictionary<Object, Object>());
         }
      }

      public void Stop(Dictionary<Object, Object> parameters)
      {
         // Functions are stopped in load order.
         for (int i = 0; i < functionList.Count; i++)
         {
            functionList[i].Stop(new Dictionary<Object, Object>());
         }
      }
   }

   [Obfuscation(Exclude=true, ApplyToMembers=false)]
   [ServiceContract(Namespace = "http://Sysabex.Internal.WorkBox.WBWindowsService")]
   public interface IPudelko
   {
      [OperationContract]
      Object Ask(String functionName, Dictionary<Object, Object> parameters);

      [OperationContract]
      String GetFunctionList();
   }

   [Obfuscation(Exclude=true, ApplyToMembers=false)]
   public class WcfPudelkoService: IPudelko
   {
      public WcfPudelkoService()
      {
      }

      public Object Ask(String functionName, Dictionary<Object, Object> parameters)
      {
         return WindowsPudelkoService.pudelkoInstance.Ask(functionName, parameters);
      }

      /// <summary>
      /// This returns the raw XML text the parser captured during Start.
      /// </summary>
      public String GetFunctionList()
      {
         return WindowsPudelkoService.pudelkoInstance.functionXml;
      }
   }

   [Obfuscation(Exclude=true)]
   public interface IWBPudelkoFunction
   {
      void Start(Dictionary<Object, Object> parameters);

      void Stop(Dictionary<Object, Object> parameters);

      Object Ask(Dictionary<Object, Object> parameters);
   }
}
