/*
 * Drives the game from standard input. Main loads a scene (MainMenu unless the first argument
 * names another) and feeds each line to Run, which acts on an object found by name and then
 * advances the engine a frame. Find walks every root object's tree, so it also reaches inactive
 * objects such as the end screen. Show prints the visible part of the hierarchy with the state of
 * its UI components, one object per line. The loop ends on a quit command, at the end of input or
 * when Application.quitting fires.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: loads a scene, then turns typed commands into clicks, triggers and frames.
/// </summary>
public static partial class Host
{
    public static void Main(string[] args)
    {
        bool quit = false;
        // Application.Quit raises quitting when game code calls it, so the loop stops after the
        // current command.
        Application.quitting += () => quit = true;
        Load(args.Length > 0 ? args[0] : "MainMenu");
        string line;
        // ReadLine gives null at the end of input, which ends the loop just as quit does.
        while (!quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                // The || keeps quit true when the command itself led to Application.Quit.
                quit = !Run(line) || quit;
            }
            catch (Exception e)
            {
                // A failing command, such as "wait" with no number or "end" with too few values,
                // is reported here and the next line is read; no frame runs for it.
                Console.WriteLine("[Error] " + e.Message);
            }
        }
    }

    public static void Load(string sceneName)
    {
        SceneManager.Register("MainMenu", MainMenu);
        SceneManager.Register("GamePlay", GamePlay);
        SceneManager.LoadScene(sceneName);
        // LoadScene has sent Awake and OnEnable; this frame runs Start and a first Update before
        // any command is read.
        Engine.Frame();
    }

    // Any object of the scene by name, active or not.
    public static GameObject Find(string name)
    {
        // Roots come in creation order, and the first root whose tree holds the name wins. Within
        // a tree the object is checked before its children, depth first. The result is null when
        // no object has the name.
        return SceneManager.GetActiveScene().GetRootGameObjects().Select(root => Find(root.transform, name)).FirstOrDefault(found => found != null);
    }

    private static GameObject Find(Transform transform, string name)
    {
        GameObject found = transform.gameObject.name == name ? transform.gameObject : null;
        foreach (Transform child in transform)
        {
            // The ?? stops the descent once a match is found, so the first match in child order is
            // kept.
            found = found ?? Find(child, name);
        }
        return found;
    }

    // Runs one command and at least one frame after it; false for quit.
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Every command resolves its second word as a name, even a number as in "wait 0.5"; only
        // click, enter and exit read the result, and end replaces it.
        GameObject target = words.Length > 1 ? Find(words[1]) : null;
        switch (words.FirstOrDefault())
        {
            case "quit":
                // This returns before the frame at the end of the method, so quit advances no
                // frame.
                return false;
            case "wait":
                // Engine.Run runs whole frames, at least one. "wait 0.05" runs three: 0.03 and
                // then 0.01 remain above the threshold, and -0.01 does not. Because the method
                // returns here, no extra frame follows.
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return true;
            case "show":
                Console.WriteLine($"Scene {SceneManager.GetActiveScene().name}, time scale {Time.timeScale}");
                foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
                {
                    Show(root.transform, "");
                }
                break;
            case "end":
                // The inactive EndScreen is found by name and activated, which sends Awake and
                // OnEnable. "end won 100 5 2" then passes the LevelComplete sprite, true, and 100,
                // 5 and 2 as the three numbers.
                target = Find("EndScreen");
                target.SetActive(true);
                bool won = words[1] == "won";
                target.GetComponent<UIGameEndScreen>().SetScreenAttributes(MakeSprite(won ? "LevelComplete" : "LevelFailed"), won, int.Parse(words[2]), int.Parse(words[3]), int.Parse(words[4]));
                break;
            // C# tries these labels in order, so the guarded cases catch a missing target before
            // the handlers below.
            case "click" when target == null:
            case "enter" when target == null:
            case "exit" when target == null:
                Console.WriteLine("No object named " + words.ElementAtOrDefault(1));
                break;
            case "click":
                // Click gives false when the object is inactive or not interactable, or when a
                // CanvasGroup above it blocks input, as on a hidden screen.
                if (target.GetComponent<Button>() == null || !target.GetComponent<Button>().Click())
                {
                    Console.WriteLine("The click does not reach " + target.name);
                }
                break;
            case "enter":
            case "exit":
                // This acts as the physics trigger: every component of the target, disabled ones
                // too, gets the message with the Player's Collider. In a scene without Player,
                // Find gives null and the call throws into Main's catch.
                target.SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Find("Player").GetComponent<Collider>());
                break;
            default:
                Console.WriteLine("Unknown command: " + line);
                break;
        }
        // One frame runs after every command except quit and wait, so Start, Update and coroutines
        // can react.
        Engine.Frame();
        return true;
    }

    // Visible objects only: active, and under no CanvasGroup at alpha 0.
    private static void Show(Transform transform, string indent)
    {
        GameObject gameObject = transform.gameObject;
        CanvasGroup group = gameObject.GetComponent<CanvasGroup>();
        // Returning here skips the whole subtree, so the active children of a hidden screen are
        // not listed.
        if (!gameObject.activeSelf || (group != null && group.alpha == 0))
        {
            return;
        }
        string line = indent + gameObject.name;
        Text text = gameObject.GetComponent<Text>();
        Image image = gameObject.GetComponent<Image>();
        Slider slider = gameObject.GetComponent<Slider>();
        Selectable selectable = gameObject.GetComponent<Selectable>();
        Animator animator = gameObject.GetComponent<Animator>();
        // The cast holds because every object in this engine gets a RectTransform as its first
        // component.
        RectTransform rect = (RectTransform)transform;
        // Newlines are escaped so that each object stays on one output line.
        line += text != null ? $" text=\"{text.text?.Replace("\n", "\\n")}\"" : "";
        line += image != null && image.sprite != null ? " sprite=" + image.sprite.name : "";
        line += slider != null ? $" value={slider.value:F2}" : "";
        line += selectable != null ? " interactable=" + selectable.interactable : "";
        line += animator != null ? " animator=" + (animator.enabled ? "on" : "off") : "";
        // Values equal to the zero vector are left out. The test is exact equality, so any nonzero
        // value prints.
        line += transform.position.Equals(new Vector3()) ? "" : " position=" + transform.position;
        line += transform.eulerAngles.Equals(new Vector3()) ? "" : " rotation=" + transform.eulerAngles;
        line += rect.anchoredPosition.Equals(new Vector2()) ? "" : " anchored=" + rect.anchoredPosition;
        Console.WriteLine(line);
        foreach (Transform child in transform)
        {
            Show(child, indent + "  ");
        }
    }
}
