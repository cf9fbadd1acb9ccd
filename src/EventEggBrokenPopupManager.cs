using System;
using UnityEngine;

/// <summary>
/// The popup where today's egg is hit with gold hammers, one hammer and one HP a hit.
/// </summary>
public class EventEggBrokenPopupManager : MonoBehaviour
{
    private Action<int> _updateGoldHammer;
    private Action<bool> _completeClose;

    public void initEventEggBrokenPopup(EventEggPopupManager.EVENT_EGG_TYPE eggType, Action<int> updateGoldHammer, Action<bool> completeClose)
    {
        this._updateGoldHammer = updateGoldHammer;
        this._completeClose = completeClose;
    }

    /// <summary>
    /// Does nothing without a gold hammer. At 0 HP the popup closes and reports the egg broken.
    /// </summary>
    public void onSelectHitButton()
    {
        UserData userData = Singleton<UserData>.Instance;
        int hammer = userData.getEventData(GameData.EVENT_ID.GOLD_HAMMER);
        if (hammer <= 0)
        {
            return;
        }
        userData.setEventData(GameData.EVENT_ID.GOLD_HAMMER, hammer - 1);
        this._updateGoldHammer(hammer - 1);
        int hp = userData.getEventData(GameData.EVENT_ID.EGG_BROKEN_COUNT) - 1;
        userData.setEventData(GameData.EVENT_ID.EGG_BROKEN_COUNT, hp);
        if (hp <= 0)
        {
            this._close(true);
        }
    }

    public void onSelectCloseButton()
    {
        this._close(false);
    }

    private void _close(bool isBroken)
    {
        base.gameObject.SetActive(false);
        this._completeClose(isBroken);
    }
}
