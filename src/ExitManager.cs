/*
 * Fills the exit screen's localized title and description on Start. Yes quits the application, No
 * asks the game data to switch the UI back to the start scene, and Save opens the save popup only
 * when a network is reachable.
 */
using UnityEngine;

public class ExitManager : MonoBehaviour
{
    public GameObject exitPanel;
    public GameObject exitText;
    public GameObject exitBg;
    public GameObject saveButton;
    public UILabel titleLabel;
    public UILabel descriptionLabel;
	
	private void Start ()
	{
		this.titleLabel.text = Singleton<LanguageMgr>.Instance.getExitTitleText ();
		this.descriptionLabel.text = Singleton<LanguageMgr>.Instance.getExitDescriptionText ();
		this.exitPanel.SetActive (true);
		this.exitText.SetActive (false);
	}
	
    public void showExitPopup()
    {
    }

    public void onSelectYesButton()
    {
		Application.Quit ();
    }

    public void onSelectNoButton()
    {
		// Both the change flag and the target scene are set here; the switch itself happens in
		// whatever reads these fields.
		Singleton<GameData>.Instance.ChangeUI = true;
		Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_START;
    }
	
	public void onSelectSaveButton()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			return;
		}
		Singleton<GameData>.Instance.spriteMgr.showSavePopup (SavePopupManager.SAVE_POPUP_TYPE.SAVE, null);
	}
}
