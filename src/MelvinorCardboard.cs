using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// For Assigning and Triggering Events
/// </summary>

public class MelvinorCardboard : MonoBehaviour
{
    #region private variable
    private Cardboard mBoardInstance;
    /// <summary>
    /// Holds the timer for the currently gazed object. It is destroyed and recreated whenever gaze
    /// moves, which cancels any pending dwell event.
    /// </summary>
    public GameObject mGoTimer;
    private CardboardHead mCardboardHead;

    [HideInInspector] 
    CheckTimer mcheckTimer;
    /// <summary>
    /// The object the pointer is currently on
    /// </summary>
    GameObject mGoPointed;
    private Vector3 v3pointerWorld;
    private GameObject mGoHead;
    private GameObject mGoMain;
    private bool mbInitialize;
    /// <summary>
    /// Registered pointer event objects
    /// </summary>
    List<GameObject> eventObjList = new List<GameObject>();
    /// <summary>
    /// Holds at most one entry, the registered object now under gaze, because adds happen only when
    /// the list is empty or right after a removal.
    /// </summary>
    private List<GameObject> pointedObjList = new List<GameObject>();

    #endregion
    
    #region Bool Properties
    private bool autoDriftCorrection = true;
    #endregion
    
    #region Singleton 
    /// <summary>
    /// Singleton
    /// </summary>
    /// 
    static MelvinorCardboard mInstance = null;

    /// <summary>
    /// The list allows duplicates, so an object registered twice gets its per-frame events twice.
    /// </summary>
    public void ActivatePointedObj(GameObject mGoPresentPointerObject, float mfTime = 1f)
    {
        eventObjList.Add(mGoPresentPointerObject);
    }

    public void DeactivatePointedObj(GameObject mGoPresentPointerObject)
    {
        // Removes one occurrence, and nothing happens for an object that was never registered.
        eventObjList.Remove(mGoPresentPointerObject);
    }

    /// <summary>
    /// Singleton Instance
    /// </summary>
    public static MelvinorCardboard Instance
    {
        get
        {
            // First access creates a GameObject named MelvinorCardboard with this component. Later
            // calls return that same component.
            if (mInstance == null)
            {
                GameObject mObj = new GameObject();
                mObj.name = "MelvinorCardboard";
                mObj.AddComponent<MelvinorCardboard>();
                mInstance = mObj.GetComponent<MelvinorCardboard>();
            }
            return mInstance;
        }
    }
    #endregion

    #region Bool properties
    ///<summary>
    /// Get pressed state of EO magnet button
    /// This method will return true only once every time the button is pressed.
    ///</summary>
    public bool IsMagnetTriggered
    {
        get { return Cardboard.SDK.Triggered; }
    }

    /// <summary>
    /// Get or set the alignment marker.
    /// </summary>
    public bool EnableAlignmentMarker
    {
        get { return Cardboard.SDK.EnableAlignmentMarker; }
        set { Cardboard.SDK.EnableAlignmentMarker = value; }
    }

    /// <summary>
    /// Get or set the settings button.
    /// </summary>
    public bool EnableSettingsButton
    {
        get { return Cardboard.SDK.EnableSettingsButton; }
        set { Cardboard.SDK.EnableSettingsButton = value; }
    }

    /// <summary>
    /// Get or set the distortion correction.
    /// </summary>
    public bool DistortionCorrection
    {
        get { return Cardboard.SDK.DistortionCorrection; }
        set { Cardboard.SDK.DistortionCorrection = value; }
    }

    /// <summary>
    /// Get or Set Stereo mode
    /// </summary>
    public bool VRModeEnabled
    {
        get { return Cardboard.SDK.VRModeEnabled; }
        set { Cardboard.SDK.VRModeEnabled = value; }
    }

    /// <summary>
    /// Get or Set whether a screen tap counts as a trigger
    /// </summary>
    public bool TapIsTrigger
    {
        get { return Cardboard.SDK.TapIsTrigger; }
        set { Cardboard.SDK.TapIsTrigger = value; }
    }
    #endregion

    #region Floating Properties

