using UnityEngine;

/// <summary>
/// A numbered point on a field: its entry, its end, or the start of a path that carries an item or
/// a trap.
/// </summary>
public class WayPoint : MonoBehaviour
{
    public int n_wayPointID;

    public int n_wayPoint => n_wayPointID;
}
