// Stand-in for the Cardboard SDK's Cardboard (a device, not to be had here): settings are held
// values, the trigger is pressed by the host, and Recenter turns the head back to forward.
using UnityEngine;

public class Cardboard
{
    static Cardboard mSDK;
    int miTriggerFrame = -1;

    /// <summary>Made on first use.</summary>
    public static Cardboard SDK => mSDK ?? (mSDK = new Cardboard());

    public bool VRModeEnabled = true;
    public bool TapIsTrigger = true;
    public bool EnableAlignmentMarker;
    public bool EnableSettingsButton;
    public bool DistortionCorrection = true;
    public bool AutoDriftCorrection = true;
    public float NeckModelScale = 1;
    public CardboardProfile Profile = new CardboardProfile();
    public bool UseDistortionEffect => VRModeEnabled && DistortionCorrection;

    /// <summary>True only in the frame whose input pressed the trigger.</summary>
    public bool Triggered => miTriggerFrame == Time.frameCount;

    /// <summary>The host presses the trigger during this frame's input.</summary>
    public void PressTrigger() => miTriggerFrame = Time.frameCount;

    public void Recenter()
    {
        foreach (CardboardHead head in Object.FindObjectsOfType<CardboardHead>())
            head.transform.localRotation = Quaternion.identity;
    }
}
