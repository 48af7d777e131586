using System.Linq;
using CalsaVik.Tools;
using CalsaVik.DaisyGarden.Database;
using UnityEngine.SceneManagement;
using CalsaVik.DaisyGarden;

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
            if (GamePlay.Scene != null)
            {
                // Victory is forced only while the game is Playing, so finished games keep their
                // result.
                if (GamePlay.State == EnumGameState.Playing) {
                    // Only the first non-NPC character counts as the player; nothing changes when
                    // none exists.
                    var player = GamePlay.Scene.Characters.FirstOrDefault(c => !c.IsNpc);
                    if (player != null) {
                        player.Model.Victory = true;
                        GamePlay.State = EnumGameState.Success;
                    }
                }
            }
        }

        private void SetGameOver()
        {
            if (GamePlay.Scene != null)
            {
                // Unlike clear, the state becomes Failed even when no NPC is found to mark as
                // winner.
                if (GamePlay.State == EnumGameState.Playing) {
                    var npc = GamePlay.Scene.Characters.FirstOrDefault(c => c.IsNpc);
                    if (npc != null) {
                        npc.Model.Victory = true;
                    }
                    GamePlay.State = EnumGameState.Failed;
                }
            }
        }

        private void SetPlayerToLastField()
        {
            if (GamePlay.Board != null)
            {
                // Only Board is null-checked here; Scene is dereferenced without a guard.
                var player = GamePlay.Scene.Characters.FirstOrDefault(character => !character.IsNpc);

                if (player != null)
                {
                    // LastOrDefault yields null on an empty path, which skips the move.
                    var lastStep = GamePlay.Board.PathPoints.LastOrDefault();
                    if (lastStep != null)
                    {
                        player.Model.MoveTo(lastStep);
                        // Moving alone does not trigger the tile; executing the cell applies its
                        // landing effect.
                        player.Model.CurrentTile?.ExecuteCell(player);
                    }
                }
            }
        }

        private void SetNpcToLastField()
        {
            if (GamePlay.Board != null)
            {
                var npc = GamePlay.Scene.Characters.FirstOrDefault(character => character.IsNpc);

                if (npc != null)
                {
                    var lastStep = GamePlay.Board.PathPoints.LastOrDefault();
                    if (lastStep != null)
                    {
                        npc.Model.MoveTo(lastStep);
                        // Same order as for the player: move first, so CurrentTile refers to the
                        // last tile.
                        npc.Model.CurrentTile?.ExecuteCell(npc);
                    }
                }
            }
        }

        private void SetMaxBlock()
        {
            if (GamePlay.Board != null)
            {
                // Each press adds ten blocks; repeated presses accumulate.
                GamePlay.Board.MaxBlock += 10;
            }
        }
    }
}
