using PathCreation;
using UnityEngine;

/// <summary>
/// The part of an item that follows a field's path; hidden until the item is put on one.
/// </summary>
public class ItemTargetField : MonoBehaviour
{
    public PathCreator tf_pathCreatorBody;
}
