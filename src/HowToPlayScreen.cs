/*
 * Drives the how-to-play screen. The Quit item and the back button return to MainmenuScreen, and
 * BackButton goes to VR_MainMenuScreen. Banner ads are hidden while the screen is open and shown
 * at the bottom once it exits.
 */
using UnityEngine;

public class HowToPlayScreen : GUIItemsManager
{
	// Use this for initialization
	void Start ()
	{
        Init();
	}
	public override void OnSelectedEvent(GUIItem item)
	{
	    if (item.name == "QuitButton")
	    {
            Debug.Log(item.name);
	        _screenManager.LoadScreen("MainmenuScreen");
	    }
	}

    public override void OnEntryAnimationCompleted()
    {
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads);
    }

    public override void OnExitAnimationCompleted()
    {
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads);
    }

    public override void CustomBackButton()
    {
        _screenManager.LoadScreen("MainmenuScreen");
    }

    public void BackButton()
    {
        _screenManager.LoadScreen("VR_MainMenuScreen");
    }
}