    /// <summary>
    /// Get or Set head scale at neck center.
    /// </summary>
    public float NeckModelScale
    {
        get { return Cardboard.SDK.NeckModelScale; }
        set
        {
            Cardboard.SDK.NeckModelScale = value;
        }
    }
    #endregion
    /// <summary>
    /// Enable / Disable Drift Correction
    /// </summary>
    public bool AutoDriftCorrection
    {
        // Starts as true here, but the SDK only receives a value once this setter runs.
        get { return autoDriftCorrection; }
        set
        {
            autoDriftCorrection = value;
            // Set the Value to Cardboard Sdk
            Cardboard.SDK.AutoDriftCorrection = value;
        }
    }

    /// <summary>
    /// Check if lens distortion will be used during rendering.
    /// </summary>
    public bool UseDistortionEffect
    {
        get { return Cardboard.SDK.UseDistortionEffect; }
    }


    /// <summary>
    /// Get the current Cardboard device profile.
    /// </summary>
    public CardboardProfile Profile
    {
        get { return Cardboard.SDK.Profile; }
    }


    /// <summary>
    /// Get head orientation.
    /// </summary>
    public Quaternion HeadOrientationGyro
    {
        // mCardboardHead is assigned only in Initialize, so every head property below needs
        // Initialize to run first.
        get { return mCardboardHead.HeadOrientation; }
    }

    /// <summary>
    /// Camera Local Rotatioin
    /// </summary>
    /// <param name="vctr"></param>
    public void CameraAngle(Vector2 vctr)
    {
        // Does the same as the _v2CameraAngle setter.
        mCardboardHead._v2CameraMinMaxAngle = vctr;
    }

    public Vector2 _v2CameraAngle
    {
        set { mCardboardHead._v2CameraMinMaxAngle = value; }
    }
    public Vector2 _v2CameraXAngle
    {
        set { mCardboardHead._v2CameraMinMaxXAngle = value; }
    }
    /// <summary>
    /// Determines whether the head position is tracked.
    /// </summary>
    public bool trackHeadPosition
    {
        get { return mCardboardHead.trackPosition; }
        set { mCardboardHead.trackPosition = value; }
    }

    /// <summary>
    /// Determines whether the head rotation is tracked.
    /// </summary>
    public bool trackHeadRotation
    {
        get { return mCardboardHead.trackRotation; }
        set { mCardboardHead.trackRotation = value; }
    }

    /// <summary>
    /// Handy override that tells Unity that this object is what the user's head is focusing on.
    /// </summary>
    public Transform Target
    {
        get { return mCardboardHead.target; }
        set { mCardboardHead.target = value; }
    }

    /// <summary>
    /// For advanced users only: moves the update of the World Space object to right before
    /// rendering each eye rather than the usual time (which is before rendering both eyes).
    /// Useful in games where the head position changes a lot (such as 'Flappy Droid').
    /// </summary>
    public bool UpdateEarly
    {
        get { return mCardboardHead.updateEarly; }
        set { mCardboardHead.updateEarly = value; }
    }

    /// <summary>
    /// Position and direction of the gaze, composite of the head model.
    /// </summary>
    public Ray TargetRay
    {
        get { return mCardboardHead.Gaze; }
    }


    /// <summary>
    /// Transform of the point that we're pointing at
    /// </summary>
    public Vector3 PointerWorldposition
    {
        // Only stores the value, and this class never writes it itself.
        get { return v3pointerWorld; }
        set { v3pointerWorld = value; }
    }
    /// <summary>
    /// Camera Rotation Speed
    /// </summary>
    public float CameraRotationSpeed
    {
        get { return mCardboardHead.CameraRotationSpeed; }
        set { mCardboardHead.CameraRotationSpeed = value; }
    }

    /// <summary>
    /// Player Move Method
    /// </summary>
    /// <param name="mfSpeed"></param>
    /// Move Forward Direction
    public void PlayerMove(float mfSpeed)
    {
        // Started by name so that PlayerStop can end it. Calling this twice runs two loops and
        // doubles the speed until PlayerStop ends both.
        StartCoroutine("PlayerMovement", mfSpeed);
    }

    public void PlayerStop()
    {
        StopCoroutine("PlayerMovement");
    }



