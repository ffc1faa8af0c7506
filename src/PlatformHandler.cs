/*
 * Recycles a ring of platform transforms along z and spawns obstacle prefabs on them, with the
 * difficulty pool chosen by miCurrentLevel. When the player leaves platform pIndex, SetPlatformPos
 * moves it _ZDiff past the previous platform in the array, and SetObstacleInstantiate replaces the
 * obstacle four slots ahead. Prefabs come from per-level working pools that shrink as picks are
 * removed and refill from the inspector lists once empty. Start must run first because it
 * allocates mgObstacle. Hex, cube and obstacle material colours advance through HexColor and
 * ObstacleColor on every third recycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlatformHandler : MonoBehaviour {

	public GameObject _GoDummyplatForm;

	public Transform[] _Platform;

	/// <summary>
	/// Holds one spawned obstacle per platform slot, indexed like _Platform.
	/// </summary>
	private GameObject[] mgObstacle;

	private int miSetIndex;

	public Material _MtrlCube;

	public List<GameObject> _EasyPrefabs;

	public List<GameObject> _MediumPrefabs;

	public List<GameObject> _HardPrefabs;

	public Material _Mat_Hex;

	public Color[] HexColor;

	/// <summary>
	/// A single index is shared by HexColor and ObstacleColor, so ObstacleColor needs at least as
	/// many entries as HexColor.
	/// </summary>
	private int mI_MatNo;

	public Material _Mat_Obstacles;

	public Material _Mat_Arrow;

	public Color[] ObstacleColor;

	private bool mbFirstTime;

	private Color mColor;

	public float _ZDiff = 15.5f;

	private Vector3 mvSetPos = Vector3.zero;

	/// <summary>
	/// Working pools. A picked prefab is removed, so each inspector prefab is used once before its
	/// pool refills.
	/// </summary>
	private List<GameObject> EasyPrefabs = new List<GameObject>();

	private List<GameObject> MediumPrefabs = new List<GameObject>();

	private List<GameObject> HardPrefabs = new List<GameObject>();

	private Vector3 mv3DummyPlatForm = Vector3.zero;

	public int miCurrentLevel = 1;

	/// <summary>
	/// Starts at 2 so the first ChangeHexColor call, made from Start, reaches 3 and applies a
	/// colour at once. After that, one call in three does.
	/// </summary>
	private int miColorStep = 2;

	void Start(){

		// Only the easy pool is filled up front. The medium and hard pools fill on their first
		// empty check.
		EasyList ();
		mgObstacle = new GameObject[_Platform.Length];
		ChangeHexColor ();
		ChangeObstacleColor ();
	}

	void EasyList()
	{
		for (int i = 0; i < _EasyPrefabs.Count; i++) {
			EasyPrefabs.Add (_EasyPrefabs [i]);
		}
	}

	void MediumList()
	{
		for (int i = 0; i < _MediumPrefabs.Count; i++) {
			MediumPrefabs.Add (_MediumPrefabs [i]);
		}
	}

	void HardList()
	{
		for (int i = 0; i < _HardPrefabs.Count; i++) {
			HardPrefabs.Add (_HardPrefabs [i]);
		}
	}

	int GetNonRepeatEasy()
	{
		
		// An empty pool is refilled before the pick. Random.Range with ints excludes the upper
		// bound, so the index is in [0, Count).
		if (EasyPrefabs.Count == 0) {
			EasyList ();
		}
		return Random.Range (0, EasyPrefabs.Count);
	}

	int GetNonRepeatMedium()
	{
		if (MediumPrefabs.Count == 0) {
			MediumList ();
		}
		return Random.Range (0, MediumPrefabs.Count);
	}

	int GetNonRepeatHard()
	{
		if (HardPrefabs.Count == 0) {
			HardList ();
		}
		return Random.Range (0, HardPrefabs.Count);
	}

	/// <summary>
	/// Example with 5 platforms: pIndex 0 wraps to previous index 4, and platform 0 is placed at
	/// platform 4's position plus 15.5 on z.
	/// </summary>
	public void SetPlatformPos(int pIndex)
	{
		mv3DummyPlatForm = _Platform[pIndex].position;
		miSetIndex = pIndex - 1;
		miSetIndex = miSetIndex < 0 ? _Platform.Length - 1 : miSetIndex;
		mvSetPos = _Platform[miSetIndex].position;
		mvSetPos.z += _ZDiff;
		_Platform[pIndex].position = mvSetPos;
		// The dummy platform takes the spot the moved platform just left.
		_GoDummyplatForm.transform.position = mv3DummyPlatForm;

		ChangeHexColor ();
		ChangeObstacleColor ();
	}




	/// <summary>
	/// The target slot is (pIndex + 4) mod length, so with 5 platforms pIndex 3 gives slot 2. On
	/// the first easy spawn, slots +2 and +3 also get the same prefab. Levels other than 1 to 3
	/// destroy the old obstacle and spawn nothing.
	/// </summary>
	public void SetObstacleInstantiate(int pIndex)
	{
		int obIdx= pIndex + 2;
		obIdx%= mgObstacle.Length;

		int obIdx2= pIndex + 3;
		obIdx2 %= mgObstacle.Length;

		pIndex = pIndex + 4;
		pIndex %= mgObstacle.Length;
		if (mgObstacle[pIndex] != null)
			Destroy(mgObstacle[pIndex]);
		
		if (miCurrentLevel == 1) {
			int TempNumber = GetNonRepeatEasy();
			mgObstacle[pIndex] = Instantiate(EasyPrefabs[TempNumber], _Platform[pIndex].position, transform.rotation) as GameObject;
			if (!mbFirstTime) {
				mbFirstTime = true;
				mgObstacle[obIdx]= Instantiate (EasyPrefabs[TempNumber], _Platform[obIdx].position, transform.rotation) as GameObject;
				mgObstacle[obIdx2]= Instantiate (EasyPrefabs[TempNumber], _Platform[obIdx2].position, transform.rotation) as GameObject;

			}
			// Remove drops the first entry equal to that prefab, so the next pick comes from the
			// rest.
			EasyPrefabs.Remove (EasyPrefabs [TempNumber]);
		} else if(miCurrentLevel == 2) {
			int TempNumber = GetNonRepeatMedium();
			mgObstacle[pIndex] = Instantiate(MediumPrefabs[TempNumber], _Platform[pIndex].position, transform.rotation) as GameObject;
			MediumPrefabs.Remove (MediumPrefabs [TempNumber]);
		} else if(miCurrentLevel == 3) {
			int TempNumber = GetNonRepeatHard();
			mgObstacle[pIndex] = Instantiate(HardPrefabs[TempNumber], _Platform[pIndex].position, transform.rotation) as GameObject;
			HardPrefabs.Remove (HardPrefabs [TempNumber]);
		}
	}

	private void ChangeHexColor()
	{
		// The counter cycles 1, 2, 3→0, and only the call that reaches 3 continues.
		miColorStep = miColorStep + 1 ;
		if (miColorStep != 3 ) {
			return;
		}
		if (miColorStep == 3) {
			miColorStep = 0;
		}
		mI_MatNo++;
		if (mI_MatNo >= HexColor.Length)
			mI_MatNo = 0;

		mColor = HexColor [mI_MatNo];
		FogColorAnimator.instance.ChangeToColor (mColor, 10f, 65f, 0.01f, null);
		_Mat_Hex.color = mColor;
		_MtrlCube.color = mColor;

		// The obstacle colour is set immediately here, so the lerp that follows starts from the
		// target value.
		_Mat_Obstacles.color = ObstacleColor [mI_MatNo];

	}


	public void ChangeObstacleColor()
	{
		StartCoroutine (ChangeColorOfObstacle ());
	}

	/// <summary>
	/// Runs for 50 frames, each moving 1% of the remaining gap toward the target colour. In total
	/// this covers about 1 − 0.99^50 ≈ 39% of the gap.
	/// </summary>
	IEnumerator ChangeColorOfObstacle()
	{
		Color oColor = _Mat_Obstacles.color;
		for (int i = 0; i < 50; ++i) {
			oColor = Color.Lerp (oColor, ObstacleColor [mI_MatNo], 0.01f);
			_Mat_Obstacles.color = oColor;
			yield return null;
		}
	}
}
