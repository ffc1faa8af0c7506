// Stand-in for the Cardboard SDK's head (a device, not to be had here): its orientation is its
// transform's rotation, which the host turns; the gaze is a ray along its forward.
using UnityEngine;

public class CardboardHead : MonoBehaviour
{
    public Vector2 _v2CameraMinMaxAngle, _v2CameraMinMaxXAngle;
    public bool trackPosition = true, trackRotation = true, updateEarly;
    public Transform target;
    public float CameraRotationSpeed;
    public Quaternion HeadOrientation => transform.rotation;
    public Ray Gaze => new Ray(transform.position, transform.forward);
}
