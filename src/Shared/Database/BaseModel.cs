/*
 * Base for models: Init and CacheFromDB are overridable hooks that do nothing unless a subclass
 * fills them.
 */
using Cysharp.Threading.Tasks;

using GN = Shared.Database.Game;

namespace Shared.Database
{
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
