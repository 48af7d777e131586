using UnityEngine;

public class CharacterInput : MonoBehaviour
{
    /// <summary>
    /// Serialized flag that chooses between the joystick and the NPC input source.
    /// </summary>
    [SerializeField] private bool _isPlayer = false;
    private Joystick  _joystick;
    private NpcInput  _npcInput;


    public void Init(CharacterModel model)
    {
        // One racer prefab serves the player and the NPCs, so the model says which this is.
        _isPlayer = model.IsPlayer;
        if (_isPlayer)
        {
            _joystick = InGameManager.Instance._joyStick;
        }
        else
        {
            _npcInput = gameObject.GetOrAdd<NpcInput>();
            _npcInput.Init(model);
        }
    }

    public Vector2 GetInput()
    {
        return _isPlayer ? _joystick.Direction : _npcInput.GetDirection();
    }
}
