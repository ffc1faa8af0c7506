using System.Collections;
using UnityEngine;

/// <summary>
/// Base of every screen. ScreenManager hands itself in as _screenManager when it shows the screen.
/// Init starts the entry animation, which completes when every MenuItemEntryAnim item of the
/// screen has reached its _EndPos (at once when there is none).
/// </summary>
public class GUIItemsManager : MonoBehaviour
{
    [HideInInspector]
    public ScreenManager _screenManager;

    public void Init()
    {
        StartCoroutine(EntryAnimation());
    }

    IEnumerator EntryAnimation()
    {
        foreach (MenuItemEntryAnim anim in GetComponentsInChildren<MenuItemEntryAnim>())
        {
            while (anim != null && anim.transform.position != anim._EndPos)
            {
                yield return null;
            }
        }
        OnEntryAnimationCompleted();
    }

    /// <summary>
    /// A tapped GUIItem of this screen.
    /// </summary>
    public virtual void OnSelectedEvent(GUIItem item)
    {
    }

    public virtual void OnEntryAnimationCompleted()
    {
    }

    /// <summary>
    /// Called by ScreenManager when this screen leaves.
    /// </summary>
    public virtual void OnExitAnimationCompleted()
    {
    }

    /// <summary>
    /// The device's back key while this screen shows.
    /// </summary>
    public virtual void CustomBackButton()
    {
    }
}
