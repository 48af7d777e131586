// Stand-in for Firebase Cloud Messaging: answers a local push token.
using System;
using System.Threading.Tasks;

namespace Firebase.Messaging
{
    public static class FirebaseMessaging
    {
        public static Task<string> GetTokenAsync()
        {
            Console.Out.WriteLine("Firebase: messaging token requested");
            // A fixed token, unlike Firebase's server-issued one.
            return Task.FromResult("local-fcm-token");
        }

        public static Task RequestPermissionAsync()
        {
            Console.Out.WriteLine("Firebase: notification permission requested");
            return Task.CompletedTask;
        }
    }
}
