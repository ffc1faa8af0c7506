/*
 * Plays the game's scene through the Play helpers and checks what a player would see and what gets
 * stored: the screen name, which objects are shown, texts, PlayerPrefs values and the audio and
 * native lines in the log. Each test begins with Load or StartRun, which clear the prefs, seed the
 * random generator with 1 and load scene 1, so a test plays the same way on every run; the tests
 * share static game state, which is why they run one at a time. Do then feeds typed commands such
 * as look, trigger, tap, tilt, key and wait. Obstacle and SetSpeed set up hits and speeds
 * directly, so a case is reached in few frames. Scores are checked against the ball's z, counted
 * from -48, so a score is int(z + 48).
 */
using UnityEngine;
using Xunit;

public class GameSceneTests : Play
{
    static PlatformHandler Handler => GameManager.instance._PlatformHandler;

    /// <summary>
    /// Writes the ball's private _ForwardSpeed field through Program.Set, so a test can start from
    /// any speed without hits or boosters.
    /// </summary>
    void SetSpeed(float speed) => Program.Set(Roll, "_ForwardSpeed", speed);

    /// <summary>Tilts the ball a quarter of the way to the side, where the program's obstacles leave a free lane.</summary>
    void FreeLane() => Do("tilt 1; wait 25; tilt 0; wait 1");

    [Fact]
    public void Main_menu_plays_the_splash_offers_the_full_version_and_switches_sound()
    {
        Load(1);
        // After 45 frames the splash has played its sound once and closed, and the bottom banner
        // has been requested.
        Do("wait 45");
        Assert.Equal(1, Count("[audio] Roll plays SplashSound"));
        Assert.False(Shown("SplashPanel"));
        Assert.True(Shown("BuyFullVersion"));
        Assert.Contains("[native] Show_Banner_Bottom_Ads", Log);
        // A MusicStatus of 1 means muted: turning music off stores 1 and swaps the Music_Off
        // button for Music_On.
        Do("look Music_Off; trigger; wait 1");
        Assert.Equal((1, true, false), (PlayerPrefs.GetInt("MusicStatus"), Shown("Music_On"), Shown("Music_Off")));
        Assert.Contains("[audio] Main Camera muted", Log);
        Do("look Music_On; trigger; wait 1");
        // The count is 2 because GameTune also played once when the menu first came up.
        Assert.Equal(2, Count("[audio] Main Camera plays GameTune"));
        Do("look Sound_Off; trigger; wait 1; look");
        Assert.Equal((1, true), (PlayerPrefs.GetInt("SoundStatus"), Shown("Sound_On")));
        // Taps toggle the same buttons as gaze plus trigger, so both settings go back: sound to 0
        // and music to 1.
        Do("tap Sound_On; tap Music_Off; wait 1");
        Assert.Equal((0, 1), (PlayerPrefs.GetInt("SoundStatus"), PlayerPrefs.GetInt("MusicStatus")));
        Do("key Escape; wait 1");
        Assert.True(Application.QuitRequested);
    }

