/*
 * Hides this background object once two seconds of frame time have passed since it was last shown
 * or hidden.
 */
using UnityEngine;

public class BonusBgManager : MonoBehaviour
{
	private float _nowTime;

	private void Update()
	{
		if (this._nowTime >= 2f)
		{
			this._hideBonusBg();
		}
		this._nowTime += Time.deltaTime;
	}
	
	public void showBonusBg()
	{
		this._nowTime = 0f;
	}

	public void _hideBonusBg()
	{
		this._nowTime = 0f;
		base.gameObject.SetActive(false);
	}
}
