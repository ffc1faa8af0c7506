using UnityEngine;

/// <summary>
/// Bends the tunnel through the shader global _Curvature: the menu's bend, or a run's.
/// </summary>
public class CurveControl : MonoBehaviour
{
    public float _MenuCurve = 0f;
    public float _RunCurve = 0.002f;

    public void StartCurveValue()
    {
        Shader.SetGlobalFloat("_Curvature", _MenuCurve);
    }

    public void AtStart()
    {
        Shader.SetGlobalFloat("_Curvature", _RunCurve);
    }
}
