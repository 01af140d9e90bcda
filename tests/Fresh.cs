using UnityEngine;
using Xunit;

// The engine stand-in's state is static: tests run one at a time, each from a fresh start.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Fresh
{
    protected Fresh()
    {
        Engine.Reset();
    }

    /// <summary>
    /// The level built, its first frame run and the tip's play button pressed.
    /// </summary>
    protected static Level Play(int levelNumber = 1)
    {
        Level level = Level.Build(levelNumber);
        Engine.Frame();
        level.tip.PrzyciskPlayTip();
        return level;
    }

    protected static void Collect(Level level, int drops = 3)
    {
        for (int i = 0; i < drops; i++)
        {
            Level.Contact(level.player.gameObject, level.drops[i]);
        }
        Engine.Frame();
    }
}
