// Stand-in for the publisher's SDK (TelvelixGrowTool), which is not rebuilt: each call is printed
// with its arguments.
using UnityEngine;

namespace TelvelixGrowTool
{
    public static class Facade
    {
        public static void PlayIntroMovie(string clipName)
        {
            Player.Print("Facade.PlayIntroMovie(" + clipName + ")");
        }

        public static void OnApplicationStart()
        {
            Player.Print("Facade.OnApplicationStart()");
        }

        public static void ShowGUI(bool first, bool second)
        {
            Player.Print("Facade.ShowGUI(" + first + ", " + second + ")");
        }

        public static void HideGUI(bool first)
        {
            Player.Print("Facade.HideGUI(" + first + ")");
        }

        public static void SendDetailsToCrashLytics(string details)
        {
            Player.Print("Facade.SendDetailsToCrashLytics(" + details + ")");
        }
    }
}
