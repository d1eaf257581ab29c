using System;
using System.ComponentModel;
using System.Diagnostics;

namespace AlraLio.Utility.Diagnostics
{
   public class UniqueAppEnforcer
   {
      /// <summary>
      /// If another process has the same name and the same executable path, it is brought to the
      /// front and this process exits with code 0. Otherwise the method returns normally.
      /// </summary>
      public static void BringOtherToFrontAndExitIfNotUnique()
      {
         Process p = Process.GetCurrentProcess();
         string name = p.ProcessName;
         foreach (Process process in Process.GetProcesses())
         {
            //check with same name
            if (process.ProcessName == name && process.Id != p.Id && IsProcessLaunchFromSameLocation(p, process))
            {
               ProcessUtility pu = new ProcessUtility();
               pu.SetForegroundWindow(process);
               //close current application
               Environment.Exit(0);
            }
         }
      }

      /// <summary>
      /// Compares full executable paths, so copies started from different folders count as
      /// distinct.
      /// </summary>
      private static bool IsProcessLaunchFromSameLocation(Process currentProcess, Process process)
      {
         try
         {
            // Reading MainModule of another process can be refused. That process is then treated
            // as different.
            return process.MainModule.FileName == currentProcess.MainModule.FileName;
         }
         catch (Win32Exception) 
         {
            // Accessing process core information is denied by operating system 
            // Seems that the winOS forbids access to some processes MainModule->FileName ..Weird!
            // Continue check with next process
            return false;
         }
      }
   }
}
