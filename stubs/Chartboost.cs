// Stand-in for the Chartboost ad SDK: no ads; caching makes an interstitial ready, showing prints
// it and uses it up.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        readonly string location;
        CBLocation(string location) { this.location = location; }
        public override string ToString() => location;
    }

    public static class Chartboost
    {
        internal static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();
        public static bool hasInterstitial(CBLocation location) => cached.Contains(location);
        public static void cacheInterstitial(CBLocation location) => cached.Add(location);
        public static void showInterstitial(CBLocation location)
        {
            if (cached.Remove(location)) Debug.Log("interstitial shown at " + location);
        }
    }
}
