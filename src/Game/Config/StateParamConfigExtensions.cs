using System.Linq;

namespace Game.Config
{
    public static class StateParamConfigExtensions
    {
        /// <summary>The state's config: its speed is the Parameter row "&lt;state&gt;_MOVE_SPEED".</summary>
        public static StateParamConfig GetStateParamConfig(this CharacterStateType type)
        {
            var row = GameService.Database.Parameter.Values.FirstOrDefault(e => e.Keyword == type + "_MOVE_SPEED");
            return new StateParamConfig { MoveSpeed = row != null ? row.Number : 0f };
        }
    }
}
