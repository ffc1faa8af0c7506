using UnityEngine;

/// <summary>
/// Moves its menu item to _EndPos, a step each frame, so the item slides in when its screen shows.
/// </summary>
public class MenuItemEntryAnim : MonoBehaviour
{
    public Vector3 _EndPos;

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, _EndPos, 0.05f);
    }
}
