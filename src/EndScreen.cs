/*
 * Start fills the score labels from the CurrentScore and HighScore prefs and the time labels from
 * GameManager's Roll, and it updates a play counter. Update fades a splash panel and watches the
 * static PauseScreen.mbIsTime flag, which it shares with the pause screen. When that flag is true,
 * Update counts frames and then reloads scene 1, either after 10 frames or after a 3-2-1-GO
 * animation. HomeButton and RestartButton set the flag and choose the path through mbHome. The
 * selection handler and CustomBackButton skip the countdown and reload at once.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// End-of-run screen. Shows score, best score and run time, reports the score. After Home it waits
/// a few frames before reloading scene 1; after Restart it counts 3-2-1-GO first.
/// </summary>
public class EndScreen : GUIItemsManager
{
    //GUI Text......
    private int mFinalScore,mFinalHighScore,mRestart;
    public GUIText YourScoreText, HighScoreText, FinalMinutesText, FinalSecondsText;
    [HideInInspector]
    public int _FinalTotalMinutes,_FinalTotalSeconds;
    public GameObject _GoLeaderBoard;

    #region Text
    public Text _TextYourScore;
    public Text _TextFinalMinutes;
    public Text _TextFinalSeconds;
    public Text _TextHighScore;
    #endregion

    //Splash Variable......
    public RawImage _Img321GO;
    public Texture _Txtr3;
    public Texture _Txtr2;
    public Texture _Txtr1;
    public Texture _TxtrGO;
    public GameObject _GoPanel;
    /// <summary>
    /// miCountdownFrame advances only while PauseScreen.mbIsTime is true; miSplashFrame drives the
    /// splash fade.
    /// </summary>
    int miCountdownFrame, miSplashFrame;
    private bool mbHome;
    /// <summary>
    /// Start replaces both positions, deriving them from where the countdown image is placed in the
    /// scene; the two scales keep the values set here.
    /// </summary>
    private Vector3 mv3LetsGoEndPosition = new Vector3(0, -0.5f, -45.0f);
    private Vector3 mv3LetsGOEndScale = new Vector3(0.3f, 0.3f, 1);
    private Vector3 mv3LetsGOStartPos = new Vector3(0, 0, -43f);
    private Vector3 mv3LetsGOStartScale = new Vector3(0.1f, 0.1f, 0.1f);

    void Awake()
    {
        // Stays hidden until a Home or Restart countdown switches it on in Update.
        _Img321GO.gameObject.SetActive(false);
        ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
        // Alpha starts at 0.6 here; Update lowers it by 0.02 per frame, so it reaches 0 after 30
        // frames.
        Color _SplahPanelColor = _GoPanel.GetComponent<Image>().color;
        _SplahPanelColor.a = 0.6f;
        _GoPanel.GetComponent<Image>().color = _SplahPanelColor;
    }

    void Start()
    {
        Init();
        mbHome = false;
        // The flag is static and shared with PauseScreen; clearing it keeps Update from counting
        // until Home or Restart sets it.
        PauseScreen.mbIsTime = false;
        _Img321GO.texture = _Txtr3;
        // The image ends 0.5 below its placed position and starts 1.5 below and 2 further along z,
        // so each number travels (0, 1, -2), about 2.24 units. At 0.07 per frame that takes 32
        // frames, which finishes before the next switch at frame 40.
        mv3LetsGoEndPosition = _Img321GO.transform.position;
        mv3LetsGoEndPosition.y -= 0.5f;
        mv3LetsGOStartPos = _Img321GO.transform.position;
        mv3LetsGOStartPos.z += 2;
        mv3LetsGOStartPos.y -= 1.5f;
        mFinalScore = PlayerPrefs.GetInt("CurrentScore");
        mFinalHighScore = PlayerPrefs.GetInt("HighScore");
        mRestart = PlayerPrefs.GetInt("Restart");
        _TextYourScore.text = mFinalScore.ToString();
        _TextHighScore.text = mFinalHighScore.ToString();
        // Casting truncates, so 3.9 minutes becomes 3; ToString("D2") below pads to two digits, so
        // 5 shows as "05".
        _FinalTotalMinutes=(int)GameManager.instance._Roll._FinalMinutes;
        print("FinalTime MIN END : " + _FinalTotalMinutes);
        _FinalTotalSeconds=(int)GameManager.instance._Roll._FinalSeconds;
        print("FinalTime SEC END :  " + _FinalTotalSeconds);
        _TextFinalMinutes.text = _FinalTotalMinutes.ToString("D2");
        _TextFinalSeconds.text = _FinalTotalSeconds.ToString("D2");
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Score,""+ mFinalScore);
		// PlayedCount persists across runs, and a missing key reads as 0, so the first end screen
		// stores 1. The rating request fires on the 10th, 20th, 30th and every later tenth end
		// screen.
		int PlayCount = PlayerPrefs.GetInt ("PlayedCount");
		PlayCount++;
		PlayerPrefs.SetInt("PlayedCount",PlayCount);
		if (PlayCount % 10 == 0) {
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.RateApplication);
		}
    }


    /// <summary>
    /// Free and Premium builds show the leaderboard button and Custom hides it; any other build
    /// type leaves it as it is.
    /// </summary>
    void CustomType()
    {
        switch (ExternalInterfaceHandler.Instance.BuildType)
        {
                case eEXTERNAL_Build_Type.Free:
                _GoLeaderBoard.SetActive (true);
                break;
                case eEXTERNAL_Build_Type.Premium:
                _GoLeaderBoard.SetActive (true);
                break;
                case eEXTERNAL_Build_Type.Custom:
                _GoLeaderBoard.SetActive (false);
                break;
                
        }
    }
    void Update()
    {
        // miSplashFrame stops at 50, so the splash sound plays only on the first frame and the
        // panel stays hidden afterwards.
        if (miSplashFrame != 50)
        {
            if (miSplashFrame == 0) GameManager.instance._PlaySpalshSound();
            miSplashFrame++;
            _GoPanel.SetActive(true);
            Color _SplahPanelColor = _GoPanel.GetComponent<Image>().color;
            _SplahPanelColor.a -= 0.02f;

            _GoPanel.GetComponent<Image>().color = _SplahPanelColor;
        }
        else
        {
            _GoPanel.SetActive(false);
        }
        // Escape takes the delayed Home path through HomeButton, unlike CustomBackButton, which
        // reloads at once.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            HomeButton();
        }
        if (PauseScreen.mbIsTime)
        {
            // While the countdown runs, the UI camera draws both the UI and Default layers;
            // PauseScreen draws only UI.
            CameraActivation.instance._GoUICamera.GetComponent<Camera>().cullingMask = (1 << LayerMask.NameToLayer("UI")) | (1 << LayerMask.NameToLayer("Default"));
            // Hides the first child of the object tagged Screen, if that object exists and is
            // active in the hierarchy.
            if (GameObject.FindGameObjectWithTag("Screen") != null)
            {
                if (GameObject.FindGameObjectWithTag("Screen").activeInHierarchy)
                GameObject.FindGameObjectWithTag("Screen").transform.GetChild(0).gameObject.SetActive(false);
            }
            // Counts Update frames. With mbHome set, scene 1 reloads on frame 10.
            miCountdownFrame++;
            if (mbHome)
            {
                if (miCountdownFrame == 10)
                {
                    LoadGameLevel();
                }
            }
            else
            {
                _Img321GO.gameObject.SetActive(true);
                // MoveTowards moves position and scale by at most 0.07 per frame. Scale goes from
                // (0.1, 0.1, 0.1) to (0.3, 0.3, 1), a distance of about 0.94, so it settles after
                // 14 frames.
                _Img321GO.transform.position = Vector3.MoveTowards(_Img321GO.transform.position, mv3LetsGoEndPosition, 0.07f);
                _Img321GO.transform.localScale = Vector3.MoveTowards(_Img321GO.transform.localScale, mv3LetsGOEndScale, 0.07f);
                // Each switch snaps the image back to its start so the next number grows again. At
                // 60 frames per second each 40-frame step lasts about 0.67 s, and the reload at
                // frame 160 comes after about 2.7 s.
                switch (miCountdownFrame)
                {
                    case 1:

                        _Img321GO.transform.position = mv3LetsGOStartPos;
                        _Img321GO.transform.localScale = mv3LetsGOStartScale;
                        break;
                   
                    case 40:
                        _Img321GO.transform.position = mv3LetsGOStartPos;
                        _Img321GO.transform.localScale = mv3LetsGOStartScale;
                        _Img321GO.texture = _Txtr2;
                        break;
                    case 80:
                        _Img321GO.transform.position = mv3LetsGOStartPos;
                        _Img321GO.transform.localScale = mv3LetsGOStartScale;
                        _Img321GO.texture =_Txtr1;
                        break;
                    case 120:
                        _Img321GO.transform.position = mv3LetsGOStartPos;
                        _Img321GO.transform.localScale = mv3LetsGOStartScale;
                        _Img321GO.texture = _TxtrGO;
                        break;
                    case 160: LoadGameLevel();
                        break;
                }
            }
        }
    }

    public override void OnEntryAnimationCompleted()
    {
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "3");
    }

    /// <summary>
    /// Acts only while GameManager reports game over. Restart and Home reload scene 1 here straight
    /// away with no countdown, and Restart also sets the Restart pref to 1.
    /// </summary>
    public override void OnSelectedEvent(GUIItem item)
    {
        if (GameManager.instance._bGameOver)
        {
            if (item.name == "RestartButton")
            {
                PlayerPrefs.SetInt("Restart",1);
                GameManager.instance._bGameOver = false;
                Application.LoadLevel(1);
            }
            else if (item.name == "HomeButton")
            {
                HomeButtonEvent();
            }
            else if (item.name == "LeaderBoard")
            {
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Score);
            }
        }
    }

    /// <summary>
    /// Immediate reload used by the Home item and by CustomBackButton; it clears the game-over flag
    /// first.
    /// </summary>
    private void HomeButtonEvent()
    {
        GameManager.instance._bGameOver = false;
        Application.LoadLevel(1);
    }

    public override void CustomBackButton()
    {
        HomeButtonEvent();
    }

    public void LeaderBoardButton()
    {
        Debug.Log("ShowLeaderBoardScore");
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Score);
    }

    /// <summary>
    /// Loads nothing itself. It sets mbHome and the shared flag so Update reloads on frame 10, and
    /// it sets PlayNow to 1.
    /// </summary>
    public void HomeButton()
    {
        PlayerPrefs.SetInt("PlayNow", 1);
        mbHome = true;
        PauseScreen.mbIsTime = true;
        GameManager.instance._bGameOver = false;
    }

    /// <summary>
    /// Chooses the 3-2-1-GO path, because mbHome is false and Update loads scene 1 at frame 160. It
    /// also calls CameraActivation.GameStarted and sets the Restart pref.
    /// </summary>
    public void RestartButton()
    {
        PlayerPrefs.SetInt("PlayNow", 1);
        mbHome = false;
        PauseScreen.mbIsTime = true;
        CameraActivation.instance.GameStarted();
        PlayerPrefs.SetInt("Restart",1);
        GameManager.instance._bGameOver = false;
    }

    /// <summary>
    /// Time.timeScale is global and survives scene loads, so it is reset to 1 before scene 1
    /// reloads.
    /// </summary>
    private void LoadGameLevel()
    {
        Time.timeScale = 1;
        Application.LoadLevel(1);
    }
}
