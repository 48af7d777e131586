using Shared.Database.Game;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One skin in the skin screen's list: an owned skin can be chosen; a locked one has a gacha
/// button that spends the skin's coins and unlocks the skin the gacha picks. A skin with no coin
/// price is a store product, bought through the billing.
/// </summary>
public class SkinItem : MonoBehaviour
{
    [SerializeField] private Text _nameText;
    [SerializeField] private Button _selectBtn;
    [SerializeField] private Button _gachaBtn;

    public SkinDTO Skin { get; private set; }
    public string ProductId => "skin_" + Skin.Id;
    private SkinService Service => GRGameManager.Instance.SkinService;

    public void Init(SkinDTO skin)
    {
        Skin = skin;
        _nameText.text = skin.Name;
        _selectBtn.onClick.AddListener(OnClickSelect);
        _gachaBtn.onClick.AddListener(OnClickGacha);
        CheckGachaBtn();
    }

    /// <summary>
    /// Shows the choose button on an owned skin and the gacha button on a locked one, pressable
    /// only with enough coins (or, for a product, a paid receipt).
    /// </summary>
    public void CheckGachaBtn()
    {
        var isOwned = Service.IsPlayerUnlock(Skin.Id);
        _selectBtn.gameObject.SetActive(isOwned);
        _gachaBtn.gameObject.SetActive(!isOwned);
        _gachaBtn.interactable = Skin.Coin > 0 ? GameService.Player.Info.Coin >= Skin.Coin : Purchasing.HasReceipt(ProductId);
    }

    private void OnClickSelect()
    {
        if ((SkinType)Skin.SkinType == SkinType.Item)
        {
            GameService.Player.Info.PlayerItemId = Skin.Id;
        }
        else
        {
            GameService.Player.Info.PlayerSkinId = Skin.Id;
        }
        GameService.Player.Save();
        SoundManager.Instance.Play(AudioName.Picked);
    }

    private void OnClickGacha()
    {
        var picked = Service.GetGachaSkin((SkinType)Skin.SkinType);
        // A blank answer: every skin of the type is owned, so nothing is spent.
        if (picked.Id == 0)
        {
            return;
        }
        GameService.Player.Info.Coin -= Skin.Coin;
        GameService.Player.Save();
        Service.CreatePlayerSkin(picked.Id);
        Debug.Log($"[Skin] gacha unlocked {picked.Name}");
        var view = GetComponentInParent<SkinView>();
        if (view != null)
        {
            view.CoinText.text = User.Current.Coin.ToString();
        }
        foreach (var item in transform.parent.GetComponentsInChildren<SkinItem>())
        {
            item.CheckGachaBtn();
        }
    }
}
