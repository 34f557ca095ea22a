// Plays the engine's part for one application run: builds scenes by name, runs frames on simulated
// time and feeds the commands a player would give (tap, key, type, slide, check, wait, screen, quit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class GameHost
{
    static bool scenesRegistered;

    public static string DefaultPrefsFile
    {
        get
        {
            string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            return Path.Combine(home, ".local", "share", "cardgame", "PlayerPrefs.json");
        }
    }

    public GameHost(string prefsFile)
    {
        Engine.Reset();
        if (!scenesRegistered)
        {
            Scenes.RegisterAll();
            scenesRegistered = true;
        }
        // The spawner's flag lives for one application run; a new host is a new run.
        typeof(ImmortalsSpawner).GetField("spawned", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        Engine.DataPath = Path.Combine(AppContext.BaseDirectory, "Data");
        string dir = Path.GetDirectoryName(Path.GetFullPath(prefsFile));
        Directory.CreateDirectory(dir);
        Engine.PlayerPrefsFile = prefsFile;
    }

    public void Start()
    {
        Engine.LoadScene("Init");
    }

    public void Run(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null)
        {
            if (!Run(line))
                return;
        }
    }

    // Runs one command line; false once the host should stop (quit, or the game quit).
    public bool Run(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#"))
            return !Engine.QuitRequested;
        Print("> " + line);
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string arg = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
        switch (command)
        {
            case "tap": Tap(arg); break;
            case "key": Key(arg); break;
            case "type": Type(arg); break;
            case "slide": Slide(arg); break;
            case "check": Check(arg); break;
            case "wait": Engine.RunFor(ParseFloat(arg)); break;
            case "screen": Screen(); break;
            case "quit": return false;
            default: Print("unknown command '" + command + "' (tap NAME, key K, type TEXT, slide NAME VALUE, check NAME, wait SECONDS, screen, quit)"); break;
        }
        if (Engine.QuitRequested)
            Print("application quit");
        return !Engine.QuitRequested;
    }

    // The frame of the mouse release runs first (it also lets objects made last frame start); the
    // tap then lands, as a card tap must after the release a spell's target tracker watches for.
    void Tap(string name)
    {
        Engine.MouseUp(0);
        Engine.Step();
        GameObject go = Find(name);
        if (go == null)
            return;
        // A tap on a shown part lands on the collider of the object that holds it.
        Transform holder = go.transform;
        while (holder != null && holder.GetComponent<Collider>() == null)
            holder = holder.parent;
        if (holder != null)
            go = holder.gameObject;
        Collider collider = go.GetComponent<Collider>();
        if (collider != null && !collider.enabled)
        {
            Print(name + " does not take taps now (disabled)");
            return;
        }
        GameObject cover = CoveredBy(go);
        if (cover != null)
        {
            Print(name + " does not take taps now (covered by " + cover.name + ")");
            return;
        }
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        if (go != null)
            go.SendMessage("OnTap", SendMessageOptions.DontRequireReceiver);
        Engine.Step();
    }

    // Backspace also types its character, as the engine's inputString has it.
    void Key(string key)
    {
        Engine.PressKey(key);
        if (key == "backspace")
            Engine.TypeChar('\b');
        Engine.Step();
    }

    // Each character is a key going down and the character typed, one frame apiece.
    void Type(string text)
    {
        foreach (char c in text)
        {
            Engine.PressKey(c == ' ' ? "space" : char.ToLowerInvariant(c).ToString());
            Engine.TypeChar(c);
            Engine.Step();
        }
    }

    void Slide(string arg)
    {
        string[] parts = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length != 2)
        {
            Print("usage: slide NAME VALUE");
            return;
        }
        UISlider slider = FindComponent<UISlider>(parts[0]);
        if (slider == null)
            return;
        slider.sliderValue = ParseFloat(parts[1]);
        Engine.Step();
    }

    void Check(string name)
    {
        UICheckbox checkbox = FindComponent<UICheckbox>(name);
        if (checkbox == null)
            return;
        checkbox.isChecked = !checkbox.isChecked;
        Engine.Step();
    }

    float ParseFloat(string s)
    {
        float value;
        if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            Print("not a number: '" + s + "'");
        return value;
    }

    #region finding objects by name

    // Active objects keyed by the name a user types: objects sharing a name are NAME#1, NAME#2, ...
    // in creation order (NAME alone is the first).
    List<KeyValuePair<string, GameObject>> NamedObjects()
    {
        List<GameObject> all = Engine.ActiveObjects().Where(SeenByCamera).ToList();
        Dictionary<string, int> counts = all.GroupBy(g => g.name).ToDictionary(g => g.Key, g => g.Count());
        Dictionary<string, int> seen = new Dictionary<string, int>();
        List<KeyValuePair<string, GameObject>> named = new List<KeyValuePair<string, GameObject>>();
        foreach (GameObject go in all)
        {
            string key = go.name;
            if (counts[go.name] > 1)
            {
                seen[go.name] = seen.TryGetValue(go.name, out int n) ? n + 1 : 1;
                key = go.name + "#" + seen[go.name];
            }
            named.Add(new KeyValuePair<string, GameObject>(key, go));
        }
        return named;
    }

    // What lies under a switched-off camera is neither shown nor tapped.
    static bool SeenByCamera(GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            Camera camera = t.GetComponent<Camera>();
            if (camera != null && !camera.enabled)
                return false;
        }
        return true;
    }

    // The nearest active full-screen collider in front of go, if any.
    static GameObject CoveredBy(GameObject go)
    {
        foreach (GameObject other in Engine.ActiveObjects().Where(SeenByCamera))
        {
            Collider cover = other.GetComponent<FullScreenCollider>();
            if (cover != null && cover.enabled && other.transform.position.z < go.transform.position.z)
                return other;
        }
        return null;
    }

    GameObject Find(string name)
    {
        foreach (KeyValuePair<string, GameObject> pair in NamedObjects())
        {
            if (pair.Key == name || pair.Key == name + "#1")
                return pair.Value;
        }
        Print("no active object named '" + name + "' (see 'screen')");
        return null;
    }

    T FindComponent<T>(string name) where T : Component
    {
        GameObject go = Find(name);
        if (go == null)
            return null;
        T component = go.GetComponent<T>();
        if (component == null)
            Print(name + " has no " + typeof(T).Name);
        return component;
    }

    #endregion

    #region screen

    void Screen()
    {
        Print("scene: " + Application.loadedLevelName);
        foreach (KeyValuePair<string, GameObject> pair in NamedObjects())
        {
            string shows = Shows(pair.Value);
            if (shows.Length > 0)
                Print("  " + pair.Key + ": " + shows);
        }
    }

    static string Shows(GameObject go)
    {
        List<string> parts = new List<string>();
        bool facing = FacesCamera(go.transform);
        UILabel label = go.GetComponent<UILabel>();
        if (label != null && facing && Visible(label) && label.text.Length > 0)
            parts.Add("text \"" + label.text + "\"" + Alpha(label));
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null && facing && Visible(sprite))
            parts.Add("sprite \"" + sprite.spriteName + "\"" + Tint(sprite.color) + Alpha(sprite));
        UITexture uiTexture = go.GetComponent<UITexture>();
        if (uiTexture != null && facing && Visible(uiTexture) && uiTexture.mainTexture != null)
            parts.Add("texture \"" + uiTexture.mainTexture.name + "\"");
        MeshRenderer meshRenderer = go.GetComponent<MeshRenderer>();
        if (meshRenderer != null && meshRenderer.enabled && meshRenderer.material != null && meshRenderer.material.mainTexture != null)
            parts.Add("texture \"" + meshRenderer.material.mainTexture.name + "\"");
        GUITexture guiTexture = go.GetComponent<GUITexture>();
        if (guiTexture != null && guiTexture.enabled && guiTexture.color.a > 0)
            parts.Add("fader " + F(guiTexture.color.a));
        UISlider slider = go.GetComponent<UISlider>();
        if (slider != null)
            parts.Add("slider " + F(slider.sliderValue));
        UICheckbox checkbox = go.GetComponent<UICheckbox>();
        if (checkbox != null)
            parts.Add("checkbox " + (checkbox.isChecked ? "on" : "off"));
        UIButton button = go.GetComponent<UIButton>();
        if (button != null)
            parts.Add("button " + (button.isEnabled ? "on" : "off"));
        UIImageButton imageButton = go.GetComponent<UIImageButton>();
        if (imageButton != null)
            parts.Add("button " + (imageButton.isEnabled ? "on" : "off"));
        return string.Join(", ", parts);
    }

    static bool Visible(UIWidget widget)
    {
        return widget.enabled && widget.alpha > 0f;
    }

    static string Alpha(UIWidget widget)
    {
        return widget.alpha < 1f ? " alpha " + F(widget.alpha) : string.Empty;
    }

    static string Tint(Color c)
    {
        if (c.r == 1f && c.g == 1f && c.b == 1f)
            return string.Empty;
        return " tint(" + F(c.r) + "," + F(c.g) + "," + F(c.b) + ")";
    }

    // A flat face points at the camera unless turned half round about x or y (its forward's z flips).
    static bool FacesCamera(Transform t)
    {
        Vector3 e = t.rotation.eulerAngles;
        return Math.Cos(e.x * Math.PI / 180.0) * Math.Cos(e.y * Math.PI / 180.0) > 0;
    }

    static string F(float value)
    {
        return value.ToString("0.00", CultureInfo.InvariantCulture);
    }

    #endregion

    static void Print(string line)
    {
        Engine.Output(line);
    }
}
