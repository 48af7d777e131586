using UnityEngine;
using UnityEngine.UI;

public class SliderValuePass : MonoBehaviour
{
    private Text progress;
    // Start is called before the first frame update
    void Start()
    {
        progress = GetComponent<Text>();
    }

    public void UpdateProgress(float content)
    {
        // Truncates toward zero, so 4.9 shows 4. Start must run first.
        progress.text = ((int)content).ToString();
    }
}
