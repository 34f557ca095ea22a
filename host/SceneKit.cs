// Small helpers the scene builders use to create a scene's objects in code, as the editor would have set them.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SceneKit
{
    static readonly Dictionary<string, UnityEngine.Object> assets = new Dictionary<string, UnityEngine.Object>();

    public static GameObject Obj(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.parent = parent.transform;
        return go;
    }

    public static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    public static UILabel Label(string name, GameObject parent, string text)
    {
        UILabel label = Add<UILabel>(name, parent);
        label.text = text;
        return label;
    }

    public static UISprite Sprite(string name, GameObject parent, string spriteName)
    {
        UISprite sprite = Add<UISprite>(name, parent);
        sprite.spriteName = spriteName;
        return sprite;
    }

    // A tappable object: Collider + UIButton (UIImageButton when image) + UIButtonMessage sending functionName to target.
    public static GameObject Button(string name, GameObject parent, GameObject target, string functionName, bool image = false)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Collider>();
        if (image)
            go.AddComponent<UIImageButton>();
        else
            go.AddComponent<UIButton>();
        UIButtonMessage message = go.AddComponent<UIButtonMessage>();
        message.target = target;
        message.functionName = functionName;
        return go;
    }

    // A window over the level or shop: a full-screen collider, moved to z in front of what lies behind
    // it once its own widgets are under it, so that they come to the front with it.
    public static void Modal(GameObject panel, float z)
    {
        panel.AddComponent<FullScreenCollider>();
        panel.transform.localPosition = new Vector3(0f, 0f, z);
    }

    // A prefab is an asset: built once a run and handed again on later loads (Engine.Reset destroys it).
    public static T Asset<T>(string key, Func<T> make) where T : UnityEngine.Object
    {
        UnityEngine.Object asset;
        if (!assets.TryGetValue(key, out asset) || asset == null)
            assets[key] = asset = make();
        return (T)asset;
    }

    public static GameObject Prefab(string name)
    {
        return Engine.CreatePrefab(name);
    }

    public static T Prefab<T>(string name) where T : Component
    {
        return Engine.CreatePrefab(name).AddComponent<T>();
    }
}
