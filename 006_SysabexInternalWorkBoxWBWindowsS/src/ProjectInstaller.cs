/*
 * Installs the executable as a Windows service running under LocalSystem and starting
 * automatically; installation tools find this class through RunInstaller.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.Reflection;
using System.ServiceProcess;

namespace Sysabex.Internal.WorkBox.WBWindowsService
{
   [Obfuscation(Exclude=true, ApplyToMembers=false)]
   [RunInstaller(true)]
   public class ProjectInstaller : Installer
   {
      private ServiceProcessInstaller serviceProcessInstaller;
      private ServiceInstaller serviceInstaller;

      public ProjectInstaller()
      {
         serviceProcessInstaller = new ServiceProcessInstaller();
         serviceProcessInstaller.Account = ServiceAccount.LocalSystem;

         serviceInstaller = new ServiceInstaller();
         // This must match the ServiceName set in the service constructor so the installed entry
         // and the running service agree.
         serviceInstaller.ServiceName = "WBPudelko";
         serviceInstaller.StartType = ServiceStartMode.Automatic;

         Installers.Add(serviceProcessInstaller);
         Installers.Add(serviceInstaller);
      }
   }
}
