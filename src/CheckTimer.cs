using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// For Keeping GameObject
/// Sends Event after 1 second
/// </summary>
public class CheckTimer : MonoBehaviour
{
    private GameObject mGoPresentPointerObject;
    /// <summary>
    /// Starts the one-second dwell count for mObj, then raises PointerSucces once and stops.
    /// </summary>
    public void TimeCounterFun(GameObject mObj)
    {
        StartCoroutine("TimerCounter");
        // Setting the target after starting is fine because the coroutine yields before it reads
        // the field.
        mGoPresentPointerObject = mObj;
    }
    /// After 1 second Events Occur In MelvinorCardboard Class
    IEnumerator TimerCounter()
    {
        while (true)
        {
            // Destroying this timer object during the wait cancels the dwell event.
            yield return new WaitForSeconds(1f);
            MelvinorCardboard.Instance.PointerSucces(mGoPresentPointerObject);
            StopCoroutine("TimerCounter");
        }
    }
}
