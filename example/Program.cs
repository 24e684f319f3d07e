// The host: does what the Unity player does for this game. It loads the scene Main, runs the
// engine loop and reads typed commands, one a line, from standard input (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game without a player: Start loads the scene Main through Scenes.Build and runs one
/// frame, then Main reads standard input line by line and passes each non-blank, trimmed line to
/// Run until input ends or Engine.quitRequested is set. Run picks an action by the first word and
/// acts on live components, which it looks up by type name through reflection. Most commands are
/// followed by one frame of FRAME seconds, so their effects have been processed before the next
/// line is read. Show prints every active Text, InputField and Slider value under its hierarchy
/// path.
/// </summary>
public static class Program
{
    /// <summary>
    /// Seconds that each Engine.Frame call advances; wait counts its time down in these steps.
    /// </summary>
    const float FRAME = 0.05f;

    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0) Run(line.Trim(), Console.Out);
        }
        Engine.Quit();
    }

    /// <summary>What the player does at start: loads the scene Main and runs its first frame.</summary>
    public static void Start()
    {
        // Must be set before LoadScene, because loading builds the scene through this delegate.
        Engine.sceneBuilder = Scenes.Build;
        Engine.LoadScene("Main");
        Engine.Frame(FRAME);
    }

    public static void Run(string line, TextWriter output)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            // All words after the method name are joined back into one argument, so "call X Y a b"
            // passes "a b"; with no extra words the argument is null.
            case "call": Call(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null); break;
            case "set": Set(words[1], words[2], string.Join(" ", words.Skip(3))); break;
            case "drag": Drag(words.Skip(1).ToArray()); break;
            case "key": Input.PressKey(Enum.Parse<KeyCode>(words[1])); break;
            case "wait":
                // The small tolerance absorbs float drift: "wait 0.1" runs two frames, while "wait
                // 0.12" runs three (0.12, 0.07, 0.02). It returns without the extra frame below.
                for (float t = float.Parse(words[1], CultureInfo.InvariantCulture); t > 0.0001f && !Engine.quitRequested; t -= FRAME) Engine.Frame(FRAME);
                return;
            case "show": Show(output); break;
            // Unknown commands return early, so they do not advance time.
            default: Console.Error.WriteLine("unknown command: " + line); return;
        }
        Engine.Frame(FRAME);
    }

    /// <summary>TYPE, or TYPE:N for the N-th active one.</summary>
    static Component Find(string type)
    {
        // "Text:2" selects the second active Text in root order; a bare type means the first, and
        // a non-numeric index makes int.Parse throw.
        string[] parts = type.Split(':');
        int n = parts.Length > 1 ? int.Parse(parts[1]) : 1;
        return Active<Component>().Where(c => c.GetType().Name == parts[0]).ElementAtOrDefault(n - 1)
            ?? throw new ArgumentException("no active " + type);
    }

    /// <summary>
    /// Copies the roots into a list before walking each hierarchy with GetComponentsInChildren,
    /// which in Unity's API leaves out inactive objects by default.
    /// </summary>
    static IEnumerable<T> Active<T>() => Engine.Roots.ToList().SelectMany(go => go.GetComponentsInChildren<T>());

    static void Call(string type, string method, string arg)
    {
        Component c = Find(type);
        // Takes the first public method with that name that has one parameter when an argument is
        // given and none otherwise; with no argument it also accepts a method whose parameters are
        // all optional.
        MethodInfo m = c.GetType().GetMethods().First(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1)
            || x.Name == method && arg == null && x.GetParameters().All(p => p.IsOptional));
        // Starting from the default values fills in every optional parameter that is not passed.
        object[] args = m.GetParameters().Select(p => p.DefaultValue).ToArray();
        // Numeric text is passed as an int and anything else as a string, so "3" passes 3 and "3a"
        // passes "3a".
        if (arg != null) args[0] = int.TryParse(arg, out int i) ? i : arg;
        // A params parameter expects an array, so the single value is wrapped in one.
        if (arg != null && m.GetParameters()[0].IsDefined(typeof(ParamArrayAttribute))) args[0] = new[] { args[0] };
        m.Invoke(c, args);
    }

    static void Set(string type, string field, string value)
    {
        object target = Find(type).GetType().GetField(field).GetValue(Find(type));
        // Sliders take an invariant-culture float; any other field is cast to InputField, which
        // throws for other types.
        if (target is Slider slider) slider.value = float.Parse(value, CultureInfo.InvariantCulture);
        else ((InputField)target).text = value;
    }

    /// <summary>Presses on the first balloon, moves onto each next one a frame apart, releases.</summary>
    static void Drag(string[] labels)
    {
        // Every label is resolved before any input changes, so an unknown label throws without
        // pressing anything.
        var balloons = labels.Select(label => Active<QiQiu>().FirstOrDefault(q => q.data != null && q.data.Zimu == label)
            ?? throw new ArgumentException("no balloon " + label)).ToList();
        Input.mousePosition = balloons[0].transform.position;
        // The first frame moves the pointer onto the first balloon, so the press in the next frame
        // lands on it.
        Engine.Frame(FRAME);
        Input.mouseHeld = true;
        Engine.Frame(FRAME);
        foreach (var q in balloons.Skip(1))
        {
            Input.mousePosition = q.transform.position;
            Engine.Frame(FRAME);
        }
        // No frame follows here; the frame that Run adds afterwards processes the release.
        Input.mouseHeld = false;
    }

    static void Show(TextWriter output)
    {
        foreach (var c in Active<Component>())
        {
            string value = c is Text t ? t.text : c is InputField f ? f.text : c is Slider s ? s.value.ToString(CultureInfo.InvariantCulture) : null;
            if (value == null) continue;
            string path = c.name;
            // Builds the path from the root down, for example Canvas/MainUI/name: value.
            for (Transform p = c.transform.parent; p != null; p = p.parent) path = p.name + "/" + path;
            output.WriteLine(path + ": " + value);
        }
    }
}
