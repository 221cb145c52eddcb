// The start: does the engine's part for the scripts in src/. It builds the scenes in code (Scenes.cs),
// runs the frame loop and takes typed commands, one a line, that press what a player would:
//   wait SECONDS | show | prefs | OBJECT METHOD [ARG ...]
// Usage: dotnet run --project host [-- PREFSFILE]
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Set only through Application.quitting, which fires when a script calls Application.Quit;
    /// Main checks it before reading each line, so no command is read after a quit.
    /// </summary>
    static bool quit;

    public static void Main(string[] args)
    {
        // Saved settings load before any scene is built, so the scripts' Awake and Start already
        // see them; Save at the end writes back to the same file.
        if (args.Length > 0) PlayerPrefs.Open(args[0]);
        Start();
        string line;
        while (!quit && (line = Console.ReadLine()) != null) Execute(line);
        // Reached at the end of input or after a quit; with no prefs file given, Save writes
        // nothing.
        PlayerPrefs.Save();
    }

    public static void Start()
    {
        quit = false;
        // Removing the handler first keeps it subscribed once when Start is called more than once,
        // as a test may do.
        Application.quitting -= Quit;
        Application.quitting += Quit;
        Scenes.Register();
        SceneManager.LoadScene("Preloader");
        // LoadScene only records the scene name; Flush builds it now, so the Preloader's Awake and
        // OnEnable have run before the first command is read.
        Engine.Flush();
    }

    static void Quit() => quit = true;

    public static void Execute(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        switch (words[0])
        {
            case "wait":
                // Seconds become whole frames, rounded, with the decimal point read the same on
                // any machine; for example "wait 0.5" at a step of 1/60 s runs 0.5 × 60 = 30
                // frames, and a time under half a step runs none.
                for (int i = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / Engine.step); i > 0; i--) Engine.RunFrame();
                break;
            case "show":
                Console.WriteLine($"screen sleep timeout {Screen.sleepTimeout}, quality level {QualitySettings.GetQualityLevel()}");
                // Only root objects start a walk; Show reaches their children itself, so each
                // shown object is printed once, under its parent.
                foreach (var root in Engine.Objects.Where(o => o.transform.parent == null).ToList()) Show(root.transform, "");
                break;
            case "prefs":
                foreach (var pref in PlayerPrefs.All) Console.WriteLine($"{pref.Key}={pref.Value}");
                break;
            default:
                // Any other first word is taken as an object name, followed by the method name and
                // its arguments.
                Call(words[0], words[1..]);
                break;
        }
    }

    // On the object itself, or on the first of its components that has the method (private ones too).
    static void Call(string objectName, string[] words)
    {
        var target = Find(objectName);
        if (target == null || words.Length == 0)
        {
            Console.WriteLine(target == null ? $"no object {objectName}" : "no method given");
            return;
        }
        var args = words[1..];
        // The GameObject is tried first, then its components in the order they were added; the
        // first receiver with a method of that name and that many parameters is the only one
        // called.
        foreach (object receiver in target.GetComponents<Component>().Prepend<object>(target))
        {
            var method = receiver.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == words[0] && m.GetParameters().Length == args.Length);
            if (method == null) continue;
            try
            {
                method.Invoke(receiver, method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray());
            }
            catch (Exception e)
            {
                // Reflection wraps what the method throws in a TargetInvocationException;
                // unwrapping it prints the script's own exception type and message.
                var thrown = e is TargetInvocationException { InnerException: not null } ? e.InnerException : e;
                Console.WriteLine($"{thrown.GetType().Name}: {thrown.Message}");
            }
            // One frame runs after the call, even when it threw, so a queued Destroy, a LoadScene
            // or a message deferred to the next frame (such as an ad callback) takes effect before
            // the next command.
            Engine.RunFrame();
            return;
        }
        // Reached when neither the object nor any of its components has a method with that name
        // and argument count.
        Console.WriteLine($"{objectName} has no method {words[0]} taking {args.Length} arguments");
    }

    /// <summary>
    /// Searches every object, active or not, so a command can reach a hidden panel; with duplicate
    /// names, the first object created wins.
    /// </summary>
    static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

    /// <summary>
    /// A GameObject argument is looked up by name and is null when none matches; an enum is parsed
    /// by member name; anything else goes through ChangeType with the invariant culture, for
    /// example "1.5" to a float of 1.5 or "True" to a bool.
    /// </summary>
    static object Convert(string arg, Type type) =>
        type == typeof(GameObject) ? Find(arg)
        : type.IsEnum ? Enum.Parse(type, arg)
        : System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);

    static void Show(Transform transform, string indent)
    {
        // An inactive object hides its whole subtree, including children that are active
        // themselves.
        if (!transform.gameObject.activeSelf) return;
        var shown = transform.gameObject.GetComponents<Component>().Select(Describe).Where(s => s != null).ToList();
        Console.WriteLine(indent + transform.name + (shown.Count > 0 ? ": " + string.Join(", ", shown) : ""));
        foreach (Transform child in transform) Show(child, indent + "  ");
    }

    /// <summary>
    /// The first matching case wins, so a component caught by an earlier case is shown by its value
    /// whether or not it is enabled; a null result drops the component from the line.
    /// </summary>
    static string Describe(Component component) => component switch
    {
        Text text => $"\"{text.text}\"",
        InputField field => $"\"{field.text}\"",
        Toggle toggle => toggle.isOn ? "on" : "off",
        Image image => $"fill {image.fillAmount}",
        Renderer renderer => $"offset {renderer.material.GetTextureOffset("_MainTex")}",
        AudioSource audio => audio.mute ? "muted" : "not muted",
        MonoBehaviour { enabled: false } script => script.GetType().Name + " disabled",
        _ => null
    };
}
