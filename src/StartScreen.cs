/*
 * Runs the main menu. Awake marks "RestartGame", shows or hides the full-version purchase UI from
 * "BUYFullVersion", and sends init and banner-ad requests. Start matches the music, sound and
 * ads-button layout to PlayerPrefs, and if "Restart" is 1 it goes straight into a run. Update
 * fades a splash panel for 40 frames, and once PauseScreen.mbIsTime is set it plays a
 * frame-counted 3-2-1-GO animation that loads the running screen at frame 160. Menu handlers
 * toggle prefs, switch screens and send in-app purchase requests whose callbacks update prefs and
 * UI.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartScreen : GUIItemsManager {

	public RawImage _Img321GO;
	public Texture _Txtr3 ,_Txtr2 ,_Txtr1 , _TxtrGO;
	private int miCountdownFrame;
    public GameObject _AdsButton, _SoundButton, _HowToPlayButton ,_GoPanel;
    private int miSplashFrame;

	public GameObject _GOMusicOFF, _GoMusicON, _GoSoundOFF, _GoSoundON;
	public GameObject _GoBuyFullVersion;
	public GameObject _GoBuyFullVersionTitle;

	/// <summary>
	/// Each countdown image restarts small at mv3LetsGOStartPos and moves toward these targets.
	/// </summary>
	private Vector3 mv3LetsGoPosition = new Vector3 (0f, -0.5f, -45f);
	private Vector3 mv3LetsGOScale = Vector3.one;
	private Vector3 mv3LetsGOStartPos = new Vector3 (0f, 0f, -43f);
	private Vector3 mv3LetsGOStartScale = new Vector3 (0.1f, 0.1f, 0.1f);

	void Awake()
	{
		// RunningScreen.Start sets this back to 0, and its pause input needs 0.
		PlayerPrefs.SetInt ("RestartGame", 1);

		if (PlayerPrefs.GetInt ("BUYFullVersion") != 1) {               
			_GoBuyFullVersion.SetActive (true);
			_GoBuyFullVersionTitle.SetActive (true);

		} else {
			_GoBuyFullVersion.SetActive (false);
			_GoBuyFullVersionTitle.SetActive (false);
		}

		ExternalInterfaceHandler.Instance.SendRequest(
			eEXTERNAL_REQ_TYPE.Initialize, string.Empty, null);
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds =
			eEXTERNAL_BackGround_FullAds.Activate;

		ExternalInterfaceHandler.Instance.SendRequest(
			eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null);

		Color _Temp = _GoPanel.GetComponent<Image> ().color;
		// The panel starts at alpha 0.6, and the splash subtracts 0.03 per frame. It reaches 0
		// after 20 of its 40 frames, and later frames push alpha below 0 until the panel is
		// hidden.
		_Temp.a = 0.6f;
		_GoPanel.GetComponent<Image> ().color = _Temp;
	}

	void Update()
	{
		if (Input.GetKeyUp (KeyCode.Escape)) {
			ExternalInterfaceHandler.Instance.SendRequest (
				eEXTERNAL_REQ_TYPE.ApplicationQuit, string.Empty, null);
		}

		// The splash plays only when not arriving through a restart.
		if (PlayerPrefs.GetInt ("Restart") == 0) {
			
			if (miSplashFrame != 40) {
				if (miSplashFrame == 0) {
					GameManager.instance._PlaySpalshSound ();
				}

				miSplashFrame += 1;

				_GoPanel.SetActive (true);

				Color _Temp = _GoPanel.GetComponent<Image> ().color;

				_Temp.a -= 0.03f;

				_GoPanel.GetComponent<Image> ().color = _Temp;

			}
			else {
				_GoPanel.SetActive (false);
			}
		}

		if(PauseScreen.mbIsTime) 
		{
			// Sets the UI camera's mask to the "UI" and "Default" layers during the countdown.
			CameraActivation.instance._GoUICamera.GetComponent<Camera> ().cullingMask = 1 << LayerMask.NameToLayer ("UI") |	1 << LayerMask.NameToLayer ("Default");
			miCountdownFrame++;
			_Img321GO.gameObject.SetActive (true);

				// At 0.07 per frame, the scale grows from 0.1 to 1 in about 13 frames. The
				// position covers its distance of about 2.06 in roughly 30 frames.
				_Img321GO.transform.position = Vector3.MoveTowards (_Img321GO.transform.position, 
					mv3LetsGoPosition, 0.07f);

			_Img321GO.transform.localScale = Vector3.MoveTowards (_Img321GO.transform.localScale,
				mv3LetsGOScale, 0.07f);

			// Frame 1 resets the image, 40 shows 2, 80 shows 1, 120 shows GO, and 160 starts the
			// run.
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
				_Img321GO.texture = _Txtr1;

				break;

			case 120:
				_Img321GO.transform.position = mv3LetsGOStartPos;
				_Img321GO.transform.localScale = mv3LetsGOStartScale;
				_Img321GO.texture = _TxtrGO;
				break;
			
			case 160:
				GameManager.instance._bStartGame = true;
				_screenManager.LoadScreen ("VR_RunningScreen 1");
				break;

			}
		}
	}



	void Start()
	{
		PlayerPrefs.SetInt ("TutorialImg", 1);

		PauseScreen.mbIsTime = false;

		// The countdown starts on the 3 texture, and Update swaps in the later ones.
		_Img321GO.texture = _Txtr3;
		_Img321GO.gameObject.SetActive (false);

		// A "BoostAds" value of 1 hides the ads button and shifts the other two buttons, setting
		// their entry-animation end positions to match.
		if (PlayerPrefs.GetInt ("BoostAds") == 1) {
			print ("remove removeads");
			_AdsButton.SetActive (false);
			_SoundButton.transform.position = new Vector3 (0.3f, 0.4f, 0);
			_SoundButton.GetComponent<MenuItemEntryAnim>()._EndPos = new Vector3 (0.3f, 0.4f, 0);

			_HowToPlayButton.transform.position = new Vector3 (0.5f, 0.25f, 0);
			_HowToPlayButton.GetComponent<MenuItemEntryAnim>()._EndPos = new Vector3 (0.5f, 0.25f, 0);
		}


		if (PlayerPrefs.GetInt ("MusicStatus") == 1) {
			_GOMusicOFF.SetActive (false);
			_GoMusicON.SetActive (true);
		} else {
			_GOMusicOFF.SetActive (true);
			_GoMusicON.SetActive (false);
		}

		if (PlayerPrefs.GetInt ("SoundStatus") == 1) {
			_GoSoundOFF.SetActive (false);
			_GoSoundON.SetActive (true);
		} else {
			_GoSoundOFF.SetActive (true);
			_GoSoundON.SetActive (false);
		}

		Init();
		GameObject.Find ("CurveController").GetComponent<CurveControl> ().StartCurveValue();
		// A "Restart" value of 1 skips the menu and starts the run at once. The flag is then
		// cleared so the next menu visit behaves normally.
		if (PlayerPrefs.GetInt ("Restart") == 1) {
			Debug.Log ("Start Button in loop");
			GameManager.instance._bStartGame = true;
			_screenManager.LoadScreen ("VR_RunningScreen 1");
			GameManager.instance.sCurveController.AtStart ();

			PlayerPrefs.SetInt ("Restart", 0);
		}
	}

	void ButtonPosition()
	{
		_SoundButton.transform.position = new Vector3 (0.3f, 0.4f, 0);
		_SoundButton.GetComponent<MenuItemEntryAnim>()._EndPos = new Vector3 (0.3f, 0.4f, 0);

		_HowToPlayButton.transform.position = new Vector3 (0.5f, 0.25f, 0);
		_HowToPlayButton.GetComponent<MenuItemEntryAnim>()._EndPos = new Vector3 (0.5f, 0.25f, 0);
	}


	/// <summary>
	/// Free builds show the ads button unless removal was bought. Premium and Custom builds hide it
	/// and shift the other buttons.
	/// </summary>
	void CustomType()
	{
		switch (ExternalInterfaceHandler.Instance.BuildType) 
		{ 
		case eEXTERNAL_Build_Type.Free:	print ("free mode");	

			if (PlayerPrefs.GetInt ("BoostAds") == 0) {
				_AdsButton.SetActive (true);
			} else {
				_AdsButton.SetActive (false);
				print ("Remove removeads");
			}
			break; 

		case eEXTERNAL_Build_Type.Premium:
			_AdsButton.SetActive (false);
			ButtonPosition ();
			break;


		case eEXTERNAL_Build_Type.Custom:
			_AdsButton.SetActive (false);
			ButtonPosition ();
			break;

		}
	}

	public override void OnEntryAnimationCompleted()
	{
	}

	/// <summary>
	/// Dispatches on exact GUI item names. Selecting "Music_On" writes 0 and "Music_Off" writes 1,
	/// and sound works the same way.
	/// </summary>
	public override void OnSelectedEvent(GUIItem item)
	{
		if (item.name == "StartGameButton") {
			RunningScreen.isRunUpdate = true;
			GameManager.instance._bStartGame = true;
			_screenManager.LoadScreen ("VR_RunningScreen 1");
			GameManager.instance.sCurveController.AtStart ();
		} else if (item.name == "HowToPlayButton") {
			_screenManager.LoadScreen ("HowToPlayScreen");
		} else if (item.name == "Music_On") {
			PlayerPrefs.SetInt ("MusicStatus", 0);
			GameManager.instance.ChangeMusic ();
		}else if (item.name == "Music_Off") {
			PlayerPrefs.SetInt ("MusicStatus", 1);
			GameManager.instance.ChangeMusic ();
		} else if (item.name == "Sound_On") {
			PlayerPrefs.SetInt ("SoundStatus", 0);
		} else if (item.name == "Sound_Off") {
			PlayerPrefs.SetInt ("SoundStatus", 1);
		}
		else if (item.name == "RemoveAds") {
			// The purchase result arrives in InAppPurchase.
			ExternalInterfaceHandler.Instance.SendRequest(
				eEXTERNAL_REQ_TYPE.InAppNonConsumable, "1", InAppPurchase
			);
		}
	}

	/// <summary>
	/// Shows the ON object and writes 1, which matches how Start maps "MusicStatus" 1 to ON.
	/// </summary>
	public void MusicOFF( )
	{	
		_GOMusicOFF.SetActive (false);
		_GoMusicON.SetActive (true);
		PlayerPrefs.SetInt ("MusicStatus", 1);
		GameManager.instance.ChangeMusic ();
	}

	public void MusicON( )
	{	
		_GoMusicON.SetActive (false);
		_GOMusicOFF.SetActive (true);
		PlayerPrefs.SetInt ("MusicStatus", 0);
		GameManager.instance.ChangeMusic ();
	}

	public void SoundOFF( )
	{	
		_GoSoundOFF.SetActive (false);
		_GoSoundON.SetActive (true);
		PlayerPrefs.SetInt ("SoundStatus", 1);

	}

	public void SoundON( )
	{	
		_GoSoundON.SetActive (false);
		_GoSoundOFF.SetActive (true);
		PlayerPrefs.SetInt ("SoundStatus", 0);
	}

	public void HowToPlay()
	{
		Debug.Log ("HowToplay");
		_screenManager.LoadScreen ("VR_HowToPlayScreen");
	}

	/// <summary>
	/// "TutorialImg" 0 makes Roll disable the tutorial when the player leaves a platform. The first
	/// child of the "Screen"-tagged object is also hidden.
	/// </summary>
	public void GameStart()
	{
		RunningScreen.isRunUpdate = true;
		PlayerPrefs.SetInt ("TutorialImg", 0);

		CameraActivation.instance.GameStarted ();

		GameManager.instance._bStartGame = true;
		_screenManager.LoadScreen ("VR_RunningScreen 1");
		if (GameObject.FindGameObjectWithTag ("Screen") != null) {
			
			if (GameObject.FindGameObjectWithTag ("Screen").activeInHierarchy) {
				GameObject.FindGameObjectWithTag ("Screen").transform.GetChild (0).gameObject.SetActive (false);
			}
		}
		GameManager.instance.sCurveController.AtStart ();
	}

	/// <summary>
	/// Only the exact status "true" counts as success. Any other result resets "BoostAds" to 0.
	/// </summary>
	private void InAppPurchase(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
	{
		if (receivedStatus == "true") {
			print ("NOADDS");

			PlayerPrefs.SetInt ("BoostAds", 1);
			_AdsButton.SetActive (false);
			ButtonPosition ();
		} else {
			PlayerPrefs.SetInt ("BoostAds", 0);
		}
	}

	public void BuyNow()
	{
		// Sends the same type and id as the remove-ads request, but the result is routed to
		// InAppPurchaseFullVersion.
		ExternalInterfaceHandler.Instance.SendRequest(
			eEXTERNAL_REQ_TYPE.InAppNonConsumable, "1", InAppPurchaseFullVersion
		);
		Debug.Log ("BuyNow");
	}

	/// <summary>
	/// Only a "true" non-consumable result for id "1" records the full version. Any other
	/// non-consumable status clears it and shows the buy UI again, and consumable results are only
	/// logged.
	/// </summary>
	private void InAppPurchaseFullVersion(
		eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
	{
		Debug.Log ("InAppPurchase().....Data Received..." + receivedStatus);
		switch (reqType)
		{
		case eEXTERNAL_REQ_TYPE.InAppConsumable:
			if (receivedStatus == "true")
				switch (requestedId)
				{
				case "1":
					Debug.Log
					(
						"InAppConsumable: Request 1 completed"
					);
					break;
				case "2":
					Debug.Log
					(
						"InAppConsumable: Request 2 completed"
					);
					break;
				case "3":
					break;
				}
			break;
		case eEXTERNAL_REQ_TYPE.InAppNonConsumable:
			if (receivedStatus == "true")
				switch (requestedId)
				{
				case "1":
					Debug.Log
					(
						"InAppNonConsumable: Request 1 completed"
					);
					Debug.Log ("InAppPurchaseBUY TRUE");
					PlayerPrefs.SetInt ("BUYFullVersion", 1);
					_GoBuyFullVersion.SetActive (false);
					_GoBuyFullVersionTitle.SetActive (false);
					break;
				case "2":
					Debug.Log
					(
						"InAppNonConsumable: Request 1 completed"
					);
					break;
				case "3":
					break;
				}
			else
			{
				Debug.Log ("InAppPurchaseBUY False");
				PlayerPrefs.SetInt ("BUYFullVersion", 0);
				_GoBuyFullVersion.SetActive (true);
				_GoBuyFullVersionTitle.SetActive (true);
			}
			break;
		default:
			Debug.Log
			(
				"InAppPurchase()....Invalid received Data"
			);
			break;
		}
	}
}
