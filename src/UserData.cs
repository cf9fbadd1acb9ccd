/*
 * Holds the player's values in public fields, plus event values in a private dictionary reached
 * only through getEventData and setEventData. An id that was never set reads as 0, since
 * TryGetValue leaves the default, and each set overwrites. The exit promotion flag starts false.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's saved data: event values, multipliers, icon flags and holdings.
/// </summary>
public class UserData : MonoBehaviour
{
    public int multipleCoin = 1;
    public int multiplePet = 1;
    public Dictionary<GameData.ICON_ID, bool> iconDictionary = new Dictionary<GameData.ICON_ID, bool> { { GameData.ICON_ID.IS_SHOW_EXIT_PROMOTION, false } };
    public int gold;
    public int gem;
    public int crystal;
    public List<GameData.PET_ID> petList = new List<GameData.PET_ID>();
    private Dictionary<GameData.EVENT_ID, int> _eventData = new Dictionary<GameData.EVENT_ID, int>();

    public int getEventData(GameData.EVENT_ID eventId)
    {
        int value;
        this._eventData.TryGetValue(eventId, out value);
        return value;
    }

    public void setEventData(GameData.EVENT_ID eventId, int value)
    {
        this._eventData[eventId] = value;
    }
}
