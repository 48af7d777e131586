using UnityEngine;

/// <summary>
/// A field of the course as the states walk it: its length, what lies ahead on it, the next one.
/// </summary>
public class CourseField
{
    public Field Field { get; }

    public CourseField(Field field)
    {
        Field = field;
    }

    public Transform transform => Field.transform;
    public float Length => Field.MaxZ - Field.MinZ;
    public PathCreation.PathCreator PathCreation => Field.Curve;
    public bool IsClearEffect { get; private set; }

    public CourseField GetNextField()
    {
        var next = Field.GetNextField();
        return next != null ? new CourseField(next) : null;
    }

    /// <summary>The race goes on to the next field.</summary>
    public void NextField()
    {
        var next = Field.GetNextField();
        if (next != null)
        {
            StageManager.Instance.SetCurrentField(next);
        }
    }

    /// <summary>The gimmick within range from the field's centre along the direction.</summary>
    public bool TryGetGimmick(out BaseGimmick gimmick, Vector3 direction, float range)
    {
        gimmick = Find<BaseGimmick>(direction, range);
        return gimmick != null;
    }

    public bool TryGetItem(out ItemBase item, Vector3 direction, float range)
    {
        item = Find<ItemBase>(direction, range);
        return item != null;
    }

    public void ChangeClearEffect(bool isOn)
    {
        IsClearEffect = isOn;
    }

    private T Find<T>(Vector3 direction, float range) where T : Component
    {
        var origin = Field.CenterTransform != null ? Field.CenterTransform.position : Field.transform.position;
        if (Physics.Raycast(new Ray(origin, direction), out RaycastHit hit, range))
        {
            return hit.collider.GetComponentInParent<T>();
        }
        return null;
    }

    /// <summary>A gimmick's config on this field (the values it ships with).</summary>
    public T GetGimmickConfig<T>() where T : new()
    {
        return new T();
    }
}
