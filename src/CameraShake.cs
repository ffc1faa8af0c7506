using System.Collections;
using UnityEngine;

/// <summary>
/// DoShake moves the transform to random points around its rest position for _Duration seconds,
/// then puts it back.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public float _Duration = 0.3f;
    public float _Magnitude = 0.1f;
    private Vector3 mv3RestPosition;

    void Awake()
    {
        mv3RestPosition = transform.localPosition;
    }

    public void DoShake()
    {
        StopCoroutine("Shake");
        StartCoroutine("Shake");
    }

    IEnumerator Shake()
    {
        for (float t = 0; t < _Duration; t += Time.deltaTime)
        {
            transform.localPosition = mv3RestPosition + Random.onUnitSphere * _Magnitude;
            yield return null;
        }
        transform.localPosition = mv3RestPosition;
    }
}
