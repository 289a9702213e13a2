// Helpers the scene classes build their objects with, as a scene file would hold them.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Build
{
    /// <summary>A UI object (with a RectTransform) under the parent, active or not.</summary>
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        if (!active) go.SetActive(false);
        return go;
    }

    public static GameObject Obj(string name, GameObject parent, bool active = true)
    {
        return Obj(name, parent == null ? null : parent.transform, active);
    }

    public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    public static Text Text(GameObject parent, string name, string text = "")
    {
        Text t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Image(GameObject parent, string name, string sprite = null)
    {
        Image i = Obj(name, parent).AddComponent<Image>();
        if (sprite != null) i.sprite = Sprite(sprite);
        return i;
    }

    /// <summary>A button whose click calls target's method by name, as a scene binding does.</summary>
    public static Button Button(GameObject parent, string name, UnityEngine.Object target = null, string method = null, string argument = null)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        if (target != null) b.onClick.AddPersistentListener(target, method, argument);
        return b;
    }

    public static Sprite Sprite(string name) { return new Sprite(name); }

    public static AudioClip Clip(string name, float length = 1f) { return AudioClip.Create(name, length); }

    public static Vector3 V(float x, float y) { return new Vector3(x, y, 0); }
}
