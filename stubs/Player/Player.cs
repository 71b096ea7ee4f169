// Stands in for the Unity player: starts at scene 0, runs the frames through the engine's
// stand-in, takes the keyboard and mouse from typed commands and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Player
{
    private readonly TextWriter output;
    private readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
    private readonly HashSet<int> buttons = new HashSet<int>();
    private Vector2 mouse;

    public Player(TextWriter output)
    {
        this.output = output;
        PlayerLoop.console = output;
        PlayerLoop.quit = false;
        PlayerLoop.build = n =>
        {
            output.WriteLine("scene " + n);
            Scenes.Build(n);
        };
        // Nothing is held before the first frame.
        Input.SetFrame(keys, buttons, mouse, 0f);
        Input.SetFrame(keys, buttons, mouse, 0f);
        PlayerLoop.LoadScene(0);
    }

    public static void Main()
    {
        var player = new Player(Console.Out);
        string line;
        // Frames run only as commands are read, from none to three for each command, unlike
        // Unity's player, which runs them continuously; Update and coroutines advance only with
        // commands, and the end of input ends the run as Application.Quit does.
        while (!PlayerLoop.quit && (line = Console.ReadLine()) != null)
        {
            player.Do(line);
        }
    }

    /// <summary>
    /// One command: click, type, pick, key, hold, release, drag, rightclick, scroll or show.
    /// </summary>
    public void Do(string line)
    {
        string[] word = line.Trim().Split(' ');
        try
        {
            switch (word[0])
            {
                case "click":
                    // The click invokes onClick directly, wherever the mouse is; in Unity a button
                    // is clicked through pointer events over it.
                    Use<Button>(word[1], button => button.onClick.Invoke());
                    break;
                case "type":
                    // The typed words replace the field's text all at once in one frame, not key
                    // by key as typing in Unity does.
                    Use<InputField>(word[1], field => field.text = string.Join(" ", word.Skip(2)));
                    break;
                case "pick":
                    int option = int.Parse(word[2]);
                    Use<Dropdown>(word[1], dropdown => dropdown.value = option);
                    break;
                case "key":
                    KeyCode key = Key(word[1]);
                    keys.Add(key);
                    Frame(null, 0f);
                    keys.Remove(key);
                    Frame(null, 0f);
                    break;
                case "hold":
                    keys.Add(Key(word[1]));
                    Frame(null, 0f);
                    break;
                case "release":
                    keys.Remove(Key(word[1]));
                    Frame(null, 0f);
                    break;
                case "drag":
                    mouse = Point(word, 1);
                    buttons.Add(0);
                    Frame(null, 0f);
                    mouse = Point(word, 3);
                    Frame(null, 0f);
                    buttons.Remove(0);
                    Frame(null, 0f);
                    break;
                case "rightclick":
                    mouse = Point(word, 1);
                    buttons.Add(1);
                    Frame(null, 0f);
                    buttons.Remove(1);
                    Frame(null, 0f);
                    break;
                case "scroll":
                    Frame(null, Number(word[1]));
                    break;
                case "show":
                    Frame(null, 0f);
                    foreach (GameObject root in PlayerLoop.GetRootGameObjects())
                    {
                        Show(root.transform, "");
                    }
                    break;
                default:
                    output.WriteLine("unknown command: " + line);
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            output.WriteLine("cannot read: " + line);
        }
    }

    private void Frame(Action input, float scroll)
    {
        Input.SetFrame(keys, buttons, mouse, scroll);
        PlayerLoop.Frame(input);
    }

    /// <summary>Acts on a component of the shown object NAME in a frame of its own.</summary>
    private void Use<T>(string name, Action<T> act) where T : Component
    {
        GameObject shown = GameObject.Find(name);
        T component = shown ? shown.GetComponent<T>() : null;
        if (component == null)
        {
            output.WriteLine("no shown " + typeof(T).Name + " named " + name);
            return;
        }
        Frame(() => act(component), 0f);
    }

    /// <summary>A line for each shown object, indented under its parent.</summary>
    private void Show(Transform shown, string indent)
    {
        if (!shown.gameObject.activeSelf)
        {
            return;
        }
        var rect = (RectTransform)shown;
        string line = indent + shown.name + " at " + Number(rect.position.x) + "," + Number(rect.position.y) + " size " + Number(rect.sizeDelta.x) + "x" + Number(rect.sizeDelta.y);
        Text text = shown.GetComponent<Text>();
        Image image = shown.GetComponent<Image>();
        RawImage raw = shown.GetComponent<RawImage>();
        Dropdown dropdown = shown.GetComponent<Dropdown>();
        if (text != null)
        {
            line += " text \"" + text.text.Replace("\n", "\\n") + "\"";
        }
        if (image != null && image.sprite)
        {
            line += " sprite " + image.sprite.name;
        }
        if (raw != null && raw.texture && raw.texture.name != "")
        {
            line += " texture " + raw.texture.name;
        }
        if (dropdown != null)
        {
            line += " value " + dropdown.value;
        }
        output.WriteLine(line);
        for (int i = 0; i < shown.childCount; i++)
        {
            Show(shown.GetChild(i), indent + "  ");
        }
    }

    private static KeyCode Key(string name)
    {
        return (KeyCode)Enum.Parse(typeof(KeyCode), name);
    }

    private static Vector2 Point(string[] word, int at)
    {
        return new Vector2(Number(word[at]), Number(word[at + 1]));
    }

    private static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    private static string Number(float value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }
}
