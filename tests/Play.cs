using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static StringWriter output;

    // A new profile: the example's scenes, the scene loaded and its first frame run.
    public static void Start(string scene, bool stub = false, Action saved = null)
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        saved?.Invoke();
        Scenes.Register(stub);
        output = new StringWriter();
        Console.SetOut(output);
        Host.Load(scene);
        Host.Frame();
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands) Commands.Run(command);
    }

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static string Text(string name) => Get<TextMesh>(name).text;

    public static World World => Get<World>("world");

    // Puts the player 4 units before (x, z), facing +z, and walks forward for 0.3 s.
    public static void WalkTo(float x, float z)
    {
        Transform player = GameObject.Find("player").transform;
        player.position = new Vector3(x, player.position.y, z - 4);
        player.localRotation = Quaternion.identity;
        Run("stick 0 1 0.3");
    }

    // The stub game with its zombie standing still.
    public static void StubGame(Action saved = null)
    {
        Start("game", true, saved);
        Get<ZombieController>("zombie").enabled = false;
    }

    // The stub game, cleared with its rare item.
    public static void ClearWithRare(Action saved = null)
    {
        StubGame(saved);
        WalkTo(-75, -75);
        WalkTo(-95, -90);
    }
}
