using UnityEngine;
using UnityEngine.UI;
public class CircleSlider : MonoBehaviour
{
    public bool b;
    public Image image;
    public float speed;
    private float time;
    public Text progress;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
            // At speed 1 the fill grows 0.01 per second, so a full ring takes 100 seconds.
            time = time + Time.deltaTime * 0.01f * speed;
            image.fillAmount = time;
            // Truncates, so 0.999 shows 99%.
            progress.text = ((int)(time * 100)).ToString() + "%";
            if (time >= 1)
            {
                time = 0;
            }
    }
}
