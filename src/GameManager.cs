/*
 * Holds scene-wide game state and audio. Awake publishes the component through the static
 * instance, caches the Roll and the CurveController's CurveControl, clears the start and game-over
 * flags and starts the looping music. Other scripts, such as the end and pause screens, reach it
 * through instance to clear _bGameOver and to play one-shot effects. Each effect checks the
 * SoundStatus pref and plays through the Roll's AudioSource. It also toggles the full-version
 * popup and the running and countdown screens.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Random = UnityEngine.Random;


public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Awake sets this without checking for an existing instance, so the most recently awakened
    /// GameManager is the one other scripts reach.
    /// </summary>
    public static GameManager instance;
    public Camera _MainCamera;
    public AudioClip _GameTune;
    public AudioClip _ArrowBoost;
    public AudioClip _ObstacleHit;
    public AudioClip _GlassBreak;
    public AudioClip _GameStart_3_2_1;
    public AudioClip _GameStart_3;
    public AudioClip _GameStart_2;
    public AudioClip _GameStart_1;
    public AudioClip _GameStart_GO;
    public AudioClip _SplashSound;
    public GameObject _321Go;
    /// <summary>
    /// _ROll is assigned in the Inspector; Awake stores its Roll component in _Roll, which
    /// EndScreen reads for the final run time.
    /// </summary>
    public GameObject _ROll;
    [HideInInspector]
    public Roll _Roll;
    [HideInInspector]
    public bool _bStartGame, _bGameOver;
    [HideInInspector]
    public PlatformHandler _PlatformHandler;
    [HideInInspector]
    public RunningScreen _runningScreenRef;
    [HideInInspector]
    public Roll _RollRef;
    [HideInInspector]
    public CurveControl sCurveController;

    public GameObject _runningScreen,_321GoScreen3D,_GoBuyFullVersion,_GoVRRunningScreen,_GoEventSystem,_GoNormalCanvas,_GoTrailTimer;
    public GameObject _321GoScreen;
    #region Awake
    void Awake()
    {
		instance = this; 
        _Roll = _ROll.GetComponent<Roll>();
        // Requires an object named CurveController in the scene; without one, Find returns null
        // and the GetComponent call throws.
        sCurveController = GameObject.Find("CurveController").GetComponent<CurveControl>();
        _bStartGame = false;
        _bGameOver = false;
        // The clip is assigned before ChangeMusic so that its Play call starts the game tune.
        _MainCamera.GetComponent<AudioSource>().clip = _GameTune;
        ChangeMusic();
    }
    #endregion


	/// <summary>
	/// Shows the purchase popup only when BUYFullVersion is not 1, swapping it in for the VR
	/// running screen and setting PlayNow to 1. CloseFullVersionPopUp reverses the swap, resets
	/// PlayNow to 0 and also hides the trail timer.
	/// </summary>
	public void FullVersionPopUp(){
		if (PlayerPrefs.GetInt ("BUYFullVersion") != 1)
		{
			PlayerPrefs.SetInt("PlayNow", 1);
			_GoBuyFullVersion.SetActive(true);
			_GoVRRunningScreen.SetActive(false);
		}
	}

	public void CloseFullVersionPopUp(){
		PlayerPrefs.SetInt("PlayNow", 0);
		_GoBuyFullVersion.SetActive (false);
		_GoVRRunningScreen.SetActive (true);
		_GoTrailTimer.SetActive (false);
	}

    #region All Sound events

    /// <summary>
    /// MusicStatus 1 mutes, and 0 unmutes and plays. Any other stored value leaves mute and
    /// playback unchanged, though looping is still turned on. A missing key reads as 0, so music
    /// plays by default.
    /// </summary>
    public void ChangeMusic()
    {
        _MainCamera.GetComponent<AudioSource>().loop = true;
        if (PlayerPrefs.GetInt("MusicStatus") == 1)
        {
            _MainCamera.GetComponent<AudioSource>().mute = true;
        }
        if (PlayerPrefs.GetInt("MusicStatus") == 0)
        {
            _MainCamera.GetComponent<AudioSource>().mute = false;
            _MainCamera.GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Every effect method follows this pattern. SoundStatus 1 mutes the Roll's AudioSource, 0
    /// unmutes it and plays the clip with PlayOneShot, and other values do nothing. PlayOneShot
    /// plays the clip passed to it whatever the source's clip field holds.
    /// </summary>
    public void PlayArrowBoost()
    {
        if (PlayerPrefs.GetInt("SoundStatus") == 1)
        {
            // Muting the shared source also silences one-shots already playing on it, including
            // those started by the other effect methods.
            _Roll.GetComponent<AudioSource>().mute = true;
        }
        if (PlayerPrefs.GetInt("SoundStatus") == 0)
        {
            _Roll.GetComponent<AudioSource>().mute = false;
            _Roll.GetComponent<AudioSource>().clip = _ArrowBoost;
            _Roll.GetComponent<AudioSource>().PlayOneShot(_ArrowBoost);
        }
    }

    public void PlayObstaleHit()
    {
        if (PlayerPrefs.GetInt("SoundStatus") == 1)
        {
            _Roll.GetComponent<AudioSource>().mute = true;
        }
        if (PlayerPrefs.GetInt("SoundStatus") == 0)
        {
            _Roll.GetComponent<AudioSource>().mute = false;
            _Roll.GetComponent<AudioSource>().clip = _ObstacleHit;
            _Roll.GetComponent<AudioSource>().PlayOneShot(_ObstacleHit);
        }
    }

    public void Play3_2_1Audio()
    {
        if (PlayerPrefs.GetInt("SoundStatus") == 1)
        {
            _Roll.GetComponent<AudioSource>().mute = true;
        }
        if (PlayerPrefs.GetInt("SoundStatus") == 0)
        {
            _Roll.GetComponent<AudioSource>().mute = false;
            _Roll.GetComponent<AudioSource>().clip = _GameStart_3_2_1;
            _Roll.GetComponent<AudioSource>().PlayOneShot(_GameStart_3_2_1);
        }
    }

    public void PlayGlassBrokenAudio()
    {
        if (PlayerPrefs.GetInt("SoundStatus") == 1)
        {
            _Roll.GetComponent<AudioSource>().mute = true;
        }
        if (PlayerPrefs.GetInt("SoundStatus") == 0)
        {
            _Roll.GetComponent<AudioSource>().mute = false;
            _Roll.GetComponent<AudioSource>().clip = _GlassBreak;
            _Roll.GetComponent<AudioSource>().PlayOneShot(_GlassBreak);
        }
    }

    public void Play3_Audio()
    {
        if (PlayerPrefs.GetInt("SoundStatus") == 1)
        {
            _Roll.GetComponent<AudioSource>().mute = true;
        }
        if (PlayerPrefs.GetInt("SoundStatus") == 0)
        {
            _Roll.GetComponent<AudioSource>().mute = false;
            _Roll.GetComponent<AudioSource>().clip = _GameStart_3;
            _Roll.GetComponent<AudioSource>().PlayOneShot(_GameStart_3);
        }
    }

    public void Play2_Audio()
    {
        if (PlayerPrefs.GetInt("SoundStatus") == 1)
        {
            _Roll.GetComponent<AudioSource>().mute = true;
        }
        if (PlayerPrefs.GetInt("SoundStatus") == 0)
        {
            _Roll.GetComponent<AudioSource>().mute = false;
            _Roll.GetComponent<AudioSource>().clip = _GameStart_2;
            _Roll.GetComponent<AudioSource>().PlayOneShot(_GameStart_2);
        }
    }

    public void Play1_Audio()
    {
        if (PlayerPrefs.GetInt("SoundStatus") == 1)
        {
            _Roll.GetComponent<AudioSource>().mute = true;
        }
        if (PlayerPrefs.GetInt("SoundStatus") == 0)
        {
            _Roll.GetComponent<AudioSource>().mute = false;
            _Roll.GetComponent<AudioSource>().clip = _GameStart_1;
            _Roll.GetComponent<AudioSource>().PlayOneShot(_GameStart_1);
        }
    }

    public void PlayGO_Audio()
    {
        if (PlayerPrefs.GetInt("SoundStatus") == 1)
        {
            _Roll.GetComponent<AudioSource>().mute = true;
        }
        if (PlayerPrefs.GetInt("SoundStatus") == 0)
        {
            _Roll.GetComponent<AudioSource>().mute = false;
            _Roll.GetComponent<AudioSource>().clip = _GameStart_GO;
            _Roll.GetComponent<AudioSource>().PlayOneShot(_GameStart_GO);
        }
    }

    /// <summary>
    /// EndScreen calls this on its first Update frame. With sound on, the clip plays twice: once on
    /// the Roll's source and once through PlayClipAtPoint, which creates a temporary source at the
    /// main camera's position at volume 0.5.
    /// </summary>
    public void _PlaySpalshSound()
    {
        if (PlayerPrefs.GetInt("SoundStatus") == 1)
        {
            _Roll.GetComponent<AudioSource>().mute = true;
        }
        if (PlayerPrefs.GetInt("SoundStatus") == 0)
        {
            _Roll.GetComponent<AudioSource>().mute = false;
            _Roll.GetComponent<AudioSource>().clip = _SplashSound;
            _Roll.GetComponent<AudioSource>().PlayOneShot(_SplashSound);
            AudioSource.PlayClipAtPoint(_SplashSound, _MainCamera.transform.position, 0.5f);
        }
    }


    #endregion


    /// <summary>
    /// Turns on the running screen and the 3-2-1-Go screen together.
    /// </summary>
    public void LoadRunningScreen()
    {
        _runningScreen.SetActive(true);
        _321GoScreen.SetActive(true);
    }

    /// <summary>
    /// Each object is checked separately, so either may be unassigned or already destroyed without
    /// stopping the other from being hidden.
    /// </summary>
    public void DisableRunningScreen()
    {
        if (_runningScreen != null)
        {
            _runningScreen.SetActive(false);
        }
        if (_321GoScreen != null)
        {
            _321GoScreen.SetActive(false);
        }
    }

    #region OnScreenLoading

    public void ScreenLoadingEnableBackTunnel()
    {
    }
    #endregion
}
