using Shared.Database.Game;
using System.Linq;
using UnityEngine;

public class ParameterService
{
    public float GetParam(string key)
    {
        // The first row with a matching key wins; later duplicates are ignored.
        var param = AssetManager.Instance.GetMasterData<ParameterDTO>().FirstOrDefault(e => e.key == key);

        if(param == null)
        {
            // An unknown key yields 0, which cannot be told apart from a stored 0.
            return 0;
        }
        return param.value;
    }
}
