// Stand-in for Unity Ads (UnityEngine.Advertisements): one ad at a time, ready from the frame after
// Initialize loads it, used up when shown. Showing prints a line.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static int readyFrame = -1;

        public static void Initialize(string gameId)
        {
            if (readyFrame < 0)
                readyFrame = Time.frameCount + 1;
        }

        public static bool IsReady()
        {
            return readyFrame >= 0 && Time.frameCount >= readyFrame;
        }

        public static void Show()
        {
            Console.WriteLine("Unity Ads: ad shown");
            readyFrame = -1;
        }
    }
}
