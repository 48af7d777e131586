using UnityEngine;

/// <summary>
/// Checks the network, then signs the player in to the platform's game service.
/// </summary>
public class AuthController : GRSingletonMonoBehaviour<AuthController>
{
    public bool IsSignIn { get; private set; }

    private void Start()
    {
        Constant.IsOfflineMode = Application.internetReachability == NetworkReachability.NotReachable;
        Constant.IsCheckedOffline = true;
        Social.localUser.Authenticate(success =>
        {
            IsSignIn = success;
            Debug.Log("[Auth] signed in: " + Social.localUser.id);
        });
    }
}
