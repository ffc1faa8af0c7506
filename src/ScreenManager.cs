using UnityEngine;

/// <summary>
/// Shows one screen at a time. LoadScreen lets the shown screen leave, destroys it and shows a
/// fresh copy of the screen prefab of that name. The device's back key goes to the shown screen.
/// </summary>
public class ScreenManager : MonoBehaviour
{
    public string _FirstScreen;
    private GUIItemsManager mCurrentScreen;

    void Start()
    {
        LoadScreen(_FirstScreen);
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape) && mCurrentScreen != null)
        {
            mCurrentScreen.CustomBackButton();
        }
    }

    public void LoadScreen(string pScreenName)
    {
        if (mCurrentScreen != null)
        {
            mCurrentScreen.OnExitAnimationCompleted();
            Destroy(mCurrentScreen.gameObject);
        }
        GameObject mGoScreen = Instantiate(Resources.Load(pScreenName)) as GameObject;
        mCurrentScreen = mGoScreen.GetComponent<GUIItemsManager>();
        mCurrentScreen._screenManager = this;
    }
}
