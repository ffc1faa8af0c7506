/*
 * Fades a GUITexture out. SetGlassEffect(true) shows it at full alpha, and Update then lowers
 * alpha from 1 by _Speed per second until it reaches 0 and deactivates the object.
 */
using UnityEngine;

public class GlassEffect : MonoBehaviour
{
    [SerializeField]
    private float _Speed;

    private bool mbIsActive;
    private float mfCount;
    private Color mColor;
    private GUITexture mTexture;

    void Start()
    {
        mTexture = GetComponent<GUITexture>();
        mColor = mTexture.color;
    }

    public void SetGlassEffect(bool pState)
    {
        gameObject.SetActive(pState);
        mbIsActive = pState;
        mfCount = 1;
        if (pState)
        {
            mColor.a = 1;
        }
        else
        {
            mColor.a = 0f;
        }
    }

    void Update()
    {
        if (mbIsActive)
        {
            // With _Speed 2 the fade lasts 0.5 s. The count is clamped at 0, so the last frame
            // writes alpha 0.
            mfCount -= _Speed * Time.deltaTime;
            if (mfCount <= 0)
            {
                mfCount = 0;
                SetGlassEffect(false);
            }
            mColor.a = mfCount;
            mTexture.color = mColor;
        }
    }
}
