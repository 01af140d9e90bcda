using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelPlayTests : Fresh
{
    [Fact]
    public void IntroLoadsSceneOneAfterFiveSecondsOfGameTime()
    {
        GameObject intro = Level.Make("Intro");
        intro.AddComponent<Intro>();
        // 295 frames are about 4.917 s, short of five seconds, so scene 0 stays. At 305 frames
        // (about 5.083 s) the load has been applied at a frame's end, and that also emptied
        // Engine.objects.
        Engine.Frame(295);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Engine.Frame(10);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.DoesNotContain(intro, Engine.objects);
    }

    [Fact]
    public void ReleasePushesTheBodyOppositeTheDragAndTheArrowFollowsThePull()
    {
        Level level = Play();
        Input.Press(400f, 300f);
        Engine.Frame();
        // The pull is (-30, -40) pixels from the press. The arrow head points the opposite way at
        // (0.3, 0.4), and the release gives velocity (3, 4).
        Input.Move(370f, 260f);
        Engine.Frame();
        Assert.True(level.jump.JumpArrowHead.activeSelf);
        Assert.Equal(new Vector3(0.3f, 0.4f, 10f), level.jump.JumpArrowHead.transform.position);
        Input.Release(370f, 260f);
        Engine.Frame();
        Assert.Equal(3f, level.body.velocity.x, 4);
        Assert.Equal(4f, level.body.velocity.y, 4);
        Assert.False(level.jump.JumpArrowHead.activeSelf);
        // Destroys take effect only at a frame's end, so the leftover-material check waits one
        // frame after the release.
        Engine.Frame();
        Assert.Empty(Engine.materials);
    }

    [Fact]
    public void ThreeDropsGivePointsHudIconsAndLightTheExitOnce()
    {
        Level level = Play();
        Collect(level, 1);
        Assert.Equal(1000, level.gm.points);
        Assert.True(level.hud.Drop1.enabled);
        Assert.False(level.hud.Drop2.enabled);
        Assert.False(level.end.ExitLamp.activeSelf);
        Assert.Contains("zdobycieGwiazdy", level.drops[0].GetComponent<Animator>().triggers);
        // Assert.Single below fails if the three-drop sound repeats on later frames.
        Collect(level);
        Engine.Frame();
        Assert.Equal(3, level.gm.waterDrop);
        Assert.Equal(3000, level.gm.points);
        Assert.True(level.hud.Drop3.enabled && level.hud.GO.enabled);
        Assert.True(level.end.ExitLamp.activeSelf);
        Assert.Single(level.end.Dzwiek3Krople.played);
    }

    [Fact]
    public void ExitWithThreeDropsRatesStarsSavesTheBestAndUnlocksTheNextLevel()
    {
        Level level = Play();
        Collect(level);
        Level.Contact(level.player.gameObject, level.end.gameObject);
        Engine.Frame();
        Assert.Equal(3, level.gm.stars);
        Assert.Equal(3000, PlayerPrefs.GetInt("pointsLevel1"));
        Assert.Equal(3, PlayerPrefs.GetInt("StarsLevel1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Unlock2"));
        Assert.True(level.hud.LevelCompleted.enabled && level.hud.StarImage3.enabled && level.hud.HiScoreImage.enabled);
        Assert.True(level.hud.AdJump.enabled);
        Assert.False(level.hud.AdWater.enabled);
        Assert.Equal(0f, Time.timeScale);
        // Time.timeScale 0 halts game time and FixedUpdate here, but frames still run, so the
        // completed-level music can still start on the next frame, once.
        Engine.Frame();
        Assert.Single(level.sound.played, clip => clip == level.hud.LevelCompletedMusic);
    }

    [Fact]
    public void PullBeyondTheCapKeepsItsDirectionAtTheCapsLength()
    {
        Level level = Play();
        Input.Press(400f, 300f);
        Engine.Frame();
        // The pull is (-300, -400), 500 long. With the cap of 100 it keeps its 3:4 direction at
        // (60, 80), and the upward speed is 80 * 0.1 = 8, just as 40 gave 4 in the release test.
        Input.Release(100f, -100f);
        Engine.Frame();
        Assert.Equal(60f, level.jump.jumpStrongLeft, 3);
        Assert.Equal(80f, level.jump.jumpStrongUp, 3);
        Assert.Equal(8f, level.body.velocity.y, 4);
    }

    [Fact]
    public void MouseLaunchesNothingWhilePaused()
    {
        // Built without Play, the level is still paused, so a full press and release must launch
        // nothing.
        Level level = Level.Build(1);
        Engine.Frame();
        Input.Press(400f, 300f);
        Engine.Frame();
        Input.Release(370f, 260f);
        Engine.Frame();
        Assert.False(level.jump.JumpArrow.activeSelf);
        Assert.Equal(Vector3.zero, level.body.velocity);
    }

    [Fact]
    public void LeavingTheGroundCancelsAimingUntilALandingOrOneHundredFrames()
    {
        Level level = Play();
        GameObject ground = Level.Make("Ground", "Ground");
        Input.Press(400f, 300f);
        Engine.Frame();
        Level.Contact(level.player.gameObject, ground, "OnCollisionExit2D");
        // After 99 frames off the ground, the aim is cancelled and the jump still lasts. The 100th
        // frame ends the jump with no landing.
        Engine.Frame(99);
        Assert.False(level.jump.clicked || level.jump.JumpArrow.activeSelf);
        Assert.True(level.jump.isJumping);
        Assert.Equal(55f, level.jump.LeftLeg.transform.rotation.eulerAngles.z);
        Engine.Frame();
        Assert.False(level.jump.isJumping);
        // A landing at relative speed 1 is silent and one at 1.5 plays ladowanie, so the sound's
        // threshold lies above 1 and at most 1.5.
        Level.Contact(level.player.gameObject, ground, "OnCollisionEnter2D", 1f);
        Assert.Empty(level.sound.played);
        Level.Contact(level.player.gameObject, ground, "OnCollisionEnter2D", 1.5f);
        Assert.Equal(new[] { level.jump.ladowanie }, level.sound.played);
        Assert.Equal(85f, level.jump.LeftLeg.transform.rotation.eulerAngles.z);
    }

    [Fact]
    public void PowerJumpRaisesTheCapAndTintsThePlayerFor500Frames()
    {
        Level level = Play();
        GameObject pickup = Level.Placeholder("PowerJump", "PowerJump");
        Level.Contact(level.player.gameObject, pickup);
        SpriteRenderer leg = level.jump.LeftLeg.GetComponent<SpriteRenderer>();
        Assert.Equal(600f, level.jump.jumpMax);
        Assert.Equal(Color.grey, leg.material.color);
        Assert.True(level.player.RedEyes.activeSelf);
        // Through 499 frames, the pickup is gone and the cap of 600 holds. The 500th frame
        // restores 100, the white tint and the normal eyes.
        Engine.Frame(499);
        Assert.DoesNotContain(pickup, Engine.objects);
        Assert.Equal(600f, level.jump.jumpMax);
        Engine.Frame();
        Assert.Equal(100f, level.jump.jumpMax);
        Assert.Equal(Color.white, leg.material.color);
        Assert.False(level.player.RedEyes.activeSelf);
    }

    [Fact]
    public void SavedSuperJumpGivesThe110CapFromTheLevelsStart()
    {
        PlayerPrefs.SetInt("SuperJump", 1);
        Level level = Play();
        Assert.Equal(110f, level.jump.jumpMax);
    }

    static JumpNewMouseTrajcectory Launcher(Level level)
    {
        // This Destroy has no delay, so the player goes at the end of the next Frame. That same
        // frame runs the launcher's Awake and Start.
        Object.Destroy(level.player.gameObject);
        GameObject ball = Level.Make("Ball");
        ball.AddComponent<Rigidbody2D>();
        JumpNewMouseTrajcectory launcher = Level.Wire(ball.AddComponent<JumpNewMouseTrajcectory>());
        launcher.player = ball;
        launcher.jumpHeight = 5f;
        launcher.argo = new GameObject[15];
        Engine.Frame();
        return launcher;
    }

    [Fact]
    public void TrajectoryLauncherDragFillsTheDotsDrawsThePullAndJumpsUntilGrounded()
    {
        JumpNewMouseTrajcectory launcher = Launcher(Play());
        Input.Press(400f, 300f);
        Engine.Frame();
        Input.Move(370f, 260f);
        Engine.Frame();
        Engine.Frame();
        Assert.DoesNotContain(null, launcher.argo);
        // The stub's CreatePrimitive names objects after their type, so 15 Sphere objects mean one
        // per slot.
        Assert.Equal(15, Engine.objects.Count(o => o.name == "Sphere"));
        LineRenderer line = Engine.objects.Select(o => o.GetComponent<LineRenderer>()).Last(l => l != null);
        Assert.Equal(new Vector3(-0.3f, -0.4f, 10f), line.positions[0]);
        Input.Release(370f, 260f);
        Engine.Frame();
        Assert.Equal(4f, launcher.GetComponent<Rigidbody2D>().velocity.y, 4);
        Assert.True(launcher.isJumping);
        Level.Contact(launcher.gameObject, Level.Make("Ground", "Ground"), "OnCollisionEnter2D", 0.5f);
        Assert.False(launcher.isJumping);
    }

    [Fact]
    public void TrajectoryBodyDraggedByTheMouseShowsTheArcFliesAndComesHomeAfterTwoSeconds()
    {
        JumpNewMouseTrajcectory launcher = Launcher(Play());
        for (int i = 0; i < 15; i++)
        {
            launcher.argo[i] = Level.Make("Dot");
            launcher.argo[i].AddComponent<Renderer>();
        }
        // The stub raises no OnMouse events, so the test sends them itself. (640, 360) is the
        // centre of the 1280 by 720 screen.
        Input.Press(640f, 360f);
        launcher.gameObject.SendMessage("OnMouseDown", null);
        Engine.Frame();
        Input.Move(540f, 260f);
        launcher.gameObject.SendMessage("OnMouseDrag", null);
        Engine.Frame();
        Assert.Equal(-0.46875f, launcher.transform.position.x, 4);
        Assert.Equal(0.46875f, launcher.argo[5].transform.position.x, 4);
        Assert.Equal(-0.7575f, launcher.argo[5].transform.position.y, 4);
        Input.Release(540f, 260f);
        launcher.gameObject.SendMessage("OnMouseUp", null);
        // The dots hide as soon as OnMouseUp runs. After 121 more frames, about 2.02 s, the body
        // is home and they show again.
        Assert.False(launcher.argo[5].GetComponent<Renderer>().enabled);
        Engine.Frame();
        Assert.Equal(-0.43125f, launcher.transform.position.x, 4);
        Engine.Frame(120);
        Assert.Equal(Vector3.zero, launcher.transform.position);
        Assert.True(launcher.argo[5].GetComponent<Renderer>().enabled);
    }

    [Theory]
    [InlineData("Energy", 0)]
    [InlineData("Enemy", 0)]
    [InlineData("Dead", 1)]
    public void DeadlyContactKillsThePlayerAndShowsTheFailedPanel(string tag, int fullVersion)
    {
        PlayerPrefs.SetInt("FullVersion", fullVersion);
        Level level = Play();
        Level.Contact(level.player.gameObject, Level.Placeholder("Hazard", tag));
        Engine.Frame();
        Assert.True(level.gm.dead);
        Assert.Contains(level.player.krzyk, level.sound.played);
        Assert.True(level.hud.LevelFailed.enabled && level.music.mute);
        Assert.Equal(0f, Time.timeScale);
        Engine.Frame();
        // The failed music starts on the frame after death even though timeScale is 0, since
        // frames keep running.
        Assert.Equal(new[] { level.hud.LevelFailedMusic }, level.endMusicFailed.played);
        Assert.Equal(fullVersion == 0, level.hud.AdSkip.enabled);
    }

    [Fact]
    public void HudShowsThePointsAndTheLevelsSavedBest()
    {
        PlayerPrefs.SetInt("pointsLevel1", 4500);
        Level level = Play();
        Collect(level, 1);
        // The texts are padded with one space on each side. The best texts keep the saved 4500,
        // which 1000 does not beat.
        Assert.Equal(" 1000 ", level.gm.pointText.text);
        Assert.Equal(" 1000 ", level.gm.levelCompletedText.text);
        Assert.Equal(" 4500 ", level.gm.highScoreText.text);
        Assert.Equal(" 4500 ", level.gm.highScoreTextLC.text);
    }

    [Fact]
    public void SmallStarGivesPointsButNoDropAndADropCountsOnce()
    {
        Level level = Play();
        Level.Contact(level.player.gameObject, Level.Placeholder("StarSmall", "StarSmall"));
        Level.Contact(level.player.gameObject, level.drops[0]);
        Level.Contact(level.player.gameObject, level.drops[0]);
        // The star and the first drop give 1000 each. The repeated contact with the same drop adds
        // nothing.
        Assert.Equal(2000, level.gm.points);
        Assert.Equal(1, level.gm.waterDrop);
    }

    [Fact]
    public void ExitWithTwoDropsDoesNothing()
    {
        Level level = Play();
        Collect(level, 2);
        Level.Contact(level.player.gameObject, level.end.gameObject);
        Engine.Frame();
        Assert.False(level.gm.finish || level.hud.LevelCompleted.enabled || level.end.ExitLamp.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Unlock2"));
    }

    [Fact]
    public void StarThresholdsAreStrictAndOnlyABeatenBestIsSaved()
    {
        PlayerPrefs.SetInt("pointsLevel1", 3000);
        PlayerPrefs.SetInt("StarsLevel1", 1);
        Level level = Play();
        // With every threshold equal to the score of 3000, zero stars shows that a threshold must
        // be exceeded. The equal saved best is not replaced, so StarsLevel1 keeps 1, yet the next
        // level still unlocks.
        level.end.Star1 = level.end.Star2 = level.end.Star3 = 3000;
        Collect(level);
        Level.Contact(level.player.gameObject, level.end.gameObject);
        Engine.Frame();
        Assert.Equal(0, level.gm.stars);
        Assert.False(level.hud.StarImage1.enabled || level.hud.HiScoreImage.enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("StarsLevel1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Unlock2"));
    }
}
