#if DEBUG_MENU

using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DebugMenu
{
    public class Player : Menu
    {
        protected override void Awake()
        {
            base.Awake();

            // リストの項目を追加
            var items = new List<DebugItem>
            {
                new DebugTitleItem("Player", this),
                new DebugInputFieldItem("CoinNum", (int _) => $"値:{GameService.Player.Info.Coin}",
                               AddCoin, this, maxCharacters: 6),
                new DebugInputFieldItem("currentStageNum", (int _) => $"値:{GameService.Player.Info.CurrentStageNum}",
                               SetCurrentStageNum, this, maxCharacters: 5),
                new DebugButtonItem("次のステージに移動", () => $"{GRGameManager.Instance.WordService.GetText("Stage")}-{GameService.Player.Info.CurrentStageNum + 1}へ", NextStage, this),
                new DebugButtonItem("リトライ", () => $"現在のステージに戻る", RetryGame, this),
                new DebugButtonItem("PrevStage", () => $"{GRGameManager.Instance.WordService.GetText("Stage")}-{GameService.Player.Info.CurrentStageNum - 1}へ", PrevStage, this),
            };
            list.Init(items);
        }

        public override void Show()
        {
            base.Show();

            // 全項目を最新の状態に更新する
            list.UpdateAllItem();
        }

        // The last stage order of master data.
        private static int StageNum => GRGameManager.Instance.StageService.StageOrders.Max(e => e.OrderNum);

        private void PrevStage()
        {
            if (GameService.Player.Info.CurrentStageNum <= 1)
                Debug.LogWarning("現在のステージが1未満になります。");
            else
            {
                GameService.Player.Info.CurrentStageNum--;
                if (GameService.Player.Info.CurrentStageNum < 1)
                    GameService.Player.Info.CurrentStageNum = 1;
                GameService.Player.Save();

                InGameManager.Instance.RetryStage();
                list.UpdateAllItem();
            }
        }

        private void RetryGame()
        {
            InGameManager.Instance.RetryStage();
            list.UpdateAllItem();
        }

        private void NextStage()
        {
            if (GameService.Player.Info.CurrentStageNum >= StageNum)
                GameService.Player.Info.CurrentStageNum = 0;

            GameService.Player.Info.CurrentStageNum++;
            GameService.Player.Save();

            InGameManager.Instance.RetryStage();
            list.UpdateAllItem();
        }

        private void AddCoin(int val)
        {
            GameService.Player.Info.Coin += val;
            GameService.Player.Save();
            list.UpdateAllItem();
        }

        /// <summary>
        /// ステージを設定
        /// </summary>
        /// <param name="val"></param>
        private void SetCurrentStageNum(int val)
        {
            var nextStageNum = val;

            if (val < 1)
                nextStageNum = 1;
            else if (val > StageNum)
                nextStageNum = StageNum;

            GameService.Player.Info.CurrentStageNum = nextStageNum;
            GameService.Player.Save();
            InGameManager.Instance.RetryStage();

            list.UpdateAllItem();
        }
    }
}
#endif
