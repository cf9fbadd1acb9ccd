/*
 * Animates a UISprite on the same object by setting its spriteName to a registered name followed
 * by a frame number starting at 1. setAnimation records a frame count and a time per frame under
 * that name. playAnimation or playAnimationLoop then select the name and show frame 1 at once, and
 * each Update advances at most one frame. A name must be registered before it is played, because
 * Update looks it up with the dictionary indexer, which throws for a missing key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Steps its object's sprite through the numbered frame sprites of an animation: name + "1",
/// name + "2" and so on, frameTime seconds each.
/// </summary>
public class AnimationManager : MonoBehaviour
{
    public enum SPRITE_TYPE
    {
        NGUI
    }

    private class AnimationInfo
    {
        public int frameCount;
        public float frameTime;
    }

    private Dictionary<string, AnimationManager.AnimationInfo> _aniDictionary = new Dictionary<string, AnimationManager.AnimationInfo>();
    private string _aniName;
    private bool _isLoop;
    private int _frame;
    private float _nowTime;

    public void setAnimation(AnimationManager.SPRITE_TYPE spriteType, string aniName, int frameCount, float frameTime, bool isPixelPerfect, int startFrame, Action callback)
    {
        this._aniDictionary[aniName] = new AnimationManager.AnimationInfo { frameCount = frameCount, frameTime = frameTime };
    }

    /// <summary>
    /// Plays the animation once; its last frame stays.
    /// </summary>
    public void playAnimation(string aniName, bool isRestart, Action callback)
    {
        this._play(aniName, false);
    }

    public void playAnimationLoop(string aniName)
    {
        this._play(aniName, true);
    }

    private void _play(string aniName, bool isLoop)
    {
        this._aniName = aniName;
        this._isLoop = isLoop;
        this._frame = 0;
        this._nowTime = 0f;
        this._showFrame();
    }

    private void Update()
    {
        if (this._aniName == null)
        {
            return;
        }
        AnimationManager.AnimationInfo info = this._aniDictionary[this._aniName];
        this._nowTime += Time.deltaTime;
        if (this._nowTime < info.frameTime)
        {
            return;
        }
        // Subtracting frameTime instead of zeroing keeps the leftover time, so an overlong frame
        // shortens the next wait.
        this._nowTime -= info.frameTime;
        this._frame++;
        // With frameCount 3, a one-shot play shows name1, name2 and name3, then stops with name3
        // still set; a loop goes on to name1.
        if (this._frame == info.frameCount)
        {
            if (!this._isLoop)
            {
                this._aniName = null;
                return;
            }
            this._frame = 0;
        }
        this._showFrame();
    }

    private void _showFrame()
    {
        base.GetComponent<UISprite>().spriteName = this._aniName + (this._frame + 1);
    }
}
