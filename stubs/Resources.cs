// Stand-in for part of the Unity engine, written for this project: Resources.Load and TextAsset.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine;

public class TextAsset : Object
{
    public TextAsset(string text) { this.text = text; }
    public string text { get; }
}

public static class Resources
{
    // From the folder "Resources" next to the running assembly (the build copies src/Assets/Resources there):
    // the file path.* (any extension, as Unity); an AudioClip named after the file, or a TextAsset of its text.
    public static T Load<T>(string path) where T : Object
    {
        var full = Path.Combine(AppContext.BaseDirectory, "Resources", path.Replace('/', Path.DirectorySeparatorChar));
        var dir = Path.GetDirectoryName(full);
        var stem = Path.GetFileName(full);
        if (!Directory.Exists(dir)) return null;
        var file = Directory.GetFiles(dir, stem + ".*").OrderBy(f => f)
            .FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == stem && !f.EndsWith(".meta"));
        if (file == null) return null;
        Object asset = null;
        if (typeof(T) == typeof(AudioClip)) asset = new AudioClip(stem);
        else if (typeof(T) == typeof(TextAsset)) asset = new TextAsset(File.ReadAllText(file)) { name = stem };
        return asset as T;
    }
}