    private IEnumerator PlayerMovement(float mfSpeed)
    {
        while (true)
        {
            // At most one step per frame. With speed 2 and deltaTime 0.02, the step is 0.04 units.
            yield return new WaitForSeconds(0.01f);

            // Moves the head's parent in world space along the full head forward, so looking up or
            // down also moves it vertically.
            mGoMain.transform.Translate(mCardboardHead.transform.forward * Time.deltaTime * mfSpeed, Space.World);
        }
    }

    public void Initialize()
    {
        // The head's parent found here is the object that PlayerMovement moves.
        mGoHead = GameObject.Find("CardboardMain").transform.GetChild(0).gameObject;
        mCardboardHead = mGoHead.GetComponent<CardboardHead>();
        mGoMain = mCardboardHead.transform.parent.gameObject;
        // Update does no gaze work until this is set.
        mbInitialize = true;
    }
    #region PointerEvents

    private void Update()
    {
        #region Old Code Int UpDate method Work Proper But Speed Low
        // Runs the gaze state steps each frame. CheckRaycastHit repeats the same steps from a
        // coroutine.
        if (mbInitialize)
        {
            // mGoPointed is supplied from outside through CurserPointerObject.
            if (mGoPointed != null)
            {
                if (pointedObjList.Count != 0)
                {
                    // A hit on a child counts as its parent. Gaze left the tracked object when
                    // neither the hit object nor its parent is that object.
                    if (mGoPointed.gameObject != pointedObjList[0].gameObject && (mGoPointed.transform.parent == null || mGoPointed.transform.parent.gameObject != pointedObjList[0].gameObject))
                    {

                        Destroy(mGoTimer);
                        if (pointedObjList[0].gameObject != null)
                        {
                            // GetComponent with the base type returns the subclass, such as
                            // UIButtonScript, so its override runs.
                            pointedObjList[0].GetComponent<MelvinorCardboard>().PointerExit();
                        }
                        pointedObjList.Remove(pointedObjList[0].gameObject);
                    }
                }
                foreach (GameObject mObj in eventObjList)
                {
                    // The match accepts the hit object itself or its direct parent, and only if
                    // that object is registered.
                    if (mGoPointed.gameObject == mObj.gameObject || (mGoPointed.transform.parent != null && mGoPointed.transform.parent.gameObject == mObj.gameObject))
                    {
                        // First frame on this object, so the dwell timer starts.
                        if (pointedObjList.Count == 0)
                        {
                            mGoTimer = new GameObject();
                            mGoTimer.AddComponent<CheckTimer>();
                            pointedObjList.Add(mObj);
                            mGoTimer.GetComponent<CheckTimer>().TimeCounterFun(mObj);
                        }
                        else if (pointedObjList.Count == 1 && pointedObjList[0] != mObj.gameObject)
                        {
                            // Swaps the tracked object and restarts the dwell timer.
                            Destroy(mGoTimer);
                            pointedObjList.Remove(pointedObjList[0].gameObject);
                            mGoTimer = new GameObject();
                            mGoTimer.AddComponent<CheckTimer>();
                            pointedObjList.Add(mObj);
                            mGoTimer.GetComponent<CheckTimer>().TimeCounterFun(mObj);
                        }
                        else if (pointedObjList.Count == 1 && pointedObjList[0] == mObj.gameObject)
                        {
                            // Stay fires from the second consecutive frame onward.
                            mObj.GetComponent<MelvinorCardboard>().PointerOnStay();
                        }
                        // Triggered is true only once per press, so a click fires once.
                        if (Cardboard.SDK.Triggered)
                        {
                            mObj.GetComponent<MelvinorCardboard>().PointerTriggered();
                        }
                        // Enter is raised every frame the object is gazed at, not only on the
                        // first.
                        mObj.GetComponent<MelvinorCardboard>().PointerEnter();

                    }
                }
            }
            else if (pointedObjList.Count != 0)
            {
                /// This Branch Executes when Our Character Look Around Not On Any Object
                Destroy(mGoTimer);
                Debug.Log(pointedObjList.Count + "=" + pointedObjList[0].gameObject);
                if (pointedObjList[0].gameObject != null)
                {
                    // Exit goes through the same hook as when gaze moves to another object.
                    pointedObjList[0].GetComponent<MelvinorCardboard>().PointerExit();
                }
                pointedObjList.Remove(pointedObjList[0]);
            }
        }
        #endregion
    }

