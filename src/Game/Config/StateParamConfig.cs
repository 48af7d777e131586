namespace Game.Config
{
    /// <summary>A state's movement values, read from master data's Parameter rows.</summary>
    public class StateParamConfig
    {
        public float MoveSpeed;
    }
}
