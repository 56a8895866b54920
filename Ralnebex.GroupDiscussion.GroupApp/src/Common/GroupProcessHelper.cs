/*
 * Restarts the player executable: StartPlayer kills a running process with the player's name
 * through KillPlayer, then launches the executable built from the screen share dependency folder,
 * passing the version string as its arguments. Failures in either step are logged, not thrown.
 */
using System;
using System.Diagnostics;

namespace Ralnebex.GroupDiscussion.Common
{
    class GroupProcessHelper
    {
       static string RalnebexPlayer = RalnebexGroupDiscussionConsts.ApplicationData.Dependencies.ScreenSharePath+ "Ralnebex.GroupDiscussion.Player.exe"; 
        public static void KillPlayer(string processname= "Ralnebex.GroupDiscussion.Player")
        {
            try
            {
                foreach (Process process in Process.GetProcesses())
                {
                    Console.WriteLine( process.ProcessName);

                    if (process.ProcessName == processname)
                    {
                        process.Kill();
                        // Returns after the first match, so at most one process with that name is
                        // killed per call.
                        return;
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        public static void StartPlayer(string ver)
        {
            try
            {
                KillPlayer("Ralnebex.GroupDiscussion.Player");
                Process.Start(RalnebexPlayer, ver);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

    }
}
