using UnityEngine;
/// <summary>
/// For Cube Move
/// </summary>
public class CubeMove : MonoBehaviour
{
    /// <summary>
    /// Traget Transform
    /// </summary>
    public GameObject _GoRotationalPoint;

    private void Update()
    {
        // Translate defaults to this object's local space, so the pivot's forward is applied
        // relative to the cube's own rotation, at one unit per second.
        transform.Translate(_GoRotationalPoint.transform.forward * Time.deltaTime);
    }
}
