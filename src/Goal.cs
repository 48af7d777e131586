/*
 * A goal field whose bounds, after the base pass over its first child's pieces, also grow over
 * every direct child's footprint.
 */
using Shared.Database.Game;
using UnityEngine;

public class Goal : Field
{
    public override void Init(StageContentDTO stageContent)
    {
        base.Init(stageContent);
        
        // Only MinX to MaxZ widen here; _minPosition and _maxPosition keep the values the base
        // pass set.
        for (int i = 0; i < this.transform.childCount; i++)
        {
            var child = this.transform.GetChild(i);
            var childPosition = child.position;
            var childLocalScale = child.localScale;

            MinX = Mathf.Min(MinX, childPosition.x - childLocalScale.x / 2);
            MaxX = Mathf.Max(MaxX, childPosition.x + childLocalScale.x / 2);
            MinZ = Mathf.Min(MinZ, childPosition.z - childLocalScale.z / 2);
            MaxZ = Mathf.Max(MaxZ, childPosition.z + childLocalScale.z / 2);
        }
    }
}
