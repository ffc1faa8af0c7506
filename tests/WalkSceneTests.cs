/*
 * Loads scene 0 and drives it with Do scripts of waits, gaze changes, turns and triggers, then
 * checks gaze buttons, the dwell timer, the teleport target, the rig and the Cardboard manager.
 * Each Counter delegate returns a running total for one event. Because the totals are never reset,
 * every expected tuple includes earlier firings in the same test.
 */
using UnityEngine;
using Xunit;

public class WalkSceneTests : Play
{
    /// <summary>
    /// Being expression-bodied, this runs GameObject.Find on every access, so each use looks up
    /// Target again in the currently loaded scene.
    /// </summary>
    static UIButtonScript Target => GameObject.Find("Target").GetComponent<UIButtonScript>();

    [Fact]
    public void Gaze_button_raises_enter_stay_click_and_exit()
    {
        Load(0);
        var enter = Counter(Target._OnPointerEnter);
        var stay = Counter(Target._OnPointerStay);
        var exit = Counter(Target._OnPointerExit);
        var click = Counter(Target._OnClick);
        Do("wait 2; look Target; wait 3");
        Assert.Equal((3, 2, 0), (enter(), stay(), exit()));
        Do("look TargetFace; trigger; wait 1");
        Assert.Equal((4, 3, 0, 1), (enter(), stay(), exit(), click()));
        Do("look EventCube; wait 1");
        Assert.Equal(1, exit());
        Do("look Target; wait 1");
        // With the pointed object deactivated, the next trigger adds no click, so the total stays
        // 1, while the earlier re-gaze still raised enter to 5.
        MelvinorCardboard.Instance.DeactivatePointedObj(Target.gameObject);
        Do("trigger; wait 3");
        Assert.Equal((5, 1), (enter(), click()));
    }

    [Fact]
    public void Gaze_moving_to_nothing_exits_once_for_any_handler()
    {
        Load(0);
        var exit = Counter(Target._OnPointerExit);
        // A bare look points at nothing, and leaving Target that way must raise exit exactly once.
        Do("wait 2; look Target; wait 2; look; wait 3");
        Assert.Equal(1, exit());
        // Leaving EventCube for nothing must neither log an exception nor raise Target's exit
        // again.
        Do("look EventCube; wait 2; look; wait 2; look Target; wait 1");
        Assert.DoesNotContain("Exception", Log);
        Assert.Equal(1, exit());
    }

    [Fact]
    public void Dwell_raises_time_success_once_after_a_second()
    {
        Load(0);
        var done = Counter(Target._OnPointerTimeSucces);
        // None fires after 55 waits, one after 10 more, and still one after 120 further, so the
        // dwell ends between 55 and 65 waits and fires once per gaze.
        Do("wait 2; look Target; wait 55");
        Assert.Equal(0, done());
        Do("wait 10");
        Assert.Equal(1, done());
        Do("wait 120");
        Assert.Equal(1, done());
    }

    [Fact]
    public void Looking_away_cancels_the_dwell()
    {
        Load(0);
        var done = Counter(Target._OnPointerTimeSucces);
        // Each 40-wait gaze is broken by EventCube or by nothing, so only the last gaze, reaching
        // 40 + 25 = 65 waits, completes.
        Do("wait 2; look Target; wait 40; look EventCube; wait 1; look Target; wait 40; look; wait 1; look Target; wait 40");
        Assert.Equal(0, done());
        Do("wait 25");
        Assert.Equal(1, done());
    }

    [Fact]
    public void Event_script_pings_on_trigger_and_raises_enter()
    {
        Load(0);
        UnityEventScript script = Get<UnityEventScript>();
        var enter = Counter(script._PointerEnter);
        var triggered = Counter(script._PointerTriggered);
        Do("wait 2; look EventCube; wait 2; trigger; wait 1");
        // Once triggered, Count must find Ping exactly once.
        Assert.Equal((3, 1), (enter(), triggered()));
        Assert.Equal(1, Count("Ping"));
    }

    [Fact]
    public void Teleport_target_turns_green_when_gazed_and_jumps_on_click()
    {
        Load(0);
        Teleport target = Get<Teleport>();
        Material material = target.GetComponent<Renderer>().material;
        Do("wait 2");
        Assert.Equal(Color.red, material.color);
        Do("look Target; wait 1");
        Assert.Equal(Color.green, material.color);
        Do("look; wait 1");
        // Red returns as soon as the gaze moves to nothing.
        Assert.Equal(Color.red, material.color);
        Do("look Target; trigger; wait 1");
        // A click lifts the target to at least 0.75 in y, away from (0, 0, 5), which Reset
        // restores.
        Assert.True(target.transform.localPosition.y >= 0.75f);
        Assert.NotEqual(new Vector3(0, 0, 5), target.transform.localPosition);
        target.Reset();
        Assert.Equal(new Vector3(0, 0, 5), target.transform.localPosition);
        bool vr = Cardboard.SDK.VRModeEnabled;
        target.ToggleVRMode();
        Assert.Equal(!vr, Cardboard.SDK.VRModeEnabled);
    }

