using UnityEngine;

/// <summary>
/// The VR running HUD, which stays in the scene while screens come and go. TutorialDisable hides
/// its tutorial image.
/// </summary>
public class VRRunningScreenScript : MonoBehaviour
{
    public static VRRunningScreenScript instance;
    public GameObject _GoTutorialImage;

    void Awake()
    {
        instance = this;
    }

    public void TutorialDisable()
    {
        _GoTutorialImage.SetActive(false);
    }
}
