using UnityEngine;

/// <summary>
/// A tappable item. A tap hands it to the screen it belongs to; its name tells which item it is.
/// </summary>
public class GUIItem : MonoBehaviour
{
    void OnMouseUpAsButton()
    {
        GetComponentInParent<GUIItemsManager>().OnSelectedEvent(this);
    }
}
