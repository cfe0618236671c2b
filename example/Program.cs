// The start: loads the scenes as the Unity player would and runs frames for commands typed one a
// line on standard input (see the README). `-- game` opens the game scene on World's stub maze.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        bool stub = args.Length > 0 && args[0] == "game";
        Scenes.Register(stub);
        Host.Load(stub ? "game" : "menu");
        // The first frame runs before any input, as on the player's screen.
        Host.Frame();
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null && Commands.Run(line))
        {
        }
        // Saved on quitting, as the Unity player does.
        PlayerPrefs.Save();
    }
}

public static class Commands
{
    // Runs one command, at least one frame; false for quit.
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        try
        {
            switch (words[0])
            {
                case "tap":
                    At(words[1], at => Press(at, 0));
                    break;
                case "drag":
                    At(words[1], at => Press(at, float.Parse(words[2])));
                    break;
                case "stick":
                    Stick(float.Parse(words[1]), float.Parse(words[2]), float.Parse(words[3]));
                    break;
                case "key":
                    KeyCode key = Enum.Parse<KeyCode>(words[1]);
                    Host.SetKey(key, true);
                    Wait(float.Parse(words[2]));
                    Host.SetKey(key, false);
                    break;
                case "wait":
                    Wait(float.Parse(words[1]));
                    break;
                case "show":
                    Host.Frame();
                    Console.WriteLine(Host.sceneName);
                    foreach (TextMesh text in UnityEngine.Object.FindObjectsOfType<TextMesh>())
                        Console.WriteLine(text.name + ": " + text.text.Replace("\n", "\\n"));
                    break;
                case "find":
                    Host.Frame();
                    bool found = false;
                    foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
                        if (t.name == words[1])
                        {
                            Console.WriteLine(t.name + " " + t.position + " " + t.rotation);
                            found = true;
                        }
                    if (!found) Console.WriteLine("no object " + words[1]);
                    break;
                case "quit":
                    return false;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            Console.WriteLine("bad command: " + line);
        }
        return true;
    }

    static void At(string name, Action<Vector3> act)
    {
        GameObject g = GameObject.Find(name);
        if (g == null) Console.WriteLine("no object " + name);
        else act(g.transform.position);
    }

    // Presses at the point, moves the pointer dx along x over ten frames if dx is not 0, releases.
    static void Press(Vector3 at, float dx)
    {
        Host.SetPointer(at.x, at.y);
        Host.SetButton(true);
        Host.Frame();
        for (int i = 1; dx != 0 && i <= 10; i++)
        {
            Host.SetPointer(at.x + dx * i / 10, at.y);
            Host.Frame();
        }
        Host.SetButton(false);
        Host.Frame();
    }

    // Holds the pointer at the joystick's centre plus (x, y) times 50.
    static void Stick(float x, float y, float seconds)
    {
        Joystick[] sticks = UnityEngine.Object.FindObjectsOfType<Joystick>();
        if (sticks.Length == 0)
        {
            Console.WriteLine("no object Single Joystick");
            return;
        }
        Boundary zone = sticks[0].touchZone;
        Host.SetPointer((zone.min.x + zone.max.x) / 2 + x * 50, (zone.min.y + zone.max.y) / 2 + y * 50);
        Host.SetButton(true);
        Wait(seconds);
        Host.SetButton(false);
        Host.Frame();
    }

    static void Wait(float seconds)
    {
        int frames = Math.Max(1, (int)Math.Round(seconds * 60));
        for (int i = 0; i < frames && !Host.quit; i++) Host.Frame();
    }
}
