#if DEBUG_MENU

using System.Collections.Generic;
using Com.BelneTra.FanaticCoins;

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
                new DebugInputFieldItem("CoinNum", (int _) => $"値:{Main.GameVariable.currentCoinNum}",
                               AddCoin, this, maxCharacters: 6),
                new DebugInputFieldItem("currentStageNum", (int _) => $"値:{Main.GameVariable.currentStageNum}",
                               SetCurrentStageNum, this, maxCharacters: 5),
                new DebugButtonItem("次のステージに移動", () => $"{Constants.STAGE_NAME(Main.GameVariable.currentStageNum + 1)}へ", NextStage, this),
                new DebugButtonItem("リトライ", () => $"現在のステージに戻る", RetryGame, this),
                new DebugButtonItem("PrevStage", () => $"{Constants.STAGE_NAME(Main.GameVariable.currentStageNum - 1)}へ", PrevStage, this),
            };
            list.Init(items);
        }

        public override void Show()
        {
            base.Show();

            // 全項目を最新の状態に更新する
            list.UpdateAllItem();
        }

        private void PrevStage()
        {
            if (Main.GameVariable.currentStageNum <= 1)
                UI.Instance.systemWindow.Show("現在のステージが1未満になります。", new List<BaseScripts.SystemButtonData>() { new BaseScripts.SystemButtonData("OK", null) });
            else
            {
                Main.GameVariable.currentStageNum--;
                if (Main.GameVariable.currentStageNum < 1)
                    Main.GameVariable.currentStageNum = 1;

                GameManager.Instance.RestartGame();
                list.UpdateAllItem();
            }
        }

        private void RetryGame()
        {
            GameManager.Instance.RestartGame();
            list.UpdateAllItem();
        }

        private void NextStage()
        {
            if (Main.GameVariable.currentStageNum >= Constants.STAGE_NUM)
                Main.GameVariable.currentStageNum = 0;

            Main.GameVariable.currentStageNum++;

            GameManager.Instance.RestartGame();
            list.UpdateAllItem();
        }

        private void AddCoin(int val)
        {
            Main.GameVariable.currentCoinNum += val;
            Main.GameVariable.coinNum = Main.GameVariable.currentCoinNum;
            UI.Instance.headerController.SetCoinText(Main.GameVariable.coinNum);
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
            else if (val > Constants.STAGE_NUM)
                nextStageNum = Constants.STAGE_NUM;

            Main.GameVariable.currentStageNum = nextStageNum;
            GameManager.Instance.RestartGame();

            list.UpdateAllItem();
        }
    }
}
#endif
