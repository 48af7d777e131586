// Stand-in for Unity's Social API: the platform's game service signs the player in as a local user.
using System;

namespace UnityEngine
{
    public static class Social
    {
        public static LocalUser localUser { get; } = new LocalUser();
    }

    public sealed class LocalUser
    {
        public string id { get; private set; } = "";
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            id = "local-" + Environment.UserName;
            Console.Out.WriteLine("Social: signed in as " + id);
            callback(true);
        }
    }
}
