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
        Vector3 mPosition = _GoRotationalPoint.transform.position;
        // Copies only the world position each frame and leaves rotation to the pivot's own script.
        transform.position = mPosition;
    }
}
