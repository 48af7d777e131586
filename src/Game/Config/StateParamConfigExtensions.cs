
namespace Game.Config
{
    public static class StateParamConfigExtensions
    {
        /// <summary>The state's config: its speed is the Parameter row "&lt;state&gt;_MOVE_SPEED".</summary>
        public static StateParamConfig GetStateParamConfig(this CharacterStateType type)
        {
            return new StateParamConfig { MoveSpeed = GRGameManager.Instance.ParameterService.GetParam(type + "_MOVE_SPEED") };
        }
    }
}
