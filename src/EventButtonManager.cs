/*
 * Sets up the event button's sprite animation on Start, plays it, then replays it each time 3.5
 * seconds of frame time build up.
 */
using UnityEngine;

public class EventButtonManager : MonoBehaviour
{
	private float _nowTime;

	private string _aniName = "ui_event_button_";

	private void Start()
	{
		base.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.NGUI, this._aniName, 4, 0.1f, true, 0, null);
		this._playAnimation();
	}

	private void _playAnimation()
	{
		base.GetComponent<AnimationManager>().playAnimation(this._aniName, true, null);
	}

	private void Update()
	{
		if (this._nowTime >= 3.5f)
		{
			this._playAnimation();
			this._nowTime = 0f;
		}
		this._nowTime += Time.deltaTime;
	}
}
