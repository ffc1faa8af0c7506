using UnityEngine;
/// <summary>
/// For changing Camera Angle by using Camera Rotation Point
/// </summary>
public class CameraRotationPoint : MonoBehaviour
{
    public GameObject _GoHead; // For Assign Cardboard Head Object
    private Quaternion mHeadRotation;

    private void Start()
    {
        mHeadRotation = Quaternion.identity;
    }

    private void Update()
    {
        //Rotate Head Object
        mHeadRotation = _GoHead.transform.rotation;
        // Zeroing x and z keeps only the yaw of the head, so the pivot turns left and right but
        // stays level.
        mHeadRotation.x = 0;
        mHeadRotation.z = 0;
        // Moving 20% of the remaining angle each frame smooths the turn.
        transform.localRotation = Quaternion.Lerp(transform.localRotation, mHeadRotation, 0.2f);
    }

}
