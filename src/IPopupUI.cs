/// <summary>
/// Marks a popup that GameData tracks in popupUIList while it is open.
/// </summary>
public interface IPopupUI
{
}
