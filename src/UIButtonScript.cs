using UnityEngine;
using UnityEngine.Events;
/// <summary>
/// Handels By UnityEvent
/// </summary>
public class UIButtonScript : MelvinorCardboard
{
    /// <summary>
    /// For Pointer Event
    /// </summary>
    public UnityEvent _OnPointerEnter;
    public  UnityEvent _OnPointerExit;
    public UnityEvent _OnPointerStay;
    public UnityEvent _OnPointerTimeSucces; // Success after 1 second
    /// <summary>
    /// For Pointer Onclick Event
    /// </summary>
    public UnityEvent _OnClick;
    CardboardButtons mCardboardButtons = new CardboardButtons();
    
    /// <summary>
    /// Registers only once Start runs, so no events reach this object before its first frame.
    /// </summary>
    void Start()
    {
       
        mCardboardButtons.AddEventObject(gameObject);
    }

    /// <summary>
    /// Event Called when PointerEnter
    /// </summary>
    public override void PointerEnter()
    {
        // Raised every frame while gazed at, not only on entry.
        _OnPointerEnter.Invoke();
    }

    /// <summary>
    /// Event Called when PointerExit
    /// </summary>
    public override void PointerExit()
    {
        // Raised when gaze moves to another object or to nothing.
        _OnPointerExit.Invoke();
    }

    /// <summary>
    /// Event Called when PointerOnStay
    /// </summary>
    public override void PointerOnStay()
    {
        _OnPointerStay.Invoke();
    }

    /// <summary>
    /// Event Called when PointerTimeSuccess
    /// </summary>
    public override void PointerTimeSucces()
    {
        // Raised by the dwell timer one second after gaze settles on this object.
        _OnPointerTimeSucces.Invoke();
    }

    /// <summary>
    /// Event Called when Player Click
    /// </summary>
    public override void PointerTriggered()
    {
        _OnClick.Invoke();
    }
}
