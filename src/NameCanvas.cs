/*
 * Shows a racer's name on a label in the scene. Init finds the camera tagged MainCamera, sets the
 * text, and then, every LateUpdate until the object is destroyed, turns the label to face along
 * the camera-to-label direction. SetPlayerName only replaces the text.
 */
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class NameCanvas : MonoBehaviour
{
    [SerializeField] private Text _nameText;

    private Transform _camTrn;
    
    public void Init(string charaName)
    {
        _camTrn =  GameObject.FindWithTag("MainCamera").transform;
        _nameText.text = charaName;
        Observable.EveryLateUpdate()
            .Subscribe(_ => 
            {
                Vector3 lookAtDirection = transform.position - _camTrn.position;
                Quaternion lookRotation = Quaternion.LookRotation(lookAtDirection);
                transform.rotation = lookRotation;
            })
            .AddTo(gameObject);
    }

    public void SetPlayerName(string charaName)
    {
        _nameText.text = charaName;
    }
}
