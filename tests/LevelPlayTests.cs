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
        Input.Move(370f, 260f);
        Engine.Frame();
        Assert.True(level.jump.JumpArrowHead.activeSelf);
        Assert.Equal(new Vector3(0.3f, 0.4f, 10f), level.jump.JumpArrowHead.transform.position);
        Input.Release(370f, 260f);
        Engine.Frame();
        Assert.Equal(3f, level.body.velocity.x, 4);
        Assert.Equal(4f, level.body.velocity.y, 4);
        Assert.False(level.jump.JumpArrowHead.activeSelf);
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
    }
}
