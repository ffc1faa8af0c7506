using UnityEngine;
using UnityEngine.Events;
/// <summary>
/// Handels the Events By UnityEvent
/// </summary>
public class UnityEventScript : MelvinorCardboard
{
    /// <summary>
    /// For Pointer Onclick Event
    /// </summary>
    public UnityEvent _PointerTriggered;
    /// <summary>
    /// For Pointer Event
    /// </summary>
    public UnityEvent _PointerEnter;

    void Start()
    {
        if(_PointerTriggered==null)
        {
            _PointerTriggered = new UnityEvent();
        }
        if(_PointerEnter == null)
        {
            _PointerEnter = new UnityEvent();
        }
       
        // Every trigger logs Ping as well as running the inspector listeners.
        _PointerTriggered.AddListener(Ping);
        MelvinorCardboard.Instance.ActivatePointedObj(gameObject);
    }

    void Ping()
    {
        Debug.Log("Ping");
    }

    public override void PointerEnter()
    {
        _PointerEnter.Invoke();
    }
    public override void PointerTriggered()
    {
        _PointerTriggered.Invoke();
    }
}
