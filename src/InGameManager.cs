using System;
using Cysharp.Threading.Tasks;
using Shared.Database.Game;
using Shared.Database.Game.UI;
using Shared.Database.Game.UI.InGameHeader;
using UniRx;
using UnityEngine;

public class InGameManager : GRSingletonMonoBehaviour<InGameManager>
{
    /// <summary>
    /// IsPlaying treats START and PLAYING as running; other states count as stopped.
    /// </summary>
    public ReactiveProperty<InGameState> CurrentInGameState { get; private set; } = new();
    private StageOrderDTO _order = null;
    public StageOrderDTO Order => _order;
    
    [SerializeField] public Joystick _joyStick;

    public void SetCurrentStageOrder(StageOrderDTO order) =>  _order = order;
    public void SetInGameState(InGameState state) => CurrentInGameState.Value = state;

    // スタートの演出
    void StartAction()
    {
        // カウントダウン
	    async UniTask StartAfter()
	    {
		    // Waits one second before the single countdown starts.
		    await UniTask.Delay(1000);
		    await StartSingleCountDirection.SingleCountDirectionController.StartCountDirectionAsync(
			    isApplicated: false,
			    isPossibleToSkip: false);

		    // Runs only after the single countdown has finished.
		    StartMultipleCountDirection.StartMultipleCountController.StartCountDirection();
	    }

	    // Fire-and-forget, so exceptions after the first await are not returned to StartAction.
	    StartAfter().Forget();
    }

    void ClearAction()
    {
	    // Throws if no player is in CharacterList.
	    var playerPresenter = CharacterManager.SharedInstance.GetPlayerPresenter();
	    var characterView = playerPresenter.View;
	    var character3dView = playerPresenter.Character3dView;

		// アニメーション変更
	    characterView.SetColonyInformationForExtensions(Const.Colony.ID_COLONY_LEFT, 4);
	    characterView.SetSecondSkeletonAnimationStatus(Const.AnimId.CUSTOM_MOVE, Spine.MixBlend.Setup, true, 0);

        character3dView.SetColonyInformation(Const.Colony.ID_COLONY_LEFT, 4);
	    character3dView.SetAnimatorStatus(Const.AnimId.MOVE);
    }

    void LoseAction()
    {
	    foreach (var character in CharacterManager.SharedInstance.CharacterList)
	    {
		    // This is inside the loop, so the sound plays once for each racer.
		    var soundDto = StateManager.SoundMasterState.GetEseSoundDTOById(11);     // ゴール再生
		    SoundManager.SharedInstance.PlayEseSound(soundDto.name);

		    if (character.Model.Status.CharacterId == Const.Character.CHARACTER_ID_PLAYER)
		    {
			    var viewCharacter      = character.View;
			    var position           = viewCharacter.transform.localPosition;
			    var playerMovement    = viewCharacter.gameObject.GetComponent<CharacterMovementView>();

			    // Moves the player 10 units right only while it is left of x = 280. The 3D view
			    // below is moved 10 on each call with no limit.
			    if (position.x < 280f)
			    {
				    playerMovement.Move(new Vector2(position.x + 10f, position.y));
			    }

			    var dto = DBCRepositoryFactory.CreateDBCRepository().GetCharacterDTO(character.Model.Status.CharacterId);
			    viewCharacter.SetColonyInformationForExtensions(dto.colony_id, dto.reaction_id);
			    viewCharacter.SetSecondSkeletonAnimationStatus(Const.AnimId.CUSTOM_MOVE, Spine.MixBlend.Setup, true, 0);

			    var character3dView = character.Character3dView;

			    var defaultPlayerPosition = character3dView.transform.localPosition;
			    character3dView.transform.localPosition = new Vector3(
					    defaultPlayerPosition.x + 10f,
					    defaultPlayerPosition.y,
					    defaultPlayerPosition.z);

                character3dView.SetColonyInformation(dto.colony_id, dto.reaction_id);
			    character3dView.SetAnimatorStatus(Const.AnimId.MOVE);
		    }

		    if (character.ViewInPagingSpineCharacter != null)
		    {
			    var characterView = character.ViewInPagingSpineCharacter;
			    var dto           = DBCRepositoryFactory.CreateDBCRepository().GetCharacterDTO(character.Model.Status.CharacterId);
			    characterView.SetColonyInformationForExtensions(dto.colony_id, dto.reaction_id);
			    characterView.SetSecondSkeletonAnimationStatus(Const.AnimId.CUSTOM_MOVE, Spine.MixBlend.Setup, true, 0);

			    var character3dView = character.Character3dView;
			    character3dView.SetColonyInformation(dto.colony_id, dto.reaction_id);
			    character3dView.SetAnimatorStatus(Const.AnimId.MOVE);
		    }

		    // NPCs get the goal animation; the player keeps the reaction set above.
		    if (character.Model.Status.CharacterId != Const.Character.CHARACTER_ID_PLAYER)
		    {
			    character.View.GoalAnimation();
		    }
	    }
    }

    public bool IsPlaying() 
    {
        return CurrentInGameState.Value == InGameState.START ||
                CurrentInGameState.Value == InGameState.PLAYING;
    }
}
