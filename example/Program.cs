using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: plays the host's part. Scene 0 holds Intro, which loads scene 1; level 1 is then
/// built, its tip closed, the player launched by a drag and release, the three drops collected and
/// the exit reached. The release point may be given as two numbers (screen pixels).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Level.Make("Intro").AddComponent<Intro>();
        while (SceneManager.GetActiveScene().buildIndex == 0)
        {
            Engine.Frame();
        }
        Console.WriteLine($"Intro loaded scene {SceneManager.GetActiveScene().buildIndex} after {Time.time:F2} s");

        Level level = Level.Build(1);
        Engine.Frame();
        Console.WriteLine($"Tip shown: {level.tip.MenuTip.enabled}, time scale {Time.timeScale}");
        level.tip.PrzyciskPlayTip();

        float releaseX = args.Length > 1 ? float.Parse(args[0]) : 340f;
        float releaseY = args.Length > 1 ? float.Parse(args[1]) : 220f;
        Input.Press(400f, 300f);
        Engine.Frame();
        Input.Move(releaseX, releaseY);
        Engine.Frame();
        Input.Release(releaseX, releaseY);
        Engine.Frame();
        Console.WriteLine($"Drag from (400, 300) to ({releaseX}, {releaseY}): cap {level.jump.jumpMax} px, velocity {level.body.velocity}");

        foreach (GameObject drop in level.drops)
        {
            Level.Contact(level.player.gameObject, drop);
            Engine.Frame();
        }
        Console.WriteLine($"Points {level.gm.points}, drops {level.gm.waterDrop}, exit lamp lit: {level.end.ExitLamp.activeSelf}");

        Level.Contact(level.player.gameObject, level.end.gameObject);
        Engine.Frame();
        Console.WriteLine($"Stars {level.gm.stars}; saved pointsLevel1 {PlayerPrefs.GetInt("pointsLevel1")}, StarsLevel1 {PlayerPrefs.GetInt("StarsLevel1")}, Unlock2 {PlayerPrefs.GetInt("Unlock2")}");
        Console.WriteLine($"Level completed panel shown: {level.hud.LevelCompleted.enabled}, record badge: {level.hud.HiScoreImage.enabled}");
    }
}
