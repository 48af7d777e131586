using UnityEngine;

/// <summary>
/// The in-game UI of the rides: its children show a ride's gauge.
/// </summary>
public class UI_GamePlay : MonoBehaviour
{
}
