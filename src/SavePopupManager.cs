using UnityEngine;

/// <summary>
/// The cloud save popup.
/// </summary>
public class SavePopupManager : MonoBehaviour
{
    public enum SAVE_POPUP_TYPE
    {
        SAVE
    }
}
