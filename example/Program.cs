/*
 * Runs the game without a window. It registers the scene builders, loads build index 0, then reads
 * standard input one command per line and writes whatever each command returns. Run turns a line
 * into input events, frames or direct method calls. Show prints a text picture of the live
 * objects, sounds and saved prefs. The loop ends at end of input, on the line quit, or once a
 * script requests quit, even partway through a frames command.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>Loads the title and plays typed commands, one a line; `show` prints what a player would see.</summary>
public static class Host
{
    public static void Main()
    {
        Scenes.Register();
        Engine.Load(0);
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Console.Write(Run(line));
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                // A missing word (IndexOutOfRangeException), an unparsable number
                // (FormatException) or an unknown key name (ArgumentException) lands here, so one
                // bad line does not end the session. For example, touch 1 2 3 makes two pairs and
                // then reads words[4], which is past the end.
                Console.WriteLine("cannot read: " + line);
            }
        }
        if (Application.quitRequested) Console.WriteLine("Application.Quit");
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    public static string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null: return "";
            case "frames":
                // Stops early once a script requests quit, so no further frames run after that.
                for (int i = int.Parse(words[1]); i > 0 && !Application.quitRequested; i--) Engine.Frame();
                return "";
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                return "";
            case "mouse":
                // mouse up keeps the current position and releases the button; mouse x y moves the
                // pointer there and holds the button down.
                Input.SetMouse(words[1] == "up" ? Input.mousePosition : new Vector3(Number(words[1]), Number(words[2]), 0), words[1] != "up");
                return "";
            case "fire2":
                Input.SetFire2(words[1] == "on");
                return "";
            case "touch":
                // The words after touch are read in pairs: touch 1 2 3 4 gives two touches, (1,2)
                // and (3,4), and touch alone gives none.
                Input.SetTouches(Enumerable.Range(0, words.Length / 2).Select(i => new Vector2(Number(words[2 * i + 1]), Number(words[2 * i + 2]))).ToArray());
                return "";
            case "click":
                // Only an active object is found, and only a public method with that name counts;
                // the method is then called with no arguments.
                var target = GameObject.Find(words[1])?.GetComponents<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(words[2]) != null);
                if (target == null) return "no active " + words[1] + " with " + words[2] + "\n";
                target.GetType().GetMethod(words[2]).Invoke(target, null);
                return "";
            case "show": return Show();
            default: return "unknown command: " + line + "\n";
        }
    }

    public static string Show()
    {
        var live = Engine.Live.ToList();
        var screen = new StringBuilder($"scene {SceneManager.GetActiveScene().buildIndex}, screen {Screen.width}x{Screen.height}, time x{Time.timeScale}\n");
        foreach (var o in live)
        {
            if (o.GetComponent<Text>() is Text t) screen.AppendLine($"text {o.name}: {t.text?.Replace("\n", " | ")}");
            if (o.GetComponent<Image>() is Image i) screen.AppendLine($"image {o.name}: {i.color}");
            if (o.GetComponent<Slider>() is Slider s) screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "slider {0}: {1:0.##} / {2:0.##}", o.name, s.value, s.maxValue));
        }
        screen.AppendLine("panels: " + string.Join(", ", live.Where(o => o.name.EndsWith("Panel")).Select(o => o.name)));
        if (GameObject.Find("SelectedShot") is GameObject shot) screen.AppendLine("selected shot: " + shot.GetComponent<SpriteRenderer>().sprite);
        foreach (var music in live.Select(o => o.GetComponent<AudioSource>()).Where(a => a?.clip != null))
            screen.AppendLine($"music: {music.clip} ({music.state})");
        screen.AppendLine("sounds: " + string.Join(", ", AudioSource.played.GroupBy(n => n).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key)));
        // Clearing the list here means each show reports only the sounds played since the previous
        // show.
        AudioSource.played.Clear();
        var world = live.Where(o => o.GetComponent<SpriteRenderer>() != null || o.GetComponent<Collider2D>() != null);
        // Objects with a sprite or a collider are grouped by name; positions are listed only for
        // members whose tag is neither Untagged nor Bullet.
        screen.AppendLine("objects: " + string.Join("; ", world.GroupBy(o => o.name).Select(g => g.Key + (g.Count() > 1 ? " x" + g.Count() : "")
            + string.Concat(g.Where(o => o.tag != "Untagged" && o.tag != "Bullet").Select(o => " " + o.transform.position)))));
        screen.AppendLine("prefs: " + string.Join(", ", PlayerPrefs.All.OrderBy(p => p.Key).Select(p => p.Key + "=" + p.Value)));
        return screen.ToString();
    }
}
