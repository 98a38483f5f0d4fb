using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's title scene afresh, with saved settings in a file of the test's own.</summary>
public class Play : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    public Play()
    {
        Engine.Reset();
        PlayerPrefs.path = prefs;
        Scenes.Register();
        Engine.Load(0);
    }

    /// <summary>No script may have thrown while the test played.</summary>
    public void Dispose()
    {
        File.Delete(prefs);
        Assert.Equal(0, Engine.errors);
    }

    /// <summary>Typed commands, as the example takes them; returns what they printed.</summary>
    public string Do(params string[] commands) => string.Concat(commands.Select(Host.Run));

    public void Frames(int n) => Do("frames " + n);

    /// <summary>Title, menu, then the game scene and its first frame.</summary>
    public void StartGame() => Do("click MainMenu StartGame", "frames 1", "click StartButton StartGame", "frames 2");

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static Player Player => Find<Player>("Player(Clone)");
    public static GameObject[] Enemies => GameObject.FindGameObjectsWithTag("Enemy");

    public static void KillEnemies()
    {
        foreach (var e in Enemies) e.GetComponent<Enemy>().hp = 0;
    }

    /// <summary>The screen pixel column over a world x.</summary>
    public static int PixelX(float x) => (int)Math.Round(Camera.main.WorldToViewportPoint(new Vector3(x, 0, 0)).x * Screen.width);

    /// <summary>Runs frames, doing `each` before every one, until the condition holds; fails after the limit.</summary>
    public static void Until(Func<bool> done, Action each = null, int limit = 20000)
    {
        for (int i = 0; !done(); i++)
        {
            Assert.True(i < limit, "condition not reached in " + limit + " frames");
            each?.Invoke();
            Engine.Frame();
        }
    }

    /// <summary>Ends the field wave at once and runs to the boss of the given stage.</summary>
    public static Boss ReachBoss(int stage)
    {
        GameManager.instance.stage = stage;
        EnemyGenerator.instance.timecount = Scenes.FieldTime;
        Until(() => GameObject.FindGameObjectWithTag("Boss") != null, KillEnemies);
        return GameObject.FindGameObjectWithTag("Boss").GetComponent<Boss>();
    }

    /// <summary>
    /// Enemies falling with nobody firing: keeps the player alive and counts the HP lost and the enemies
    /// gone, which must be equal, as each reaches the DefenseLine; none may fall below the screen.
    /// </summary>
    public class Falling
    {
        readonly HashSet<GameObject> live = new HashSet<GameObject>();
        readonly int health = Player.health;
        public int lost, gone;

        /// <summary>Called before each frame; returns the enemies that are new since the last call.</summary>
        public List<GameObject> Watch()
        {
            lost += health - Player.health;
            Player.health = health;
            gone += live.RemoveWhere(e => e == null);
            Assert.All(live, e => Assert.True(e.transform.position.y > -Camera.main.orthographicSize, e.name + " fell below the screen"));
            return Enemies.Where(live.Add).ToList();
        }
    }
}
