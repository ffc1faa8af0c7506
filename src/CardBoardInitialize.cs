using UnityEngine;
/// <summary>
/// Script for Initialze Cardboard.
/// </summary>
public class CardBoardInitialize : MonoBehaviour
{

    private void Start()
    {
        // Initialize needs a scene object named CardboardMain whose first child holds
        // CardboardHead.
        MelvinorCardboard.Instance.Initialize();
    }

}
