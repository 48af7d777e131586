// Stand-in for the Joystick Pack's Joystick: a pointer drag from the stick's centre, as a direction of length up to 1.
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour
{
    /// <summary>Pixels of drag that make a full tilt (the background's radius).</summary>
    const float Radius = 100f;

    Vector2 input = Vector2.zero;

    public float Horizontal => input.x;
    public float Vertical => input.y;
    public Vector2 Direction => new Vector2(Horizontal, Vertical);

    public virtual void OnPointerDown(PointerEventData eventData) => OnDrag(eventData);

    /// <summary>The pointer's offset from the stick's centre (its position on screen), capped at a full tilt.</summary>
    public void OnDrag(PointerEventData eventData)
    {
        var v = (eventData.position - new Vector2(transform.position.x, transform.position.y)) / Radius;
        input = v.magnitude > 1 ? v.normalized : v;
    }

    public virtual void OnPointerUp(PointerEventData eventData) => input = Vector2.zero;
}
