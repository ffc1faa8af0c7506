/*
 * Handles a gaze target. It turns green when gazed at and red otherwise, can return to its start
 * position, toggle VR mode, or jump to a random nearby spot.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class Teleport : MonoBehaviour {
  private Vector3 startingPosition;
	void Start () {
	  startingPosition = transform.localPosition;
	 
    SetGazedAt (false);
	}

  public void SetGazedAt(bool gazedAt) {
    GetComponent<Renderer>().material.color = gazedAt ? Color.green : Color.red;
  }

  public void Reset() {
    transform.localPosition = startingPosition;
  }

  public void ToggleVRMode() {
    Cardboard.SDK.VRModeEnabled = !Cardboard.SDK.VRModeEnabled;
  }

  public void TeleportRandomly() {
    Vector3 direction = Random.onUnitSphere;
    // The y component is clamped into [0.5, 1] without renormalising, so the final distance can
    // exceed the sampled 1.5 to 3.5.
    direction.y = Mathf.Clamp(direction.y, 0.5f, 1f);
    float distance = 2 * Random.value + 1.5f;
    transform.localPosition = direction * distance;
  }
}
