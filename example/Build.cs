/*
 * Creates scene objects in code: every factory goes through Obj for the name, optional parent and
 * optional deactivation, then adds one component and fills it. At and Off are extension methods
 * that return their receiver, so placing or disabling can be chained inside one expression, as
 * Sprite does with Obj(...).At(...).
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Makes objects as a scene file holds them: named, parented, placed, with their components.
/// </summary>
public static class Build
{
    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // SetParent with false keeps the local transform as given, so positions set later through
        // At are relative to the parent.
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        // The object is deactivated after parenting, and children added under it later stay hidden
        // with it until it is activated.
        if (!active)
            go.SetActive(false);
        return go;
    }

    public static GameObject At(this GameObject go, float x, float y)
    {
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    public static Image Picture(string name, GameObject parent, string sprite)
    {
        Image image = Obj(name, parent).AddComponent<Image>();
        // Resources.Load returns null when no Sprite exists at that path, which leaves the image
        // without a sprite.
        image.sprite = Resources.Load<Sprite>(sprite);
        return image;
    }

    public static SpriteRenderer Sprite(string name, GameObject parent, string sprite, float x = 0, float y = 0)
    {
        SpriteRenderer renderer = Obj(name, parent).At(x, y).AddComponent<SpriteRenderer>();
        renderer.sprite = Resources.Load<Sprite>(sprite);
        return renderer;
    }

    /// <summary>A button with a text child named NAME + "Text"; onClick is the Inspector's event.</summary>
    public static Button Btn(string name, GameObject parent, string label, Action onClick = null)
    {
        return Btn(name, parent, label, out Text _, onClick);
    }

    public static Button Btn(string name, GameObject parent, string label, out Text text, Action onClick = null)
    {
        GameObject go = Obj(name, parent);
        // Each button from Btn gets an Image on its own object, unlike the bare Buttons that the
        // scene builders add directly.
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        text = Label(name + "Text", go, label);
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    public static T Off<T>(this T behaviour) where T : Behaviour
    {
        behaviour.enabled = false;
        return behaviour;
    }
}
