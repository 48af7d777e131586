// Stand-in for UnityEngine.iOS.Device: the store review request is logged.
using System;

namespace UnityEngine.iOS
{
    public static class Device
    {
        public static bool RequestStoreReview()
        {
            Console.Out.WriteLine("Store review requested");
            return true;
        }
    }
}
