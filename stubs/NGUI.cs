// Stand-in for NGUI, the UI kit, which can't be had here: a sprite and a label that hold what they
// would draw. Nothing is drawn.
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public string spriteName;
    public float fillAmount = 1f;

    /// <summary>
    /// Would size the widget to its sprite's art; there is no art here, so the size stays.
    /// </summary>
    public void MakePixelPerfect()
    {
    }
}

public class UILabel : MonoBehaviour
{
    public string text;
}
