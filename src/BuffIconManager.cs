/*
 * Shows one active buff as an icon with a draining gauge, and ends the buff when the gauge runs
 * out. initBuffIcon reads the buff's start and maximum time from the shared game data and picks
 * the sprite. A caller then drives updateBuffIcon every frame, which redraws the gauge every 0.1
 * seconds. When the remaining share reaches zero, the icon hides itself, takes the buff's extra
 * multiplier back out of the user's coin or pet multiplier, resets the buff info and refreshes the
 * game UI.
 */
using UnityEngine;

public class BuffIconManager : MonoBehaviour
{
    public enum BUFF_TYPE
    {
		PETx2,
		PETx3,
		PETx4,
		PETx5,
		COINx2,
    }
    public UISprite icon;
    public UISprite gauge;
    private float _updateTime;
    private float _nowTime;
    private float _nowBuffTime;
    private float _maxBuffTime;
    private bool _isActiveGauge;
    private BuffIconManager.BUFF_TYPE _buffType;
    
    public void initBuffIcon(BuffIconManager.BUFF_TYPE buffType)
    {
        // Sets the throttle interval that updateBuffIcon uses between gauge redraws.
        this._updateTime = 0.1f;
        this._buffType = buffType;
        this._isActiveGauge = true;
        if (buffType == BuffIconManager.BUFF_TYPE.COINx2)
        {
            // The start time is subtracted from Time.time in _updateGuage, so it must be a
            // Time.time timestamp.
            this._nowBuffTime = Singleton<GameData>.Instance.buffCoin.startTime;
            this._maxBuffTime = Singleton<GameData>.Instance.buffCoin.maxTime;
            this.icon.spriteName = "ui_buff_coin1";
        }
        else
        {
            this._nowBuffTime = Singleton<GameData>.Instance.buffPet.startTime;
            this._maxBuffTime = Singleton<GameData>.Instance.buffPet.maxTime;
			if (buffType == BuffIconManager.BUFF_TYPE.PETx3)
            {
                this.icon.spriteName = "ui_buff_pet2";
            }
			else if (buffType == BuffIconManager.BUFF_TYPE.PETx4) 
			{
				this.icon.spriteName = "ui_buff_pet3";
			}
			else if (buffType == BuffIconManager.BUFF_TYPE.PETx5) 
			{
				this.icon.spriteName = "ui_buff_pet4";
			}
			else 
			{
				// PETx2, and any pet type not listed above, uses the first pet sprite.
				this.icon.spriteName = "ui_buff_pet1";
			}
        }
        // Draws the gauge at once, so the fill is right before the first throttled redraw.
        this._updateGuage();
    }

    /// <summary>
    /// This is not a Unity callback, so nothing happens unless the owner calls it each frame; it
    /// stops doing work after the buff expires.
    /// </summary>
    public void updateBuffIcon()
    {
        if (this._isActiveGauge)
        {
            if (this._nowTime >= this._updateTime)
            {
                this._updateGuage();
                this._nowTime = 0f;
            }
            this._nowTime += Time.deltaTime;
        }
    }

    private void _updateGuage()
    {
        // Elapsed time as a share of the maximum, inverted; for example, start 10, max 60 and
        // Time.time 40 give 1 - 30/60 = 0.5.
        float remainRate = 1f - (Time.time - this._nowBuffTime) / this._maxBuffTime;
        this.gauge.fillAmount = remainRate;
        if (remainRate <= 0f)
        {
            this._isActiveGauge = false;
            base.gameObject.SetActive(false);
            if (this._buffType == BuffIconManager.BUFF_TYPE.COINx2)
            {
                // Removes only the bonus above 1x; a multipleCount of 2 subtracts 1, which must
                // happen before initBuffInfo resets the count.
                Singleton<UserData>.Instance.multipleCoin -= (Singleton<GameData>.Instance.buffCoin.multipleCount - 1);
                Singleton<GameData>.Instance.buffCoin.initBuffInfo();
                Singleton<GameData>.Instance.spriteMgr.GameUI.GetComponent<GameUIManager>().updateCoinBuffUI();
            }
            else
            {
                Singleton<UserData>.Instance.multiplePet -= (Singleton<GameData>.Instance.buffPet.multipleCount - 1);
                Singleton<GameData>.Instance.buffPet.initBuffInfo();
                Singleton<GameData>.Instance.spriteMgr.GameUI.GetComponent<GameUIManager>().updateCoinBuffUI();
            }
        }
    }
}
