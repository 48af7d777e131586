using UnityEngine.UI;

/// <summary>
/// A tab of the skin screen: a button.
/// </summary>
public class SkinTabButton : Button
{
}
