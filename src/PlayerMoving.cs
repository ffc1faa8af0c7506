using UnityEngine;
/// <summary>
/// Script for Player Moving
/// </summary>
public class PlayerMoving : MonoBehaviour
{
    /// <summary>
    /// For Assigning Rotational Point
    /// </summary>
    public GameObject _GoRotationalPoint;

    private void Update()
    {
        // Copies only the world position each frame and leaves rotation to the pivot's own script.
        transform.position = _GoRotationalPoint.transform.position;
    }
}
