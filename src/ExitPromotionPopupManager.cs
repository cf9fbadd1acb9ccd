/*
 * Builds and runs the exit popup that also shows a promotion. initExitPopup flags the popup as
 * active in the game data. It chooses the full or compact layout from a user icon flag, sets up
 * the promotion's looping animation and its language-specific title sprite, then starts a
 * half-second opening coroutine. Until that coroutine finishes, the No button is ignored. Yes
 * quits, Download logs an analytics event and opens the store review page for the promotion, and
 * Save opens the save popup when online.
 */
using System.Collections;
using UnityEngine;

public class ExitPromotionPopupManager : MonoBehaviour
{
    public GameObject promotionAnimation;
    public UISprite promotionTitle;
    public GameObject bg;
    public GameObject smallBg;
    public UILabel titleLabel;
    public UILabel descriptionLabel;
    public GameObject promotionPanel;
    public GameObject savePanel;
    public GameObject yesNoPanel;
    private string _promtionAniName;
    private bool _isCompleteOpen;

    private void Start()
    {
        this.titleLabel.text = Singleton<LanguageMgr>.Instance.getExitTitleText();
        this.descriptionLabel.text = Singleton<LanguageMgr>.Instance.getExitDescriptionText();
    }

    public void initExitPopup()
    {
        // The flag is set before layout work so other code can tell the exit promotion popup is
        // up.
        Singleton<GameData>.Instance.isActiveExitPromotionPopup = true;
        this._isCompleteOpen = false;
        bool isCompact = false;
        // When the user's exit-promotion icon flag is false, the compact layout with the small
        // background and no save panel is used.
        if (!Singleton<UserData>.Instance.iconDictionary[GameData.ICON_ID.IS_SHOW_EXIT_PROMOTION])
        {
            isCompact = true;
        }
        // Each promotion project has its own animation name prefix and its own count argument, 8
        // or 6. Both animations are then played in a loop on the next line.
        if (Singleton<GameData>.Instance.promotionProject == GameData.PROMOTION_PROJECT.INFINITE_TRAIN)
        {
            this._promtionAniName = "ui_exit_train";
            this.promotionAnimation.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.NGUI, this._promtionAniName, 8, 0.2f, false, 0, null);
        }
        else
        {
            this._promtionAniName = "ui_exit_temple";
            this.promotionAnimation.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.NGUI, this._promtionAniName, 6, 0.2f, false, 0, null);
        }
        this.promotionAnimation.GetComponent<AnimationManager>().playAnimationLoop(this._promtionAniName);
        this.bg.SetActive(false);
        this.smallBg.SetActive(false);
        // The two layouts use fixed local positions. Compact moves the yes/no panel up to 120 and
        // hides the save panel, while full places the promotion panel at 200 and the title at 595.
        if (isCompact)
        {
            this.smallBg.SetActive(true);
            this.savePanel.SetActive(false);
            this.yesNoPanel.transform.localPosition = new Vector3(0f, 120f, 0f);
            this.promotionPanel.transform.localPosition = new Vector3(0f, 10f, 0f);
            this.titleLabel.transform.localPosition = new Vector3(0f, 405f, 0f);
        }
        else
        {
            this.bg.SetActive(true);
            this.savePanel.SetActive(true);
            this.promotionPanel.transform.localPosition = new Vector3(0f, 200f, 0f);
            this.yesNoPanel.transform.localPosition = new Vector3(0f, 0f, 0f);
            this.titleLabel.transform.localPosition = new Vector3(0f, 595f, 0f);
        }
        if (Singleton<GameData>.Instance.promotionProject == GameData.PROMOTION_PROJECT.INFINITE_TRAIN)
        {
            if (Singleton<LanguageMgr>.Instance.LanguageType == GameData.LANGUAGE_TYPE.KOREAN)
            {
                this.promotionTitle.spriteName = "ui_exit_train_title_kr";
            }
            else
            {
                this.promotionTitle.spriteName = "ui_exit_train_title_en";
            }
            // MakePixelPerfect resets the sprite to its native size, so the 2x scale must be
            // applied after it.
            this.promotionTitle.MakePixelPerfect();
            this.promotionTitle.transform.localScale = new Vector3(2f, 2f, 1f);
            this.promotionTitle.transform.localPosition = new Vector3(0f, -35f, 0f);
        }
        else
        {
            if (Singleton<LanguageMgr>.Instance.LanguageType == GameData.LANGUAGE_TYPE.KOREAN)
            {
                this.promotionTitle.spriteName = "ui_exit_temple_title_kr";
            }
            else
            {
                this.promotionTitle.spriteName = "ui_exit_temple_title_en";
            }
            this.promotionTitle.MakePixelPerfect();
            this.promotionTitle.transform.localScale = new Vector3(2f, 2f, 1f);
            this.promotionTitle.transform.localPosition = new Vector3(100f, 170f, 0f);
        }
        this.titleLabel.text = Singleton<LanguageMgr>.Instance.getExitTitleText();
        // The coroutine is started by its name as a string, so renaming openExitPromotionPopup
        // would stop it from starting without any compile error.
        base.StartCoroutine("openExitPromotionPopup");
    }

    /// <summary>
    /// Adds up frame time and yields a WaitForFixedUpdate on each pass until at least 0.5 seconds
    /// have passed, then marks the popup fully open.
    /// </summary>
    private IEnumerator openExitPromotionPopup()
    {
		float nowTime = 0f;
		while (true) {
			if (nowTime >= 0.5f) {
				break;
			}
			nowTime += Time.deltaTime;
			yield return new WaitForFixedUpdate ();
		}
		this._completeOpenExitPromotionPopup ();
        yield break;
    }

    private void _completeOpenExitPromotionPopup()
    {
        this._isCompleteOpen = true;
    }

    public void onSelectDownloadButton()
    {
        AnalyticsEventManager.getInstance().sendPromotion(GameData.ANALYTICS_PROMOTION.exit_download);
        if (Singleton<GameData>.Instance.promotionProject == GameData.PROMOTION_PROJECT.INFINITE_TRAIN)
        {
            AndroidPluginManager.GetInstance().AndroidPluginMoveReviewPage("com.pelrobex.InfiniteTrain");
        }
        else
        {
            AndroidPluginManager.GetInstance().AndroidPluginMoveReviewPage("com.pelrobex.InfiniteTemple");
        }
    }

    public void onSelectYesButton()
    {
        Application.Quit();
    }

    public void onSelectNoButton()
    {
        // No does nothing until the opening coroutine finishes, so the popup cannot be closed in
        // the middle of opening.
        if (!this._isCompleteOpen)
        {
            return;
        }
        Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().closeExitPromotionPopup();
    }

    public void onSelectSaveButton()
    {
		// With no network reachable, the press is ignored and no save popup appears.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			return;
		}
        Singleton<GameData>.Instance.spriteMgr.showSavePopup(SavePopupManager.SAVE_POPUP_TYPE.SAVE, null);
    }
}
