using System;
using UnityEngine;

/// <summary>
/// ChangeToColor sets the fog's start and end distances and fades the fog colour to the one given,
/// by pStep of the way each frame; the callback, if any, runs when the fade is done.
/// </summary>
public class FogColorAnimator : MonoBehaviour
{
    public static FogColorAnimator instance;
    private Color mFromColor, mToColor;
    private float mfFade = 1;
    private float mfStep;
    private Action mCallback;

    void Awake()
    {
        instance = this;
    }

    public void ChangeToColor(Color pColor, float pStart, float pEnd, float pStep, Action pCallback)
    {
        RenderSettings.fogStartDistance = pStart;
        RenderSettings.fogEndDistance = pEnd;
        mFromColor = RenderSettings.fogColor;
        mToColor = pColor;
        mfStep = pStep;
        mCallback = pCallback;
        mfFade = 0;
    }

    void Update()
    {
        if (mfFade < 1)
        {
            mfFade = Mathf.Clamp(mfFade + mfStep, 0, 1);
            RenderSettings.fogColor = Color.Lerp(mFromColor, mToColor, mfFade);
            if (mfFade == 1 && mCallback != null)
            {
                mCallback();
            }
        }
    }
}
