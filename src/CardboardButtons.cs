using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
/// <summary>
/// Is Class For Assign Event To Cardboard
/// </summary>
public class CardboardButtons 
{
    /// <summary>
    /// Add to EventObject List
    /// </summary>
    /// <param name="GoEventObject"></param>
    public void AddEventObject(GameObject GoEventObject)
    {
        // Plain class, not a component. Going through Instance creates the manager if it does not
        // exist yet.
        MelvinorCardboard.Instance.ActivatePointedObj(GoEventObject);
    }
}
