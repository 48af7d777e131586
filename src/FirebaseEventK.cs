/// <summary>
/// Names of the events sent to Firebase Analytics.
/// </summary>
public enum FirebaseEventK
{
    BTN_CONTACT_US,
}
