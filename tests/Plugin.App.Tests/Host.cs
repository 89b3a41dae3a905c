using System;
using System.Globalization;
using System.IO;
using System.Threading;
using LazyCache;
using LazyCache.Providers;
using Microsoft.Extensions.Caching.Memory;
using Resto.Front.Api;

namespace Plugin.App.Tests
{
    /// <summary>A fresh in-memory iikoFront in a folder of its own.</summary>
    internal static class Host
    {
        /// <summary>
        /// A new folder per front keeps config, base and log files apart between tests.
        /// </summary>
        public static Front NewFront(string culture = "en-US") =>
            new Front(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()), new CultureInfo(culture));

        /// <summary>A cache of its own: CachingService() shares one MemoryCache across instances.</summary>
        public static IAppCache NewCache() => new CachingService(new MemoryCacheProvider(new MemoryCache(new MemoryCacheOptions())));

        /// <summary>Waits past OrderService's 5-second round for the condition.</summary>
        public static bool Within(TimeSpan time, Func<bool> condition)
        {
            // The condition is checked once more after the deadline, so one met during the last
            // sleep still counts.
            var end = DateTime.Now + time;
            while (!condition() && DateTime.Now < end) Thread.Sleep(100);
            return condition();
        }
    }
}
