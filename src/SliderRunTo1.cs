using UnityEngine;
using UnityEngine.UI;

public class SliderRunTo1 : MonoBehaviour
{
    public bool b;
    public Slider slider;
    public float speed;
    private float time;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (b == true)
        {
            // At speed 1 the bar gains 0.01 per second and reaches 1 after 100 seconds.
            time = time + Time.deltaTime*0.01f*speed;
            slider.value = time;
            if (time >= 1)
            {
                // Wraps back to 0 and keeps cycling while b stays true.
                time = 0;
            }
        }
    }
}
