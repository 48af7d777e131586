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
        
    }

    public Vector2 GetInput()
    {
        return new Vector2(0, 0);
    }
}