    [Fact]
    public void Rig_follows_the_heads_yaw_smoothly_and_level()
    {
        Load(0);
        Transform pivot = GameObject.Find("Pivot").transform, cube = GameObject.Find("MovingCube").transform;
        Do("wait 2; turn 90 30; wait 1");
        // The pivot has turned only part way, with x between 0.1 and 0.9, and reaches x = 1 at
        // level y after 60 more waits, so it eases toward the head's yaw.
        Assert.InRange(pivot.forward.x, 0.1f, 0.9f);
        Do("wait 60");
        Assert.Equal(1, pivot.forward.x, 3);
        Assert.Equal(0, pivot.forward.y, 3);
        Vector3 from = cube.position;
        Do("wait 60");
        // The cube advances about one unit along the pivot's new +x forward with no z drift.
        Assert.Equal(1, cube.position.x - from.x, 1);
        Assert.Equal(0, cube.position.z - from.z, 2);
        pivot.position = new Vector3(1, 2, 3);
        Do("wait 1");
        // Moving the pivot directly carries Player to the same position within one wait.
        Assert.Equal(pivot.position, GameObject.Find("Player").transform.position);
    }

    [Fact]
    public void Walking_moves_the_rig_along_the_heads_forward_until_stopped()
    {
        Load(0);
        Transform main = GameObject.Find("CardboardMain").transform;
        Do("wait 2; turn 0 30; wait 1");
        MelvinorCardboard.Instance.PlayerMove(2);
        Do("wait 60");
        Assert.Equal(1, main.position.y, 1);
        // At yaw 0, PlayerMove(2) keeps height near 1 while z reaches about 1.7 over 60 waits.
        Assert.Equal(1.7, main.position.z, 1);
        MelvinorCardboard.Instance.PlayerStop();
        Vector3 stopped = main.position;
        Do("wait 30");
        Assert.Equal(stopped, main.position);
    }

    [Fact]
    public void Cardboard_settings_and_head_go_through_the_manager()
    {
        Load(0);
        Do("wait 2; turn 90; wait 1");
        MelvinorCardboard cardboard = MelvinorCardboard.Instance;
        CardboardHead head = Get<CardboardHead>();
        // Each setting is written on the manager and read back from Cardboard.SDK.
        cardboard.VRModeEnabled = false;
        cardboard.TapIsTrigger = false;
        cardboard.EnableAlignmentMarker = true;
        cardboard.EnableSettingsButton = true;
        cardboard.DistortionCorrection = false;
        cardboard.NeckModelScale = 0.5f;
        cardboard.AutoDriftCorrection = false;
        Cardboard sdk = Cardboard.SDK;
        Assert.Equal((false, false, true, true, false, 0.5f, false),
            (sdk.VRModeEnabled, sdk.TapIsTrigger, sdk.EnableAlignmentMarker, sdk.EnableSettingsButton, sdk.DistortionCorrection, sdk.NeckModelScale, sdk.AutoDriftCorrection));
        Assert.False(cardboard.UseDistortionEffect);
        Assert.Same(sdk.Profile, cardboard.Profile);
        Do("trigger; wait 1");
        Assert.True(cardboard.IsMagnetTriggered);
        Assert.Equal(head.transform.rotation, cardboard.HeadOrientationGyro);
        // After the 90 degree turn the target ray points along +x.
        Assert.Equal(new Vector3(1, 0, 0), cardboard.TargetRay.direction);
        // These manager members land on the head's own fields, checked together at 163.
        cardboard.CameraAngle(new Vector2(-30, 30));
        cardboard._v2CameraXAngle = new Vector2(-10, 10);
        cardboard.trackHeadPosition = false;
        cardboard.Target = head.transform;
        cardboard.UpdateEarly = true;
        cardboard.CameraRotationSpeed = 4;
        Assert.Equal((-30f, -10f, false, true, true, 4f), (head._v2CameraMinMaxAngle.x, head._v2CameraMinMaxXAngle.x, head.trackPosition, head.trackRotation, head.updateEarly, head.CameraRotationSpeed));
        Assert.Same(head.transform, cardboard.Target);
        cardboard.CardBoardRecenter();
        // Recentering returns the head's forward to +z.
        Assert.Equal(new Vector3(0, 0, 1), head.transform.forward);
    }
}