    public void CurserPointerObject(GameObject mGoPresentPointerObject)
    {
        mGoPointed = mGoPresentPointerObject;

    }

    /// <summary>
    /// Same steps as Update, polled from a coroutine. It does nothing until a caller starts it with
    /// StartCoroutine.
    /// </summary>
    public IEnumerator CheckRaycastHit()
    {
        while (true)
        {
            // Waits about 10 ms but still runs at most once per frame.
            yield return new WaitForSeconds(0.01f);
            if (mGoPointed != null)
            {
                if (pointedObjList.Count != 0)
                {
                    if (mGoPointed.gameObject != pointedObjList[0].gameObject && (mGoPointed.transform.parent == null || mGoPointed.transform.parent.gameObject != pointedObjList[0].gameObject))
                    {

                        Destroy(mGoTimer);
                        Debug.Log("Destroy" + pointedObjList[0].gameObject + ":" + pointedObjList.Count);
                        if (pointedObjList[0].gameObject != null)
                        {
                            pointedObjList[0].GetComponent<MelvinorCardboard>().PointerExit();
                        }
                        pointedObjList.Remove(pointedObjList[0].gameObject);
                    }
                }
                foreach (GameObject mObj in eventObjList)
                {
                    if (mGoPointed.gameObject == mObj.gameObject || (mGoPointed.transform.parent != null && mGoPointed.transform.parent.gameObject == mObj.gameObject))
                    {
                        if (pointedObjList.Count == 0)
                        {
                            Debug.Log("Creat GameObject" + mGoPointed.gameObject);
                            mGoTimer = new GameObject();
                            mGoTimer.AddComponent<CheckTimer>();
                            pointedObjList.Add(mObj);
                            mGoTimer.GetComponent<CheckTimer>().TimeCounterFun(mObj);
                        }
                        else if (pointedObjList.Count == 1 && pointedObjList[0] != mObj.gameObject)
                        {
                            Destroy(mGoTimer);
                            pointedObjList.Remove(pointedObjList[0].gameObject);
                            mGoTimer = new GameObject();
                            mGoTimer.AddComponent<CheckTimer>();
                            pointedObjList.Add(mObj);
                            mGoTimer.GetComponent<CheckTimer>().TimeCounterFun(mObj);
                        }
                        else if (pointedObjList.Count == 1 && pointedObjList[0] == mObj.gameObject)
                        {
                            mObj.GetComponent<MelvinorCardboard>().PointerOnStay();
                        }
                        if (Cardboard.SDK.Triggered)
                        {
                            mObj.GetComponent<MelvinorCardboard>().PointerTriggered();
                        }
                        mObj.GetComponent<MelvinorCardboard>().PointerEnter();

                    }
                }
            }
            else if (pointedObjList.Count != 0)
            {
                /// This Branch Executes when Our Character Look Around Not On Any Object
                Destroy(mGoTimer);
                Debug.Log(pointedObjList.Count + "=" + pointedObjList[0].gameObject);
                if (pointedObjList[0].gameObject != null)
                {
                    pointedObjList[0].GetComponent<MelvinorCardboard>().PointerExit();
                }
                pointedObjList.Remove(pointedObjList[0]);
            }
        }
    }
    public void PointerSucces(GameObject mGoObj)
    {
        // The object may be gone by the time the one-second timer fires. Unity's null check
        // catches that.
        if (mGoObj != null)
        {
            mGoObj.GetComponent<MelvinorCardboard>().PointerTimeSucces();
        }
    }
    /// <summary>
    /// The base hooks do nothing, and subclasses override the ones they need.
    /// </summary>
    public virtual void PointerEnter()
    {
    }

    public virtual void PointerExit()
    {

    }

    public virtual void PointerOnStay()
    {

    }

    public virtual void PointerTimeSucces()
    {

    }

    /// <summary>
    /// Called when the pointed object is triggered.
    /// </summary>
    public virtual void PointerTriggered()
    {

    }

    public void CardBoardRecenter()
    {
        // Resets the SDK's head orientation so the current view becomes forward.
        Cardboard.SDK.Recenter();
    }

    public GameObject _PointedObject
    {
        get { return mGoPointed; }
    }
    #endregion
}
