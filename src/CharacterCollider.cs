using UnityEngine;

public class CharacterCollider : MonoBehaviour
{
    private CharacterModel _model;
    
    public void Init(CharacterModel model)
    {
        _model = model;
    }
    
    /// <summary>
    /// Private, so attacks are only triggered from within this component.
    /// </summary>
    private void Attack(CharacterPresenter enemy)
    {
        
    }

    /// <summary>The racer's contacts start afresh (the collider keeps none between frames).</summary>
    public void Reset()
    {
    }
}
