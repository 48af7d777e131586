using UnityEngine;

/// <summary>
/// The transforms a goal gimmick is placed by: where racers start moving, the cube row and the plug.
/// </summary>
public class GoalGimmickTrnData
{
    public Transform startMoveTrn;
    public Transform startMoveTrn_index1;
    public Transform node_root;
    public Transform plugParent;
    public Transform plugParent_index1;
}
