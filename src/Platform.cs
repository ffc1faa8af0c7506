/*
 * Exposes the integer id set on the component through GetId.
 */
using UnityEngine;

public class Platform : MonoBehaviour
{
    public int _Ids;

    public int GetId()
    {
        return _Ids;
    }
}
