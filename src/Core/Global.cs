/*
 * Holds settings read once from app settings when the class is first used, plus the request quota.
 * start creates a stopwatch and a timer, and every timer tick zeroes count and restarts the
 * stopwatch. isPossibleRequest sleeps a caller for the rest of the window when count has reached
 * maxRequests, and addCount records each call.
 */
using System;
using System.Diagnostics;
using System.Configuration;
using System.Threading;
using System.Timers;
using System.Net.Http;

namespace AlneVio.Application.Core
{
    /// <summary>
    /// Process-wide rate limit shared by every Api subclass: at most MaxRequests calls per
    /// SecondsPerMaxRequests window. The count is static and changed atomically, since the timer
    /// resets it on its own thread.
    /// </summary>
    public static class Global
    {
        public static System.Timers.Timer timer;
        public static Stopwatch stopWatch;
        public static int count = 0;

        /// <summary>
        /// A missing key converts to 0. With maxRequests at 0 every call waits, and a window of 0
        /// cannot serve as the timer interval in start.
        /// </summary>
        private static int maxRequests = Convert.ToInt32(ConfigurationManager.AppSettings["MaxRequests"]);
        private static int millisecondsPerMaxRequests = Convert.ToInt32(ConfigurationManager.AppSettings["SecondsPerMaxRequests"]) * 1000;

        public static void start()
        {
            stopWatch = new Stopwatch();
            stopWatch.Start();
            Global.timer = new System.Timers.Timer { Interval = millisecondsPerMaxRequests };         
            // The timer repeats by default, so OnTimer runs on a pool thread at the end of every
            // window.
            Global.timer.Elapsed += OnTimer;
            Global.timer.Start();
        }

        public static int OffSetSendProdutos = Convert.ToInt32(ConfigurationManager.AppSettings["OffSetSendProdutos"]);
        public static int OffsetSendPreco = Convert.ToInt32(ConfigurationManager.AppSettings["OffsetSendPreco"]);
        public static int OffsetSendEstoque = Convert.ToInt32(ConfigurationManager.AppSettings["OffsetSendEstoque"]);
        public static int OffsetSendImagens = 8;
        public static int OffSetSendNFs = Convert.ToInt32(ConfigurationManager.AppSettings["OffSetSendNFs"]);
        public static int CategoryClear = Convert.ToInt32(ConfigurationManager.AppSettings["CategoryClear"]);
        public static int Logs = Convert.ToInt32(ConfigurationManager.AppSettings["Logs"]);

        public static string LogPath = ConfigurationManager.AppSettings["LogPath"];


        public static void FreezeThread()
        {
            // Waits out what remains of the window: with a 60000 ms window and 45000 ms elapsed it
            // sleeps 15000 ms, and past the window Math.Max clamps the wait to 0.
            Thread.Sleep(Math.Max(0, millisecondsPerMaxRequests - (int)stopWatch.ElapsedMilliseconds));
        }

        public static void addCount(int n)
        {
            Interlocked.Add(ref count, n);
        }

        public static void isPossibleRequest()
        {
            if (Global.count >= Global.maxRequests)
            {
                FreezeThread();
            }
        }


        public static void OnTimer(Object sender, ElapsedEventArgs args)
        {
            Interlocked.Exchange(ref Global.count, 0);
            Global.stopWatch.Restart();

        }

    }
}
