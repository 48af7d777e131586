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
}
