/*
 * Recolors a toggle's label when it changes: white when on, black when off.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleChangeTextColor : MonoBehaviour
{
    public Text label;
    public Toggle toggle;
    public Toggle otherToggle;
    public GameObject myPanel;
    public GameObject otherPanel;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void ChangeColor(bool b)
    {
        if (b)
        {
            label.color = Color.white;
        }

        if (!b)
        {
            label.color = Color.black;
            // Forces the other toggle on, so turning this one off never leaves both off.
            otherToggle.isOn = true;
        }
    }
}
