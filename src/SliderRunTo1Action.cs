using UnityEngine;
using UnityEngine.UI;

public class SliderRunTo1Action : MonoBehaviour
{
    public bool b;
    public Slider slider;
    public float speed;
    public Animator animm;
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
            time = time + Time.deltaTime*0.01f*speed;
            slider.value = time;
            if (time >= 1)
            {
                time = 0;
                // Every wrap clears the Animator's Slide flag, and this class never sets it back
                // to true.
                animm.SetBool("Slide", false);
            }
        }
    }
}
