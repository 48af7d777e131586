#if DEBUG_MENU

using System.Linq;
using UnityEngine.SceneManagement;

namespace DebugMenu
{
    public class InGame : Menu
    {
        protected override void Awake()
        {
            base.Awake();

            var clear = new DebugListItem("ゲームクリア", false, _ => {
                SetClear();
            });
            
            var playerMove = new DebugListItem("プレイヤーマス戦に移動", false, _ => {
                SetPlayerToLastField();
            });
            var npcMove = new DebugListItem("NPCマス戦に移動", false, _ => {
                SetNpcToLastField();
            });
            var gameover = new DebugListItem("ゲームオーバー", false, _ => {
                SetGameOver();
            });
            var maxblock = new DebugListItem("マップマス数を増やす", false, _ =>
            {
                SetMaxBlock();
            });

            _items.Add(clear);
            _items.Add(playerMove);
            _items.Add(npcMove);
            _items.Add(gameover);
            _items.Add(maxblock);
        }

        public override void Show()
        {
            base.Show();
        }

        private void SetClear()
        {
            if (InGameManager.Instance != null)
            {
                // Victory is forced only while the game is Playing, so finished games keep their
                // result.
                if (InGameManager.Instance.CurrentInGameState.Value == InGameState.PLAYING) {
                    // Only the first non-NPC character counts as the player; nothing changes when
                    // none exists.
                    var player = CharacterManager.Instance.CharacterList.FirstOrDefault(c => c.Model.IsPlayer);
                    if (player != null) {
                        InGameManager.Instance.Clear();
                    }
                }
            }
        }

        private void SetGameOver()
        {
            if (InGameManager.Instance != null)
            {
                if (InGameManager.Instance.CurrentInGameState.Value == InGameState.PLAYING) {
                    InGameManager.Instance.GameOver();
                }
            }
        }

        private void SetPlayerToLastField()
        {
            if (StageManager.Instance != null)
            {
                // Only StageManager is null-checked here; CharacterManager is dereferenced without a guard.
                var player = CharacterManager.Instance.CharacterList.FirstOrDefault(character => character.Model.IsPlayer);

                if (player != null)
                {
                    // LastOrDefault yields null on an empty path, which skips the move.
                    var lastStep = StageManager.Instance.FieldList.LastOrDefault();
                    if (lastStep != null)
                    {
                        player.transform.position = lastStep.getWayPoint[0].transform.position;
                        // Moving alone does not change the racer's field; entering makes the last
                        // field its own.
                        player.EnterNextField(lastStep);
                    }
                }
            }
        }

        private void SetNpcToLastField()
        {
            if (StageManager.Instance != null)
            {
                var npc = CharacterManager.Instance.CharacterList.FirstOrDefault(character => !character.Model.IsPlayer);

                if (npc != null)
                {
                    var lastStep = StageManager.Instance.FieldList.LastOrDefault();
                    if (lastStep != null)
                    {
                        npc.transform.position = lastStep.getWayPoint[0].transform.position;
                        // Same order as for the player: move first, then enter the last field.
                        npc.EnterNextField(lastStep);
                    }
                }
            }
        }

        private void SetMaxBlock()
        {
            if (StageManager.Instance != null)
            {
                // Each press adds ten blocks; repeated presses accumulate.
                var player = CharacterManager.Instance.CharacterList.FirstOrDefault(c => c.Model.IsPlayer);
                player?.Model.SetBlockCount(player.Model.BlockCount.Value + 10);
            }
        }
    }
}
#endif