    [Fact]
    public void Unpaid_store_answers_leave_the_offers_up_until_bought()
    {
        Load(1);
        // The store gives no paid answer here, so neither pref is set and all three offers stay
        // up.
        Do("wait 3; look BuyNow; trigger; tap RemoveAds; wait 1");
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("BUYFullVersion"), PlayerPrefs.GetInt("BoostAds")));
        Assert.True(Shown("BuyFullVersion") && Shown("BuyFullVersionTitle") && Shown("RemoveAds"));
        // Reloading with BUYFullVersion already 1 stands for a buyer's later session, and the
        // full-version offer no longer shows.
        Load(1, "BUYFullVersion 1");
        Do("wait 3");
        Assert.False(Shown("BuyFullVersion") || Shown("BuyFullVersionTitle"));
    }

    [Fact]
    public void How_to_play_hides_the_banner_and_goes_back()
    {
        Load(1);
        Do("wait 3; look HowToPlayButton; trigger; wait 2");
        Assert.Equal("VR_HowToPlayScreen", Screen);
        Assert.Equal(1, Count("Hide_Banner_Ads"));
        // The banner is hidden only after its last show, then shown again once Back returns to the
        // VR menu.
        Assert.True(Log.LastIndexOf("Show_Banner_Bottom_Ads") < Log.IndexOf("Hide_Banner_Ads"));
        Do("look Back; trigger; wait 2");
        Assert.Equal("VR_MainMenuScreen", Screen);
        Assert.True(Log.LastIndexOf("Show_Banner_Bottom_Ads") > Log.IndexOf("Hide_Banner_Ads"));
        Do("look HowToPlayButton; trigger; wait 2; key Escape; wait 2");
        // Escape from the VR how-to screen leads to MainmenuScreen, not back to VR_MainMenuScreen.
        Assert.Equal("MainmenuScreen", Screen);
        Do("tap HowToPlayButton; wait 2; tap QuitButton; wait 2");
        Assert.Equal("MainmenuScreen", Screen);
    }

    [Fact]
    public void A_run_rolls_scores_the_distance_and_moves_passed_platforms_ahead()
    {
        Load(1);
        // Gazing at the start button for 45 frames is not yet enough; after 10 more frames and a
        // look with no name, the run is on.
        Do("wait 3; look StartGameButton; wait 45");
        Assert.Equal("VR_MainMenuScreen", Screen);
        Do("wait 10; look; wait 1");
        Assert.Equal("VR_RunningScreen 1", Screen);
        Assert.True(Shown("Tutorial"));
        float z = Z;
        Do("wait 40");
        // The expected distance is 40 frames × speed 12 × 0.02 = 9.6 past the earlier z, compared
        // to two decimals.
        Assert.Equal(z + 40 * 12 * 0.02f, Z, 2);
        Assert.Equal(((int)(Z + 48)).ToString(), Text("Score"));
        // Works out to -48 + 93 = 45: by then Platform0 has been passed and moved ahead to that z.
        Assert.Equal(-48 + 6 * 15.5f, GameObject.Find("Platform0").transform.position.z);
        Assert.False(Shown("Tutorial"));
        Assert.Equal(1, Handler.miCurrentLevel);
        Do("tilt 1; wait 25");
        // Tilting fully for 25 frames puts the ball's first child at x ≈ 2.12 (3 × 0.7071).
        Assert.Equal(3 * 0.7071f, Roll.transform.GetChild(0).position.x, 2);
    }

    [Fact]
    public void Obstacles_come_from_the_medium_list_past_1000_and_the_hard_list_past_2500()
    {
        StartRun();
        // Boundaries are exclusive: a score of exactly 1000 stays at level 1 with an easy
        // obstacle, while 1001 and 2501 reach levels 2 and 3.
        foreach ((int score, int level, string prefab) in new[] { (1000, 1, "Easy"), (1001, 2, "Medium1"), (2501, 3, "Hard1") })
        {
            // Putting the ball at -48 + score makes the shown score equal the case's value.
            Roll.transform.position = new Vector3(0, 0, -48 + score);
            Transform platform = GameObject.Find("Platform1").transform;
            // Platform1 sits under the ball for one frame and is then sent far ahead to z 5000,
            // after which the level and the obstacle on show are checked.
            platform.position = Roll.transform.position;
            Do("wait 1");
            platform.position = new Vector3(0, 0, 5000);
            Do("wait 1");
            Assert.Equal(level, Handler.miCurrentLevel);
            // The obstacle may carry the prefab name alone or with a 1 or 2 appended, so any of
            // the three counts.
            Assert.True(Shown(prefab) || Shown(prefab + "1") || Shown(prefab + "2"));
        }
    }

    [Fact]
    public void Colours_and_fog_change_every_third_platform()
    {
        StartRun();
        FreeLane();
        Material hex = Handler._Mat_Hex;
        Color first = hex.color;
        // The colour holds through 20 and then 80 frames, and after 145 frames in all it has
        // become the third entry of HexColor, shared by the cube material.
        Do("wait 20");
        Assert.Equal(first, hex.color);
        Do("wait 60");
        Assert.Equal(first, hex.color);
        Do("wait 65");
        Assert.Equal(Handler.HexColor[2], hex.color);
        Assert.Equal(hex.color, Handler._MtrlCube.color);
        Do("wait 110");
        // The fog takes the same colour later, after 110 further frames.
        Assert.Equal(hex.color, RenderSettings.fogColor);
    }

    [Fact]
    public void A_cube_cracks_the_glass_and_slows_the_ball_and_a_booster_speeds_it_up()
    {
        StartRun();
        Obstacle("Easy1", -44);
        Obstacle("Easy1", -38, 180);
        Do("wait 14");
        // Within 14 frames the cube at -44 is hit: speed 12 / 1.3 ≈ 9.23, one hit sound, the glass
        // shows and the camera is shaken away from (0, 0, -50).
        Assert.Equal(12 / 1.3f, Roll.Speed, 3);
        Assert.Equal(1, Count("[audio] Roll plays ObstacleHit"));
        Assert.True(Shown("Glass"));
        Assert.NotEqual(new Vector3(0, 0, -50), GameManager.instance._MainCamera.transform.position);
        // Thirty frames later the glass and the shake are over, and the obstacle turned 180° at
        // -38 has boosted the speed back to 12 with one ArrowBoost sound.
        Do("wait 30");
        Assert.False(Shown("Glass"));
        Assert.Equal(new Vector3(0, 0, -50), GameManager.instance._MainCamera.transform.position);
        Assert.Equal(12f, Roll.Speed, 3);
        Assert.Equal(1, Count("[audio] Roll plays ArrowBoost"));
    }

    [Fact]
    public void A_hit_divides_the_speed_by_1_3_above_the_minimum_and_by_0_4_at_it_with_a_second_of_grace()
    {
        StartRun();
        Obstacle("Easy1", -45);
        GameObject second = Obstacle("Easy1", -42);
        Obstacle("Easy1", -30);
        Do("wait 40");
        // The hits at -45 and -42 come within the grace second, so the speed is divided only once,
        // and the second obstacle keeps both its children.
        Assert.Equal(12 / 1.3f, Roll.Speed, 3);
        Assert.Equal(2, second.transform.childCount);
        Do("wait 110");
        // The hit at -30 falls outside the grace, giving 12 / 1.3 / 1.3 ≈ 7.10, still above the
        // end of the run.
        Assert.Equal(12 / 1.3f / 1.3f, Roll.Speed, 3);
        Assert.False(GameManager.instance._bGameOver);
        SetSpeed(7);
        Obstacle("Easy1", Z + 2);
        Do("wait 60");
        // At speed 7 a hit multiplies by 0.4 instead, giving 2.8, and the game is over.
        Assert.Equal(7 * 0.4f, Roll.Speed, 3);
        Assert.True(GameManager.instance._bGameOver);
    }

    [Fact]
    public void Time_at_top_speed_shows_as_minutes_and_seconds_and_the_best_is_kept()
    {
        StartRun();
        FreeLane();
        SetSpeed(18);
        Do("wait 130");
        // 130 frames at speed 18 show 00:02.
        Assert.Equal(("00", "02"), (Text("BoostMinutes"), Text("BoostSeconds")));
        Obstacle("Easy1", Z + 2, 45);
        Do("wait 10");
        // A hit below top speed resets the shown seconds to 00; the next streak reaches 01.
        Assert.Equal("00", Text("BoostSeconds"));
        SetSpeed(18);
        Do("wait 60");
        Assert.Equal("01", Text("BoostSeconds"));
        Obstacle("Easy1", Z + 2, 45);
        Do("wait 60");
        SetSpeed(7);
        Obstacle("Easy1", Z + 2, 45);
        Do("wait 20");
        Assert.Equal("VR_EndScreen", Screen);
        // The best stays at the first streak's 00:02, not the later 00:01.
        Assert.Equal(("00", "02"), (Text("BestBoostMinutes"), Text("BestBoostSeconds")));
    }

    [Fact]
    public void Falling_below_the_minimum_saves_the_score_breaks_the_glass_and_ends_the_run()
    {
        StartRun();
        // Without a free lane the ball takes three hits in 400 frames, and the glass breaks once
        // as the run ends.
        Do("wait 400");
        Assert.Equal("VR_EndScreen", Screen);
        Assert.Equal(3, Count("[audio] Roll plays ObstacleHit"));
        Assert.Equal(1, Count("[audio] Roll plays GlassBreak"));
        int score = (int)(Z + 48);
        // With no earlier high score, this run's score becomes both the current and the high
        // score, saved and shown.
        Assert.Equal((score, score), (PlayerPrefs.GetInt("CurrentScore"), PlayerPrefs.GetInt("HighScore")));
        Assert.Equal((score.ToString(), score.ToString()), (Text("YourScore"), Text("HighScore")));
    }

    [Fact]
    public void The_high_score_is_kept_unless_beaten()
    {
        StartRun("HighScore 1000");
        Do("wait 400");
        // This run scores below the stored 1000, so the high score and its text stay at 1000.
        Assert.Equal(1000, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal("1000", Text("HighScore"));
    }

    [Fact]
    public void Pause_stops_time_and_resume_counts_down_back_into_the_run()
    {
        StartRun();
        Do("wait 5; trigger; wait 2");
        // Pausing sets timeScale to 0, so the ball's z stays fixed over the next 20 frames.
        Assert.Equal(("VR_PauseScreen", 0f), (Screen, Time.timeScale));
        float z = Z;
        Do("wait 20");
        Assert.Equal(z, Z);
        // After Resume a countdown logs GameStart_3, _2, _1 and GO in that order; 119 frames in,
        // the pause screen is still up, and 3 frames later the run is back at timeScale 1.
        Do("look Resume; trigger; wait 1; look; wait 118");
        Assert.Equal("VR_PauseScreen", Screen);
        Assert.True(Log.IndexOf("GameStart_3") < Log.IndexOf("GameStart_2") && Log.IndexOf("GameStart_2") < Log.IndexOf("GameStart_1")
            && Log.IndexOf("GameStart_1") < Log.IndexOf("GameStart_GO"));
        Do("wait 3");
        Assert.Equal(("VR_RunningScreen 1", 1f), (Screen, Time.timeScale));
        Assert.True(Z > z);
        Do("key Escape; wait 2");
        Assert.Equal("VR_PauseScreen", Screen);
        // A second Escape resumes through the same countdown, and triggering Buy on the running
        // screen leaves the run going.
        Do("key Escape; wait 125; look Buy; trigger; wait 2");
        Assert.Equal("VR_RunningScreen 1", Screen);
    }

    [Fact]
    public void End_screen_reports_the_score_asks_a_rating_on_the_tenth_and_restarts_after_a_countdown()
    {
        // A stored PlayedCount of 9 makes this the tenth run, the one that asks for a rating.
        StartRun("PlayedCount 9");
        Do("wait 400");
        Assert.Contains("[native] Send_Score " + PlayerPrefs.GetInt("CurrentScore"), Log);
        Assert.Equal(1, Count("[native] RateApplication"));
        Do("look LeaderBoard; trigger; wait 1");
        Assert.Equal(1, Count("[native] Show_Score"));
        Do("look RestartButton; trigger; wait 1; look; wait 150");
        // The restart waits out a countdown: 151 frames after the trigger the end screen still
        // shows, 15 more and a new run has begun.
        Assert.Equal("VR_EndScreen", Screen);
        Do("wait 15");
        Assert.Equal("VR_RunningScreen 1", Screen);
        Assert.True(Z > -48);
    }

    [Fact]
    public void End_screen_asks_no_rating_before_the_tenth_and_ignores_taps_before_game_over()
    {
        StartRun();
        Do("wait 400");
        // After the first run PlayedCount is 1 and no rating is asked.
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("PlayedCount"), Count("RateApplication")));
        // With _bGameOver cleared, taps on all three end-screen buttons are ignored; setting it
        // back makes Home work.
        GameManager.instance._bGameOver = false;
        Do("tap HomeButton; tap RestartButton; tap LeaderBoard; wait 2");
        Assert.Equal("VR_EndScreen", Screen);
        Assert.Equal(0, Count("Show_Score"));
        GameManager.instance._bGameOver = true;
        Do("tap HomeButton; wait 2");
        Assert.Equal("VR_MainMenuScreen", Screen);
    }

    [Fact]
    public void Full_version_offer_halts_the_ball_until_closed_unless_bought()
    {
        StartRun();
        Do("wait 2; look Buy; trigger; wait 2");
        // Triggering Buy mid-run shows the offer in place of the HUD, and the ball stays still
        // while it is open.
        Assert.True(Shown("FullVersionOffer") && !Shown("VRRunningHUD"));
        float z = Z;
        Do("look; wait 20");
        Assert.Equal(z, Z);
        // Gazing at Close for 52 frames closes the offer, after which the ball rolls on.
        Do("look Close; wait 52; look; wait 5");
        Assert.False(Shown("FullVersionOffer"));
        Assert.True(Z > z);
        StartRun("BUYFullVersion 1");
        Do("wait 2; look Buy; trigger; wait 2");
        Assert.False(Shown("FullVersionOffer"));
    }

    [Fact]
    public void Music_and_sound_status_1_mute_and_0_plays()
    {
        StartRun("MusicStatus 1", "SoundStatus 1");
        Obstacle("Easy1", -44);
        Do("wait 10");
        // Both statuses at 1 mute the camera and the ball, so neither the tune nor any ball sound
        // plays.
        Assert.Equal((1, 0), (Count("[audio] Main Camera muted"), Count("plays GameTune")));
        Assert.Equal(0, Count("[audio] Roll plays"));
        Assert.Contains("[audio] Roll muted", Log);
        // Setting SoundStatus to 0 mid-run takes effect at the next hit, which plays its sound.
        PlayerPrefs.SetInt("SoundStatus", 0);
        Obstacle("Easy1", Z + 2);
        Do("wait 60");
        Assert.Equal(1, Count("[audio] Roll plays ObstacleHit"));
    }

    /// <summary>
    /// Checks that the screen is running, the ball has moved after 10 frames, the score text is
    /// int(z + 48) and a trigger opens the pause screen.
    /// </summary>
    void AssertRunRollsScoresAndPauses()
    {
        Assert.Equal("VR_RunningScreen 1", Screen);
        float z = Z;
        Do("wait 10");
        Assert.True(Z > z);
        Assert.Equal(((int)(Z + 48)).ToString(), Text("Score"));
        Do("trigger; wait 2");
        Assert.Equal("VR_PauseScreen", Screen);
    }

    [Fact]
    public void Every_later_run_rolls_scores_and_pauses_like_the_first()
    {
        Load(1);
        // The first run is begun with a tap instead of gaze.
        Do("wait 3; tap StartGameButton; wait 2");
        AssertRunRollsScoresAndPauses();
        Do("look Restart; trigger; wait 1; look; wait 12");
        AssertRunRollsScoresAndPauses();
        // Quit from the pause screen leads back to the menu, where gazing at start begins a fresh
        // run.
        Do("look Quit; trigger; wait 1; look; wait 12; look StartGameButton; trigger; wait 1; look; wait 1");
        AssertRunRollsScoresAndPauses();
        // Escape pauses and resumes via the 125-frame countdown, 400 frames end the run, and Home
        // leads back to the menu.
        Do("key Escape; wait 125; wait 400; look HomeButton; trigger; wait 1; look; wait 12");
        Assert.Equal("VR_MainMenuScreen", Screen);
        Do("look StartGameButton; trigger; wait 1; look; wait 1");
        AssertRunRollsScoresAndPauses();
        // Here Escape on the end screen replaces Home as the way back to the menu before the next
        // start.
        Do("key Escape; wait 125; wait 400; key Escape; wait 3; look StartGameButton; trigger; wait 1; look; wait 1");
        AssertRunRollsScoresAndPauses();
    }
}
