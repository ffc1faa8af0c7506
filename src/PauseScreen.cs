/*
 * Runs the pause menu and its resume countdown. The static mbIsTime flag, which EndScreen also
 * reads and sets, starts frame counting in Update. After Resume, a 3-2-1-GO image and sounds play
 * and the running screen loads at frame 120. RestartGame and QuitGame set mbQuit instead, so scene
 * 1 reloads after 10 frames. Awake clears both flags, and Escape acts like Resume.
 */
using UnityEngine.UI;

using UnityEngine;

public class PauseScreen : GUIItemsManager
{
    /// <summary>
    /// Static, so its value outlives this component; Awake here and EndScreen's Start reset it to
    /// false.
    /// </summary>
    public static bool mbIsTime = false;
    //Splash Variable......
    public RawImage _Img321GO;
    public Texture _Txtr3;
    public Texture _Txtr2;
    public Texture _Txtr1;
    public Texture _TxtrGO;
    int  miCountdownFrame;
    private bool mbPause,mbQuit;
    /// <summary>
    /// Start overwrites both positions from the image's placed position. The countdown ends at full
    /// scale, not the 0.3 that EndScreen uses.
    /// </summary>
    private Vector3 mv3LetsGoPosition = new Vector3(0, -0.5f, -45);
    private Vector3 mv3LetsGOScale = Vector3.one;
    private Vector3 mv3LetsGOStartPos = new Vector3(0, 0, -43f);
    private Vector3 mv3LetsGOStartScale = new Vector3(0.1f, 0.1f, 0.1f);

    void Awake()
    {
        mbQuit = false;
        mbIsTime = false;
        _Img321GO.gameObject.SetActive(false);
        ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
    }
    void Start()
    {
        _Img321GO.texture = _Txtr3;
        // Unlike EndScreen there is no y offset. Each number starts 2 units further along z and
        // moves back in 2 / 0.07, about 29 frames, just before the next switch at frame 30. Scale
        // grows from 0.1 to 1 on each axis, about 1.56 units, in 23 frames.
        mv3LetsGoPosition = _Img321GO.transform.position;
        mv3LetsGOStartPos = _Img321GO.transform.position;
        mv3LetsGOStartPos.z += 2;
        Init();
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Resume();
        }
        if (mbIsTime)
        {
            CameraActivation.instance._GoUICamera.GetComponent<Camera>().cullingMask = (1 << LayerMask.NameToLayer("UI"));
            // Counting starts from the frame mbIsTime becomes true; at 60 frames per second the
            // 120-frame countdown lasts 2 s.
            miCountdownFrame++;
            if (GameObject.FindGameObjectWithTag("Screen") != null)
            {
                if (GameObject.FindGameObjectWithTag("Screen").activeInHierarchy)
                GameObject.FindGameObjectWithTag("Screen").transform.GetChild(0).gameObject.SetActive(false);
            }
            if (mbQuit)
            {
                if (miCountdownFrame == 10)
                {
                    Debug.Log("LoadGame");
                    LoadGameLevel();
                }
            }
            else
            {

                _Img321GO.gameObject.SetActive(true);
                _Img321GO.transform.position = Vector3.MoveTowards(_Img321GO.transform.position, mv3LetsGoPosition, 0.07f);
                _Img321GO.transform.localScale = Vector3.MoveTowards(_Img321GO.transform.localScale, mv3LetsGOScale, 0.07f);
                // Frames 1, 30, 60 and 90 each play a sound through GameManager and snap the image
                // back to its start; every one after the first also swaps the texture.
                switch (miCountdownFrame)
                {
                    case 1:
                        GameManager.instance.Play3_Audio();

                        _Img321GO.transform.position = mv3LetsGOStartPos;
                        _Img321GO.transform.localScale = mv3LetsGOStartScale;
                        break;
                    case 30:
                        GameManager.instance.Play2_Audio();
                        _Img321GO.transform.position = mv3LetsGOStartPos;
                        _Img321GO.transform.localScale = mv3LetsGOStartScale;
                        _Img321GO.texture = _Txtr2;
                        break;
                    case 60:
                        GameManager.instance.Play1_Audio();
                        _Img321GO.transform.position = mv3LetsGOStartPos;
                        _Img321GO.transform.localScale = mv3LetsGOStartScale;
                        _Img321GO.texture = _Txtr1;
                        break;
                    case 90:
                        GameManager.instance.PlayGO_Audio();
                        _Img321GO.transform.position = mv3LetsGOStartPos;
                        _Img321GO.transform.localScale = mv3LetsGOStartScale;
                        _Img321GO.texture = _TxtrGO;
                        break;
                    case 120:
                        // With mbPause false, PlayNow is reset to 0 before VR_RunningScreen 1 is
                        // loaded through the screen manager.
                        if (mbPause)
                        {
                          
                        }
                        else
                        {
                            PlayerPrefs.SetInt("PlayNow", 0);
                        }
                        _screenManager.LoadScreen("VR_RunningScreen 1");
                        break;
                }
            }
        }
    }

    public override void OnSelectedEvent(GUIItem item)
    {
    }

    /// <summary>
    /// Sets the RestartGame key, not the Restart key used by RestartGame and EndScreen, to 0. It
    /// takes the countdown path with mbQuit as Awake left it and sets Time.timeScale back to 1.
    /// </summary>
    public void Resume()
    {
        PlayerPrefs.SetInt("RestartGame",0);
        PlayerPrefs.SetInt("PlayNow", 1);
        mbIsTime = true;
        CameraActivation.instance.GameStarted();
        Time.timeScale = 1;
    }


    /// <summary>
    /// Takes the 10-frame reload path like QuitGame, but calls CameraActivation.GameStarted instead
    /// of GameEnd. It also sets the Restart pref to 1 and disables the VR running screen's
    /// tutorial.
    /// </summary>
    public void RestartGame()
    {
        PlayerPrefs.SetInt("PlayNow", 1);
        mbQuit = true;
        mbIsTime = true;
        CameraActivation.instance.GameStarted();
        Debug.Log("Restart");
        PlayerPrefs.SetInt("Restart", 1);
        GameManager.instance._bGameOver = false;
        VRRunningScreenScript.instance.TutorialDisable();
    }

    public void QuitGame()
    {
        PlayerPrefs.SetInt("PlayNow", 1);
        mbIsTime = true;
        mbQuit = true;
        CameraActivation.instance.GameEnd();
        Debug.Log("Quit");
        GameManager.instance._bGameOver = false;
    }

    /// <summary>
    /// timeScale is global and persists across loads, so it is restored before scene 1 reloads.
    /// </summary>
    private void LoadGameLevel()
    {
        Debug.Log("LoadLevel 1");
        Time.timeScale = 1;
        Application.LoadLevel(1);
    }

    /// <summary>
    /// Requests a full-screen ad with argument "2" once the entry animation finishes; EndScreen
    /// sends "3".
    /// </summary>
    public override void OnEntryAnimationCompleted()
    {
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "2");
    }
}
