using UnityEngine;

/// <summary>
/// The in-game UI: drives its buff icons each frame and shows the multipliers in force.
/// </summary>
public class GameUIManager : MonoBehaviour
{
    public BuffIconManager coinBuffIcon;
    public BuffIconManager petBuffIcon;
    public UILabel multipleLabel;

    private void Update()
    {
        this.coinBuffIcon.updateBuffIcon();
        this.petBuffIcon.updateBuffIcon();
    }

    public void updateCoinBuffUI()
    {
        this.multipleLabel.text = "COIN x" + Singleton<UserData>.Instance.multipleCoin + " PET x" + Singleton<UserData>.Instance.multiplePet;
    }
}
