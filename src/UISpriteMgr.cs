using System;
using UnityEngine;

/// <summary>
/// The UI root: the start and in-game UIs and the panels and popups shared by them.
/// </summary>
public class UISpriteMgr : MonoBehaviour
{
    public GameObject StartUI;
    public GameObject GameUI;
    public GameObject rewardPanel;
    public GameObject savePopup;
    public GameObject exitPromotionPopup;

    /// <summary>
    /// Shows what was won and adds it to the player's holdings: a count of gold, gems or crystals,
    /// or the pet.
    /// </summary>
    public void showRewardPanel(GameData.MYSTERY_ITEM_TYPE itemType, string itemName, int itemIndex, string description, GameData.PET_ID? petId, int count, Action callback)
    {
        UserData userData = Singleton<UserData>.Instance;
        string text = itemType + " x" + count;
        if (itemType == GameData.MYSTERY_ITEM_TYPE.GOLD)
        {
            userData.gold += count;
        }
        else if (itemType == GameData.MYSTERY_ITEM_TYPE.GEM)
        {
            userData.gem += count;
        }
        else if (itemType == GameData.MYSTERY_ITEM_TYPE.CRYSTAL)
        {
            userData.crystal += count;
        }
        else
        {
            userData.petList.Add(petId.Value);
            text = petId.Value.ToString();
        }
        this.rewardPanel.SetActive(true);
        this.rewardPanel.GetComponent<UILabel>().text = text;
    }

    public void showSavePopup(SavePopupManager.SAVE_POPUP_TYPE popupType, Action callback)
    {
        this.savePopup.SetActive(true);
    }

    public void closeExitPromotionPopup()
    {
        this.exitPromotionPopup.SetActive(false);
        Singleton<GameData>.Instance.isActiveExitPromotionPopup = false;
    }
}
