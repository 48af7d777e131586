/*
 * Shows a row of key icons, turning on as many as a given count.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyPanel : MonoBehaviour
{
    [SerializeField]
    private GameObject[] keys;

    public void Init(int key)
    {
        SetKey(key);
    }

    public void SetKey(int key)
    {
        // Icons whose index is below key are shown. Key 2 with four icons shows indices 0 and 1; 0
        // or less hides all, and any count past the length shows all.
        for (int i = 0; i < keys.Length; i++)
        {
            keys[i].SetActive(i < key);
        }
    }

    public void ResetKey()
    {
        for(int i = 0; i < keys.Length; i++)
        {
            keys[i].SetActive(false);
            // Each icon needs an Animator. Index 0 gets "keyActive1", index 1 gets "keyActive2",
            // and so on.
            keys[i].GetComponent<Animator>().SetBool("keyActive" + (i + 1), false);
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
