/*
 * Drives the game scene through the Play helper and checks what it shows and saves: field play,
 * saved upgrades, the special shots, each stage's boss and its spell cards, the clock, win, game
 * over and pausing. Each test opens a fresh Play in a using block, so disposing it checks that no
 * script threw, and StartGame walks title, menu and game scene before anything is inspected. Most
 * checks read the text the show command prints, while Play.Until runs frames with a per-frame
 * action until a condition holds. The Stages data feeds stage numbers to the per-stage theories,
 * and AssertColumns with Play.Falling checks the waves that drop.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The game scene: field, special shot, bosses, stages, win, game over and pause.</summary>
public class GameTests
{
    /// <summary>
    /// Six rows, stage 0 to 5, so each theory below runs once per stage.
    /// </summary>
    public static IEnumerable<object[]> Stages => Enumerable.Range(0, 6).Select(stage => new object[] { stage });
    static GameManager Manager => GameManager.instance;
    static EnemyGenerator Generator => EnemyGenerator.instance;

    /// <summary>A wave drawn from the eight columns takes each column once at most.</summary>
    static void AssertColumns(List<GameObject> wave)
    {
        // The eight columns start at -1.7 and step by 0.45: k = 0 gives -1.7, k = 7 gives -1.7 +
        // 3.15 = 1.45.
        var columns = Enumerable.Range(0, 8).Select(k => -1.7f + 0.45f * k).ToList();
        // Compared within 1e-4 rather than exactly, since these float sums and the game's own
        // positions need not round alike.
        Assert.All(wave, e => Assert.Contains(columns, x => System.Math.Abs(x - e.transform.position.x) < 1e-4));
        // As many distinct x values as enemies means no two enemies of one wave share a column.
        Assert.Equal(wave.Count, wave.Select(e => e.transform.position.x).Distinct().Count());
    }

    [Fact]
    public void FieldPlayMovesShootsScoresAndLosesHpAtTheDefenseLine()
    {
        using var play = new Play();
        play.StartGame();
        var player = Play.Player;
        Play.Until(() => Play.Enemies.Length > 0);
        var target = Play.Enemies[0];
        // The held pointer goes over the first enemy's column; screen y counts up from the bottom,
        // so 100 pixels is low on the 960-pixel screen.
        play.Do($"mouse {Play.PixelX(target.transform.position.x)} 100");
        Play.Until(() => target == null);
        // One kill is expected to give 10 score and one special-attack point.
        Assert.Equal((10, 1), (player.score, player.specialattack));
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        // During the field the progress slider's text ends in / 12 and its fill is green.
        Assert.Contains(" / 12\nimage Fill: RGBA(0.00, 1.00, 0.00, 1.00)\n", play.Do("show"));
        Assert.Equal(Generator.timecount - Time.deltaTime, Manager.Progressbar.value, 3); // set before the generator's Update

        float x = player.transform.position.x;
        // With the pointer moved to pixel 0, ten frames carry the player exactly one unit left,
        // 0.1 a frame, well short of the edge it heads for.
        play.Do("mouse up", "frames 20", "show", "mouse 0 100", "frames 10");
        Assert.Equal(x - 1, player.transform.position.x, 3);
        play.Do("frames 50");
        // Pixel 0 is viewport 0; with the camera at x 0, the stub's default size 5 and a 540 × 960
        // screen the edge is 0 - 0.5 × 2 × 5 × 0.5625 = -2.8125. The pointer's world y, (100 / 960
        // - 0.5) × 10 ≈ -3.96, is not followed, so y stays at -3.24.
        Assert.Equal((-2.8125f, -3.24f), (player.transform.position.x, player.transform.position.y));
        // Six bullet1 sounds over the 60 frames the button was held; \b keeps x6 from matching
        // x60.
        Assert.Matches(@"sounds: bullet1 x6\b", play.Do("show"));
        play.Do("mouse up", "touch 540 100", "frames 60", "touch");
        // Pixel 540 is viewport 1, the right edge, the mirror of -2.8125.
        Assert.Equal(2.8125f, player.transform.position.x);
        Assert.Matches(@"sounds: bullet1 x5\b", play.Do("show")); // one shot each 11 frames: the cooldown resumes after Update

        var camera = Camera.main.transform;
        // After the first HP loss at the defense line, the camera must leave x 0 within ten
        // frames.
        Play.Until(() => player.health < 10);
        Play.Until(() => camera.position.x != 0, limit: 10);
        var screen = play.Do("show");
        // HP reads 9 after one loss from 10, and the Power text mirrors the score.
        Assert.Contains($"text HP: HP : 9\ntext Power: POWER : {player.score}\ntext Stage: STAGE 1\ntext Status: FIELD\n", screen);
    }

    [Fact]
    public void SavedUpgradesRaiseHpSpeedAndAttackRate()
    {
        using var play = new Play();
        // Levels saved before the game starts: HP 3, move 5, attack speed 4.
        foreach (var (key, level) in new[] { ("HpUp", 3), ("MoveUp", 5), ("ASUP", 4) }) PlayerPrefs.SetInt(key, level);
        play.StartGame();
        play.Do("show", "mouse 0 100", "frames 10");
        // HP 16 = 10 + 3 × 2; x -2 after ten frames is twice the one unit the first test's
        // unupgraded player covers, 1 + 5 × 20%.
        Assert.Equal((16, -2f), (Play.Player.health, Play.Player.transform.position.x));
        play.Do("frames 60");
        Assert.Matches(@"sounds: bullet1 x10\b", play.Do("show")); // (10 - 4) frames' wait, resumed after Update
    }

    [Fact]
    public void SpecialShotIsReadyAtTheLoweredThresholdAndItsBurstHurtsEveryEnemyInIt()
    {
        using var play = new Play();
        // CoolUp 2 lowers the full gauge from 30 to 30 - 2 × 2 = 26, matching the SP COOLDOWN - 2
        // per level that the shop shows.
        PlayerPrefs.SetInt("CoolUp", 2);
        play.StartGame();
        var player = Play.Player;
        player.specialattack = 25;
        play.Frames(1);
        // One point short, the gauge reads 25 / 26 with a black fill; the next frame at 26 turns
        // it blue and plays bulletready.
        Assert.Contains("slider ShootSlider: 25 / 26\nimage ShootFill: RGBA(0.00, 0.00, 0.00, 1.00)\n", play.Do("show"));
        player.specialattack = 26;
        play.Frames(1);
        var screen = play.Do("show");
        Assert.Contains("slider ShootSlider: 26 / 26\nimage ShootFill: RGBA(0.00, 0.00, 1.00, 1.00)\n", screen);
        Assert.Contains("sounds: bulletready\n", screen);

        var strong = Generator.Enemy[4];
        // Three enemies grouped around x 0, under pixel 270, the middle of the 540-pixel screen;
        // the fourth, at x 2.5, lies outside the burst.
        var inside = new[] { new Vector3(0, 0, 0), new Vector3(0.7f, 0.4f, 0), new Vector3(-0.7f, 0.4f, 0) }
            .Select(p => Object.Instantiate(strong, p, Quaternion.identity)).ToList();
        var outside = Object.Instantiate(strong, new Vector3(2.5f, 0, 0), Quaternion.identity);
        foreach (var e in inside.Append(outside)) e.GetComponent<Enemy>().hp = 3; // the touch fires Bullet1 too: it leaves them to the burst
        // Two touch points at once; the gauge is expected to be emptied within that frame.
        play.Do("touch 270 100 270 100", "frames 1", "touch");
        Assert.Equal(0, player.specialattack);
        // The burst may take up to 60 frames to appear; two more frames let its damage land.
        Play.Until(() => GameObject.Find("Bullet2Explosion(Clone)") != null, limit: 60);
        play.Frames(2);
        Assert.All(inside, e => Assert.True(e == null));
        // The enemy outside keeps all 3 HP, so the burst does not reach x 2.5.
        Assert.Equal(3, outside.GetComponent<Enemy>().hp);
    }

    [Fact]
    public void Bullet3PiercesEveryEnemyInItsColumn()
    {
        using var play = new Play();
        // Shot2 chooses Bullet3, as MenuTests shows, before the game starts.
        play.Do("click Shot2 ShotSelect");
        play.StartGame();
        // Three enemies stacked in the x 0 column, where the player starts, as the upgrade test's
        // -2 after two units shows.
        var column = new[] { -1f, 0.5f, 2f }.Select(y => Object.Instantiate(Generator.Enemy[4], new Vector3(0, y, 0), Quaternion.identity)).ToList();
        // 30 is the full gauge with no CoolUp saved; one frame of Fire2 fires.
        Play.Player.specialattack = 30;
        play.Do("fire2 on", "frames 1", "fire2 off");
        // Only a shot passing through all three clears the column within 60 frames.
        Play.Until(() => column.All(e => e == null), limit: 60);
        Assert.NotNull(GameObject.Find("Bullet3(Clone)"));
    }

    [Fact]
    public void BossArrivesAfterTheFieldAndIsHurtOnlyOnceItsCardsAreOverAndNoEnemyIsLeft()
    {
        using var play = new Play();
        play.StartGame();
        // Setting timecount to FieldTime ends the field at once; killing enemies each frame lets
        // the boss phase begin.
        Generator.timecount = Scenes.FieldTime;
        Play.Until(() => Manager.bossbattle, Play.KillEnemies);
        var screen = play.Do("show");
        // At the boss warning the progress fill turns red, the panel half-transparent red, the
        // field music stops and bossintro plays.
        Assert.Contains("image Fill: RGBA(1.00, 0.00, 0.00, 1.00)\n", screen);
        Assert.Contains("image Panel: RGBA(1.00, 0.00, 0.00, 0.50)\n", screen);
        Assert.Contains("music: field1 (stopped)\nsounds: bossintro\n", screen);
        play.Frames(1);
        Assert.Contains("text Status: BOSS\ntext BossName: RUMIA\n", play.Do("show"));
        // Three seconds of frames pass before the boss music is playing.
        play.Frames(3 * 60);
        Assert.Contains("music: bossbattle (playing)\n", play.Do("show"));

        var boss = GameObject.Find("RUMIA(Clone)").GetComponent<Boss>();
        play.Do($"mouse {Play.PixelX(boss.transform.position.x)} 100");
        // HP is topped up each frame so the player outlives the cards; the shots under the boss
        // leave it at 8 once it can be hit.
        Play.Until(() => !boss.invincible, () => Play.Player.health = 10);
        Assert.Equal(8, boss.hp);
        // Enemies reappear within a frame, and while any lives, 60 frames of fire leave the boss
        // at 8.
        Play.Until(() => Generator.livingenemycount > 0, limit: 1);
        play.Frames(60);
        Assert.Equal(8, boss.hp);

        Play.KillEnemies();
        play.Frames(2);
        Assert.Equal(0, Generator.livingenemycount);
        int score = Play.Player.score;
        // With none left the boss's HP drops within 120 frames; setting it to 1 brings the kill,
        // worth 500 score.
        Play.Until(() => boss.hp < 8, limit: 120);
        boss.hp = 1;
        Play.Until(() => boss == null, limit: 120);
        Assert.Equal(score + 500, Play.Player.score);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
    }

    [Theory]
    [MemberData(nameof(Stages))]
    public void EachBossRunsItsSpellCardsInTurnWhileInvincible(int stage)
    {
        using var play = new Play();
        play.StartGame();
        var boss = Play.ReachBoss(stage);
        int hp = boss.hp;
        play.Frames(1);
        if (boss.bossname == "REMILIA") Assert.Contains("image Panel: RGBA(1.00, 0.00, 0.00, 0.20)\n", play.Do("show"));
        var cards = boss.Spellcardlist;
        var seen = new HashSet<string>();
        var falling = new Play.Falling();
        // Only these objects are held to the columns; other things a card spawns may fall
        // anywhere.
        var drawn = new[] { "Normal", "RumiaSpell2", "PachouliSpell1", "PachouliSpell2", "PachouliSpell3", "RemiliaSpell1", "RemiliaSpell2" };
        // Runs before each frame: checks the columns of new falling objects, records every live
        // name, and requires the boss to stay invincible while its cards run.
        void Watch()
        {
            AssertColumns(falling.Watch().Where(e => drawn.Contains(e.name.Replace("(Clone)", ""))).ToList());
            seen.UnionWith(Engine.Live.Select(o => o.name));
            Assert.True(boss.invincible);
        }
        for (int i = 0; i < cards.Length; i++)
        {
            // Card i must be the current spell count and its object live, with Watch running every
            // frame of the wait.
            Play.Until(() => Generator.BossSpellCount == i && GameObject.Find(cards[i].name + "(Clone)") != null, Watch);
            play.Frames(1);
            // The boss's Circle shows only on the last card, and the spellcard text only when that
            // last card is not also the first.
            Assert.Equal(i == cards.Length - 1, boss.Circle.activeSelf);
            Assert.Equal(i == cards.Length - 1 && i > 0, play.Do("show").Contains("spellcard"));
        }
        Play.Until(() => !boss.invincible, Watch);
        // Once invincibility ends, the boss still has the HP it started with.
        Assert.Equal(hp, boss.hp);
        Assert.NotEqual(0, falling.gone);
        // Some falling enemies reached the defense line, each costing exactly one HP.
        Assert.Equal(falling.gone, falling.lost);
        // xUnit's Superset takes the subset first: every card's clone name must have been seen
        // live.
        Assert.Superset(new HashSet<string>(cards.Select(c => c.name + "(Clone)")), seen);
        // For these bosses a shot spawned inside a card must also have appeared.
        if (boss.bossname == "RUMIA") Assert.Contains("BlackCloud(Clone)", seen);
        if (boss.bossname == "SAKUYA") Assert.Contains("SakuyaSpell2Shot(Clone)", seen);
        if (boss.bossname == "REMILIA") Assert.Contains("RemiliaSpell5Shot(Clone)", seen);
    }

    [Fact]
    public void ClockFreezesShotsAndPausesTheMusicWhileItLasts()
    {
        using var play = new Play();
        play.StartGame();
        Play.ReachBoss(4);
        // Stage 4's boss; HP is held at 10 until its clock object appears.
        Play.Until(() => GameObject.Find("sakuya_clock(Clone)") != null, () => Play.Player.health = 10);
        var shot = GameObject.Find("SakuyaSpell1(Clone)").transform;
        var at = shot.position;
        play.Do("mouse 270 100", "frames 60");
        // The stub's Vector3 equality allows 1e-5, so the shot counts as unmoved after 60 frames;
        // the held mouse fires no bullet1 meanwhile.
        Assert.Equal(at, shot.position);
        var screen = play.Do("show");
        Assert.Contains("music: bossbattle (paused)\n", screen);
        Assert.DoesNotContain("bullet1", screen);
        Play.Until(() => GameObject.Find("sakuya_clock(Clone)") == null, limit: 300);
        play.Frames(60);
        // Sixty frames after the clock is gone, the shot moves again and the music resumes.
        Assert.NotEqual(at, shot.position);
        Assert.Contains("music: bossbattle (playing)\n", play.Do("show"));
    }

    /// <summary>
    /// The Enemy numbers each stage's waves may use, stage 0 first.
    /// </summary>
    static readonly int[][] Pools = { new[] { 0 }, new[] { 0, 2 }, new[] { 2, 3, 4 }, new[] { 5, 6 }, new[] { 6, 7 }, new[] { 7, 8 } };

    [Theory]
    [MemberData(nameof(Stages))]
    public void EachStageStartsWithMoreHpItsMusicAndDropsWavesFromItsPoolInTheColumnsThatCostHpAtTheDefenseLine(int stage)
    {
        using var play = new Play();
        play.StartGame();
        if (stage > 0)
        {
            var boss = Play.ReachBoss(stage - 1);
            // Each frame sets timecount to SpellCardTime and restores 10 HP until the boss can be
            // hit.
            Play.Until(() => !boss.invincible, () => { Generator.timecount = Scenes.SpellCardTime; Play.Player.health = 10; });
            int health = Play.Player.health;
            boss.hp = 0;
            play.Frames(2);
            // Killing the previous boss should advance to this stage, add one HP, 10 to 11, and
            // leave the boss battle.
            Assert.Equal((stage, health + 1, false), (Manager.stage, Play.Player.health, Manager.bossbattle));
            Assert.Contains($"image Fill: RGBA(0.00, 1.00, 0.00, 1.00)\n", play.Do("show"));
        }
        // Stage n plays the music field(n + 1).
        Assert.Contains($"music: field{stage + 1} (playing)\n", play.Do("show"));
        var names = Pools[stage].Select(i => "Enemy" + i + "(Clone)").ToList();
        var falling = new Play.Falling();
        int waves = 0;
        // Each non-empty batch of new enemies counts as one wave: 1 to stage + 1 enemies, names
        // from the pool, separate columns, spawned at y 4.8.
        Play.Until(() => Manager.bossbattle, () =>
        {
            var wave = falling.Watch();
            if (wave.Count == 0) return;
            waves++;
            Assert.InRange(wave.Count, 1, stage + 1);
            Assert.All(wave, e => Assert.Contains(e.name, names));
            AssertColumns(wave);
            Assert.All(wave, e => Assert.Equal(4.8f, e.transform.position.y));
        });
        // Exactly twelve waves fall before the boss.
        Assert.Equal(12, waves);
        Assert.Equal(falling.gone, falling.lost);
    }

    [Fact]
    public void WinAfterTheSixthBossAddsThePowerWon()
    {
        using var play = new Play();
        PlayerPrefs.SetInt("Power", 1000);
        play.StartGame();
        var boss = Play.ReachBoss(5);
        play.Frames(1);
        Play.Player.score = 40;
        boss.hp = 0;
        play.Frames(3);
        // Saved Power 1000 and score 40: the win text shows 3040 won, and the save grows by
        // exactly that, 1000 + 3040 = 4040.
        AssertEndScreen(play, "WIN | POWER 3040", 4040);
    }

    /// <summary>The end panel with its text, time stopped, and the Power won added to the saved Power once.</summary>
    static void AssertEndScreen(Play play, string text, int power)
    {
        // Sixty frames pass first, so a second addition of the Power won would show in the saved
        // value.
        play.Frames(60);
        var screen = play.Do("show");
        Assert.Contains($"text WinText: {text} | GET\n", screen);
        Assert.Contains("time x0\n", screen);
        Assert.Contains("panels: GameOverPanel\n", screen);
        Assert.Equal(power, PlayerPrefs.GetInt("Power"));
    }

    [Fact]
    public void GameOverAtZeroHpAddsThePowerWonOnce()
    {
        using var play = new Play();
        PlayerPrefs.SetInt("Power", 1000);
        play.StartGame();
        Play.Player.health = 1;
        Play.Player.score = 120;
        Play.Until(() => Manager.GameOverPanel.activeSelf);
        // HP 1 dies at the first loss; 120 score becomes 120 Power, 1000 + 120 = 1120, and HP
        // stops at 0.
        AssertEndScreen(play, "GAME OVER | POWER 120", 1120);
        Assert.Equal(0, Play.Player.health);
    }

    [Fact]
    public void EscapePausesResumeGoesOnRetryAndTitleLeaveAndEscapeWhilePausedQuits()
    {
        using var play = new Play();
        play.StartGame();
        play.Do("frames 30", "key Escape", "frames 1");
        float time = Generator.timecount;
        play.Do("frames 60");
        // After Escape's frame, timecount must not move for 60 frames.
        Assert.Equal(time, Generator.timecount);
        Assert.Contains("panels: PausePanel\n", play.Do("show"));
        play.Do("click PausePanel ResumeButton", "frames 10");
        Assert.True(Generator.timecount > time);
        var screen = play.Do("show");
        Assert.Contains("time x1\n", screen);
        Assert.Contains("panels: \n", screen);

        var first = Manager;
        // Retry builds a new GameManager, so the instance differs, with time scale and HP back to
        // 1 and 10.
        play.Do("key Escape", "frames 1", "click PausePanel RetryButton", "frames 2");
        Assert.NotSame(first, Manager);
        Assert.Equal((1f, 10), (Time.timeScale, Play.Player.health));
        play.Frames(30);
        // A fresh field has no enemy in its first 30 frames.
        Assert.Empty(Play.Enemies);
        play.Do("key Escape", "frames 1", "click PausePanel TitleButton", "frames 1");
        // Scene 1 is the menu.
        Assert.StartsWith("scene 1,", play.Do("show"));

        play.StartGame();
        play.Frames(30);
        Assert.Empty(Play.Enemies);
        // The first Escape pauses; a second while paused requests quit.
        play.Do("key Escape", "frames 1", "key Escape", "frames 1");
        Assert.True(Application.quitRequested);
    }
}
