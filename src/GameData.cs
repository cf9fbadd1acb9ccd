using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's state for this scene: buffs, open popups, the UI to switch to and the promoted game.
/// </summary>
public class GameData : MonoBehaviour
{
    public enum EVENT_ID
    {
        EGG_EVENT_DATE,
        EGG_EVENT_COMPLETE_DATE,
        GOLD_HAMMER,
        EGG_BROKEN_COUNT
    }

    public enum MYSTERY_ITEM_TYPE
    {
        GOLD,
        GEM,
        CRYSTAL,
        PET
    }

    public enum PET_ID
    {
        PET_COOKIE
    }

    public enum UI_SCENE
    {
        UI_START,
        UI_GAME
    }

    public enum ICON_ID
    {
        IS_SHOW_EXIT_PROMOTION
    }

    public enum PROMOTION_PROJECT
    {
        INFINITE_TRAIN,
        INFINITE_TEMPLE
    }

    public enum LANGUAGE_TYPE
    {
        KOREAN,
        English
    }

    public enum ANALYTICS_PROMOTION
    {
        exit_download
    }

    /// <summary>
    /// A timed multiplier; startTime is on Time.time's clock.
    /// </summary>
    public class BuffInfo
    {
        public float startTime;
        public float maxTime;
        public int multipleCount = 1;

        public void initBuffInfo()
        {
            this.startTime = 0f;
            this.maxTime = 0f;
            this.multipleCount = 1;
        }
    }

    public GameData.BuffInfo buffCoin = new GameData.BuffInfo();
    public GameData.BuffInfo buffPet = new GameData.BuffInfo();
    public GameObject UIMgr;
    public List<IPopupUI> popupUIList = new List<IPopupUI>();
    public bool ChangeUI;
    public GameData.UI_SCENE UIScene;
    public bool isActiveExitPromotionPopup;
    public GameData.PROMOTION_PROJECT promotionProject;

    public UISpriteMgr spriteMgr
    {
        get { return this.UIMgr.GetComponent<UISpriteMgr>(); }
    }

    private void Update()
    {
        if (this.ChangeUI)
        {
            this.ChangeUI = false;
            this.spriteMgr.StartUI.SetActive(this.UIScene == GameData.UI_SCENE.UI_START);
            this.spriteMgr.GameUI.SetActive(this.UIScene == GameData.UI_SCENE.UI_GAME);
        }
    }

    /// <summary>
    /// Readies the next day's egg once today's broke. The date stays until a new day sets it.
    /// </summary>
    public void updateEventEgg()
    {
        UserData userData = Singleton<UserData>.Instance;
        int date = userData.getEventData(GameData.EVENT_ID.EGG_EVENT_DATE);
        userData.setEventData(GameData.EVENT_ID.EGG_BROKEN_COUNT, EventEggPopupManager.getEggHp(date + 1));
    }
}
