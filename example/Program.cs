// Example host: does the part of Unity's player and of the scene files that are not here.
// It starts on "MainMenu", builds whatever scene the scripts load, and plays one command a line from standard input.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

Host.Load("MainMenu");
string line;
// Ends at the end of input, or once a script has called Application.Quit, even with lines still
// unread.
while (!Application.hasQuit && (line = Console.ReadLine()) != null)
{
    Host.Run(line);
}

public static class Host
{
    public static void Load(string scene)
    {
        // Frame.Load calls this hook for this scene and for every scene a script later loads, so
        // the hook is set first.
        Frame.build = Scenes.Build;
        Frame.Load(scene);
    }

    //any object of the scene by name, hidden ones too
    public static GameObject Find(string name) => Frame.objects.FirstOrDefault(g => g.name == name);

    //play one command, then print the status line
    public static void Run(string command)
    {
        // Splits into at most two parts, so "show Icon Trigger 1" gives the command "show" and the
        // name "Icon Trigger 1".
        string[] words = command.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "":
                return;
            case "wait":
            case "right":
            case "left":
                // "right 10" runs ten frames with the Horizontal axis at 1. A count that is not a
                // whole number prints a message and no status line.
                if (!int.TryParse(arg, out int frames))
                {
                    Console.WriteLine("not a number of frames: " + command);
                    return;
                }
                Input.axes["Horizontal"] = words[0] == "right" ? 1 : words[0] == "left" ? -1 : 0;
                for (int i = 0; i < frames && !Application.hasQuit; i++)
                {
                    Frame.Run();
                }
                Input.axes["Horizontal"] = 0;
                break;
            case "jump":
            case "escape":
            case "click":
                // Frame.Run clears Input.down at the end of the frame, so each press lasts exactly
                // one frame.
                Input.down.Add(words[0] == "jump" ? "Jump" : words[0] == "click" ? "mouse 0" : "escape");
                Frame.Run();
                break;
            case "point":
                // GameObject.Find skips inactive objects. After this, the pointer stays on this
                // object for later frames.
                if (GameObject.Find(arg) == null)
                {
                    Console.WriteLine("no active object named " + arg);
                    return;
                }
                Input.pointer = GameObject.Find(arg);
                Frame.Run();
                break;
            case "show":
                // Host.Find also sees inactive objects, and show runs no frame.
                if (Find(arg) == null)
                {
                    Console.WriteLine("no object named " + arg);
                    return;
                }
                Show(Find(arg));
                break;
            default:
                Console.WriteLine("unknown command: " + command);
                return;
        }
        string status = $"[{command.Trim()}] {Frame.scene} frame {Frame.count}";
        // The state is added only when an active object is tagged Player, as in the Building
        // scene. It is read from two components that scene adds to that object.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            var controller = player.GetComponent<PlayerController>();
            status += $" player {player.transform.position} facing {controller.currentFacingRotation} state {controller.currentState} mode {player.GetComponent<PerspectiveFlattenInteraction>().interactMode}";
        }
        Console.WriteLine(status);
    }

    //position, rotation, active state and each component's public fields
    static void Show(GameObject g)
    {
        Console.WriteLine($"{g.name} active {g.activeSelf} in scene {g.activeInHierarchy} layer {g.layer} position {g.transform.position} rotation {g.transform.eulerAngles}");
        foreach (Component c in g.GetComponents<Component>().Where(c => c is not Transform))
        {
            // Only public instance fields are listed; properties and private fields are not.
            var fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + "=" + Format(f.GetValue(c)));
            string enabled = c is Behaviour b ? " enabled=" + b.enabled : "";
            Console.WriteLine($"  {c.GetType().Name}{enabled} {string.Join(" ", fields)}");
        }
    }

    /// <summary>
    /// The string case comes before IEnumerable, or "abc" would print as [a, b, c]. IDictionary
    /// also comes before it, so keys stay paired with their values.
    /// </summary>
    static string Format(object v) => v switch
    {
        null => "null",
        string s => s,
        IDictionary d => "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + ": " + Format(d[k]))) + "}",
        IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]",
        _ => v.ToString(),
    };
}
