// Small helpers the scene builders share. (Named Make, not Build: inside a scene class whose method is Build,
// "Build.Obj" would mean that method.)
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Make
{
    // A GameObject under parent (a RectTransform one unless rect is false), keeping its local position.
    public static GameObject Obj(string name, Transform parent = null, bool active = true, bool rect = true)
    {
        var g = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (parent != null) g.transform.SetParent(parent, false);
        if (!active) g.SetActive(false);
        return g;
    }

    public static T Add<T>(GameObject g) where T : Component => g.AddComponent<T>();

    // A new object holding a T.
    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component =>
        Obj(name, parent, active).AddComponent<T>();

    // A UI button (an Image and a Button) whose onClick calls onClick.
    public static Button Btn(string name, Transform parent, UnityAction onClick)
    {
        var g = Obj(name, parent);
        g.AddComponent<Image>();
        var b = g.AddComponent<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    public static Text Txt(string name, Transform parent, string text = "")
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }
}
