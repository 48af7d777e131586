using Firebase.Messaging;

/// <summary>
/// Push notifications: asks the player for permission; the answer is kept in the player's data.
/// </summary>
public class PushService
{
    public void RequestPermission()
    {
        FirebaseMessaging.RequestPermissionAsync();
        GameData.Instance.IsCheckedNotification = true;
    }
}
