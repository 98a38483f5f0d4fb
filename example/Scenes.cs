/*
 * Builds the game's content in code. The prefabs are made first, and the engine then sets them
 * aside as assets. After that comes one builder per scene, registered in build order so that Title
 * is 0, Menu 1, Game 2 and Shop 3. Prefabs are made once and outlive every scene load, so a change
 * a script makes to a prefab's fields in one scene is still there when a later scene instantiates
 * it. Each scene builder only creates objects and wires their public fields; the engine wakes them
 * after the builder returns.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: the four scenes in build order and their prefabs, made in code. Art and sounds
/// are blank placeholders named after what they stand for.
/// </summary>
public static class Scenes
{
    public const float FieldTime = 12, SpellCardTime = 6;
    static GameObject player, bullet2, bullet3, explosion;
    static GameObject[] enemies, bosses;

    public static void Register()
    {
        // Must run before KeepAsAssets, which marks exactly the objects made so far as assets;
        // anything built after that call belongs to a scene.
        MakePrefabs();
        Engine.KeepAsAssets();
        Engine.AddScene(Title);
        Engine.AddScene(Menu);
        Engine.AddScene(Game);
        Engine.AddScene(Shop);
    }

    static T Add<T>(GameObject go, Action<T> set) where T : Component, new()
    {
        var c = go.AddComponent<T>();
        set(c);
        return c;
    }

    /// <summary>
    /// The sprite is named after its object. A collider, a square of side box, is added only when
    /// box is above zero, so Sprite("Circle") has none.
    /// </summary>
    static GameObject Sprite(string name, string tag = "Untagged", float box = 0, float y = 0)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(0, y, 0);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        if (box > 0) go.AddComponent<Collider2D>().size = new Vector2(box, box);
        return go;
    }

    static GameObject Child(GameObject parent, GameObject child)
    {
        child.transform.parent = parent.transform;
        // An inactive child is skipped when its copy is woken, so it gets Awake only when a script
        // activates it.
        child.SetActive(false);
        return child;
    }

    static GameObject Shot(string name, int hp, float speed, int score)
    {
        var go = Sprite(name, "Enemy", 0.4f);
        // The explosion prefab must already exist at this point, which is why MakePrefabs makes it
        // first; a shot made earlier would hold null.
        Add<Enemy>(go, e => { e.hp = hp; e.speed = speed; e.score = score; e.explosion = explosion; });
        return go;
    }

    /// <summary>
    /// A spell card: a shot that its Spellcard type moves; some carry a child shot that they copy. A card that
    /// the generator still holds after spawning it (growing, or moved with the boss) takes more hits.
    /// </summary>
    static GameObject Card(string type, float speed, int hp = 1, bool withChild = false)
    {
        var go = Shot(type, hp, speed, 5);
        Add<Spellcard>(go, s => { s.type = type; s.GenMin = 2; s.GenMax = 5; });
        if (withChild) Child(go, Shot(type + "Shot", 1, 1.5f, 5));
        return go;
    }

    static GameObject Boss(string name, int hp, GameObject special, params GameObject[] cards)
    {
        var go = Sprite(name, "Boss", 0.8f);
        var circle = Child(go, Sprite("Circle"));
        // special may be null, as it is for CIRNO; the circle is an inactive child and is copied
        // along with the boss.
        Add<Boss>(go, b => { b.hp = hp; b.bossname = name; b.explosion = explosion; b.Spellcardlist = cards; b.BossSpeicial = special; b.Circle = circle; });
        return go;
    }

    static void MakePrefabs()
    {
        explosion = Sprite("Explosion");
        explosion.AddComponent<Explosion>();
        var bullet1 = Sprite("Bullet1", "Bullet", 0.3f);
        Add<Bullet1>(bullet1, b => { b.speed = 12; b.damage = 1; });
        var burst = Sprite("Bullet2Explosion", box: 2);
        // The burst has a collider of side 2 but no tag, and the damage is set on the burst itself
        // rather than on Bullet2.
        burst.AddComponent<Bullet2Explosion>().damage = 3;
        bullet2 = Sprite("Bullet2", "Bullet", 0.4f);
        Add<Bullet2>(bullet2, b => { b.speed = 8; b.explosion = burst; });
        bullet3 = Sprite("Bullet3", "Bullet", 0.4f);
        Add<Bullet3>(bullet3, b => { b.speed = 8; b.damage = 3; });
        player = Sprite("Player", "Player");
        // Only Bullet1 and Bullet2 are wired to the player here; bullet3 is handed only to the
        // Title scene's SelectShot objects.
        Add<Player>(player, p => { p.speed = 6; p.bulletlist = new[] { bullet1, bullet2 }; });

        // One hit each, so that the waves of the later stages can be shot down; speed and score tell them apart.
        enemies = new GameObject[9];
        for (int i = 0; i < 9; i++)
            enemies[i] = Shot("Enemy" + i, 1, 1 + i / 10f, 10 * (i + 1));

        var cloud = Sprite("BlackCloud", "Special");
        cloud.AddComponent<BlackCloud>();
        var clock = Sprite("sakuya_clock");
        clock.AddComponent<Clock>();
        // Six bosses whose hp rises from 8 to 20; cards default to 1 hp, and the ones given 3, 8
        // or 40 take more hits.
        bosses = new[]
        {
            Boss("RUMIA", 8, cloud, Card("Normal", 1), Card("RumiaSpell2", 1)),
            Boss("CIRNO", 10, null, Card("Normal", 1.2f), Card("CirnoSpell1", 0)),
            Boss("MEIRIN", 12, null, Card("MeirinSpell1", 1), Card("MeirinSpell2", 1), Card("MeirinSpell3", 0, 8)),
            Boss("PACHOULI", 14, null, Card("PachouliSpell1", 0.25f), Card("PachouliSpell2", 0), Card("PachouliSpell3", 1.5f), Card("PachouliSpell4", 1)),
            Boss("SAKUYA", 16, clock, Card("SakuyaSpell1", 1), Card("SakuyaSpell2", 1, 1, true), Card("SakuyaSpell3", 0.5f)),
            Boss("REMILIA", 20, null, Card("RemiliaSpell1", 0.25f), Card("RemiliaSpell2", 1.5f), Card("RemiliaSpell3", 0, 8),
                Card("RemiliaSpell4", 0, 3, true), Card("RemiliaSpell5", 0, 40, true)),
        };
    }

    static void Title()
    {
        new GameObject("StartButton").AddComponent<StartButton>();
        Sprite("SelectedShot");
        // MainMenu and both SelectShot objects receive the player prefab itself rather than a
        // copy, and each SelectShot gets the same two shots.
        new GameObject("MainMenu").AddComponent<MainMenu>().player = player;
        foreach (var name in new[] { "Shot1", "Shot2" })
            Add<SelectShot>(new GameObject(name), s => { s.player = player; s.shot1 = bullet2; s.shot2 = bullet3; });
    }

    static void Menu() => new GameObject("StartButton").AddComponent<StartButton>();

    static void Shop()
    {
        new GameObject("StartButton").AddComponent<StartButton>();
        // These are bare labels with no text set; only PowerText and Stat are wired to their Text.
        foreach (var name in new[] { "Text_HPUP", "Text_HPUPDESC", "Text_MOVEUP", "Text_MOVEUPDESC", "Text_CoolUP", "Text_CoolUPDESC" })
            new GameObject(name).AddComponent<Text>();
        new GameObject("HPUpgrade").AddComponent<HPUpgrade>();
        new GameObject("MoveSpeedUpgrade").AddComponent<MoveSpeedUpgrade>();
        new GameObject("CoolUpgrade").AddComponent<CoolUpgrade>();
        var power = new GameObject("PowerText");
        power.AddComponent<PowerText>().text = power.AddComponent<Text>();
        var stat = new GameObject("Stat");
        stat.AddComponent<Stat>().stat = stat.AddComponent<Text>();
        new GameObject("Debug").AddComponent<Debug>();
    }

    static AudioSource Audio(string name) => new GameObject(name).AddComponent<AudioSource>();
    /// <summary>
    /// Clips last 60 s unless given a length: the sound effects are 1 s long and the boss intro 3
    /// s.
    /// </summary>
    static AudioClip Clip(string name, float length = 60) => new AudioClip(name, length);
    static Text Label(string name) => new GameObject(name).AddComponent<Text>();

    static Slider Bar(string name, string fill)
    {
        var bar = new GameObject(name).AddComponent<Slider>();
        var image = new GameObject(fill).AddComponent<Image>();
        image.transform.parent = bar.transform;
        // The fill image is both a child of the bar and its fillRect, which Game uses to hand
        // GameManager the Image.
        bar.fillRect = image.transform;
        return bar;
    }

    static GameObject Panel(string name)
    {
        var panel = new GameObject(name);
        panel.AddComponent<Image>();
        panel.AddComponent<GameOver>();
        // Because it is made inactive during loading, a panel is not woken with the scene; its
        // Image and GameOver get Awake when a script first shows it.
        panel.SetActive(false);
        return panel;
    }

    static void Game()
    {
        Add<BGMManager>(Audio("BGMManager").gameObject, b =>
        {
            b.Field1BGM = Clip("field1"); b.Field2BGM = Clip("field2"); b.Field3BGM = Clip("field3");
            b.Field4BGM = Clip("field4"); b.Field5BGM = Clip("field5"); b.Field6BGM = Clip("field6");
            b.Intro = Clip("bossintro", 3); b.Bossbattle = Clip("bossbattle");
        });
        Add<SoundManager>(Audio("SoundManager").gameObject, s =>
        {
            s.Explosion = Clip("explosion", 1); s.Bullet1 = Clip("bullet1", 1); s.Bullet2 = Clip("bullet2", 1);
            s.Bullet2Explosion = Clip("bullet2explosion", 1); s.Bullet3 = Clip("bullet3", 1);
            s.BulletReady = Clip("bulletready", 1); s.Spellcard = Clip("spellcard", 1); s.ticktock = Clip("ticktock", 1);
        });
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        // Tagged MainCamera and placed at z -10, in front of the sprites at z 0.
        camera.AddComponent<Camera>();
        camera.AddComponent<MainCamera>();

        var progress = Bar("Progressbar", "Fill");
        var flash = new GameObject("Panel").AddComponent<Image>();
        var pause = Panel("PausePanel");
        var over = Panel("GameOverPanel");
        var win = Label("WinText");
        // WinText sits under GameOverPanel, so Find and show cannot see it until that panel is
        // active.
        win.transform.parent = over.transform;
        Add<GameManager>(new GameObject("GameManager"), g =>
        {
            g.playercharacter = player; g.Progressbar = progress; g.Fill = progress.fillRect.GetComponent<Image>();
            g.panel = flash.gameObject; g.flashpanel = flash; g.PausePanel = pause; g.GameOverPanel = over; g.wintext = win;
            g.healthdisplay = Label("HP"); g.scoredisplay = Label("Power"); g.stagedisplay = Label("Stage");
            g.statusdisplay = Label("Status"); g.bossdisplay = Label("BossName");
        });
        Add<EnemyGenerator>(new GameObject("EnemyGenerator"), e =>
        {
            e.Enemy = enemies; e.Bosslist = bosses; e.fieldtimecount = FieldTime; e.bossbattletimecount = SpellCardTime;
        });
        Bar("ShootSlider", "ShootFill").gameObject.AddComponent<ShootSlider>();
        // The line catches a shot when one of its steps lands within 0.6 (half the line) + 0.2 (half the shot)
        // of y -4.2: a band 1.6 high that ends at y -5, the bottom of the view. The longest step there is an
        // accelerating card shot's (PachouliSpell1, RemiliaSpell1) eleventh, 0.125 × 11 = 1.375 from y -3.075;
        // a field enemy's is 0.9.
        var line = new GameObject("DefenseLine");
        line.transform.position = new Vector3(0, -4.2f, 0);
        // The line has no script of its own, so only the shot it touches gets OnTriggerEnter2D
        // with this collider. The box is 8 wide and spans x -4 to 4.
        line.AddComponent<Collider2D>().size = new Vector2(8, 1.2f);
    }
}
