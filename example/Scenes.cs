// The scenes the host can build, as the Unity editor's scene files would be.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
    // One line a scene: its name and its builder, a static method of its own file, e.g. { "Ajedrez", AjedrezScene.Build }.
    // A builder makes every object, component and wiring of the scene; Host.LoadScene then runs Awake/OnEnable.
    public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>
    {
        { "Despertar", DespertarScene.Build },
        { "Ajedrez", AjedrezScene.Build },
        { "Cilindros", CilindrosScene.Build },
        { "Assemble", DespertarScene.Build },
        { "Laser", DespertarScene.Build },
        { "Onda", DespertarScene.Build },
    };

    // What a scene does once loaded, as the player's opening of it would (a device canvas open over the room).
    public static readonly Dictionary<string, Action> Openings = new Dictionary<string, Action>
    {
        { "Assemble", () => DespertarScene.OpenDevice("Brazo") },
        { "Laser", () => DespertarScene.OpenDevice("Laser") },
        { "Onda", () => DespertarScene.OpenDevice(null) },
    };

    public static string Known => Builders.Count == 0 ? "(none yet)" : string.Join(", ", Builders.Keys);

    // Registers every builder with the engine (SceneManager.LoadScene finds them there) and loads the scene.
    public static void Load(string name)
    {
        foreach (var kv in Builders) Host.SceneLoaders[kv.Key] = kv.Value;
        if (Builders.TryGetValue(name, out var build))
        {
            Host.LoadScene(name, build);
            if (Openings.TryGetValue(name, out var open)) open();
        }
        else Host.Print($"Unknown scene '{name}'. Known scenes: {Known}");
    }
}
