/*
 * Runs the in-game HUD each frame while isRunUpdate is set. It derives the score from the player's
 * z distance to -48, maps score thresholds to PlatformHandler's difficulty level, shows Roll's
 * boost timer, and pauses on trigger or Escape. On game over it saves the current and high score
 * to PlayerPrefs once and loads the end screen. Start registers with GameManager and zeroes the
 * "RestartGame" and "PlayNow" prefs that this Update and Roll.Update check.
 */
using UnityEngine;
using UnityEngine.UI;

public class RunningScreen : GUIItemsManager {

	/// <summary>
	/// Static, so the last score stays readable after this screen goes.
	/// </summary>
	public static int CurrentScore = 0;
	private int HighScore = 0;
	private float StartPosition = -48 , EndPosition = 0;

	public GUIText ScoreText;

	public GUIText MinutesText;

	public GUIText SecondsText;

	public GUIText Text;

	public int _TotalMinutes;
	public int _FinalTotalMinutes;
	public int _TotalRemainingSeconds;

	public static bool isRunUpdate;
	/// <summary>
	/// Latches after game over so the score is saved and the screen loaded only once.
	/// </summary>
	bool OneUpdate;


	public int Score {
		get {
			return CurrentScore;
		}
	}

	public int Minutes{
		get{
			return _TotalMinutes;
		}
	}

	public int Seconds{
		get{
			return _TotalRemainingSeconds;
		}
	}


	public Text _TxtScore;
	public Text _TxtMinutes, _TxtSeconds;

	int miCurrentLevel;

	void Awake()
	{

		ExternalInterfaceHandler.Instance.ExternalBackGroundAds =
			eEXTERNAL_BackGround_FullAds.Deactivate;
	}		

	void Start () {
		PauseScreen.mbIsTime = false;
		PlayerPrefs.SetInt ("RestartGame", 0);
		PlayerPrefs.SetInt ("PlayNow", 0);
			Init ();
			StartPosition = GameManager.instance._Roll.GetComponent<Rigidbody> ().position.z;
			HighScore = PlayerPrefs.GetInt ("HighScore");
			ExternalInterfaceHandler.Instance.SendRequest(
			eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null);

			GameManager.instance._runningScreenRef = this;
			GameManager.instance.LoadRunningScreen ();

	}
	void Update()
	{

		if (!isRunUpdate)
			return;

		if (PlayerPrefs.GetInt ("PlayNow") == 0) {
			MelvinorCardboard.Instance.CardBoardRecenter ();
		}

		// Pause input is handled only when both prefs are 0.
		if (PlayerPrefs.GetInt ("RestartGame") == 0 && PlayerPrefs.GetInt ("PlayNow") == 0) {
			if( MelvinorCardboard.Instance.IsMagnetTriggered|| Input.GetKeyUp(KeyCode.Escape))
			{
				// Pointing at the "Buy" object only logs. Any other trigger or Escape pauses.
				if(MelvinorCardboard.Instance._PointedObject != null && MelvinorCardboard.Instance._PointedObject.name	== "Buy")
				{
					Debug.Log (MelvinorCardboard.Instance.IsMagnetTriggered + " : " + MelvinorCardboard.Instance._PointedObject);
				}
				else 
				{
					PauseEvent ();
				}
			}
		}
		EndPosition = GameManager.instance._Roll.GetComponent<Rigidbody> ().position.z;
		// Example: z 152.7 gives 200.7, which truncates to a score of 200.
		CurrentScore = ((int)(EndPosition - (-48)));

		if (!OneUpdate) {
			if (GameManager.instance._bGameOver) 
			{
				PlayerPrefs.SetInt ("CurrentScore", CurrentScore);
				if (CurrentScore >= HighScore) {

					HighScore = CurrentScore;
					PlayerPrefs.SetInt ("HighScore", HighScore);
				}
				OneUpdate = true;
				LoadNewScreen ();
			} else {
				AddScore (CurrentScore);
			}
		}
		// This must run before _Minutes and _RemainingSeconds are read.
		GameManager.instance._Roll.DisplayTime ();

		_TotalMinutes = (int)(GameManager.instance._Roll._Minutes);
		_TotalRemainingSeconds = (int)(GameManager.instance._Roll._RemainingSeconds);

		// "D2" pads to two digits, so 5 shows as "05".
		_TxtMinutes.text = _TotalMinutes.ToString("D2");
		_TxtSeconds.text = (_TotalRemainingSeconds.ToString("D2"));
	}


	void PauseEvent()
	{
		// A time scale of 0 stops the deltaTime-based movement in Roll.
		Time.timeScale = 0f;
		Cardboard.SDK.Recenter ();
		_screenManager.LoadScreen ("VR_PauseScreen");
	}

	/// <summary>
	/// Thresholds: above 2500 is level 3, above 1000 is level 2, and anything else is level 1. So
	/// 1000 stays level 1 and 1001 becomes level 2.
	/// </summary>
	public void AddScore(int Score)
	{
		if (CurrentScore > 2500) {

			if(miCurrentLevel != 3)
			{
				GameManager.instance._PlatformHandler.miCurrentLevel = 3;
				miCurrentLevel = 3;
			}

		} else if (CurrentScore > 1000) {

			if(miCurrentLevel != 2)
			{
				GameManager.instance._PlatformHandler.miCurrentLevel = 2;
				miCurrentLevel = 2;	
			}
		} else {
			if(miCurrentLevel != 1000)
			{
				GameManager.instance._PlatformHandler.miCurrentLevel = 1;
				miCurrentLevel = 1;	
			}	
		}

		_TxtScore.text = (CurrentScore).ToString ();
	}

	public void LoadNewScreen()
	{
		GameManager.instance.PlayGlassBrokenAudio ();
		Cardboard.SDK.Recenter ();
		_screenManager.LoadScreen ("VR_EndScreen");
	}

	void OnDisable()
	{
		GameManager.instance.DisableRunningScreen ();
	}

}
