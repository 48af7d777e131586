using BaseScripts;
using cu = Com.BelneTra.FanaticCoins.Constants;

using Cysharp.Threading.Tasks;

using GN = Shared.Database.Game;
using GU = Shared.Database.Game.Util;
using GUM = Shared.Database.Game.Util;
using GA = Shared.Database.Game.Adapter;
using Belnetra;

namespace Shared.Database
{
    /// <summary>
    /// Base for table models. Both hooks do nothing here, so subclasses override the ones they
    /// need.
    /// </summary>
    public class BaseModel
    {
        /// <summary>
        /// 初期化処理
        /// </summary>
        public virtual void Init()
        {
        }

        /// <summary>
        /// 一時変数に格納
        /// </summary>
        public virtual void CacheFromDB()
        {
        }
    }
}
