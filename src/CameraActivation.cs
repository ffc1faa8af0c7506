using UnityEngine;

/// <summary>
/// Switches the UI camera between the menus' view (UI and Default layers) and a run's view, where
/// the main camera shows the tunnel and the UI camera draws only the UI layer over it.
/// </summary>
public class CameraActivation : MonoBehaviour
{
    public static CameraActivation instance;
    public GameObject _GoUICamera;

    void Awake()
    {
        instance = this;
    }

    public void GameStarted()
    {
        _GoUICamera.GetComponent<Camera>().cullingMask = 1 << LayerMask.NameToLayer("UI");
    }

    public void GameEnd()
    {
        _GoUICamera.GetComponent<Camera>().cullingMask = 1 << LayerMask.NameToLayer("UI") | 1 << LayerMask.NameToLayer("Default");
    }
}
