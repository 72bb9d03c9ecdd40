/*
 * Runs the game from text commands read one a line from standard input, after loading the
 * FirstLoad scene. Main reads lines until end of input or until the shared quit flag is set. Run
 * splits each line into words and passes them to Do, which turns them into what input would do:
 * button clicks, calls to script methods, held buttons and axes, pointer presses, trigger contacts
 * and frames. Other commands print scene objects and saved prefs. Start must run before any
 * command, because it tells Engine which builder fills a scene and then loads one.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: starts at a scene, runs frames and turns typed commands, one a line,
/// into what a player's touches would do. What the game logs is printed.
/// </summary>
public static class Host
{
    /// <summary>
    /// Set by the quit command or by Application.quitting; it ends Main's read loop and stops a
    /// frames command before its count runs out.
    /// </summary>
    public static bool quit;

    static Host()
    {
        // A static constructor subscribes only once per process, so Start clears the flag rather
        // than subscribing again.
        Application.quitting += () =>
        {
            quit = true;
            Console.WriteLine("the game quit");
        };
    }

    public static void Main()
    {
        // Parsing and formatting that follow the current culture, such as int.Parse here and the
        // numbers printed by show, then read and write '.' decimals on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Start("FirstLoad");
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Start(string scene)
    {
        quit = false;
        // Engine.Load calls BuildScene at once, so the builder has to be set before it.
        Engine.BuildScene = Scenes.Build;
        Engine.Load(scene);
    }

    public static void Run(string line)
    {
        // Empty entries are dropped, so repeated spaces add no words, and a blank line gives an
        // empty array that Do handles as the "" case.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            Do(w);
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            Console.WriteLine("incomplete command: " + line);
        }
    }

    static void Do(string[] w)
    {
        // Looked up once before each command runs, so it can be null when the scene has no object
        // tagged Player; touch and leave check for that.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        switch (w.Length == 0 ? "" : w[0])
        {
            case "":
                break;
            case "frames":
                // Each frame advances game time by 0.02 seconds times Time.timeScale, so "frames
                // 50" is one second at a scale of 1.
                for (int i = int.Parse(w[1]); i > 0 && !quit; i--)
                {
                    Engine.Frame();
                }
                break;
            case "click":
                Named(w[1])?.GetComponent<Button>().onClick.Invoke();
                break;
            case "call":
                // A fourth word is passed as the only int argument, as in "call Items LevelUp 40";
                // with three words, args is null and only a method without parameters can be
                // called.
                Call(w[1], w[2], w.Length > 3 ? new object[] { int.Parse(w[3]) } : null);
                break;
            case "hold":
                // The button counts as held from the next frame that runs, so GetButtonDown is
                // true during the first frame after this command.
                ETCInput.Hold(w[1]);
                break;
            case "release":
                ETCInput.Release(w[1]);
                break;
            case "axis":
                ETCInput.SetAxis(w[1], float.Parse(w[2], CultureInfo.InvariantCulture));
                break;
            case "down":
                // Only the component that TryGetComponent returns gets the event, with a
                // PointerEventData built with no arguments.
                if (Named(w[1]) is GameObject pressed && pressed.TryGetComponent(out IPointerDownHandler down))
                {
                    down.OnPointerDown(new PointerEventData());
                }
                break;
            case "up":
                if (Named(w[1]) is GameObject released && released.TryGetComponent(out IPointerUpHandler up))
                {
                    up.OnPointerUp(new PointerEventData());
                }
                break;
            case "touch":
                if (Named(w[1]) is GameObject touched && player != null)
                {
                    // Touching needs the player beside it.
                    player.transform.position = touched.transform.position;
                    // The contact stays until a leave command with the same pair, and the engine
                    // sends OnTriggerStay for it every frame.
                    Engine.Touch(player, touched);
                }
                break;
            case "leave":
                // This searches every scene object, inactive ones included, unlike Named, which
                // finds only active ones. A missing player also prints "no object".
                if (Engine.Objects.FirstOrDefault(g => g.name == w[1]) is GameObject left && player != null)
                {
                    Engine.Leave(player, left);
                }
                else
                {
                    Console.WriteLine("no object " + w[1]);
                }
                break;
            case "show":
                Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
                // With no name it lists every object; with a name it lists each object of that
                // name, active or not.
                GameObject[] shown = Engine.Objects.Where(g => w.Length < 2 || g.name == w[1]).ToArray();
                foreach (GameObject go in shown)
                {
                    Console.WriteLine(Describe(go));
                }
                if (shown.Length == 0)
                {
                    Console.WriteLine("no object " + w[1]);
                }
                break;
            case "pref":
                string text = PlayerPrefs.GetString(w[1]);
                // A key with no string value falls back to GetInt, so an int pref prints its
                // number.
                Console.WriteLine(w[1] + " = " + (text != "" ? text : PlayerPrefs.GetInt(w[1]).ToString()));
                break;
            case "quit":
                quit = true;
                break;
            default:
                Console.WriteLine("unknown command " + w[0]);
                break;
        }
    }

    static GameObject Named(string name)
    {
        // GameObject.Find returns only an active object, and null when none is found.
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            Console.WriteLine("no active object " + name);
        }
        return go;
    }

    // A public method of a script in the scene, as a button wired in a scene calls it.
    static void Call(string typeName, string methodName, object[] args)
    {
        // The type is looked up by full name in the assembly that holds Move, the game's scripts.
        Type type = typeof(Move).Assembly.GetType(typeName);
        // The method is called on the first object of that type that FindObjectOfType returns.
        UnityEngine.Object target = type == null ? null : UnityEngine.Object.FindObjectOfType(type);
        MethodInfo method = type?.GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance);
        if (target == null || method == null)
        {
            Console.WriteLine("no " + typeName + "." + methodName + " in this scene");
            return;
        }
        try
        {
            method.Invoke(target, args);
        }
        catch (Exception e) when (e is TargetInvocationException || e is TargetParameterCountException || e is ArgumentException)
        {
            Console.WriteLine(typeName + "." + methodName + ": " + (e.InnerException ?? e).Message);
        }
    }

    static string Describe(GameObject go)
    {
        string s = go.name + (go.activeInHierarchy ? "" : " (inactive)") + " scale " + go.transform.localScale;
        Vector2 size = ((RectTransform)go.transform).sizeDelta;
        // A size of zero by zero is left out.
        if (size.x != 0 || size.y != 0)
        {
            s += " size " + size;
        }
        if (go.TryGetComponent(out Text t))
        {
            s += " text \"" + t.text + "\"";
        }
        if (go.TryGetComponent(out Image image))
        {
            // At most three decimals are printed and trailing zeros are dropped: 0.66666 prints as
            // 0.667 and 1 as 1.
            s += " fill " + image.fillAmount.ToString("0.###");
        }
        if (go.TryGetComponent(out Slider slider))
        {
            s += " value " + slider.value.ToString("0.###");
        }
        return s;
    }
}
