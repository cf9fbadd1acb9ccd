/*
 * Runs the seven-day egg event popup, which holds its place in the shared popup list while
 * enabled. initEventEggPopup reads the event day, the last completed day, the hammer count and the
 * egg's break count from user data. It uses them to mark finished days, highlight today, choose
 * the egg tier and draw its crack stage. The break button opens the broken-egg popup and passes
 * two callbacks: one refreshes the hammer label, the other handles its close. A close that reports
 * success grants the day's reward and records completion. Any other close only redraws the egg.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventEggPopupManager : MonoBehaviour, IPopupUI
{
    public enum EVENT_EGG_TYPE
    {
        NORMAL,
        RARE,
        PET_RARE
    }

    [Serializable]
    public class DailyEggInfo
    {
        public GameObject on;
        public GameObject complete;
        public GameObject check;
    }

    public GameObject egg;
    public GameObject completeCell;
    public UILabel hammerLabel;
    public GameObject brokenButton;
    public GameObject EggBrokenPopup;
    public List<EventEggPopupManager.DailyEggInfo> dailyEggList = new List<EventEggPopupManager.DailyEggInfo>();

    private bool _isOffBrokenButton;
    private EventEggPopupManager.EVENT_EGG_TYPE _eggType;


	private void OnEnable ()
	{
		Singleton<GameData>.Instance.popupUIList.Add (this);
	}

	/// <summary>
	/// GameData is checked for null because the popup can be disabled while the scene is being torn
	/// down.
	/// </summary>
	private void OnDisable ()
	{
		if (Singleton<GameData>.Instance != null) {
			if (Singleton<GameData>.Instance.popupUIList.Contains (this)) {
				Singleton<GameData>.Instance.popupUIList.Remove (this);
			}
		}
	}

    /// <summary>
    /// Every day cell is cleared first, so a repeat call does not leave old highlights behind.
    /// </summary>
    public void initEventEggPopup()
    {
        int date = Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.EGG_EVENT_DATE);
        int completeDate = Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.EGG_EVENT_COMPLETE_DATE);
        this.completeCell.SetActive(false);
        for (int i = 0; i < this.dailyEggList.Count; i++)
        {
            this.dailyEggList[i].on.SetActive(false);
            this.dailyEggList[i].complete.SetActive(false);
            this.dailyEggList[i].check.SetActive(false);
        }
        // Days 1 through completeDate are shown as finished; completeDate must not exceed the
        // number of entries in dailyEggList.
        for (int j = 0; j < completeDate; j++)
        {
            this.dailyEggList[j].complete.SetActive(true);
            this.dailyEggList[j].check.SetActive(true);
        }
        this._isOffBrokenButton = false;
        // Once today's egg has been broken, the break button is switched to its off sprite and
        // onSelectBrokenEggButton ignores presses.
        if (date == completeDate)
        {
            this._isOffBrokenButton = true;
            this.completeCell.SetActive(true);
            this.brokenButton.GetComponent<UISprite>().spriteName = "ui_event_button_egg_off";
        }
        else
        {
            // Event days start at 1, so day 1 highlights the first entry.
            int index = date - 1;
            if (this.dailyEggList.Count > index)
            {
                this.dailyEggList[index].on.SetActive(true);
            }
        }
        // Day 7 gets the pet egg, days 4 to 6 the rare egg, and every other day the normal egg.
        if (date == 7)
        {
            this._eggType = EventEggPopupManager.EVENT_EGG_TYPE.PET_RARE;
        }
        else if (date == 4 || date == 5 || date == 6)
        {
            this._eggType = EventEggPopupManager.EVENT_EGG_TYPE.RARE;
        }
        else
        {
            this._eggType = EventEggPopupManager.EVENT_EGG_TYPE.NORMAL;
        }
        this._updateGoldHammer(Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.GOLD_HAMMER));
        int nowHp = Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.EGG_BROKEN_COUNT);
        this._updateEgg(this._eggType, nowHp, EventEggPopupManager.getEggHp(date));
    }

    /// <summary>
    /// Days 1 to 3 give 15, days 4 to 6 give 30 and day 7 gives 45. Any other value falls through
    /// to the default of 15, so the result is never zero.
    /// </summary>
    public static int getEggHp(int date)
    {
        int result = 15;
        switch (date)
        {
        case 1:
            result = 15;
            break;
        case 2:
            result = 15;
            break;
        case 3:
            result = 15;
            break;
        default:
            switch (date)
            {
            case 4:
                result = 30;
                break;
            case 5:
                result = 30;
                break;
            case 6:
                result = 30;
                break;
            default:
                if (date == 7)
                {
                    result = 45;
                }
                break;
            }
            break;
        }
        return result;
    }

    /// <summary>
    /// Called by the broken-egg popup when it closes. isOpen true means the egg was opened and the
    /// reward is due.
    /// </summary>
    private void _completeCloseBrokenEggPopup(bool isOpen)
    {
        int date = Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.EGG_EVENT_DATE);
        if (isOpen)
        {
            // Day 1 gives 1000 gold, day 2 100 gems, day 3 20 crystals, day 4 1500 gold, day 5 150
            // gems and day 6 40 crystals. Day 7 gives a pet with no count. Any other day leaves
            // gold with a count of 0.
            GameData.MYSTERY_ITEM_TYPE itemType = GameData.MYSTERY_ITEM_TYPE.GOLD;
            int count = 0;
            if (date == 1)
            {
                itemType = GameData.MYSTERY_ITEM_TYPE.GOLD;
                count = 1000;
            }
            else if (date == 2)
            {
                itemType = GameData.MYSTERY_ITEM_TYPE.GEM;
                count = 100;
            }
            else if (date == 3)
            {
                itemType = GameData.MYSTERY_ITEM_TYPE.CRYSTAL;
                count = 20;
            }
            else if (date == 4)
            {
                itemType = GameData.MYSTERY_ITEM_TYPE.GOLD;
                count = 1500;
            }
            else if (date == 5)
            {
                itemType = GameData.MYSTERY_ITEM_TYPE.GEM;
                count = 150;
            }
            else if (date == 6)
            {
                itemType = GameData.MYSTERY_ITEM_TYPE.CRYSTAL;
                count = 40;
            }
            else if (date == 7)
            {
                itemType = GameData.MYSTERY_ITEM_TYPE.PET;
            }
            // Completion is saved before the reward panel opens, so a reopened popup shows the day
            // as finished.
            Singleton<UserData>.Instance.setEventData(GameData.EVENT_ID.EGG_EVENT_COMPLETE_DATE, date);
            if (itemType == GameData.MYSTERY_ITEM_TYPE.PET)
            {
                Singleton<GameData>.Instance.spriteMgr.showRewardPanel(itemType, null, 0, null, GameData.PET_ID.PET_COOKIE, 0, null);
            }
            else
            {
                Singleton<GameData>.Instance.spriteMgr.showRewardPanel(itemType, null, 0, null, null, count, null);
            }
            AnalyticsEventManager.getInstance().sendEventEgg(date);
            Singleton<GameData>.Instance.updateEventEgg();
            // The object is destroyed last, after the reward, analytics and event refresh have
            // used the current day.
            this.onSelectClose();
        }
        else
        {
            // Redraws the egg from the stored break count after a close without opening it.
            int nowHp = Singleton<UserData>.Instance.getEventData(GameData.EVENT_ID.EGG_BROKEN_COUNT);
            this._updateEgg(this._eggType, nowHp, EventEggPopupManager.getEggHp(date));
        }
    }

    private void _updateEgg(EventEggPopupManager.EVENT_EGG_TYPE eggType, int nowHp, int maxHp)
    {
        // For example, nowHp 10 of 15 gives about 0.33, which picks the "_3" suffix. nowHp 5 gives
        // about 0.67 and picks "_2". nowHp 2 gives about 0.87 and keeps the base sprite.
        float brokenRate = 1f - (float)nowHp / maxHp;
        string spriteName = string.Empty;
        if (eggType == EventEggPopupManager.EVENT_EGG_TYPE.NORMAL)
        {
            spriteName = "ui_event_image_egg_level_1";
        }
        else if (eggType == EventEggPopupManager.EVENT_EGG_TYPE.RARE)
        {
            spriteName = "ui_event_image_egg_level_2";
        }
        else if (eggType == EventEggPopupManager.EVENT_EGG_TYPE.PET_RARE)
        {
            spriteName = "ui_event_image_egg_level_3";
        }
        if (brokenRate <= 0.34f)
        {
            spriteName += "_3";
        }
        else if (brokenRate <= 0.67f)
        {
            spriteName += "_2";
        }
        this.egg.GetComponent<UISprite>().spriteName = spriteName;
    }

    private void _updateGoldHammer(int count)
    {
        this.hammerLabel.text = count.ToString();
    }

    public void onSelectBrokenEggButton()
    {
        if (this._isOffBrokenButton)
        {
            return;
        }
        // The popup is activated before init, so its components exist when it receives the egg
        // type and the two callbacks.
        this.EggBrokenPopup.SetActive(true);
        this.EggBrokenPopup.GetComponent<EventEggBrokenPopupManager>().initEventEggBrokenPopup(this._eggType, this._updateGoldHammer, this._completeCloseBrokenEggPopup);
    }

    public void onSelectClose()
    {
        UnityEngine.Object.Destroy(base.gameObject);
    }
}
