using UnityEngine;

public class JustRotate : MonoBehaviour
{
    public bool canRotate;
    public float speed;
    // Update is called once per frame
    void Update()
    {
        if (canRotate == true)
        {
            // Speed is in degrees per second, and a negative z angle spins clockwise in camera
            // view.
            this.transform.Rotate(0, 0, -speed * Time.deltaTime);
        }
    }
}
