/*
 * Chooses the exit dialog's title and question texts by LanguageType: the Korean pair only for
 * KOREAN and the English pair for any other value, English being the default.
 */
using UnityEngine;

/// <summary>
/// Texts in the player's language.
/// </summary>
public class LanguageMgr : MonoBehaviour
{
    public GameData.LANGUAGE_TYPE LanguageType = GameData.LANGUAGE_TYPE.English;

    public string getExitTitleText()
    {
        return this.LanguageType == GameData.LANGUAGE_TYPE.KOREAN ? "종료" : "Exit";
    }

    public string getExitDescriptionText()
    {
        return this.LanguageType == GameData.LANGUAGE_TYPE.KOREAN ? "게임을 종료하시겠습니까?" : "Do you want to quit the game?";
    }
}
