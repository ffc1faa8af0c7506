/*
 * Moves the player forward each running frame and rolls it by device tilt, then reacts to trigger
 * volumes. Leaving a "Platform" trigger makes PlatformHandler recycle that platform and respawn
 * obstacles. Hitting a "Cube" slows the player and blocks further cube hits for mfTotalDelay
 * seconds, while a "Booster" speeds it up. Falling below _MinimumSpeed sets GameManager's
 * game-over flag. DisplayTime, called by the running screen, turns time spent at maximum speed
 * into minutes and seconds and keeps the best stretch.
 */
using UnityEngine;


public class Roll : MonoBehaviour {

	public CameraShake _CameraShake;

	[SerializeField]
	private float _ForwardSpeed;

	[SerializeField]
	private PlatformHandler _PlatformHandler;

	[SerializeField]
	private GlassEffect _GlassEffect;

	public float _TurnSpeed;

	public float _MaximumSpeed;

	public float _MinimumSpeed;

	public float _BoostTime;

	public float _DisplayTime;

	public float _FinalTime;

	public float _Minutes , _RemainingSeconds;

	public float _FinalMinutes, _FinalSeconds;

	public float Speed {
		get {
			return _ForwardSpeed;
		}
	}

	float ipx;

	public bool _bTriggerEnter = true;

	float mfTotalDelay = 1.0f;
	float mfTriggerTimeDelay;

	void Awake()
	{
		Application.targetFrameRate = 50;
	}

	void Start()
	{
		_DisplayTime = 0;
		_FinalTime = 0;
		GameManager.instance._RollRef = this;
		GameManager.instance._PlatformHandler = _PlatformHandler;
	}

	void Update () {
		// RunningScreen.Start sets "PlayNow" to 0, which this check needs.
		if (PlayerPrefs.GetInt ("PlayNow") == 0) {
			if (_ForwardSpeed >= _MaximumSpeed) {
				// Boost time grows only at or above maximum speed. DisplayTime resets it once
				// speed drops.
				_BoostTime += Time.deltaTime;
			}
			ipx = Input.acceleration.x;
			if (GameManager.instance && GameManager.instance._bStartGame && !GameManager.instance._bGameOver) {
				transform.Translate (new Vector3 (0, 0, _ForwardSpeed * Time.deltaTime), Space.Self);
				// Tilt x scales the roll rate around local forward, and zero tilt gives no turn.
				transform.Rotate (Vector3.forward * _TurnSpeed * ipx * Time.deltaTime);
			}
	
			// Cube hits are re-enabled once the cooldown set in OnTriggerEnter has passed.
			if (!_bTriggerEnter) {
				if (Time.time >= mfTriggerTimeDelay) {
					_bTriggerEnter = true;
				}
			}
		}
	}

	void OnTriggerExit(Collider other)
	{	
		if (other.tag == "Platform") {

			// The Platform id is the index into _Platform, and both calls receive the same id.
			_PlatformHandler.SetPlatformPos (other.GetComponent<Platform> ().GetId ());

			_PlatformHandler.SetObstacleInstantiate (other.GetComponent<Platform> ().GetId ());
		}
		if (PlayerPrefs.GetInt ("TutorialImg") == 0) {
			VRRunningScreenScript.instance.TutorialDisable ();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Cube" && _bTriggerEnter ) {

			_GlassEffect.SetGlassEffect (true);

			Destroy (other.gameObject);

			GameManager.instance.PlayObstaleHit ();

			_CameraShake.DoShake ();

			// With a minimum of 5, a speed of exactly 5 becomes 2, and the check below then ends
			// the game. Above the minimum, 10 becomes about 7.69.
			if (_ForwardSpeed == _MinimumSpeed) {
				_ForwardSpeed = _ForwardSpeed * 0.4f;
			}

			if (_ForwardSpeed > _MinimumSpeed) {
				_ForwardSpeed = _ForwardSpeed / 1.3f;
			}

			_bTriggerEnter = false;

			mfTriggerTimeDelay = Time.time + mfTotalDelay;

		}
			
		if (other.gameObject.tag == "Booster") {

			if (_ForwardSpeed < _MaximumSpeed) {

				GameManager.instance.PlayArrowBoost ();

				// Each booster multiplies speed by 1.3 and can overshoot: 9 with a maximum of 10
				// becomes 11.7. The booster is hidden only once the maximum is reached.
				_ForwardSpeed = _ForwardSpeed * 1.3f;
			}

			if (_ForwardSpeed >= _MaximumSpeed) {
				other.gameObject.SetActive (false);
			}

		}

		// Runs for any trigger entered, not only cubes.
		if(_ForwardSpeed < _MinimumSpeed)
		{	
			
			Destroy (other.gameObject);
			GameManager.instance._bGameOver = true;
		}
	}

	/// <summary>
	/// Example: _BoostTime 75.6 gives 75, which is 1 minute and 15 seconds. Below maximum speed,
	/// the live counters reset and the last displayed value becomes the best if it is at least the
	/// previous best.
	/// </summary>
	public void DisplayTime()
	{
		if (_ForwardSpeed >= _MaximumSpeed) {
			_DisplayTime = (int)_BoostTime;
			_Minutes = (int)(_DisplayTime / 60);
			_RemainingSeconds = _DisplayTime % 60;
		}

		if(_ForwardSpeed < _MaximumSpeed)
		{	
			_Minutes = 0;
			_RemainingSeconds = 0;
			_BoostTime = 0;

			if (_DisplayTime >= _FinalTime) {
				_FinalTime = _DisplayTime;
				_FinalMinutes = (int)(_FinalTime / 60);
				_FinalSeconds = _FinalTime % 60;
			}

		}
	}

}
