// The tests' player: a fresh start of the game, typed input, and reading on through the dialogue.
using System;
using System.Reflection;
using UnityEngine;

static class Play
{
    public const string Dialogue = "DialoguePanel/Marco/Dialogue", ScannerButton = "Interfaz/ClarisseUI/ScannerButtonPanel/ScannerButton";
    public const string ScannerText = "Interfaz/ClarisseUI/ScannerButtonPanel/ModuloIzquierda/ScanTextPanel/Marco/ScannerText";

    // Matt's line n in the chosen language.
    public static string Doctor(object n) => Manager._TextManager.GetTextDialogues("Tutorial", "Doctor", "Doctor.Ini_" + n);

    // Loads a scene as a new run of the game would: every static of the game's scripts back to its start value.
    public static void Load(string scene)
    {
        // Open generic types are skipped, and so are names starting with '<'.
        foreach (var t in typeof(Manager).Assembly.GetTypes())
            if (!t.Name.StartsWith("<") && !t.IsGenericTypeDefinition)
                foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsInitOnly && !f.IsLiteral) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        // Cleared after the reset and before the scene loads, so the load's own lines and
        // exceptions stay visible to the test.
        Host.Exceptions.Clear();
        Host.Lines.Clear();
        Scenes.Load(scene);
    }

    public static void Run(params string[] lines)
    {
        foreach (var line in lines) Commands.Run(line);
    }

    // The room, past the intro: a key, a language, the AI's text typed out; the story has started.
    public static EventManager Room(string language = "English")
    {
        Load("Despertar");
        // The 2 s wait lets the AI's boot text finish typing.
        Run("key Space", "press Intro/Idioma/" + language, "wait 2");
        return Manager._EventManager;
    }

    // Reads on: a click off the room's objects until done, or fails.
    public static void Until(Func<bool> done, int clicks = 200)
    {
        // A point off the room's objects, so the clicks only advance the dialogue.
        Run("mouse 50 50");
        for (int i = 0; i < clicks && !done(); i++) Run("click", "wait 0.5");
        // This is checked again because the loop stops at the click limit without testing done()
        // after the last click.
        if (!done()) throw new Exception("the story did not get there");
    }

    public static string Text(string path) => Host.Find(path).GetComponent<UnityEngine.UI.Text>().text;
    public static bool Active(string path) => Host.Find(path).activeInHierarchy;
}
